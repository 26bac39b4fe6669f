/*
 * Builds a fixed tree of device-database element addresses for house-level functions: water and
 * feed day logs, backup relay, spare temperature output, dump scales and auxiliary inputs with
 * daily and weekly history, per-type counts, and the water-flow and PDS water-pressure alarms.
 * Each address is a DataElementAddress made from a parent address and a code, with 0x0000 as the
 * last argument throughout, so every path starts at Addresses.House.Root and adds one code per
 * level. Nested static classes mirror that tree, and each field is created once by static field
 * initialization in declaration order. Nothing here reads or writes a device.
 */
using LanriLin.Communication.Facp;

//All the automatically generated addresses for elements in the Device Database

namespace Valroza.CT3.UI.Application.Model
{
    static partial class Addresses
    {
        /// <summary>
        /// House functions
        /// </summary>
        internal static partial class House
        {

            /// <summary>
            /// Water Consumption Log
            /// </summary>
            internal static class WaterConsumptionDaylog
            {
                /// <summary>
                /// Parent of every address in this class and of Event below. It must stay the first
                /// initializer, because static fields initialize in textual order and a field
                /// declared above it would be built from a null parent. Being private, it is
                /// reachable from outside only through the child addresses, while nested classes
                /// may still read it.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0052, 0x0000);

                /// <summary>
                /// Counts how many entries in the log
                /// </summary>
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);

                /// <summary>
                /// To point at a new current index
                /// </summary>
                internal static IDataElementAddress Index = new DataElementAddress(Root, 0x009E, 0x0000);

                /// <summary>
                /// Water Consumption Log -> Event
                /// </summary>
                internal static class Event
                {
                    /// <summary>
                    /// The outer Root is named in full because, inside Event, a bare Root resolves
                    /// to this field itself, which is still null while its own initializer runs.
                    /// Reading the outer field makes sure the log class's static fields are
                    /// initialized first, so the parent exists by then.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.WaterConsumptionDaylog.Root, 0x0095, 0x0000);

                    /// <summary>
                    /// Value and Time carry no entry index in their addresses, so these constants
                    /// alone don't pick which log entry they refer to. Here a bare Root binds to
                    /// Event.Root, so the chain is House.Root → 0x0052 → 0x0095 → 0x00D7.
                    /// </summary>
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 0x00D7, 0x0000);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 0x0012, 0x0000);

                }
            }


            /// <summary>
            /// Feed Consumption Log
            /// </summary>
            internal static class FeedConsumptionDaylog
            {
                /// <summary>
                /// Same layout as the water log, with 0x0055 as the only different code at this
                /// level; NumberOf, Index and Event reuse 0x00AD, 0x009E and 0x0095, so only this
                /// parent keeps them apart from the water log's addresses.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0055, 0x0000);

                /// <summary>
                /// Counts how many entries in the log
                /// </summary>
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);

                /// <summary>
                /// To point at a new current index
                /// </summary>
                internal static IDataElementAddress Index = new DataElementAddress(Root, 0x009E, 0x0000);

                /// <summary>
                /// Feed Consumption Log -> Event
                /// </summary>
                internal static class Event
                {
                    /// <summary>
                    /// Fully qualified for the same reason as in the water log: a bare Root here
                    /// would name this field during its own initialization.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedConsumptionDaylog.Root, 0x0095, 0x0000);

                    /// <summary>
                    /// Resolves to House.Root → 0x0055 → 0x0095 → 0x00D7; changing the parent code
                    /// above moves Value, Time, NumberOf and Index together.
                    /// </summary>
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 0x00D7, 0x0000);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 0x0012, 0x0000);

                }
            }


            /// <summary>
            /// Mechanical Scale Feed Log
            /// </summary>
            internal static class MechScaleFeedDayLog
            {
                /// <summary>
                /// Mechanical scale feed log under code 0x02EE, built like the two consumption
                /// logs; each log class is a separate copy, so a changed child code in one isn't
                /// picked up by the others.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x02EE, 0x0000);

                /// <summary>
                /// Counts how many entries in the log
                /// </summary>
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);

                /// <summary>
                /// To point at a new current index
                /// </summary>
                internal static IDataElementAddress Index = new DataElementAddress(Root, 0x009E, 0x0000);

                /// <summary>
                /// Mechanical Scale Feed Log -> Event
                /// </summary>
                internal static class Event
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScaleFeedDayLog.Root, 0x0095, 0x0000);

                    internal static IDataElementAddress Value = new DataElementAddress(Root, 0x00D7, 0x0000);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 0x0012, 0x0000);

                }
            }


            /// <summary>
            /// Load Cell Feed Log
            /// </summary>
            internal static class LoadCellFeedDayLog
            {
                /// <summary>
                /// Load-cell feed log under 0x02F0, the fourth copy of the same NumberOf, Index and
                /// Event layout.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x02F0, 0x0000);

                /// <summary>
                /// Counts how many entries in the log
                /// </summary>
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);

                /// <summary>
                /// To point at a new current index
                /// </summary>
                internal static IDataElementAddress Index = new DataElementAddress(Root, 0x009E, 0x0000);

                /// <summary>
                /// Load Cell Feed Log -> Event
                /// </summary>
                internal static class Event
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellFeedDayLog.Root, 0x0095, 0x0000);

                    /// <summary>
                    /// Chain: House.Root → 0x02F0 → 0x0095 → 0x00D7.
                    /// </summary>
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 0x00D7, 0x0000);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 0x0012, 0x0000);

                }
            }


            /// <summary>
            /// Backup Relay
            /// </summary>
            internal static class BackupRelay
            {
                /// <summary>
                /// Unlike the log roots above, this Root is internal, so callers can address the
                /// backup relay group itself as well as its Relay child.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0021, 0x0000);

                /// <summary>
                /// Uses the same child code 0x0114 as SpareTempOutput.Relay; the two differ only
                /// through their parents, 0x0021 and 0x0065.
                /// </summary>
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 0x0114, 0x0000);
            }

            /// <summary>
            /// Spare Temperature Output
            /// </summary>
            internal static class SpareTempOutput
            {
                /// <summary>
                /// Internal Root with five direct children and one nested group; all of them must
                /// stay declared after this line so textual-order initialization hands them a
                /// non-null parent.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0065, 0x0000);

                /// <summary>
                /// TempOn and TempOff use adjacent codes 0x00C1 and 0x00C0, each a direct child of
                /// this root.
                /// </summary>
                internal static IDataElementAddress TempOn = new DataElementAddress(Root, 0x00C1, 0x0000);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 0x00C0, 0x0000);
                /// <summary>
                /// Description code 0x008E recurs under DumpScales and AuxiliaryInputs; which
                /// element is meant follows from the parent, not the code.
                /// </summary>
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 0x00BC, 0x0000);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 0x0114, 0x0000);

                //[IDataElementAddress.Addresses]
                /// <summary>
                /// Current value
                /// </summary>
                internal static class AverageTemp
                {
                    /// <summary>
                    /// Private, so AverageTemp is reachable only through TempValue; named in full
                    /// because a bare Root inside this class would mean this field.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SpareTempOutput.Root, 0x0084, 0x0000);

                    /// <summary>
                    /// Resolves to House.Root → 0x0065 → 0x0084 → 0x00C3, three levels below the
                    /// house root.
                    /// </summary>
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 0x00C3, 0x0000);

                }
            //[/IDataElementAddress.Addresses]

            }

            /// <summary>
            /// Dump Scales
            /// </summary>
            internal static class DumpScales
            {

                /// <summary>
                /// DumpScales root, code 0x002B. AuxiliaryInputs below repeats this whole subtree,
                /// child by child, under 0x0020, so an edit to one layout needs the same edit in
                /// the other.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x002B, 0x0000);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                internal static IDataElementAddress UnitsPerPulse = new DataElementAddress(Root, 0x00D6, 0x0000);
                internal static IDataElementAddress SelectedUnit = new DataElementAddress(Root, 0x02E4, 0x0000);
                /// <summary>
                /// Today nests under the scale root with code 0x015B; the same code also names
                /// TodaysValues inside each history group, where the parent differs.
                /// </summary>
                internal static class Today
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.Root, 0x015B, 0x0000);

                    /// <summary>
                    /// Chain: House.Root → 0x002B → 0x015B → 0x007E.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 0x007E, 0x0000);

                }

                /// <summary>
                /// CounterInput exposes no address of its own; it only supplies the parent for
                /// IODefinition.
                /// </summary>
                internal static class CounterInput
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.Root, 0x0089, 0x0000);

                    internal static class IODefinition
                    {
                        /// <summary>
                        /// Named in full because IODefinition's own Root would shadow
                        /// CounterInput.Root here; reading it makes sure CounterInput's fields, and
                        /// through them DumpScales.Root, are initialized first.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.CounterInput.Root, 0x0081, 0x0000);

                        /// <summary>
                        /// Worked chain for Board: House.Root → 0x002B → 0x0089 → 0x0081 → 0x00DE;
                        /// Port differs only in the last code, 0x00EC.
                        /// </summary>
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 0x00DE, 0x0000);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 0x00EC, 0x0000);

                    }
                }

                /// <summary>
                /// Daily history, code 0x015D; HistoryWeek below has the same shape under 0x02B1.
                /// </summary>
                internal static class History
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.Root, 0x015D, 0x0000);

                    /// <summary>
                    /// Readonly, unlike its siblings, so it can't be reassigned after
                    /// initialization. Reassigning a non-readonly Root would not move children
                    /// already built from the old instance, since they were handed that earlier
                    /// reference.
                    /// </summary>
                    internal readonly static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    /// <summary>
                    /// NumberOf and NextEntry both hang off the private history Root, so outside
                    /// code reaches this group only through them and the nested classes.
                    /// </summary>
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);//Points where to write the next entry

                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Internal, and fully qualified because a bare Root here would name this
                        /// field while it is still null.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.History.Root, 0x015B, 0x0000);

                        /// <summary>
                        /// Age uses 0x01CA under both TodaysValues and HistoryEntry; only their
                        /// parents, 0x015B and 0x015E, set them apart.
                        /// </summary>
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// HistoryEntry carries no index in its address, so these constants don't
                        /// choose which stored entry is meant.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.History.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                }


                /// <summary>
                /// Weekly history, identical in layout to History, so NumberOf, NextEntry,
                /// TodaysValues and HistoryEntry differ from the daily ones only through the 0x02B1
                /// parent.
                /// </summary>
                internal static class HistoryWeek
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.Root, 0x02B1, 0x0000);

                    /// <summary>
                    /// Readonly as in the daily history; the other fields in this group are not.
                    /// </summary>
                    internal readonly static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);//Points where to write the next entry

                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Chain for TodaysValues here: House.Root → 0x002B → 0x02B1 → 0x015B.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.HistoryWeek.Root, 0x015B, 0x0000);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Named in full so that HistoryEntry's own Root doesn't bind to itself.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.DumpScales.HistoryWeek.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                }

            }

            /// <summary>
            /// Auxiliary Inputs
            /// </summary>
            internal static class AuxiliaryInputs
            {

                /// <summary>
                /// Auxiliary inputs root, 0x0020; everything below mirrors DumpScales with the same
                /// child codes.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0020, 0x0000);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                internal static IDataElementAddress UnitsPerPulse = new DataElementAddress(Root, 0x00D6, 0x0000);
                internal static IDataElementAddress SelectedUnit = new DataElementAddress(Root, 0x02E4, 0x0000);
                internal static class Today
                {
                    /// <summary>
                    /// Chain for Amount: House.Root → 0x0020 → 0x015B → 0x007E.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.Root, 0x015B, 0x0000);

                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 0x007E, 0x0000);

                }

                internal static class CounterInput
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.Root, 0x0089, 0x0000);

                    internal static class IODefinition
                    {
                        /// <summary>
                        /// Refers to AuxiliaryInputs.CounterInput.Root, not the DumpScales class of
                        /// the same shape; copying code between the two subtrees needs every
                        /// qualified path changed.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.CounterInput.Root, 0x0081, 0x0000);

                        /// <summary>
                        /// Board resolves to House.Root → 0x0020 → 0x0089 → 0x0081 → 0x00DE.
                        /// </summary>
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 0x00DE, 0x0000);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 0x00EC, 0x0000);

                    }
                }

                internal static class History
                {
                    /// <summary>
                    /// Daily history for auxiliary inputs under 0x015D, the same code as for dump
                    /// scales.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.Root, 0x015D, 0x0000);

                    internal readonly static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);//Points where to write the next entry

                    internal static class TodaysValues
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.History.Root, 0x015B, 0x0000);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Resolves to House.Root → 0x0020 → 0x015D → 0x015E, then Age and Today
                        /// add 0x01CA and 0x015B.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.History.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                }


                internal static class HistoryWeek
                {
                    /// <summary>
                    /// Weekly history under 0x02B1, as for dump scales.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.Root, 0x02B1, 0x0000);

                    internal readonly static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);//Points where to write the next entry

                    internal static class TodaysValues
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.HistoryWeek.Root, 0x015B, 0x0000);

                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                    internal static class HistoryEntry
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.AuxiliaryInputs.HistoryWeek.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }

                }

            }

            /// <summary>
            /// Water Meters
            /// </summary>
            internal static class FactoryWaterMeter
            {
                /// <summary>
                /// Each Factory class from here on holds only a private root and a NumberOf child
                /// at 0x00AD, the same code the logs and histories use for their counts.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0048, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Egg Counters
            /// </summary>
            internal static class FactoryEggCounter
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0292, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }


            /// <summary>
            /// Egg Counter Switches
            /// </summary>
            internal static class FactoryEggCounterSwitch
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x02B0, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Dump Scales
            /// </summary>
            internal static class FactoryDumpscale
            {
                /// <summary>
                /// Root code 0x0033 differs from DumpScales' 0x002B, so this count lives at a
                /// separate address from the dump scale group.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0033, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Bins
            /// </summary>
            internal static class FactoryBins
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x02EC, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }


            /// <summary>
            /// Auxiliary Input
            /// </summary>
            internal static class FactoryAuxiliaryInput
            {
                /// <summary>
                /// 0x002F here, not the 0x0020 of AuxiliaryInputs; the two classes produce separate
                /// addresses.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x002F, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Air Speeds
            /// </summary>
            internal static class FactoryAirspeed
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x002D, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Feed Line
            /// </summary>
            internal static class FactoryFeedLine
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0037, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Water Pressure
            /// </summary>
            internal static class FactoryWaterPressure
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0049, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Auger Run Time
            /// </summary>
            internal static class FactoryAugerRuntime
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x002E, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }


            /// <summary>
            /// Flush Feedback
            /// </summary>
            internal static class FactoryFlushFeedback
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0038, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }

            /// <summary>
            /// Generator
            /// </summary>
            internal static class FactoryGenerator
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0336, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }


            /// <summary>
            /// Mechanical Scale Feed
            /// </summary>
            internal static class FactoryMechanicalScale
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x02B5, 0x0000);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
            }




            /// <summary>
            /// Water flow alarm class
            /// Controls how the system should react when water flow is high or low.
            /// </summary>
            internal static class WaterFlowAlarm
            {
                /// <summary>
                /// Private root for the water flow alarm, 0x0077; every field and nested class
                /// below derives from it, so it must stay first in this class.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x0077, 0x0000);

                //[IDataElementAddress.Addresses]
                /// <summary>
                /// Turns this function enabled/disabled.
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 0x0092, 0x0000);

                /// <summary>
                /// On units that have lighting, water flow issues will be ignored if the lighting is turned off.
                /// </summary>
                internal static IDataElementAddress DisableWhenLightClockOff = new DataElementAddress(Root, 0x0130, 0x0000);

                /// <summary>
                /// Sibling of DisableWhenLightClockOff under the same root, with its own code
                /// 0x0338; nothing in these addresses ties the two together.
                /// </summary>
                internal static IDataElementAddress DisableWhenWaterClockOff = new DataElementAddress(Root, 0x0338, 0x0000);

                /// <summary>
                /// MinFlowAlarmBlocked, code 0x0339, is a plain child of the alarm root like the
                /// settings around it.
                /// </summary>
                internal static IDataElementAddress MinFlowAlarmBlocked = new DataElementAddress(Root, 0x0339, 0x0000);

                /// <summary>
                /// Minimum Flow Rate (l/s)
                /// </summary>
                internal static IDataElementAddress MinFlow = new DataElementAddress(Root, 0x012C, 0x0000);

                /// <summary>
                /// Minimum Flow Rate delay (s)
                /// </summary>
                internal static IDataElementAddress MinFlowDelay = new DataElementAddress(Root, 0x012D, 0x0000);


                /// <summary>
                /// Maximum Flow Rate (l/s)
                /// </summary>
                internal static IDataElementAddress MaxFlow = new DataElementAddress(Root, 0x012E, 0x0000);

                /// <summary>
                /// Maximum Flow Rate delay (s)
                /// </summary>
                internal static IDataElementAddress MaxFlowDelay = new DataElementAddress(Root, 0x012F, 0x0000);
                /// <summary>
                /// UnitWaterFlowRate is another direct child of the alarm root, code 0x0273.
                /// </summary>
                internal static IDataElementAddress UnitWaterFlowRate = new DataElementAddress(Root, 0x0273, 0x0000);

                /// <summary>
                /// Curve Active
                /// </summary>
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 0x008C, 0x0000);
                //[/IDataElementAddress.Addresses]

                /// <summary>
                /// Disable water flow alarms based on clocks
                /// </summary>
                internal static class WaterFlowAlarm_LightClock_Off
                {
                    /// <summary>
                    /// Start and End below resolve to House.Root → 0x0077 → 0x0091 → 0x00F5 and
                    /// 0x00E5; PDSWaterPressureAlarm has the same clock group under its own root.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.WaterFlowAlarm.Root, 0x0091, 0x0000);

                    //[IDataElementAddress.Addresses]
                    /// <summary>
                    /// On time
                    /// </summary>
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 0x00F5, 0x0000);

                    /// <summary>
                    /// Off time
                    /// </summary>
                    internal static IDataElementAddress End = new DataElementAddress(Root, 0x00E5, 0x0000);
                    //[/IDataElementAddress.Addresses]
                }
                /// <summary>
                /// Curve group, code 0x0267, alongside the fixed MinFlow and MaxFlow of the alarm
                /// root.
                /// </summary>
                internal static class CurveWaterFlowAlarm
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.WaterFlowAlarm.Root, 0x0267, 0x0000);

                    //[IDataElementAddress.Addresses]
                    internal static IDataElementAddress MinFlow = new DataElementAddress(Root, 0x012C, 0x0000);
                    /// <summary>
                    /// Reuses 0x012C and 0x012E from the fixed limits; inside this class a bare
                    /// Root means the curve root, so these are distinct from WaterFlowAlarm.MinFlow
                    /// and MaxFlow.
                    /// </summary>
                    internal static IDataElementAddress MaxFlow = new DataElementAddress(Root, 0x012E, 0x0000);
                    //[/IDataElementAddress.Addresses]
                    internal static class Bendpoint
                    {
                        /// <summary>
                        /// Internal and fully qualified; the bendpoint address holds no index, so
                        /// these constants don't pick which bendpoint they refer to.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Root, 0x0086, 0x0000);

                        //[IDataElementAddress.Addresses]
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 0x00E0, 0x0000);
                        /// <summary>
                        /// Same two codes a third time; chain House.Root → 0x0077 → 0x0267 → 0x0086
                        /// → 0x012C.
                        /// </summary>
                        internal static IDataElementAddress MinFlow = new DataElementAddress(Root, 0x012C, 0x0000);
                        internal static IDataElementAddress MaxFlow = new DataElementAddress(Root, 0x012E, 0x0000);
                        //[/IDataElementAddress.Addresses]
                    }
                }
            }

            /// <summary>
            /// PDS Water Pressure Alarm
            /// </summary>
            internal static class PDSWaterPressureAlarm
            {
                /// <summary>
                /// Pressure alarm root, 0x024F; its Enabled, DisableWhenLightClockOff and clock
                /// group reuse the water flow alarm's codes 0x0092, 0x0130 and 0x0091.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 0x024F, 0x0000);

                //[IDataElementAddress.Addresses]
                /// <summary>
                /// Enable Alarm
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 0x0092, 0x0000);
                internal static IDataElementAddress DisableWhenLightClockOff = new DataElementAddress(Root, 0x0130, 0x0000);

                /// <summary>
                /// Low Alarm Threshold
                /// </summary>
                internal static IDataElementAddress MinWaterPressure = new DataElementAddress(Root, 0x025E, 0x0000);

                /// <summary>
                /// Low Alarm Delay
                /// </summary>
                internal static IDataElementAddress MinWaterPressureDelay = new DataElementAddress(Root, 0x025F, 0x0000);

                /// <summary>
                /// High Alarm Threshold
                /// </summary>
                internal static IDataElementAddress MaxWaterPressure = new DataElementAddress(Root, 0x0260, 0x0000);

                /// <summary>
                /// High Alarm Delay
                /// </summary>
                internal static IDataElementAddress MaxWaterPressureDelay = new DataElementAddress(Root, 0x0261, 0x0000);

                //[/IDataElementAddress.Addresses]

                /// <summary>
                /// Current Value
                /// </summary>
                internal static class AveragePressure
                {
                    /// <summary>
                    /// Private, so this group is reached only through PressureValue and
                    /// PressureSensor.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSWaterPressureAlarm.Root, 0x026F, 0x0000);

                    //[IDataElementAddress.Addresses]
                    internal static IDataElementAddress PressureValue = new DataElementAddress(Root, 0x0240, 0x0000);
                    internal static IDataElementAddress PressureSensor = new DataElementAddress(Root, 0x0270, 0x0000);
                    //[/IDataElementAddress.Addresses]

                }

                /// <summary>
                /// Disable alarm when Light Clock is turned OFF
                /// </summary>
                internal static class DisabledWhen_LightClock_Off
                {
                    /// <summary>
                    /// Clock window for this alarm, with the same 0x0091, 0x00F5 and 0x00E5 codes
                    /// as WaterFlowAlarm_LightClock_Off, told apart by the 0x024F parent.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSWaterPressureAlarm.Root, 0x0091, 0x0000);

                    //[IDataElementAddress.Addresses]
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 0x00F5, 0x0000);
                    /// <summary>
                    /// End resolves to House.Root → 0x024F → 0x0091 → 0x00E5.
                    /// </summary>
                    internal static IDataElementAddress End = new DataElementAddress(Root, 0x00E5, 0x0000);
                    //[/IDataElementAddress.Addresses]

                }
            }


        }
    }
}
