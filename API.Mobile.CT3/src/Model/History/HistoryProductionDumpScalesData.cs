/*
 * Keeps a dump-scale production history view subscribed to either its day data or its week data,
 * and builds the tab carousel shown with it. SubscribeToDayDataElements and
 * SubscribeToWeekDataElements first drop the other mode's subscription. They then dispose the old
 * history items, rebuild every address for the chosen scale and mode, and call Subscribe.
 * Subscribe and Unsubscribe guard a single subscription with actuallySubscribed. Callback turns
 * incoming elements into counter changes, the dump-scale count, or updates to the history item
 * named by the address. The carousel keeps the week tab only for breeders and the graph tab only
 * for CT3.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionDumpScalesData : HistoryProductionDataBase
    {
        /// <summary>
        /// Record which mode's addresses were last set up; the SubscribeTo methods clear one before
        /// setting the other, and UnsubscribeAndLeave clears both so the next SubscribeTo call
        /// rebuilds everything.
        /// </summary>
        private bool weekDataIsSubscribed, dayDataIsSubscribed;

        /// <summary>
        /// True from the start of a Subscribe call until Unsubscribe or a failed Subscribe; it
        /// stops the communication manager from being subscribed twice, or unsubscribed when
        /// nothing is subscribed.
        /// </summary>
        private bool actuallySubscribed;

        /// <summary>
        /// Start and end of the total consumption range that SubscribeRanges adds; they hold the
        /// addresses of whichever SubscribeTo method ran last.
        /// </summary>
        private IDataElementAddress _totalTodayDataElement;
        private IDataElementAddress _totalTodayEndAddress;
        /// <summary>
        /// Addresses subscribed with Callback; Unsubscribe must run with the old list before a
        /// SubscribeTo method replaces it, or the old subscription would never be released.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        public HistoryProductionDumpScalesData()
            : base(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.History.NextEntry)
        {
            InitCarouselItems();

            // Part 1 of the counter, entry and todays-values addresses carries the dump-scale
            // index that the SubscribeTo methods write from HistoryIndex.
            HistoryAdressPartNumber = 1;

            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;
            actuallySubscribed = false;

            ResourceText = AppResources.History_Production_DayText;
        }

        public string TotalResourceText => AppResources.History_Production_DumpScales_TotalText;

        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }

        public int NumberOfDumpScales { get; private set; }

        public async Task SubscribeToDayDataElements()
        {
            if (dayDataIsSubscribed) return;

            // Unsubscribe runs before the addresses are rebuilt so that it releases the week list
            // that was actually subscribed.
            if (weekDataIsSubscribed)
            {
                await Unsubscribe();
                weekDataIsSubscribed = false;
            }

            ResourceText = AppResources.History_Production_DayText;

            // Items of the previous mode are disposed and the list starts empty for the new mode.
            foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
            {
                dataItem.Dispose();
            }

            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            HistoryCounterAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.History.NumberOf);

            HistoryEntryBaseAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.History.HistoryEntry.Root);

            TodaysValueAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.History.TodaysValues.Root);

            // Selects the scale by writing the zero-based HistoryIndex into part 1 of each
            // address, so HistoryIndex 2 reads the third dump scale's history.
            HistoryCounterAddress[(int) HistoryAdressPartNumber].Index = (ushort) HistoryIndex;
            HistoryEntryBaseAddress[(int) HistoryAdressPartNumber].Index = (ushort) HistoryIndex;
            TodaysValueAddress[(int) HistoryAdressPartNumber].Index = (ushort) HistoryIndex;

            TodaysValuesDataItem = new HistoryProductionDumpScalesDataItem(TodaysValueAddress, 4, true);

            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.History.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);

            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.History.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            _totalTodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 5);

            // CounterAddress comes from the base class; the dump-scale count is also subscribed so
            // that Callback can notice a HistoryIndex that no longer exists.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf,
            };
            dayDataIsSubscribed = true;

            // On CT2 the entry count is set to a fixed 14 before subscribing; Subscribe later
            // trims the list back to this size.
            if (IsCT2) OnCounterChanged(14);

            await Subscribe();
        }

        /// <summary>
        /// Mirrors SubscribeToDayDataElements for the HistoryWeek addresses; on CT2 the fixed entry
        /// count is 60 instead of 14.
        /// </summary>
        public async Task SubscribeToWeekDataElements()
        {
            if (weekDataIsSubscribed) return;

            if (dayDataIsSubscribed)
            {
                await Unsubscribe();
                dayDataIsSubscribed = false;
            }

            ResourceText = AppResources.History_Production_WeekText;

            foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
            {
                dataItem.Dispose();
            }

            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.HistoryWeek.NumberOf);
            
            HistoryEntryBaseAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.HistoryWeek.HistoryEntry.Root);

            TodaysValueAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.HistoryWeek.TodaysValues.Root);

            HistoryCounterAddress[(int) HistoryAdressPartNumber].Index = (ushort) HistoryIndex;
            HistoryEntryBaseAddress[(int) HistoryAdressPartNumber].Index = (ushort) HistoryIndex;
            TodaysValueAddress[(int) HistoryAdressPartNumber].Index = (ushort) HistoryIndex;

            TodaysValuesDataItem = new HistoryProductionDumpScalesDataItem(TodaysValueAddress, 4, true);

            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.HistoryWeek.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);
            
            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.DumpScales.HistoryWeek.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            _totalTodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 5);

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf,
            };
            weekDataIsSubscribed = true;

            if (IsCT2) OnCounterChanged(60);

            await Subscribe();
        }

        /// <summary>
        /// Called for each history entry item; every entry uses base address length 4 and is not a
        /// todays-values item.
        /// </summary>
        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            return new HistoryProductionDumpScalesDataItem(baseAddress, 4);
        }

        /// <summary>
        /// Exceptions are swallowed; a failed subscribe clears actuallySubscribed so a later call
        /// can try again.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                // The flag is set before the first await, so a second call made while the first is
                // still subscribing returns at once.
                if (actuallySubscribed) return;
                actuallySubscribed = true;

                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                // On CT2, a list that grew past the fixed size (14 for day, 60 for week) is
                // disposed, cleared and rebuilt at that size; for example, 20 day items become 14
                // fresh ones.
                if (IsCT2)
                {
                    if (dayDataIsSubscribed && HistoryDataItems.Count > 14)
                    {
                        foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
                        {
                            dataItem.Dispose();
                        }

                        HistoryDataItems.Clear();
                        OnCounterChanged(14);
                    }
                    else if (weekDataIsSubscribed && HistoryDataItems.Count > 60)
                    {
                        foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
                        {
                            dataItem.Dispose();
                        }

                        HistoryDataItems.Clear();
                        OnCounterChanged(60);
                    }

                    // On CT2 the todays-values item is kept out of the sorted entries.
                    if (SortedDataItems.Contains(TodaysValuesDataItem)) SortedDataItems.Remove(TodaysValuesDataItem);
                }

                // Ranges are subscribed only after the element subscription and any CT2 trimming.
                await SubscribeRanges();
            }
            catch (Exception) { actuallySubscribed = false; }
        }

        public override async Task SubscribeRanges()
        {
            // Ranges are re-initialised first, then the total consumption range for the current
            // mode is added before the base subscribes them.
            ReInitRanges();
            AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));

            await base.SubscribeRanges();
        }

        public override async Task UnsubscribeRanges() => await base.UnsubscribeRanges();

        public override async Task Unsubscribe()
        {
            try
            {
                // Returns early when nothing is subscribed; the flag is cleared before awaiting,
                // so it stays false even if a later step throws, and a later Subscribe can run
                // again.
                if (!actuallySubscribed) return;
                actuallySubscribed = false;

                // Ranges are released before the element subscriptions, the reverse of the order
                // in Subscribe.
                await UnsubscribeRanges();

                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception) { }
        }

        public async Task UnsubscribeAndLeave()
        {
            await Unsubscribe();

            // Clearing both mode flags makes the next SubscribeToDayDataElements or
            // SubscribeToWeekDataElements rebuild from scratch instead of returning early.
            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Elements with no value, or that fail house addressing, are not handled here, but
            // every element still reaches base.Callback at the end.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress))
                {
                    // The first four bytes of the value are read as a 32-bit entry count.
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryDumpscale.NumberOf))
                {
                    NumberOfDumpScales = BitConverter.ToInt32(dataElement.Value, 0);

                    // A count of zero marks the current history invalid. Otherwise an out-of-range
                    // zero-based HistoryIndex falls back to the first scale: HistoryIndex 3 with 3
                    // scales gives 4 > 3 and resets to 0.
                    if (NumberOfDumpScales == 0)
                    {
                        CurrentHistoryProductionIsInvalid();
                    }
                    else if (HistoryIndex + 1u > NumberOfDumpScales)
                    {
                        HistoryIndex = 0u;
                    }
                }
                else if (dataElement.Address.Count >= 7 && HistoryDataItems.Count > 0)
                {
                    // Addresses with at least 7 parts belong to history entries; the index in
                    // address part 5 is used as the position in HistoryDataItems.
                    HistoryDataItems[dataElement.Address[5].Index].TryUpdate(dataElement, first, last);
                }
            }

            base.Callback(dataElement, first, last);
        }

        /// <summary>
        /// Builds the three tabs, each marking its own position with activeicon.png; all three are
        /// added, then UpdateCarouselItems removes the ones the device type does not show.
        /// </summary>
        private void InitCarouselItems()
        {
            DayCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Day)
            {
                TabImage1 = "activeicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "inactiveicon.png",
                TitleResourceText = AppResources.History_Production_DayText
            };

            WeekCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Week)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "activeicon.png",
                TabImage3 = "inactiveicon.png",
                TitleResourceText = AppResources.History_Production_WeekText
            };

            GraphCarouselItem = new HistoryProductionCarouselItem(2)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "activeicon.png",
                TitleResourceText = AppResources.Graph
            };

            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);
            CarouselItems.Add(WeekCarouselItem);
            CarouselItems.Add(GraphCarouselItem);

            UpdateCarouselItems();
        }

        /// <summary>
        /// Edits CarouselItems in place: the week tab is kept only for breeders and inserted at
        /// position 1 after Day, and the graph tab is kept only for CT3 and appended last. Every
        /// remaining item gets the same Icon2Visible and Icon3Visible values; a non-breeder CT3
        /// ends with Day and Graph, icon2 hidden and icon3 shown.
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool icon2Visible, icon3Visible;

            if (IsBreeder)
            {
                icon2Visible = true;

                if (CarouselItems.Contains(WeekCarouselItem) == false)
                {
                    CarouselItems.Insert(1, WeekCarouselItem);
                }
            }
            else
            {
                icon2Visible = false;

                if (CarouselItems.Contains(WeekCarouselItem) == true)
                {
                    CarouselItems.Remove(WeekCarouselItem);
                }
            }

            if (IsCT3)
            {
                icon3Visible = true;

                if (CarouselItems.Contains(GraphCarouselItem) == false)
                {
                    CarouselItems.Add(GraphCarouselItem);
                }
            }
            else
            {
                icon3Visible = false;

                if (CarouselItems.Contains(GraphCarouselItem) == true)
                {
                    CarouselItems.Remove(GraphCarouselItem);
                }
            }

            foreach (HistoryProductionCarouselItem carouselItem in CarouselItems)
            {
                carouselItem.Icon2Visible = icon2Visible;
                carouselItem.Icon3Visible = icon3Visible;
            }
        }

        /// <summary>
        /// Produces the same tabs, order and icon flags as UpdateCarouselItems, but builds a new
        /// collection and assigns it instead of editing the existing one.
        /// </summary>
        public void ReplaceCarouselItems()
        {
            bool icon2Visible, icon3Visible;

            var carouselItems = new System.Collections.ObjectModel.ObservableCollection<HistoryProductionCarouselItem>
            {
                DayCarouselItem
            };

            if (IsBreeder)
            {
                icon2Visible = true;
                carouselItems.Add(WeekCarouselItem);
            }
            else
            {
                icon2Visible = false;
            }

            if (IsCT3)
            {
                icon3Visible = true;
                carouselItems.Add(GraphCarouselItem);
            }
            else
            {
                icon3Visible = false;
            }

            foreach (HistoryProductionCarouselItem carouselItem in carouselItems)
            {
                carouselItem.Icon2Visible = icon2Visible;
                carouselItem.Icon3Visible = icon3Visible;
            }

            CarouselItems = carouselItems;
        }
    }
}
