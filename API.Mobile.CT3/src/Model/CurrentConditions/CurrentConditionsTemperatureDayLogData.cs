/*
 * Keeps an app-side copy of a temperature day log that the device stores as a ring buffer of
 * entries. Subscribe registers for the log's entry count and write index. Each count update in
 * Callback grows or shrinks Entries, and the first count update also subscribes to the per-entry
 * event ranges. Incoming elements are routed to the matching entry. Any entry change rebuilds
 * TemperatureSeries by unfolding the ring from the write index into newest-first order with
 * computed timestamps, and CollectionChanged fires with Reset whenever the entry count changes.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Steema.TeeChart.Styles;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class CurrentConditionsTemperatureDayLogData : BaseModel, INotifyCollectionChanged
    {
        private readonly IDataElementAddress _TemperatureIndexDataElement;
        private readonly IDataElementAddress _TemperatureValueDataElement;
        private readonly IDataElementAddress _TemperatureValueEndAddress;
        private readonly IDataElementAddress _TemperatureTimeDataElement;
        private readonly IDataElementAddress _TemperatureTimeEndAddress;

        /// <summary>
        /// Set before the range subscription starts, so later count updates don't subscribe again.
        /// It is cleared on failure or on Unsubscribe, so the next count update retries.
        /// </summary>
        private bool _rangesSubscribed;
        /// <summary>
        /// Only the count and index addresses are subscribed at first; the event ranges wait until
        /// entries exist.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// The write position reported by the device, read as unsigned 32-bit. UnFoldRingBuffer
        /// treats it as the newest slot.
        /// </summary>
        private uint _index;
        /// <summary>
        /// Two ranges, each from an event address to the end address that CreateRangeEndAddress
        /// derives with 2. They are subscribed in SubscribeRanges.
        /// </summary>
        private List<IDataElementRange> _ranges;

        public CurrentConditionsTemperatureDayLogData()
        {
            TemperatureSeries = new Line();
            Entries = new Collection<CurrentConditionsTemperatureDayLogEntry>();

            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                House.TemperatureDayLog.NumberOf,
                House.TemperatureDayLog.Index
            };
            _TemperatureValueDataElement = House.TemperatureDayLog.Event.Time;
            _TemperatureValueEndAddress = DataElementAddress.CreateRangeEndAddress(_TemperatureValueDataElement, 2);
            _TemperatureTimeDataElement = House.TemperatureDayLog.Event.Value;
            _TemperatureTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_TemperatureTimeDataElement, 2);

            _ranges = new List<IDataElementRange>() { new DataElementRange(_TemperatureTimeDataElement, _TemperatureTimeEndAddress), new DataElementRange(_TemperatureValueDataElement, _TemperatureValueEndAddress) };
        }

        #region Properties

        private IDataElementAddress CounterAddress => House.TemperatureDayLog.NumberOf;

        private IDataElementAddress EntryBaseAddress => House.TemperatureDayLog.Event.Root;

        public Collection<CurrentConditionsTemperatureDayLogEntry> Entries { get; }

        public uint NumberOfTemperaturesLogs { get; private set; }

        /// <summary>
        /// Recomputed on every read, and each read overwrites ActualTime on the entries it returns.
        /// </summary>
        public List<CurrentConditionsTemperatureDayLogEntry> TemperatureDayLogEntries => UnFoldRingBuffer();

        public Series TemperatureSeries { get; }

        #endregion Properties

        #region Member functions

        private CurrentConditionsTemperatureDayLogEntry CreateEntry(IDataElementAddress baseAddress)
        {
            return new CurrentConditionsTemperatureDayLogEntry(baseAddress);
        }

        public override async Task Subscribe()
        {
            try
            {
                // A null client or a lost connection skips subscribing without an error.
                if ((App.FACPClient?.IsConnected ?? false))
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs as async void from OnCounterChanged, so the caller does not wait for it and
        /// failures surface only in this catch.
        /// </summary>
        private async void SubscribeRanges()
        {
            try
            {
                await App.CommunicationManager.Subscribe(_ranges, Callback);
            }
            catch (Exception ex)
            {
                _rangesSubscribed = false;
            }

        }

        public override async Task Unsubscribe()
        {
            try
            {
                if ((App.FACPClient?.IsConnected ?? false))
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                    // After a later Subscribe, the next count update registers the ranges again.
                    _rangesSubscribed = false;
                }
            }
            catch (Exception ex)
            {

            }

        }

        private void OnCounterChanged(IDataElement dataElement)
        {
            int elementsInCollection = Entries.Count;
            // The first four bytes of the value are read as a signed count.
            int counterValue = BitConverter.ToInt32(dataElement.Value, 0);

            // Example: with 5 entries and a count of 3, indices 4 and 3 are removed from the end.
            // Each is unhooked first so a removed entry can no longer rebuild the series.
            if (elementsInCollection > counterValue)
            {
                for (int index = elementsInCollection - 1; index >= counterValue; index--)
                {
                    Entries[index].EntryChanged -= Entry_Changed;
                    Entries.RemoveAt(index);
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (elementsInCollection < counterValue)
            {
                for (int index = elementsInCollection; index < counterValue; index++)
                {
                    // The address is built from the event root with its last component's index set
                    // to the slot number, so slot 7 addresses event 7.
                    var address = new DataElementAddress(EntryBaseAddress);
                    address[address.Count - 1].Index = (ushort)index;

                    var tempLog = CreateEntry(address);
                    tempLog.EntryChanged += Entry_Changed;
                    Entries.Add(tempLog);
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            // Ranges are subscribed only after the first count arrives, so entries already exist
            // to receive their values.
            if (_rangesSubscribed)
            {
                return;
            }

            _rangesSubscribed = true;
            SubscribeRanges();
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                IDataElementAddress dataElementAddress = dataElement.Address;
                // The count, index and entry checks are separate ifs, so each element goes through
                // every test.
                if (DataElementAddress.AreEqual(dataElementAddress, House.TemperatureDayLog.NumberOf, false))
                {
                    OnCounterChanged(dataElement);
                }

                if (DataElementAddress.AreEqual(dataElementAddress, House.TemperatureDayLog.Index, false))
                {
                    uint index = BitConverter.ToUInt32(dataElement.Value, 0);
                    _index = index;
                }

                // Each element is offered to every entry whose base address matches it under
                // AreEqual with 0 and 3. The entry then tells time from value itself.
                foreach (CurrentConditionsTemperatureDayLogEntry temp in Entries)
                {
                    if (DataElementAddress.AreEqual(dataElementAddress, temp.BaseAddress, 0, 3, false))
                    {
                        temp.TryUpdate(dataElement);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private List<CurrentConditionsTemperatureDayLogEntry> UnFoldRingBuffer()
        {
            int counter = 0;
            int seconds = 10 * 60;//10 minutes
            // The default newest timestamp, used when _index lies outside Entries.
            DateTime last = new DateTime(2009, 1, 1);

            List<CurrentConditionsTemperatureDayLogEntry> actual = new List<CurrentConditionsTemperatureDayLogEntry>();
            if (Entries.Count <= 0)
                return actual;

            // When _index lies inside Entries, the newest timestamp comes from slot _index, or
            // from the nearest lower slot with a nonzero Time, stopping at slot 0.
            if (_index <= Entries.Count - 1)// all 600 elements not done yet 
            {
                int indexer = (int)_index;
                while (Entries[indexer].Time == 0 && indexer > 0) indexer--;

                last = Entries[indexer].GetDateTime();
            }

            // When _index is the last slot, the list walks down from it. Each step back moves
            // ActualTime 600 seconds earlier.
            if (_index == Entries.Count - 1)//all elements are done (including 0) 
            {
                for (int index = (int)_index; index > 0; index--)
                {
                    CurrentConditionsTemperatureDayLogEntry val = Entries[index];
                    val.ActualTime = last.AddSeconds((double)(-1 * counter * seconds));
                    actual.Add(val);
                    counter++;
                }
            }
            else if (_index < Entries.Count - 1)//first the part thats under it ==> DO IT REVERSED! 
            {
                for (int index = (int)_index; index > 0; index--)
                {
                    CurrentConditionsTemperatureDayLogEntry val = Entries[index];
                    val.ActualTime = last.AddSeconds((double)(-1 * counter * seconds));
                    actual.Add(val);
                    counter++;
                }

                for (int index = Entries.Count - 1; index > (int)_index; index--)
                {
                    CurrentConditionsTemperatureDayLogEntry val = Entries[index];
                    val.ActualTime = last.AddSeconds((double)(-1 * counter * seconds));
                    actual.Add(val);
                    counter++;
                }
            }

            return actual;
        }

        /// <summary>
        /// Walks the newest-first list backwards so the series is filled oldest first. Slots whose
        /// Time is still 0 are left out.
        /// </summary>
        private void Entry_Changed(object sender, EventArgs e)
        {
            TemperatureSeries.Clear();
            var entries = TemperatureDayLogEntries;
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                if (entries[i].Time > 0)
                    TemperatureSeries.Add(entries[i].ActualTime, entries[i].Value);
            }
            // Raised under this method's own name rather than a property name.
            OnPropertyChanged(nameof(Entry_Changed));
        }
        #endregion Member functions

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// Raised only with Reset, from OnCounterChanged.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null) handler(this, e);
        }
    }
}
