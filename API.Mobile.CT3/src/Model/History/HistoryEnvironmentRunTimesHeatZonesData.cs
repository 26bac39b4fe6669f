using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3.Model.History
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Class that serves as a historyItem for one of the history lists that this page can handle:
    /// Environment sensor related histories.
    /// </summary>
    public class HistoryEnvironmentRunTimesHeatZonesData : BaseModel, INotifyCollectionChanged
    {
        /// <summary>
        /// DataElement Address for Day Number.
        /// </summary>
        private IDataElementAddress _dayNumberDataElement;

        /// <summary>
        /// The end address for the whole day number range.
        /// For subscribing to the info that matches the _dayNumberDataElement address.
        /// </summary>
        private IDataElementAddress _dayNumberEndAddress;

        /// <summary>
        /// DataElement Address for the total value for the current day.
        /// </summary>
        private IDataElementAddress _totalTodayDataElement;

        /// <summary>
        /// The end address for the whole total value of today range.
        /// For subscribing to the info that matches the _totalTodayDataElement address.
        /// </summary>
        private IDataElementAddress _totalTodayEndAddress;

        /// <summary>
        /// DataElement Address for Runtime Today.
        /// </summary>
        private IDataElementAddress _todayRuntimeDataElement;

        /// <summary>
        /// The end address for the whole runtime range.
        /// This is used for subscribing to the info that matches the _todayRuntimeDataElement address.
        /// </summary>
        private IDataElementAddress _todayRuntimeEndAddress;

        /// <summary>
        /// DataElement Address for history counter 
        /// </summary>
        private IDataElementAddress _historyCounterAddress;

        /// <summary>
        /// Addresses for subscribing to the historylist in facp.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        private int _sensorIndex;

        /// <summary>
        /// Index of the sensor that should be displayed in the first page.
        /// </summary>
        public int SensorIndex
        {
            get
            {
                return _sensorIndex;
            }
            // Setting this property only stores the value. ChangeSensorIndex is what also moves
            // the item indices and subscriptions to the new zone.
            set
            {

                if (_sensorIndex == value) 
                {
                    return; 
                }
                _sensorIndex = value;
            }
        }

        /// <summary>
        /// Change the sensorindex and renew addressing on the changed values.
        /// </summary>
        /// <param name="value"></param>
        public async Task ChangeSensorIndex(int value)
        {
            // Selecting the current zone again does nothing and avoids a resubscribe.
            if (_sensorIndex == value)
            {
                return;
            }
            // Unsubscribing must come first. UnsubscribeRanges builds its ranges from the
            // addresses as SubscribeRanges last indexed them, so the old sensor index is still
            // needed here.
            await UnsubscribeRanges();

            // The zone index is passed down as ushort, so it must stay between 0 and 65535.
            TodaysValues.SensorIndex = (ushort)value;
            foreach (var archiveItem in HistoryDataItems)
            {
                archiveItem.SensorIndex = (ushort)value;
            }

            // The new index is stored before SubscribeRanges because that method reads
            // _sensorIndex into the addresses.
            _sensorIndex = value;
            await SubscribeRanges();
        }

        /// <summary>
        /// History sorter class.
        /// </summary>
        private HistorySorter _sorter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HistoryEnvironmentRunTimesHeatZonesData()
        {
            _sensorIndex = 0;
            HistoryDataItems = new List<HistoryEnvironmentRunTimesHeatZonesDataItem>();
            // The sorter is built on the next-entry address.
            _sorter = new HistorySorter(House.Heater.History.NextEntry);
            SortedDataItems = new ObservableCollection<HistoryEnvironmentRunTimesHeatZonesDataItem>();
            // This must run before Subscribe, because it creates TodaysValues and every address
            // used there.
            SetDataElements();
        }

        /// <summary>
        /// Get the total text resource.
        /// This will be used in a label at the bottom of the page.
        /// </summary>
        public string TotalResourceText
        {
            get { return AppResources.History_Environment_HeatRunTimes_TotalText; }
        }

        /// <summary>
        /// Get the day text resource.
        /// This will be used in a label in the collection.
        /// </summary>
        public string DayResourceText
        {
            get { return AppResources.History_Environment_ModeTemperature_DayText; }
        }

        /// <summary>
        /// The currently selected item in the collection.
        /// </summary>
        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

        /// <summary>
        /// Base address for today's values.
        /// </summary>
        public IDataElementAddress TodaysDataElementsBaseAddress { get; set; }

        /// <summary>
        /// Base address for an item.
        /// </summary>
        private IDataElementAddress ItemBaseAddress { get; set; }

        /// <summary>
        /// Address of the history counter.
        /// </summary>
        public IDataElementAddress CounterAddress { get; set; }

        /// <summary>
        /// Container for today's values.
        /// </summary>
        private HistoryEnvironmentRunTimesHeatZonesDataItem TodaysValues { get; set; }

        /// <summary>
        /// List of History items.
        /// </summary>
        public List<HistoryEnvironmentRunTimesHeatZonesDataItem> HistoryDataItems { get; set; }

        /// <summary>
        /// Gets or sets the list of historylogs sorted by archivenumber.
        /// This should be the calendar date.
        /// </summary>
        public ObservableCollection<HistoryEnvironmentRunTimesHeatZonesDataItem> SortedDataItems { get; set; }

        /// <summary>
        /// The number of heat zones given at initialisation.
        /// </summary>
        public int NumberOfHeatZones
        {
            get;
            private set;
        }

        /// <summary>
        /// Set addresses used.
        /// </summary>
        private void SetDataElements()
        {
            //base address for FACP CT-3 or CT-2
            CounterAddress = new DataElementAddress(House.Heater.History.NumberOf);
            ItemBaseAddress = new DataElementAddress(House.Heater.History.HistoryEntry.Root);
            TodaysDataElementsBaseAddress = new DataElementAddress(House.Heater.History.TodaysValues.Root);
            // Today's values are marked as actual values, unlike the history items made in
            // CreateItem.
            TodaysValues = new HistoryEnvironmentRunTimesHeatZonesDataItem(TodaysDataElementsBaseAddress, todaysValues: true);

            _dayNumberDataElement = new DataElementAddress(House.Heater.History.HistoryEntry.Age);
            _dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, new ushort[] { 3 });

            _totalTodayDataElement = new DataElementAddress(House.HeatzoneManagement.History.HistoryEntry.Today);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, new ushort[] { 3 });

            _todayRuntimeDataElement = new DataElementAddress(House.Heater.History.HistoryEntry.RuntimeToday);
            _todayRuntimeEndAddress = DataElementAddress.CreateRangeEndAddress(_todayRuntimeDataElement, new ushort[] { 3 });

            _historyCounterAddress = new DataElementAddress(House.Heater.History.HistoryEntry.RuntimeToday);
            // Callback recognises these two addresses by comparing against
            // House.FactoryHeater.NumberOf and CounterAddress. Every other element is treated as a
            // history entry.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                House.FactoryHeater.NumberOf,
                CounterAddress
            };
        }

        /// <summary>
        /// Create an item.
        /// </summary>
        /// <param name="baseAddress">The base address for this specific item.</param>
        /// <returns></returns>
        private HistoryEnvironmentRunTimesHeatZonesDataItem CreateItem(IDataElementAddress baseAddress)
        {
            return new HistoryEnvironmentRunTimesHeatZonesDataItem(baseAddress,todaysValues: false);
        }

        /// <summary>
        /// Subscribe to the information we want to have.
        /// </summary>
        /// <returns></returns>
        public override async Task Subscribe()
        {
            try
            {
                if (IsCT2)
                {
                    // CT-2 gets a fixed list of 14 entries instead of a count from the sorter's
                    // index.
                    OnCounterChanged(14);
                }
                else
                {
                    await _sorter.SubscribeIndex();
                }

                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                await SubscribeRanges();
            }
            catch (Exception)
            {
                //could not subscribe
            }
        }

        /// <summary>
        /// Subscribes the ranges containing the sensor specific information.
        /// </summary>
        /// <returns></returns>
        public async Task SubscribeRanges()
        {
            // Address level 1 holds the zone. Start and end get the same index, so each range
            // covers a single zone.
            _todayRuntimeDataElement[1].Index = (ushort)_sensorIndex;
            _todayRuntimeEndAddress[1].Index = (ushort)_sensorIndex;
            //It is singular data, so we always need to use 0 for CT-2
            if (IsCT2)
            {
                _dayNumberDataElement[1].Index = 0;
                _dayNumberEndAddress[1].Index = 0;
            }
            else
            {
                _dayNumberDataElement[1].Index = (ushort)_sensorIndex;
                _dayNumberEndAddress[1].Index = (ushort)_sensorIndex;
            }

            // The total-today range is never given the sensor index and keeps its default
            // indexing.
            List<IDataElementRange> ranges = new List<IDataElementRange>()
            {
                new DataElementRange(_todayRuntimeDataElement, _todayRuntimeEndAddress),
                new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress),
                new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress)
            };

            if (IsCT2)
            {
                // On CT-2 each range is subscribed in its own call. CT-3 takes all ranges in one
                // call.
                foreach (var range in ranges)
                {
                    await App.CommunicationManager.Subscribe(range, Callback);
                }
            }
            else
            {
                await App.CommunicationManager.Subscribe(ranges, Callback);
            }
            await TodaysValues.Subscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Unsubscribe from the information we subscribed before on leaving the page.
        /// </summary>
        /// <returns></returns>
        public override async Task Unsubscribe()
        {
            try
            {
                // The address list is released first, then the sorter index, then the zone ranges.
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                await _sorter.UnsubscribeIndex();
                await UnsubscribeRanges();
            }
            catch (Exception)
            {
                //could not unsubscribe
            }
        }

        /// <summary>
        /// Releases the ranges using the addresses as last set by SubscribeRanges. TodaysValues is
        /// released after the ranges.
        /// </summary>
        private async Task UnsubscribeRanges()
        {
            List<IDataElementRange> ranges = new List<IDataElementRange>()
            {
                new DataElementRange(_todayRuntimeDataElement, _todayRuntimeEndAddress),
                new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress),
                new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress)
            };

            //In FACP CT-2 the ranges are unsubscribed one by one
            if (IsCT2)
            {
                foreach (var range in ranges)
                {
                    await App.CommunicationManager.Unsubscribe(range, Callback);
                }
            }
            else
            {
                await App.CommunicationManager.Unsubscribe(ranges, Callback);
            }

            await TodaysValues.Unsubscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Handle the reception of new counter info.
        /// </summary>
        /// <param name="newCount">New history counter value.</param>
        internal void OnCounterChanged(int newCount)
        {
            // The list grows or shrinks to newCount. For example, with 10 items and newCount 14,
            // items for entries 10 to 13 are appended. With 14 items and newCount 10, items 13
            // down to 10 are removed and disposed.
            var currentCount = HistoryDataItems.Count;
            if (currentCount > newCount)
            {
                // The loop walks down from the end, so each removal leaves the remaining positions
                // unchanged.
                for (var index = currentCount - 1; index >= newCount; index--)
                {
                    var item = HistoryDataItems[index];
                    HistoryDataItems.Remove(item);
                    item.Dispose();
                }
                // Reset is raised only when the count actually changed.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (currentCount < newCount)
            {
                for (var index = currentCount; index < newCount; index++)
                {
                    IDataElementAddress indexBase = new DataElementAddress(ItemBaseAddress);
                    // The last address level becomes the item's position, so item n reads history
                    // entry n.
                    indexBase[indexBase.Count - 1].Index = (ushort)index;
                    var item = CreateItem(indexBase);

                    HistoryDataItems.Add(item);
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            // Only CT-3 uses the sorter. Its list is rebuilt on every call, even when the count is
            // unchanged.
            if (IsCT3)
            {
                List<IHistoryItem> list = new List<IHistoryItem>(HistoryDataItems.Count);
                foreach (var item in HistoryDataItems)
                {
                    list.Add(item);
                }

                _sorter.HistoryList = list;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Handle assigned callbacks.
        /// </summary>
        /// <param name="dataElement"></param>
        /// <param name="first"></param>
        /// <param name="last"></param>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Elements with an empty value or from another house are skipped.
            if (dataElement.Value != null &&
                dataElement.Value.Length > 0 &&
                CheckHouseAddressing(dataElement))
            {
                var address = dataElement.Address;
                if (DataElementAddress.AreEqual(address, House.FactoryHeater.NumberOf, use0Index: false))
                {
                    // The zone count is read from the first four bytes of the value.
                    NumberOfHeatZones = (int)(BitConverter.ToUInt32(dataElement.Value, 0));

                    // SensorIndex is zero-based, so with 3 heat zones only 0 to 2 are valid. An
                    // index of 3 falls back to zone 0 and is resubscribed.
                    if (SensorIndex + 1 > NumberOfHeatZones)
                    {
                        await ChangeSensorIndex(0);
                    }
                }
                else if (DataElementAddress.AreEqual(address, CounterAddress, use0Index: false))
                {
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                else
                {
                    // The fourth address level carries the history entry number, and it is used
                    // directly as a position in HistoryDataItems. An item for that position must
                    // already exist, which OnCounterChanged ensures by building items in entry
                    // order.
                    var historyItem = HistoryDataItems[(int)(dataElement.Address[3].Index)];
                    historyItem.TryUpdate(dataElement, first, last);
                }
            }

            // Sorting runs once per batch, on the last element. This happens even when that
            // element was rejected by the checks above.
            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// Rebuilds the displayed list. CT-3 shows a sorted copy with today's values first. CT-2
        /// shows the history items in list order without today's values. Any other controller gets
        /// an empty list.
        /// </summary>
        public void SortItems()
        {
            try
            {
                List<HistoryEnvironmentRunTimesHeatZonesDataItem> list;
                //for FACP CT-3 the history is sorted and today's values are put in front
                if (IsCT3)
                {
                    list = new List<HistoryEnvironmentRunTimesHeatZonesDataItem>(HistoryDataItems);
                    // Uses the items' own default comparison.
                    list.Sort();
                    list.Insert(0, TodaysValues);
                }
                else if (IsCT2)
                {
                    list = HistoryDataItems;
                }
                else
                {
                    list = new List<HistoryEnvironmentRunTimesHeatZonesDataItem>();
                }

                // A new collection replaces the old one and Reset is raised, so bindings must
                // re-read SortedDataItems. If an exception occurs, the previous collection stays
                // in place.
                SortedDataItems = new ObservableCollection<HistoryEnvironmentRunTimesHeatZonesDataItem>(list);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            catch (Exception)
            {
            }
        }
    }
}
