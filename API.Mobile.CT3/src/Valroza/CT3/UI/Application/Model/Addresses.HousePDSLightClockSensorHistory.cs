/*
 * Builds a static tree of device element addresses for house controls (drinker pressure
 * regulation, flushing clock, light clock, timer, setpoint safety limits, day logs) and for
 * domain-level sensor history, so other code can name a device value by field instead of by raw
 * numbers. Each address is made from its parent address plus two numbers, so a field's place in
 * the class nesting matches its place in the device hierarchy. No methods run here; all work
 * happens in static field initializers. C# runs these top to bottom within each class, and runs
 * them for a nested class when that class is first used. Reading a parent's Root from a nested
 * class initializes the parent first, so child addresses see an initialized parent.
 */
using LanriLin.Communication.Facp;
using System;

namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {
        /*
         *  think of nested classes in a address structure as a folder hierarchy,
         *  the INT values are used to access a Element on the device.
         *  example: 0, 2 is input 0, element 2 of the module. 
         */
        internal static partial class House
        {
            internal static class PDSControl
            {
                /// <summary>
                /// Every other address in PDSControl and its nested classes descends from this one.
                /// It must stay above the sibling fields that read it: static initializers run in
                /// textual order, and a field read before its initializer has run is still null.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 580, 0); //Drinker regulator
                /// <summary>
                /// RelayIncrease and RelayDecrease share element 276 and differ only in the second
                /// number, 0 versus 1. Swapping those two numbers would swap which relay each name
                /// addresses.
                /// </summary>
                internal static IDataElementAddress RelayIncrease = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress RelayDecrease = new DataElementAddress(Root, 276, 1);
                internal static IDataElementAddress DrinkerRegulatorValue = new DataElementAddress(Root, 579, 0);
                /// <summary>
                /// These three child pairs (619, 620 and 145, each with 0) also appear under
                /// PDSFlushingClock. Because the parent root differs there, they yield different
                /// addresses.
                /// </summary>
                internal static IDataElementAddress DisabledByLightClock = new DataElementAddress(Root, 619, 0);
                internal static IDataElementAddress DisabledByFlushClock = new DataElementAddress(Root, 620, 0);
                internal static IDataElementAddress DisabledWhenLightClockOff = new DataElementAddress(Root, 145, 0);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress AnOut = new DataElementAddress(Root, 297, 0);

                /// <summary>
                /// Only Start and End are visible outside this class. The group node itself is
                /// private, although C# still lets this nested class read PDSControl.Root.
                /// </summary>
                internal static class DisableTime
                {
                    /// <summary>
                    /// The full path is required here. Inside this class the bare name Root binds
                    /// to this class's own field, so using it would make the initializer read
                    /// itself while it is still null.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSControl.Root, 605, 0);
                    /// <summary>
                    /// Start (245, 0) and End (229, 0) use the same pairs as the DisableTime group
                    /// under PDSFlushingClock, but hang from a different parent.
                    /// </summary>
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
                    internal static IDataElementAddress End = new DataElementAddress(Root, 229, 0);
                }

                internal static class AveragePressure
                {
                    /// <summary>
                    /// This Root is private, so outside code reaches only PressureValue and
                    /// PressureSensor, not the group node.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSControl.Root, 623, 0);
                    internal static IDataElementAddress PressureValue = new DataElementAddress(Root, 576, 0);
                    internal static IDataElementAddress PressureSensor = new DataElementAddress(Root, 624, 0);
                }

                internal static class CurvePDSRegulatorPressure
                {
                    /// <summary>
                    /// This Root is private but still readable by the nested Bendpoint class. That
                    /// is what lets Bendpoint.Root be built from it.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSControl.Root, 603, 0);
                    /// <summary>
                    /// The pair 579, 0 also appears directly under PDSControl and under Bendpoint
                    /// below. The three parents differ, so the three fields are distinct addresses.
                    /// </summary>
                    internal static IDataElementAddress DrinkerRegulatorValue = new DataElementAddress(Root, 579, 0);

                    internal static class Bendpoint
                    {
                        /// <summary>
                        /// Unlike its parent's Root, this one is internal, so code outside these
                        /// classes can derive further addresses from the bendpoint node.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSControl.CurvePDSRegulatorPressure.Root, 134, 0); //Bendpoints
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        internal static IDataElementAddress DrinkerRegulatorValue = new DataElementAddress(Root, 579, 0);
                    }
                }

                internal static class Output
                {
                    /// <summary>
                    /// Mode uses child pair 282, 0, the same pair as LightClock.AnalogOutput.Mode,
                    /// but under a different parent (177 here, 130 there).
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSControl.Root, 177, 0);
                    internal static IDataElementAddress Mode = new DataElementAddress(Root, 282, 0);
                }
            }

            internal static class PDSFlushingClock
            {
                /// <summary>
                /// This is the parent of every flushing clock address, including those in its
                /// nested classes. It must stay above the sibling fields in this class that read
                /// it.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 587, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress State = new DataElementAddress(Root, 106, 0);
                /// <summary>
                /// FlushNow sits directly under the clock root next to the status fields, not under
                /// any nested group.
                /// </summary>
                internal static IDataElementAddress FlushNow = new DataElementAddress(Root, 791, 0);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
                internal static IDataElementAddress CurrentBendpoint = new DataElementAddress(Root, 550, 0);
                internal static IDataElementAddress Temperature = new DataElementAddress(Root, 191, 0);

                internal static class AverageTemp
                {
                    /// <summary>
                    /// The full path avoids the bare name Root, which inside AverageTemp would
                    /// refer to this same field before it is set.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSFlushingClock.Root, 132, 0);
                    internal static IDataElementAddress Temperature = new DataElementAddress(Root, 195, 0);
                }

                internal static class DisableTime
                {
                    /// <summary>
                    /// This has the same layout as PDSControl.DisableTime, element 605 with
                    /// children 245 and 229. Only the parent root tells the two apart.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSFlushingClock.Root, 605, 0);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 245, 0);
                    internal static IDataElementAddress End = new DataElementAddress(Root, 229, 0);
                }

                internal static class TempFlushRunForEvent
                {
                    /// <summary>
                    /// Element 149 is the element Bendpoint.Event also uses. Here it is rooted at
                    /// the clock root, not at the bendpoint, so TimeRunFor, TimeRunForTotal and
                    /// OutputsEnabled below are different addresses from their namesakes in Event.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSFlushingClock.Root, 149, 0);
                    internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    internal static IDataElementAddress TimeRunForTotal = new DataElementAddress(Root, 598, 0);
                    internal static IDataElementAddress OutputsEnabled = new DataElementAddress(Root, 597, 0);
                }

                /// <summary>
                /// These fields come after the nested classes but still initialize after Root.
                /// Fields of nested classes belong to separate types and do not change the
                /// initialization order of this class's own fields.
                /// </summary>
                internal static IDataElementAddress PauseTime = new DataElementAddress(Root, 594, 0);
                /// <summary>
                /// FlushOnTempEnabled (621, 0) has no counterpart under PDSControl. The three
                /// fields after it reuse PDSControl's pairs under this root.
                /// </summary>
                internal static IDataElementAddress FlushOnTempEnabled = new DataElementAddress(Root, 621, 0);
                internal static IDataElementAddress DisabledByLightClock = new DataElementAddress(Root, 619, 0);
                internal static IDataElementAddress DisabledByFlushClock = new DataElementAddress(Root, 620, 0);
                internal static IDataElementAddress DisableWhenLightClockOff = new DataElementAddress(Root, 145, 0);

                internal static class ClockWeek
                {
                    /// <summary>
                    /// ClockWeek.Root is internal, so outside code can derive from the week node as
                    /// well as read ClockDays.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSFlushingClock.Root, 593, 0);
                    internal static IDataElementAddress ClockDays = new DataElementAddress(Root, 592, 0);
                }

                internal static class Bendpoint
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSFlushingClock.Root, 134, 0);
                    /// <summary>
                    /// NumberOfEvents, MaxNumberOfEvents and NumberOfOutputs name the parent by
                    /// full path, while PauseTime below uses bare Root. Inside this class both
                    /// forms bind to Bendpoint.Root, so all four fields share one parent.
                    /// </summary>
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Root, 476, 0);
                    internal static IDataElementAddress NumberOfOutputs = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Root, 91, 0);
                    /// <summary>
                    /// PauseTime reuses pair 594, 0 from the clock-level PauseTime. The bendpoint
                    /// parent makes it a separate address.
                    /// </summary>
                    internal static IDataElementAddress PauseTime = new DataElementAddress(Root, 594, 0);

                    internal static class Event
                    {
                        /// <summary>
                        /// Event hangs from Bendpoint.Root, not from the clock root. This is what
                        /// separates its timing fields from the identically numbered ones in
                        /// TempFlushRunForEvent.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                        internal static IDataElementAddress TimeRunForTotal = new DataElementAddress(Root, 598, 0);
                        internal static IDataElementAddress OutputsEnabled = new DataElementAddress(Root, 597, 0);
                    }
                }
            }

            internal static class LightClock
            {
                /// <summary>
                /// LightClock follows the same pattern as the other groups. Its Root is the parent
                /// of every light clock address here, and it must precede the sibling fields that
                /// read it.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 88, 0);
                /// <summary>
                /// Relay (276, 0) and AnOut (297, 0) repeat child pairs used under PDSFlushingClock
                /// and PDSControl. The LightClock root keeps the addresses distinct.
                /// </summary>
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress AnOut = new DataElementAddress(Root, 297, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
                internal static IDataElementAddress CurrentBendpoint = new DataElementAddress(Root, 550, 0);

                internal static class AnalogOutput
                {
                    /// <summary>
                    /// This Root is private, so outside code sees only Mode. Mode uses pair 282, 0,
                    /// which also appears under PDSControl.Output.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LightClock.Root, 130, 0);
                    internal static IDataElementAddress Mode = new DataElementAddress(Root, 282, 0);
                }

                internal static class BendPoint
                {
                    /// <summary>
                    /// The capital P in BendPoint differs from the Bendpoint classes elsewhere in
                    /// this file, so references must match this spelling exactly.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LightClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
                    /// <summary>
                    /// RunOnType (760, 0) appears only in this bendpoint group.
                    /// </summary>
                    internal static IDataElementAddress RunOnType = new DataElementAddress(Root, 760, 0);

                    internal static class Event
                    {
                        /// <summary>
                        /// Event is built from BendPoint.Root. TimeStart, RelayOnOff, TimeRiseSet
                        /// and DimmerPercentage are its four children.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LightClock.BendPoint.Root, 149, 0);
                        internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                        internal static IDataElementAddress RelayOnOff = new DataElementAddress(Root, 238, 0);
                        internal static IDataElementAddress TimeRiseSet = new DataElementAddress(Root, 250, 0);
                        internal static IDataElementAddress DimmerPercentage = new DataElementAddress(Root, 225, 0);
                    }
                    internal static class InternalSchedule
                    {
                        /// <summary>
                        /// InternalSchedule is a second child of BendPoint, beside Event. Its Root
                        /// uses element 440.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LightClock.BendPoint.Root, 440, 0);
                        /// <summary>
                        /// NumberOfEvents here uses element 173, while BendPoint.NumberOfEvents
                        /// uses 174. A field with the same name does not carry the same number, so
                        /// values should not be copied between the two.
                        /// </summary>
                        internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 173, 0);
                        internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                        internal static class Event
                        {
                            /// <summary>
                            /// This Event sits three levels below the clock root. It must name
                            /// InternalSchedule.Root in full, because the bare Root inside this
                            /// class means this field itself.
                            /// </summary>
                            internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LightClock.BendPoint.InternalSchedule.Root, 149, 0);
                            /// <summary>
                            /// Only TimeStart and DimmerPercentage are defined here. They reuse
                            /// pairs 252, 0 and 225, 0 from BendPoint.Event, but under the internal
                            /// schedule parent.
                            /// </summary>
                            internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                            internal static IDataElementAddress DimmerPercentage = new DataElementAddress(Root, 225, 0);
                        }
                    }
                }
            }

            internal static class Timer
            {
                /// <summary>
                /// Timer addresses hang directly from the house root. The four children (200, 199,
                /// 206 and 204, each with 0) have no nested groups.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 112, 0);
                internal static IDataElementAddress TimeON = new DataElementAddress(Root, 200, 0);
                internal static IDataElementAddress TimeOFF = new DataElementAddress(Root, 199, 0);
                internal static IDataElementAddress TimeTOTAL = new DataElementAddress(Root, 206, 0);
                internal static IDataElementAddress TimerStatus = new DataElementAddress(Root, 204, 0);
            }

            internal static class SPSafetyLimit
            {
                /// <summary>
                /// This Root is private. It is still readable by the nested AlarmLimits class,
                /// which builds its own root from it.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 186, 0);
                internal static IDataElementAddress LimitHigh = new DataElementAddress(Root, 232, 0);
                internal static IDataElementAddress EnabledInPower = new DataElementAddress(Root, 147, 0);
                internal static IDataElementAddress EnabledInTunnel = new DataElementAddress(Root, 148, 0);
                /// <summary>
                /// The three EnabledIn fields are siblings of LimitHigh under the safety limit
                /// root, using elements 147, 148 and 556.
                /// </summary>
                internal static IDataElementAddress EnabledInNatural = new DataElementAddress(Root, 556, 0);
                internal static class AlarmLimits
                {
                    /// <summary>
                    /// Both this group and its parent contain a LimitHigh with pair 232, 0. This
                    /// one descends from element 310, so AlarmLimits.LimitHigh and
                    /// SPSafetyLimit.LimitHigh are different addresses.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPSafetyLimit.Root, 310, 0);
                    internal static IDataElementAddress LimitHigh = new DataElementAddress(Root, 232, 0);
                    internal static IDataElementAddress LimitLow = new DataElementAddress(Root, 233, 0);
                }
            }

            internal static class RHDaylog
            {
                /// <summary>
                /// The four day logs (RHDaylog, TemperatureDayLog, EggRoomRHDaylog,
                /// EggRoomTemperatureDayLog) share one layout. Each has NumberOf 173, Index 158,
                /// and an Event node 149 with Value 215 and Time 18. They differ only in their root
                /// element: 336, 337, 754 and 755.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 336, 0);
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress Index = new DataElementAddress(Root, 158, 0);

                internal static class Event
                {
                    /// <summary>
                    /// Event is built from RHDaylog.Root in full, because the bare Root here would
                    /// refer to this same field before it is set.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.RHDaylog.Root, 149, 0);
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
            }

            internal static class TemperatureDayLog
            {
                /// <summary>
                /// This is element 337 under the house root. Its children repeat the RHDaylog
                /// layout exactly.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 337, 0);

                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress Index = new DataElementAddress(Root, 158, 0);

                internal static class Event
                {
                    /// <summary>
                    /// Value and Time are read relative to this node. They resolve differently from
                    /// the RH log only because the log root is 337 instead of 336.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureDayLog.Root, 149, 0);

                    internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
            }

            internal static class EggRoomRHDaylog
            {
                /// <summary>
                /// The egg room RH log uses element 754. It is otherwise laid out like RHDaylog.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 754, 0);
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress Index = new DataElementAddress(Root, 158, 0);

                internal static class Event
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoomRHDaylog.Root, 149, 0);
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
            }

            internal static class EggRoomTemperatureDayLog
            {
                /// <summary>
                /// The egg room temperature log uses element 755. It is otherwise laid out like
                /// TemperatureDayLog.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 755, 0);
                internal static IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress Index = new DataElementAddress(Root, 158, 0);

                internal static class Event
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoomTemperatureDayLog.Root, 149, 0);
                    internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);
                    internal static IDataElementAddress Time = new DataElementAddress(Root, 18, 0);
                }
            }
        }

        internal static partial class Domain
        {
            /// <summary>
            /// Unlike every House address, Domain.Root is built directly from the array {9, 0}, not
            /// from a parent address. It is private, so only Domain and its nested classes can
            /// derive from it.
            /// </summary>
            private static IDataElementAddress Root = new DataElementAddress(new ushort[] { 9, 0 });

            internal static class TempSensor_History
            {
                /// <summary>
                /// TempSensor_History, EggRoomSensor_History and DrinkerTempSensor_History each
                /// hang from Domain.Root, via elements 479, 778 and 578. Each defines NumberOf as
                /// 173, 0 and NextEntry as 179, 0.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 479, 0);
                /// <summary>
                /// NumberOf is readonly, so it cannot be reassigned after type initialization.
                /// NextEntry and the other fields in this file have no such restriction.
                /// </summary>
                internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                internal static class TodaysValues
                {
                    /// <summary>
                    /// TodaysValues and HistoryEntry have identical children (Age 458, MinTemp 166,
                    /// MinTime 364, MaxTemp 165, MaxTime 365). They differ only in their root
                    /// element, 347 versus 350.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.TempSensor_History.Root, 347, 0);
                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }

                internal static class HistoryEntry
                {
                    /// <summary>
                    /// HistoryEntry reaches the private TempSensor_History.Root through nesting
                    /// access. It needs the full path, because bare Root here would mean this field
                    /// itself.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.TempSensor_History.Root, 350, 0);
                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }
            }
            internal static class EggRoomSensor_History
            {
                /// <summary>
                /// Element 778 under Domain.Root. The structure below copies TempSensor_History,
                /// with its own TodaysValues (347) and HistoryEntry (350).
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 778, 0);
                internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                internal static class TodaysValues
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomSensor_History.Root, 347, 0);
                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }

                internal static class HistoryEntry
                {
                    /// <summary>
                    /// Built from EggRoomSensor_History.Root, so these five fields never collide
                    /// with the identically numbered fields under TempSensor_History.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.EggRoomSensor_History.Root, 350, 0);
                    internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                    internal static IDataElementAddress MinTemp = new DataElementAddress(Root, 166, 0);
                    internal static IDataElementAddress MinTime = new DataElementAddress(Root, 364, 0);
                    internal static IDataElementAddress MaxTemp = new DataElementAddress(Root, 165, 0);
                    internal static IDataElementAddress MaxTime = new DataElementAddress(Root, 365, 0);
                }
            }

            internal static partial class DrinkerTempSensor_History
            {
                /// <summary>
                /// Only the root, NumberOf and NextEntry are defined for the drinker sensor history
                /// here. No TodaysValues or HistoryEntry groups appear in this class body.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.Domain.Root, 578, 0); //Drinker Sensor Historical
                internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0); //Number of Logs
                internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);
            }
        }
    }
}
