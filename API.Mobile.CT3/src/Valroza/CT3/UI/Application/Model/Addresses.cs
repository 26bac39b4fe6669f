/*
 * Builds a static tree of data element addresses that names the values the UI reads and writes:
 * display units, mobile app and server settings, and per-house alarm, mortality, feed, water and
 * clock entries. Each top-level entry is built from a two-element array ending in 0, and each
 * nested entry from its parent's address, a child number and 0. Nested static classes mirror that
 * tree, so a leaf such as a feed event time is reached through a chain of Root fields. Within each
 * class, static initializers run in declaration order, so a Root must be declared above the fields
 * built from it.
 */
using LanriLin.Communication.Facp;
using System;

namespace Valroza.CT3.UI.Application.Model
{
    internal static partial class Addresses
    {

        /// <summary>
        /// Unit entries have no parent: each is a two-element array that differs from the others
        /// only in its first element, with 0 as the second.
        /// </summary>
        internal static IDataElementAddress UnitTemperature = new DataElementAddress(new UInt16[] { 22, 0 });
        internal static IDataElementAddress UnitPressure = new DataElementAddress(new UInt16[] { 21, 0 });
		internal static IDataElementAddress UnitWaterPressure = new DataElementAddress(new UInt16[] { 625, 0 });
		internal static IDataElementAddress UnitSpeed = new DataElementAddress(new UInt16[] { 19, 0 });
        internal static IDataElementAddress UnitLength = new DataElementAddress(new UInt16[] { 20, 0 });
        internal static IDataElementAddress UnitWeight = new DataElementAddress(new UInt16[] { 24, 0 });
		internal static IDataElementAddress UnitBirdWeight = new DataElementAddress(new UInt16[] { 626, 0 });
		internal static IDataElementAddress UnitVolume = new DataElementAddress(new UInt16[] { 23, 0 });

        internal static IDataElementAddress CT2Units = new DataElementAddress(new UInt16[] { 740, 0 });
        /// <summary>
        /// Every child here is built from Root plus a child number, so changing Root's initializer
        /// changes the parent passed to each entry below.
        /// </summary>
        internal static class MobileApp 
        {
            /// <summary>
            /// Root must stay the first field in this class: static field initializers run top to
            /// bottom, and a child declared above it would be constructed with a null parent.
            /// </summary>
            internal static IDataElementAddress Root = new DataElementAddress(new UInt16[] { 700, 0 });
            internal static IDataElementAddress House = new DataElementAddress(Root,10,0);

            /// <summary>
            /// Built from exactly the same arguments as House (Root, 10, 0), so both names lead to
            /// an address made from the same parent and child number.
            /// </summary>
            internal static IDataElementAddress CurrentHouse = new DataElementAddress(Root, 10, 0);
            internal static IDataElementAddress AddHouse = new DataElementAddress(Root, 283, 0);
            internal static IDataElementAddress RemoveHouse = new DataElementAddress(Root, 93, 0);
            internal static IDataElementAddress SetAll = new DataElementAddress(Root, 402, 0);
            internal static IDataElementAddress IPAddress = new DataElementAddress(Root, 279, 0);
            internal static IDataElementAddress LoginRequest = new DataElementAddress(Root, 701, 0);
            internal static IDataElementAddress LoginResult = new DataElementAddress(Root, 702, 0);

            /// <summary>
            /// These message entries are readonly, so unlike most fields in this file they cannot
            /// be reassigned once the class has been initialized.
            /// </summary>
            internal static readonly IDataElementAddress Messages = new DataElementAddress(Root, 30001, 0);
            internal static readonly IDataElementAddress DismissMessage = new DataElementAddress(Root, 30002, 0);
            internal static readonly IDataElementAddress DismissAllMessages = new DataElementAddress(Root, 30003, 0);
        }

        internal static class MobileServer
        {
            
            /// <summary>
            /// MobileServer's root is its own top-level entry, so Clients below, with child number
            /// 700, is built from this parent and is a different object from MobileApp's top-level
            /// root made from the array {700, 0}.
            /// </summary>
            internal static IDataElementAddress Root = new DataElementAddress(new UInt16[] { 788, 0 });
            /// <summary>
            /// Child number 188 is reused for Status under each clock root further down; only the
            /// parent address tells these apart.
            /// </summary>
            internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
            internal static IDataElementAddress Name = new DataElementAddress(Root, 168, 0);
            internal static IDataElementAddress LocalModeOnly = new DataElementAddress(Root, 800, 0);
            internal static IDataElementAddress Clients = new DataElementAddress(Root, 700, 0);

        }

        internal static partial class CT2House
        {
            /// <summary>
            /// Every house entry hangs from this root, directly or through a nested class's Root.
            /// Nested classes read it as CT2House.Root, and that first access runs CT2House's
            /// static initializer before the nested class finishes its own.
            /// </summary>
            internal static IDataElementAddress Root = new DataElementAddress(new UInt16[] { 796, 0 });


            internal static class AlarmEngine
            {
                /// <summary>
                /// AlarmsActive below therefore comes from two nested constructor calls: {796, 0},
                /// then child 2, then child 27.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 2, 0);
                /// <summary>
                /// The literal 027 is decimal 27, because C# has no octal integer literals and the
                /// leading zero has no effect; 088 in LightClock is likewise 88.
                /// </summary>
                internal static IDataElementAddress AlarmsActive = new DataElementAddress(Root, 027, 0);
            }

            internal static class LightClock
            {
                internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 088, 0);
                /// <summary>
                /// Uses child number 158, the same number MortalityManagement.SelectIndex uses
                /// under its own root.
                /// </summary>
                internal static IDataElementAddress Index = new DataElementAddress(Root, 158, 0);
            }

            internal static class MortalityManagement
            {
                /// <summary>
                /// Root is private, yet History's initializer can still read
                /// CT2House.MortalityManagement.Root because a nested class may access its
                /// enclosing class's private members; outside code sees only the listed children.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 273, 0);

                internal static IDataElementAddress SelectIndex = new DataElementAddress(Root, 158, 0);
                internal static IDataElementAddress Agreed = new DataElementAddress(Root, 370, 0);

                internal static class History
                {
                    /// <summary>
                    /// Chain so far: {796, 0}, then 273 for MortalityManagement, then 349 for
                    /// History.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(CT2House.MortalityManagement.Root, 349, 0);

                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);
                    internal static readonly IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                    /// <summary>
                    /// TodaysValues and HistoryEntry use identical child numbers for all six fields
                    /// and differ only in their root (347 versus 350), so a field such as Dead is
                    /// child 386 under whichever root the chosen class holds.
                    /// </summary>
                    internal static class TodaysValues
                    {
                        internal static readonly IDataElementAddress Root = new DataElementAddress(CT2House.MortalityManagement.History.Root, 347, 0);
                        
                        internal static readonly IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static readonly IDataElementAddress Dead = new DataElementAddress(Root, 386, 0);
                        internal static readonly IDataElementAddress Culled = new DataElementAddress(Root, 387, 0);
                        internal static readonly IDataElementAddress Total = new DataElementAddress(Root, 361, 0);
                        internal static readonly IDataElementAddress Males = new DataElementAddress(Root, 362, 0);
                        internal static readonly IDataElementAddress Females = new DataElementAddress(Root, 363, 0);
                    }

                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Tracing HistoryEntry.Age: {796, 0}, then 273, 349, 350 and finally 458,
                        /// each with 0 as the third argument.
                        /// </summary>
                        internal static readonly IDataElementAddress Root = new DataElementAddress(CT2House.MortalityManagement.History.Root, 350, 0);
                        
                        internal static readonly IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static readonly IDataElementAddress Dead = new DataElementAddress(Root, 386, 0);
                        internal static readonly IDataElementAddress Culled = new DataElementAddress(Root, 387, 0);
                        internal static readonly IDataElementAddress Total = new DataElementAddress(Root, 361, 0);
                        internal static readonly IDataElementAddress Males = new DataElementAddress(Root, 362, 0);
                        internal static readonly IDataElementAddress Females = new DataElementAddress(Root, 363, 0);
                    }
                }
            }

            internal static class FeedManagement
            {
                /// <summary>
                /// Private like MortalityManagement's root; the nested ClockWeek still builds from
                /// it through CT2House.FeedManagement.Root.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 77, 0);
                internal static IDataElementAddress SeparateSexes = new DataElementAddress(Root, 274, 0);
                /// <summary>
                /// Here ClockDays (592) sits directly under the FeedManagement root, while in the
                /// clock classes below it sits under their ClockWeek root (593).
                /// </summary>
                internal static IDataElementAddress ClockDays = new DataElementAddress(Root, 592, 0);
				internal static class ClockWeek
				{
					/// <summary>
					/// ClockWeek's SeparateSexes reuses child number 274 but under this 593 root,
					/// so it is built from a different parent than FeedManagement.SeparateSexes.
					/// </summary>
					private static IDataElementAddress Root = new DataElementAddress(CT2House.FeedManagement.Root, 593, 0);
                    internal static IDataElementAddress SeparateSexes = new DataElementAddress(Root, 274, 0);
				}

			}


			internal static class WaterManagement
			{
				/// <summary>
				/// WaterManagement uses child number 274 for SeparateSexes too, under its own root
				/// 120.
				/// </summary>
				private static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 120, 0);
				internal static IDataElementAddress SeparateSexes = new DataElementAddress(Root, 274, 0);
			}

			internal static class FeedClock
            {
                /// <summary>
                /// FeedClock, FemaleFeedClock, MaleFeedClock, FeedWinchClock and FeederFillClock
                /// give Relay (276), Description (142), CurrentPrecentage (139), Status (188) and
                /// CurveActive (140) the same child numbers under their own roots, so code chooses
                /// the clock by choosing the class.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 74, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                /// <summary>
                /// FeedClock has no CurveNumber entry; the other four clock classes add it as child
                /// 141.
                /// </summary>
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                /// <summary>
                /// UseRuntime (797) is declared only on FeedClock among the clock classes.
                /// </summary>
                internal static IDataElementAddress UseRuntime = new DataElementAddress(Root, 797,0);
                /// <summary>
                /// Child 756 is also used for StopFeedWhenPresetMet on the female and male clocks;
                /// here it is readonly, on those two it is not.
                /// </summary>
                internal static readonly IDataElementAddress StopFeedWhenPresetMet = new DataElementAddress(Root, 756, 0);

                internal static class ClockWeek
				{
                    /// <summary>
                    /// Public Root, so callers can build further ClockWeek children from it besides
                    /// ClockDays.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(CT2House.FeedClock.Root, 593, 0);
					internal static IDataElementAddress ClockDays = new DataElementAddress(Root, 592, 0);
				}

                internal static class Bendpoint
                {
                    /// <summary>
                    /// Private, so callers reach bendpoint data only through NumberOfEvents,
                    /// MaxNumberOfEvents and the nested Event class.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(CT2House.FeedClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
					internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
					internal static class Event
                    {
                        /// <summary>
                        /// Tracing FeedClock.Bendpoint.Event.TimeOnAt: {796, 0}, then 74, 134, 149
                        /// and 249. The female, male, winch and fill clocks repeat the 134, 149 and
                        /// 248 to 252 numbers under their own roots.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(CT2House.FeedClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }

			internal static class FemaleFeedClock
			{
				/// <summary>
				/// FemaleFeedClock holds the same fields as FeedClock plus CurveNumber and its own
				/// stop entry, and alone among the clocks carries the two range constants.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 645, 0);
				/// <summary>
				/// The clock index sits in part 1 and the event index in part 3, as in House.FemaleFeedClock.
				/// </summary>
				internal const int StartToEndRangeIndex = 1;
				internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
				internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
				internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
				internal static IDataElementAddress Status = new DataElementAddress(Root,188, 0);
				internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
				internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
                /// <summary>
                /// Each clock has its own stop child number: 663 here, 664 for the male clock, 667
                /// for the winch clock and 668 for the fill clock.
                /// </summary>
                internal static IDataElementAddress StopFemaleFeedClock = new DataElementAddress(Root, 663, 0);
                internal static IDataElementAddress StopFeedWhenPresetMet = new DataElementAddress(Root, 756, 0);

                internal static class ClockWeek
				{
                    /// <summary>
                    /// Same 593/592 ClockWeek layout as FeedClock, built from the female root 645.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(CT2House.FemaleFeedClock.Root, 593, 0);
					internal static IDataElementAddress ClockDays = new DataElementAddress(Root, 592, 0);
				}
				internal static class Bendpoint
				{
					private static IDataElementAddress Root = new DataElementAddress(CT2House.FemaleFeedClock.Root, 134, 0);
					/// <summary>
					/// A const int, not an address: it is the event-level counterpart to
					/// StartToEndRangeIndex above, and as a const it is copied into calling code at
					/// compile time.
					/// </summary>
					internal const int RangeIndex = 3;
					internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
					internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
					internal static class Event
					{
						internal static IDataElementAddress Root = new DataElementAddress(CT2House.FemaleFeedClock.Bendpoint.Root, 149, 0);
						internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
						internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
						internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
						internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
					}
				}
			}

			internal static class MaleFeedClock
			{
				/// <summary>
				/// Mirrors FemaleFeedClock under root 644 with stop entry 664, but declares no
				/// range constants.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 644, 0);
				internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
				internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
				internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
				internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
				internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
				internal static IDataElementAddress StopMaleFeedClock = new DataElementAddress(Root, 664, 0);
                internal static IDataElementAddress StopFeedWhenPresetMet = new DataElementAddress(Root, 756, 0);

                internal static class ClockWeek
				{
                    internal static IDataElementAddress Root = new DataElementAddress(CT2House.MaleFeedClock.Root, 593, 0);
					internal static IDataElementAddress ClockDays = new DataElementAddress(Root, 592, 0);
				}
				internal static class Bendpoint
				{
					private static IDataElementAddress Root = new DataElementAddress(CT2House.MaleFeedClock.Root, 134, 0);
					internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
					internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
					internal static class Event
					{
						internal static IDataElementAddress Root = new DataElementAddress(CT2House.MaleFeedClock.Bendpoint.Root, 149, 0);
						internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
						internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
						internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
						internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
					}
				}
			}

			internal static class FeedWinchClock
			{
				/// <summary>
				/// FeedWinchClock has no ClockWeek class and no StopFeedWhenPresetMet entry, unlike
				/// the feed, female and male clocks.
				/// </summary>
				internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 648, 0);
				internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
				internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
				internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
				internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
				internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
				internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
				internal static IDataElementAddress StopFeedWinchClock = new DataElementAddress(Root, 667, 0);

				internal static class Bendpoint
				{
					/// <summary>
					/// Unlike the other Bendpoint classes, this Root is internal, so code outside
					/// the class can use it as a parent directly.
					/// </summary>
					internal static IDataElementAddress Root = new DataElementAddress(CT2House.FeedWinchClock.Root, 134, 0);
					internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
					internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
					internal static class Event
					{
						internal static IDataElementAddress Root = new DataElementAddress(CT2House.FeedWinchClock.Bendpoint.Root, 149, 0);
						internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
						internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
						internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
						internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
					}
				}
			}
            internal static class FeederFillClock
            {
                /// <summary>
                /// FeederFillClock keeps the shared clock fields and adds scale, preset,
                /// feeding-system and per-sex entries under root 650.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(CT2House.Root, 650, 0);
                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                /// <summary>
                /// ScaleType and ScaleIndex use consecutive child numbers 762 and 763.
                /// </summary>
                internal static IDataElementAddress ScaleType = new DataElementAddress(Root, 762, 0);
                internal static IDataElementAddress ScaleIndex = new DataElementAddress(Root, 763, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
                internal static IDataElementAddress StopFeederFillClock = new DataElementAddress(Root, 668, 0);

                /// <summary>
                /// The preset entries occupy consecutive child numbers 728 to 731;
                /// AssignedToFeedingSystem follows at 734.
                /// </summary>
                internal static IDataElementAddress UsePreset = new DataElementAddress(Root, 728, 0);
                internal static IDataElementAddress Preset = new DataElementAddress(Root, 729, 0);
                internal static IDataElementAddress ResetThePreset = new DataElementAddress(Root, 730, 0);
                internal static IDataElementAddress FillAmountToday = new DataElementAddress(Root, 731, 0);

                internal static IDataElementAddress AssignedToFeedingSystem = new DataElementAddress(Root, 734, 0);

                /// <summary>
                /// Females (363) and Males (362) reuse the child numbers from the mortality value
                /// classes, but under the fill clock's root.
                /// </summary>
                internal static IDataElementAddress Females = new DataElementAddress(Root, 363, 0);
                internal static IDataElementAddress Males = new DataElementAddress(Root, 362,0);

                internal static class Bendpoint
                {
                    private static IDataElementAddress Root = new DataElementAddress(CT2House.FeederFillClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);
                    internal static class Event
                    {
                        /// <summary>
                        /// Same chain as the other clocks' events: {796, 0}, then 650, 134, 149,
                        /// and then each time field's number.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(CT2House.FeederFillClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeStart = new DataElementAddress(Root, 252, 0);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }

            internal static partial class CurveRunForClock
            {
                /// <summary>
                /// Readonly root built as child 41 of the house root; it is the only entry declared
                /// in this class.
                /// </summary>
                internal static readonly IDataElementAddress Root = new DataElementAddress(CT2House.Root, 41, 0);
            }

        }
    }
}
