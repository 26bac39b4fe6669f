/*
 * Builds a fixed tree of data element addresses. In each nested static class, Root is made from
 * the enclosing class's Root plus an element number, and each leaf field is made from its own
 * class's Root in the same way. AlarmEngine, CheckSwitches, Sampler, House and the ManagementReset
 * and SoftwareRestart leaves start from the single-number constructor, with no parent. All values
 * are static field initializers, so each class's fields are built before its first use, in the
 * order written, and reaching an outer Root first runs that outer class's initializer. The same
 * element numbers recur under different parents, so a leaf's full address is the whole chain of
 * numbers from its top Root. The second argument is 0 in every construction here.
 */
using System;
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {
        internal static partial class CT2House
        {
            internal static partial class CurveRunForClock
            {
                /// <summary>
                /// Bendpoints of the CurveRunForClock curve sit under element 134 of that curve's
                /// Root, and their events sit under element 149 of the bendpoint. WaterClock,
                /// SpareClock, CurveLightClock and CurveAirflow below repeat the same 134 bendpoint
                /// number under their own roots.
                /// </summary>
                internal static class Bendpoint
                {
                    /// <summary>
                    /// The parent is written in full because inside this class the bare name Root
                    /// binds to this very field, which is still null while its own initializer
                    /// runs.
                    /// </summary>
                    internal static readonly IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.CurveRunForClock.Root, 134, 0);
                    /// <summary>
                    /// DayNumber and NumberOfEvents use the Root just above. Static initializers
                    /// run in textual order, so a field moved above Root would pass null as its
                    /// parent.
                    /// </summary>
                    internal static readonly IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                    internal static readonly IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static class Event
                    {
                        /// <summary>
                        /// The full chain for TimeOnAt is CurveRunForClock.Root, then 134, then
                        /// 149, then 249. TimeOffAt differs only in its last number, 248.
                        /// </summary>
                        internal static readonly IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.CurveRunForClock.Bendpoint.Root, 149, 0);
                        internal static readonly IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static readonly IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                    }
                }
            }
            /// <summary>
            /// SpareClock hangs off element 100 of CT2House.Root. Unlike the CurveRunForClock and
            /// WaterClock fields, these fields are not readonly, so an assignment anywhere in the
            /// assembly can replace one.
            /// </summary>
            internal static class SpareClock
            {
                /// <summary>
                /// Relay, Description, CurrentPrecentage and Status use the same leaf numbers (276,
                /// 142, 139, 188) as in WaterClock. The addresses differ only because the parent
                /// Root differs (100 here, 647 there).
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.Root, 100, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                /// <summary>
                /// Element 158 is also the leaf number of History.Sensors.SensorIndex, under a
                /// different parent.
                /// </summary>
                internal static IDataElementAddress Index = new DataElementAddress(Root, 158, 0);
                internal static IDataElementAddress UseRuntime = new DataElementAddress(Root, 797, 0);
                internal static class Bendpoint
                {
                    /// <summary>
                    /// Bendpoint reuses element 134 under SpareClock.Root, so it is a different
                    /// address from the CurveRunForClock bendpoint even though the number matches.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.SpareClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    /// <summary>
                    /// MaxNumberOfEvents (476) sits beside NumberOfEvents (174) under the same
                    /// bendpoint root. The same pair appears in WaterClock.Bendpoint and
                    /// CurveLightClock.Bendpoint.
                    /// </summary>
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
                    internal static class Event
                    {
                        /// <summary>
                        /// Worked chain: TimeRunFor here is CT2House.Root, then 100, then 134, then
                        /// 149, then 251. The CurveRunForClock event has only the on/off pair,
                        /// while this event adds TimeStart (252) and TimeRunFor (251).
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.SpareClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }
            /// <summary>
            /// WaterClock roots at element 647 of CT2House.Root. It shares SpareClock's relay,
            /// description, percentage and status leaves, and adds curve elements (140, 141) and a
            /// stop element (665).
            /// </summary>
            internal static class WaterClock
            {
                internal static readonly IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.Root, 647, 0);
                internal static readonly IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static readonly IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static readonly IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static readonly IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static readonly IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                internal static readonly IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
                internal static readonly IDataElementAddress StopWaterClock = new DataElementAddress(Root, 665, 0);
                internal static class Bendpoint
                {
                    /// <summary>
                    /// This Root is private and not readonly. The nested Event class below can
                    /// still read it, because nested types may use private members of the types
                    /// that enclose them, but code outside WaterClock.Bendpoint cannot.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.WaterClock.Root, 134, 0);
                    /// <summary>
                    /// These two leaves are readonly, although the private Root they are built from
                    /// is not.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static readonly IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
                    internal static class Event
                    {
                        /// <summary>
                        /// This field reaches the enclosing private Bendpoint.Root by its full
                        /// name, because the bare name Root here would bind to this field itself.
                        /// </summary>
                        internal static readonly IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.WaterClock.Bendpoint.Root, 149, 0);
                        internal static readonly IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static readonly IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                        internal static readonly IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static readonly IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }
            /// <summary>
            /// DumpScale and MechanicalScale expose the same two leaf numbers (374 and 747) under
            /// different roots (43 and 692). Because Root is private, callers only ever get the
            /// finished leaf addresses.
            /// </summary>
            internal static class DumpScale
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.Root, 43, 0);
                internal static IDataElementAddress SiloBin = new DataElementAddress(Root, 374, 0);
                internal static IDataElementAddress Gender = new DataElementAddress(Root, 747, 0);
            }
            internal static class MechanicalScale
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.Root, 692, 0);
                internal static IDataElementAddress SiloBin = new DataElementAddress(Root, 374, 0);
                internal static IDataElementAddress Gender = new DataElementAddress(Root, 747, 0);
            }
            /// <summary>
            /// History.Root is internal, so other code can address the history node itself as well
            /// as its Sensors child.
            /// </summary>
            internal static class History
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.Root, 349, 0);
                internal static class Sensors
                {
                    /// <summary>
                    /// Sensors sits under element 244 of the history node. SensorIndex reuses leaf
                    /// 158, also used for SpareClock.Index.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.History.Root, 244, 0);
                    internal static IDataElementAddress SensorIndex = new DataElementAddress(Root, 158, 0);
                }
            }
            /// <summary>
            /// VentilationMode roots at element 117. Its private Root is only used by the nested
            /// History class.
            /// </summary>
            internal static class VentilationMode
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.Root, 117, 0);
                internal static class History
                {
                    /// <summary>
                    /// This uses history element 349, the same number as CT2House.History, but the
                    /// parent is VentilationMode.Root, so the full address differs.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.VentilationMode.Root, 349, 0);
                    /// <summary>
                    /// NumberOf (173) and NextEntry (179) describe the history node as a whole.
                    /// Per-entry fields live under HistoryEntry.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static readonly IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// HistoryEntry sits under element 350 and reaches the private History.Root
                        /// through nested-type access.
                        /// </summary>
                        internal static readonly IDataElementAddress Root = new DataElementAddress(Addresses.CT2House.VentilationMode.History.Root, 350, 0);
                        /// <summary>
                        /// Min and max values come in pairs of leaf numbers: temperature 166/165,
                        /// time 364/365 and mode 368/369. Age is 458.
                        /// </summary>
                        internal static readonly IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static readonly IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                        internal static readonly IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                        internal static readonly IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                        internal static readonly IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                        internal static readonly IDataElementAddress MinMode = new DataElementAddress(Root, 368, 0);
                        internal static readonly IDataElementAddress MaxMode = new DataElementAddress(Root, 369, 0);
                    }
                }
            }
        }

        /// <summary>
        /// AlarmEngine has no parent address. Its Root comes from the single-number constructor
        /// with element 2, and State, Enabled and Test are direct leaves of it.
        /// </summary>
        internal static class AlarmEngine  
        {
            internal static IDataElementAddress Root = new DataElementAddress(2, 0);
            internal static IDataElementAddress State = new DataElementAddress(Root, 106, 0);
            internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);
            internal static IDataElementAddress Test = new DataElementAddress(Root, 318, 0);

            /// <summary>
            /// AlarmsActive sits under element 27 of the alarm engine, and each Alarm under element
            /// 325 of that.
            /// </summary>
            internal static class AlarmsActive
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.AlarmEngine.Root, 27, 0);
                internal static class Alarm
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.AlarmEngine.AlarmsActive.Root, 325, 0);
                    /// <summary>
                    /// These leaves are built from Alarm.Root, the nearest Root in scope, not from
                    /// AlarmsActive.Root or AlarmEngine.Root.
                    /// </summary>
                    internal static IDataElementAddress AlarmID = new DataElementAddress(Root, 319, 0);
                    internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                    internal static IDataElementAddress OffFor = new DataElementAddress(Root, 320, 0);
                    internal static IDataElementAddress Noticeable = new DataElementAddress(Root, 324, 0);
                    internal static IDataElementAddress Noticed = new DataElementAddress(Root, 321, 0);
                    internal static IDataElementAddress Number = new DataElementAddress(Root, 323, 0);
                    /// <summary>
                    /// TimeNoticed (400) and TimeSolved (401) are direct leaves of the alarm. The
                    /// separate TimeStamp node below holds a date and time pair.
                    /// </summary>
                    internal static IDataElementAddress TimeNoticed = new DataElementAddress(Root, 400, 0);
                    internal static IDataElementAddress TimeSolved = new DataElementAddress(Root, 401, 0);
                    internal static IDataElementAddress Type = new DataElementAddress(Root, 403, 0);
                    internal static class TimeStamp
                    {
                        /// <summary>
                        /// TimeStamp sits under element 332 of the alarm. Its Date (8) and Time
                        /// (18) leaves use the same numbers as the Sampler start and stop
                        /// timestamps, under different parents.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.AlarmEngine.AlarmsActive.Alarm.Root, 332, 0);
                        internal static IDataElementAddress Date = new DataElementAddress(Root, 8, 0);
                        internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                    }
                }
            }
        }

        /// <summary>
        /// CheckSwitches has no parent, like AlarmEngine. Its private Root uses element 3, and its
        /// only public entry is the SwitchesStatus leaf.
        /// </summary>
        internal static class CheckSwitches
        {
            private static IDataElementAddress Root = new DataElementAddress(3, 0);
            internal static IDataElementAddress SwitchesStatus = new DataElementAddress(Root, 109, 0);
        }

        internal static class Sampler
        {
            /// <summary>
            /// Sampler.Root is private, yet SampleReader and SampleTask build on it through
            /// nested-type access.
            /// </summary>
            private static IDataElementAddress Root = new DataElementAddress(404, 0);

            internal static class SampleReader
            {
                /// <summary>
                /// SampleReader is element 405 of the sampler, and StartRead is its only leaf.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.Sampler.Root, 405, 0);
                internal static IDataElementAddress StartRead = new DataElementAddress(Root, 245, 0);
            }
            internal static class SampleTask
            {
                /// <summary>
                /// SampleTask is element 298 of the sampler. It holds the interval, the sampling
                /// enable flag, and start and stop enable flags that pair with the two timestamp
                /// nodes below.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.Sampler.Root, 298, 0);
                internal static IDataElementAddress SampleInterval = new DataElementAddress(Root, 286, 0);
                internal static IDataElementAddress SamplingEnabled = new DataElementAddress(Root, 288, 0);
                internal static IDataElementAddress StartTimeEnabled = new DataElementAddress(Root, 289, 0);
                internal static IDataElementAddress StopTimeEnabled = new DataElementAddress(Root, 290, 0);

                /// <summary>
                /// The start timestamp uses element 293 and the stop timestamp uses element 294.
                /// Both reuse the Date 8 and Time 18 leaves, so each Date and Time pair is told
                /// apart only by its parent.
                /// </summary>
                internal static class Start_TimeStamp
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Sampler.SampleTask.Root, 293, 0);
                    internal static IDataElementAddress Date = new DataElementAddress(Root, 8, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
                internal static class Stop_TimeStamp
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.Sampler.SampleTask.Root, 294, 0);
                    internal static IDataElementAddress Date = new DataElementAddress(Root, 8, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
            }
        }

        internal static class ManagementReset
        {
            /// <summary>
            /// Agreed is a leaf made straight from element 384 with no parent. SoftwarePowercycle
            /// below is built the same way from element 496.
            /// </summary>
            internal static IDataElementAddress Agreed = new DataElementAddress(384, 0);
        }

        internal static class SoftwareRestart
        {
            internal static IDataElementAddress SoftwarePowercycle = new DataElementAddress(496, 0);
        }

        internal static partial class House
        {
            /// <summary>
            /// House.Root is private and uses element 10 with no parent. Every nested class below
            /// reaches it by its full name through nested-type access.
            /// </summary>
            private static IDataElementAddress Root = new DataElementAddress(10, 0);
            /// <summary>
            /// These House-level leaves are built straight from the house root. For example,
            /// Description reuses leaf 142, the same number as the clock descriptions.
            /// </summary>
            internal static IDataElementAddress Alternate_MV_Fans = new DataElementAddress(Root, 420, 0);
            internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
            internal static IDataElementAddress HistoryReset = new DataElementAddress(Root, 371, 0);
            internal static IDataElementAddress MVTTempInfluenceEnabled = new DataElementAddress(Root, 205, 0);
            internal static IDataElementAddress MVTRhInfluenceEnabled = new DataElementAddress(Root, 201, 0);
            internal static IDataElementAddress ValidateRelays = new DataElementAddress(Root, 570, 0);
            internal static IDataElementAddress BirdType = new DataElementAddress(Root, 806, 0);

            internal static class HouseDimensions
            {
                /// <summary>
                /// HouseDimensions is element 807, with length, width and height leaves 803, 804
                /// and 805.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 807, 0);
                internal static IDataElementAddress Length = new DataElementAddress(Root, 803, 0);
                internal static IDataElementAddress Width = new DataElementAddress(Root, 804, 0);
                internal static IDataElementAddress AverageHeight = new DataElementAddress(Root, 805, 0);

            }
            internal static class HouseClimate
            {
                /// <summary>
                /// HouseClimate is element 808. Its CurveActive leaf reuses 140, the same number
                /// WaterClock uses for its own CurveActive.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 808, 0);
                internal static IDataElementAddress HeatOfBirds = new DataElementAddress(Root, 802, 0);
                internal static IDataElementAddress CurrentAirflow = new DataElementAddress(Root, 782, 0);
                internal static IDataElementAddress TunnelEstimateAirflow = new DataElementAddress(Root, 811, 0);
                internal static IDataElementAddress TheoreticalAirSpeed = new DataElementAddress(Root, 814, 0);
                internal static IDataElementAddress CurrentEstimateAirSpeed = new DataElementAddress(Root, 26, 0);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);

                internal static class CurveAirflow
                {
                    /// <summary>
                    /// CurveAirflow is element 813 of the climate node. MinFlow (300) and MaxFlow
                    /// (302) appear both here and under each bendpoint, so the curve-level and
                    /// bendpoint-level values are separate addresses.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.HouseClimate.Root, 813, 0);
                    internal static IDataElementAddress MinFlow = new DataElementAddress(Root, 300, 0);
                    internal static IDataElementAddress MaxFlow = new DataElementAddress(Root, 302, 0);
                    internal static class Bendpoint
                    {
                        /// <summary>
                        /// This bendpoint Root is internal, although CurveAirflow.Root above it is
                        /// private, so callers can address a bendpoint directly but not the curve
                        /// node itself.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.HouseClimate.CurveAirflow.Root, 134, 0);
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        internal static IDataElementAddress MinFlow = new DataElementAddress(Root, 300, 0);
                        internal static IDataElementAddress MaxFlow = new DataElementAddress(Root, 302, 0);
                    }
                }
            }
            internal static class SpareTempAlarm
            {
                /// <summary>
                /// SpareTempAlarm is element 385, with absolute minimum and maximum leaves 306 and
                /// 327.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 385, 0);
                internal static IDataElementAddress AbsMinTemp = new DataElementAddress(Root, 306, 0);
                internal static IDataElementAddress AbsMaxTemp = new DataElementAddress(Root, 327, 0);
            }
            internal static class WindDelay
            {
                /// <summary>
                /// WindDelay (315) and Humidistat (84) each wrap a few leaves. Humidistat.Status
                /// reuses status leaf 188.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 315, 0);
                internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
            }
            internal static class Humidistat
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 84, 0);
                internal static IDataElementAddress DisableAboveRH = new DataElementAddress(Root, 226, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
            }
            internal static class FeedingSystem
            {
                /// <summary>
                /// FeedingSystem is element 685 with an internal Root. It holds the clock type
                /// selectors (694, 695) and the clock index leaves (680 to 684).
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 685, 0);
                internal static IDataElementAddress FeedClockType = new DataElementAddress(Root, 694, 0);
                internal static IDataElementAddress WaterClockType = new DataElementAddress(Root, 695, 0);
                internal static IDataElementAddress FeedClockIndex = new DataElementAddress(Root, 680, 0);
                internal static IDataElementAddress WaterClockIndex = new DataElementAddress(Root, 683, 0);
                internal static IDataElementAddress FeedWinchClockIndex = new DataElementAddress(Root, 684, 0);
                internal static IDataElementAddress FeederFillClockIndex = new DataElementAddress(Root, 681, 0);
                internal static IDataElementAddress WeighFillClockIndex = new DataElementAddress(Root, 682, 0);

            }
            internal static class CurveLightClock
            {
                /// <summary>
                /// CurveLightClock is element 39 of the house. Its bendpoints reuse 134 and hold
                /// two kinds of events: direct events under 149, and an internal schedule under
                /// 440.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 39, 0);
                internal static IDataElementAddress SortCurve = new DataElementAddress(Root, 412, 0);
                internal static class Bendpoint
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.CurveLightClock.Root, 134, 0);
                    internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                    /// <summary>
                    /// RunOnType (760) is a bendpoint-level leaf, beside the day number and the
                    /// event count limits.
                    /// </summary>
                    internal static IDataElementAddress RunOnType = new DataElementAddress(Root, 760, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
                    internal static class Event
                    {
                        /// <summary>
                        /// Direct light events carry start time, relay on/off, rise/set time and
                        /// dimmer percentage leaves.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.CurveLightClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                        internal static IDataElementAddress RelayOnOff = new DataElementAddress(Root, 238, 0);
                        internal static IDataElementAddress TimeRiseSet = new DataElementAddress(Root, 250, 0);
                        internal static IDataElementAddress DimmerPercentage = new DataElementAddress(Root, 225, 0);
                    }
                    internal static class InternalSchedule
                    {
                        /// <summary>
                        /// InternalSchedule counts its events with leaf 173, while the bendpoint
                        /// itself uses 174. Both use 476 for the maximum.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.CurveLightClock.Bendpoint.Root, 440, 0);
                        internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 173, 0);
                        internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
                        internal static class Event
                        {
                            /// <summary>
                            /// Schedule events reuse event element 149 and the TimeStart (252) and
                            /// DimmerPercentage (225) leaves. They sit one level deeper than direct
                            /// events, so the addresses do not collide.
                            /// </summary>
                            internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.CurveLightClock.Bendpoint.InternalSchedule.Root, 149, 0);
                            internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                            internal static IDataElementAddress DimmerPercentage = new DataElementAddress(Root, 225, 0);
                        }
                    }
                }
            }
        }
    }
}
