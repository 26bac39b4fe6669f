/*
 * Keeps a list of per-day NH3 history items sized to a count read from the controller, and
 * publishes an ordered list for the view. Subscribe first registers the counter address. It then
 * subscribes today's values and the sorter index on CT3, or otherwise pads or trims the list to 14
 * entries, and subscribes the five value ranges last. Callback gives each element to the counter
 * handler, which resizes the list, before offering it to every item, so new items already exist
 * when their values arrive. On the last element of a batch, SortItems rebuilds SortedDataItems and
 * raises Reset. Unsubscribe releases the subscriptions in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading.Tasks;
using API.Mobile.CT3.Resx;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain.NH3Sensor.History;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Day-by-day NH3 (ammonia) history. HistoryDataItems follows the controller's entry counter,
    /// SortedDataItems is the list bound to the view, and every change to it is signalled with a
    /// Reset.
    /// </summary>
    public class HistoryEnvironmentNH3SensorData : BaseModel, INotifyCollectionChanged
    {
        /// <summary>
        /// Each pair of start and end addresses bounds one range, with the end built by
        /// CreateRangeEndAddress(start, 3); the five pairs become the entries of _ranges.
        /// </summary>
        private readonly IDataElementAddress _startAddressDayNumber;
        private readonly IDataElementAddress _endAddressDayNumber;
        private readonly IDataElementAddress _startAddressMinNH3;
        private readonly IDataElementAddress _endAddressMinNH3;
        private readonly IDataElementAddress _startAddressMaxNH3;
        private readonly IDataElementAddress _endAddressMaxNH3;
        private readonly IDataElementAddress _startAddressMinTime;
        private readonly IDataElementAddress _endAddressMinTime;
        private readonly IDataElementAddress _startAddressMaxTime;
        private readonly IDataElementAddress _endAddressMaxTime;
        /// <summary>
        /// Holds only the counter address, so one subscription drives the resizing in
        /// OnCounterChanged.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Backing list for SortedDataItems; it stays null until SortItems first runs.
        /// </summary>
        private List<HistoryEnvironmentNH3SensorDataItem> _sortedDataItems;
        private readonly List<IDataElementRange> _ranges;
        private HistorySorter _sorter;

        public HistoryEnvironmentNH3SensorData()
        {
            HistoryDataItems = new List<HistoryEnvironmentNH3SensorDataItem>();
            // Created with a null address and kept out of HistoryDataItems; SortItems puts it at
            // the head of the CT3 list.
            TodaysValues = new HistoryEnvironmentNH3SensorDataItem(null, true);
            _sorter = new HistorySorter(NextEntry);
            _startAddressDayNumber = HistoryEntry.Age;
            _endAddressDayNumber = DataElementAddress.CreateRangeEndAddress(_startAddressDayNumber, 3);
            _startAddressMinNH3 = HistoryEntry.MinNH3;
            _endAddressMinNH3 = DataElementAddress.CreateRangeEndAddress(_startAddressMinNH3, 3);
            _startAddressMaxNH3 = HistoryEntry.MaxNH3;
            _endAddressMaxNH3 = DataElementAddress.CreateRangeEndAddress(_startAddressMaxNH3, 3);
            _startAddressMinTime = HistoryEntry.MinTime;
            _endAddressMinTime = DataElementAddress.CreateRangeEndAddress(_startAddressMinTime, 3);
            _startAddressMaxTime = HistoryEntry.MaxTime;
            _endAddressMaxTime = DataElementAddress.CreateRangeEndAddress(_startAddressMaxTime, 3);
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress
            };
            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_startAddressDayNumber, _endAddressDayNumber),
                new DataElementRange(_startAddressMinNH3, _endAddressMinNH3),
                new DataElementRange(_startAddressMaxNH3, _endAddressMaxNH3),
                new DataElementRange(_startAddressMinTime, _endAddressMinTime),
                new DataElementRange(_startAddressMaxTime, _endAddressMaxTime),
            };
        }

        private IDataElementAddress ItemBaseAddress => HistoryEntry.Root;

        public IDataElementAddress CounterAddress => NumberOf;

        private HistoryEnvironmentNH3SensorDataItem TodaysValues { get; }

        #region Binding Properties

        public string DayResourceText => AppResources.History_Environment_ModeTemperature_DayText;

        public string TimeResourceText => AppResources.History_Environment_ModeTemperature_TimeText;

        public string NH3ResourceText => AppResources.History_Environment_NH3Sensors_NH3Text;

        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

        public List<HistoryEnvironmentNH3SensorDataItem> HistoryDataItems { get; }

        /// <summary>
        /// PropertyChanged fires only when a different list instance is assigned. On CT2, SortItems
        /// assigns HistoryDataItems itself each time, so after the first call only the Reset from
        /// SortItems signals changes.
        /// </summary>
        public List<HistoryEnvironmentNH3SensorDataItem> SortedDataItems
        {
            get => _sortedDataItems;
            set
            {
                if (!ReferenceEquals(_sortedDataItems, value))
                {
                    _sortedDataItems = value;
                    OnPropertyChanged(nameof(SortedDataItems));
                }
            }
        }

        #endregion

        private HistoryEnvironmentNH3SensorDataItem CreateItem(IDataElementAddress baseAddress)
        {
            return new HistoryEnvironmentNH3SensorDataItem(baseAddress, false);
        }

        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback)
                    .ConfigureAwait(false);
                if (IsCT3)
                {
                    await TodaysValues.Subscribe().ConfigureAwait(false);
                    await _sorter.SubscribeIndex().ConfigureAwait(false);
                }
                else
                {
                    // Outside CT3 the list is fixed at 14 items whatever the counter says. For
                    // example, 10 items gain indices 10 to 13, and 20 items lose indices 19 down
                    // to 14.
                    int todaysValuesCount = HistoryDataItems.Count;
                    const int historyCount = 14;
                    if (todaysValuesCount > historyCount)
                    {
                        // Removal runs from the end so the indices still to be visited stay valid;
                        // each removed item is disposed.
                        for (int i = todaysValuesCount - 1; i >= historyCount; i--)
                        {
                            HistoryEnvironmentNH3SensorDataItem item = HistoryDataItems[i];
                            HistoryDataItems.Remove(item);
                            item.Dispose();
                        }

                        SortItems();
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (todaysValuesCount < historyCount)
                    {
                        for (int i = todaysValuesCount; i < historyCount; i++)
                        {
                            // Each item gets a copy of the entry root whose last segment is set to
                            // the item's position, so item 5 reads entry index 5.
                            IDataElementAddress baseAddress = new DataElementAddress(ItemBaseAddress);
                            baseAddress[baseAddress.Count - 1].Index = (ushort) i;
                            HistoryEnvironmentNH3SensorDataItem item = CreateItem(baseAddress);
                            HistoryDataItems.Add(item);
                        }

                        SortItems();
                    }
                }

                // Ranges are subscribed after the items are in place, so range values reaching
                // Callback have items to update.
                await SubscribeRanges().ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        public async Task SubscribeRanges()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_ranges, Callback);
            }
            catch
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                // Teardown reverses Subscribe: ranges first, then today's values and the sorter,
                // and the counter last.
                await App.CommunicationManager.Unsubscribe(_ranges, Callback).ConfigureAwait(false);
                if (IsCT3)
                {
                    await TodaysValues.Unsubscribe().ConfigureAwait(false);
                    await _sorter.UnsubscribeIndex().ConfigureAwait(false);
                }

                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback).ConfigureAwait(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Brings HistoryDataItems to the count in the element's first four bytes, read as an
        /// Int32. With 3 items, a count of 5 adds items at indices 3 and 4, and a count of 1
        /// removes indices 2 and 1. A count of zero empties the list. A count equal to the current
        /// one changes nothing here, and no Reset is raised.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            int historyEntries = HistoryDataItems.Count;
            int newHistoryEntries = BitConverter.ToInt32(dataElement.Value, 0);
            if (historyEntries > newHistoryEntries)
            {
                for (int i = historyEntries - 1; i >= newHistoryEntries; i--)
                {
                    HistoryEnvironmentNH3SensorDataItem item = HistoryDataItems[i];
                    HistoryDataItems.Remove(item);
                    item.Dispose();
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (historyEntries < newHistoryEntries)
            {
                for (int i = historyEntries; i < newHistoryEntries; i++)
                {
                    IDataElementAddress baseAddress = new DataElementAddress(ItemBaseAddress);
                    baseAddress[baseAddress.Count - 1].Index = (ushort) i;
                    HistoryEnvironmentNH3SensorDataItem item = CreateItem(baseAddress);
                    HistoryDataItems.Add(item);
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            // On CT3 the sorter gets a new IHistoryItem copy of the items on every counter
            // element, even when the count is unchanged.
            if (IsCT3)
            {
                List<IHistoryItem> tempList = new List<IHistoryItem>(HistoryDataItems.Count);
                foreach (IHistoryItem item in HistoryDataItems)
                {
                    tempList.Add(item);
                }

                _sorter.HistoryList = tempList;
            }
        }

        /// <summary>
        /// The programTypeChanged argument is ignored; only IsCT2 and the application revision
        /// decide whether the house data handler runs.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (IsCT2 || App.HouseData.ApplRevisionNr < 3934)
            {
                OnHouseDataChanged(EventArgs.Empty);
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                // Null or empty values, and elements that fail CheckHouseAddressing, are skipped.
                // A skipped element that is marked last still triggers SortItems below.
                if (dataElement.Value != null && dataElement.Value.Length != 0 &&
                    CheckHouseAddressing(dataElement))
                {
                    // The counter runs first, so items added for a larger count also see this
                    // element in the loop below.
                    if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                    {
                        OnCounterChanged(dataElement);
                    }

                    foreach (HistoryEnvironmentNH3SensorDataItem item in HistoryDataItems)
                    {
                        item.TryUpdate(dataElement, first, last);
                    }
                }

                // Sorting waits for the last element of a batch, so a burst of updates rebuilds
                // the view list once.
                if (last)
                {
                    SortItems();
                }
            }
            catch (Exception)
            {
            }
        }

        public void SortItems()
        {
            List<HistoryEnvironmentNH3SensorDataItem> sortedItems;
            // CT3 sorts a copy with the items' default comparison and then inserts TodaysValues at
            // index 0, so it always heads the list. CT2 shows HistoryDataItems in entry order, and
            // any other type shows an empty list.
            if (IsCT3)
            {
                sortedItems = new List<HistoryEnvironmentNH3SensorDataItem>(HistoryDataItems);
                sortedItems.Sort();
                sortedItems.Insert(0, TodaysValues);
            }
            else if (IsCT2)
            {
                sortedItems = HistoryDataItems;
            }
            else
            {
                sortedItems = new List<HistoryEnvironmentNH3SensorDataItem>();
            }

            SortedDataItems = sortedItems;
            // Reset is raised on every call, even when the list instance is unchanged, because
            // items may have changed in place.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
