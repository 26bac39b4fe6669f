/*
 * Switches an auxiliary-input production history between a day set and a week set of device
 * addresses, and keeps one communication subscription for whichever set is chosen.
 * SubscribeToDayDataElements and SubscribeToWeekDataElements unsubscribe the other set if it is
 * active, dispose the old entry items and rebuild every address with HistoryIndex written into one
 * address part. They then call Subscribe. Callback reads the entry counter and the number of
 * auxiliary inputs before passing every element on to the base class. Two mode flags record which
 * set was chosen, and a separate flag records whether the subscription is live, so repeated
 * subscribe or unsubscribe calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionAuxiliaryData : HistoryProductionDataBase
    {
        /// <summary>
        /// Addresses passed to the communication manager with Callback; replaced on each mode
        /// switch, so the old list must be unsubscribed before it is overwritten.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Mode flags: the two are never true together, because each SubscribeTo method clears the
        /// other flag before setting its own.
        /// </summary>
        private bool _weekDataIsSubscribed;
        private bool _dayDataIsSubscribed;
        /// <summary>
        /// Tracks the live subscription independently of the mode, so Subscribe and Unsubscribe can
        /// be called repeatedly without registering twice.
        /// </summary>
        private bool _actuallySubscribed;

        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }

        public int NumberOfAuxiliaryInputs { get; private set; }

        public HistoryProductionAuxiliaryData() 
            : base(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.History.NextEntry)
        {
            InitCarouselItems();
            // Selects which part of each address receives HistoryIndex in the SubscribeTo methods.
            HistoryAdressPartNumber = 1;
            _dayDataIsSubscribed = false;
            _weekDataIsSubscribed = false;
            _actuallySubscribed = false;
            // Starts on the day text, matching the day tab that InitCarouselItems adds first.
            ResourceText = API.Mobile.CT3.Resx.AppResources.History_Production_DayText;
        }

        public async Task SubscribeToDayDataElements()
        {
            // An already chosen mode returns at once without rebuilding anything. After a plain
            // Unsubscribe this flag stays set, so resuming needs Subscribe; only
            // UnsubscribeAndLeave clears it.
            if (_dayDataIsSubscribed)
            {
                return;
            }
            else if (_weekDataIsSubscribed)
            {
                // Must run before _subscriptionAddresses is replaced below, since Unsubscribe
                // removes whatever list is stored there.
                await Unsubscribe();
                _weekDataIsSubscribed = false;
            }

            ResourceText = API.Mobile.CT3.Resx.AppResources.History_Production_DayText;

            // Clean up data items
            foreach (var entry in HistoryDataItems)
            {
                // Old items are disposed before the list is swapped, so none of them outlive the
                // mode they were built for.
                entry.Dispose();
            }

            // Create new data elements with correct day addresses
            HistoryDataItems = new List<HistoryProductionDataItemBase>();
            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.History.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.History.TodaysValues.Root);

            // Writes the selected auxiliary input into the same address part of all three
            // addresses; for example HistoryIndex 2 puts index 2 into part 1 of each.
            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Create new todays values data element
            TodaysValuesDataItem = new HistoryProductionAuxiliaryDataItem(TodaysValueAddress, 4, true);

            // Prepare datetime data elements
            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.History.HistoryEntry.Age);
            // Each start address is paired with a range end derived from it, for range
            // subscriptions.
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);
            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.History.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            // We the data we want to read
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAuxiliaryInput.NumberOf
            };

            // Set before Subscribe runs, because Subscribe's CT2 branch reads this flag to choose
            // the fixed item count.
            _dayDataIsSubscribed = true;

            // Special case for CT2
            if (IsCT2)
            {
                // On CT2 the item count is fixed at 14 here instead of coming from the counter
                // value.
                OnCounterChanged(14);
            }

            await Subscribe();
        }

        public async Task SubscribeToWeekDataElements()
        {
            if (_weekDataIsSubscribed)
            {
                return;
            }
            else if (_dayDataIsSubscribed)
            {
                await Unsubscribe();
                _dayDataIsSubscribed = false;
            }

            ResourceText = API.Mobile.CT3.Resx.AppResources.History_Production_WeekText;

            // Clean up data items
            foreach (var entry in HistoryDataItems)
            {
                entry.Dispose();
            }

            // Create new data elements with correct week addresses
            HistoryDataItems = new List<HistoryProductionDataItemBase>();
            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.HistoryWeek.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.HistoryWeek.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.HistoryWeek.TodaysValues.Root);

            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Create new todays values data element
            TodaysValuesDataItem = new HistoryProductionAuxiliaryDataItem(TodaysValueAddress, 4, true);

            // Prepare datetime data elements
            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.HistoryWeek.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);
            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AuxiliaryInputs.HistoryWeek.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            // We the data we want to read
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAuxiliaryInput.NumberOf
            };

            _weekDataIsSubscribed = true;

            // Special case for CT2
            if (IsCT2)
            {
                // Same fixed-count path as day mode, but with 60 items for the week set.
                OnCounterChanged(60);
            }

            await Subscribe();
        }

        /// <summary>
        /// Items the base class builds for entries use an address length of 4 and are never
        /// today's-values items.
        /// </summary>
        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            return new HistoryProductionAuxiliaryDataItem(baseAddress, 4);
        }

        public override async Task Subscribe()
        {
            if (!_actuallySubscribed)
            {
                _actuallySubscribed = true;

                try
                {
                    // Special case for CT2
                    if (IsCT2)
                    {
                        // On CT2, surplus items are rebuilt at the mode's fixed count: in day mode
                        // 20 existing items exceed 14, so all are disposed and 14 are requested
                        // again.
                        if (_dayDataIsSubscribed && HistoryDataItems.Count > 14)
                        {
                            foreach (var entry in HistoryDataItems)
                            {
                                entry.Dispose();
                            }
                            HistoryDataItems.Clear();
                            OnCounterChanged(14);
                        }
                        else if (_weekDataIsSubscribed && HistoryDataItems.Count > 60)
                        {
                            foreach (var entry in HistoryDataItems)
                            {
                                entry.Dispose();
                            }
                            HistoryDataItems.Clear();
                            OnCounterChanged(60);
                        }

                        // On CT2 the today's-values item is kept out of the sorted list.
                        if (SortedDataItems.Contains(TodaysValuesDataItem))
                        {
                            SortedDataItems.Remove(TodaysValuesDataItem);
                        }
                    }

                    // Exceptions are swallowed; _actuallySubscribed is cleared when the subscribe
                    // call failed, so a later call can try again.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);
                    // Range subscription runs only after the main subscribe returns; if that call
                    // throws, no ranges are subscribed.
                    await SubscribeRanges();
                }
                catch (Exception)
                {
                    _actuallySubscribed = false;
                }
            }
        }

        public async override Task SubscribeRanges()
        {
            // Ranges are re-initialised on every subscription, because a mode switch replaces the
            // address fields they are built from.
            ReInitRanges();
            await base.SubscribeRanges();
        }

        public async override Task UnsubscribeRanges()
        {
            await base.UnsubscribeRanges();
        }

        public async override Task Unsubscribe()
        {
            if (_actuallySubscribed)
            {
                // Cleared before the calls and never restored, so a failed unsubscribe still
                // counts as unsubscribed.
                _actuallySubscribed = false;

                try
                {
                    // Ranges are removed first, the reverse of the order Subscribe uses.
                    await UnsubscribeRanges();
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Also forgets the mode, so the next SubscribeTo call rebuilds the items and subscribes
        /// again.
        /// </summary>
        public async Task UnsubscribeAndLeave()
        {
            await Unsubscribe();
            _dayDataIsSubscribed = false;
            _weekDataIsSubscribed = false;
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and elements failing CheckHouseAddressing are skipped here, but
            // base.Callback still receives every element.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                {
                    // The first four bytes are read as a 32-bit integer in the platform's byte
                    // order.
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAuxiliaryInput.NumberOf, false))
                {
                    NumberOfAuxiliaryInputs = BitConverter.ToInt32(dataElement.Value, 0);

                    // Zero inputs marks the history invalid. Otherwise an index past the end is
                    // reset: HistoryIndex 3 with 2 inputs gives 4 > 2, so the index becomes 0.
                    if (NumberOfAuxiliaryInputs == 0)
                    {
                        CurrentHistoryProductionIsInvalid();
                    }
                    else if(HistoryIndex + 1 > NumberOfAuxiliaryInputs)
                    {
                        HistoryIndex = 0;
                    }
                }
            }
            base.Callback(dataElement, first, last);
        }

        private void InitCarouselItems()
        {
            // The day and week items swap which tab image is active, so each item shows its own
            // tab as the selected one.
            DayCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Day)
            {
                TabImage1 = "activeicon.png",
                TabImage2 = "inactiveicon.png",
                TitleResourceText = API.Mobile.CT3.Resx.AppResources.History_Production_DayText
            };
            WeekCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Week)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "activeicon.png",
                TitleResourceText = API.Mobile.CT3.Resx.AppResources.History_Production_WeekText
            };
            
            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);
            CarouselItems.Add(WeekCarouselItem);

            // May remove the week item again right away when the device is not a breeder.
            UpdateCarouselItems();
        }

        /// <summary>
        /// Breeder devices keep the week tab and show both icons on every item. Other devices lose
        /// the week tab and have the icons hidden. A re-added week item is appended after the day
        /// item.
        /// </summary>
        public void UpdateCarouselItems()
        {
            // Need to refresh carousel too
            bool year = false;
            if (IsBreeder)
            {
                year = true;

                if (!CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Add(WeekCarouselItem);
                }
            }
            else
            {
                year = false;

                if (CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Remove(WeekCarouselItem);
                }
            }

            foreach (var item in CarouselItems)
            {
                item.Icon2Visible = year;
                item.Icon1Visible = year;
            }
        }
    }
}
