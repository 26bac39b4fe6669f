/*
 * Builds a tree of static data element addresses under Addresses.House: Culled and DoubleYolk egg
 * counters, airspeed control and alarm settings, feed line and generator monitors with their
 * histories, and the bird weigher's scale, standard curves and histories. Each address is made by
 * passing a parent address, a number and 0 to DataElementAddress, so the path to any element is
 * the chain of numbers from House.Root downward, and the class nesting mirrors that chain. Nested
 * classes reach their container's Root through the fully qualified name, which C# allows even when
 * that Root is private. No logic runs here beyond constructing these address objects during static
 * initialization.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {
        internal static partial class House
        {
            internal static partial class EggManagement
            {
                internal static partial class CollectedEggs
                {
                    /// <summary>
                    /// Culled and DoubleYolk below share one layout: a root under CollectedEggs,
                    /// then Today, Week and Cumulative sub-roots at 347, 697 and 348, each exposing
                    /// Amount at 126. Only their own root number differs, 387 for Culled and 705
                    /// for DoubleYolk.
                    /// </summary>
                    internal static class Culled
                    {
                        /// <summary>
                        /// Private, so code outside Culled reaches only the leaf Amount fields; the
                        /// nested Today, Week and Cumulative classes can still read it because
                        /// nested types see their container's private members.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.Root, 387, 0);
                        internal static class Today
                        {
                            /// <summary>
                            /// Reading Culled.Root here makes Culled's static fields initialize
                            /// first, so the chain is built from the top down the first time a leaf
                            /// such as Today.Amount is touched.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.Culled.Root, 347, 0);
                            /// <summary>
                            /// Static field initializers run in textual order, so Root must stay
                            /// above Amount; if the two were swapped, Amount would be built while
                            /// Root was still null.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }
                        internal static class Week
                        {
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.Culled.Root, 697, 0);
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }
                        internal static class Cumulative
                        {
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.Culled.Root, 348, 0);
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }
                    }
                    /// <summary>
                    /// Same shape as Culled, rooted at 705 instead of 387; the Today, Week and
                    /// Cumulative numbers repeat but resolve under this root, so
                    /// DoubleYolk.Today.Amount and Culled.Today.Amount are different paths.
                    /// </summary>
                    internal static class DoubleYolk
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.Root, 705, 0);
                        internal static class Today
                        {
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.DoubleYolk.Root, 347, 0);
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }
                        internal static class Week
                        {
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.DoubleYolk.Root, 697, 0);
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }
                        internal static class Cumulative
                        {
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggManagement.CollectedEggs.DoubleYolk.Root, 348, 0);
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        }
                    }
                }
            }
            /// <summary>
            /// Airspeed's Root is internal, unlike the private roots of the egg counters, so other
            /// code in the assembly can derive further addresses from it as well as read the three
            /// settings below.
            /// </summary>
            internal static class Airspeed
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 26, 0);
                /// <summary>
                /// Number 146 is used for Enabled here and for EnableInTunnel,
                /// FeedlineMonitor.Enabled and GeneratorMonitor.Enabled under their own roots.
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);
                /// <summary>
                /// OnBelow (176) and OffAbove (175) are two independent elements; nothing in this
                /// file ties their values together, so any ordering between the two thresholds is
                /// left to the code that writes them.
                /// </summary>
                internal static IDataElementAddress OnBelow = new DataElementAddress(Root, 176, 0);
                internal static IDataElementAddress OffAbove = new DataElementAddress(Root, 175, 0);
                /// <summary>
                /// AirspeedSensor pairs the reading AirspeedValue (123) with an IODefinition
                /// sub-node whose Root (129), Board (222) and Port (236) numbers recur unchanged
                /// under FeedLines.DigitalInput, GeneratorMonitor.DigitalInput and
                /// BirdScale.ScaleDevice.
                /// </summary>
                internal static class AirspeedSensor
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Airspeed.Root, 263, 0);
                    internal static IDataElementAddress AirspeedValue = new DataElementAddress(Root, 123, 0);
                    internal static class IODefinition
                    {
                        /// <summary>
                        /// Built from AirspeedSensor's private Root; this works only because
                        /// IODefinition is nested inside AirspeedSensor.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Airspeed.AirspeedSensor.Root, 129, 0);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                    }
                }
            }
            /// <summary>
            /// AirspeedAlarm sits directly under House at 333, as a sibling of Airspeed rather than
            /// its child, so its flag at 146 and its two minimums are distinct elements from
            /// Airspeed's Enabled, OnBelow and OffAbove.
            /// </summary>
            internal static class AirspeedAlarm
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 333, 0);
                internal static IDataElementAddress EnableInTunnel = new DataElementAddress(Root, 146, 0);
                /// <summary>
                /// MinInTunnel (334) and MinInFullTunnel (335) are separate elements under the same
                /// alarm root.
                /// </summary>
                internal static IDataElementAddress MinInTunnel = new DataElementAddress(Root, 334, 0);
                internal static IDataElementAddress MinInFullTunnel = new DataElementAddress(Root, 335, 0);
            }
            /// <summary>
            /// FeedLines (House plus 76) groups a digital input, a Today amount and a History
            /// block; GeneratorMonitor repeats all three layouts with the same child numbers under
            /// its own root.
            /// </summary>
            internal static class FeedLines
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 76, 0);
                internal static class DigitalInput
                {
                    /// <summary>
                    /// The digital input node (143) holds State at 188, the same number used for
                    /// Status under the bird scale nodes, each resolved under its own parent.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedLines.Root, 143, 0);
                    internal static IDataElementAddress State = new DataElementAddress(Root, 188, 0);
                    internal static class IODefinition
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedLines.DigitalInput.Root, 129, 0);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                    }
                }
                /// <summary>
                /// Same Today/Amount pair (347, 126) as the egg counters, only resolved under
                /// FeedLines.Root.
                /// </summary>
                internal static class Today
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedLines.Root, 347, 0);
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                }
                /// <summary>
                /// History keeps the counter pair NumberOf (173) and NextEntry (179) beside two
                /// record layouts, TodaysValues at 347 and HistoryEntry at 350, which carry the
                /// same Age (458) and RuntimeToday (243) numbers, so the two records line up field
                /// for field and differ only in their record root.
                /// </summary>
                internal static class History
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedLines.Root, 349, 0);
                    /// <summary>
                    /// NumberOf is declared readonly, so it cannot be reassigned after the type
                    /// initializer runs; the other static fields in this block stay writable.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// TodaysValues reuses 347, the number the Today nodes use, but here it
                        /// sits under History's root rather than directly under FeedLines.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedLines.History.Root, 347, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 243, 0);
                    }
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// HistoryEntry's Root is internal, so code elsewhere in the assembly can
                        /// build further addresses from it, not just read Age and RuntimeToday.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedLines.History.Root, 350, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 243, 0);
                    }
                }
            }
            /// <summary>
            /// FeedlineMonitor sits at House plus 816 with a private Root and no nested classes, so
            /// only Enabled (146), MaxRunTime (200) and MaxIdleTime (199) are reachable from
            /// outside.
            /// </summary>
            internal static class FeedlineMonitor
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 816, 0);
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);
                internal static IDataElementAddress MaxRunTime = new DataElementAddress(Root, 200, 0);
                internal static IDataElementAddress MaxIdleTime = new DataElementAddress(Root, 199, 0);
            }
            /// <summary>
            /// GeneratorMonitor has an internal Root at 821. Its DigitalInput, History and Today
            /// blocks repeat the FeedLines child numbers exactly, so the two monitors expose
            /// matching layouts that differ only in their root; it adds TimeRunFor (251), TimeDelay
            /// (197) and a TimeStamp node.
            /// </summary>
            internal static class GeneratorMonitor
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 821, 0);
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);
                internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);
                internal static class DigitalInput
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.Root, 143, 0);
                    internal static IDataElementAddress State = new DataElementAddress(Root, 188, 0);
                    internal static class IODefinition
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.DigitalInput.Root, 129, 0);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                    }
                }
                internal static class History
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.Root, 349, 0);
                    /// <summary>
                    /// Readonly like FeedLines.History.NumberOf; NextEntry and the record fields
                    /// beside it are not.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
                    internal static class TodaysValues
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.History.Root, 347, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 243, 0);
                    }
                    internal static class HistoryEntry
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.History.Root, 350, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 243, 0);
                    }
                }
                /// <summary>
                /// TimeStamp (332) holds Date at 8 and Time at 18; BirdWeigher.TimeStamp reuses 332
                /// and Date at 8 but declares no Time element.
                /// </summary>
                internal static class TimeStamp
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.Root, 332, 0);
                    internal static IDataElementAddress Date = new DataElementAddress(Root, 8, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
                internal static class Today
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorMonitor.Root, 347, 0);
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                }
            }
            internal static partial class BirdWeigher
            {
                /// <summary>
                /// BirdWeigher hangs under House at 450. Its fields BirdWeight, BirdGrowth,
                /// BirdNumber, BirdUniformity, BirdCovariance and BirdStandard (456, 452, 453, 454,
                /// 455, 457) reappear with the same numbers under BirdScale.ScaleAlgorithm, so each
                /// of these names refers to two distinct element paths; choose the class whose
                /// parent matches the element wanted.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 450, 0);
                internal static IDataElementAddress SetupAgreed = new DataElementAddress(Root, 466, 0);
                internal static IDataElementAddress DeliveredAgreed = new DataElementAddress(Root, 467, 0);
                /// <summary>
                /// Uniformity10or15 is a single element at 460 directly under the weigher root.
                /// </summary>
                internal static IDataElementAddress Uniformity10or15 = new DataElementAddress(Root, 460, 0);
                internal static IDataElementAddress SetupDay = new DataElementAddress(Root, 464, 0);
                internal static IDataElementAddress FlockNumber = new DataElementAddress(Root, 461, 0);
                internal static IDataElementAddress InitialWeight = new DataElementAddress(Root, 462, 0);
                internal static IDataElementAddress DeliverDay = new DataElementAddress(Root, 465, 0);
                internal static IDataElementAddress DeliverWeight = new DataElementAddress(Root, 468, 0);
                internal static IDataElementAddress BirdWeight = new DataElementAddress(Root, 456, 0);
                internal static IDataElementAddress BirdGrowth = new DataElementAddress(Root, 452, 0);
                internal static IDataElementAddress BirdNumber = new DataElementAddress(Root, 453, 0);
                internal static IDataElementAddress BirdUniformity = new DataElementAddress(Root, 454, 0);
                internal static IDataElementAddress BirdCovariance = new DataElementAddress(Root, 455, 0);
                internal static IDataElementAddress BirdStandard = new DataElementAddress(Root, 457, 0);
                /// <summary>
                /// DayOrWeek uses 224, the same number as Bendpoint.DayNumber under StandardDays
                /// and StandardWeeks, each under a different parent.
                /// </summary>
                internal static IDataElementAddress DayOrWeek = new DataElementAddress(Root, 224, 0);
                internal static class TimeStamp
                {
                    /// <summary>
                    /// Only Date (8) is declared under this TimeStamp; GeneratorMonitor's TimeStamp
                    /// also has Time at 18.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.Root, 332, 0);
                    internal static IDataElementAddress Date = new DataElementAddress(Root, 8, 0);
                }
                internal static class BirdScale
                {
                    /// <summary>
                    /// BirdScale (78) has its own Status at 188 and two children, ScaleDevice at
                    /// 441 and ScaleAlgorithm at 451; the Status under BirdScale, ScaleDevice and
                    /// CalibrationCache all use 188 but are three separate paths.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.Root, 78, 0);
                    internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                    internal static class ScaleDevice
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.BirdScale.Root, 441, 0);
                        internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 331, 0);
                        internal static IDataElementAddress ZeroCounts = new DataElementAddress(Root, 313, 0);
                        internal static IDataElementAddress Span = new DataElementAddress(Root, 345, 0);
                        internal static IDataElementAddress Offset = new DataElementAddress(Root, 312, 0);
                        internal static IDataElementAddress Filter = new DataElementAddress(Root, 216, 0);
                        internal static IDataElementAddress Stability = new DataElementAddress(Root, 266, 0);
                        internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                        internal static IDataElementAddress Calibrate = new DataElementAddress(Root, 475, 0);
                        /// <summary>
                        /// ZeroCounts, Weight, Filter, Stability and Status here use the same
                        /// numbers as the matching ScaleDevice fields, so the cache mirrors those
                        /// device elements one level deeper at 209. The cache alone has
                        /// CalibrationCounts (330) and Unit (740); the device alone has Value,
                        /// Span, Offset and Calibrate.
                        /// </summary>
                        internal static class CalibrationCache
                        {
                            internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.BirdScale.ScaleDevice.Root, 209, 0);
                            internal static IDataElementAddress ZeroCounts = new DataElementAddress(Root, 313, 0);
                            internal static IDataElementAddress CalibrationCounts = new DataElementAddress(Root, 330, 0);
                            internal static IDataElementAddress Weight = new DataElementAddress(Root, 331, 0);
                            internal static IDataElementAddress Unit = new DataElementAddress(Root, 740, 0);
                            internal static IDataElementAddress Filter = new DataElementAddress(Root, 216, 0);
                            internal static IDataElementAddress Stability = new DataElementAddress(Root, 266, 0);
                            internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                        }
                        internal static class IODefinition
                        {
                            /// <summary>
                            /// Unlike the other IODefinition nodes in this tree, this Root is
                            /// internal, as is the ScaleDevice.Root it is built from.
                            /// </summary>
                            internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.BirdScale.ScaleDevice.Root, 129, 0);
                            internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                            internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);
                        }
                    }
                    internal static class ScaleAlgorithm
                    {
                        /// <summary>
                        /// ScaleAlgorithm's six result fields use the same numbers as the top-level
                        /// BirdWeigher fields of the same names, but resolve under BirdScale plus
                        /// 451.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.BirdScale.Root, 451, 0);
                        internal static IDataElementAddress BirdWeight = new DataElementAddress(Root, 456, 0);
                        internal static IDataElementAddress BirdGrowth = new DataElementAddress(Root, 452, 0);
                        internal static IDataElementAddress BirdNumber = new DataElementAddress(Root, 453, 0);
                        internal static IDataElementAddress BirdUniformity = new DataElementAddress(Root, 454, 0);
                        internal static IDataElementAddress BirdCovariance = new DataElementAddress(Root, 455, 0);
                        internal static IDataElementAddress BirdStandard = new DataElementAddress(Root, 457, 0);
                    }
                }
                /// <summary>
                /// StandardDays (459) and StandardWeeks (463) share a layout: Value at 457 and a
                /// Bendpoint sub-node at 134 holding DayNumber (224) and Weight (457).
                /// Bendpoint.Weight and the outer Value carry the same number 457 but sit under
                /// different parents.
                /// </summary>
                internal static class StandardDays
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.Root, 459, 0);
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 457, 0);
                    internal static class Bendpoint
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.StandardDays.Root, 134, 0);
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 457, 0);
                    }
                }
                /// <summary>
                /// Identical to StandardDays apart from its root number, 463 instead of 459,
                /// including the Bendpoint field named DayNumber at 224.
                /// </summary>
                internal static class StandardWeeks
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.Root, 463, 0);
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 457, 0);
                    internal static class Bendpoint
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.StandardWeeks.Root, 134, 0);
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 457, 0);
                    }
                }
                /// <summary>
                /// HistoryDay (469) follows the History pattern: NumberOf at 173, NextEntry at 179,
                /// and TodaysValues (347) and HistoryEntry (350) records with the same field
                /// numbers, Age 458, Weight 456, Standard 457, Growth 452, Uniformity 454 and
                /// Number 453.
                /// </summary>
                internal static class HistoryDay
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.Root, 469, 0);
                    internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
                    internal static class TodaysValues
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.Root, 347, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 456, 0);
                        internal static IDataElementAddress Standard = new DataElementAddress(Root, 457, 0);
                        internal static IDataElementAddress Growth = new DataElementAddress(Root, 452, 0);
                        internal static IDataElementAddress Uniformity = new DataElementAddress(Root, 454, 0);
                        internal static IDataElementAddress Number = new DataElementAddress(Root, 453, 0);
                    }
                    /// <summary>
                    /// Fields match TodaysValues one for one; only the record root differs, 350
                    /// instead of 347.
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.HistoryDay.Root, 350, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Weight = new DataElementAddress(Root, 456, 0);
                        internal static IDataElementAddress Standard = new DataElementAddress(Root, 457, 0);
                        internal static IDataElementAddress Growth = new DataElementAddress(Root, 452, 0);
                        internal static IDataElementAddress Uniformity = new DataElementAddress(Root, 454, 0);
                        internal static IDataElementAddress Number = new DataElementAddress(Root, 453, 0);
                    }
                }
                internal static partial class HistoryWeek
                {
                    /// <summary>
                    /// HistoryWeek sits at 470, next to HistoryDay's 469, and here declares only
                    /// NumberOf (173) and NextEntry (179); its Root is private, so these two are
                    /// its only addresses reachable from outside.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.BirdWeigher.Root, 470, 0);
                    internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
                }
            }
        }
    }
}
