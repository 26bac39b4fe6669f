/*
 * Builds a static tree of controller data-element addresses for the house's alarm, inlet, curtain,
 * attic, water meter, egg counter switch and feed clock groups. Each entry is a DataElementAddress
 * made from a parent address and two codes, and every second code in this file is 0x0000. Each
 * group's Root hangs off House.Root, and nested classes extend their parent's Root the same way,
 * so an address is the chain of codes from House.Root down to it: for example, House.Root, then
 * 0x027E, then 0x0084, then 0x00C3 for the water alarm's average temperature. C# static field
 * initializers build the tree when each class is first used, so the only order to keep is that
 * each Root is declared before the fields that use it.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {
        internal static partial class House
        {
            internal static class PDSWaterTempAlarm
            {
                /// <summary>
                /// Static field initializers run in textual order, so Root must stay above every
                /// field that passes it as a parent. If it were moved below them, those fields
                /// would be built while Root is still null. Root is private, so only this class and
                /// its nested classes can extend it.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 0x027E, 0x0000);
                /// <summary>
                /// Child codes are relative to Root: 0x0092 and 0x0091 also appear under
                /// PDSAirPressureAlarm's Root, and only the parent tells those addresses apart.
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 0x0092, 0x0000);
                /// <summary>
                /// Same parent and code as DisabledWhen_LightClock_Off.Root below, so both name one
                /// element. This field addresses the element itself, while the nested class reaches
                /// its Start and End children.
                /// </summary>
                internal static IDataElementAddress DisableWhenLightClockOff = new DataElementAddress(Root, 0x0091, 0x0000);
                /// <summary>
                /// The pressure limits and their delays take the consecutive codes 0x027A to
                /// 0x027D, which end one below this group's own root code 0x027E.
                /// </summary>
                internal static IDataElementAddress MinWaterPressure = new DataElementAddress(Root, 0x027A, 0x0000);
                internal static IDataElementAddress MinWaterPressureDelay = new DataElementAddress(Root, 0x027B, 0x0000);
                internal static IDataElementAddress MaxWaterPressure = new DataElementAddress(Root, 0x027C, 0x0000);
                internal static IDataElementAddress MaxWaterPressureDelay = new DataElementAddress(Root, 0x027D, 0x0000);

                internal static class AverageTemp
                {
                    /// <summary>
                    /// The parent is written as House.PDSWaterTempAlarm.Root rather than Root
                    /// because, inside this class, the bare name means this class's own Root, which
                    /// is still null while its initializer runs. Reading the outer field also makes
                    /// the runtime initialize PDSWaterTempAlarm first. The nested class may read
                    /// that private field because it is nested.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.PDSWaterTempAlarm.Root, 0x0084, 0x0000);
                    internal static IDataElementAddress Temperature = new DataElementAddress(Root, 0x00C3, 0x0000);
                }

                internal static class DisabledWhen_LightClock_Off
                {
                    /// <summary>
                    /// This is code 0x0091 under the alarm root, the same pair as
                    /// DisableWhenLightClockOff. Start (0x00F5) and End (0x00E5) hang below it, and
                    /// the attic Allowed window and the air pressure alarm's light clock window
                    /// reuse those two codes.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.PDSWaterTempAlarm.Root, 0x0091, 0x0000);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 0x00F5, 0x0000);
                    internal static IDataElementAddress End = new DataElementAddress(Root, 0x00E5, 0x0000);
                }
            }

            internal static class PDSAirPressureAlarm
            {
                /// <summary>
                /// Parallels PDSWaterTempAlarm with root code 0x0264. Enabled reuses 0x0092, while
                /// the pressure fields use the consecutive run 0x025E to 0x0263, which again ends
                /// just below the root code.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(House.Root, 0x0264, 0x0000);
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 0x0092, 0x0000);
                internal static IDataElementAddress MaxAirPressure = new DataElementAddress(Root, 0x0262, 0x0000);
                internal static IDataElementAddress MaxAirPressureDelay = new DataElementAddress(Root, 0x0263, 0x0000);
                /// <summary>
                /// In code order the water pressure limits (0x025E to 0x0261) come before the air
                /// pressure ones (0x0262, 0x0263), so the field order here does not follow the
                /// codes.
                /// </summary>
                internal static IDataElementAddress MinWaterPressure = new DataElementAddress(Root, 0x025E, 0x0000);
                internal static IDataElementAddress MinWaterPressureDelay = new DataElementAddress(Root, 0x025F, 0x0000);
                internal static IDataElementAddress MaxWaterPressure = new DataElementAddress(Root, 0x0260, 0x0000);
                internal static IDataElementAddress MaxWaterPressureDelay = new DataElementAddress(Root, 0x0261, 0x0000);

                internal static class PDSAirPressureAlarm_LightClock_Off
                {
                    /// <summary>
                    /// Qualified as House.PDSAirPressureAlarm.Root for the same shadowing reason as
                    /// the water alarm's nested roots. Unlike that alarm, no sibling field
                    /// addresses this 0x0091 element directly.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.PDSAirPressureAlarm.Root, 0x0091, 0x0000);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 0x00F5, 0x0000);
                    internal static IDataElementAddress End = new DataElementAddress(Root, 0x00E5, 0x0000);
                }
            }

            internal static class SideWallInlet
            {
                /// <summary>
                /// The three inlet groups share one layout, RelayOpen 0x0127 and RelayClose 0x0128,
                /// and differ only in root code: 0x0062, 0x01BC and 0x01BB. Their Root fields are
                /// internal, so other code in the assembly can read them.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x0062, 0x0000);
                internal static IDataElementAddress RelayOpen = new DataElementAddress(Root, 0x0127, 0x0000);
                internal static IDataElementAddress RelayClose = new DataElementAddress(Root, 0x0128, 0x0000);
            }

            internal static class MainDoorInlet
            {
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x01BC, 0x0000);
                internal static IDataElementAddress RelayOpen = new DataElementAddress(Root, 0x0127, 0x0000);
                internal static IDataElementAddress RelayClose = new DataElementAddress(Root, 0x0128, 0x0000);
            }

            internal static class DamperDoorInlet
            {
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x01BB, 0x0000);
                internal static IDataElementAddress RelayOpen = new DataElementAddress(Root, 0x0127, 0x0000);
                internal static IDataElementAddress RelayClose = new DataElementAddress(Root, 0x0128, 0x0000);
            }

            internal static class AtticControl
            {
                /// <summary>
                /// Root is internal here, unlike the alarm roots, yet AtticControl's nested classes
                /// still qualify it as House.AtticControl.Root to avoid their own shadowing Root.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x01B0, 0x0000);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                /// <summary>
                /// TempOff is 0x00C0 and TempOn is 0x00C1. MainCurtain uses the same pair in the
                /// opposite field order, which is harmless because only Root has to come first.
                /// </summary>
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 0x00C0, 0x0000);
                internal static IDataElementAddress TempOn = new DataElementAddress(Root, 0x00C1, 0x0000);

                internal static class AverageTemp
                {
                    /// <summary>
                    /// The AverageTemp layout (child 0x0084, TempValue 0x00C3, SensorPair 0x0060)
                    /// repeats under AtticControl, TunnelInlet and MainCurtain. The water alarm's
                    /// version names the same 0x00C3 code Temperature and has no SensorPair.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.AtticControl.Root, 0x0084, 0x0000);
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 0x00C3, 0x0000);
                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 0x0060, 0x0000);
                }

                internal static class Allowed
                {
                    /// <summary>
                    /// A window element at 0x007C whose Start and End children use the light clock
                    /// window codes, plus Status 0x00BC. FeedClock also uses 0x00BC for Status, and
                    /// EggCounterSwitch uses it for SwitchState.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.AtticControl.Root, 0x007C, 0x0000);
                    internal static IDataElementAddress Start = new DataElementAddress(Root, 0x00F5, 0x0000);
                    internal static IDataElementAddress End = new DataElementAddress(Root, 0x00E5, 0x0000);
                    internal static IDataElementAddress Status = new DataElementAddress(Root, 0x00BC, 0x0000);
                }
            }

            internal static class CeilingInlet
            {
                /// <summary>
                /// ControlledBy is code 0x01B1 under this inlet's root, while RelayOpen and
                /// RelayClose reuse the shared inlet codes.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x01AA, 0x0000);
                internal static IDataElementAddress ControlledBy = new DataElementAddress(Root, 0x01B1, 0x0000);
                internal static IDataElementAddress RelayOpen = new DataElementAddress(Root, 0x0127, 0x0000);
                internal static IDataElementAddress RelayClose = new DataElementAddress(Root, 0x0128, 0x0000);
            }

            internal static class TunnelInlet
            {
                /// <summary>
                /// TravelTime 0x0098 and FullMovement 0x0097 are the codes MainCurtain uses for
                /// TravelTime and MechFullMovement. Names differ between groups for one code, so
                /// match fields across groups by code, not by name.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x0072, 0x0000);
                internal static IDataElementAddress TravelTime = new DataElementAddress(Root, 0x0098, 0x0000);
                internal static IDataElementAddress FullMovement = new DataElementAddress(Root, 0x0097, 0x0000);
                internal static IDataElementAddress RelayOpen = new DataElementAddress(Root, 0x0127, 0x0000);
                internal static IDataElementAddress RelayClose = new DataElementAddress(Root, 0x0128, 0x0000);
                internal static IDataElementAddress EnabledInNatural = new DataElementAddress(Root, 0x022C, 0x0000);

                internal static class AverageTemp
                {
                    private static IDataElementAddress Root = new DataElementAddress(House.TunnelInlet.Root, 0x0084, 0x0000);
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 0x00C3, 0x0000);
                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 0x0060, 0x0000);
                }
            }

            internal static class MainCurtain
            {
                /// <summary>
                /// Besides the shared relay, temperature, TempOn/TempOff and Enabled codes, this
                /// group uses codes between 0x0228 and 0x0232 that appear in no other group here.
                /// Within that span, 0x022C is TunnelInlet's EnabledInNatural, and 0x022E is this
                /// group's own root code.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x022E, 0x0000);
                internal static IDataElementAddress TempOn = new DataElementAddress(Root, 0x00C1, 0x0000);
                internal static IDataElementAddress TempOff = new DataElementAddress(Root, 0x00C0, 0x0000);
                internal static IDataElementAddress DesiredFirstMovement = new DataElementAddress(Root, 0x022F, 0x0000);
                internal static IDataElementAddress DesiredFullMovement = new DataElementAddress(Root, 0x0230, 0x0000);
                internal static IDataElementAddress TravelTime = new DataElementAddress(Root, 0x0098, 0x0000);
                internal static IDataElementAddress MechFullMovement = new DataElementAddress(Root, 0x0097, 0x0000);
                internal static IDataElementAddress FullOpenPOT = new DataElementAddress(Root, 0x022A, 0x0000);
                internal static IDataElementAddress FullClosePOT = new DataElementAddress(Root, 0x022B, 0x0000);
                internal static IDataElementAddress PotentiometerSensor = new DataElementAddress(Root, 0x0228, 0x0000);
                internal static IDataElementAddress TimeBetweenMovements = new DataElementAddress(Root, 0x0231, 0x0000);
                internal static IDataElementAddress RateOfCurtainMovements = new DataElementAddress(Root, 0x0232, 0x0000);
                internal static IDataElementAddress RelayOpen = new DataElementAddress(Root, 0x0127, 0x0000);
                internal static IDataElementAddress RelayClose = new DataElementAddress(Root, 0x0128, 0x0000);
                internal static IDataElementAddress AllowedVentilationModes = new DataElementAddress(Root, 0x007D, 0x0000);
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 0x0092, 0x0000);

                internal static class AverageTemp
                {
                    private static IDataElementAddress Root = new DataElementAddress(House.MainCurtain.Root, 0x0084, 0x0000);
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 0x00C3, 0x0000);
                    internal static IDataElementAddress SensorPair = new DataElementAddress(Root, 0x0060, 0x0000);
                }
            }

            internal static class WaterMeter
            {
                /// <summary>
                /// The meter root is 0x0079, with the Description code 0x008E that AtticControl and
                /// both feed clocks also use. UnitsPerPulse (0x00D6) and SelectedUnit (0x02E4) are
                /// used by no other group here.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x0079, 0x0000);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                internal static IDataElementAddress UnitsPerPulse = new DataElementAddress(Root, 0x00D6, 0x0000);
                internal static IDataElementAddress SelectedUnit = new DataElementAddress(Root, 0x02E4, 0x0000);

                internal static class Today
                {
                    /// <summary>
                    /// Today is code 0x015B directly under the meter root, with Amount 0x007E.
                    /// History.TodaysValues uses the same 0x015B one level lower, so the two are
                    /// different addresses.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.Root, 0x015B, 0x0000);
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 0x007E, 0x0000);
                }

                internal static class CounterInput
                {
                    /// <summary>
                    /// CounterInput (0x0089) and EggCounterSwitch.DigitalInput (0x008F) both nest
                    /// an IODefinition at 0x0081 with Board 0x00DE and Port 0x00EC. Both parent
                    /// roots are private, so outside this branch only Board and Port are reachable.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.Root, 0x0089, 0x0000);
                    internal static class IODefinition
                    {
                        /// <summary>
                        /// Three levels below House.Root: 0x0079, then 0x0089, then 0x0081. The
                        /// qualified name House.WaterMeter.CounterInput.Root can reach the private
                        /// parent because IODefinition is nested inside CounterInput.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.CounterInput.Root, 0x0081, 0x0000);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 0x00DE, 0x0000);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 0x00EC, 0x0000);
                    }
                }

                internal static class History
                {
                    /// <summary>
                    /// History (0x015D) and HistoryWeek (0x02B1) have identical layouts that differ
                    /// only in this root code. A layout change made in one is not carried over to
                    /// the other.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.Root, 0x015D, 0x0000);
                    /// <summary>
                    /// NumberOf is readonly while its siblings are not, so it alone cannot be
                    /// reassigned after initialization.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);

                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Both entry classes expose internal roots: 0x015B for today's values and
                        /// 0x015E for a history entry. Each has Age 0x01CA and Today 0x015B.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.History.Root, 0x015B, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        /// <summary>
                        /// The child code 0x015B equals the parent's own code, so the full chain
                        /// ends 0x015D, 0x015B, 0x015B. Dropping one level would give the
                        /// TodaysValues root instead.
                        /// </summary>
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// This is a single fixed address; nothing in this class takes an index to
                        /// pick among entries.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.History.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }
                }

                internal static class HistoryWeek
                {
                    /// <summary>
                    /// Same layout as History, under code 0x02B1. Its nested Root fields qualify
                    /// House.WaterMeter.HistoryWeek.Root, so if History's code is copied here
                    /// without changing that qualifier, the copies would still point under History.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.Root, 0x02B1, 0x0000);
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);

                    internal static class TodaysValues
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.HistoryWeek.Root, 0x015B, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }
                    internal static class HistoryEntry
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(House.WaterMeter.HistoryWeek.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 0x015B, 0x0000);
                    }
                }
            }

            internal static class EggCounterSwitch
            {
                /// <summary>
                /// Root is internal while each nested Root is private. The digital input, history,
                /// Today and RuntimeToday branches all hang directly off it.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x02AF, 0x0000);

                internal static class DigitalInput
                {
                    private static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.Root, 0x008F, 0x0000);
                    internal static IDataElementAddress SwitchState = new DataElementAddress(Root, 0x00BC, 0x0000);
                    internal static class IODefinition
                    {
                        private static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.DigitalInput.Root, 0x0081, 0x0000);
                        internal static IDataElementAddress Board = new DataElementAddress(Root, 0x00DE, 0x0000);
                        internal static IDataElementAddress Port = new DataElementAddress(Root, 0x00EC, 0x0000);
                    }

                }

                internal static class History
                {
                    /// <summary>
                    /// Reuses the water meter History codes 0x015D, 0x00AD, 0x00B3, 0x015B, 0x015E
                    /// and 0x01CA, but the per-entry value is RuntimeToday 0x00F3 instead of Today
                    /// 0x015B.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.Root, 0x015D, 0x0000);
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 0x00AD, 0x0000);
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 0x00B3, 0x0000);

                    internal static class TodaysValues
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.History.Root, 0x015B, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 0x00F3, 0x0000);
                    }
                    internal static class HistoryEntry
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.History.Root, 0x015E, 0x0000);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 0x01CA, 0x0000);
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 0x00F3, 0x0000);
                    }
                }

                internal static class Today
                {
                    /// <summary>
                    /// There are two Today branches here. This one is 0x015B directly under the
                    /// switch root, and RuntimeToday.Today is 0x00F3 then 0x015B. Both end in
                    /// Amount 0x007E but are different chains.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.Root, 0x015B, 0x0000);
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 0x007E, 0x0000);
                }

                internal static class RuntimeToday
                {
                    /// <summary>
                    /// 0x00F3 is the code History.TodaysValues.RuntimeToday uses as a leaf; here
                    /// the same code serves as a parent directly under the switch root.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.Root, 0x00F3, 0x0000);

                    internal static class Today
                    {
                        private static IDataElementAddress Root = new DataElementAddress(House.EggCounterSwitch.RuntimeToday.Root, 0x015B, 0x0000);
                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 0x007E, 0x0000);
                    }
                }
            }

            internal static class FeedClock
            {
                /// <summary>
                /// The root code is 0x004A. The field list matches MaleFeedClock's except that the
                /// stop element is 0x00BD here and 0x0298 there, and MaleFeedClock adds
                /// StopFeedWhenPresetMet and ClockWeek.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x004A, 0x0000);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 0x0114, 0x0000);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 0x008B, 0x0000);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 0x00BC, 0x0000);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 0x008C, 0x0000);
                internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 0x008D, 0x0000);
                internal static IDataElementAddress StopFeedClock = new DataElementAddress(Root, 0x00BD, 0x0000);

                internal static class Bendpoint
                {
                    /// <summary>
                    /// Bendpoint (0x0086) holds the event count 0x00AE and its maximum 0x01DC;
                    /// MaleFeedClock.Bendpoint repeats these codes.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.FeedClock.Root, 0x0086, 0x0000);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 0x00AE, 0x0000);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 0x01DC, 0x0000);

                    internal static class Event
                    {
                        /// <summary>
                        /// Event's Root is internal, unlike Bendpoint's private Root, so other code
                        /// can read the event root. TimeOnAt, TimeOffAt and TimeRunFor use 0x00F9,
                        /// 0x00F8 and 0x00FB, and nothing here selects among events.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(House.FeedClock.Bendpoint.Root, 0x0095, 0x0000);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 0x00F9, 0x0000);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 0x00F8, 0x0000);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 0x00FB, 0x0000);
                    }
                }
            }

            internal static partial class MaleFeedClock
            {
                /// <summary>
                /// Matches FeedClock's field codes except the stop element (0x0298), and adds
                /// StopFeedWhenPresetMet 0x02F4 and the ClockWeek branch.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 0x0284, 0x0000);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 0x0114, 0x0000);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 0x008E, 0x0000);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 0x008B, 0x0000);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 0x00BC, 0x0000);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 0x008C, 0x0000);
                internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 0x008D, 0x0000);
                internal static IDataElementAddress StopMaleFeedClock = new DataElementAddress(Root, 0x0298, 0x0000);
                internal static IDataElementAddress StopFeedWhenPresetMet = new DataElementAddress(Root, 0x02F4, 0x0000);

                internal static class ClockWeek
                {
                    /// <summary>
                    /// The ClockWeek root is 0x0251 and its ClockDays child is 0x0250, one code
                    /// lower. Unlike most nested roots here, this Root is internal.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(House.MaleFeedClock.Root, 0x0251, 0x0000);

                    internal static IDataElementAddress ClockDays = new DataElementAddress(Root, 0x0250, 0x0000);
                }

                internal static partial class Bendpoint
                {
                    /// <summary>
                    /// Same codes as FeedClock.Bendpoint. Only the qualifier
                    /// House.MaleFeedClock.Root keeps these addresses apart from FeedClock's, so
                    /// copying from there must change it.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(House.MaleFeedClock.Root, 0x0086, 0x0000);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 0x00AE, 0x0000);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 0x01DC, 0x0000);
                }
            }
        }

    }
}
