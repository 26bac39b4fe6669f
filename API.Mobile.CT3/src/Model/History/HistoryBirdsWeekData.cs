/*
 * Keeps a week-by-week history of bird weigher entries read from the controller and presents them
 * in sorted order, after today's values. OnCounterChanged appends one item per new entry index as
 * the reported count grows, then subscribes once. Subscribe registers six per-field address
 * ranges, today's values and the next-entry address, all routed to Callback. Callback passes field
 * values to the item at the entry index, or renumbers sort keys when the next-entry index wraps.
 * After the last element of a batch, SortItems rebuilds SortedDataItems and raises a Reset.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// CollectionChanged is only ever raised with Reset, and SortedDataItems is replaced rather
    /// than edited, so listeners must re-read the whole property.
    /// </summary>
    public class HistoryBirdsWeekData : BaseModel, INotifyCollectionChanged
    {
        #region Private Fields

        /// <summary>
        /// Set true after a successful Subscribe and cleared on failure or Unsubscribe, so
        /// OnCounterChanged can subscribe once and retry after a failure.
        /// </summary>
        private bool _subscribed;
        /// <summary>
        /// Each start/end pair spans one field across all history entries and becomes one of the
        /// six ranges in _ranges.
        /// </summary>
        private readonly IDataElementAddress _startAddressWeekNumber;
        private readonly IDataElementAddress _endAddressWeekNumber;
        private readonly IDataElementAddress _startAddressWeight;
        private readonly IDataElementAddress _endAddressWeight;
        private readonly IDataElementAddress _startAddressStandard;
        private readonly IDataElementAddress _endAddressStandard;
        private readonly IDataElementAddress _startAddressGrowth;
        private readonly IDataElementAddress _endAddressGrowth;
        private readonly IDataElementAddress _startAddressUniformity;
        private readonly IDataElementAddress _endAddressUniformity;
        private readonly IDataElementAddress _startAddressNumber;
        private readonly IDataElementAddress _endAddressNumber;
        /// <summary>
        /// The same list instance is passed to both Subscribe and Unsubscribe, so both calls use
        /// identical range objects.
        /// </summary>
        private readonly List<IDataElementRange> _ranges;

        #endregion

        #region Private Methods

        private HistoryBirdsDataItem CreateItem(IDataElementAddress baseAddress, IDataElementAddress baseEntryAddress)
        {
            // History items are built with false; only TodaysValues is built with true.
            return new HistoryBirdsDataItem(baseAddress, baseEntryAddress, false);
        }

        #endregion Private Methods
        public HistoryBirdsWeekData()
        {
            BaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Root, 3);
            HistoryDataItems = new Collection<HistoryBirdsDataItem>();
            SortedDataItems = new ObservableCollection<HistoryBirdsDataItem>();
            // TodaysValues uses its own root rather than an indexed entry, is never added to
            // HistoryDataItems, and SortItems places it first.
            TodaysValues = new HistoryBirdsDataItem(BaseAddress, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.TodaysValues.Root, true);
            _startAddressWeekNumber = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Age);
            _endAddressWeekNumber = DataElementAddress.CreateRangeEndAddress(_startAddressWeekNumber, 3);
            _startAddressWeight = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Weight);
            _endAddressWeight = DataElementAddress.CreateRangeEndAddress(_startAddressWeight, 3);
            _startAddressStandard = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Standard);
            _endAddressStandard = DataElementAddress.CreateRangeEndAddress(_startAddressStandard, 3);
            _startAddressGrowth = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Growth);
            _endAddressGrowth = DataElementAddress.CreateRangeEndAddress(_startAddressGrowth, 3);
            _startAddressUniformity = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Uniformity);
            _endAddressUniformity = DataElementAddress.CreateRangeEndAddress(_startAddressUniformity, 3);
            _startAddressNumber = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Number);
            _endAddressNumber = DataElementAddress.CreateRangeEndAddress(_startAddressNumber, 3);
            _ranges = new List<IDataElementRange>(6)
            {
                new DataElementRange(_startAddressWeekNumber, _endAddressWeekNumber),
                new DataElementRange(_startAddressWeight, _endAddressWeight),
                new DataElementRange(_startAddressStandard, _endAddressStandard),
                new DataElementRange(_startAddressGrowth, _endAddressGrowth),
                new DataElementRange(_startAddressUniformity, _endAddressUniformity),
                new DataElementRange(_startAddressNumber, _endAddressNumber),
            };
        }

        #region Properties

        /// <summary>
        /// No shown code here subscribes to CounterAddress; count changes arrive through
        /// OnCounterChanged.
        /// </summary>
        public IDataElementAddress CounterAddress => Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.NumberOf;
        public IDataElementAddress BaseEntryAddress => Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.HistoryEntry.Root;
        public IDataElementAddress BaseAddress { get; }
        private HistoryBirdsDataItem TodaysValues { get; }
        public Collection<HistoryBirdsDataItem> HistoryDataItems { get; }
        public ObservableCollection<HistoryBirdsDataItem> SortedDataItems { get; set; }

        #endregion Properties

        public override async Task Subscribe()
        {
            try
            {
                // When disconnected nothing is registered and the flag stays false, so the next
                // OnCounterChanged tries again.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_ranges, Callback);
                    await TodaysValues.Subscribe().ConfigureAwait(false);
                    await App.CommunicationManager.Subscribe(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.NextEntry, Callback, false);

                    _subscribed = true;
                }
                else
                {
                    _subscribed = false;
                }
            }
            catch (Exception)
            {
                // Exceptions are swallowed; the false flag lets a later counter change retry.
                _subscribed = false;
            }
        }
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                    await TodaysValues.Unsubscribe().ConfigureAwait(false);
                    await App.CommunicationManager.Unsubscribe(Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.NextEntry, Callback);
                }
            }
            catch (Exception)
            {

            }
            // Cleared even when disconnected or when unsubscribing threw.
            _subscribed = false;
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values and elements rejected by CheckHouseAddressing are ignored, but
            // a last flag still triggers sorting below.
            if (dataElement.Value?.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.HistoryWeek.NextEntry, false))
                {
                    //If another history entry has been added at the next entry address and 'wraps around'
                    //re-calculate the sort keys on all values.
                    //The 'wrap around' condition can be verified by checking the new value against the number of items already in the collection.
                    var index = BitConverter.ToUInt32(dataElement.Value, 0);
                    // A wrap is when the next-entry index falls inside the existing items, e.g. 5
                    // items and index 2; an index of 5 with 5 items is normal growth and keeps the
                    // keys unchanged.
                    if (HistoryDataItems.Count > index)
                    {
                        SetupSortKeys(index);
                    }
                }
                else
                {
                    // The entry number is read from address element 3, so OnCounterChanged must
                    // already have created an item at that index.
                    HistoryDataItems[(int)dataElement.Address[3].Index].TryUpdate(dataElement, first, last);
                }
            }
            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// Walks backwards from index, wrapping from 0 to the end, and numbers entries from 1. With
        /// 5 items and index 2 it visits 1, 0, 4, 3, 2 and assigns keys 1 to 5, so the entry just
        /// before index sorts first and the entry at index sorts last.
        /// </summary>
        private void SetupSortKeys(uint index)
        {
            uint sortKey = 1;
            var startKey = index;
            if (HistoryDataItems is not null)
            {
                do
                {
                    if (index is 0) //If current index is zero, the next value is at the end of the collection
                    {
                        index = (uint)(HistoryDataItems.Count - 1);
                    }
                    else //Decrement the index
                    {
                        --index;
                    }
                    HistoryDataItems[(int)index].SortKey = (int)sortKey;
                    ++sortKey;
                } while (startKey != index);
            }
        }

        /// <summary>
        /// Appends items for indices currentCount to newCount minus 1, e.g. from 3 to 5 adds
        /// entries 3 and 4; a lower or equal count changes nothing. Because the method is async
        /// void, callers cannot await it.
        /// </summary>
        internal async void OnCounterChanged(IDataElement dataElement)
        {
            var currentCount = HistoryDataItems.Count;
            var newCount = BitConverter.ToInt32(dataElement.Value, 0);
            if (currentCount < newCount)
            {
                for (int index = currentCount; index < newCount; index++)
                {
                    IDataElementAddress entryAddress = new DataElementAddress(BaseEntryAddress);
                    // The copied entry address gets the entry number in its last element, as a
                    // ushort.
                    entryAddress[entryAddress.Count - 1].Index = (ushort)index;
                    var item = CreateItem(BaseAddress, entryAddress);
                    HistoryDataItems.Add(item);
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            if (_subscribed) return;

            // Set before awaiting so a second counter change arriving during Subscribe returns
            // early; Subscribe resets it to false if it fails.
            _subscribed = true;
            await Subscribe();
        }
        public void SortItems()
        {
            // Ascending by SortKey, so lower keys come first; OrderBy is stable, so equal keys
            // keep their collection order.
            var sorted = HistoryDataItems.OrderBy(dataItem => dataItem.SortKey).ToList();
            sorted.Insert(0, TodaysValues);
            // A new collection is assigned rather than the old one cleared, which is why a Reset
            // is raised afterwards.
            SortedDataItems = new ObservableCollection<HistoryBirdsDataItem>(sorted);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
