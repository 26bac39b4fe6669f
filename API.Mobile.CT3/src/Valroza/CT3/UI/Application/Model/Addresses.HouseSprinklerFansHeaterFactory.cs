/*
 * Builds a fixed tree of IDataElementAddress values for one house: sprinkler, exhaust fan and
 * heater nodes, a run of factory nodes, and four management nodes. Each address is a new
 * DataElementAddress made from a parent address, a numeric id and 0, so an address is the chain of
 * ids from House.Root or Sprinkler.Root down to that node. Nested static classes follow that
 * chain, and a child's Root always takes its parent's Root as its parent. Each class fills its
 * fields in textual order the first time it is used, so Root must be declared above any field
 * built from it. Callers only read the leaf fields; nothing here sends, reads or checks data.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    /// <summary>
    /// Addresses of all properties used in the app.
    /// </summary>
    static partial class Addresses
    {
        internal static partial class House
        {
            // S1: Sprinkler
            internal static partial class Sprinkler
            {
                /// <summary>
                /// Sprinkler's runtime branch sits under id 243. ExhaustFan and Heater use the same
                /// id under their own roots, so only the parent tells the three apart.
                /// </summary>
                internal static class RuntimeToday
                {
                    /// <summary>
                    /// Private, so outside code reaches this branch only through Today.Amount.
                    /// Reading that field starts this class, and its initializer runs first.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(Sprinkler.Root, 243, 0);

                    /// <summary>
                    /// Nested static class that can read the enclosing class's private Root.
                    /// Reading that Root from here makes sure RuntimeToday's own initializer has
                    /// run.
                    /// </summary>
                    internal static class Today
                    {
                        /// <summary>
                        /// The chain so far is Sprinkler.Root → 243 → 347. Every RuntimeToday.Today
                        /// and every management Today in this file adds the same id 347 under its
                        /// own parent.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(RuntimeToday.Root, 347, 0);
                        
                        /// <summary>
                        /// Full path Sprinkler.Root → 243 → 347 → 126. This is the only public leaf
                        /// of the Sprinkler.RuntimeToday branch.
                        /// </summary>
                        internal static IDataElementAddress Amount =
                            new DataElementAddress(Root, 126, 0);
                    }
                }

                /// <summary>
                /// Humidistat hangs directly under Sprinkler.Root at id 84, beside RuntimeToday
                /// rather than inside it.
                /// </summary>
                internal static class Humidistat
                {
                    // S1: Sprinkler, Humidistat:
                    private static IDataElementAddress Root =
                        new DataElementAddress(House.Sprinkler.Root, 84, 0);

                    /// <summary>
                    /// Written as Sprinkler.Humidistat.Root, this is the same private Root declared
                    /// just above, so the path is Sprinkler.Root → 84 → 226. It must stay below
                    /// Root, or it would be built with Root still null.
                    /// </summary>
                    internal static IDataElementAddress DisableAboveRH =
                        new DataElementAddress(Sprinkler.Humidistat.Root, 226, 0);
                    /// <summary>
                    /// Status uses child id 188, the same id ExhaustFan.Status and Heater.Status
                    /// use under their own roots. Here the path is Sprinkler.Root → 84 → 188.
                    /// </summary>
                    internal static IDataElementAddress Status =
                        new DataElementAddress(Sprinkler.Humidistat.Root, 188, 0);
                }
            }

            // T5: ExhaustFan:
            internal static class ExhaustFan
            {
                /// <summary>
                /// Public, unlike most Root fields, so other code can build its own addresses under
                /// the exhaust fan at House.Root → 44. Every field below depends on it, so it has
                /// to stay first in the class.
                /// </summary>
                internal static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 44, 0);

                /// <summary>
                /// TempOn (193) and TempOff (192) are two separate child ids of the fan root.
                /// Heater uses the same pair under id 81.
                /// </summary>
                internal static IDataElementAddress TempOn =
                    new DataElementAddress(Root, 193, 0);
                /// <summary>
                /// Path House.Root → 44 → 192. The numbers run opposite to the On/Off naming order,
                /// so swapping them by mistake would go unnoticed at compile time.
                /// </summary>
                internal static IDataElementAddress TempOff =
                    new DataElementAddress(Root, 192, 0);
                /// <summary>
                /// Description (142) and AllowedVentilationModes (125) use the same ids in Heater.
                /// Code that handles both devices alike only has to swap the root.
                /// </summary>
                internal static IDataElementAddress Description =
                    new DataElementAddress(Root, 142, 0);
                /// <summary>
                /// Path House.Root → 44 → 125.
                /// </summary>
                internal static IDataElementAddress AllowedVentilationModes =
                    new DataElementAddress(Root, 125, 0);

                /// <summary>
                /// Relay is id 276 in both ExhaustFan and Heater.
                /// </summary>
                internal static IDataElementAddress Relay =
                    new DataElementAddress(Root, 276, 0);

                /// <summary>
                /// Path House.Root → 44 → 188, which matches the Status id in Heater and in the
                /// sprinkler Humidistat.
                /// </summary>
                internal static IDataElementAddress Status =
                    new DataElementAddress(Root, 188, 0);
                /// <summary>
                /// TimerLink (202) exists only under ExhaustFan; Heater has no field with this id.
                /// </summary>
                internal static IDataElementAddress TimerLink =
                    new DataElementAddress(Root, 202, 0);

                /// <summary>
                /// The average-temperature sub-node sits at House.Root → 44 → 132.
                /// Heater.AverageTemp has the same shape under id 81.
                /// </summary>
                internal static class AverageTemp
                {
                    /// <summary>
                    /// Inside this nested class, the plain name Root means this private field, so
                    /// the parent has to be written as ExhaustFan.Root. Writing Root alone would
                    /// make the field refer to itself while it is still null.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(ExhaustFan.Root, 132, 0);

                    /// <summary>
                    /// Path House.Root → 44 → 132 → 195.
                    /// </summary>
                    internal static IDataElementAddress TempValue =
                        new DataElementAddress(Root, 195, 0);
                    /// <summary>
                    /// Path House.Root → 44 → 132 → 96.
                    /// </summary>
                    internal static IDataElementAddress SensorPair =
                        new DataElementAddress(Root, 96, 0);
                }

                /// <summary>
                /// Same shape as Sprinkler.RuntimeToday but rooted at the fan, so the path begins
                /// House.Root → 44 → 243.
                /// </summary>
                internal static class RuntimeToday
                {
                    /// <summary>
                    /// Written as ExhaustFan.Root because the bare name would bind to this class's
                    /// own Root.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(ExhaustFan.Root, 243, 0);

                    /// <summary>
                    /// Nested again so that Today.Root can reach the private RuntimeToday.Root
                    /// above it.
                    /// </summary>
                    internal static class Today
                    {
                        /// <summary>
                        /// Chain so far: House.Root → 44 → 243 → 347.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(RuntimeToday.Root, 347, 0);
                        
                        /// <summary>
                        /// Full path House.Root → 44 → 243 → 347 → 126. It matches
                        /// Sprinkler.RuntimeToday.Today.Amount except for the first two links.
                        /// </summary>
                        internal static IDataElementAddress Amount =
                            new DataElementAddress(Root, 126, 0);
                    }
                }
            }

            // H1: Heater:
            internal static class Heater
            {
                /// <summary>
                /// Public heater root at House.Root → 81. The property fields below reuse
                /// ExhaustFan's child ids, except that TimerLink is absent.
                /// </summary>
                internal static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 81, 0);

                // Properties
                internal static IDataElementAddress TempOn =
                    new DataElementAddress(Root, 193, 0);
                /// <summary>
                /// Path House.Root → 81 → 192. TempOn, declared just above, is 193.
                /// </summary>
                internal static IDataElementAddress TempOff =
                    new DataElementAddress(Root, 192, 0);
                /// <summary>
                /// Path House.Root → 81 → 142.
                /// </summary>
                internal static IDataElementAddress Description =
                    new DataElementAddress(Root, 142, 0);
                /// <summary>
                /// Path House.Root → 81 → 188.
                /// </summary>
                internal static IDataElementAddress Status =
                    new DataElementAddress(Root, 188, 0);
                /// <summary>
                /// Path House.Root → 81 → 125.
                /// </summary>
                internal static IDataElementAddress AllowedVentilationModes =
                    new DataElementAddress(Root, 125, 0);

                /// <summary>
                /// Path House.Root → 81 → 276.
                /// </summary>
                internal static IDataElementAddress Relay =
                    new DataElementAddress(Root, 276, 0);

                // H1.1 Temperature Build-up
                internal static class AverageTemp
                {
                    /// <summary>
                    /// Written as Heater.Root, not Root, for the same reason as in
                    /// ExhaustFan.AverageTemp. Path House.Root → 81 → 132.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(Heater.Root, 132, 0);

                    /// <summary>
                    /// Path House.Root → 81 → 132 → 195.
                    /// </summary>
                    internal static IDataElementAddress TempValue =
                        new DataElementAddress(Root, 195, 0);
                    /// <summary>
                    /// Path House.Root → 81 → 132 → 96.
                    /// </summary>
                    internal static IDataElementAddress SensorPair =
                        new DataElementAddress(Root, 96, 0);
                }

                // H.2:Heater history
                internal static class History
                {
                    /// <summary>
                    /// The history branch at House.Root → 81 → 349 exists only for the heater. It
                    /// holds a count, a next-entry pointer and two entry layouts that share field
                    /// ids.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(Heater.Root, 349, 0);

                    /// <summary>
                    /// The only readonly field in this file, so it cannot be reassigned after
                    /// initialization. Id 173 is also the NumberOf id under every Factory class
                    /// below.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf =
                        new DataElementAddress(Root, 173, 0);

                    /// <summary>
                    /// Path House.Root → 81 → 349 → 179.
                    /// </summary>
                    internal static IDataElementAddress NextEntry =
                        new DataElementAddress(Root, 179, 0);

                    // H.2.1 Today's Values:
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Public root for today's values at House.Root → 81 → 349 → 347. Id 347
                        /// again means the Today node, here under History instead of under
                        /// RuntimeToday.
                        /// </summary>
                        internal static IDataElementAddress Root =
                            new DataElementAddress(History.Root, 347, 0);

                        /// <summary>
                        /// Age is id 458 both here and in HistoryEntry; only the parent, 347 or
                        /// 350, separates today's values from a stored entry.
                        /// </summary>
                        internal static IDataElementAddress Age =
                            new DataElementAddress(Root, 458, 0);
                        /// <summary>
                        /// Inside TodaysValues this field hides the Heater.RuntimeToday class name,
                        /// so code here would have to reach that class by its full name. The path
                        /// is 81 → 349 → 347 → 243, the ids of Heater.RuntimeToday.Today in the
                        /// reverse order.
                        /// </summary>
                        internal static IDataElementAddress RuntimeToday =
                            new DataElementAddress(Root, 243, 0);
                    }

                    // A History Entry:
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Stored history entries sit at House.Root → 81 → 349 → 350. Nothing in
                        /// this class takes an index, so this is one fixed address, not one per
                        /// entry.
                        /// </summary>
                        internal static IDataElementAddress Root =
                            new DataElementAddress(History.Root, 350, 0);

                        /// <summary>
                        /// Path House.Root → 81 → 349 → 350 → 458.
                        /// </summary>
                        internal static IDataElementAddress Age =
                            new DataElementAddress(Root, 458, 0);
                        /// <summary>
                        /// Path House.Root → 81 → 349 → 350 → 243. It has the same leaf id as
                        /// TodaysValues.RuntimeToday.
                        /// </summary>
                        internal static IDataElementAddress RuntimeToday =
                            new DataElementAddress(Root, 243, 0);
                    }
                }

                // H.3: Runtime Today
                internal static class RuntimeToday
                {
                    /// <summary>
                    /// Heater runtime branch at House.Root → 81 → 243, a sibling of History (349),
                    /// not a child of it.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(Heater.Root, 243, 0);

                    internal static class Today
                    {
                        /// <summary>
                        /// Chain so far: House.Root → 81 → 243 → 347.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(RuntimeToday.Root, 347, 0);
                        
                        /// <summary>
                        /// Full path House.Root → 81 → 243 → 347 → 126, the third copy of this
                        /// layout after Sprinkler and ExhaustFan.
                        /// </summary>
                        internal static IDataElementAddress Amount =
                            new DataElementAddress(Root, 126, 0);
                    }
                }
            }

            // S.3: Factory Pressure Differential Sensor Flushing Clock
            internal static class FactoryPDSFlushingClock
            {
                /// <summary>
                /// Each Factory class below follows one pattern: a private Root directly under
                /// House.Root with its own id, plus one public NumberOf at child id 173. Here the
                /// root id is 586.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 586, 0);

                /// <summary>
                /// Path House.Root → 586 → 173. The id 173 is the same in every Factory class, so
                /// the root id alone decides which count is addressed.
                /// </summary>
                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.4: Factory
            internal static class FactoryFeedingSystem
            {
                /// <summary>
                /// Root id 686, so NumberOf resolves to House.Root → 686 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 686, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.5: Factory Coolpad
            internal static class FactoryCoolpad
            {
                /// <summary>
                /// Root id 50, next to FactoryCool at 49. Mixing up those two ids would not fail at
                /// compile time.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 50, 0);

                /// <summary>
                /// Path House.Root → 50 → 173.
                /// </summary>
                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.6: Factory Sprinkler
            internal static class FactorySprinkler
            {
                /// <summary>
                /// Root id 630; not related to the Sprinkler class at the top, which hangs off
                /// Sprinkler.Root.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 630, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.7: Factory Cool
            internal static class FactoryCool
            {
                /// <summary>
                /// Root id 49; NumberOf resolves to House.Root → 49 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 49, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8: Factory Egg Room
            internal static class FactoryEggRoom
            {
                /// <summary>
                /// Root id 662. FactoryEggRoomTemp (674) and FactoryEggRoomRH (671) are separate
                /// roots, not children of this one.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 662, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.1: Factory Exhaust Fan
            internal static class FactoryExhaustFan
            {
                /// <summary>
                /// Root id 52; not the same node as the ExhaustFan class at id 44.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 52, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.2: Factory Variable Fan
            internal static class FactoryVariableFan
            {
                /// <summary>
                /// Root id 71, so NumberOf is House.Root → 71 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 71, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.3 Factory Heater
            internal static class FactoryHeater
            {
                /// <summary>
                /// Root id 57; separate from the Heater class at id 81.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 57, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.4 Factory Coonbined inlets
            internal static class FactoryCombinedInlet
            {
                /// <summary>
                /// Root id 429; NumberOf path House.Root → 429 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 429, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.5 Factory Sidewall Inlet
            internal static class FactorySidewallInlet
            {
                /// <summary>
                /// Root id 64.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 64, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.6 Factory Main Door
            internal static class FactoryMainDoor
            {
                /// <summary>
                /// Root id 446; FactoryDamperDoor below uses the adjacent id 445.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 446, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.7 Factory Damper Door
            internal static class FactoryDamperDoor
            {
                /// <summary>
                /// Root id 445.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 445, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.8 Factory Ceiling Inlet
            internal static class FactoryCeilingInlet
            {
                /// <summary>
                /// Root id 430; NumberOf path House.Root → 430 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 430, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.9 Factory Tunnel Inlet
            internal static class FactoryTunnelInlet
            {
                /// <summary>
                /// Root id 70.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 70, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.8.10 Factory Main Curtain
            internal static class FactoryMainCurtain
            {
                /// <summary>
                /// Root id 60.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 60, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.9 Factory Light Clock
            internal static class FactoryLightClock
            {
                /// <summary>
                /// Root id 59.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 59, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.10 Factory Feed Clock
            internal static class FactoryFeedClock
            {
                /// <summary>
                /// Root id 53.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 53, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.11 Factory Male Feed Clock
            internal static class FactoryMaleFeedClock
            {
                /// <summary>
                /// The male/female feed and water clocks use root ids 651 to 654, and the feed
                /// winch, weigh fill and feeder fill clocks follow at 655 to 657. A change to one
                /// of these roots has to keep the ids distinct.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 651, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.12 Factory Female Feed Clock
            internal static class FactoryFemaleFeedClock
            {
                /// <summary>
                /// Root id 652; NumberOf path House.Root → 652 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 652, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.13 Factory Male Water Clock
            internal static class FactoryMaleWaterClock
            {
                /// <summary>
                /// Root id 653.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 653, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.14 Factory Female Water Clock
            internal static class FactoryFemaleWaterClock
            {
                /// <summary>
                /// Root id 654.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 654, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.15 Factory Feeder Fill Clock
            internal static class FactoryFeederFillClock
            {
                /// <summary>
                /// Root id 657, placed in the file before FactoryFeedWinchClock (655) and
                /// FactoryWeighFillClock (656), so textual order does not follow id order.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 657, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.16 Factory Feed Winch Clock
            internal static class FactoryFeedWinchClock
            {
                /// <summary>
                /// Root id 655.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 655, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.17 Factory Weigh Fill Clock
            internal static class FactoryWeighFillClock
            {
                /// <summary>
                /// Root id 656.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 656, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.18 Factory Spare Clock
            internal static class FactorySpareClock
            {
                /// <summary>
                /// Root id 66; NumberOf path House.Root → 66 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 66, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.19 Factory Feeder Window
            internal static class FactoryFeederWindow
            {
                /// <summary>
                /// Root id 54.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 54, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.20 Factory PDS Regulator
            internal static class FactoryPDSRegulator
            {
                /// <summary>
                /// Root id 584; FactoryPDSFlushingClock above uses 586 and FactoryPDSAirPressure
                /// below uses 573.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 584, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.21 Factory Spare Temp Output
            internal static class FactorySpareTempOutput
            {
                /// <summary>
                /// Root id 67.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 67, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.22 Factory Backup Relay
            internal static class FactoryBackupRelay
            {
                /// <summary>
                /// Root id 48.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 48, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.23 Factory House Temp
            internal static class FactoryHouseTemp
            {
                /// <summary>
                /// Root id 58; NumberOf path House.Root → 58 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 58, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.24 Factory Egg Room Temp
            internal static class FactoryEggRoomTemp
            {
                /// <summary>
                /// Root id 674.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 674, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.25 Factory NH₃ Sensor
            internal static class FactoryNH3Sensor
            {
                /// <summary>
                /// Root id 771, the largest root id in this file.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 771, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.26 Factory Load Cell
            internal static class FactoryLoadCell
            {
                /// <summary>
                /// Root id 661.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 661, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.27 Factory Outside Temp
            internal static class FactoryOutsideTemp
            {
                /// <summary>
                /// Root id 61.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 61, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.28 Factory Aux Temp
            internal static class FactoryAuxTemp
            {
                /// <summary>
                /// Root id 447.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 447, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.29 Factory POT
            internal static class FactoryPOT
            {
                /// <summary>
                /// Root id 62; NumberOf path House.Root → 62 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 62, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.30 Factory CO2
            internal static class FactoryCO2
            {
                /// <summary>
                /// Root id 564.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 564, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.31 Factory Scale
            internal static class FactoryScale
            {
                /// <summary>
                /// Root id 449.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 449, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.32 Factory RH
            internal static class FactoryRH
            {
                /// <summary>
                /// Root id 63.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 63, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.33 Factory Egg Room RH
            internal static class FactoryEggRoomRH
            {
                /// <summary>
                /// Root id 671.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 671, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.34 Factory SP
            internal static class FactorySP
            {
                /// <summary>
                /// Root id 65; NumberOf path House.Root → 65 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 65, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.35 Factory Spare Temp Sensor
            internal static class FactorySpareTempSensor
            {
                /// <summary>
                /// Root id 388.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 388, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.36 Factory Stir Fan
            internal static class FactoryStirFan
            {
                /// <summary>
                /// Root id 68; StirFanManagement further down is a different node at id 340.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 68, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.37 Factory Tunnel Fan
            internal static class FactoryTunnelFan
            {
                /// <summary>
                /// Root id 69; TunnelFanManagement further down is a different node at id 338.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 69, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.38 Factory Drinker Temp Sensor
            internal static class FactoryDrinkerTempSensor
            {
                /// <summary>
                /// Root id 574; the drinker pressure node below uses 572.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 574, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.39 Factory PDS Air Pressure
            internal static class FactoryPDSAirPressure
            {
                /// <summary>
                /// Root id 573.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 573, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // S.40 Factory Drinker Pressure
            internal static class FactoryDrinkerPressure
            {
                /// <summary>
                /// Root id 572; this is the last Factory class, and its NumberOf is House.Root →
                /// 572 → 173.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 572, 0);

                internal static IDataElementAddress NumberOf =
                    new DataElementAddress(Root, 173, 0);
            }

            // Q14.1 'Coolpad Management'
            internal static class CoolpadManagement
            {
                /// <summary>
                /// The four management classes share one shape: a private root under House.Root and
                /// a nested Today at id 347 with Amount at 126. Unlike the device classes, they
                /// have no RuntimeToday (243) level between the root and Today.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 342, 0);

                internal static class Today
                {
                    /// <summary>
                    /// Written as CoolpadManagement.Root because inside Today the bare name Root is
                    /// this field itself. Chain so far: House.Root → 342 → 347.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(CoolpadManagement.Root, 347, 0);

                    /// <summary>
                    /// Full path House.Root → 342 → 347 → 126.
                    /// </summary>
                    internal static IDataElementAddress Amount =
                        new DataElementAddress(Root, 126, 0);
                }
            }

            // Q14.2 'Cool Management'
            internal static class CoolManagement
            {
                /// <summary>
                /// Root id 341, one below CoolpadManagement's 342.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 341, 0);

                internal static class Today
                {
                    /// <summary>
                    /// Chain so far: House.Root → 341 → 347.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(CoolManagement.Root, 347, 0);

                    /// <summary>
                    /// Full path House.Root → 341 → 347 → 126.
                    /// </summary>
                    internal static IDataElementAddress Amount =
                        new DataElementAddress(Root, 126, 0);
                }
            }

            // Q14.3 'Tunnel Fan Management'
            internal static class TunnelFanManagement
            {
                /// <summary>
                /// Root id 338.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 338, 0);

                internal static class Today
                {
                    /// <summary>
                    /// Written as TunnelFanManagement.Root; chain so far: House.Root → 338 → 347.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(TunnelFanManagement.Root, 347, 0);

                    /// <summary>
                    /// Full path House.Root → 338 → 347 → 126.
                    /// </summary>
                    internal static IDataElementAddress Amount =
                        new DataElementAddress(Root, 126, 0);
                }
            }

            // Q14.4 'Stir Fan Management'
            internal static class StirFanManagement
            {
                /// <summary>
                /// Root id 340; the last node in this class tree.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 340, 0);

                internal static class Today
                {
                    /// <summary>
                    /// Chain so far: House.Root → 340 → 347.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(StirFanManagement.Root, 347, 0);

                    /// <summary>
                    /// Full path House.Root → 340 → 347 → 126. It matches the other three
                    /// management Amount fields except for the root id.
                    /// </summary>
                    internal static IDataElementAddress Amount =
                        new DataElementAddress(Root, 126, 0);
                }
            }
        }
    }
}
