/*
 * Keeps a list of history entries for one selected auxiliary temperature sensor in step with the
 * device through App.CommunicationManager. Subscribe first registers the sensor-count and
 * history-counter addresses. It then sets up either the today's-values item and the sorter index
 * (CT3) or a fixed set of 14 items (CT2), and finally five address ranges. Every incoming element
 * goes through Callback, which resizes the item list when the counter changes, passes the element
 * to each item and re-sorts when a batch ends. The range addresses are shared fields changed in
 * place, so Unsubscribe must run before they are retargeted to another sensor.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Exposes SortedDataItems for display and raises a Reset CollectionChanged whenever the item
    /// set or its order may have changed.
    /// </summary>
    public class HistoryEnvironmentAuxSensorsData : BaseModel, INotifyCollectionChanged
    {
        /// <summary>
        /// Start and end address pairs for the five history ranges; their second path element is
        /// overwritten with the sensor index in SubscribeRanges, so the same objects serve every
        /// sensor.
        /// </summary>
        private readonly IDataElementAddress _dayNumberDataElement;
        private readonly IDataElementAddress _dayNumberEndAddress;
        private readonly IDataElementAddress _minTempDataElement;
        private readonly IDataElementAddress _minTempEndAddress;
        private readonly IDataElementAddress _minTimeDataElement;
        private readonly IDataElementAddress _minTimeEndAddress;
        private readonly IDataElementAddress _maxTempDataElement;
        private readonly IDataElementAddress _maxTempEndAddress;
        private readonly IDataElementAddress _maxTimeDataElement;
        private readonly IDataElementAddress _maxTimeEndAddress;
        private readonly IDataElementAddress _todaysValuesAddress;
        /// <summary>
        /// Sensor count and history counter, subscribed and unsubscribed together as one list with
        /// Callback as handler.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// Backing field of SortedDataItems; compared by reference in the setter.
        /// </summary>
        private List<HistoryEnvironmentAuxSensorDataItem> _sortedDataItems;
        private int _sensorIndex;
        private List<IDataElementRange> _ranges = new List<IDataElementRange>();
        private HistorySorter _sorter;

        public HistoryEnvironmentAuxSensorsData()
        {
            // The sorter is built on the NextEntry address; its index subscription is started only
            // on CT3, in Subscribe.
            _sorter = new HistorySorter(AuxSensor_History.NextEntry);
            HistoryDataItems = new List<HistoryEnvironmentAuxSensorDataItem>();
            SortedDataItems = new List<HistoryEnvironmentAuxSensorDataItem>();

            ItemBaseAddress = new DataElementAddress(AuxSensor_History.HistoryEntry.Root);
            TodaysDataElementsBaseAddress = new DataElementAddress(AuxSensor_History.TodaysValues.Root);
            // Today's values are built with the flag true, whereas history items from CreateItem
            // get false; on CT3 this item is placed first in the sorted list.
            TodaysValues = new HistoryEnvironmentAuxSensorDataItem(TodaysDataElementsBaseAddress, true);

            _dayNumberDataElement = new DataElementAddress(AuxSensor_History.HistoryEntry.Age);
            _dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, 2);
            _minTempDataElement = new DataElementAddress(AuxSensor_History.HistoryEntry.MinTemp);
            _minTempEndAddress = DataElementAddress.CreateRangeEndAddress(_minTempDataElement, 2);
            _minTimeDataElement = new DataElementAddress(AuxSensor_History.HistoryEntry.MinTime);
            _minTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_minTimeDataElement, 2);
            _maxTempDataElement = new DataElementAddress(AuxSensor_History.HistoryEntry.MaxTemp);
            _maxTempEndAddress = DataElementAddress.CreateRangeEndAddress(_maxTempDataElement, 2);
            _maxTimeDataElement = new DataElementAddress(AuxSensor_History.HistoryEntry.MaxTime);
            _maxTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_maxTimeDataElement, 2);

            _todaysValuesAddress = new DataElementAddress(AuxSensor_History.TodaysValues.Root);

            // Both addresses route to Callback, which tells them apart by comparing the element
            // address.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                FactoryAuxTemp.NumberOf,
                CounterAddress
            };
        }

        #region C# Properties

        public string DayResourceText => API.Mobile.CT3.Resx.AppResources.History_Environment_ModeTemperature_DayText;
        public string TimeResourceText => API.Mobile.CT3.Resx.AppResources.History_Environment_ModeTemperature_TimeText;
        public string TempResourceText => API.Mobile.CT3.Resx.AppResources.History_Environment_ModeTemperature_TempText;

        /// <summary>
        /// Base address for the today's-values item, taken from the same root as
        /// _todaysValuesAddress.
        /// </summary>
        public IDataElementAddress TodaysDataElementsBaseAddress { get;private set; }

        /// <summary>
        /// Template address for history entries; each item gets a copy with its last path element
        /// indexed by the item number.
        /// </summary>
        public IDataElementAddress ItemBaseAddress { get; private set; }

        /// <summary>
        /// Address of the history entry count; a change here resizes HistoryDataItems in
        /// OnCounterChanged.
        /// </summary>
        public IDataElementAddress CounterAddress => AuxSensor_History.NumberOf;

        /// <summary>
        /// Set from FactoryAuxTemp.NumberOf in Callback; nothing in this class limits SensorIndex
        /// by it.
        /// </summary>
        public int NumberOfAuxSensors { get; private set; }

        private HistoryEnvironmentAuxSensorDataItem TodaysValues { get; }
        /// <summary>
        /// Unsorted items, where position i holds the item whose address index is i, because items
        /// are only added or removed at the end.
        /// </summary>
        private List<HistoryEnvironmentAuxSensorDataItem> HistoryDataItems { get; }
        /// <summary>
        /// On CT2 this is the HistoryDataItems list itself, so after the first assignment the
        /// setter sees the same reference and raises no PropertyChanged; only the CollectionChanged
        /// Reset signals updates.
        /// </summary>
        public List<HistoryEnvironmentAuxSensorDataItem> SortedDataItems 
        { 
            get => _sortedDataItems;
            set
            {
                if (_sortedDataItems != value)
                {
                    _sortedDataItems = value;
                    OnPropertyChanged(nameof(SortedDataItems));
                }
            }
        }

        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

        /// <summary>
        /// The setter only stores the value and moves no subscription; ChangeSensorIndex is what
        /// retargets the items and the ranges.
        /// </summary>
        public int SensorIndex
        {
            get => _sensorIndex;
            set
            {
                if (_sensorIndex != value)
                {
                    _sensorIndex = value;
                }
            }
        }
        #endregion

        private HistoryEnvironmentAuxSensorDataItem CreateItem(IDataElementAddress baseAddress)
        {
            return new HistoryEnvironmentAuxSensorDataItem(baseAddress, false);
        }

        /// <summary>
        /// Order matters: Unsubscribe runs while the range addresses still carry the old index, so
        /// it removes the old ranges. Then the items and _sensorIndex are updated, and Subscribe
        /// writes the new index into the ranges. Calling with the current index does nothing.
        /// </summary>
        public async Task ChangeSensorIndex(int newIndex)
        {
            if (_sensorIndex == newIndex) return;
            await Unsubscribe();
            // The index is cast to ushort, so a negative or too large value wraps instead of
            // failing.
            TodaysValues.SensorIndex = (ushort)newIndex;
            foreach (HistoryEnvironmentAuxSensorDataItem item in HistoryDataItems)
            {
                item.SensorIndex = (ushort)newIndex;
            }
            _sensorIndex = newIndex;
            await Subscribe();
        }

        /// <summary>
        /// An exception at any step ends the method silently, and the later steps are not run.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                if (IsCT3)
                {
                    await TodaysValues.Subscribe().ConfigureAwait(false);
                    await _sorter.SubscribeIndex();
                }
                else if (IsCT2)
                {
                    //verwijder alles wat niet wordt gebruik
                    long existingItemsCount = HistoryDataItems.Count;
                    // On CT2 the item count is fixed at 14 rather than taken from the history
                    // counter. For example, 20 existing items are cut back to 14 (positions 19
                    // down to 14 are disposed), and 10 existing items grow to 14 with indices 10
                    // to 13.
                    long requiredItemsCount = 14;

                    if (existingItemsCount > requiredItemsCount)
                    {
                        for (int index = (int)(existingItemsCount - 1); index >= requiredItemsCount; index--)
                        {
                            HistoryEnvironmentAuxSensorDataItem item = HistoryDataItems[index];
                            HistoryDataItems.Remove(item);
                            item.Dispose();
                        }
                        SortItems();
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (existingItemsCount < requiredItemsCount)//creer alles wat nodig is
                    {
                        for (int index = (int)existingItemsCount; index < requiredItemsCount; index++)
                        {
                            // Copies the template so each item owns its address; for index 3 the
                            // last path element of the copy gets Index 3.
                            IDataElementAddress baseAddress = new DataElementAddress(ItemBaseAddress);
                            baseAddress[baseAddress.Count - 1].Index = (ushort)index;
                            HistoryEnvironmentAuxSensorDataItem item = CreateItem(baseAddress);
                            item.SensorIndex = (ushort)_sensorIndex;
                            HistoryDataItems.Add(item);
                        }
                        SortItems();
                    }
                }

                // Runs on both device types and also when the item count was already 14.
                await SubscribeRanges();
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Writes the current sensor index into position 1 of every start and end address, then
        /// subscribes each start/end pair as one range with Callback as handler.
        /// </summary>
        public async Task SubscribeRanges()
        {
            if (IsCT2)
            {
                // On CT2 the day-number range is always read at index 0, whatever sensor is
                // selected; the other four ranges follow the sensor index on both types.
                _dayNumberDataElement[1].Index = 0;
                _dayNumberEndAddress[1].Index = 0;
            }
            else
            {
                _dayNumberDataElement[1].Index = (ushort)_sensorIndex;
                _dayNumberEndAddress[1].Index = (ushort)_sensorIndex;
            }

            _minTempDataElement[1].Index = (ushort)_sensorIndex;
            _minTempEndAddress[1].Index = (ushort)_sensorIndex;
            _minTimeDataElement[1].Index = (ushort)_sensorIndex;
            _minTimeEndAddress[1].Index = (ushort)_sensorIndex;
            _maxTempDataElement[1].Index = (ushort)_sensorIndex;
            _maxTempEndAddress[1].Index = (ushort)_sensorIndex;
            _maxTimeDataElement[1].Index = (ushort)_sensorIndex;
            _maxTimeEndAddress[1].Index = (ushort)_sensorIndex;

            await App.CommunicationManager.Subscribe(
                new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress),
                Callback);
            await App.CommunicationManager.Subscribe(
                new DataElementRange(_minTempDataElement, _minTempEndAddress),
                Callback);
            await App.CommunicationManager.Subscribe(
                new DataElementRange(_minTimeDataElement, _minTimeEndAddress),
                Callback);
            await App.CommunicationManager.Subscribe(
                new DataElementRange(_maxTempDataElement, _maxTempEndAddress),
                Callback);
            await App.CommunicationManager.Subscribe(
                new DataElementRange(_maxTimeDataElement, _maxTimeEndAddress),
                Callback);
        }

        /// <summary>
        /// Releases the five ranges, the today's values, the sorter index and the two counter
        /// addresses in that order. Exceptions are caught silently, so a failure stops the
        /// remaining releases.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(
                    new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress),
                    Callback);
                await App.CommunicationManager.Unsubscribe(
                    new DataElementRange(_minTempDataElement, _minTempEndAddress),
                    Callback);
                await App.CommunicationManager.Unsubscribe(
                    new DataElementRange(_minTimeDataElement, _minTimeEndAddress),
                    Callback);
                await App.CommunicationManager.Unsubscribe(
                    new DataElementRange(_maxTempDataElement, _maxTempEndAddress),
                    Callback);
                await App.CommunicationManager.Unsubscribe(
                    new DataElementRange(_maxTimeDataElement, _maxTimeEndAddress),
                    Callback);
                await TodaysValues.Unsubscribe().ConfigureAwait(false);
                await _sorter.UnsubscribeIndex();
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception exc)
            {
            }
        }

        /// <summary>
        /// Resizes HistoryDataItems to the 32-bit count read from the first four bytes of the
        /// value. For example, 3 existing items and a count of 5 add items with indices 3 and 4,
        /// while 5 items and a count of 2 remove and dispose positions 4, 3 and 2. A negative count
        /// removes every item. Sorting is left to Callback.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            int numberOfExistingItems = HistoryDataItems.Count;
            int requiredNumberOfItems = BitConverter.ToInt32(dataElement.Value, 0);

            if (numberOfExistingItems > requiredNumberOfItems)
            {
                for (int index = (numberOfExistingItems - 1); index >= requiredNumberOfItems; index--)
                {
                    HistoryEnvironmentAuxSensorDataItem item = HistoryDataItems[index];
                    HistoryDataItems.Remove(item);
                    item.Dispose();
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (numberOfExistingItems < requiredNumberOfItems)//creer alles wat nodig is
            {
                for (int index = numberOfExistingItems; index < requiredNumberOfItems; index++)
                {
                    IDataElementAddress baseAddress = new DataElementAddress(ItemBaseAddress);
                    baseAddress[baseAddress.Count - 1].Index = (ushort)index;
                    HistoryEnvironmentAuxSensorDataItem item = CreateItem(baseAddress);
                    item.SensorIndex = (ushort)_sensorIndex;
                    HistoryDataItems.Add(item);                    
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            // On CT3 the sorter gets a new list of the current items, typed as IHistoryItem, each
            // time the counter arrives, even when the count is unchanged.
            if (IsCT3)
            {
                List<IHistoryItem> historyListForSorting = new List<IHistoryItem>(HistoryDataItems.Count);
                foreach(IHistoryItem item in HistoryDataItems) historyListForSorting.Add(item);
                _sorter.HistoryList = historyListForSorting;                
            }
        }

        /// <summary>
        /// Elements with a null or empty value, or failing the base CheckHouseAddressing check, are
        /// not applied, but a last flag on them still triggers SortItems.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null && dataElement.Value.Length != 0)
            {
                if (CheckHouseAddressing(dataElement))
                {
                    IDataElementAddress elementAddress = dataElement.Address;
                    if (DataElementAddress.AreEqual(elementAddress, FactoryAuxTemp.NumberOf, false))
                    {
                        NumberOfAuxSensors = (int)BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(elementAddress, CounterAddress, false))
                    {
                        // Runs before the loop below, so items created for a larger count also
                        // receive this element through TryUpdate.
                        OnCounterChanged(dataElement);
                    }
                    // Every element, including the two counters, is offered to each item;
                    // TryUpdate decides whether the element belongs to that item.
                    foreach (HistoryEnvironmentAuxSensorDataItem item in HistoryDataItems)
                    {
                        item.TryUpdate(dataElement, first, last, IsCT3, IsCT2);
                    }
                }
            }

            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// On CT3 a sorted copy is built with the today's values prepended, leaving
        /// HistoryDataItems in index order. On CT2 the unsorted list itself is exposed, and on any
        /// other type the list is empty. Exceptions are caught silently, leaving the previous list
        /// in place.
        /// </summary>
        public void SortItems()
        {
            try
            {
                List<HistoryEnvironmentAuxSensorDataItem> items;
                if (IsCT3)
                {
                    items = new List<HistoryEnvironmentAuxSensorDataItem>(HistoryDataItems);
                    items.Sort();
                    items.Insert(0, TodaysValues);
                }
                else if (IsCT2)
                {
                    items = HistoryDataItems;
                }
                else
                {
                    items = new List<HistoryEnvironmentAuxSensorDataItem>();
                }

                SortedDataItems = items;
                // Raised on every call, even when SortedDataItems kept the same reference, so
                // views always refresh.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            catch (Exception exc)
            {

            }
        }

        #region C# events

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        #endregion
    }
}
