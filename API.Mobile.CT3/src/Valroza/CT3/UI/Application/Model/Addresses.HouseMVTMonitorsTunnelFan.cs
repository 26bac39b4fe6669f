/*
 * Builds a fixed tree of data-element addresses under House.Root, one static field per value the
 * UI reads or writes. Each address is a DataElementAddress made from a parent address and two
 * integers, and the last integer is 0 in every entry here. Nested static classes mirror the tree:
 * each class first builds its own Root from its parent's Root, then derives its members from that
 * Root. For example, MVT.Timer.TimerProgress is reached through House.Root, then 89, then 112,
 * then 776. All addresses are created once by static initializers and then shared by every caller.
 * The directive on this line suppresses all warnings for the rest of the file.
 */
#pragma warning disable

using LanriLin.Communication.Facp;




namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {
        internal static partial class House
        {
            internal static partial class SetpointDrinkerTemperature
            {
                internal static partial class CurveSetTemp
                {
                    /// <summary>
                    /// Root here is internal, so code outside this class can use it as a parent for
                    /// further addresses. The same numbers appear in CurveMVT.Bendpoint: 134 for
                    /// the root and 224 for DayNumber. The two bendpoints differ only through the
                    /// parent passed in.
                    /// </summary>
                    internal static class Bendpoint
                    {
                        /// <summary>
                        /// Static field initializers run in source order, so Root must stay above
                        /// the fields that use it. If Root were moved below them, they would be
                        /// built with a null parent.
                        /// </summary>
                        internal static IDataElementAddress Root        = new DataElementAddress(Addresses.House.SetpointDrinkerTemperature.CurveSetTemp.Root, 134, 0);

                        internal static IDataElementAddress DayNumber   = new DataElementAddress(Root, 224, 0);
                        /// <summary>
                        /// The number 195 is also used for TempValue in several AverageTemp
                        /// classes. Each of those is a separate address only because its Root
                        /// differs.
                        /// </summary>
                        internal static IDataElementAddress TempValue   = new DataElementAddress(Root, 195, 0);
                    }
                }
            }

            /// <summary>
            /// Root is private, so code outside MVT cannot use it directly. Nested types can still
            /// read a private member of their enclosing type, which is why MinVentCalculator, Timer
            /// and CurveMVT can pass MVT.Root as their parent.
            /// </summary>
            internal static class MVT
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 89, 0);

                /// <summary>
                /// TimeON (200), TimeOFF (199) and TimeTOTAL (206) reuse the numbers found in Timer
                /// and in the removal classes. MVT.TimeON and MVT.Timer.TimeON are therefore
                /// different addresses, so pick the class whose level you mean.
                /// </summary>
                internal static IDataElementAddress TimeON          = new DataElementAddress(Root, 200, 0);
                internal static IDataElementAddress TimeOFF         = new DataElementAddress(Root, 199, 0);
                internal static IDataElementAddress TimeTOTAL       = new DataElementAddress(Root, 206, 0);
                internal static IDataElementAddress TimeMaxON       = new DataElementAddress(Root, 198, 0);
                internal static IDataElementAddress CurveActive     = new DataElementAddress(Root, 140, 0);

                /// <summary>
                /// Built from MVT.Root plus 779. The calculator has one value of its own and two
                /// branches with the same shape.
                /// </summary>
                internal static class MinVentCalculator
                {
                    /// <summary>
                    /// Reading MVT.Root here makes MVT's static fields initialize first, so a
                    /// parent always exists before its child is built.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MVT.Root, 779, 0);

                    /// <summary>
                    /// HeatOfBirds hangs directly off the calculator root, not under either removal
                    /// branch.
                    /// </summary>
                    internal static IDataElementAddress HeatOfBirds     = new DataElementAddress(Root, 802, 0);

                    /// <summary>
                    /// MoistureRemoval and HeatRemoval declare the same six members with the same
                    /// numbers. Only their root numbers differ: 781 here and 780 in HeatRemoval. A
                    /// member added to one branch has no counterpart in the other unless it is
                    /// added there too.
                    /// </summary>
                    internal static class MoistureRemoval 
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MVT.MinVentCalculator.Root, 781, 0);

                        /// <summary>
                        /// Airflow is 782 and AirflowCorrected is 783, so the raw and corrected
                        /// values are read from separate addresses.
                        /// </summary>
                        internal static IDataElementAddress Airflow = new DataElementAddress(Root, 782, 0);
                        internal static IDataElementAddress AirflowCorrected = new DataElementAddress(Root, 783, 0);
                        internal static IDataElementAddress TimeON = new DataElementAddress(Root, 200, 0);
                        internal static IDataElementAddress TimeOFF = new DataElementAddress(Root, 199, 0);
                        /// <summary>
                        /// The corrected times use 795 and 794, while the plain TimeON and TimeOFF
                        /// above use 200 and 199.
                        /// </summary>
                        internal static IDataElementAddress TimeONCorrected = new DataElementAddress(Root, 795, 0);
                        internal static IDataElementAddress TimeOFFCorrected = new DataElementAddress(Root, 794, 0);
                    }

                    internal static class HeatRemoval 
                    {
                        /// <summary>
                        /// Worked chain for HeatRemoval.Airflow: House.Root, then 89, 779, 780 and
                        /// 782. MoistureRemoval.Airflow is House.Root, then 89, 779, 781 and 782.
                        /// The two differ only at the branch step.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MVT.MinVentCalculator.Root, 780, 0);

                        internal static IDataElementAddress Airflow = new DataElementAddress(Root, 782, 0);
                        internal static IDataElementAddress AirflowCorrected = new DataElementAddress(Root, 783, 0);
                        internal static IDataElementAddress TimeON = new DataElementAddress(Root, 200, 0);
                        internal static IDataElementAddress TimeOFF = new DataElementAddress(Root, 199, 0);
                        internal static IDataElementAddress TimeONCorrected = new DataElementAddress(Root, 795, 0);
                        internal static IDataElementAddress TimeOFFCorrected = new DataElementAddress(Root, 794, 0);
                    }
                }

                /// <summary>
                /// Built from MVT.Root plus 112. It repeats the MVT time numbers under its own root
                /// and adds two values of its own.
                /// </summary>
                internal static class Timer
                {
                    private static IDataElementAddress Root     = new DataElementAddress(Addresses.House.MVT.Root, 112, 0);

                    internal static IDataElementAddress TimeON      = new DataElementAddress(Root, 200, 0);
                    internal static IDataElementAddress TimeOFF     = new DataElementAddress(Root, 199, 0);
                    internal static IDataElementAddress TimeTOTAL   = new DataElementAddress(Root, 206, 0);
                    /// <summary>
                    /// TimerStatus (204) and TimerProgress (776) appear only in this class.
                    /// </summary>
                    internal static IDataElementAddress TimerStatus = new DataElementAddress(Root, 204, 0);
                    internal static IDataElementAddress TimerProgress = new DataElementAddress(Root, 776, 0);
                }

                /// <summary>
                /// CurveMVT.Root is MVT.Root plus 40. It holds curve-level time values and, through
                /// Bendpoint, per-point values.
                /// </summary>
                internal static class CurveMVT
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MVT.Root, 40, 0);

                    /// <summary>
                    /// TimeValueON (208) and TimeValueOFF (207) exist both at curve level and at
                    /// bendpoint level. Each pair is reached through a different parent.
                    /// </summary>
                    internal static IDataElementAddress TimeValueON = new DataElementAddress(Root, 208, 0);
                    internal static IDataElementAddress TimeValueOFF = new DataElementAddress(Root, 207, 0);

                    /// <summary>
                    /// Bendpoint.Root is internal while CurveMVT.Root is private. Outside code can
                    /// therefore derive from a bendpoint address but not from the curve address.
                    /// </summary>
                    internal static class Bendpoint
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.MVT.CurveMVT.Root, 134, 0);

                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        internal static IDataElementAddress TimeValueON = new DataElementAddress(Root, 208, 0);
                        internal static IDataElementAddress TimeValueOFF = new DataElementAddress(Root, 207, 0);
                    }
                }
            }

            /// <summary>
            /// SPLimits has no members of its own. Its values are reached only through
            /// CurrentLimits and SPDamping.
            /// </summary>
            internal static class SPLimits
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 102, 0);

                internal static class CurrentLimits
                {
                    /// <summary>
                    /// LimitLow (233) and LimitHigh (232) use the same numbers as
                    /// SPSelect.PowerLimits and SPSelect.TunnelLimits. The three limit pairs differ
                    /// only by their parent.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPLimits.Root, 311, 0);
                    internal static IDataElementAddress LimitLow        = new DataElementAddress(Root, 233, 0);
                    internal static IDataElementAddress LimitHigh       = new DataElementAddress(Root, 232, 0);
                }

                /// <summary>
                /// SPDamping declares only a Root, which serves as a step on the path to
                /// RunningAverage.
                /// </summary>
                internal static class SPDamping
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPLimits.Root, 182, 0);

                    internal static class RunningAverage
                    {
                        /// <summary>
                        /// Worked chain for AvgValue: House.Root, then 102, 182, 242 and 256.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPLimits.SPDamping.Root, 242, 0);
                        internal static IDataElementAddress AvgValue    = new DataElementAddress(Root, 256, 0);
                    }
                }
            }

            /// <summary>
            /// SPSelect.Root is House.Root plus 104. It holds on/off flags and temperatures,
            /// average-temperature values and two limit groups.
            /// </summary>
            internal static class SPSelect
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 104, 0);

                internal static IDataElementAddress SecondSPEnabled     = new DataElementAddress(Root, 180, 0);

                internal static IDataElementAddress AtticSPEnabled      = new DataElementAddress(Root, 641, 0);
                /// <summary>
                /// TempOff (192) and TempOn (193) recur in AtticSPTemp, StirFan and TunnelFan.
                /// TunnelFansAtFeeding uses the same two numbers for DegreesBelowSet and
                /// DegreesAboveSet.
                /// </summary>
                internal static IDataElementAddress TempOff             = new DataElementAddress(Root, 192, 0);
                internal static IDataElementAddress TempOn              = new DataElementAddress(Root, 193, 0);

                /// <summary>
                /// This is the common average-temperature shape: a root of 132 under some parent,
                /// with TempValue at 195 and SensorPair at 96. AtticSPTemp, StirFan and TunnelFan
                /// repeat it.
                /// </summary>
                internal static class AverageTemp
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPSelect.Root, 132, 0);

                    internal static IDataElementAddress TempValue   = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress SensorPair   = new DataElementAddress(Root, 96, 0);
                }

                internal static class PowerLimits
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPSelect.Root, 308, 0);
                    internal static IDataElementAddress LimitLow = new DataElementAddress(Root, 233, 0);
                    internal static IDataElementAddress LimitHigh = new DataElementAddress(Root, 232, 0);
                }

                /// <summary>
                /// AtticSPTemp.Root is SPSelect.Root plus 642. It repeats the TempOff/TempOn pair
                /// and has its own AverageTemp.
                /// </summary>
                internal static class AtticSPTemp
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPSelect.Root, 642, 0);
                    internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                    internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);

                    /// <summary>
                    /// This class has the same name as SPSelect.AverageTemp.
                    /// SPSelect.AverageTemp.TempValue and
                    /// SPSelect.AtticSPTemp.AverageTemp.TempValue are different addresses, so
                    /// callers must use the full path.
                    /// </summary>
                    internal static class AverageTemp
                    {
                        /// <summary>
                        /// The parent is written fully qualified, which ties this root to
                        /// AtticSPTemp.Root and not to SPSelect.Root.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPSelect.AtticSPTemp.Root, 132, 0);

                        internal static IDataElementAddress TempValue   = new DataElementAddress(Root, 195, 0);
                        internal static IDataElementAddress SensorPair   = new DataElementAddress(Root, 96, 0);

                    }
                }

                internal static class TunnelLimits 
                {
                    /// <summary>
                    /// TunnelLimits is SPSelect.Root plus 309, next to PowerLimits at 308. Both
                    /// repeat the 233/232 limit pair.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SPSelect.Root, 309, 0);
                    internal static IDataElementAddress LimitLow = new DataElementAddress(Root, 233, 0);
                    internal static IDataElementAddress LimitHigh = new DataElementAddress(Root, 232, 0);
                }
            }

            /// <summary>
            /// StirFan and TunnelFan declare the same members with the same numbers (125, 276, 193,
            /// 192, 142, 188, 202). They differ only by root number: 107 here and 113 for
            /// TunnelFan.
            /// </summary>
            internal static class StirFan
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 107, 0);

                internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 125, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress TimerLink = new DataElementAddress(Root, 202, 0);

                internal static class AverageTemp
                {
                    /// <summary>
                    /// This Root is internal, while TunnelFan.AverageTemp.Root is private. The two
                    /// average blocks are otherwise built the same way.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.StirFan.Root, 132, 0);

                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                }

                /// <summary>
                /// The outer RuntimeToday has no values of its own. Today.Amount resolves through
                /// House.Root, then 107, 243, 347 and 126.
                /// </summary>
                internal static class RuntimeToday
                {
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.StirFan.Root, 243, 0);
                    internal static class Today
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.StirFan.RuntimeToday.Root, 347, 0);
                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                    }
                }
            }

            /// <summary>
            /// This monitor's addresses hang directly off its own root, 726. Each max value is
            /// numbered one above its min: 723 over 722 for the relative pair and 725 over 724 for
            /// the absolute pair.
            /// </summary>
            internal static class EggRoomRHSensorMonitor
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 726, 0);

                internal static IDataElementAddress SetpointRH = new DataElementAddress(Root, 696, 0);
                internal static IDataElementAddress RelMaxRH = new DataElementAddress(Root, 723, 0);
                internal static IDataElementAddress RelMinRH = new DataElementAddress(Root, 722, 0);
                internal static IDataElementAddress AbsMaxRH = new DataElementAddress(Root, 725, 0);
                internal static IDataElementAddress AbsMinRH = new DataElementAddress(Root, 724, 0);
                /// <summary>
                /// TimeDelay (197) is also used by NH3SensorMonitor and by
                /// EggRoomTemperatureMonitor.RelTemperature under their own roots.
                /// </summary>
                internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);
            }

            internal static class NH3SensorMonitor
            {
                /// <summary>
                /// NH3SensorMonitor.Root is House.Root plus 772. It holds a maximum, a delay and an
                /// alarm flag.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 772, 0);

                internal static IDataElementAddress Maximum = new DataElementAddress(Root, 164, 0);
                internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);
                internal static IDataElementAddress MaxNH3AlarmEnabled = new DataElementAddress(Root, 773, 0);
            }

            /// <summary>
            /// The setpoint and the limits sit under different children of this root: Setpoint is
            /// under SetPointTemperature (97), and the limits are under RelTemperature (710).
            /// </summary>
            internal static class EggRoomTemperatureMonitor
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 709, 0);

                internal static class SetPointTemperature
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoomTemperatureMonitor.Root, 97, 0);

                    internal static IDataElementAddress Setpoint = new DataElementAddress(Root, 181, 0);
                }

                internal static class RelTemperature
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoomTemperatureMonitor.Root, 710, 0);


                    /// <summary>
                    /// RelMaxTemp (328), RelMinTemp (329), AbsMaxTemp (327) and AbsMinTemp (306)
                    /// use the same four numbers as each TemperatureMonitor mode.
                    /// </summary>
                    internal static IDataElementAddress RelMaxTemp = new DataElementAddress(Root, 328, 0);
                    internal static IDataElementAddress RelMinTemp = new DataElementAddress(Root, 329, 0);
                    internal static IDataElementAddress AbsMaxTemp = new DataElementAddress(Root, 327, 0);
                    internal static IDataElementAddress AbsMinTemp = new DataElementAddress(Root, 306, 0);
                    internal static IDataElementAddress TimeDelay = new DataElementAddress(Root, 197, 0);

                    /// <summary>
                    /// This average block uses 675 as its root instead of the 132 used by the other
                    /// AverageTemp classes. It still uses 195 for TempValue and 96 for SensorPair.
                    /// </summary>
                    internal static class EggRoomAverageTemp
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggRoomTemperatureMonitor.RelTemperature.Root, 675, 0);
                        internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                        internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                    }
                }
            }

            /// <summary>
            /// PowerMode (178), TunnelMode (211) and NaturalMode (169) declare identical members.
            /// The mode is chosen by which class a caller reads, and each resolves to its own set
            /// of addresses.
            /// </summary>
            internal static class TemperatureMonitor
            {
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 326, 0);

                internal static class PowerMode
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureMonitor.Root, 178, 0);

                    internal static IDataElementAddress RelMaxTemp = new DataElementAddress(Root, 328, 0);
                    internal static IDataElementAddress RelMinTemp = new DataElementAddress(Root, 329, 0);
                    internal static IDataElementAddress AbsMaxTemp = new DataElementAddress(Root, 327, 0);
                    internal static IDataElementAddress AbsMinTemp = new DataElementAddress(Root, 306, 0);

                    internal static class AverageTemp
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureMonitor.PowerMode.Root, 132, 0);

                        /// <summary>
                        /// Unlike the other average blocks, each mode's AverageTemp here declares
                        /// only SensorPair and no TempValue.
                        /// </summary>
                        internal static IDataElementAddress SensorPair   = new DataElementAddress(Root, 96, 0);
                    }
                }

                internal static class TunnelMode
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureMonitor.Root, 211, 0);

                    internal static IDataElementAddress RelMaxTemp = new DataElementAddress(Root, 328, 0);
                    internal static IDataElementAddress RelMinTemp = new DataElementAddress(Root, 329, 0);
                    internal static IDataElementAddress AbsMaxTemp = new DataElementAddress(Root, 327, 0);
                    internal static IDataElementAddress AbsMinTemp = new DataElementAddress(Root, 306, 0);

                    internal static class AverageTemp
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureMonitor.TunnelMode.Root, 132, 0);

                        internal static IDataElementAddress SensorPair   = new DataElementAddress(Root, 96, 0);
                    }
                }

                internal static class NaturalMode
                {
                    internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureMonitor.Root, 169, 0);

                    internal static IDataElementAddress RelMaxTemp = new DataElementAddress(Root, 328, 0);
                    internal static IDataElementAddress RelMinTemp = new DataElementAddress(Root, 329, 0);
                    internal static IDataElementAddress AbsMaxTemp = new DataElementAddress(Root, 327, 0);
                    internal static IDataElementAddress AbsMinTemp = new DataElementAddress(Root, 306, 0);

                    internal static class AverageTemp
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.TemperatureMonitor.NaturalMode.Root, 132, 0);

                        internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                    }
                }
            }

            internal static class TunnelFansAtFeeding
            {
                /// <summary>
                /// TunnelFansAtFeeding.Root is House.Root plus 745. Every setting below is one step
                /// under it.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 745, 0);

                internal static IDataElementAddress UseTunnelFansAtFeeding = new DataElementAddress(Root, 146, 0);
                internal static IDataElementAddress NumberOfFansToUse = new DataElementAddress(Root, 744, 0);
                internal static IDataElementAddress TunnelCurtainAnticipationTime = new DataElementAddress(Root, 28, 0);
                internal static IDataElementAddress ExtraRuntimeAfterFeedingTime = new DataElementAddress(Root, 743, 0);
                internal static IDataElementAddress TimeBetweenFanChanges = new DataElementAddress(Root, 594, 0);
                internal static IDataElementAddress UseTemperatureControl = new DataElementAddress(Root, 746, 0);
                /// <summary>
                /// DegreesAboveSet uses 193 and DegreesBelowSet uses 192, the numbers used for
                /// TempOn and TempOff in other classes.
                /// </summary>
                internal static IDataElementAddress DegreesAboveSet = new DataElementAddress(Root, 193, 0);
                internal static IDataElementAddress DegreesBelowSet = new DataElementAddress(Root, 192, 0);
            }

            internal static class TunnelFan
            {
                /// <summary>
                /// Same layout as StirFan, but with 113 as the root number. Root is internal, so it
                /// can be used as a parent outside this class.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 113, 0);

                internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 125, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress TempOn = new DataElementAddress(Root, 193, 0);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 192, 0);
                internal static IDataElementAddress TimerLink = new DataElementAddress(Root, 202, 0);

                internal static class AverageTemp
                {
                    /// <summary>
                    /// Root is private here, so only TempValue and SensorPair are reachable from
                    /// outside.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.TunnelFan.Root, 132, 0);

                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 96, 0);
                }


                internal static class RuntimeToday
                {
                    /// <summary>
                    /// Same two-step runtime path as StirFan: House.Root, then 113, 243, 347 and
                    /// 126 for Amount.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.TunnelFan.Root, 243, 0);
                    internal static class Today
                    {
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.TunnelFan.RuntimeToday.Root, 347, 0);

                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                    }
                }

            }

            internal static class TunnelInletAssist
            {
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 436, 0);

                /// <summary>
                /// Enabled reuses 146, the number that TunnelFansAtFeeding uses for
                /// UseTunnelFansAtFeeding, under a different root (436).
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);
            }

            internal static class SidewallInletAssist
            {
                /// <summary>
                /// SidewallInletAssist.Root is House.Root plus 435, one below TunnelInletAssist's
                /// 436. It exposes only a single delay-time value.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 435, 0);

                internal static IDataElementAddress SidewallAssistDelayTime = new DataElementAddress(Root, 512, 0);
            }
        }
    }
}
