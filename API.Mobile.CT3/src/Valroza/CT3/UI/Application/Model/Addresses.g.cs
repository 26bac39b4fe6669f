namespace Valroza.CT3.UI.Application.Model
{
    using LanriLin.Communication.Facp;

    /// <summary>
    ///     Hold the FACP Addresses.
    /// </summary>
    internal static partial class Addresses
    {
        /// <summary>
        ///     'House' group of addresses / 'DCon' group of addresses.
        /// </summary>
        internal static partial class House
        {
            /// <summary>
            ///     'Variable fan' group of addresses.
            /// </summary>
            internal static class VariableFanManagement
            {
                /// <summary>
                ///     'Variable fan' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 790, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Variable fan' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.VariableFanManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

            }

            /// <summary>
            ///     'Exhaust fan' group of addresses.
            /// </summary>
            internal static class ExhaustFanManagement
            {
                /// <summary>
                ///     'Exhaust fan' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 339, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Exhaust fan' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.ExhaustFanManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

            }

            /// <summary>
            ///     'Sprinkler' group of addresses.
            /// </summary>
            internal static class SprinklerManagement
            {
                /// <summary>
                ///     'Sprinkler' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 815, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Sprinkler' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SprinklerManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

            }

            /// <summary>
            ///     'Heatzone' group of addresses.
            /// </summary>
            internal static class HeatzoneManagement
            {
                /// <summary>
                ///     'Heatzone' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 343, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Heatzone' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.HeatzoneManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

                /// <summary>
                ///     Group for history.
                /// </summary>
                internal static class History
                {
                    /// <summary>
                    ///     'Heatzone' / 'History' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.HeatzoneManagement.Root, 349, 0);

                    /// <summary>
                    ///     Number of history entries (of type 'CtDevHistoryEntry).
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);

                    /// <summary>
                    ///     Root for 'Today' values.
                    /// </summary>
                    internal static class TodaysValues
                    {
                        /// <summary>
                        ///     Root for 'Today' values.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.HeatzoneManagement.History.Root, 347, 0);

                        /// <summary>
                        ///     Today's age.
                        /// </summary>
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        /// <summary>
                        ///     Today's cumulative amount.
                        /// </summary>
                        internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                        /// <summary>
                        ///     Today's daily amount.
                        /// </summary>
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                    } // ~Heatzone/History/TodaysValues

                    /// <summary>
                    ///     Root for history entries.
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        ///     Root for history entries.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.HeatzoneManagement.History.Root, 350, 0);

                        /// <summary>
                        ///     History age.
                        /// </summary>
                        internal static IDataElementAddress Age = new DataElementAddress(Root, 458, 0);
                        /// <summary>
                        ///     History cumulative amount.
                        /// </summary>
                        internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                        /// <summary>
                        ///     History daily amount.
                        /// </summary>
                        internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                    } // ~Heatzone/History/HistoryEntry

                }

            }

            /// <summary>
            ///     'Eggbelt' group of addresses.
            /// </summary>
            internal static class EggBeltManagement
            {
                /// <summary>
                ///     'Eggbelt' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 757, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Eggbelt' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggBeltManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

                /// <summary>
                ///     Group for history.
                /// </summary>
                internal static class History
                {
                    /// <summary>
                    ///     'Eggbelt' / 'History' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggBeltManagement.Root, 349, 0);

                    /// <summary>
                    ///     Number of history entries (of type 'CtDevHistoryEntry).
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);

                    /// <summary>
                    ///     Root for history entries.
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        ///     Root for history entries.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.EggBeltManagement.History.Root, 350, 0);

                        /// <summary>
                        ///     'History' day number within the history table (EIGHT entries in the history table). This is
                        ///     the day number within the DEVICE itself.
                        /// </summary>
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        /// <summary>
                        ///     'History' running time into one day. Resolution is seconds.
                        /// </summary>
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 243, 0);

                    } // ~EggBeltManagement/History/HistoryEntry

                }

            }

            /// <summary>
            ///     'Generator' group of addresses.
            /// </summary>
            internal static class GeneratorManagement
            {
                /// <summary>
                ///     'Generator' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 823, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Generator' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.GeneratorManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

            }

            /// <summary>
            ///     'Feedline' group of addresses.
            /// </summary>
            internal static class FeedlineManagement
            {
                /// <summary>
                ///     'Feedline' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 344, 0);

                /// <summary>
                ///     'Today' group of addresses.
                /// </summary>
                internal static class Today
                {
                    /// <summary>
                    ///     'Feedline' / 'Today' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedlineManagement.Root, 347, 0);

                    /// <summary>
                    ///     Amount.
                    /// </summary>
                    internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                }

                /// <summary>
                ///     Group for history.
                /// </summary>
                internal static class History
                {
                    /// <summary>
                    ///     'Feedline' / 'History' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedlineManagement.Root, 349, 0);

                    /// <summary>
                    ///     Number of history entries (of type 'CtDevHistoryEntry).
                    /// </summary>
                    internal static readonly IDataElementAddress NumberOf = new DataElementAddress(Root, 173, 0);

                    /// <summary>
                    ///     Root for history entries.
                    /// </summary>
                    internal static class HistoryEntry
                    {
                        /// <summary>
                        ///     Root for history entries.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedlineManagement.History.Root, 350, 0);

                        /// <summary>
                        ///     'History' day number within the history table (EIGHT entries in the history table). This is
                        ///     the day number within the DEVICE itself.
                        /// </summary>
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        /// <summary>
                        ///     'History' running time into one day. Resolution is seconds.
                        /// </summary>
                        internal static IDataElementAddress RuntimeToday = new DataElementAddress(Root, 243, 0);

                    } // ~FeedlineManagement/History/HistoryEntry

                }

            }

            /// <summary>
            ///     'Feed' group of addresses.
            /// </summary>
            internal static class FeedManagement
            {
                /// <summary>
                ///     'Feed' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 77, 0);

                /// <summary>
                ///     'Calculated feed per animal'. The COMPUTE part is important because there is ANOTHER amount available
                ///     (set instead of calculated value) under the address PER_NBR_ANIM.
                /// </summary>
                internal static IDataElementAddress CumPerNbrAnimals = new DataElementAddress(Root, 372, 0);

                /// <summary>
                ///     ------------------ feed PER animal ------------<br/>
                ///     'Today' amount of feed (100 g) that this bird can eat per day.
                /// </summary>
                internal static IDataElementAddress TodayPerNbrAnimals = new DataElementAddress(Root, 373, 0);

                /// <summary>
                ///     Group for consumption.
                /// </summary>
                internal static class Consumption
                {
                    /// <summary>
                    ///     '? / Consumption' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Root, 264, 0);

                    /// <summary>
                    ///     Minimum interval between measurements in minutes.
                    /// </summary>
                    internal static IDataElementAddress Interval = new DataElementAddress(Root, 382, 0);
                    /// <summary>
                    ///     Hours between (dead line minus this value) and dead line (configurable).
                    /// </summary>
                    internal static IDataElementAddress ConsumedSince = new DataElementAddress(Root, 389, 0);

                    /// <summary>
                    ///     Group for total.
                    /// </summary>
                    internal static class TotalManagement
                    {
                        /// <summary>
                        ///     'Consumption' / 'Total' address.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.Root, 265, 0);

                        /// <summary>
                        ///     Group for cumulative.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            ///     'Cumulative' / 'Cumulative' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.Root, 348, 0);

                            /// <summary>
                            ///     Amount.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                        }

                        /// <summary>
                        ///     Group for today.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            ///     'Today' / 'Today' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.Root, 347, 0);

                            /// <summary>
                            ///     Amount.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                        }

                        /// <summary>
                        ///     Group for history.
                        /// </summary>
                        internal static class History
                        {
                            /// <summary>
                            ///     'Total' / 'History' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.Root, 349, 0);

                            /// <summary>
                            ///     Root for 'Today' value.
                            /// </summary>
                            internal static class TodaysValue
                            {
                                /// <summary>
                                ///     Root for 'Today' value.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.History.Root, 347, 0);

                                /// <summary>
                                ///     Today cumulative amount.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     Today amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                            /// <summary>
                            ///     Root for history entry.
                            /// </summary>
                            internal static class HistoryEntry
                            {
                                /// <summary>
                                ///     Root for history entry.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.History.Root, 350, 0);

                                /// <summary>
                                ///     History cumulative amount.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     History amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                        }

                        /// <summary>
                        ///     Group for history week.
                        /// </summary>
                        internal static class HistoryWeek
                        {
                            /// <summary>
                            ///     'Total' / 'HistoryWeek' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.Root, 689, 0);

                            /// <summary>
                            ///     Root for 'Today' value.
                            /// </summary>
                            internal static class TodaysValue
                            {
                                /// <summary>
                                ///     Root for 'Today' value.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.HistoryWeek.Root, 347, 0);

                                /// <summary>
                                ///     Today cumulative amount. NOT found with WMIC Manager.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     Today amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                            /// <summary>
                            ///     Root for history entry.
                            /// </summary>
                            internal static class HistoryEntry
                            {
                                /// <summary>
                                ///     Root for history entry.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.FeedManagement.Consumption.TotalManagement.HistoryWeek.Root, 350, 0);

                                /// <summary>
                                ///     History cumulative amount. NOT found with WMIC Manager.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     History amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                        }

                    }

                }

            }

            /// <summary>
            ///     'Mech scales' group of addresses.
            /// </summary>
            internal static class MechScalesFeedManagement
            {
                /// <summary>
                ///     'Mech scales' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 749, 0);

                /// <summary>
                ///     'Calculated feed per animal'. The COMPUTE part is important because there is ANOTHER amount available
                ///     (set instead of calculated value) under the address PER_NBR_ANIM.
                /// </summary>
                internal static IDataElementAddress CumPerNbrAnimals = new DataElementAddress(Root, 372, 0);

                /// <summary>
                ///     ------------------ feed PER animal ------------<br/>
                ///     'Today' amount of feed (100 g) that this bird can eat per day.
                /// </summary>
                internal static IDataElementAddress TodayPerNbrAnimals = new DataElementAddress(Root, 373, 0);

                /// <summary>
                ///     Group for consumption.
                /// </summary>
                internal static class Consumption
                {
                    /// <summary>
                    ///     '? / Consumption' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Root, 264, 0);

                    /// <summary>
                    ///     Minimum interval between measurements in minutes.
                    /// </summary>
                    internal static IDataElementAddress Interval = new DataElementAddress(Root, 382, 0);
                    /// <summary>
                    ///     Hours between (dead line minus this value) and dead line (configurable).
                    /// </summary>
                    internal static IDataElementAddress ConsumedSince = new DataElementAddress(Root, 389, 0);

                    /// <summary>
                    ///     Group for total.
                    /// </summary>
                    internal static class TotalManagement
                    {
                        /// <summary>
                        ///     'Consumption' / 'Total' address.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.Root, 265, 0);

                        /// <summary>
                        ///     Group for cumulative.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            ///     'Cumulative' / 'Cumulative' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Root, 348, 0);

                            /// <summary>
                            ///     Amount.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                        }

                        /// <summary>
                        ///     Group for today.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            ///     'Today' / 'Today' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Root, 347, 0);

                            /// <summary>
                            ///     Amount.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                        }

                        /// <summary>
                        ///     Group for history.
                        /// </summary>
                        internal static class History
                        {
                            /// <summary>
                            ///     'Total' / 'History' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Root, 349, 0);

                            /// <summary>
                            ///     Root for 'Today' value.
                            /// </summary>
                            internal static class TodaysValue
                            {
                                /// <summary>
                                ///     Root for 'Today' value.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.History.Root, 347, 0);

                                /// <summary>
                                ///     Today cumulative amount.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     Today amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                            /// <summary>
                            ///     Root for history entry.
                            /// </summary>
                            internal static class HistoryEntry
                            {
                                /// <summary>
                                ///     Root for history entry.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.History.Root, 350, 0);

                                /// <summary>
                                ///     History cumulative amount.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     History amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                        }

                        /// <summary>
                        ///     Group for history week.
                        /// </summary>
                        internal static class HistoryWeek
                        {
                            /// <summary>
                            ///     'Total' / 'HistoryWeek' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Root, 689, 0);

                            /// <summary>
                            ///     Root for 'Today' value.
                            /// </summary>
                            internal static class TodaysValue
                            {
                                /// <summary>
                                ///     Root for 'Today' value.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.HistoryWeek.Root, 347, 0);

                                /// <summary>
                                ///     Today cumulative amount. NOT found with WMIC Manager.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     Today amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                            /// <summary>
                            ///     Root for history entry.
                            /// </summary>
                            internal static class HistoryEntry
                            {
                                /// <summary>
                                ///     Root for history entry.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.HistoryWeek.Root, 350, 0);

                                /// <summary>
                                ///     History cumulative amount. NOT found with WMIC Manager.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     History amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                        }

                    }

                }

            }

            /// <summary>
            ///     'Load cells' group of addresses.
            /// </summary>
            internal static class LoadCellsFeedManagement
            {
                /// <summary>
                ///     'Load cells' address.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 751, 0);

                /// <summary>
                ///     'Calculated feed per animal'. The COMPUTE part is important because there is ANOTHER amount available
                ///     (set instead of calculated value) under the address PER_NBR_ANIM.
                /// </summary>
                internal static IDataElementAddress CumPerNbrAnimals = new DataElementAddress(Root, 372, 0);

                /// <summary>
                ///     ------------------ feed PER animal ------------<br/>
                ///     'Today' amount of feed (100 g) that this bird can eat per day.
                /// </summary>
                internal static IDataElementAddress TodayPerNbrAnimals = new DataElementAddress(Root, 373, 0);

                /// <summary>
                ///     Group for consumption.
                /// </summary>
                internal static class Consumption
                {
                    /// <summary>
                    ///     '? / Consumption' address.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Root, 264, 0);

                    /// <summary>
                    ///     Minimum interval between measurements in minutes.
                    /// </summary>
                    internal static IDataElementAddress Interval = new DataElementAddress(Root, 382, 0);
                    /// <summary>
                    ///     Hours between (dead line minus this value) and dead line (configurable).
                    /// </summary>
                    internal static IDataElementAddress ConsumedSince = new DataElementAddress(Root, 389, 0);

                    /// <summary>
                    ///     Group for total.
                    /// </summary>
                    internal static class TotalManagement
                    {
                        /// <summary>
                        ///     'Consumption' / 'Total' address.
                        /// </summary>
                        private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.Root, 265, 0);

                        /// <summary>
                        ///     Group for cumulative.
                        /// </summary>
                        internal static class Cumulative
                        {
                            /// <summary>
                            ///     'Cumulative' / 'Cumulative' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Root, 348, 0);

                            /// <summary>
                            ///     Amount.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                        }

                        /// <summary>
                        ///     Group for today.
                        /// </summary>
                        internal static class Today
                        {
                            /// <summary>
                            ///     'Today' / 'Today' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Root, 347, 0);

                            /// <summary>
                            ///     Amount.
                            /// </summary>
                            internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);

                        }

                        /// <summary>
                        ///     Group for history.
                        /// </summary>
                        internal static class History
                        {
                            /// <summary>
                            ///     'Total' / 'History' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Root, 349, 0);

                            /// <summary>
                            ///     Root for 'Today' value.
                            /// </summary>
                            internal static class TodaysValue
                            {
                                /// <summary>
                                ///     Root for 'Today' value.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.History.Root, 347, 0);

                                /// <summary>
                                ///     Today cumulative amount.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     Today amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                            /// <summary>
                            ///     Root for history entry.
                            /// </summary>
                            internal static class HistoryEntry
                            {
                                /// <summary>
                                ///     Root for history entry.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.History.Root, 350, 0);

                                /// <summary>
                                ///     History cumulative amount.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     History amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                        }

                        /// <summary>
                        ///     Group for history week.
                        /// </summary>
                        internal static class HistoryWeek
                        {
                            /// <summary>
                            ///     'Total' / 'HistoryWeek' address.
                            /// </summary>
                            private static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Root, 689, 0);

                            /// <summary>
                            ///     Root for 'Today' value.
                            /// </summary>
                            internal static class TodaysValue
                            {
                                /// <summary>
                                ///     Root for 'Today' value.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.HistoryWeek.Root, 347, 0);

                                /// <summary>
                                ///     Today cumulative amount. NOT found with WMIC Manager.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     Today amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                            /// <summary>
                            ///     Root for history entry.
                            /// </summary>
                            internal static class HistoryEntry
                            {
                                /// <summary>
                                ///     Root for history entry.
                                /// </summary>
                                internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.HistoryWeek.Root, 350, 0);

                                /// <summary>
                                ///     History cumulative amount. NOT found with WMIC Manager.
                                /// </summary>
                                internal static IDataElementAddress Cumulative = new DataElementAddress(Root, 348, 0);
                                /// <summary>
                                ///     History amount.
                                /// </summary>
                                internal static IDataElementAddress Today = new DataElementAddress(Root, 347, 0);

                            }

                        }

                    }

                }

            }

            /// <summary>
            ///     Group for Calculate per number of animals.
            /// </summary>
            internal static class CalculatePerNbrAnimals
            {
                /// <summary>
                ///     Root for Calculate per number of animals.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 383, 0);

                /// <summary>
                ///     Value of 'weight'.
                /// </summary>
                internal static IDataElementAddress Value = new DataElementAddress(Root, 215, 0);

            }

            /// <summary>
            ///     Group for the Outside Tempsensor.
            /// </summary>
            internal static class OutsideTempSensor
            {
                /// <summary>
                ///     Root for the Outside Tempsensor.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 92, 0);

                /// <summary>
                ///     Actual temperature value.
                /// </summary>
                internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);
                /// <summary>
                ///     Temperature correction. This value should be MINUS the value received during control run. Please note
                ///     that this setting does NOT take place when the control 'PARA' mode is selected.
                /// </summary>
                internal static IDataElementAddress TempCorrection = new DataElementAddress(Root, 190, 0);

                /// <summary>
                ///     Group for IO Definition.
                /// </summary>
                internal static class IODefinition
                {
                    /// <summary>
                    ///     Root for IO Definition.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.OutsideTempSensor.Root, 129, 0);

                    /// <summary>
                    ///     Board address.
                    /// </summary>
                    internal static IDataElementAddress Board = new DataElementAddress(Root, 222, 0);
                    /// <summary>
                    ///     IO connected to port.
                    /// </summary>
                    internal static IDataElementAddress Port = new DataElementAddress(Root, 236, 0);

                }

            }

            /// <summary>
            ///     Group for the MVTRhInfluence.
            /// </summary>
            internal static class MVTRhInfluence
            {
                /// <summary>
                ///     Root for the MVTRhInfluence.
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 167, 0);

                /// <summary>
                ///     Value.
                /// </summary>
                internal static IDataElementAddress Amount = new DataElementAddress(Root, 126, 0);
                /// <summary>
                ///     Maximum value.
                /// </summary>
                internal static IDataElementAddress Maximum = new DataElementAddress(Root, 164, 0);
                /// <summary>
                ///     Value must be set higher than this value.
                /// </summary>
                internal static IDataElementAddress LimitHigh = new DataElementAddress(Root, 232, 0);
                /// <summary>
                ///     Value must be set lower than this value.
                /// </summary>
                internal static IDataElementAddress LimitLow = new DataElementAddress(Root, 233, 0);
                /// <summary>
                ///     Value must be set within the time interval from this to this+1h.
                /// </summary>
                internal static IDataElementAddress TimeActual = new DataElementAddress(Root, 247, 0);

            }

            /// <summary>
            ///     Group for the Setpoint (Temperature).
            /// </summary>
            internal static class SetpointTemperature
            {
                /// <summary>
                ///     Root for the Setpoint (Temperature).
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 97, 0);

                /// <summary>
                ///     Setpoint temperature.
                /// </summary>
                internal static IDataElementAddress Setpoint = new DataElementAddress(Root, 181, 0);
                /// <summary>
                ///     Actuator activation inhibited from unit setup.
                /// </summary>
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);

                /// <summary>
                ///     Group for the CurveSetTemp.
                /// </summary>
                internal static class CurveSetTemp
                {
                    /// <summary>
                    ///     Root for the CurveSetTemp.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SetpointTemperature.Root, 42, 0);

                    /// <summary>
                    ///     Temperature at Bendpoint 1 (here, the PRIMARY bendpoint).
                    /// </summary>
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);

                    /// <summary>
                    ///     Group for Bendpoint 3.
                    /// </summary>
                    internal static class Bendpoint
                    {
                        /// <summary>
                        ///     Root for Bendpoint 3.
                        /// </summary>
                        internal static IDataElementAddress Root = new DataElementAddress(Addresses.House.SetpointTemperature.CurveSetTemp.Root, 134, 0);

                        /// <summary>
                        ///     Day when this bendpoint activates.
                        /// </summary>
                        internal static IDataElementAddress DayNumber = new DataElementAddress(Root, 224, 0);
                        /// <summary>
                        ///     Temperature value at this bendpoint.
                        /// </summary>
                        internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);

                    } // ~SetpointTemperature/CurveSetTemp/Bendpoint

                }

            }

            /// <summary>
            ///     Group for the Setpoint drinker (Temperature).
            /// </summary>
            internal static partial class SetpointDrinkerTemperature
            {
                /// <summary>
                ///     Root for the Setpoint drinker (Temperature).
                /// </summary>
                private static IDataElementAddress Root = new DataElementAddress(Addresses.House.Root, 583, 0);

                /// <summary>
                ///     Setpoint temperature.
                /// </summary>
                internal static IDataElementAddress Setpoint = new DataElementAddress(Root, 181, 0);
                /// <summary>
                ///     Actuator activation inhibited from unit setup.
                /// </summary>
                internal static IDataElementAddress CurveActive = new DataElementAddress(Root, 140, 0);

                /// <summary>
                ///     Group for the CurveSetTemp.
                /// </summary>
                internal static partial class CurveSetTemp
                {
                    /// <summary>
                    ///     Root for the CurveSetTemp.
                    /// </summary>
                    private static IDataElementAddress Root = new DataElementAddress(Addresses.House.SetpointDrinkerTemperature.Root, 42, 0);

                    /// <summary>
                    ///     Temperature at Bendpoint 1 (here, the PRIMARY bendpoint).
                    /// </summary>
                    internal static IDataElementAddress TempValue = new DataElementAddress(Root, 195, 0);

                }

            }

        }

    }

}
