/*
 * Keeps a list of egg-room RH history items in step with a counter value read from the controller.
 * Subscribe first subscribes the counter address. On CT3 it then subscribes today's values and the
 * sorter index; otherwise it sizes the list to a fixed 14 items. Finally it subscribes the five
 * history ranges. Callback sends each received element to the counter handler and then to every
 * item. When the last element of a batch arrives, SortItems publishes a new SortedDataItems list
 * and raises a Reset collection change.
 */
using static Valroza.CT3.UI.Application.Model.Addresses.Domain;
using LanriLin.Communication.Facp;
using System.Linq;
using System.Threading.Tasks;
using API.Mobile.CT3.Resx;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentEggRoomRhData : BaseModel
    {
        /// <summary>
        /// Each start/end pair spans one field across the history entries, and the constructor
        /// turns each pair into one range in _ranges.
        /// </summary>
        private readonly IDataElementAddress _startAddressDayNumber;
        private readonly IDataElementAddress _endAddressDayNumber;
        private readonly IDataElementAddress _startAddressMinRH;
        private readonly IDataElementAddress _endAddressMinRH;
        private readonly IDataElementAddress _startAddressMaxRH;
        private readonly IDataElementAddress _endAddressMaxRH;
        private readonly IDataElementAddress _startAddressMinTime;
        private readonly IDataElementAddress _endAddressMinTime;
        private readonly IDataElementAddress _startAddressMaxTime;
        private readonly IDataElementAddress _endAddressMaxTime;

        /// <summary>
        /// Holds only CounterAddress, so this subscription delivers the counter alone and the
        /// ranges are subscribed separately.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _ranges;

        /// <summary>
        /// Set only through SortedDataItems, which raises the change notification.
        /// </summary>
        List<HistoryEnvironmentEggRoomRhDataItem> _sortedDataItems;

        private HistorySorter _sorter;

        /// <summary>
        /// TodaysValues is built with a null address and a true flag, unlike history items, which
        /// CreateItem builds with an indexed address and false.
        /// </summary>
        public HistoryEnvironmentEggRoomRhData()
        {
            HistoryDataItems = new List<HistoryEnvironmentEggRoomRhDataItem>();
            TodaysValues = new HistoryEnvironmentEggRoomRhDataItem(null, true);
            _sorter = new HistorySorter(Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.NextEntry);

            _startAddressDayNumber = Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.HistoryEntry.Age;
            // Each end address is derived from its start address with the same argument 3, so all
            // five ranges have the same extent.
            _endAddressDayNumber = DataElementAddress.CreateRangeEndAddress(_startAddressDayNumber, 3);
            _startAddressMinRH = Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.HistoryEntry.MinRH;
            _endAddressMinRH = DataElementAddress.CreateRangeEndAddress(_startAddressMinRH, 3);
            _startAddressMaxRH = Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.HistoryEntry.MaxRH;
            _endAddressMaxRH = DataElementAddress.CreateRangeEndAddress(_startAddressMaxRH, 3);
            _startAddressMinTime = Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.HistoryEntry.MinTime;
            _endAddressMinTime = DataElementAddress.CreateRangeEndAddress(_startAddressMinTime, 3);
            _startAddressMaxTime = Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.HistoryEntry.MaxTime;
            _endAddressMaxTime = DataElementAddress.CreateRangeEndAddress(_startAddressMaxTime, 3);

            _subscriptionAddresses = new List<IDataElementAddress>() { CounterAddress };
            // Range order follows the field pairs above; a callback from any of them reaches items
            // through TryUpdate.
            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_startAddressDayNumber, _endAddressDayNumber),
                new DataElementRange(_startAddressMinRH, _endAddressMinRH), 
                new DataElementRange(_startAddressMaxRH, _endAddressMaxRH), 
                new DataElementRange(_startAddressMinTime, _endAddressMinTime), 
                new DataElementRange(_startAddressMaxTime, _endAddressMaxTime) 
            };
        }

        /// <summary>
        /// A template only; callers copy it and set the index of its last segment, so the shared
        /// address is never changed.
        /// </summary>
        private IDataElementAddress ItemBaseAddress => Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.HistoryEntry.Root;

        public IDataElementAddress CounterAddress => Valroza.CT3.UI.Application.Model.Addresses.Domain.EggRoomRHSensor.History.NumberOf;

        private HistoryEnvironmentEggRoomRhDataItem TodaysValues { get; }

        public string DayResourceText => AppResources.History_Environment_ModeTemperature_DayText;
        
        public string TimeResourceText => AppResources.History_Environment_ModeTemperature_TimeText;

        public string RhResourceText => AppResources.History_Environment_HumidityHouse_RHText;

        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

        public List<HistoryEnvironmentEggRoomRhDataItem> HistoryDataItems { get; }

        /// <summary>
        /// The setter compares references, and SortItems always passes a fresh list, so every sort
        /// raises the property change.
        /// </summary>
        public List<HistoryEnvironmentEggRoomRhDataItem> SortedDataItems
        {
            get => _sortedDataItems;
            set
            {
                if (_sortedDataItems != value)
                {
                    _sortedDataItems = value;
                    OnPropertyChanged("SortedDataItems");
                }
            }
        }

        private HistoryEnvironmentEggRoomRhDataItem CreateItem(IDataElementAddress baseAddress) => new HistoryEnvironmentEggRoomRhDataItem(baseAddress, false);

        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);
                // On CT3 the item count comes later from the counter through OnCounterChanged, so
                // no items are made here.
                if (IsCT3)
                {
                    await TodaysValues.Subscribe().ConfigureAwait(false);
                    await _sorter.SubscribeIndex();
                }
                else
                {
                    int currentCounter = HistoryDataItems.Count;
                    // Outside CT3 the list is forced to 14 entries. From 20 items, indexes 19 down
                    // to 14 are removed and disposed; from 10 items, indexes 10 to 13 are added.
                    int newCounter = 14;
                    if (currentCounter > newCounter)
                    {
                        // Removing from the end keeps lower indexes valid while the loop runs.
                        for (int i = currentCounter - 1; i >= newCounter; i--)
                        {
                            HistoryEnvironmentEggRoomRhDataItem item = HistoryDataItems[i];
                            HistoryDataItems.Remove(item);
                            item.Dispose();
                        }
                        SortItems();
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (currentCounter < newCounter)
                    {
                        for (int i = currentCounter; i < newCounter; i++)
                        {
                            // The copy gets index i in its last segment, so item i tracks history
                            // entry i.
                            IDataElementAddress baseAddress = new DataElementAddress(ItemBaseAddress);
                            baseAddress[baseAddress.Count - 1].Index = (ushort)i;
                            HistoryEnvironmentEggRoomRhDataItem itemData = CreateItem(baseAddress);
                            HistoryDataItems.Add(itemData);
                        }
                        SortItems();
                    }
                }

                // Ranges are subscribed after the items exist, so their first callbacks have items
                // to update.
                await SubscribeRanges();
            } catch { }
        }

        public async Task SubscribeRanges()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_ranges, Callback);
            }
            catch { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                // Unsubscribes in roughly the reverse order of Subscribe. TodaysValues and the
                // sorter are unsubscribed on every type, not only CT3.
                await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                await TodaysValues.Unsubscribe().ConfigureAwait(false);
                await _sorter.UnsubscribeIndex();

                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);

            }
            catch { }
        }

        /// <summary>
        /// Resizes HistoryDataItems to the counter value. That value is an Int32 read from the
        /// first four bytes in the machine's byte order. A drop from 5 to 3 disposes items 4 and 3.
        /// Sorting is left to Callback when the batch ends.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            int currentCount = HistoryDataItems.Count;
            int newCount = BitConverter.ToInt32(dataElement.Value, 0);
            if (currentCount > newCount)
            {
                for (int i = currentCount - 1; i >= newCount; i--)
                {
                    HistoryEnvironmentEggRoomRhDataItem item = HistoryDataItems[i];
                    HistoryDataItems.Remove(item);
                    item.Dispose();
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (currentCount < newCount)
            {
                for (int i = currentCount; i < newCount; i++)
                {
                    IDataElementAddress baseAddress = new DataElementAddress(ItemBaseAddress);
                    baseAddress[baseAddress.Count - 1].Index = (ushort)i;
                    var cloneItem = CreateItem(baseAddress);
                    HistoryDataItems.Add(cloneItem);
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            if (IsCT3)
            {
                // The sorter gets a new IHistoryItem list on each counter change, so it never
                // holds HistoryDataItems itself.
                List<IHistoryItem> historiItemList = new List<IHistoryItem>(HistoryDataItems.Count);
                foreach (var item in HistoryDataItems)
                {
                    historiItemList.Add(item);
                }
                _sorter.HistoryList = historiItemList;
            }
        }

        /// <summary>
        /// Only a breeder program on CT3 with ApplRevisionNr at or below 3745 re-raises the
        /// house-data change. All other cases do nothing.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (IsBreeder)
            {
                if (IsCT3)
                {
                    if (App.HouseData.ApplRevisionNr <= 3745)
                    {
                        OnHouseDataChanged(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Elements with a null or empty value are skipped, as are elements that fail
        /// CheckHouseAddressing. The counter is handled before the item loop, so items it adds also
        /// see the same element.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                if (dataElement.Value != null && dataElement.Value.Length > 0)
                {
                    if (CheckHouseAddressing(dataElement))
                    {
                        if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                        {
                            OnCounterChanged(dataElement);
                        }

                        // Each item decides in TryUpdate whether the element belongs to it.
                        foreach (HistoryEnvironmentEggRoomRhDataItem item in HistoryDataItems)
                        {
                            item.TryUpdate(dataElement, first, last);
                        }
                    }
                }

                // Sorting runs on the last element even when that element was skipped above, so a
                // batch always ends in a refresh.
                if (last)
                {
                    // Exceptions are swallowed, so a failing element gives no sort for that batch.
                    SortItems();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On CT3 the list is a sorted copy with TodaysValues placed first. On CT2 the items keep
        /// their index order. Any other type gets an empty list. In every case SortedDataItems
        /// receives a new list.
        /// </summary>
        public void SortItems()
        {
            List<HistoryEnvironmentEggRoomRhDataItem> sorted;
            if (IsCT3)
            {
                sorted = new List<HistoryEnvironmentEggRoomRhDataItem>(HistoryDataItems);
                sorted.Sort();
                sorted.Insert(0, TodaysValues);
            }
            else if (IsCT2)
            {
                sorted = HistoryDataItems;
            }
            else
            {
                sorted = new List<HistoryEnvironmentEggRoomRhDataItem>();
            }
            SortedDataItems = new List<HistoryEnvironmentEggRoomRhDataItem>(sorted);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
        /// <summary>
        /// Raised with Reset only, so listeners must reread the whole list.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
