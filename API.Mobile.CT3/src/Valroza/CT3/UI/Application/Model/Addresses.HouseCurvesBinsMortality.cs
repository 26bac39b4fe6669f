/*
 * Builds a fixed tree of data element addresses for one house: two clock curves, the feeder
 * window, temperature influence, silo bins, relationships and mortality counters. Every address is
 * made once, by a get-only static property initializer, from a parent address, an element number
 * and a zero, so each leaf is named by its whole chain from House.Root down. The nesting of static
 * classes follows that tree: each class declares its Root first, builds its children from it, and
 * inner classes build their own Root from the enclosing Root. No value here is computed or changed
 * at run time.
 */
namespace Valroza.CT3.UI.Application.Model
{
    using LanriLin.Communication.Facp;

    internal static partial class Addresses
    {
        internal static partial class House
        {
            internal static partial class CurveRunForClock
            {
                /// <summary>
                /// Root of the run-for-clock curve, element 41 under the house, so SortCurve
                /// resolves as House.Root, 41, 412. It must stay above its siblings: static
                /// initializers run in textual order, and a child built before Root would be handed
                /// a null parent.
                /// </summary>
                internal static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 41, 0);
                /// <summary>
                /// Element 412 is reused under CurvePDSFlushingClock.Root as well. The two
                /// SortCurve addresses differ only by their parent, so an element number alone does
                /// not identify a data element.
                /// </summary>
                internal static IDataElementAddress SortCurve { get; } = new DataElementAddress(Root, 412, 0);
                internal static partial class Bendpoint
                {
                    /// <summary>
                    /// Qualified with CurveRunForClock because inside Bendpoint an unqualified Root
                    /// names this very property, which is still null while it is being initialized.
                    /// </summary>
                    internal static IDataElementAddress Root { get; } = new DataElementAddress(CurveRunForClock.Root, 134, 0);
                    internal static IDataElementAddress DayNumber { get; } = new DataElementAddress(Root, 224, 0);
                    internal static IDataElementAddress NumberOfEvents { get; } = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents { get; } = new DataElementAddress(Root, 476, 0);
                    internal static partial class Event
                    {
                        /// <summary>
                        /// Events sit one level below a bendpoint, so an event address chains
                        /// House.Root, 41, 134, 149. Bendpoint.Root is qualified for the same
                        /// shadowing reason as the bendpoint's own Root.
                        /// </summary>
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(Bendpoint.Root, 149, 0);
                        /// <summary>
                        /// TimeOnAt (249), TimeOffAt (248) and TimeRunFor (251) are sibling leaves
                        /// of the event. Nothing in this class derives one from another.
                        /// </summary>
                        internal static IDataElementAddress TimeOnAt { get; } = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt { get; } = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor { get; } = new DataElementAddress(Root, 251, 0);
                    }
                }
            }
            internal static partial class CurvePDSFlushingClock
            {
                /// <summary>
                /// Flushing-clock curve, element 602 under the house. Its subtree reuses the
                /// run-for-clock numbers 412, 134, 224, 174, 476, 149, 249, 248 and 251, so the
                /// same layout reaches either curve by switching the outer class.
                /// </summary>
                internal static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 602, 0);
                internal static IDataElementAddress SortCurve { get; } = new DataElementAddress(Root, 412, 0);
                internal static partial class Bendpoint
                {
                    internal static IDataElementAddress Root { get; } = new DataElementAddress(CurvePDSFlushingClock.Root, 134, 0);
                    internal static IDataElementAddress DayNumber { get; } = new DataElementAddress(Root, 224, 0);
                    internal static IDataElementAddress NumberOfEvents { get; } = new DataElementAddress(Root, 174, 0);
                    internal static IDataElementAddress MaxNumberOfEvents { get; } = new DataElementAddress(Root, 476, 0);
                    internal static partial class Event
                    {
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(Bendpoint.Root, 149, 0);
                        internal static IDataElementAddress TimeOnAt { get; } = new DataElementAddress(Root, 249, 0);
                        internal static IDataElementAddress TimeOffAt { get; } = new DataElementAddress(Root, 248, 0);
                        internal static IDataElementAddress TimeRunFor { get; } = new DataElementAddress(Root, 251, 0);
                        /// <summary>
                        /// Only this curve's event declares TimeRunForTotal (598) and
                        /// OutputsEnabled (597). CurveRunForClock.Bendpoint.Event has no members
                        /// with these names.
                        /// </summary>
                        internal static IDataElementAddress TimeRunForTotal { get; } = new DataElementAddress(Root, 598, 0);
                        internal static IDataElementAddress OutputsEnabled { get; } = new DataElementAddress(Root, 597, 0);
                    }
                }
            }
            internal static partial class FeederWindow
            {
                /// <summary>
                /// Feeder window node, element 75. Unlike the clock curves, it keeps travel time,
                /// relay, position, status and read-only leaves directly under Root and puts its
                /// curve one level further down.
                /// </summary>
                internal static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 75, 0);
                internal static IDataElementAddress TotalTravelTime { get; } = new DataElementAddress(Root, 210, 0);
                internal static IDataElementAddress RelayOpen { get; } = new DataElementAddress(Root, 295, 0);
                internal static IDataElementAddress RelayClose { get; } = new DataElementAddress(Root, 296, 0);
                internal static IDataElementAddress CurveActive { get; } = new DataElementAddress(Root, 140, 0);
                /// <summary>
                /// Element 150 is used both here and in CurveFeederWindow.Bendpoint. The two
                /// addresses differ by parent: the window itself versus a bendpoint of its curve.
                /// </summary>
                internal static IDataElementAddress FeederWinPosition { get; } = new DataElementAddress(Root, 150, 0);
                internal static IDataElementAddress Status { get; } = new DataElementAddress(Root, 439, 0);
                internal static IDataElementAddress ReadOnly { get; } = new DataElementAddress(Root, 411, 0);
                internal static partial class CurveFeederWindow
                {
                    /// <summary>
                    /// Curve of the feeder window, so its addresses chain House.Root, 75, 38.
                    /// </summary>
                    internal static IDataElementAddress Root { get; } = new DataElementAddress(FeederWindow.Root, 38, 0);
                    internal static partial class Bendpoint
                    {
                        /// <summary>
                        /// Bendpoint element 134 matches the clock curves. This bendpoint declares
                        /// only DayNumber and FeederWinPosition, and no nested Event class.
                        /// </summary>
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(CurveFeederWindow.Root, 134, 0);
                        internal static IDataElementAddress DayNumber { get; } = new DataElementAddress(Root, 224, 0);
                        internal static IDataElementAddress FeederWinPosition { get; } = new DataElementAddress(Root, 150, 0);
                    }
                }
            }
            internal static partial class MVTTempInfluence
            {
                /// <summary>
                /// Root has no access modifier and is therefore private, so outside code reaches
                /// only the leaves. The nested AverageTemp may still read it, because a nested type
                /// sees its container's private members.
                /// </summary>
                static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 94, 0);
                internal static IDataElementAddress TimeActual { get; } = new DataElementAddress(Root, 247, 0);
                internal static partial class AverageTemp
                {
                    /// <summary>
                    /// Also private. TempValue and SensorPair resolve as House.Root, 94, 132,
                    /// followed by 195 or 96 respectively.
                    /// </summary>
                    static IDataElementAddress Root { get; } = new DataElementAddress(MVTTempInfluence.Root, 132, 0);
                    internal static IDataElementAddress TempValue { get; } = new DataElementAddress(Root, 195, 0);
                    internal static IDataElementAddress SensorPair { get; } = new DataElementAddress(Root, 96, 0);
                }
            }
            internal static partial class SiloBin
            {
                /// <summary>
                /// House-level silo bin with a private Root at element 374. BinManagement.SiloBin
                /// reuses 374 beneath element 741 with the same leaf numbers 376, 377, 375 and 370.
                /// Picking the wrong class therefore yields a well-formed but different address.
                /// </summary>
                static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 374, 0);
                internal static IDataElementAddress Delivered { get; } = new DataElementAddress(Root, 376, 0);
                internal static IDataElementAddress LastDelivered { get; } = new DataElementAddress(Root, 377, 0);
                internal static IDataElementAddress Inventory { get; } = new DataElementAddress(Root, 375, 0);
                internal static IDataElementAddress Agreed { get; } = new DataElementAddress(Root, 370, 0);
            }
            internal static partial class RelationShips
            {
                /// <summary>
                /// Private root, element 378 under the house. The five leaves are its only entry
                /// points from outside, each one element below it.
                /// </summary>
                static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 378, 0);
                internal static IDataElementAddress WaterFeedRelation { get; } = new DataElementAddress(Root, 379, 0);
                internal static IDataElementAddress EstimatedFeedConversions { get; } = new DataElementAddress(Root, 380, 0);
                internal static IDataElementAddress EstimatedWeight { get; } = new DataElementAddress(Root, 381, 0);
                internal static IDataElementAddress MeasuredWeight { get; } = new DataElementAddress(Root, 219, 0);
                internal static IDataElementAddress BirdWeigherInstalled { get; } = new DataElementAddress(Root, 390, 0);
            }
            internal static partial class Egg
            {
                static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 706, 0);
            }
            internal static partial class BinManagement
            {
                /// <summary>
                /// Internal, unlike the house-level SiloBin root, so callers can address the whole
                /// bin-management node as well as its leaves.
                /// </summary>
                internal static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 741, 0);
                internal static partial class SiloBin
                {
                    /// <summary>
                    /// Private, and qualified with BinManagement because inside this nested SiloBin
                    /// an unqualified Root is this property itself. It adds ScaleType, ScaleIndex,
                    /// Description and Gender to the four leaves it shares with House.SiloBin.
                    /// </summary>
                    static IDataElementAddress Root { get; } = new DataElementAddress(BinManagement.Root, 374, 0);
                    internal static IDataElementAddress ScaleType { get; } = new DataElementAddress(Root, 762, 0);
                    internal static IDataElementAddress ScaleIndex { get; } = new DataElementAddress(Root, 763, 0);
                    internal static IDataElementAddress Description { get; } = new DataElementAddress(Root, 142, 0);
                    internal static IDataElementAddress Gender { get; } = new DataElementAddress(Root, 747, 0);
                    internal static IDataElementAddress Delivered { get; } = new DataElementAddress(Root, 376, 0);
                    internal static IDataElementAddress LastDelivered { get; } = new DataElementAddress(Root, 377, 0);
                    internal static IDataElementAddress Inventory { get; } = new DataElementAddress(Root, 375, 0);
                    internal static IDataElementAddress Agreed { get; } = new DataElementAddress(Root, 370, 0);
                }
            }
            internal static partial class MortalityManagement
            {
                /// <summary>
                /// Mortality node, element 273, with a private Root. History, HistoryWeek, Total
                /// and Males all branch from it and can read it because they are nested inside.
                /// </summary>
                static IDataElementAddress Root { get; } = new DataElementAddress(House.Root, 273, 0);
                internal static IDataElementAddress Enabled { get; } = new DataElementAddress(Root, 146, 0);
                internal static IDataElementAddress SeparateSexes { get; } = new DataElementAddress(Root, 274, 0);
                internal static partial class History
                {
                    /// <summary>
                    /// Daily history, element 349. NumberOf (173) and NextEntry (179) sit beside
                    /// the TodaysValues and HistoryEntry records.
                    /// </summary>
                    static IDataElementAddress Root { get; } = new DataElementAddress(MortalityManagement.Root, 349, 0);
                    internal static IDataElementAddress NumberOf { get; } = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry { get; } = new DataElementAddress(Root, 179, 0);
                    internal static partial class TodaysValues
                    {
                        /// <summary>
                        /// TodaysValues (347) and HistoryEntry (350) share the leaf numbers 458,
                        /// 386, 387, 361, 362 and 363, so both records have the same field layout.
                        /// Only the middle element differs: Dead is 349, 347, 386 for today and
                        /// 349, 350, 386 for an entry.
                        /// </summary>
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(History.Root, 347, 0);
                        internal static IDataElementAddress Age { get; } = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 386, 0);
                        internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 387, 0);
                        internal static IDataElementAddress Total { get; } = new DataElementAddress(Root, 361, 0);
                        internal static IDataElementAddress Males { get; } = new DataElementAddress(Root, 362, 0);
                        internal static IDataElementAddress Females { get; } = new DataElementAddress(Root, 363, 0);
                    }
                    internal static partial class HistoryEntry
                    {
                        /// <summary>
                        /// Every HistoryEntry address uses fixed numbers. Nothing in this class
                        /// picks one entry among several; its Root is internal, so a whole entry
                        /// can be addressed too.
                        /// </summary>
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(History.Root, 350, 0);
                        internal static IDataElementAddress Age { get; } = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 386, 0);
                        internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 387, 0);
                        internal static IDataElementAddress Total { get; } = new DataElementAddress(Root, 361, 0);
                        internal static IDataElementAddress Males { get; } = new DataElementAddress(Root, 362, 0);
                        internal static IDataElementAddress Females { get; } = new DataElementAddress(Root, 363, 0);
                    }
                }
                internal static partial class HistoryWeek
                {
                    /// <summary>
                    /// Weekly history, element 689, with the same child numbers as History (173,
                    /// 179, 347, 350 and the six record leaves). Only this root separates a weekly
                    /// record from a daily one.
                    /// </summary>
                    static IDataElementAddress Root { get; } = new DataElementAddress(MortalityManagement.Root, 689, 0);
                    internal static IDataElementAddress NumberOf { get; } = new DataElementAddress(Root, 173, 0);
                    internal static IDataElementAddress NextEntry { get; } = new DataElementAddress(Root, 179, 0);
                    internal static partial class TodaysValues
                    {
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(HistoryWeek.Root, 347, 0);
                        internal static IDataElementAddress Age { get; } = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 386, 0);
                        internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 387, 0);
                        internal static IDataElementAddress Total { get; } = new DataElementAddress(Root, 361, 0);
                        internal static IDataElementAddress Males { get; } = new DataElementAddress(Root, 362, 0);
                        internal static IDataElementAddress Females { get; } = new DataElementAddress(Root, 363, 0);
                    }
                    internal static partial class HistoryEntry
                    {
                        /// <summary>
                        /// Built from HistoryWeek.Root, so a weekly entry's Age resolves as 273,
                        /// 689, 350, 458 below the house.
                        /// </summary>
                        internal static IDataElementAddress Root { get; } = new DataElementAddress(HistoryWeek.Root, 350, 0);
                        internal static IDataElementAddress Age { get; } = new DataElementAddress(Root, 458, 0);
                        internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 386, 0);
                        internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 387, 0);
                        internal static IDataElementAddress Total { get; } = new DataElementAddress(Root, 361, 0);
                        internal static IDataElementAddress Males { get; } = new DataElementAddress(Root, 362, 0);
                        internal static IDataElementAddress Females { get; } = new DataElementAddress(Root, 363, 0);
                    }
                }
                internal static partial class Total
                {
                    /// <summary>
                    /// Total takes element 361, the same number as the Total leaf of the history
                    /// records. Here it is a node under MortalityManagement.Root, and the parent
                    /// chain keeps the two apart.
                    /// </summary>
                    static IDataElementAddress Root { get; } = new DataElementAddress(MortalityManagement.Root, 361, 0);
                    internal static IDataElementAddress PickedUpDead { get; } = new DataElementAddress(Root, 353, 0);
                    internal static IDataElementAddress PickedUpCulled { get; } = new DataElementAddress(Root, 354, 0);
                    internal static IDataElementAddress PickedUpTotal { get; } = new DataElementAddress(Root, 357, 0);
                    internal static IDataElementAddress TodayTotal { get; } = new DataElementAddress(Root, 358, 0);
                    internal static IDataElementAddress CumulativeTotal { get; } = new DataElementAddress(Root, 359, 0);
                    /// <summary>
                    /// WeekTotal sits between TodayTotal and CumulativeTotal here but after them in
                    /// Males. Order among leaves has no effect, since no leaf is used to build
                    /// another address.
                    /// </summary>
                    internal static IDataElementAddress WeekTotal { get; } = new DataElementAddress(Root, 698, 0);
                    internal static IDataElementAddress PercentageDead { get; } = new DataElementAddress(Root, 355, 0);
                    internal static IDataElementAddress PercentageCulled { get; } = new DataElementAddress(Root, 356, 0);
                    internal static IDataElementAddress PercentageTotal { get; } = new DataElementAddress(Root, 360, 0);
                    /// <summary>
                    /// InitialHoused (351), PartialTakenOut (352) and CurrentHoused (346) are
                    /// separate elements. This class relates none of them to the others or to the
                    /// percentage leaves.
                    /// </summary>
                    internal static IDataElementAddress InitialHoused { get; } = new DataElementAddress(Root, 351, 0);
                    internal static IDataElementAddress PartialTakenOut { get; } = new DataElementAddress(Root, 352, 0);
                    internal static IDataElementAddress MalesSpiked { get; } = new DataElementAddress(Root, 759, 0);
                    internal static IDataElementAddress CurrentHoused { get; } = new DataElementAddress(Root, 346, 0);
                    internal static IDataElementAddress Agreed { get; } = new DataElementAddress(Root, 370, 0);
                    internal static partial class Dead
                    {
                        /// <summary>
                        /// Dead breakdown, element 386 under Total. Its Today (347), Week (697) and
                        /// Cumulative (348) nodes each expose one leaf, element 126, named Amount.
                        /// </summary>
                        static IDataElementAddress Root { get; } = new DataElementAddress(Total.Root, 386, 0);
                        internal static partial class Today
                        {
                            /// <summary>
                            /// A plain Dead.Root resolves here to the enclosing Dead class because
                            /// nothing in Today is named Dead. In Culled.Today, by contrast, a leaf
                            /// named Culled forces the full Total.Culled.Root path.
                            /// </summary>
                            static IDataElementAddress Root { get; } = new DataElementAddress(Dead.Root, 347, 0);
                            internal static IDataElementAddress Amount { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Week
                        {
                            static IDataElementAddress Root { get; } = new DataElementAddress(Dead.Root, 697, 0);
                            internal static IDataElementAddress Amount { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Cumulative
                        {
                            static IDataElementAddress Root { get; } = new DataElementAddress(Dead.Root, 348, 0);
                            /// <summary>
                            /// Cumulative dead total resolves as House.Root, 273, 361, 386, 348,
                            /// 126.
                            /// </summary>
                            internal static IDataElementAddress Amount { get; } = new DataElementAddress(Root, 126, 0);
                        }
                    }
                    internal static partial class Culled
                    {
                        /// <summary>
                        /// Culled breakdown, element 387 under Total, with the same Today, Week and
                        /// Cumulative numbers as Dead. Its leaves are named Culled instead of
                        /// Amount.
                        /// </summary>
                        static IDataElementAddress Root { get; } = new DataElementAddress(Total.Root, 387, 0);
                        internal static partial class Today
                        {
                            /// <summary>
                            /// Qualified as Total.Culled.Root because the Culled property declared
                            /// in this Today class would otherwise shadow the enclosing Culled
                            /// class, and Culled.Root would bind to that property.
                            /// </summary>
                            static IDataElementAddress Root { get; } = new DataElementAddress(Total.Culled.Root, 347, 0);
                            /// <summary>
                            /// Culled today for all birds resolves as House.Root, 273, 361, 387,
                            /// 347, 126.
                            /// </summary>
                            internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Week
                        {
                            static IDataElementAddress Root { get; } = new DataElementAddress(Total.Culled.Root, 697, 0);
                            internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Cumulative
                        {
                            /// <summary>
                            /// Same qualification as Today; the cumulative node is element 348, so
                            /// this leaf resolves as 273, 361, 387, 348, 126 below the house.
                            /// </summary>
                            static IDataElementAddress Root { get; } = new DataElementAddress(Total.Culled.Root, 348, 0);
                            internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 126, 0);
                        }
                    }
                }
                internal static partial class Males
                {
                    /// <summary>
                    /// Males node, element 362. It repeats every leaf name and number of Total, so
                    /// the male figure for any total is reached by swapping Total for Males while
                    /// keeping the leaf name.
                    /// </summary>
                    static IDataElementAddress Root { get; } = new DataElementAddress(MortalityManagement.Root, 362, 0);
                    internal static IDataElementAddress PickedUpDead { get; } = new DataElementAddress(Root, 353, 0);
                    internal static IDataElementAddress PickedUpCulled { get; } = new DataElementAddress(Root, 354, 0);
                    internal static IDataElementAddress PickedUpTotal { get; } = new DataElementAddress(Root, 357, 0);
                    internal static IDataElementAddress TodayTotal { get; } = new DataElementAddress(Root, 358, 0);
                    internal static IDataElementAddress WeekTotal { get; } = new DataElementAddress(Root, 698, 0);
                    internal static IDataElementAddress CumulativeTotal { get; } = new DataElementAddress(Root, 359, 0);
                    internal static IDataElementAddress PercentageDead { get; } = new DataElementAddress(Root, 355, 0);
                    internal static IDataElementAddress PercentageCulled { get; } = new DataElementAddress(Root, 356, 0);
                    internal static IDataElementAddress PercentageTotal { get; } = new DataElementAddress(Root, 360, 0);
                    internal static IDataElementAddress InitialHoused { get; } = new DataElementAddress(Root, 351, 0);
                    internal static IDataElementAddress PartialTakenOut { get; } = new DataElementAddress(Root, 352, 0);
                    internal static IDataElementAddress MalesSpiked { get; } = new DataElementAddress(Root, 759, 0);
                    internal static IDataElementAddress CurrentHoused { get; } = new DataElementAddress(Root, 346, 0);
                    internal static IDataElementAddress Agreed { get; } = new DataElementAddress(Root, 370, 0);
                    internal static partial class Dead
                    {
                        /// <summary>
                        /// Dead breakdown for males, element 386. Its nested classes name their
                        /// leaf Dead, so each refers to Males.Dead.Root, because a bare Dead.Root
                        /// there would bind to the leaf property.
                        /// </summary>
                        static IDataElementAddress Root { get; } = new DataElementAddress(Males.Root, 386, 0);
                        internal static partial class Today
                        {
                            static IDataElementAddress Root { get; } = new DataElementAddress(Males.Dead.Root, 347, 0);
                            /// <summary>
                            /// Dead males today resolves as House.Root, 273, 362, 386, 347, 126.
                            /// </summary>
                            internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Week
                        {
                            static IDataElementAddress Root { get; } = new DataElementAddress(Males.Dead.Root, 697, 0);
                            internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Cumulative
                        {
                            static IDataElementAddress Root { get; } = new DataElementAddress(Males.Dead.Root, 348, 0);
                            /// <summary>
                            /// Cumulative dead males resolves as House.Root, 273, 362, 386, 348,
                            /// 126.
                            /// </summary>
                            internal static IDataElementAddress Dead { get; } = new DataElementAddress(Root, 126, 0);
                        }
                    }
                    internal static partial class Culled
                    {
                        /// <summary>
                        /// Culled breakdown for males, element 387. It declares Today and Week
                        /// nodes, each holding leaf 126 named Culled.
                        /// </summary>
                        static IDataElementAddress Root { get; } = new DataElementAddress(Males.Root, 387, 0);
                        internal static partial class Today
                        {
                            /// <summary>
                            /// Qualified as Males.Culled.Root for the same shadowing reason as
                            /// Total.Culled.Today, since this class also declares a leaf named
                            /// Culled.
                            /// </summary>
                            static IDataElementAddress Root { get; } = new DataElementAddress(Males.Culled.Root, 347, 0);
                            internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 126, 0);
                        }
                        internal static partial class Week
                        {
                            /// <summary>
                            /// The week node uses 697, matching the week element under Total.Dead,
                            /// Total.Culled and Males.Dead, so the leaf resolves as 273, 362, 387,
                            /// 697, 126.
                            /// </summary>
                            static IDataElementAddress Root { get; } = new DataElementAddress(Males.Culled.Root, 697, 0);
                            internal static IDataElementAddress Culled { get; } = new DataElementAddress(Root, 126, 0);
                        }
                    }
                }
            }
        }
    }
}
