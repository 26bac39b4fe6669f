/*
 * Mirrors a controller's history table of daily minimum and maximum temperature, time and mode
 * into a list of item objects, plus a separate entry for today's values. Subscribe registers a
 * counter address and seven value ranges with the communication manager, choosing between two
 * address families depending on whether the house is CT2 breeder. When the counter reports a new
 * entry count, the item list is grown or trimmed to match. Each incoming value is then offered to
 * every item. When a batch ends, the items are copied into SortedDataItems for binding. If a
 * house-type update arrives for a CT2 house, subscription is held back until the program type is
 * known.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Holds two parallel sets of addresses, one under House and one under CT2House. Every
    /// subscribe, unsubscribe and resize picks a set with the same IsCT2 &amp;&amp; IsBreeder test,
    /// so changes to one branch must be matched in the others.
    /// </summary>
    public class HistoryEnvironmentModeTempData : BaseModel
    {
        /// <summary>
        /// Start and end addresses for the House history entry fields. Each end address is derived
        /// from its start address in the constructor, and each start/end pair becomes one element
        /// of _ranges.
        /// </summary>
        private readonly IDataElementAddress _startAddressDayNumber;
        private readonly IDataElementAddress _endAddressDayNumber;
        private readonly IDataElementAddress _startAddressMinTemp;
        private readonly IDataElementAddress _endAddressMinTemp;
        private readonly IDataElementAddress _startAddressMaxTemp;
        private readonly IDataElementAddress _endAddressMaxTemp;
        private readonly IDataElementAddress _startAddressMinTime;
        private readonly IDataElementAddress _endAddressMinTime;
        private readonly IDataElementAddress _startAddressMaxTime;
        private readonly IDataElementAddress _endAddressMaxTime;
        private readonly IDataElementAddress _startAddressMinMode;
        private readonly IDataElementAddress _endAddressMinMode;
        private readonly IDataElementAddress _startAddressMaxMode;
        private readonly IDataElementAddress _endAddressMaxMode;

        /// <summary>
        /// Holds only the House counter address. It is subscribed separately from the value ranges
        /// so that Callback can resize the item list when the counter changes.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Backing field for SortedDataItems. SortItems replaces it with a new collection on every
        /// batch instead of editing it in place.
        /// </summary>
        private ObservableCollection<HistoryEnvironmentModeTempDataItem> _sortedDataItems;

        /// <summary>
        /// CT2House counterparts of the House start/end fields, combined into _brdRanges. They are
        /// used whenever both IsCT2 and IsBreeder are true.
        /// </summary>
        private readonly IDataElementAddress _ct2BreederStartAddressDayNumber;
        private readonly IDataElementAddress _ct2BreederEndAddressDayNumber;

        private readonly IDataElementAddress _ct2BreederStartAddressMinTemp;
        private readonly IDataElementAddress _ct2BreederEndAddressMinTemp;

        private readonly IDataElementAddress _ct2BreederStartAddressMaxTemp;
        private readonly IDataElementAddress _ct2BreederEndAddressMaxTemp;

        private readonly IDataElementAddress _ct2BreederStartAddressMinTime;
        private readonly IDataElementAddress _ct2BreederEndAddressMinTime;

        private readonly IDataElementAddress _ct2BreederStartAddressMaxTime;
        private readonly IDataElementAddress _ct2BreederEndAddressMaxTime;

        private readonly IDataElementAddress _ct2BreederStartAddressMinMode;
        private readonly IDataElementAddress _ct2BreederEndAddressMinMode;

        private readonly IDataElementAddress _ct2BreederStartAddressMaxMode;
        private readonly IDataElementAddress _ct2BreederEndAddressMaxMode;

        private readonly List<IDataElementAddress> _ct2BreederSubscriptionAddresses;
        /// <summary>
        /// Seven ranges for the House entry fields, always subscribed and unsubscribed as one list.
        /// </summary>
        private readonly List<IDataElementRange> _ranges;
        /// <summary>
        /// Seven ranges built from the CT2House addresses, in the same field order as _ranges.
        /// </summary>
        private readonly List<IDataElementRange> _brdRanges;

        /// <summary>
        /// Set by OnHouseTypeUpdated for CT2 houses and cleared when the program type arrives.
        /// While it is set, Subscribe only records that it was called.
        /// </summary>
        private bool _awaitingProgramType;
        /// <summary>
        /// Records that a Subscribe call was deferred, so OnProgramTypeUpdated knows to repeat it.
        /// </summary>
        private bool _couldNotSubscribeBefore;

        /// <summary>
        /// Receives the House history list after each House counter update. Its index subscription
        /// is made only for CT3.
        /// </summary>
        private HistorySorter _sorter;

        public HistoryEnvironmentModeTempData()
        {
            HistoryDataItems = new List<HistoryEnvironmentModeTempDataItem>();

            // The sorter is tied to the NextEntry address under House; the CT2House family has no
            // sorter of its own.
            _sorter = new HistorySorter(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.NextEntry);
            // Today's entry is built once, on the TodaysValues root, with the flag true; history
            // items are created with false. It is never disposed or rebuilt by the resize logic.
            TodaysValues = new HistoryEnvironmentModeTempDataItem(TodaysDataElementsBaseAddress, true);

            _startAddressDayNumber = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.Age;
            // Each end address comes from CreateRangeEndAddress applied to the matching start
            // address with the argument 3. The same call pattern is repeated for all fourteen end
            // addresses.
            _endAddressDayNumber = DataElementAddress.CreateRangeEndAddress(_startAddressDayNumber, 3);
            _startAddressMinTemp = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.MinTemp;
            _endAddressMinTemp = DataElementAddress.CreateRangeEndAddress(_startAddressMinTemp, 3);
            _startAddressMaxTemp = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.MaxTemp;
            _endAddressMaxTemp = DataElementAddress.CreateRangeEndAddress(_startAddressMaxTemp, 3);
            _startAddressMinTime = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.MinTime;
            _endAddressMinTime = DataElementAddress.CreateRangeEndAddress(_startAddressMinTime, 3);
            _startAddressMaxTime = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.MaxTime;
            _endAddressMaxTime = DataElementAddress.CreateRangeEndAddress(_startAddressMaxTime, 3);
            _startAddressMinMode = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.MinMode;
            _endAddressMinMode = DataElementAddress.CreateRangeEndAddress(_startAddressMinMode, 3);
            _startAddressMaxMode = Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.MaxMode;
            _endAddressMaxMode = DataElementAddress.CreateRangeEndAddress(_startAddressMaxMode, 3);
            
            _ct2BreederStartAddressDayNumber =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.Age;
            _ct2BreederEndAddressDayNumber =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressDayNumber, 3);
            _ct2BreederStartAddressMinTemp =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.MinTemp;
            _ct2BreederEndAddressMinTemp =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressMinTemp, 3);
            _ct2BreederStartAddressMaxTemp =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.MaxTemp;
            _ct2BreederEndAddressMaxTemp =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressMaxTemp, 3);
            _ct2BreederStartAddressMinTime =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.MinTime;
            _ct2BreederEndAddressMinTime =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressMinTime, 3);
            _ct2BreederStartAddressMaxTime =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.MaxTime;
            _ct2BreederEndAddressMaxTime =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressMaxTime, 3);
            _ct2BreederStartAddressMinMode =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.MinMode;
            _ct2BreederEndAddressMinMode =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressMinMode, 3);
            _ct2BreederStartAddressMaxMode =
                Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.MaxMode;
            _ct2BreederEndAddressMaxMode =
                DataElementAddress.CreateRangeEndAddress(_ct2BreederStartAddressMaxMode, 3);

            // Single-element lists, so that the counter can go through the same list-based
            // Subscribe and Unsubscribe calls as the ranges.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress
            };

            _ct2BreederSubscriptionAddresses = new List<IDataElementAddress>
            {
                CT2BreederCounterAddress
            };

            // Range order here is day number, min temp, max temp, min time, max time, min mode,
            // max mode. _brdRanges keeps the same order.
            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_startAddressDayNumber, _endAddressDayNumber),
                new DataElementRange(_startAddressMinTemp, _endAddressMinTemp),
                new DataElementRange(_startAddressMaxTemp, _endAddressMaxTemp),
                new DataElementRange(_startAddressMinTime, _endAddressMinTime),
                new DataElementRange(_startAddressMaxTime, _endAddressMaxTime),
                new DataElementRange(_startAddressMinMode, _endAddressMinMode),
                new DataElementRange(_startAddressMaxMode, _endAddressMaxMode)
            };

            _brdRanges = new List<IDataElementRange>
            {
                new DataElementRange(_ct2BreederStartAddressDayNumber, _ct2BreederEndAddressDayNumber),
                new DataElementRange(_ct2BreederStartAddressMinTemp, _ct2BreederEndAddressMinTemp),
                new DataElementRange(_ct2BreederStartAddressMaxTemp, _ct2BreederEndAddressMaxTemp),
                new DataElementRange(_ct2BreederStartAddressMinTime, _ct2BreederEndAddressMinTime),
                new DataElementRange(_ct2BreederStartAddressMaxTime, _ct2BreederEndAddressMaxTime),
                new DataElementRange(_ct2BreederStartAddressMinMode, _ct2BreederEndAddressMinMode),
                new DataElementRange(_ct2BreederStartAddressMaxMode, _ct2BreederEndAddressMaxMode)
            };
        }

        #region Resource Text Properties

        #region Mode Text Properties
        /// <summary>
        /// Localized label text read from the app resources; the value is not cached, and no change
        /// notification is raised for it.
        /// </summary>
        public string ModeResourceText
        {
            get
            {
                return Resx.AppResources.History_Environment_ModeTemperature_ModeText;
            }
        }
        #endregion

        #region Day Text Properties
        public string DayResourceText
        {
            get
            {
                return Resx.AppResources.History_Environment_ModeTemperature_DayText;
            }
        }
        #endregion

        #region Time Text Properties
        public string TimeResourceText
        {
            get
            {
                return Resx.AppResources.History_Environment_ModeTemperature_TimeText;
            }
        }
        #endregion

        #region Temp Text Properties
        public string TempResourceText
        {
            get
            {
                return Resx.AppResources.History_Environment_ModeTemperature_TempText;
            }
        }
        #endregion
        #endregion

        #region Address Properties
        /// <summary>
        /// Root of today's values under House. It is used only to construct TodaysValues.
        /// </summary>
        private IDataElementAddress TodaysDataElementsBaseAddress
        {
            get
            {
                return Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.TodaysValues.Root;
            }
        }

        /// <summary>
        /// Template for House history item addresses. Item addresses are copies of it whose last
        /// component index is set to the item's position.
        /// </summary>
        private IDataElementAddress ItemBaseAddress
        {
            get
            {
                return Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.HistoryEntry.Root;
            }
        }

        /// <summary>
        /// Also compared against incoming element addresses in Callback to detect House counter
        /// updates.
        /// </summary>
        public IDataElementAddress CounterAddress
        {
            get
            {
                return Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.History.NumberOf;
            }
        }
        #endregion

        #region List<Item> Properties
        /// <summary>
        /// Prepended to the sorted list for CT3 only; the resize logic never includes it.
        /// </summary>
        private HistoryEnvironmentModeTempDataItem TodaysValues { get; }

        /// <summary>
        /// Item i is always built at index i of its base address, so list position and address
        /// index match as long as only the tail is added or removed.
        /// </summary>
        private List<HistoryEnvironmentModeTempDataItem> HistoryDataItems { get; }

        /// <summary>
        /// Raises PropertyChanged only when a different collection instance is assigned. Adding to
        /// or removing from the current instance raises nothing here.
        /// </summary>
        public ObservableCollection<HistoryEnvironmentModeTempDataItem> SortedDataItems
        {
            get
            {
                return _sortedDataItems;
            }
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
        /// Plain auto-property with no change notification; nothing in this class reads or sets it.
        /// </summary>
        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

        private IDataElementAddress CT2BreederItemBaseAddress
        {
            get
            {
                return Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.HistoryEntry.Root;
            }
        }

        private IDataElementAddress CT2BreederCounterAddress
        {
            get
            {
                return Valroza.CT3.UI.Application.Model.Addresses.CT2House.VentilationMode.History.NumberOf;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Every history item is created with the flag false, unlike TodaysValues.
        /// </summary>
        private HistoryEnvironmentModeTempDataItem CreateItem(IDataElementAddress baseAddress)
        {
            HistoryEnvironmentModeTempDataItem item = new HistoryEnvironmentModeTempDataItem(baseAddress, false);
            return item;
        }
        #endregion

        #region Subscriptions and Unsubscriptions

        /// <summary>
        /// Exceptions from any step are caught and written to debug output, so a failure partway
        /// through leaves the earlier subscriptions in place and the caller sees no error.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                // While a CT2 house is waiting for its program type, the address family and list
                // length are not yet known, so the call is only remembered for
                // OnProgramTypeUpdated.
                if (_awaitingProgramType)
                {
                    _couldNotSubscribeBefore = true;
                    return;
                }

                if (IsCT2 && IsBreeder)
                {
                    await App.CommunicationManager.Subscribe(_ct2BreederSubscriptionAddresses, this.Callback);
                }
                else
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, this.Callback);
                }

                // Today's values and the sorter index are subscribed only for CT3.
                if (IsCT3)
                {
                    await TodaysValues.Subscribe().ConfigureAwait(false);
                    await _sorter.SubscribeIndex();
                }

                // For CT2 the list is sized up front from the program type instead of waiting for
                // a counter value.
                if (IsCT2)
                {
                    // Unlike the test above, this one checks IsBreeder only, because IsCT2 is
                    // already known to be true here.
                    IDataElementAddress baseAddress = (IsBreeder) ? CT2BreederItemBaseAddress : ItemBaseAddress;

                    if (HistoryDataItems.Count > 0)
                    {
                        IDataElementAddress testAddress = HistoryDataItems[0].BaseAddress;

                        // If the existing items were built on the other address family, for
                        // example after the program type changed, every item is disposed and the
                        // list is rebuilt from empty.
                        if (!DataElementAddress.IsBaseEqual(baseAddress, testAddress))
                        {
                            foreach (var item in HistoryDataItems)
                            {
                                item.Dispose();
                            }

                            HistoryDataItems.Clear();
                        }
                    }

                    int value = HistoryDataItems.Count;
                    // Standard programs get 100 entries and any other program gets 14.
                    int length = (IsStandard) ? 100 : 14;

                    if (value > length)
                    {
                        // Trimming walks down from the last item. For example, 16 items with a
                        // length of 14 removes and disposes indexes 15 and then 14.
                        for (int index = value - 1; index >= length; index--)
                        {
                            HistoryEnvironmentModeTempDataItem item = HistoryDataItems[index];
                            HistoryDataItems.Remove(item);
                            item.Dispose();
                        }

                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (value < length)
                    {
                        // Growing appends only the missing indexes. For example, 3 items with a
                        // length of 14 creates items 3 through 13, each on a fresh copy of the
                        // base address.
                        for (int index = value; index < length; index++)
                        {
                            IDataElementAddress address = new DataElementAddress(baseAddress);
                            // Only the last address component carries the entry index. The cast to
                            // UInt16 wraps any index above 65535.
                            address[address.Count - 1].Index = (UInt16)index;

                            HistoryEnvironmentModeTempDataItem item = CreateItem(address);
                            HistoryDataItems.Add(item);
                        }

                        // One Reset event is raised per resize rather than one event per item.
                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                }
                // Ranges are subscribed last, after the item list has its final size, for every
                // house type.
                await SubscribeRanges();
            }
            catch (Exception ex)
            { System.Diagnostics.Debug.WriteLine(ex.Message); }
        }

        /// <summary>
        /// Public so that range subscriptions can be made without repeating the counter and item
        /// setup; it uses the same branch test as Subscribe.
        /// </summary>
        public async Task SubscribeRanges()
        {
            if (IsCT2 && IsBreeder)
            {
                await App.CommunicationManager.Subscribe(_brdRanges, this.Callback);
            }
            else
            {
                await App.CommunicationManager.Subscribe(_ranges, this.Callback);
            }
        }

        /// <summary>
        /// Releases subscriptions in reverse order: ranges first, then today's values and the
        /// sorter index, then the counter.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (IsCT2 && IsBreeder)
                {
                    await App.CommunicationManager.Unsubscribe(_brdRanges, this.Callback);
                }
                else
                {
                    await App.CommunicationManager.Unsubscribe(_ranges, this.Callback);
                }

                // Mirrors the CT3-only subscriptions made in Subscribe.
                if (IsCT3)
                {
                    await TodaysValues.Unsubscribe().ConfigureAwait(false);
                    await _sorter.UnsubscribeIndex();
                }

                if (IsCT2 && IsBreeder)
                {
                    await App.CommunicationManager.Unsubscribe(_ct2BreederSubscriptionAddresses, this.Callback);
                }
                else
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, this.Callback);
                }
            }
            catch (Exception ex)
            { System.Diagnostics.Debug.WriteLine(ex.Message); }
            finally
            {
                // Runs even when an unsubscribe call throws. This clears any pending deferred
                // subscribe, so a later program-type update will not resubscribe on its own.
                _awaitingProgramType = false;
                _couldNotSubscribeBefore = false;
            }
        }

        /// <summary>
        /// Runs before the base handler, so the flag is already set when the base reacts to the new
        /// house type.
        /// </summary>
        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            // Only CT2 houses wait for the program type; for any other house the flag is cleared.
            _awaitingProgramType = IsCT2;

            base.OnHouseTypeUpdated(houseTypeChanged);
        }

        /// <summary>
        /// Declared async void, so callers cannot await the repeated Subscribe. Subscribe catches
        /// its own exceptions.
        /// </summary>
        protected override async void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (_awaitingProgramType)
            {
                _awaitingProgramType = false;

                // Subscribe is repeated only if it was actually called while waiting; otherwise
                // the flags are simply cleared.
                if (_couldNotSubscribeBefore)
                {
                    _couldNotSubscribeBefore = false;
                    await this.Subscribe();
                }
            }

            base.OnProgramTypeUpdated(programTypeChanged);
        }
        #endregion

        #region DataElement Value Changed Methods
        /// <summary>
        /// Brings HistoryDataItems to the length given by the counter element, using the same
        /// reset, trim and grow steps that Subscribe uses for CT2.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            // Here the family is chosen with IsCT2 && IsBreeder, so a non-CT2 house always uses
            // the House item addresses.
            IDataElementAddress baseAddress = (IsCT2 && IsBreeder) ? CT2BreederItemBaseAddress : ItemBaseAddress;

            if (HistoryDataItems.Count > 0)
            {
                IDataElementAddress testAddress = HistoryDataItems[0].BaseAddress;

                if (!DataElementAddress.IsBaseEqual(baseAddress, testAddress))
                {
                    foreach (var item in HistoryDataItems)
                    {
                        item.Dispose();
                    }

                    HistoryDataItems.Clear();
                }
            }

            int value = HistoryDataItems.Count;
            // The count is read as a 32-bit integer from the first four bytes of the value, in the
            // platform's byte order.
            int length = BitConverter.ToInt32(dataElement.Value, 0);

            if (value > length)
            {
                // For example, 20 items and a counter of 18 removes indexes 19 and 18; a counter
                // equal to the current count changes nothing and raises no event.
                for (int index = value - 1; index >= length; index--)
                {
                    HistoryEnvironmentModeTempDataItem item = HistoryDataItems[index];
                    HistoryDataItems.Remove(item);
                    item.Dispose();
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (value < length)
            {
                // For example, 5 items and a counter of 7 appends items at indexes 5 and 6.
                for (int index = value; index < length; index++)
                {
                    IDataElementAddress address = new DataElementAddress(baseAddress);
                    address[address.Count - 1].Index = (UInt16)index;

                    HistoryEnvironmentModeTempDataItem item = CreateItem(address);
                    HistoryDataItems.Add(item);
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Receives every subscribed element: counters, range values, and possibly the items' own
        /// subscriptions. first and last are passed on to each item.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Elements with no value, or that fail CheckHouseAddressing, are skipped entirely, but
            // a final element still triggers sorting below.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && this.CheckHouseAddressing(dataElement))
            {
                IDataElementAddress address = dataElement.Address;

                // The comparison is made with the false flag. A House counter update both resizes
                // the list and hands the sorter a new snapshot.
                if (DataElementAddress.AreEqual(address, CounterAddress, false))
                {
                    OnCounterChanged(dataElement);

                    // The sorter gets its own list of the items viewed as IHistoryItem, so later
                    // resizes do not change the list it holds.
                    List<IHistoryItem> list = new List<IHistoryItem>(HistoryDataItems.Count);

                    foreach (IHistoryItem item in HistoryDataItems)
                    {
                        list.Add(item);
                    }

                    _sorter.HistoryList = list;
                }
                else if (DataElementAddress.AreEqual(address, CT2BreederCounterAddress, false))
                {
                    // A CT2House counter only resizes the list; the sorter keeps its previous
                    // snapshot.
                    OnCounterChanged(dataElement);
                }

                // Every element, including counter elements, is offered to every item; TryUpdate
                // on each item decides whether the element belongs to it.
                foreach (HistoryEnvironmentModeTempDataItem item in HistoryDataItems)
                {
                    item.TryUpdate(dataElement, first, last);
                }
            }

            // Sorting happens once per batch, on the element marked last, even if that element was
            // filtered out above.
            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// Publishes the current items as a new SortedDataItems collection and then raises a Reset
        /// event.
        /// </summary>
        public void SortItems()
        {
            List<HistoryEnvironmentModeTempDataItem> sortList;

            if (IsCT3)
            {
                sortList = new List<HistoryEnvironmentModeTempDataItem>(HistoryDataItems);
                // Sorts a copy with the items' default comparison, so HistoryDataItems keeps its
                // index order.
                sortList.Sort();
                sortList.Insert(0, TodaysValues);
            }
            else if (IsCT2)
            {
                // CT2 keeps index order without sorting and has no today's entry.
                sortList = HistoryDataItems;
            }
            else
            {
                sortList = new List<HistoryEnvironmentModeTempDataItem>();
            }

            // A new collection is built every time, so bindings always receive a change
            // notification, even when the contents are the same.
            this.SortedDataItems = new ObservableCollection<HistoryEnvironmentModeTempDataItem>(sortList);

            // Raised after SortedDataItems is replaced, so listeners see the new collection.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Raised with Reset only, after resizes and after each sort; no per-item change details
        /// are given.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Protected and virtual so derived models can raise or intercept the same Reset
        /// notifications.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
        #endregion
    }
}
