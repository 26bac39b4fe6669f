/*
 * Builds a fixed tree of data-element addresses for house-level heater, flushing, fan, ventilation
 * mode, stir timer, egg counter and water items, as nested static classes added to the House part
 * of the partial Addresses class. Each address is made with new DataElementAddress(parent, number,
 * 0), where the parent is the Root of the enclosing class, so an address is identified by its
 * chain of numbers from House.Root down to it. Every address in this file passes 0 as its third
 * argument. Nothing here reads or writes values; callers pick a field and pass its address on.
 * Reading a nested class's field forces its parent class's static fields to be initialized first,
 * because each child initializer reads its parent's Root.
 */
using LanriLin.Communication;
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {
        internal static partial class House
        {
            /// <summary>
            /// Holds a single address one level below House.Root; its Root is private, so outside
            /// code can reach only Enabled.
            /// </summary>
            internal static class HeatersNotInAssist
            {
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 442, 0);

                /// <summary>
                /// Full chain is House.Root → 442 → 146.
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);
            }

            /// <summary>
            /// Unlike most groups here, Root is internal, so callers can address the group node
            /// itself as well as its two relay items.
            /// </summary>
            internal static class PDSFlushing
            {
                /// <summary>
                /// Static fields initialize in textual order, so this Root must stay above
                /// RelayStart and RelayEnd; if it were moved below them, their initializers would
                /// read a still-null Root.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 587, 0);

                internal static IDataElementAddress RelayStart = new DataElementAddress(Root, 589, 0);
                internal static IDataElementAddress RelayEnd = new DataElementAddress(Root, 590, 0);
            }

            /// <summary>
            /// Leaf numbers are relative to their parent: 193 and 192 are also used under
            /// VentilationMode.NaturalModeTemp and TunnelModeTemp, yet each yields a different
            /// chain because the parent differs.
            /// </summary>
            internal static class VariableFan
            {
                /// <summary>
                /// Internal, so callers can use the fan group node directly; the nested classes
                /// below read it as VariableFan.Root.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 116, 0);

                /// <summary>
                /// Chain is House.Root → 116 → 193; the sibling TempOff is House.Root → 116 → 192.
                /// </summary>
                internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                internal static IDataElementAddress TempMin = new DataElementAddress(Root, 166, 0);
                internal static IDataElementAddress TempMax = new DataElementAddress(Root, 165, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress TimerLink = new DataElementAddress(Root, 202, 0);
                internal static IDataElementAddress Control_Temp = new DataElementAddress(Root, 488, 0);
                internal static IDataElementAddress AnOut = new DataElementAddress(Root, 297, 0);
                /// <summary>
                /// These leaves sit directly under the fan root, one level deep, not inside any of
                /// the nested groups below.
                /// </summary>
                internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 125, 0);
                internal static IDataElementAddress CurrentPercentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress MaximumPercentage = new DataElementAddress(Root, 184, 0);
                internal static IDataElementAddress MinimumPercentage = new DataElementAddress(Root, 185, 0);

                /// <summary>
                /// Uses the same child number 132 and leaf number 96 as the AverageTemp groups
                /// under VentilationMode, but rooted at the fan, giving House.Root → 116 → 132 → 96
                /// for SensorPair.
                /// </summary>
                internal static class AverageTemp
                {
                    /// <summary>
                    /// Written as VariableFan.Root because inside this class a bare Root would name
                    /// this very field, which is still being initialized and would read as null.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(VariableFan.Root, 132, 0);

                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                }

                /// <summary>
                /// One-leaf group: Status resolves to House.Root → 116 → 177 → 188.
                /// </summary>
                internal static class Output
                {
                    private static IDataElementAddress Root = new DataElementAddress(VariableFan.Root, 177, 0);

                    internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                }

                /// <summary>
                /// Groups two leaves under child 130 of the fan; AnOut above is a separate leaf
                /// (297) placed directly under the fan root.
                /// </summary>
                internal static class AnalogOutput
                {
                    private static IDataElementAddress Root = new DataElementAddress(VariableFan.Root, 130, 0);

                    internal static IDataElementAddress Mode = new DataElementAddress(Root, 282, 0);
                    internal static IDataElementAddress StartupTime = new DataElementAddress(Root, 246, 0);
                }

                /// <summary>
                /// Two-level group whose private Root is read only by the nested Cumulative and
                /// Today classes, which C# allows because nested types may access private members
                /// of their enclosing type.
                /// </summary>
                internal static class RuntimeToday
                {
                    private static IDataElementAddress Root = new DataElementAddress(VariableFan.Root, 243, 0);

                    internal static class Cumulative
                    {
                        /// <summary>
                        /// Amount below resolves to House.Root → 116 → 243 → 348 → 126.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(RuntimeToday.Root, 348, 0);

                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                    }

                    /// <summary>
                    /// Mirrors Cumulative but uses child 347, so both Amount fields share leaf
                    /// number 126 and differ only in their parent.
                    /// </summary>
                    internal static class Today
                    {
                        private static IDataElementAddress Root = new DataElementAddress(RuntimeToday.Root, 347, 0);

                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                    }
                }
            }

            /// <summary>
            /// Its Root is private, so callers reach only the listed leaves and the nested groups,
            /// not the mode node itself.
            /// </summary>
            internal static class VentilationMode
            {
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 117, 0);

                /// <summary>
                /// Three leaves directly under the mode root: House.Root → 117 → 138, → 195 and →
                /// 398.
                /// </summary>
                internal static IDataElementAddress CurrentMode = new DataElementAddress(Root, 138, 0);
                internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                internal static IDataElementAddress LockInTunnel = new DataElementAddress(Root, 398, 0);

                /// <summary>
                /// NaturalModeTemp and TunnelModeTemp expose the same four leaf numbers (193, 192,
                /// 124, 159) and the same AverageTemp layout; only their child numbers under the
                /// mode root differ, 170 versus 212.
                /// </summary>
                internal static class NaturalModeTemp
                {
                    private static IDataElementAddress Root = new DataElementAddress(VentilationMode.Root, 170, 0);

                    internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                    internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                    internal static IDataElementAddress Allowed = new DataElementAddress(Root, 124, 0);
                    internal static IDataElementAddress Installed = new DataElementAddress(Root, 159, 0);

                    internal static class AverageTemp
                    {
                        /// <summary>
                        /// Reached as House.Root → 117 → 170 → 132; TempValue then adds 195 and
                        /// SensorPair adds 96.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(NaturalModeTemp.Root, 132, 0);

                        internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                        internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                    }
                }

                /// <summary>
                /// Differs from NaturalModeTemp in that its Root is internal, so callers can
                /// address the tunnel group node as well.
                /// </summary>
                internal static class TunnelModeTemp
                {
                    internal static IDataElementAddress Root = new DataElementAddress(VentilationMode.Root, 212, 0);

                    internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                    internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                    internal static IDataElementAddress Allowed = new DataElementAddress(Root, 124, 0);
                    internal static IDataElementAddress Installed = new DataElementAddress(Root, 159, 0);

                    internal static class AverageTemp
                    {
                        /// <summary>
                        /// Must name TunnelModeTemp.Root explicitly; a bare Root here would refer
                        /// to this class's own field.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(TunnelModeTemp.Root, 132, 0);

                        internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                        internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                    }
                }

                /// <summary>
                /// A third AverageTemp with the same 132/195/96 numbers, placed straight under the
                /// mode root, so TempValue here is House.Root → 117 → 132 → 195, distinct from
                /// VentilationMode.TempValue at House.Root → 117 → 195.
                /// </summary>
                internal static class AverageTemp
                {
                    private static IDataElementAddress Root = new DataElementAddress(VentilationMode.Root, 132, 0);

                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                }

                /// <summary>
                /// Count and next-entry leaves sit under child 349, today's values under 347 and
                /// entry fields under 350, with today's values and entries exposing the same seven
                /// leaf numbers.
                /// </summary>
                internal static class History
                {
                    private static IDataElementAddress Root = new DataElementAddress(VentilationMode.Root, 349, 0);

                    /// <summary>
                    /// Chains are House.Root → 117 → 349 → 173 and → 179.
                    /// </summary>
                    internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Internal, so the today node itself is addressable; it reads
                        /// History.Root, which is private but visible to this nested class.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(History.Root, 347, 0);

                        /// <summary>
                        /// These seven leaves match HistoryEntry's below number for number; only
                        /// the parent, 347 versus 350, sets them apart.
                        /// </summary>
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                        internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                        internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                        internal static IDataElementAddress MinMode = new DataElementAddress(Root, 368, 0);
                        internal static IDataElementAddress MaxMode = new DataElementAddress(Root, 369, 0);
                    }

                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Internal so callers can address the entry node; MaxMode, for example,
                        /// resolves to House.Root → 117 → 349 → 350 → 369.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(History.Root, 350, 0);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                        internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                        internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                        internal static IDataElementAddress MinMode = new DataElementAddress(Root, 368, 0);
                        internal static IDataElementAddress MaxMode = new DataElementAddress(Root, 369, 0);
                    }
                }
            }

            /// <summary>
            /// Every stir timer address hangs one level below child 108 of House.Root. Some members
            /// are declared public, but as members of an internal class they are reachable only
            /// within the assembly.
            /// </summary>
            internal static class StirTimer
            {
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 108, 0);

                /// <summary>
                /// Chain is House.Root → 108 → 197.
                /// </summary>
                internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);

                public static LanriLin.Communication.Facp.IDataElementAddress TimeON = new DataElementAddress(Root, 200, 0);

                public static LanriLin.Communication.Facp.IDataElementAddress TimerStatus = new DataElementAddress(Root, 204, 0);

                public static LanriLin.Communication.Facp.IDataElementAddress TimeCurrentON = new DataElementAddress(Root, 200, 0);

                public static LanriLin.Communication.Facp.IDataElementAddress TimeStirON = new DataElementAddress(Root, 196, 0);
            }

            /// <summary>
            /// Same layout and numbers as WaterManagement below, except its root child is 768
            /// instead of 120 and its consumption histories expose fewer leaves (no NextEntry and
            /// no Age).
            /// </summary>
            internal static class EggCounterManagement
            {
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 768, 0);

                /// <summary>
                /// Two per-animal leaves directly under the egg counter root: House.Root → 768 →
                /// 372 and → 373.
                /// </summary>
                internal static IDataElementAddress CumPerNbrAnimals = new DataElementAddress(Root, 372, 0);
                internal static IDataElementAddress TodayPerNbrAnimals = new DataElementAddress(Root, 373, 0);

                internal static class Consumption
                {
                    /// <summary>
                    /// Qualified as House.EggCounterManagement.Root because inside Consumption a
                    /// bare Root resolves to this field itself.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.EggCounterManagement.Root, 264, 0);

                    /// <summary>
                    /// Interval resolves to House.Root → 768 → 264 → 382.
                    /// </summary>
                    internal static IDataElementAddress Interval = new DataElementAddress(Root, 382, 0);
                    internal static IDataElementAddress ConsumedSince = new DataElementAddress(Root, 389, 0);

                    /// <summary>
                    /// Its private Root (349) is the parent of NumberOf and of the HistoryEntry
                    /// node (350).
                    /// </summary>
                    internal static class History
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Consumption.Root, 349, 0);

                        internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);

                        internal static class HistoryEntry
                        {
                            /// <summary>
                            /// Internal so callers can address the entry node; Time resolves to
                            /// House.Root → 768 → 264 → 349 → 350 → 18.
                            /// </summary>
                            internal static IDataElementAddress Root = new DataElementAddress(Consumption.History.Root, 350, 0);

                            internal static IDataElementAddress Increment = new DataElementAddress(Root, 565, 0);
                            internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                        }
                    }

                    /// <summary>
                    /// Same shape as History but under child 689 instead of 349, so both trees
                    /// share the entry numbers 350, 565 and 18 while their chains stay apart.
                    /// </summary>
                    internal static class HistoryWeek
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Consumption.Root, 689, 0);

                        internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);

                        internal static class HistoryEntry
                        {
                            internal static IDataElementAddress Root = new DataElementAddress(Consumption.HistoryWeek.Root, 350, 0);

                            internal static IDataElementAddress Increment = new DataElementAddress(Root, 565, 0);
                            internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                        }
                    }

                    /// <summary>
                    /// Totals subtree under child 265, with Cumulative (348) and Today (347) amount
                    /// groups followed by two history forms.
                    /// </summary>
                    internal static class TotalManagement
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Consumption.Root, 265, 0);

                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Amount below resolves to House.Root → 768 → 264 → 265 → 348 → 126.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 348, 0);

                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }

                        internal static class Today
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 347, 0);

                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }

                        /// <summary>
                        /// Here 347 and 348 appear as leaves of TodaysValue, while directly under
                        /// TotalManagement they are group roots; the longer chain keeps them
                        /// distinct.
                        /// </summary>
                        internal static class History
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 349, 0);

                            internal static class TodaysValue
                            {
                                /// <summary>
                                /// TodaysValue shares number 347 with its own leaf Today, so Today
                                /// resolves to House.Root → 768 → 264 → 265 → 349 → 347 → 347.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.History.Root, 347, 0);

                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }

                            internal static class HistoryEntry
                            {
                                /// <summary>
                                /// The entry node (350) exposes only a Today leaf (347).
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.History.Root, 350, 0);

                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }
                        }

                        /// <summary>
                        /// Mirror of History with 689 in place of 349; HistoryEntry.Today, for
                        /// example, is House.Root → 768 → 264 → 265 → 689 → 350 → 347.
                        /// </summary>
                        internal static class HistoryWeek
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 689, 0);

                            internal static class TodaysValue
                            {
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.HistoryWeek.Root, 347, 0);

                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }

                            internal static class HistoryEntry
                            {
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.HistoryWeek.Root, 350, 0);

                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same layout and numbers as EggCounterManagement, except its root child (120) and the
            /// extra NextEntry and Age leaves in the consumption histories.
            /// </summary>
            internal static class WaterManagement
            {
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 120, 0);

                /// <summary>
                /// Same leaf numbers as the egg counter's per-animal items; only the root child
                /// differs, 120 versus 768.
                /// </summary>
                internal static IDataElementAddress CumPerNbrAnimals = new DataElementAddress(Root, 372, 0);
                internal static IDataElementAddress TodayPerNbrAnimals = new DataElementAddress(Root, 373, 0);

                internal static class Consumption
                {
                    /// <summary>
                    /// Named through House.WaterManagement.Root because a bare Root here would be
                    /// this field itself.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.WaterManagement.Root, 264, 0);

                    internal static IDataElementAddress Interval = new DataElementAddress(Root, 382, 0);
                    internal static IDataElementAddress ConsumedSince = new DataElementAddress(Root, 389, 0);
                    
                    /// <summary>
                    /// Adds NextEntry (179) next to NumberOf, and Age (458) in each entry, compared
                    /// with the egg counter history.
                    /// </summary>
                    internal static class History
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Consumption.Root, 349, 0);

                        internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                        internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                        internal static class HistoryEntry
                        {
                            internal static IDataElementAddress Root = new DataElementAddress(Consumption.History.Root, 350, 0);

                            /// <summary>
                            /// Chains are House.Root → 120 → 264 → 349 → 350 → 458, → 565 and → 18.
                            /// </summary>
                            internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                            internal static IDataElementAddress Increment = new DataElementAddress(Root, 565, 0);
                            internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                        }
                    }

                    /// <summary>
                    /// Weekly counterpart under child 689 with the same leaves as History above.
                    /// </summary>
                    internal static class HistoryWeek
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Consumption.Root, 689, 0);

                        internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                        internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                        internal static class HistoryEntry
                        {
                            internal static IDataElementAddress Root = new DataElementAddress(Consumption.HistoryWeek.Root, 350, 0);

                            internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                            internal static IDataElementAddress Increment = new DataElementAddress(Root, 565, 0);
                            internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                        }
                    }

                    /// <summary>
                    /// Same shape as the egg counter's TotalManagement; Today.Amount, for example,
                    /// is House.Root → 120 → 264 → 265 → 347 → 126.
                    /// </summary>
                    internal static class TotalManagement
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Consumption.Root, 265, 0);

                        internal static class Cumulative
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 348, 0);

                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }

                        internal static class Today
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 347, 0);

                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }

                        internal static class History
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 349, 0);

                            internal static class TodaysValue
                            {
                                /// <summary>
                                /// Cumulative below resolves to House.Root → 120 → 264 → 265 → 349
                                /// → 347 → 348.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.History.Root, 347, 0);

                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }

                            internal static class HistoryEntry
                            {
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.History.Root, 350, 0);

                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }
                        }

                        /// <summary>
                        /// Weekly totals under 689; HistoryEntry.Today resolves to House.Root → 120
                        /// → 264 → 265 → 689 → 350 → 347.
                        /// </summary>
                        internal static class HistoryWeek
                        {
                            private static IDataElementAddress Root = new DataElementAddress(TotalManagement.Root, 689, 0);

                            internal static class TodaysValue
                            {
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.HistoryWeek.Root, 347, 0);

                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }

                            internal static class HistoryEntry
                            {
                                internal static IDataElementAddress Root = new DataElementAddress(TotalManagement.HistoryWeek.Root, 350, 0);

                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);
                            }
                        }
                    }
                }
            }
        }
    }
}
