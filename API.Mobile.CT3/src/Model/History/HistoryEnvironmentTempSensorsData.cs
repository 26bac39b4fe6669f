/*
 * Keeps the per-day temperature history of one sensor in step with the device and exposes it as a
 * sorted, bindable list. Subscribe registers the sensor-count and history-counter addresses plus
 * one range per history field with App.CommunicationManager, all delivered to Callback. Callback
 * resizes the item list when the counter changes, passes each value to every item, and re-sorts
 * when a batch ends. On CT3 the list follows the device counter and a HistorySorter, with today's
 * values shown first. On CT2 the list is fixed at 14 entries. Changing sensor needs Unsubscribe,
 * re-indexing, then Subscribe, which ChangeSensorIndex does in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using static Valroza.CT3.UI.Application.Model.Addresses.CT2House;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentTempSensorsData : BaseModel, INotifyCollectionChanged
    {
        #region Const. Fields

        /// <summary>
        /// Each history field is kept as a start address paired with an end address made by
        /// CreateRangeEndAddress, so a field is subscribed and unsubscribed as one
        /// DataElementRange; SubscribeRanges rewrites element [1] of both ends with the sensor
        /// index.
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


        //address storing the number of items in the history list
        private IDataElementAddress CounterAddress
        {
            // Callback compares incoming addresses against this to detect a change in the number
            // of history entries, which drives OnCounterChanged.
            get { return TempSensor_History.NumberOf; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Both lists hold the same two addresses; CT3 subscribes through the first and CT2 through
        /// the second.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementAddress> _ct2SubscriptionAddresses;

        /// <summary>
        /// Replaced as a whole by SortItems rather than edited in place, so bindings see a new
        /// collection plus a Reset event.
        /// </summary>
        private ObservableCollection<HistoryEnvironmentTempSensorDataItem> _sortedDataItems;
        /// <summary>
        /// Stamped onto items by CreateItem and written into the range addresses by
        /// SubscribeRanges, so it must hold the wanted sensor before Subscribe runs.
        /// </summary>
        private int _sensorIndex;

        private HistorySorter _sorter;

        /// <summary>
        /// Set only when every step of Subscribe succeeds, and cleared in Unsubscribe's finally
        /// block; Unsubscribe returns at once while it is false.
        /// </summary>
        private bool _subscribed;
        
        public ObservableCollection<string> _pickerList;

        #endregion

        #region Constructors

        public HistoryEnvironmentTempSensorsData()
        {
            HistoryDataItems = new List<HistoryEnvironmentTempSensorDataItem>();
            SortedDataItems = new ObservableCollection<HistoryEnvironmentTempSensorDataItem>();

            _sorter = new HistorySorter(TempSensor_History.NextEntry);

            // Today's row is built with true, while history rows from CreateItem use false; it
            // subscribes itself in Subscribe instead of relying on the range subscriptions.
            TodaysValues = new HistoryEnvironmentTempSensorDataItem(TodaysDataElementsBaseAddress, true);

            _dayNumberDataElement = new DataElementAddress(TempSensor_History.HistoryEntry.Age);
            _dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, 2);

            _minTempDataElement = new DataElementAddress(TempSensor_History.HistoryEntry.MinTemp);
            _minTempEndAddress =  DataElementAddress.CreateRangeEndAddress(_minTempDataElement, 2);

            _minTimeDataElement = new DataElementAddress(TempSensor_History.HistoryEntry.MinTime);
            _minTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_minTimeDataElement, 2);

            _maxTempDataElement = new DataElementAddress(TempSensor_History.HistoryEntry.MaxTemp);
            _maxTempEndAddress = DataElementAddress.CreateRangeEndAddress(_maxTempDataElement, 2);

            _maxTimeDataElement = new DataElementAddress(TempSensor_History.HistoryEntry.MaxTime);
            _maxTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_maxTimeDataElement, 2);

            _todaysValuesAddress = new DataElementAddress(TempSensor_History.TodaysValues.Root);

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                FactoryHouseTemp.NumberOf,
                CounterAddress
            };

            _ct2SubscriptionAddresses = new List<IDataElementAddress>
            {
                FactoryHouseTemp.NumberOf,
                CounterAddress
            };
        }

        #endregion

        #region Public Properties

        public string DayResourceText
        {
            get { return AppResources.History_Environment_ModeTemperature_DayText; }
        }

        public string TimeResourceText
        {
            get { return AppResources.History_Environment_ModeTemperature_TimeText; }
        }

        public string TempResourceText
        {
            get { return AppResources.History_Environment_ModeTemperature_TempText; }
        }

        #endregion

        #region Helper Properites

        private IDataElementAddress TodaysDataElementsBaseAddress
        {
            get { return TempSensor_History.TodaysValues.Root; }
        }

        private IDataElementAddress ItemBaseAddress
        {
            get { return TempSensor_History.HistoryEntry.Root; }
        }

        #endregion

        #region Stored Properties
        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }
        /// <summary>
        /// Filled by Callback from FactoryHouseTemp.NumberOf, read as an unsigned 32-bit value and
        /// cast to int.
        /// </summary>
        public int NumberOfTempSensors { get; private set; }

        private HistoryEnvironmentTempSensorDataItem TodaysValues { get; }

        public ObservableCollection<string> PickerList
        {
            get { return _pickerList; }
            set
            {
                if (_pickerList != value)
                {
                    _pickerList = value;
                    OnPropertyChanged("PickerList");
                }
            }
        }

        private List<HistoryEnvironmentTempSensorDataItem> HistoryDataItems { get; }

        public ObservableCollection<HistoryEnvironmentTempSensorDataItem> SortedDataItems
        {
            get { return _sortedDataItems; }
            set
            {
                if (_sortedDataItems != value)
                {
                    _sortedDataItems = value;
                    OnPropertyChanged(nameof(SortedDataItems));
                }
            }
        }

        /// <summary>
        /// Stores the value without raising PropertyChanged or re-subscribing; Callback sets it
        /// this way from the CT2 sensor-index address, unlike ChangeSensorIndex, which moves the
        /// subscriptions too.
        /// </summary>
        public int SensorIndex
        {
            get { return _sensorIndex; }
            set
            {
                if (_sensorIndex == value) return;
                _sensorIndex = value;
            }
        }

        #endregion

        #region Worker Methods
        /// <summary>
        /// New items take the current _sensorIndex, so items created during a Subscribe that
        /// follows ChangeSensorIndex already carry the new sensor.
        /// </summary>
        private HistoryEnvironmentTempSensorDataItem CreateItem(IDataElementAddress baseAddress)
        {
            var item = new HistoryEnvironmentTempSensorDataItem(baseAddress, false);
            item.SensorIndex = (ushort)_sensorIndex;
            return item;
        }

        /// <summary>
        /// Returns early for the same index. Unsubscribe must come first because the range
        /// addresses still hold the old index and are removed under it. Existing items and today's
        /// row are re-indexed next, then _sensorIndex, so SubscribeRanges and any CT2 items created
        /// in Subscribe use the new value.
        /// </summary>
        public async Task ChangeSensorIndex(int newIndex)
        {
            if (_sensorIndex == newIndex)
            {
                return;
            }

            await Unsubscribe();
            TodaysValues.SensorIndex = (ushort)newIndex;

            foreach (HistoryEnvironmentTempSensorDataItem dataItem in HistoryDataItems)
            {
                dataItem.SensorIndex = (ushort)newIndex;
            }

            //yield until now, so that this item will update itself with the right `sensor index`:
            _sensorIndex = newIndex;

            await Subscribe();
        }

        /// <summary>
        /// Any exception is swallowed and leaves _subscribed false, so a failed subscribe counts as
        /// not subscribed. SubscribeRanges runs for CT3, for CT2 and for neither.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (IsCT3)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                    await TodaysValues.Subscribe()
                        .ConfigureAwait(false);

                    // On CT3 the sorter tracks TempSensor_History.NextEntry; its list of items is
                    // supplied later by OnCounterChanged.
                    await _sorter.SubscribeIndex();
                }
                else if(IsCT2)
                {
                    await App.CommunicationManager.Subscribe(_ct2SubscriptionAddresses, Callback);

                    //to make it easy, we'll add 14 items upfront, so we don't have to listen for changes
                    //in the amount of items in the history:
                    var historyItemCount = HistoryDataItems.Count;

                    const int historyLength = 14;

                    // Example: with 20 items, indices 19 down to 14 are removed and disposed,
                    // leaving 14. Walking down from the end keeps the remaining indices valid
                    // while removing.
                    if (historyItemCount > historyLength)
                    {
                        for (int i = historyItemCount - 1; i >= historyLength; i--)
                        {
                            HistoryEnvironmentTempSensorDataItem item = HistoryDataItems[i];

                            //remove it from the items collection first:
                            HistoryDataItems.Remove(item);

                            //and then remove everything else (so it will immediately stop getting updates)
                            item.Dispose();
                        }

                        SortItems();
                        // This path raises a Reset here in addition to the one SortItems already
                        // raises.
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (historyItemCount < historyLength)
                    {
                        //change of 'history length' is NOT announced through a changed counter, so, let's fix that:
                        for (int i = historyItemCount; i < historyLength; i++)
                        {
                            //need to set the proper index:
                            var itemAddress = new DataElementAddress(ItemBaseAddress);

                            // The last element of the address selects the history entry, so item i
                            // reads entry i.
                            itemAddress[itemAddress.Count - 1].Index = (ushort)i;

                            var item = CreateItem(itemAddress);
                            HistoryDataItems.Add(item);
                        }

                        SortItems();
                    }
                }

                await SubscribeRanges();

                _subscribed = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On CT2 the day-number range always uses index 0 whatever the sensor; every other field,
        /// and the day number on CT3, uses the sensor index. For sensor 3, for example, both ends
        /// of the min-temp range get index 3.
        /// </summary>
        public async Task SubscribeRanges()
        {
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

            _minTempDataElement[1].Index = (ushort)_sensorIndex;
            _minTempEndAddress[1].Index = (ushort)_sensorIndex;

            _minTimeDataElement[1].Index = (ushort)_sensorIndex;
            _minTimeEndAddress[1].Index = (ushort)_sensorIndex;

            _maxTempDataElement[1].Index = (ushort)_sensorIndex;
            _maxTempEndAddress[1].Index = (ushort)_sensorIndex;

            _maxTimeDataElement[1].Index = (ushort)_sensorIndex;
            _maxTimeEndAddress[1].Index = (ushort)_sensorIndex;

            // Each range reports to the same Callback, which tells the values apart by address.
            await App.CommunicationManager.Subscribe(new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress), Callback);
            await App.CommunicationManager.Subscribe(new DataElementRange(_minTempDataElement, _minTempEndAddress), Callback);
            await App.CommunicationManager.Subscribe(new DataElementRange(_minTimeDataElement, _minTimeEndAddress), Callback);
            await App.CommunicationManager.Subscribe(new DataElementRange(_maxTempDataElement, _maxTempEndAddress), Callback);
            await App.CommunicationManager.Subscribe(new DataElementRange(_maxTimeDataElement, _maxTimeEndAddress), Callback);
        }

        /// <summary>
        /// Errors while unsubscribing are swallowed, and the finally block clears _subscribed even
        /// then, so the next Subscribe always registers everything again.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (!_subscribed)
                {
                    return;
                }

                try
                {
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_minTempDataElement, _minTempEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_minTimeDataElement, _minTimeEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_maxTempDataElement, _maxTempEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_maxTimeDataElement, _maxTimeEndAddress), Callback);

                    // ConfigureAwait(false) lets the rest of this method continue off the captured
                    // context.
                    await TodaysValues.Unsubscribe().ConfigureAwait(false);
                    await _sorter.UnsubscribeIndex();

                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);

                }
                catch (Exception)
                {
                }
            }
            finally
            {
                _subscribed = false;
            }
        }

        /// <summary>
        /// The counter is read as a signed 32-bit integer from the first four bytes. Example: 5
        /// items and a counter of 3 remove and dispose items 4 and 3; a counter of 7 adds items for
        /// indices 5 and 6; an equal counter changes nothing.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            var itemCount = HistoryDataItems.Count;

            var newCount = BitConverter.ToInt32(dataElement.Value, 0);

            if (itemCount > newCount)
            {
                // Removal goes from the end downward so the remaining items keep their positions
                // and entry indices.
                for (int i = itemCount - 1; i >= newCount; i--)
                {
                    HistoryEnvironmentTempSensorDataItem item = HistoryDataItems[i];

                    //remove it from the items collection first:
                    HistoryDataItems.Remove(item);

                    //and then remove everything else (so it will immediately stop getting updates)
                    item.Dispose();
                }

                SortItems();
            }
            else if (itemCount < newCount)
            {
                for (int i = itemCount; i < newCount; i++)
                {
                    //need to set the proper index:
                    var address = new DataElementAddress(ItemBaseAddress);


                    address[address.Count - 1].Index = (ushort)i;

                    var item = CreateItem(address);
                    HistoryDataItems.Add(item);
                }

                SortItems();
            }


            // On CT3 the sorter receives a fresh list holding every current item, rebuilt after
            // each counter message even when the count is unchanged.
            if (IsCT3)
            {
                var indexItems = new List<IHistoryItem>(HistoryDataItems.Count);

                foreach (var t in HistoryDataItems)
                {
                    indexItems.Add(t);
                }

                _sorter.HistoryList = indexItems;
            }
        }

        /// <summary>
        /// Values that are null, empty or rejected by CheckHouseAddressing are skipped, but a
        /// batch's last element still triggers SortItems, so the list is re-sorted at the end of
        /// every batch.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress dataElementAddress = dataElement.Address;

                // These checks run before the item loop, so a counter change has already added or
                // removed items when the values are passed on.
                if (DataElementAddress.AreEqual(dataElementAddress, FactoryHouseTemp.NumberOf, false))
                {
                    NumberOfTempSensors = (int)BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, Valroza.CT3.UI.Application.Model.Addresses.CT2House.History.Sensors.SensorIndex, false))
                {
                    SensorIndex = BitConverter.ToInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, CounterAddress, false))
                {
                    OnCounterChanged(dataElement);
                }

                // Every value goes to every history item, and each item's TryUpdate decides
                // whether it applies; today's row is not in this list and is updated through its
                // own subscription.
                foreach (HistoryEnvironmentTempSensorDataItem dataItem in HistoryDataItems)
                {
                    dataItem.TryUpdate(dataElement, first, last);
                }
            }

            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// On CT3 a copy of the items is ordered with List.Sort and its default comparison, then
        /// today's row is put at position 0. On CT2 the items stay in entry-index order with no
        /// today row. Other cases give an empty list. An exception leaves the previous
        /// SortedDataItems in place.
        /// </summary>
        public void SortItems()
        {
            try
            {
                List<HistoryEnvironmentTempSensorDataItem> items;

                if (IsCT3)
                {
                    items = new List<HistoryEnvironmentTempSensorDataItem>(HistoryDataItems);
                    items.Sort();

                    items.Insert(0, TodaysValues);
                }
                else if (IsCT2)
                {
                    items = HistoryDataItems;
                }
                else
                {
                    items = new List<HistoryEnvironmentTempSensorDataItem>();
                }

                // Replacing the collection raises PropertyChanged through the setter, and the
                // Reset that follows tells CollectionChanged listeners to reload.
                SortedDataItems = new ObservableCollection<HistoryEnvironmentTempSensorDataItem>(items);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Every event raised in this class is a Reset.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
