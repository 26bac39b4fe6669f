/*
 * Builds a fixed tree of IDataElementAddress values for the House clocks: feed, water and winch
 * clocks, two fill clocks, a spare clock and a preset-reset block. Each address is created from
 * its parent address and a number, so a leaf such as FemaleFeedClock.Bendpoint.Event.TimeOnAt
 * descends House.Root, 645, 134, 149, 249. Most clocks repeat one child layout (Relay 276,
 * Description 142, Bendpoint 134 and so on) under their own root number, so callers can treat them
 * alike. All values are static field initializers: within each class they run in text order before
 * first use, and a nested class that reads an outer Root makes that outer class initialize first.
 */
using LanriLin.Communication.Facp;

namespace Valroza.CT3.UI.Application.Model
{
    // Main class to hold all our address, indexed by
    internal static partial class Addresses
    {

        internal static partial class House
        {
            // - - - - - - - - -    Clocks  - - - - - - - - - - - - - -

            internal static partial class MaleFeedClock
            {
                internal static partial class Bendpoint
                {
                    /// <summary>
                    /// Bend-point events for the male feed clock, using the same 149 event root and
                    /// the same 249, 248 and 251 time children as every other Event class below.
                    /// </summary>
                    internal static class Event
                    {
                        /// <summary>
                        /// Root is declared first because static initializers run in text order; if
                        /// it moved below the time fields, they would be built while Root was still
                        /// null.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(House.MaleFeedClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }
            
            /// <summary>
            /// The most complete clock here. Besides the shared fields it adds index-position
            /// constants, a weekly day table under ClockWeek, a preset stop flag, and a Bendpoint
            /// that has its own range index.
            /// </summary>
            internal static class FemaleFeedClock
            {

                /// <summary>
                /// Number 645 under House.Root. The other clocks use 646 to 650 and 100 in the same
                /// place, so changing a root number moves every address nested beneath it.
                /// </summary>
                internal static IDataElementAddress Root        = new DataElementAddress(House.Root, 645, 0);

                /// <summary>
                /// Relay through CurveNumber use 276, 142, 139, 188, 140 and 141, the same child
                /// numbers in every clock that carries them, so only the parent root tells the
                /// clocks apart.
                /// </summary>
                internal static IDataElementAddress Relay              = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description        = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage  = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status             = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive        = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber        = new DataElementAddress(Root, 141, 0);
                /// <summary>
                /// Positions of the index parts in these addresses: part 1 holds the clock index,
                /// part 2 a relay's index and part 3 the week (ClockDays) or the event (Bendpoint).
                /// </summary>
                internal const int StartToEndRangeIndex = 1;
                /// <summary>
                /// Index and End are both 1, the same position as StartToEndRangeIndex. Code inside
                /// Bendpoint does not see this class, because Bendpoint declares its own
                /// RangeIndexOffset.
                /// </summary>
                internal static class RangeIndexOffset
                {
                    internal const int Index = 1;
                    internal const int End = 1;
                }
                /// <summary>
                /// Pairs position 1 for the clock with position 2 for a relay, for addresses that
                /// need both parts filled.
                /// </summary>
                internal static class RelayRangeIndexOffset
                {
                    internal const int Index = 1;
                    internal const int Relay = 2;
                }
                internal static class ClockWeekRangeIndex
                {
                    /// <summary>
                    /// Same value as Bendpoint.RangeIndex, so the week and the event index occupy
                    /// the same part position in their own addresses.
                    /// </summary>
                    internal const int WeekNumber = 3;
                }
                /// <summary>
                /// Stop flag 663. Stop numbers are set per clock rather than shared, so they cannot
                /// be copied between clocks the way the common fields can.
                /// </summary>
                internal static IDataElementAddress StopFemaleFeedClock = new DataElementAddress(Root, 663, 0);
                /// <summary>
                /// Among the clocks here only this one has 756. It sits directly under the clock
                /// Root, not under ClockWeek or Bendpoint.
                /// </summary>
                internal static IDataElementAddress StopFeedWhenPresetMet = new DataElementAddress(Root, 756, 0);


                /// <summary>
                /// Week table two levels below the clock: ClockWeek.Root (593) sits under the clock
                /// root, and ClockDays (592) sits under ClockWeek.Root.
                /// </summary>
                internal static class ClockWeek
                {
                    /// <summary>
                    /// The parent is written with its full House path because an unqualified Root
                    /// here would name this field itself, which is still null while its own
                    /// initializer runs.
                    /// </summary>
                    internal static IDataElementAddress Root        = new DataElementAddress(House.FemaleFeedClock.Root, 593, 0);
                    /// <summary>
                    /// Unqualified Root here resolves to ClockWeek.Root, so ClockDays hangs under
                    /// 593 and not directly under the clock.
                    /// </summary>
                    internal static IDataElementAddress ClockDays   = new DataElementAddress(Root, 592, 0);                
                }

                /// <summary>
                /// Callers reach bend points through NumberOfEvents, MaxNumberOfEvents and the
                /// Event leaves. Root has no access modifier, so it is private to this class and
                /// its nested types.
                /// </summary>
                internal static class Bendpoint
                {
                    /// <summary>
                    /// Private by default. Event can still read it, because a nested type may use
                    /// the private members of the type that encloses it.
                    /// </summary>
                    static IDataElementAddress Root = new DataElementAddress(House.FemaleFeedClock.Root, 134, 0);
                    /// <summary>
                    /// Equals RangeIndexOffset.End below and ClockWeekRangeIndex.WeekNumber, so all
                    /// three point at part 3.
                    /// </summary>
                    internal const int RangeIndex = 3;
                    /// <summary>
                    /// Inside Bendpoint this class hides FemaleFeedClock.RangeIndexOffset, so
                    /// RangeIndexOffset.Index does not resolve here and only End (3) exists.
                    /// </summary>
                    internal static class RangeIndexOffset
                    {
                        internal const int End = 3;
                    }
                    /// <summary>
                    /// Every Bendpoint in this tree uses 174 and 476. They hang from the bend-point
                    /// root, not from the clock root.
                    /// </summary>
                    internal static IDataElementAddress NumberOfEvents      = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents   = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        /// <summary>
                        /// Must spell out House.FemaleFeedClock.Bendpoint.Root, because inside
                        /// Event the plain name Root refers to this field, which is null during its
                        /// own initialization.
                        /// </summary>
                        internal static IDataElementAddress Root       = new DataElementAddress(House.FemaleFeedClock.Bendpoint.Root, 149, 0);
                        /// <summary>
                        /// The on, off and run-for times use 249, 248 and 251 under every Event
                        /// class here, so a change to one of these numbers has to be repeated in
                        /// each clock.
                        /// </summary>
                        internal static IDataElementAddress TimeOnAt   = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt  = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }                
            }

            /// <summary>
            /// Root 646 with the shared clock fields, stop flag 666 and a Bendpoint. It has no
            /// index constants, ClockWeek or preset flag.
            /// </summary>
            internal static class MaleWaterClock
            {
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 646, 0);

                internal static IDataElementAddress Relay = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber = new DataElementAddress(Root, 141, 0);
                /// <summary>
                /// Stop numbers do not follow root order: root 646 pairs with 666, but
                /// FemaleWaterClock's 647 pairs with 665.
                /// </summary>
                internal static IDataElementAddress StopMaleWaterClock = new DataElementAddress(Root, 666, 0);

                internal static class Bendpoint
                {
                    /// <summary>
                    /// Private, so callers reach it only through the fields below and the nested
                    /// Event class. This Bendpoint has no RangeIndex constants.
                    /// </summary>
                    static IDataElementAddress Root = new DataElementAddress(House.MaleWaterClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        /// <summary>
                        /// Qualified with the full path for the same reason as in every Event
                        /// class: an unqualified Root would resolve to this field itself.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(House.MaleWaterClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }

            internal static class FemaleWaterClock
            {
                /// <summary>
                /// Root 647. Apart from stop flag 665, it has the same field set and Bendpoint
                /// layout as MaleWaterClock.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 647, 0);

                internal static IDataElementAddress Relay             = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description       = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status            = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive       = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber       = new DataElementAddress(Root, 141, 0);
                internal static IDataElementAddress StopFemaleWaterClock = new DataElementAddress(Root, 665, 0);

                internal static class Bendpoint
                {
                    /// <summary>
                    /// Event, its nested class, can read this private field through the
                    /// nested-access rule.
                    /// </summary>
                    static IDataElementAddress Root = new DataElementAddress(House.FemaleWaterClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        internal static IDataElementAddress Root       = new DataElementAddress(House.FemaleWaterClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt   = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt  = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }

            internal static class FeedWinchClock
            {
                /// <summary>
                /// Root 648 with stop flag 667, plus the shared clock fields and Bendpoint layout.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 648, 0);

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
                    /// Private, like the other Bendpoint roots except SpareClock's.
                    /// </summary>
                    static IDataElementAddress Root = new DataElementAddress(House.FeedWinchClock.Root, 134, 0);


                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        internal static IDataElementAddress Root       = new DataElementAddress(House.FeedWinchClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt   = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt  = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }

            // - - - - - - - - -    Resets  - - - - - - - - - - - - - -

            internal static class FillClockResetClient
            {
                /// <summary>
                /// Root 735. Several children reuse numbers the fill clocks use: ResetAllPresets is
                /// 730 like FeederFillClock.ResetThePreset, and IsUsingPresets is 728 like
                /// UsePreset. The parent therefore decides which element an address means.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 735, 0);

                /// <summary>
                /// AutoResetPreset and AutoResetPresetTOD take the adjacent numbers 732 and 733,
                /// between the fill clocks' 731 and 734.
                /// </summary>
                internal static IDataElementAddress AutoResetPreset     = new DataElementAddress(Root, 732, 0);
                internal static IDataElementAddress AutoResetPresetTOD  = new DataElementAddress(Root, 733, 0);
                internal static IDataElementAddress ResetAllPresets     = new DataElementAddress(Root, 730, 0);
                /// <summary>
                /// The reset time of day, day, month and year are four separate addresses, 764 to
                /// 767, so a full reset moment spans four elements.
                /// </summary>
                internal static IDataElementAddress PresetResetTOD      = new DataElementAddress(Root, 764, 0);
                internal static IDataElementAddress PresetResetDay      = new DataElementAddress(Root, 765, 0);
                internal static IDataElementAddress PresetResetMonth    = new DataElementAddress(Root, 766, 0);
                internal static IDataElementAddress PresetResetYear     = new DataElementAddress(Root, 767, 0);
                internal static IDataElementAddress IsUsingPresets      = new DataElementAddress(Root, 728, 0);

            }


            // - - - - - - - - -      Fill Clocks      - - - - - - - - - - - - - -

            internal static class FeederFillClock
            {

                /// <summary>
                /// Root 650, one above WeighFillClock's 649. This clock adds scale, preset and two
                /// history blocks to the shared clock fields.
                /// </summary>
                internal static IDataElementAddress Root              = new DataElementAddress(House.Root,  650, 0);

                internal static IDataElementAddress Relay              = new DataElementAddress(Root, 276, 0);
                /// <summary>
                /// ScaleType 762 and ScaleIndex 763 are the same numbers WeighFillClock uses.
                /// </summary>
                internal static IDataElementAddress ScaleType          = new DataElementAddress(Root, 762, 0);
                internal static IDataElementAddress ScaleIndex         = new DataElementAddress(Root, 763, 0);
                internal static IDataElementAddress Description        = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage  = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status             = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive        = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber        = new DataElementAddress(Root, 141, 0);
                internal static IDataElementAddress StopFeederFillClock = new DataElementAddress(Root, 668, 0);
                /// <summary>
                /// 728 to 731 and 734 make up the preset group. WeighFillClock shares all of them
                /// except 730, which among the clocks only this one has.
                /// </summary>
                internal static IDataElementAddress UsePreset          = new DataElementAddress(Root, 728, 0);
                internal static IDataElementAddress Preset             = new DataElementAddress(Root, 729, 0);
                internal static IDataElementAddress ResetThePreset     = new DataElementAddress(Root, 730, 0);
                internal static IDataElementAddress FillAmountToday    = new DataElementAddress(Root, 731, 0);
                internal static IDataElementAddress AssignedToFeedingSystem = new DataElementAddress(Root, 734, 0);

                internal static class Bendpoint
                {
                    /// <summary>
                    /// Private, like the other Bendpoint roots except SpareClock's, and reached
                    /// from Event through the nested-access rule.
                    /// </summary>
                    static IDataElementAddress Root = new DataElementAddress(House.FeederFillClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        internal static IDataElementAddress Root       = new DataElementAddress(House.FeederFillClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt   = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt  = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }

                internal static class History
                {
                    /// <summary>
                    /// History (349) and HistoryWeek (689) share one layout: NumberOf 173,
                    /// NextEntry 179, a TodaysValues record at 347 and a HistoryEntry record at
                    /// 350.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(House.FeederFillClock.Root, 349, 0);
                    /// <summary>
                    /// Unlike its neighbours this field is readonly, so it cannot be reassigned
                    /// once the type has initialized.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0); // has been static in past
                    /// <summary>
                    /// NextEntry 179 sits beside NumberOf under the history root, not inside either
                    /// record class.
                    /// </summary>
                    internal static IDataElementAddress NextEntry    = new DataElementAddress(Root, 179, 0);

                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Written as FeederFillClock.History.Root because the plain name would
                        /// resolve to this class's own Root. FeederFillClock itself is found
                        /// through the enclosing House class, so no House prefix is needed.
                        /// </summary>
                        internal static IDataElementAddress Root   = new DataElementAddress(FeederFillClock.History.Root, 347, 0);
                        /// <summary>
                        /// Age 458, Amount 126 and Preset 729 repeat in HistoryEntry, so a record's
                        /// fields differ only in whether the parent is 347 or 350. Preset also
                        /// reuses the clock-level Preset number.
                        /// </summary>
                        internal static IDataElementAddress Age    = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        internal static IDataElementAddress Preset = new DataElementAddress(Root, 729, 0);
                    }



                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Same three children as TodaysValues, but under 350. Confusing the two
                        /// roots silently points at the other record.
                        /// </summary>
                        internal static IDataElementAddress Root   = new DataElementAddress(FeederFillClock.History.Root, 350, 0);
                        internal static IDataElementAddress Age    = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        internal static IDataElementAddress Preset = new DataElementAddress(Root, 729, 0);
                    }
                }

                internal static class HistoryWeek
                {
                    /// <summary>
                    /// Mirrors History under 689. The children reuse the same numbers, so only this
                    /// root separates these entries from History's.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(House.FeederFillClock.Root, 689, 0);
                    /// <summary>
                    /// Readonly, like History.NumberOf, while the other fields in this class stay
                    /// assignable.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0); // has been static in past
                    internal static IDataElementAddress NextEntry = new DataElementAddress(Root, 179, 0);

                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Needs the HistoryWeek qualifier: History.Root would build the same
                        /// children under 349 instead.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(FeederFillClock.HistoryWeek.Root, 347, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        internal static IDataElementAddress Preset = new DataElementAddress(Root, 729, 0);
                    }



                    internal static class HistoryEntry
                    {
                        internal static IDataElementAddress Root = new DataElementAddress(FeederFillClock.HistoryWeek.Root, 350, 0);
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                        internal static IDataElementAddress Preset = new DataElementAddress(Root, 729, 0);
                    }
                }
            }



            internal static class WeighFillClock
            {
                /// <summary>
                /// Root 649. It has the shared clock fields, the preset group without
                /// ResetThePreset, the scale fields and a Bendpoint, but no history blocks.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 649, 0);

                internal static IDataElementAddress Relay              = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description        = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage  = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status             = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive        = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber        = new DataElementAddress(Root, 141, 0);
                internal static IDataElementAddress StopWeighFillClock = new DataElementAddress(Root, 669, 0);
                internal static IDataElementAddress UsePreset          = new DataElementAddress(Root, 728, 0);
                internal static IDataElementAddress Preset             = new DataElementAddress(Root, 729, 0);
                internal static IDataElementAddress FillAmountToday    = new DataElementAddress(Root, 731, 0);
                internal static IDataElementAddress AssignedToFeedingSystem = new DataElementAddress(Root, 734, 0);
                /// <summary>
                /// Same scale numbers as FeederFillClock, declared after the preset group rather
                /// than after Relay.
                /// </summary>
                internal static IDataElementAddress ScaleType          = new DataElementAddress(Root,  762, 0);
                internal static IDataElementAddress ScaleIndex         = new DataElementAddress(Root,  763, 0);


                internal static class Bendpoint
                {
                    /// <summary>
                    /// Private, like the other Bendpoint roots here except SpareClock's.
                    /// </summary>
                    static IDataElementAddress Root = new DataElementAddress(House.WeighFillClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        internal static IDataElementAddress Root       = new DataElementAddress(House.WeighFillClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt   = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt  = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }


            }


            internal static class SpareClock
            {
                /// <summary>
                /// Root 100, outside the 645 to 650 range the other clocks use. It has no stop flag
                /// or preset fields.
                /// </summary>
                internal static IDataElementAddress Root = new DataElementAddress(House.Root, 100, 0);

                internal static IDataElementAddress Relay              = new DataElementAddress(Root, 276, 0);
                internal static IDataElementAddress Description        = new DataElementAddress(Root, 142, 0);
                internal static IDataElementAddress CurrentPrecentage  = new DataElementAddress(Root, 139, 0);
                internal static IDataElementAddress Status             = new DataElementAddress(Root, 188, 0);
                internal static IDataElementAddress CurveActive        = new DataElementAddress(Root, 140, 0);
                internal static IDataElementAddress CurveNumber        = new DataElementAddress(Root, 141, 0);

                internal static class Bendpoint
                {
                    /// <summary>
                    /// The only Bendpoint root here declared internal, so callers can address the
                    /// bend-point node itself and not just its children.
                    /// </summary>
                    internal static IDataElementAddress Root = new DataElementAddress(House.SpareClock.Root, 134, 0);
                    internal static IDataElementAddress NumberOfEvents = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents = new DataElementAddress(Root, 476, 0);

                    internal static class Event
                    {
                        /// <summary>
                        /// Uses the same fully qualified path as the other Event classes. An
                        /// unqualified Root here would resolve to this field and be null during its
                        /// own initializer.
                        /// </summary>
                        internal static IDataElementAddress Root       = new DataElementAddress(House.SpareClock.Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt   = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt  = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor = new DataElementAddress(Root, 251, 0);
                    }
                }
            }

        }
    }


}
