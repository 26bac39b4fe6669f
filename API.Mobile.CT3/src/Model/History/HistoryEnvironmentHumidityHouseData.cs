/*
 * Keeps a list of humidity history entries read from the device and publishes a sorted copy for
 * display. Subscribe registers the counter address first, then the five field ranges, all
 * reporting to one Callback. Outside CT2 the counter value sets how many entries exist; on CT2 the
 * list is fixed at 14 entries, built during Subscribe. Callback passes every non-empty,
 * house-matching element to each entry's TryUpdate and rebuilds SortedDataItems when the last
 * element of a batch arrives. Unsubscribe drops the ranges first and the counter last.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Resx = API.Mobile.CT3.Resx.AppResources;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain.RHSensor.History;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Raises CollectionChanged with Reset whenever entries are added or removed, and again after
    /// each re-sort, so listeners reload the whole list.
    /// </summary>
    public class HistoryEnvironmentHumidityHouseData : BaseModel, INotifyCollectionChanged
    {
        /// <summary>
        /// Each start/end pair bounds the block for one field of a history entry. SubscribeRanges
        /// subscribes these blocks together through _ranges.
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
        /// Holds only the counter address, which is subscribed on its own before the field ranges.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// The five field ranges, built in the same order as the address pairs above. Subscribe and
        /// Unsubscribe both use this list.
        /// </summary>
        private readonly List<IDataElementRange> _ranges;
        private ObservableCollection<HistoryEnvironmentHumidityHouseDataItem> _sortedDataItems;
        private bool _subscribed;
        /// <summary>
        /// The sorter is tied to the next-entry address. On CT3 it receives the current entry list
        /// after every counter change.
        /// </summary>
        private HistorySorter _sorter;

        public HistoryEnvironmentHumidityHouseData()
        {
            HistoryDataItems = new List<HistoryEnvironmentHumidityHouseDataItem>();
            _sorter = new HistorySorter(Valroza.CT3.UI.Application.Model.Addresses.Domain.RHSensor.History.NextEntry);
            // Today's entry has no base address and the true flag. Only CT3 subscribes it, and
            // SortItems puts it ahead of the sorted history entries.
            TodaysValues = new HistoryEnvironmentHumidityHouseDataItem(null, true);

            _startAddressDayNumber = HistoryEntry.Age;
            _endAddressDayNumber = DataElementAddress.CreateRangeEndAddress(_startAddressDayNumber, new ushort[]
            {
                /*Day age*/3
            });
            _startAddressMinRH = HistoryEntry.MinRH;
            _endAddressMinRH = DataElementAddress.CreateRangeEndAddress(_startAddressMinRH, new ushort[]
            {
                /*Day age*/3
            });
            _startAddressMaxRH = HistoryEntry.MaxRH;
            _endAddressMaxRH = DataElementAddress.CreateRangeEndAddress(_startAddressMaxRH, new ushort[]
            {
                /*Day age*/3
            });
            _startAddressMinTime = HistoryEntry.MinTime;
            _endAddressMinTime = DataElementAddress.CreateRangeEndAddress(_startAddressMinTime, new ushort[]
            {
                /*Day age*/3
            });
            _startAddressMaxTime = HistoryEntry.MaxTime;
            _endAddressMaxTime = DataElementAddress.CreateRangeEndAddress(_startAddressMaxTime, new ushort[]
            {
                /*Day age*/3
            });

            // Kept separate from _ranges so the counter can be subscribed with the false flag
            // before any entries exist.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress
            };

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
        /// Template for per-entry addresses: each entry copies it and sets the index of the last
        /// element to its list position.
        /// </summary>
        private IDataElementAddress ItemBaseAddress => HistoryEntry.Root;

        public IDataElementAddress CounterAddress => NumberOf;

        private HistoryEnvironmentHumidityHouseDataItem TodaysValues { get; }

        public string DayResourceText => Resx.AppResources.History_Environment_ModeTemperature_DayText;

        public string TimeResourceText => Resx.AppResources.History_Environment_ModeTemperature_TimeText;

        public string RhResourceText => Resx.AppResources.History_Environment_HumidityHouse_RHText;

        public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

        public List<HistoryEnvironmentHumidityHouseDataItem> HistoryDataItems { get; }

        /// <summary>
        /// Change notification fires only when the reference changes. SortItems always assigns a
        /// new collection, so every sort notifies.
        /// </summary>
        public ObservableCollection<HistoryEnvironmentHumidityHouseDataItem> SortedDataItems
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

        /// <summary>
        /// History entries get the false flag, unlike TodaysValues, and are placed by their base
        /// address.
        /// </summary>
        private HistoryEnvironmentHumidityHouseDataItem CreateItem(
            IDataElementAddress baseAddress)
        {
            return new HistoryEnvironmentHumidityHouseDataItem(baseAddress, false);
        }


        /// <summary>
        /// The counter is subscribed before the ranges, so entries exist by the time range data
        /// reaches Callback. Any exception is swallowed, which can leave some subscriptions in
        /// place.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(
                    _subscriptionAddresses,
                    Callback,
                    false).ConfigureAwait(false);

                if (IsCT3)
                {
                    await TodaysValues.Subscribe().ConfigureAwait(false);
                    await _sorter.SubscribeIndex().ConfigureAwait(false);
                }
                else if (IsCT2)
                {
                    // CT2 ignores the counter in Callback, so the list is sized here to exactly 14
                    // entries. Surplus entries are removed from the end and disposed, and missing
                    // ones are appended with the next indices.
                    var count = HistoryDataItems.Count;
                    var newCount = 14;
                    if (count > newCount)
                    {
                        for (int index = count - 1; index >= newCount; index--)
                        {
                            var historyEnvironmentHumidityHouseDataItem = HistoryDataItems[index];
                            HistoryDataItems.Remove(historyEnvironmentHumidityHouseDataItem);
                            historyEnvironmentHumidityHouseDataItem.Dispose();
                        }

                        OnCollectionChanged(
                            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (count < newCount)
                    {
                        for (int index = count; index < newCount; index++)
                        {
                            // For example, when the list holds 10 entries, the new entries get
                            // last-element indices 10 to 13, matching their positions.
                            var address = new DataElementAddress(ItemBaseAddress);
                            address[address.Count - 1].Index = (ushort) index;
                            var newDataItem = CreateItem(address);
                            HistoryDataItems.Add(newDataItem);
                        }

                        OnCollectionChanged(
                            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                }

                // Ranges are subscribed last on every device type, after the entry list has been
                // prepared.
                await SubscribeRanges().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // ignored
            }
        }

        public async Task SubscribeRanges()
        {
            await App.CommunicationManager.Subscribe(
                _ranges,
                Callback);
        }

        /// <summary>
        /// Releases the ranges, today's values, the sorter index and the counter in that order. The
        /// CT3-only parts are released on every device type, and any failure is swallowed.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(
                    _ranges,
                    Callback).ConfigureAwait(false);
                await TodaysValues.Unsubscribe().ConfigureAwait(false);
                await _sorter.UnsubscribeIndex().ConfigureAwait(false);
                
                await App.CommunicationManager.Unsubscribe(
                    _subscriptionAddresses,
                    Callback,
                    false).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // ignored
            }
            finally
            {
                _subscribed = false;
            }
        }

        /// <summary>
        /// Resizes HistoryDataItems to match the device's entry count. Position i always holds the
        /// entry whose address index is i.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            int currentNumber = HistoryDataItems.Count;
            // The count is read as a 32-bit integer from the first four bytes of the value. A
            // shorter value throws here.
            int newNumber = BitConverter.ToInt32(dataElement.Value, 0);
            // Clamped to 0..65536, so every index used fits the ushort cast below. A reported
            // 70000 becomes 65536 entries, indices 0 to 65535.
            if (newNumber < 0)
            {
                newNumber = 0;
            }
            else if (newNumber > ushort.MaxValue + 1)
            {
                newNumber = ushort.MaxValue + 1;
            }

            // Shrinking removes entries from the highest index downward and disposes each one. For
            // example, going from 20 to 15 drops indices 19 to 15.
            if (currentNumber > newNumber)
            {
                for (int index = currentNumber - 1; index >= newNumber; index--)
                {
                    var historyItem = HistoryDataItems[index];
                    HistoryDataItems.Remove(historyItem);
                    historyItem.Dispose();
                }
                OnCollectionChanged(
                    new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (currentNumber < newNumber)
            {
                // Growing appends entries for the new indices only. Existing entries and their
                // data stay as they are.
                for (int index = currentNumber; index < newNumber; index++)
                {
                    var address = new DataElementAddress(ItemBaseAddress);
                    address[address.Count - 1].Index = (ushort) index;
                    var newDataItem = CreateItem(address);
                    HistoryDataItems.Add(newDataItem);
                }

                OnCollectionChanged(
                    new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            // The sorter gets a fresh copy of the list typed as IHistoryItem after every change,
            // even when the count did not change.
            if(IsCT3)
            {
                var dataBases = new List<IHistoryItem>(HistoryDataItems.Count);
                foreach (var item in HistoryDataItems)
                {
                    dataBases.Add(item);
                }
                _sorter.HistoryList = dataBases;
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Called for the counter and for every range element. The first and last flags mark the
        /// edges of a delivered batch.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and elements that fail the house-address check are ignored, yet they
            // still trigger the sort when last is set.
            if (dataElement.Value != null && dataElement.Value.Length > 0 &&
                CheckHouseAddressing(dataElement))
            {
                // The counter resizes the list before the element is handed to the entries, so new
                // entries can take the same update.
                if (!IsCT2 && DataElementAddress.AreEqual(
                    dataElement.Address,
                    CounterAddress,
                    false))
                {
                    OnCounterChanged(dataElement);
                }

                // Each entry decides for itself whether the element belongs to it.
                foreach (var item in HistoryDataItems)
                {
                    item.TryUpdate(dataElement, first, last);
                }
            }

            if (last)
            {
                SortItems();
            }
        }

        /// <summary>
        /// Default order is descending DayNumber. That result is kept only when the device is
        /// neither CT3 nor CT2.
        /// </summary>
        public void SortItems()
        {
            var tempSortitems = HistoryDataItems
                .OrderByDescending(dataItem => dataItem.DayNumber)
                .ToList();

            if (IsCT3)
            {
                // On CT3, a copy is sorted with the entries' own comparison, and today's values
                // are then put at position 0.
                tempSortitems = new List<HistoryEnvironmentHumidityHouseDataItem>(HistoryDataItems);
                tempSortitems.Sort();
                tempSortitems.Insert(0, TodaysValues);
            }
            else if (IsCT2)
            {
                // On CT2, entries stay in index order with no sorting.
                tempSortitems = HistoryDataItems;
            }

            {
                // Wrapping the list in a new collection replaces SortedDataItems. The Reset event
                // then tells collection listeners to reload.
                SortedDataItems = new ObservableCollection<HistoryEnvironmentHumidityHouseDataItem>(tempSortitems);
                OnCollectionChanged(
                    new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Invokes the event only when at least one handler is attached.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
    }
}
