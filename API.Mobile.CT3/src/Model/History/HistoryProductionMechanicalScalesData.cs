using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using API.Mobile.CT3.Resx;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Production history for mechanical scales, switching between one day subscription set and one
    /// week subscription set. At most one of the day and week flags is true at a time, and
    /// actuallySubscribed only guards against subscribing or unsubscribing twice.
    /// </summary>
    public class HistoryProductionMechanicalScalesData : HistoryProductionDataBase
    {
        private bool weekDataIsSubscribed;
        private bool dayDataIsSubscribed;
        private bool actuallySubscribed;

        public string TotalResourceText { get => AppResources.History_Production_MechanicalScales_TotalText; }
        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }
        public int NumberOfMechanicalScales { get; private set; }

        private IDataElementAddress _totalTodayDataElement;
        private IDataElementAddress _totalTodayEndAddress;
        private List<IDataElementAddress> _subscriptionAddresses;

        public HistoryProductionMechanicalScalesData() : base(Addresses.Domain.MechanicalScale.History.NextEntry)
        {
            InitCarouselItems();

            // HistoryAdressPartNumber is different for Day and Week
            HistoryAdressPartNumber = 1U;
            // Only one should be subscribed at the same time
            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;
            // not subscribed from the start
            actuallySubscribed = false;
        }

        /// <summary>
        /// Subscribe to the day data elements
        /// </summary>
        public async Task SubscribeToDayDataElements()
        {
            // Calling this again while day data is already active does nothing, so the list is not
            // reset and the subscription is not repeated.
            if (dayDataIsSubscribed) return;

            // The week subscription must be released before the addresses below are replaced,
            // since Unsubscribe uses the current range and address fields.
            if (weekDataIsSubscribed)
            {
                // unsubscribe from the week data elements
                await Unsubscribe();
                weekDataIsSubscribed = false;
            }

            // Title day
            ResourceText = AppResources.History_Production_DayText;

            // Reset the day data list
            foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
            {
                // Old items are disposed before the list is replaced so that their own
                // subscriptions and handlers are released.
                dataItem.Dispose();
            }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            // addresses day
            HistoryCounterAddress = new DataElementAddress(Addresses.Domain.MechanicalScale.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Addresses.Domain.MechanicalScale.History.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Addresses.Domain.MechanicalScale.History.TodaysValues.Root);

            // Add the index to the CounterBaseAddress, which is a DataElementAddress
            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Add the index to the EntryBaseAddress
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Adding index to address 'Todays values root', which is an DataElementAddress
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Initialize the todays values data item, which is a DataElementAddress
            TodaysValuesDataItem = new HistoryProductionMechanicalScalesDataItem(TodaysValueAddress, 4, true);

            // Day number data element
            DayNumberDataElement = new DataElementAddress(Addresses.Domain.MechanicalScale.History.HistoryEntry.Age);
            // The range covers the address with its last three parts varying, so one range
            // subscription picks up every entry.
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);

            // Today data element
            TodayDataElement = new DataElementAddress(Addresses.Domain.MechanicalScale.History.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            // other data elements
            _totalTodayDataElement = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
            // The total consumption range spans five address parts, unlike the three used for age
            // and today.
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 5);
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Addresses.House.FactoryMechanicalScale.NumberOf
            };

            // time currently subcribed to day
            dayDataIsSubscribed = true;

            // On CT2 the counter is fixed at 7 day entries and not taken from the controller.
            if (IsCT2)
            {
                // reset day number
                // keep day number at 7
                OnCounterChanged(7);
            }

            // subscribe to data elements
            await Subscribe();
        }

        /// <summary>
        /// Subscribe to the week data elements
        /// </summary>
        public async Task SubscribeToWeekDataElements()
        {
            // Calling this again while week data is already active does nothing.
            if (weekDataIsSubscribed) return;

            // The day subscription must be released before its addresses are overwritten with the
            // week addresses.
            if (dayDataIsSubscribed)
            {
                // unsubscribe from the day data dlements
                await Unsubscribe();
                dayDataIsSubscribed = false;
            }

            // Title week
            ResourceText = AppResources.History_Production_WeekText;

            // Reset the week data list
            foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
            {
                dataItem.Dispose();
            }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            // addresses week
            HistoryCounterAddress = new DataElementAddress(Addresses.Domain.MechanicalScale.HistoryWeek.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Addresses.Domain.MechanicalScale.HistoryWeek.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Addresses.Domain.MechanicalScale.HistoryWeek.TodaysValues.Root);

            // Add the index to the CounterBaseAddress, which is a DataElementAddress
            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Add the index to the EntryBaseAddress
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Adding index to address 'Todays values root', which is an DataElementAddress
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // Initialize the todays values data item, which is an DataElementAddress
            TodaysValuesDataItem = new HistoryProductionMechanicalScalesDataItem(TodaysValueAddress, 4, true);

            // Day number data element
            DayNumberDataElement = new DataElementAddress(Addresses.Domain.MechanicalScale.HistoryWeek.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);

            // Today data element
            TodayDataElement = new DataElementAddress(Addresses.Domain.MechanicalScale.HistoryWeek.HistoryEntry.Today);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            // other data elements
            _totalTodayDataElement = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 5);
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Addresses.House.FactoryMechanicalScale.NumberOf
            };

            // time currently subcribed to week
            weekDataIsSubscribed = true;

            // On CT2 the week history is fixed at 60 entries.
            if (IsCT2)
            {
                // reset week number
                // keep day number at 60
                OnCounterChanged(60);
            }

            // subscribe to data elements
            await Subscribe();

        }

        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            // Every history entry item uses an address prefix of 4 parts.
            return new HistoryProductionMechanicalScalesDataItem(baseAddress, 4);
        }

        /// <summary>
        /// Subscribe to data elements specific for Mechanical Scales
        /// </summary>
        public override async Task Subscribe()
        {
            // The flag is set before the first await, so a second call made during the await
            // returns at once instead of subscribing twice.
            if (actuallySubscribed) return;
            actuallySubscribed = true;

            // Subscribes to the counter and the factory scale count, and Callback handles both.
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false, null);

            // Check if there is not to much data items present after transisting
            if (IsCT2)
            {
                // checking if day data items are present 
                if (dayDataIsSubscribed && HistoryDataItems.Count > 7)
                {
                    // Dispose and remove the data items
                    foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
                    {
                        // After switching on CT2, items left over from the other mode can exceed
                        // the fixed count, so the list is rebuilt at 7 or 60.
                        dataItem.Dispose();
                    }
                    HistoryDataItems.Clear();
                    // keep day number at 7
                    OnCounterChanged(7);
                }
                // checking if week data items are present 
                else if (weekDataIsSubscribed && HistoryDataItems.Count > 60)
                {
                    // Dispose and remove the data items
                    foreach (HistoryProductionDataItemBase dataItem in HistoryDataItems)
                    {
                        dataItem.Dispose();
                    }
                    HistoryDataItems.Clear();
                    // keep day number at 60
                    OnCounterChanged(60);
                }

                // remove todayValuesDataItem if after the transition it is present in the data items list
                if (SortedDataItems.Contains(TodaysValuesDataItem))
                {
                    // On CT2 the today item must not appear among the sorted history entries.
                    SortedDataItems.Remove(TodaysValuesDataItem);
                }
            }

            // subscribe to the ranges
            try
            {
                // Failures in range subscription are swallowed; the subscribed flag is cleared,
                // so a later Subscribe tries again.
                await SubscribeRanges();
            }
            catch (Exception)
            { actuallySubscribed = false; }
        }

        /// <summary>
        /// Subscribe day/week number and today data elements
        /// </summary>
        public override async Task SubscribeRanges()
        {
            // Ranges are rebuilt from the current fields, so subscribe and unsubscribe always act
            // on the same day or week set.
            ReInitRanges();
            AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
            await base.SubscribeRanges();
        }

        /// <summary>
        /// Unsubscribe day/week number and today data elements
        /// </summary>
        public override async Task UnsubscribeRanges()
        {
            ReInitRanges();
            AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
            await base.UnsubscribeRanges();
        }

        /// <summary>
        /// Unsubscribe from the data elements
        /// </summary>
        public override async Task Unsubscribe()
        {
            // The flag is cleared first, and an exception below still leaves it false.
            if (!actuallySubscribed) return;
            actuallySubscribed = false;

            // unsubscribe from the ranges and the data elements
            try
            {
                await UnsubscribeRanges();

                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false, null);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Unsubscribe from the data elements and reset the subscription state
        /// </summary>
        public async Task UnsubscribeAndLeave()
        {
            // The mode flags are cleared as well, so the next day or week request resubscribes
            // fully.
            await Unsubscribe();

            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // check that the data callback has correct address parts
            if (dataElement.Value != null && dataElement.Value.Length > 0
                && CheckHouseAddressing(dataElement))
            {
                // Checking if it is the history counter
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress))
                {
                    // The counter value is read as a little or big endian Int32, depending on
                    // platform order, from the first four bytes.
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                // Checking if is the number of mechanical scales that is from the factory element 
                else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryMechanicalScale.NumberOf))
                {
                    NumberOfMechanicalScales = BitConverter.ToInt32(dataElement.Value, 0);

                    // A count of zero marks the current history as invalid.
                    if (NumberOfMechanicalScales == 0)
                    {
                        CurrentHistoryProductionIsInvalid();
                    }
                    // make sure HistoryIndex is equel or less then NumberOfMechanicalScales
                    else if ((HistoryIndex + 1) > NumberOfMechanicalScales)
                    {
                        // HistoryIndex is zero based, so with 2 scales only indexes 0 and 1 are
                        // valid, and index 2 falls back to 0.
                        HistoryIndex = 0;
                    }
                }
                // Checks if dataElements contain values for partNumber 2 or heigher
                else if (dataElement.Address.Count >= 7 && HistoryDataItems.Count != 0
                    && (int)dataElement.Address[5].Index < HistoryDataItems.Count)
                {
                    // The index at address part 5 selects the entry. An index at or past the list
                    // length is skipped.
                    HistoryDataItems[(int)dataElement.Address[5].Index].TryUpdate(dataElement, first, last);
                }
            }

            // The base handler runs for every element, including empty values.
            base.Callback(dataElement, first, last);
        }

        /// <summary>
        /// Create carousel items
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

            // The order is day, week, graph. UpdateCarouselItems relies on week being at position
            // 1.
            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);

            CarouselItems.Add(WeekCarouselItem);

            CarouselItems.Add(GraphCarouselItem);

            UpdateCarouselItems();
        }

        /// <summary>
        /// Updates the carousel depending on system mode
        /// Used when transitioning
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool iconsVisible;

            if (IsBreeder)
            {
                iconsVisible = true;

                // Add week item if not allready present
                if (!CarouselItems.Contains(WeekCarouselItem))
                {
                    // Week is put back at position 1 so that it sits between day and graph.
                    CarouselItems.Insert(1, WeekCarouselItem);
                }
            }
            else
            {
                iconsVisible = false;

                // Remove week item from the carousel list if it is added
                if (CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Remove(WeekCarouselItem);
                }
            }

            bool icon3Visible;

            // graph only visible in CT3
            if (IsCT3)
            {
                icon3Visible = true;

                // Add graph item if not allready present
                if (!CarouselItems.Contains(GraphCarouselItem))
                {
                    CarouselItems.Add(GraphCarouselItem);
                }
            }
            else
            {
                icon3Visible = false;

                // Remove graph item from the carousel list if it is added
                if (CarouselItems.Contains(GraphCarouselItem))
                {
                    CarouselItems.Remove(GraphCarouselItem);
                }
            }

            // Week visibility follows breeder mode, and graph visibility follows CT3.
            foreach (HistoryProductionCarouselItem item in CarouselItems)
            {
                item.Icon2Visible = iconsVisible;
                item.Icon3Visible = icon3Visible;
            }
        }

        /// <summary>
        /// Tries to remove the week and graph carousel item and replace them
        /// </summary>
        public void ReplaceCarouselItems()
        {
            bool iconsVisible;
            bool icon3Visible;

            // A new collection is built and assigned instead of editing the old one, so bindings
            // see a single replacement.
            var carouselItems = new System.Collections.ObjectModel.ObservableCollection<HistoryProductionCarouselItem>();
            carouselItems.Add(DayCarouselItem);

            if (IsBreeder)
            {
                iconsVisible = true;

                // Add week item
                carouselItems.Add(WeekCarouselItem);
            }
            else
            {
                iconsVisible = false;
            }

            // graph only visible in CT3
            if (IsCT3)
            {
                icon3Visible = true;

                // Add graph item
                carouselItems.Add(GraphCarouselItem);
            }
            else
            {
                icon3Visible = false;
            }

            foreach (HistoryProductionCarouselItem item in carouselItems)
            {
                item.Icon2Visible = iconsVisible;
                item.Icon3Visible = icon3Visible;
            }

            CarouselItems = carouselItems;
        }
    }
}
