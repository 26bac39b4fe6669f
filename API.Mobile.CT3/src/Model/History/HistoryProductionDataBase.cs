using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Production history data manipulation.
    /// </summary>
    /// <remarks>
    /// https://docs.microsoft.com/en-us/xamarin/xamarin-forms/app-fundamentals/data-binding/relativebinding-markupextension
    /// https://docs.microsoft.com/en-us/dotnet/architecture/mobile/enterprise-application-patterns-xamarin-forms/
    /// </remarks>
    public abstract class HistoryProductionDataBase : BaseModel, INotifyCollectionChanged
    {
        private readonly List<IDataElementRange> _ranges = new List<IDataElementRange>();
        private readonly object _rangesLock = new object();
        private HistorySorter _sorter;
        private string _resourceText;
        private uint _historyIndex;
        private bool _subscribed;
        private ObservableCollection<HistoryProductionDataItemBase> _sortedDataItems;
        private List<string> _pickerListItems;

        #region Data item List
        /// <summary>
        /// List of history data items.
        /// </summary>
        public virtual List<HistoryProductionDataItemBase> HistoryDataItems { get; set; }
            = new List<HistoryProductionDataItemBase>();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of HistoryProductionDataBase
        /// </summary>
        /// <param name="indexAddress">Index address.</param>
        protected HistoryProductionDataBase(IDataElementAddress indexAddress)
        {
            _sorter = new HistorySorter(indexAddress);
            _sortedDataItems = new ObservableCollection<HistoryProductionDataItemBase>();
            CarouselItems = new ObservableCollection<HistoryProductionCarouselItem>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// String of resource text.
        /// </summary>
        public string ResourceText
        {
            get => _resourceText;
            set
            {
                if (Equals(value, _resourceText))
                {
                    return;
                }

                _resourceText = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<HistoryProductionCarouselItem> _carouselItems;
        /// <summary>
        /// Array of items to show on the DayCarousel
        /// </summary>
        public ObservableCollection<HistoryProductionCarouselItem> CarouselItems
        {
            get => _carouselItems;
            set
            {
                if (Equals(value, _carouselItems))
                {
                    return;
                }

                _carouselItems = value;
                OnPropertyChanged();
            }
        }

        protected IDataElementAddress TodaysValueAddress { get; set; }

        public HistoryProductionCarouselItem DayCarouselItem;
        public HistoryProductionCarouselItem WeekCarouselItem;
        public HistoryProductionCarouselItem GraphCarouselItem;
        /// <summary>
        /// List of TankLevel picker items.
        /// </summary>
        public virtual List<string> PickerList
        {
            get => _pickerListItems;
            set
            {
                // A change is raised even when the same list is assigned.
                _pickerListItems = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Collection of sorted data items.
        /// </summary>
        public virtual ObservableCollection<HistoryProductionDataItemBase> SortedDataItems
        {
            get => _sortedDataItems;
            set
            {
                if (Equals(value, _sortedDataItems))
                {
                    return;
                }

                _sortedDataItems = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Data item used to store todays production data.
        /// </summary>
        public HistoryProductionDataItemBase TodaysValuesDataItem { get; set; }

        /// <summary> History Index </summary>
        public uint HistoryIndex
        {
            get => _historyIndex;
            set
            {
                // These calls are not awaited by the setter; subscribing starts only after the
                // unsubscribe has completed. The flag is cleared here so the SubscribeRanges call
                // below does not return early. Unlike ChangeHistoryIndex, setting the same value
                // still resubscribes.
                Task unsubscribeTask = Task.CompletedTask;
                if (_subscribed)
                {
                    unsubscribeTask = UnsubscribeRanges();
                    _subscribed = false;
                }

                foreach (HistoryProductionDataItemBase item in HistoryDataItems)
                {
                    // The cast keeps only the low 16 bits, so 65536 becomes 0.
                    item.UpdateIndex((ushort)value);
                }

                TodaysValuesDataItem.UpdateIndex((ushort)value);

                _historyIndex = value;

                SubscribeAfter(unsubscribeTask).ConfigureAwait(false);

                OnPropertyChanged();
            }
        }

        private async Task SubscribeAfter(Task unsubscribeTask)
        {
            try
            {
                await unsubscribeTask;
            }
            finally
            {
                await SubscribeRanges();
            }
        }

        /// <summary>
        /// History address part number
        /// </summary>
        public uint HistoryAdressPartNumber { protected get; set; }

        /// <summary>
        /// Address of the Counter data element.
        /// </summary>
        public IDataElementAddress CounterAddress { get; private set; }

        /// <summary>
        /// Address of the first Base Entry data element.
        /// </summary>
        protected IDataElementAddress EntryBaseAddress { get; private set; }

        /// <summary>
        /// DataElement containing day number list.
        /// </summary>
        protected IDataElementAddress DayNumberDataElement { get; set; }

        /// <summary>
        /// DataElement containing day number ending beyond the range.
        /// </summary>
        protected IDataElementAddress DayNumberEndAddress { private get; set; }

        /// <summary>
        /// DataElement containing todays day number.
        /// </summary>
        protected IDataElementAddress TodayDataElement { get; set; }

        /// <summary>
        /// DataElement containing todays day number ending beyond the range.
        /// </summary>
        protected IDataElementAddress TodayEndAddress { private get; set; }
        #endregion

        /// <summary>
        /// Address of the Counter data element.
        /// </summary>
        protected IDataElementAddress HistoryCounterAddress
        {
            // This is the same value as CounterAddress, which can only be set through this
            // property.
            get => CounterAddress;
            set => CounterAddress = value;
        }


        /// <summary>
        /// Address of the first Base Entry data element.
        /// </summary>
        protected IDataElementAddress HistoryEntryBaseAddress
        {
            get => EntryBaseAddress;
            set => EntryBaseAddress = value;
        }

        /// <summary>
        /// Change history index
        /// </summary>
        /// <param name="index">New history index</param>
        /// <returns>Task</returns>
        public async Task ChangeHistoryIndex(uint index)
        {
            if (index == _historyIndex)
            {
                return;
            }

            // Unsubscribing completes before any item index changes, and subscribing starts only
            // after all of them are updated.
            if (_subscribed)
            {
                await UnsubscribeRanges();
            }

            foreach (HistoryProductionDataItemBase item in HistoryDataItems)
            {
                item.UpdateIndex((ushort)index);
            }

            TodaysValuesDataItem.UpdateIndex((ushort)index);
            _historyIndex = index;

            await SubscribeRanges();

            // The property setter is bypassed, so the change is raised here by the property's
            // name.
            OnPropertyChanged(nameof(HistoryIndex));
        }

        /// <summary>
        /// Subscribe to data ranges.
        /// </summary>
        public virtual async Task SubscribeRanges()
        {
            try
            {
                if (_subscribed)
                {
                    return;
                }

                // A copy of the range list is iterated, so changes to _ranges during the awaited
                // calls do not affect this loop.
                List<IDataElementRange> subscribeRanges = new List<IDataElementRange>(_ranges);

                // CT2 subscribes range by range. Other controllers first subscribe the sorter's
                // index and then all ranges in one call.
                if (IsCT2)
                {
                    foreach (IDataElementRange range in subscribeRanges)
                    {
                        await App.CommunicationManager.Subscribe(range, Callback);
                    }
                }
                else
                {
                    await _sorter.SubscribeIndex();
                    await App.CommunicationManager.Subscribe(subscribeRanges, Callback);
                }

                await TodaysValuesDataItem.Subscribe().ConfigureAwait(false);

                // The flag becomes true only when every subscribe call has completed.
                _subscribed = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unsubscribe from data ranges.
        /// </summary>
        public virtual async Task UnsubscribeRanges()
        {
            List<IDataElementRange> unsubscribeRanges = new List<IDataElementRange>(_ranges);
            if (IsCT2)
            {
                foreach (IDataElementRange range in unsubscribeRanges)
                {
                    await App.CommunicationManager.Unsubscribe(range, Callback);
                }
            }
            else
            {
                await _sorter.UnsubscribeIndex();
                await App.CommunicationManager.Unsubscribe(unsubscribeRanges, Callback);
            }

            await TodaysValuesDataItem.Unsubscribe().ConfigureAwait(false);

            // The flag is cleared only after every unsubscribe call has completed.
            _subscribed = false;
        }

        /// <summary>
        /// Re-initialize ranges.
        /// </summary>
        protected virtual void ReInitRanges()
        {
            _ranges.Clear();
            // Indexes are written into the addresses before the ranges are built from them.
            // HistoryAdressPartNumber selects the address part that holds the history index, e.g.
            // part 2 with index 5 sets part 2 of each address to 5. On CT2 the day-number
            // addresses keep their index but are still added.
            UpdateRangeIndexes(HistoryAdressPartNumber, _historyIndex);
            _ranges.Add(new DataElementRange(DayNumberDataElement, DayNumberEndAddress));
            _ranges.Add(new DataElementRange(TodayDataElement, TodayEndAddress));
        }

        #region CollectionChanged Event

        public delegate void CurrentHistoryProductionInvalidEvent(object sender, EventArgs e);

        /// <summary>
        /// Callback from Counter Subscription.
        /// </summary>
        /// <param name="newCount">Counter counts.</param>
        internal void OnCounterChanged(int newCount)
        {
            int currentCount = HistoryDataItems.Count;

            // The history only grows: when the counter is not above the current item count, or is
            // zero, nothing is added and no items are ever removed.
            if (currentCount >= newCount || newCount == 0)
            {
                return;
            }

            AddItems(currentCount, newCount);

            // The sorter receives a fresh list holding every item, not only the new ones.
            List<IHistoryItem> itemList = new List<IHistoryItem>(HistoryDataItems.Count);

            foreach (IHistoryItem item in HistoryDataItems)
            {
                itemList.Add(item);
            }

            _sorter.HistoryList = itemList;
        }

        private void AddItems(int currentCount, int newCount)
        {
            try
            {
                for (int index = currentCount; index < newCount; index++)
                {
                    // Each item gets a copy of EntryBaseAddress with its last part set to the
                    // entry number. For example, a counter rising from 3 to 5 adds items with
                    // index 3 and 4.
                    IDataElementAddress itemBaseAddress = new DataElementAddress(EntryBaseAddress);
                    itemBaseAddress[itemBaseAddress.Count - 1].Index = (ushort)index;

                    HistoryProductionDataItemBase item = CreateDataItem(itemBaseAddress);

                    HistoryDataItems.Add(item);
                }
            }
            catch (Exception) { }

            // Reset is raised even when item creation stopped early, so listeners always reread
            // the collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        protected abstract HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress);

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;

            // An empty or null value only raises the invalid event. The batch is still sorted when
            // it is the last element.
            if (dataElement.Value == null || dataElement.Value.Length == 0)
            {
                CurrentHistoryProductionIsInvalid();
            }
            else if (dataElement.Address.Count <= 7 && dataElement.Address.Count > 3 && HistoryDataItems.Count != 0
                && address[EntryBaseAddress.Count - 1].Index < HistoryDataItems.Count)
            {
                // The entry number is read from the address part at the position of
                // EntryBaseAddress's last part, which AddItems set to the item's index. This maps
                // the element to the HistoryDataItems entry with that number. Only addresses with
                // 4 to 7 parts are routed here; an entry number at or past the list length is
                // skipped.
                uint index = address[EntryBaseAddress.Count - 1].Index;
                HistoryDataItems[(int)index].TryUpdate(dataElement, first, last);
            }

            // Sorting runs once per batch, on its last element.
            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// Event to indicate current production is invalid
        /// </summary>
        public event CurrentHistoryProductionInvalidEvent CurrentHistoryProductionInvalid;

        protected virtual void OnCurrentHistoryProductionInvalid(EventArgs e)
        {
            CurrentHistoryProductionInvalid?.Invoke(this, e);
        }

        public void CurrentHistoryProductionIsInvalid()
        {
            OnCurrentHistoryProductionInvalid(EventArgs.Empty);
        }

        /// <summary>
        /// Sort history items.
        /// </summary>
        public void SortItems()
        {
            List<HistoryProductionDataItemBase> sortedList;

            if (IsCT3)
            {
                // On CT3 a copy is sorted by the items' own comparison. Today's item is inserted
                // afterwards, so it is always first and never takes part in the sort.
                sortedList = new List<HistoryProductionDataItemBase>(HistoryDataItems);
                sortedList.Sort();

                /* Insert Today's production data item to front after sorting date items */
                sortedList.Insert(0, TodaysValuesDataItem);
            }
            else if (IsCT2)
            {
                // CT2 uses the unsorted history list in counter order.
                sortedList = HistoryDataItems;
            }
            else
            {
                // Controllers that are neither CT3 nor CT2 get an empty list.
                sortedList = new List<HistoryProductionDataItemBase>();
            }

            SortedDataItems = new ObservableCollection<HistoryProductionDataItemBase>(sortedList);

            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Clear ranges.
        /// </summary>
        protected void ClearRanges()
        {
            _ranges.Clear();
        }

        /// <summary>
        /// Add data element range to ranges list.
        /// </summary>
        /// <param name="range">DataElement start and end address.</param>
        protected void AddRange(IDataElementRange range)
        {
            _ranges.Add(range);
        }

        private void UpdateRangeIndexes(uint indexnr, uint indexvalue)
        {
            if (!IsCT2)
            {
                DayNumberDataElement[(int)indexnr].Index = (ushort)indexvalue;
                DayNumberEndAddress[(int)indexnr].Index = (ushort)indexvalue;
            }

            TodayDataElement[(int)indexnr].Index = (ushort)indexvalue;
            TodayEndAddress[(int)indexnr].Index = (ushort)indexvalue;
        }

        #region INotifyCollectionChanged Implementation

        /// <summary>
        /// Add/Delete/Update event handler.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Collection changed event handler.
        /// </summary>
        /// <param name="e">Event argument.</param>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The sender is SortedDataItems, not this object.
            CollectionChanged?.Invoke(SortedDataItems, e);
        }

        #endregion
    }
}
