using System;

using LanriLin.Communication.Facp;

// cSpell:ignore Mgmt

namespace Valroza.CT3.UI.Application.Model
{
    /// <summary>
    /// Addresses of the data
    /// </summary>
    internal static partial class Addresses
    {
        /// <summary>
        /// Addresses of the house
        /// </summary>
        internal static partial class House
        {
            #region Mortality Mgmt
            internal static partial class MortalityManagement
            {
                #region Mortality Mgmt - Males
                internal static partial class Males
                {
                    #region Mortality Mgmt - Males - Culled
                    internal static partial class Culled
                    {
                        #region Mortality Mgmt - Males - Culled - Cumulative
                        /// <summary>
                        /// Cumulative adds the since-start segment 348 under the male culled root,
                        /// and the amount leaf 126 under that. The female and egg branches use the
                        /// same segment pair for the same meaning. The Root line has to name
                        /// Males.Culled.Root in full. Inside this class, a bare "Culled" resolves
                        /// to the field declared below, not to the enclosing class.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Root address of the collected males culled cumulative amounts
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(MortalityManagement.Males.Culled.Root, 348, 0);

                            /// <summary>
                            /// Address of the culled amount since implementation
                            /// </summary>
                            internal static IDataElementAddress Culled =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region Mortality Mgmt - Females
                /// <summary>
                /// Every address in Females is relative to its own Root, which hangs off
                /// MortalityManagement.Root with segment 363. The nested Dead and Culled classes
                /// reach this private Root, since C# lets nested types read private members of
                /// their containing type. Renaming or moving Root therefore breaks those children
                /// too.
                /// </summary>
                internal static class Females
                {
                    /// <summary>
                    /// Root address of the females mortality amounts
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(MortalityManagement.Root, 363, 0);

                    /// <summary>
                    /// Picked up dead females
                    /// </summary>
                    internal static IDataElementAddress PickedUpDead =
                        new DataElementAddress(Root, 353, 0);

                    /// <summary>
                    /// Picked up culled females
                    /// </summary>
                    internal static IDataElementAddress PickedUpCulled =
                        new DataElementAddress(Root, 354, 0);

                    /// <summary>
                    /// Picked up females in total
                    /// </summary>
                    internal static IDataElementAddress PickedUpTotal =
                        new DataElementAddress(Root, 357, 0);

                    /// <summary>
                    /// Total of today
                    /// </summary>
                    internal static IDataElementAddress TodayTotal =
                        new DataElementAddress(Root, 358, 0);

                    /// <summary>
                    /// Total since implementation
                    /// </summary>
                    internal static IDataElementAddress CumulativeTotal =
                        new DataElementAddress(Root, 359, 0);

                    /// <summary>
                    /// Total of this week
                    /// </summary>
                    internal static IDataElementAddress WeekTotal =
                        new DataElementAddress(Root, 698, 0);

                    /// <summary>
                    /// Percentage of dead females
                    /// </summary>
                    internal static IDataElementAddress PercentageDead =
                        new DataElementAddress(Root, 355, 0);

                    /// <summary>
                    /// Percentage of culled females
                    /// </summary>
                    internal static IDataElementAddress PercentageCulled =
                        new DataElementAddress(Root, 356, 0);

                    /// <summary>
                    /// Percentage of dead and culled females
                    /// </summary>
                    internal static IDataElementAddress PercentageTotal =
                        new DataElementAddress(Root, 360, 0);

                    /// <summary>
                    /// Initially housed females
                    /// </summary>
                    internal static IDataElementAddress InitialHoused =
                        new DataElementAddress(Root, 351, 0);

                    /// <summary>
                    /// Partially taken out females
                    /// </summary>
                    internal static IDataElementAddress PartialTakenOut =
                        new DataElementAddress(Root, 352, 0);

                    /// <summary>
                    /// Spiked males
                    /// </summary>
                    internal static IDataElementAddress MalesSpiked =
                        new DataElementAddress(Root, 759, 0);

                    /// <summary>
                    /// Currently housed females
                    /// </summary>
                    internal static IDataElementAddress CurrentHoused =
                        new DataElementAddress(Root, 346, 0);

                    /// <summary>
                    /// Agreed amount
                    /// </summary>
                    internal static IDataElementAddress Agreed =
                        new DataElementAddress(Root, 370, 0);

                    #region Mortality Mgmt - Females - Dead
                    /// <summary>
                    /// Dead groups the female dead counts by period. Each period uses the same
                    /// segments as the culled and egg branches: 347 for today, 697 for this week
                    /// and 348 since start, each ending in leaf 126. For example,
                    /// Females.Dead.Today.Dead resolves to the chain House.Root →
                    /// MortalityManagement.Root → 363 → 386 → 347 → 126.
                    /// </summary>
                    internal static class Dead
                    {
                        /// <summary>
                        /// Segment 386 selects the dead branch under the female root, and the
                        /// sibling Culled class uses 387 at the same level. Static field
                        /// initializers run in textual order, so this Root must stay above anything
                        /// in this class that reads it. A field placed before it would capture a
                        /// null parent.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(Females.Root, 386, 0);

                        #region Mortality Mgmt - Females - Dead - Today
                        /// <summary>
                        /// Today holds the female dead count for the current day, read through the
                        /// period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// The parent is written as Females.Dead.Root, not as a bare Root or
                            /// Dead. Inside Today, "Dead" binds to the field below, and a bare
                            /// "Root" binds to this very field.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Females.Dead.Root, 347, 0);

                            /// <summary>
                            /// Dead amount of today
                            /// </summary>
                            internal static IDataElementAddress Dead =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Mortality Mgmt - Females - Dead - Week
                        /// <summary>
                        /// Week holds the female dead count for the current week, read through the
                        /// period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// The qualified name is needed for the same reason as in Today.
                            /// Segment 697 marks the week period, and 126 under it is the amount.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Females.Dead.Root, 697, 0);

                            /// <summary>
                            /// Dead amount of this week
                            /// </summary>
                            internal static IDataElementAddress Dead =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Mortality Mgmt - Females - Dead - Cumulative
                        /// <summary>
                        /// Cumulative holds the female dead count since start, read through the
                        /// period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period. The parent is qualified so
                            /// it is not confused with the Dead field of this class.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Females.Dead.Root, 348, 0);

                            /// <summary>
                            /// Dead amount since implementation
                            /// </summary>
                            internal static IDataElementAddress Dead =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion

                    #region Mortality Mgmt - Females - Culled
                    /// <summary>
                    /// Culled mirrors Dead with the same period segments. Only the branch segment
                    /// differs: 387 instead of 386.
                    /// </summary>
                    internal static class Culled
                    {
                        /// <summary>
                        /// Segment 387 selects the culled branch under the female root. The egg
                        /// totals reuse 387 for their own culled branch, and that is only distinct
                        /// because each branch has a different parent.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(Females.Root, 387, 0);

                        #region Mortality Mgmt - Females - Culled - Today
                        /// <summary>
                        /// Today holds the female culled count for the current day, read through
                        /// the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// Females.Culled.Root is spelled out because, inside this class,
                            /// "Culled" names the field below.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Females.Culled.Root, 347, 0);

                            /// <summary>
                            /// Culled amount of today
                            /// </summary>
                            internal static IDataElementAddress Culled =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Mortality Mgmt - Females - Culled - Week
                        /// <summary>
                        /// Week holds the female culled count for the current week, read through
                        /// the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// The parent is fully qualified here for the same reason as in Today.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Females.Culled.Root, 697, 0);

                            /// <summary>
                            /// Culled amount of this week
                            /// </summary>
                            internal static IDataElementAddress Culled =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Mortality Mgmt - Females - Culled - Cumulative
                        /// <summary>
                        /// Cumulative holds the female culled count since start, read through the
                        /// period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// The parent is qualified so that "Culled" does not resolve to this
                            /// class's field of that name.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Females.Culled.Root, 348, 0);

                            /// <summary>
                            /// Culled amount since implementation
                            /// </summary>
                            internal static IDataElementAddress Culled =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            #region Egg Counter
            /// <summary>
            /// EggCounter hangs off House.Root with segment 676. Its Root is public, unlike the
            /// other roots in this file, so code outside this class can build addresses under it.
            /// </summary>
            internal static class EggCounter
            {
                /// <summary>
                /// Root address of the egg forming and egg management egg counter related
                /// addresses.
                /// </summary>
                public static IDataElementAddress Root = new DataElementAddress(House.Root, 676, 0);

                /// <summary>
                /// Language id of the configured description of the egg counter.
                /// </summary>
                internal static IDataElementAddress Description =
                    new DataElementAddress(Root, 142, 0);

                /// <summary>
                /// The numer of pulses the egg counter uses to count one unit.
                /// Value range 0 - 32000
                /// </summary>
                internal static IDataElementAddress UnitsPerPulse =
                    new DataElementAddress(Root, 214, 0);

                #region Egg Counter - Counter Input
                /// <summary>
                /// CounterInput groups the counter's input wiring under segment 137 of the egg
                /// counter root.
                /// </summary>
                internal static class CounterInput
                {
                    /// <summary>
                    /// Root address of the egg counter input addresses.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(EggCounter.Root, 137, 0);

                    #region Egg Counter - Counter Input - IO Definition
                    /// <summary>
                    /// IODefinition holds the board and port that drive the counter. When either
                    /// one reads -1, no counter is available, and -2 means the value is unknown.
                    /// Callers should test for both negatives before treating the values as a board
                    /// or port number.
                    /// </summary>
                    internal static class IODefinition
                    {
                        /// <summary>
                        /// Root address of the counter input's IO definition addresses.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(EggCounter.CounterInput.Root, 129, 0);

                        /// <summary>
                        /// The IO board number of the counter. Invalid (-1) = no counter available.
                        /// Valid range: 1 ..., Invalid (-1), Unknown (-2)
                        /// </summary>
                        internal static IDataElementAddress Board =
                            new DataElementAddress(Root, 222, 0);

                        /// <summary>
                        /// The port number of this board that drives the counter. Invalid (-1) = no counter available.
                        /// Valid range: 1 .. 8, Invalid (-1), Unknown (-2)
                        /// </summary>
                        internal static IDataElementAddress Port =
                            new DataElementAddress(Root, 236, 0);
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            /// <summary>
            /// Addresses of the egg management entries
            /// </summary>
            internal static partial class EggManagement
            {
                /// <summary>
                /// Root address of the egg management struct.
                /// </summary>
                private static IDataElementAddress Root =
                    new DataElementAddress(House.Root, 706, 0);

                /// <summary>
                /// Yes(1) or No(0). Determines whether the egg management functionality is enabled or disabled.
                /// </summary>
                internal static IDataElementAddress Enabled = new DataElementAddress(Root, 146, 0);

                /// <summary>
                /// Amount of Eggs per Number of Animals Collected (1000)
                /// </summary>
                internal static IDataElementAddress CalculatePerNbrAnimals =
                    new DataElementAddress(Root, 383, 0);

                /// <summary>
                /// Weight Mode Enabled - Yes(1), No(0)
                /// </summary>
                internal static IDataElementAddress CalculatePerWeight =
                    new DataElementAddress(Root, 711, 0);

                /// <summary>
                /// Hatching Eggs per Animal (0.001)
                /// </summary>
                internal static IDataElementAddress HatchingPerAnimal =
                    new DataElementAddress(Root, 714, 0);

                /// <summary>
                /// Culled Eggs per Animal (0.001)
                /// </summary>
                internal static IDataElementAddress CulledPerAnimal =
                    new DataElementAddress(Root, 715, 0);

                /// <summary>
                /// Double Yolk Eggs per Animal (0.001)
                /// </summary>
                internal static IDataElementAddress DoubleYolkPerAnimal =
                    new DataElementAddress(Root, 716, 0);

                /// <summary>
                /// Eggs Accumulated per Animal (0.001)
                /// </summary>
                internal static IDataElementAddress AccumulatedPerAnimal =
                    new DataElementAddress(Root, 717, 0);

                /// <summary>
                /// Hatching Eggs per Weight (0.01)
                /// </summary>
                internal static IDataElementAddress HatchingPerWeight =
                    new DataElementAddress(Root, 718, 0);

                /// <summary>
                /// Culled Eggs per Weight (0.01)
                /// </summary>
                internal static IDataElementAddress CulledPerWeight =
                    new DataElementAddress(Root, 719, 0);

                /// <summary>
                /// Double Yolk Eggs per Weight (0.01)
                /// </summary>
                internal static IDataElementAddress DoubleYolkPerWeight =
                    new DataElementAddress(Root, 720, 0);

                /// <summary>
                /// Eggs Accumulated per Weight (0.01)
                /// </summary>
                internal static IDataElementAddress AccumulatedPerWeight =
                    new DataElementAddress(Root, 721, 0);

                #region History
                /// <summary>
                /// Addresses of the egg management history
                /// </summary>
                internal static class History
                {
                    /// <summary>
                    /// Root address of the egg management housed history.
                    /// Number of records kept in the circular buffer (data logger). Default = 30
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(House.EggManagement.Root, 349, 0);

                    /// <summary>
                    /// Total number of entries in the data log
                    /// Range 0 .. 30
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf =
                        new DataElementAddress(Root, 173, 0);

                    /// <summary>
                    /// Points to the next location in the circular buffer (data logger) to store
                    /// the next log entry.
                    /// </summary>
                    internal static IDataElementAddress NextEntry =
                        new DataElementAddress(Root, 179, 0);

                    #region Today's values
                    /// <summary>
                    /// TodaysValues sits under the history root with segment 347, the same segment
                    /// the mortality branches use for today. Its Root is internal rather than
                    /// private, so it can be combined from outside this class.
                    /// </summary>
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Root address of the egg management housed history today.
                        /// </summary>
                        internal static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.History.Root, 347, 0);

                        /// <summary>
                        /// The age in days to which this log entry refers.
                        /// Default = 0
                        /// </summary>
                        internal static IDataElementAddress Age =
                            new DataElementAddress(Root, 458, 0);

                        /// <summary>
                        /// Total Eggs Hatching
                        /// </summary>
                        internal static IDataElementAddress Total =
                            new DataElementAddress(Root, 361, 0);

                        /// <summary>
                        /// Total Eggs Accumulated
                        /// </summary>
                        internal static IDataElementAddress Hatching =
                            new DataElementAddress(Root, 704, 0);
                    }
                    #endregion

                    #region History Entry (current index)
                    /// <summary>
                    /// HistoryEntry uses segment 350 under the history root and has the same leaf
                    /// segments as TodaysValues: 458 for age, 361 and 704. Only the parent segment
                    /// tells the two apart.
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Root address of the egg management housed history current history entry.
                        /// </summary>
                        internal static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.History.Root, 350, 0);

                        /// <summary>
                        /// The age in days to which this log entry refers.
                        /// Default = 0
                        /// </summary>
                        internal static IDataElementAddress Age =
                            new DataElementAddress(Root, 458, 0);

                        /// <summary>
                        /// Total Eggs Hatching
                        /// </summary>
                        internal static IDataElementAddress Total =
                            new DataElementAddress(Root, 361, 0);

                        /// <summary>
                        /// Total Eggs Accumulated
                        /// </summary>
                        internal static IDataElementAddress Hatching =
                            new DataElementAddress(Root, 704, 0);
                    }
                    #endregion
                }
                #endregion

                #region History Week
                /// <summary>
                /// Addresses of the egg management history week
                /// </summary>
                internal static class HistoryWeek
                {
                    /// <summary>
                    /// Root address of the egg management housed history week.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(House.EggManagement.Root, 689, 0);

                    /// <summary>
                    /// Total number of entries in the data log.
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf =
                        new DataElementAddress(Root, 173, 0);

                    /// <summary>
                    /// Points to the next location in the circular buffer (data logger) to store
                    /// the next log entry.
                    /// </summary>
                    internal static IDataElementAddress NextEntry =
                        new DataElementAddress(Root, 179, 0);

                    #region Today's Values
                    /// <summary>
                    /// This is the weekly counterpart of History.TodaysValues. It uses the same 347
                    /// and leaf segments, but under the HistoryWeek root (689) instead of 349.
                    /// </summary>
                    internal static class TodaysValues
                    {
                        /// <summary>
                        /// Root address of the egg management housed history week today.
                        /// </summary>
                        internal static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.HistoryWeek.Root, 347, 0);

                        /// <summary>
                        /// The age in days to which this log entry refers.
                        /// Default = 0
                        /// </summary>
                        internal static IDataElementAddress Age =
                            new DataElementAddress(Root, 458, 0);

                        /// <summary>
                        /// Total Eggs Hatching
                        /// </summary>
                        internal static IDataElementAddress Total =
                            new DataElementAddress(Root, 361, 0);

                        /// <summary>
                        /// Total Eggs Accumulated
                        /// </summary>
                        internal static IDataElementAddress Hatching =
                            new DataElementAddress(Root, 704, 0);
                    }
                    #endregion

                    #region History Entry (current index)
                    /// <summary>
                    /// This mirrors History.HistoryEntry under the HistoryWeek root. Segment 350
                    /// selects the current entry.
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        /// Root address of the egg management housed history week current history entry.
                        /// </summary>
                        internal static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.HistoryWeek.Root, 350, 0);

                        /// <summary>
                        /// The age in days to which this log entry refers.
                        /// Default = 0
                        /// </summary>
                        internal static IDataElementAddress Age =
                            new DataElementAddress(Root, 458, 0);

                        /// <summary>
                        /// Total Eggs Hatching
                        /// </summary>
                        internal static IDataElementAddress Total =
                            new DataElementAddress(Root, 361, 0);

                        /// <summary>
                        /// Total Eggs Accumulated
                        /// </summary>
                        internal static IDataElementAddress Hatching =
                            new DataElementAddress(Root, 704, 0);
                    }
                    #endregion
                }
                #endregion

                #region Total
                /// <summary>
                /// Addresses of the total amount of hatching eggs, culled eggs, double yolk eggs and accumulated eggs
                /// </summary>
                internal static class Total
                {
                    /// <summary>
                    /// Total hangs off the egg management root with segment 361. FloorEggs (713)
                    /// and CollectedEggs (712) repeat the same child segments under their own
                    /// roots. That means a leaf such as 358 means "today total" in all three, and
                    /// only the root tells them apart.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(EggManagement.Root, 361, 0);

                    /// <summary>
                    /// Collected Amount of Hatching Eggs of the total (648)
                    /// </summary>
                    internal static IDataElementAddress CollectedHatching =
                        new DataElementAddress(Root, 707, 0);

                    /// <summary>
                    /// Collected Amount of Double Yolk Eggs of the total (648)
                    /// </summary>
                    internal static IDataElementAddress CollectedDoubleYolk =
                        new DataElementAddress(Root, 708, 0);

                    /// <summary>
                    /// Collected Amount of Fatal Body Condition Eggs of the total (650)
                    /// </summary>
                    internal static IDataElementAddress CollectedCulled =
                        new DataElementAddress(Root, 354, 0);

                    /// <summary>
                    /// Collected Amount of Accumulated Eggs of the total (701)
                    /// </summary>
                    internal static IDataElementAddress CollectedAccumulated =
                        new DataElementAddress(Root, 357, 0);

                    /// <summary>
                    /// Sum of all collected eggs today (462)
                    /// </summary>
                    internal static IDataElementAddress TodayTotal =
                        new DataElementAddress(Root, 358, 0);

                    /// <summary>
                    /// Sum of all collected eggs for this week (696)
                    /// </summary>
                    internal static IDataElementAddress WeekTotal =
                        new DataElementAddress(Root, 698, 0);

                    /// <summary>
                    /// Sum of all collected eggs since implementation (463)
                    /// </summary>
                    internal static IDataElementAddress CumulativeTotal =
                        new DataElementAddress(Root, 359, 0);

                    /// <summary>
                    /// Total amount of eggs stated in an egg expectation table
                    /// </summary>
                    internal static IDataElementAddress Agreed =
                        new DataElementAddress(Root, 370, 0);

                    #region Total - Hatching
                    /// <summary>
                    /// Hatching, Culled and DoubleYolk under Total each split into today (347),
                    /// week (697) and since start (348), each ending in leaf 126. This matches the
                    /// mortality layout, so the same navigation code can serve both.
                    /// </summary>
                    internal static class Hatching
                    {
                        /// <summary>
                        /// Segment 704 selects the hatching branch. The sibling branches use 387
                        /// for culled and 705 for double yolk under the same Total root.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.Total.Root, 704, 0);

                        #region Total - Hatching - Today
                        /// <summary>
                        /// Today holds the hatching egg amount for the current day, read through
                        /// the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// Here a bare "Hatching" still resolves to the enclosing class,
                            /// because this class only declares Root and Amount. That is why the
                            /// parent can be written in short form here, unlike in the mortality
                            /// branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 347, 0);

                            /// <summary>
                            /// Amount of eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Total - Hatching - Week
                        /// <summary>
                        /// Week holds the hatching egg amount aggregated from the start of the
                        /// interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the hatching branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 697, 0);

                            /// <summary>
                            /// Amount of eggs since the interval start
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Total - Hatching - Cumulative
                        /// <summary>
                        /// Cumulative holds the hatching egg amount accumulated since start, read
                        /// through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the hatching branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 348, 0);

                            /// <summary>
                            /// Amount of eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion

                    #region Total - Culled
                    /// <summary>
                    /// The culled egg branch uses segment 387, the same segment as the female
                    /// culled branch. It resolves to a different address only because its parent is
                    /// Total.Root.
                    /// </summary>
                    internal static class Culled
                    {
                        /// <summary>
                        /// This Root must stay above the nested classes' use of it. A nested
                        /// class's initializer reads it once, when that class is first touched.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.Total.Root, 387, 0);

                        #region Total - Culled - Today
                        /// <summary>
                        /// Today holds the culled egg amount for the current day, read through the
                        /// period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// The short name Culled.Root works because this class declares no
                            /// member called Culled.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Culled.Root, 347, 0);

                            /// <summary>
                            /// Amount of eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Total - Culled - Week
                        /// <summary>
                        /// Week holds the culled egg amount aggregated from the start of the
                        /// interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the culled branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Culled.Root, 697, 0);

                            /// <summary>
                            /// Amount of eggs since this interval start
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Total - Culled - Cumulative
                        /// <summary>
                        /// Cumulative holds the culled egg amount accumulated since start, read
                        /// through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the culled branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Culled.Root, 348, 0);

                            /// <summary>
                            /// Amount of eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion

                    #region Total - DoubleYolk
                    /// <summary>
                    /// The double-yolk branch uses segment 705, next to the hatching branch's 704.
                    /// </summary>
                    internal static class DoubleYolk
                    {
                        /// <summary>
                        /// The parent is Total.Root, so the same 705 under FloorEggs or
                        /// CollectedEggs resolves to a different address.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.Total.Root, 705, 0);

                        #region Total - DoubleYolk - Today
                        /// <summary>
                        /// Today holds the double-yolk egg amount for the current day, read through
                        /// the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// The short name DoubleYolk.Root resolves to the enclosing class,
                            /// since this class declares no member of that name.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(DoubleYolk.Root, 347, 0);

                            /// <summary>
                            /// Amount of eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Total - DoubleYolk - Week
                        /// <summary>
                        /// Week holds the double-yolk egg amount aggregated from the start of the
                        /// interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the double-yolk branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(DoubleYolk.Root, 697, 0);

                            /// <summary>
                            /// Amount of eggs since this interval start
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Total - DoubleYolk - Cumulative
                        /// <summary>
                        /// Cumulative holds the double-yolk egg amount accumulated since start,
                        /// read through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the double-yolk
                            /// branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(DoubleYolk.Root, 348, 0);

                            /// <summary>
                            /// Amount of eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region Floor Eggs
                /// <summary>
                /// Addresses of the floor eggs
                /// </summary>
                internal static class FloorEggs
                {
                    /// <summary>
                    /// Root address of the collected floor eggs.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(EggManagement.Root, 713, 0);

                    /// <summary>
                    /// Collected Amount of Hatching Eggs of the floor eggs (648)
                    /// </summary>
                    internal static IDataElementAddress CollectedHatching =
                        new DataElementAddress(Root, 707, 0);

                    /// <summary>
                    /// Collected Amount of Double Yolk Eggs of the floor eggs (648)
                    /// </summary>
                    internal static IDataElementAddress CollectedDoubleYolk =
                        new DataElementAddress(Root, 708, 0);

                    /// <summary>
                    /// Collected Amount of Fatal Body Condition Eggs of the floor eggs (650)
                    /// </summary>
                    internal static IDataElementAddress CollectedCulled =
                        new DataElementAddress(Root, 354, 0);

                    /// <summary>
                    /// Collected Amount of Accumulated Eggs of the floor eggs (701)
                    /// </summary>
                    internal static IDataElementAddress CollectedAccumulated =
                        new DataElementAddress(Root, 357, 0);

                    /// <summary>
                    /// Sum of all collected floor eggs today (462)
                    /// </summary>
                    internal static IDataElementAddress TodayTotal =
                        new DataElementAddress(Root, 358, 0);

                    /// <summary>
                    /// Sum of all collected floor eggs for this week (696)
                    /// </summary>
                    internal static IDataElementAddress WeekTotal =
                        new DataElementAddress(Root, 698, 0);

                    /// <summary>
                    /// Sum of all collected floor eggs since implementation
                    /// </summary>
                    internal static IDataElementAddress CumulativeTotal =
                        new DataElementAddress(Root, 359, 0);


                    /// <summary>
                    /// Total amount of floor eggs stated in an egg expectation table
                    /// </summary>
                    internal static IDataElementAddress Agreed =
                        new DataElementAddress(Root, 370, 0);

                    #region Floor Eggs - Hatching
                    /// <summary>
                    /// The floor egg hatching branch has the same shape as Total.Hatching: segment
                    /// 704, then period and leaf 126. Only the FloorEggs root (713) differs.
                    /// </summary>
                    internal static class Hatching
                    {
                        /// <summary>
                        /// The parent must be FloorEggs.Root. If it pointed at Total's root, this
                        /// branch would read the egg totals instead of the floor eggs.
                        /// </summary>
                        private static IDataElementAddress Root =
                           new DataElementAddress(EggManagement.FloorEggs.Root, 704, 0);

                        #region Floor Eggs - Hatching - Today
                        /// <summary>
                        /// Today holds the floor egg hatching amount for the current day, read
                        /// through the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// The bare "Hatching" here resolves to FloorEggs.Hatching, the nearest
                            /// enclosing class with that name, not to Total.Hatching.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 347, 0);

                            /// <summary>
                            /// Amount of floor eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Floor Eggs - Hatching - Week
                        /// <summary>
                        /// Week holds the floor egg hatching amount aggregated from the start of
                        /// the interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the floor egg hatching
                            /// branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 697, 0);

                            /// <summary>
                            /// Amount of floor eggs since the last interval
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Floor Eggs - Hatching - Cumulative
                        /// <summary>
                        /// Cumulative holds the floor egg hatching amount accumulated since start,
                        /// read through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the floor egg
                            /// hatching branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 348, 0);

                            /// <summary>
                            /// Amount of floor eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion

                    #region Floor Eggs - Culled
                    /// <summary>
                    /// The floor egg culled branch uses segment 387 under the FloorEggs root.
                    /// </summary>
                    internal static class Culled
                    {
                        /// <summary>
                        /// The parent is FloorEggs.Root, which keeps this branch apart from
                        /// Total.Culled.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.FloorEggs.Root, 387, 0);

                        #region Floor Eggs - Culled - Today
                        /// <summary>
                        /// Today holds the floor egg culled amount for the current day, read
                        /// through the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// "Culled" here binds to FloorEggs.Culled, the nearest enclosing class
                            /// with that name.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Culled.Root, 347, 0);

                            /// <summary>
                            /// Amount of floor eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Floor Eggs - Culled - Week
                        /// <summary>
                        /// Week holds the floor egg culled amount aggregated from the start of the
                        /// interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the floor egg culled branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Culled.Root, 697, 0);

                            /// <summary>
                            /// Amount of floor eggs since the last interval
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Floor Eggs - Culled - Cumulative
                        /// <summary>
                        /// Cumulative holds the floor egg culled amount accumulated since start,
                        /// read through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the floor egg culled
                            /// branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Culled.Root, 348, 0);

                            /// <summary>
                            /// Amount of floor eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion

                    #region Floor Eggs - DoubleYolk
                    /// <summary>
                    /// The floor egg double-yolk branch uses segment 705 under the FloorEggs root.
                    /// </summary>
                    internal static class DoubleYolk
                    {
                        /// <summary>
                        /// The parent is FloorEggs.Root, which keeps this branch apart from
                        /// Total.DoubleYolk.
                        /// </summary>
                        private static IDataElementAddress Root =
                            new DataElementAddress(EggManagement.FloorEggs.Root, 705, 0);

                        #region Floor Eggs - DoubleYolk - Today
                        /// <summary>
                        /// Today holds the floor egg double-yolk amount for the current day, read
                        /// through the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// "DoubleYolk" here binds to FloorEggs.DoubleYolk, the nearest
                            /// enclosing class with that name.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(DoubleYolk.Root, 347, 0);

                            /// <summary>
                            /// Amount of floor eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Floor Eggs - DoubleYolk - Week
                        /// <summary>
                        /// Week holds the floor egg double-yolk amount aggregated from the start of
                        /// the interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the floor egg double-yolk
                            /// branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(DoubleYolk.Root, 697, 0);

                            /// <summary>
                            /// Amount of floor eggs since the last interval
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Floor Eggs - DoubleYolk - Cumulative
                        /// <summary>
                        /// Cumulative holds the floor egg double-yolk amount accumulated since
                        /// start, read through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the floor egg
                            /// double-yolk branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(DoubleYolk.Root, 348, 0);

                            /// <summary>
                            /// Amount of floor eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion

                #region Collected Eggs
                /// <summary>
                /// Addresses of the collected eggs
                /// </summary>
                internal static partial class CollectedEggs
                {
                    /// <summary>
                    /// Root address of the collected eggs.
                    /// </summary>
                    private static IDataElementAddress Root =
                        new DataElementAddress(EggManagement.Root, 712, 0);

                    /// <summary>
                    /// Collected Amount of Hatching Eggs of the collected eggs (648)
                    /// </summary>
                    internal static IDataElementAddress CollectedHatching =
                        new DataElementAddress(Root, 707, 0);

                    /// <summary>
                    /// Collected Amount of Double Yolk Eggs of the collected eggs (648)
                    /// </summary>
                    internal static IDataElementAddress CollectedDoubleYolk =
                        new DataElementAddress(Root, 708, 0);

                    /// <summary>
                    /// Collected Amount of Fatal Body Condition Eggs of the collected eggs (650)
                    /// </summary>
                    internal static IDataElementAddress CollectedCulled =
                        new DataElementAddress(Root, 354, 0);

                    /// <summary>
                    /// Collected Amount of Accumulated Eggs of the collected eggs (701)
                    /// </summary>
                    internal static IDataElementAddress CollectedAccumulated =
                        new DataElementAddress(Root, 357, 0);

                    /// <summary>
                    /// Sum of all collected eggs today (462)
                    /// </summary>
                    internal static IDataElementAddress TodayTotal =
                        new DataElementAddress(Root, 358, 0);

                    /// <summary>
                    /// Sum of all collected eggs for this week (696)
                    /// </summary>
                    internal static IDataElementAddress WeekTotal =
                        new DataElementAddress(Root, 698, 0);

                    /// <summary>
                    /// Sum of all collected eggs since implementation
                    /// </summary>
                    internal static IDataElementAddress CumulativeTotal =
                        new DataElementAddress(Root, 359, 0);


                    /// <summary>
                    /// Total amount of collected eggs stated in an egg expectation table
                    /// </summary>
                    internal static IDataElementAddress Agreed =
                        new DataElementAddress(Root, 370, 0);

                    #region Collected Eggs - Hatching
                    /// <summary>
                    /// The collected egg hatching branch has the same layout as the floor and total
                    /// branches, under the CollectedEggs root (712).
                    /// </summary>
                    internal static class Hatching
                    {
                        /// <summary>
                        /// The parent must be CollectedEggs.Root. A wrong parent would silently
                        /// alias the floor egg or total counts.
                        /// </summary>
                        private static IDataElementAddress Root =
                          new DataElementAddress(EggManagement.CollectedEggs.Root, 704, 0);

                        #region Collected Eggs - Hatching - Today
                        /// <summary>
                        /// Today holds the collected egg hatching amount for the current day, read
                        /// through the period segment 347.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            /// "Hatching" here binds to CollectedEggs.Hatching, the nearest
                            /// enclosing class with that name.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 347, 0);

                            /// <summary>
                            /// Amount of collected eggs today
                            /// </summary>
                            /// <remarks>Value</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Collected Eggs - Hatching - Week
                        /// <summary>
                        /// Week holds the collected egg hatching amount aggregated from the start
                        /// of the interval, read through the period segment 697.
                        /// </summary>
                        internal static class Week
                        {
                            /// <summary>
                            /// Segment 697 marks the week period under the collected egg hatching
                            /// branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 697, 0);

                            /// <summary>
                            /// Amount of collected eggs since the last interval
                            /// </summary>
                            /// <remarks>Aggregation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion

                        #region Collected Eggs - Hatching - Cumulative
                        /// <summary>
                        /// Cumulative holds the collected egg hatching amount accumulated since
                        /// start, read through the period segment 348.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            /// Segment 348 marks the since-start period under the collected egg
                            /// hatching branch.
                            /// </summary>
                            private static IDataElementAddress Root =
                                new DataElementAddress(Hatching.Root, 348, 0);

                            /// <summary>
                            /// Amount of collected eggs since the implementation
                            /// </summary>
                            /// <remarks>Accumulation</remarks>
                            internal static IDataElementAddress Amount =
                                new DataElementAddress(Root, 126, 0);
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
            }
        }
    }
}
