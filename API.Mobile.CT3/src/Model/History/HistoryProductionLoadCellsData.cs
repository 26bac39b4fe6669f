/*
 * Provides the production history for load cells in two modes, day and week, and switches between
 * them. Each switch first drops the other mode's subscriptions while the old addresses are still
 * held, then disposes the old items. It then rebuilds every history address from the day or week
 * roots, indexed by HistoryIndex, and subscribes again. Subscribe registers Callback for the
 * history counter and the factory load-cell count, plus ranges that include the total-today range.
 * Callback routes each incoming element to the counter handler, the load-cell count check or the
 * matching entry item.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionLoadCellsData : HistoryProductionDataBase
    {
        IDataElementAddress _totalTodayDataElement;

        IDataElementAddress _totalTodayEndAddress;

        private List<IDataElementAddress> _subscriptionAddresses;

        private bool weekDataIsSubscribed;

        private bool dayDataIsSubscribed;

        private bool actuallySubscribed;

        public HistoryProductionLoadCellsData() : base(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.NextEntry)
        {
            InitCarouselItems();

            // Part 1 of every history address receives HistoryIndex in the SubscribeTo methods,
            // and Callback keeps HistoryIndex below NumberOfLoadCells.
            HistoryAdressPartNumber = 1;

            // Neither mode is active until SubscribeToDayDataElements or
            // SubscribeToWeekDataElements runs.
            dayDataIsSubscribed = false;

            weekDataIsSubscribed = false;

            actuallySubscribed = false;

            ResourceText = Resx.AppResources.History_Production_DayText;
        }
        public string TotalResourceText => Resx.AppResources.History_Production_LoadCells_TotalText;

        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }

        /// <summary>
        /// The total number of load cells
        /// </summary>
        public int NumberOfLoadCells { get; private set; }

        /// <summary>
        /// Returns at once if day mode is already active. Otherwise it rebuilds all addresses for
        /// day history and subscribes.
        /// </summary>
        public async Task SubscribeToDayDataElements()
        {
            if (dayDataIsSubscribed)
                return;

            if (weekDataIsSubscribed)
            {
                // This must run before the fields below are overwritten, because Unsubscribe and
                // UnsubscribeRanges work from the current week addresses.
                await Unsubscribe();
                weekDataIsSubscribed = false;
            }

            ResourceText = Resx.AppResources.History_Production_DayText;


            // The old items are disposed and replaced by an empty list, so Callback routes no
            // entry elements until items are added again.
            foreach (var item in HistoryDataItems)
            {
                item.Dispose();
            }

            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            // New address objects are created here because the index written below changes them.
            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.TodaysValues.Root);

            // For example, with HistoryIndex 2, part 1 of all three addresses gets index 2.
            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;


            // The today's-values item gets todaysValues set, so it builds its own subscription
            // list.
            TodaysValuesDataItem = new HistoryProductionLoadCellsDataItem(TodaysValueAddress, 4, true);

            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);
            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.History.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            // The total-today range is kept separately because SubscribeRanges and
            // UnsubscribeRanges add it after ReInitRanges.
            _totalTodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 5);

            // Both addresses are handled by name in Callback, before the routing to entry items.
            _subscriptionAddresses = new List<IDataElementAddress>()
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryLoadCell.NumberOf
            };

            // The mode flag is set before Subscribe is awaited. If Subscribe catches an error,
            // this flag stays set, so calling this method again returns early.
            dayDataIsSubscribed = true;
            await Subscribe();
        }

        /// <summary>
        /// Mirrors SubscribeToDayDataElements using the HistoryWeek roots and the week text; its
        /// early return and switch-over work the same way.
        /// </summary>
        public async Task SubscribeToWeekDataElements()
        {
            if (weekDataIsSubscribed)
                return;

            if (dayDataIsSubscribed)
            {
                await Unsubscribe();
                dayDataIsSubscribed = false;
            }

            ResourceText = Resx.AppResources.History_Production_WeekText;

            foreach (var item in HistoryDataItems)
            {
                item.Dispose();
            }

            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.HistoryWeek.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.HistoryWeek.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.HistoryWeek.TodaysValues.Root);

            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            TodaysValuesDataItem = new HistoryProductionLoadCellsDataItem(TodaysValueAddress, 4, true);

            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.HistoryWeek.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);
            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.Domain.LoadCell.HistoryWeek.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            _totalTodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 5);

            _subscriptionAddresses = new List<IDataElementAddress>()
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryLoadCell.NumberOf
            };

            weekDataIsSubscribed = true;
            await Subscribe();
        }

        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            // Entry items use the same base length of 4 as the today's-values item, but without
            // todaysValues.
            return new HistoryProductionLoadCellsDataItem(baseAddress, 4);
        }

        public async override Task Subscribe()
        {
            if (!actuallySubscribed)
            {
                // The flag is set before the awaits and cleared again if the subscription throws,
                // so a later Subscribe tries again.
                actuallySubscribed = true;
                try
                {
                    // Single addresses are registered first and ranges second. An exception from
                    // either step is caught below.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                    await SubscribeRanges();
                }
                catch (Exception)
                {
                    // do nothing if a base address index is pointing to a non-existent entry
                    actuallySubscribed = false;
                }
            }
        }

        public async override Task SubscribeRanges()
        {
            // The ranges are rebuilt with the total-today range added on each call, so subscribing
            // and unsubscribing cover the same set.
            ReInitRanges();
            AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
            await base.SubscribeRanges();
        }
        public async override Task UnsubscribeRanges()
        {
            ReInitRanges();
            AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
            await base.UnsubscribeRanges();
        }

        public async override Task Unsubscribe()
        {
            // The flag is cleared before the awaits and stays cleared even if unsubscribing
            // throws, so a later Subscribe tries again.
            if (actuallySubscribed)
            {
                actuallySubscribed = false;
                try
                {
                    // The ranges are dropped first, then the single addresses, which is the
                    // reverse of the order in Subscribe.
                    await UnsubscribeRanges();
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
                catch (Exception)
                {
                    // do nothing if a base address index is pointing to a non-existent entry
                }
            }
        }

        /// <summary>
        /// Clears both mode flags so the next SubscribeTo call does all its work instead of
        /// returning early.
        /// </summary>
        public async Task UnsubscribeAndLeave()
        {
            await Unsubscribe();
            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;

        }

        /// <summary>
        /// A data item callback method that takes data from the receiver,
        /// checks if the element is valid and tries to update the appropriate item.
        /// </summary>
        /// <param name="dataElement"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Entries are handled only when the value is non-empty and CheckHouseAddressing
            // accepts the element.
            if (dataElement.Value != null && dataElement.Value.Length > 0
                    && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress))
                {
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryLoadCell.NumberOf))
                {
                    // A count of 0 marks the current history as invalid. Otherwise an out-of-range
                    // HistoryIndex is reset: with HistoryIndex 3 and 3 load cells, 3 + 1 > 3, so
                    // HistoryIndex becomes 0.
                    NumberOfLoadCells = BitConverter.ToInt32(dataElement.Value, 0);

                    if (NumberOfLoadCells == 0)
                        CurrentHistoryProductionIsInvalid();
                    else if ((HistoryIndex + 1) > NumberOfLoadCells)
                        HistoryIndex = 0;
                }
                else
                {
                    // Check to see of this is a history indexed element
                    // and get the control index from that
                    if (dataElement.Address.Count >= 7 && HistoryDataItems.Count > 0)
                    {
                        // The index of address part 5 selects the list position, so part 5 index 2
                        // updates the third item. That index must be below HistoryDataItems.Count,
                        // or the list indexer throws.
                        HistoryDataItems[dataElement.Address[5].Index].TryUpdate(dataElement, first, last);
                    }
                }
            }

            // The base callback runs for every element, including empty or rejected ones.
            base.Callback(dataElement, first, last);
        }

        /// <summary>
        /// Initialize the data item collection (carousel & picker)
        /// </summary>
        private void InitCarouselItems()
        {

            // Each tab marks its own position among the three icons as active. The graph tab uses
            // the literal id 2.
            DayCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Day)
            {
                TabImage1 = "activeicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "inactiveicon.png",
                TitleResourceText = Resx.AppResources.History_Production_DayText
            };

            WeekCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Week)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "activeicon.png",
                TabImage3 = "inactiveicon.png",
                TitleResourceText = Resx.AppResources.History_Production_WeekText
            };

            GraphCarouselItem = new HistoryProductionCarouselItem(2)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "activeicon.png",
                TitleResourceText = Resx.AppResources.Graph
            };

            // The items are added in the order day, week, graph. UpdateCarouselItems may then
            // remove the week item.
            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);
            CarouselItems.Add(WeekCarouselItem);
            CarouselItems.Add(GraphCarouselItem);

            UpdateCarouselItems();
        }

        /// <summary>
        /// Breeders see the week tab, which is inserted at position 1 between day and graph.
        /// Insert(1) relies on the day item being first. For others the week tab is removed.
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool visible;
            if (IsBreeder)
            {
                visible = true;
                if (!CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Insert(1, WeekCarouselItem);
                }
            }
            else
            {
                visible = false;
                if (CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Remove(WeekCarouselItem);
                }
            }

            // Icon2Visible is set on every remaining item to match whether the week tab is shown.
            foreach (var item in CarouselItems)
            {
                item.Icon2Visible = visible;
            }
        }
    }
}
