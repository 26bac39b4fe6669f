/*
 * Keeps a relative-humidity day log from the fire panel as one entry per log slot and turns it
 * into chart points with computed timestamps. Subscribe watches the slot count and the newest-slot
 * index. The first count update creates or removes entries and then starts one subscription to the
 * time and value ranges. Callback sends every incoming element to the counter, the index and each
 * entry whose base address matches. Any entry change rebuilds RhSeries from UnFoldRingBuffer,
 * which orders slots newest first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;
using static LanriLin.Communication.Facp.DataElementAddress;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// Entries stays in slot order, so position i holds the entry whose address ends in index i;
    /// RhDayLogEntries and RhSeries are derived from it.
    /// </summary>
    public class CurrentConditionsRhDayLogData : BaseModel, INotifyCollectionChanged
    {
        private readonly IDataElementAddress _RhIndexDataElement;
        private readonly IDataElementAddress _RhValueDataElement;
        private readonly IDataElementAddress _RhValueEndAddress;
        private readonly IDataElementAddress _RhTimeDataElement;
        private readonly IDataElementAddress _RhTimeEndAddress;
        /// <summary>
        /// Set before the range subscription starts so later counter updates do not subscribe
        /// again; cleared on failure and on Unsubscribe.
        /// </summary>
        private bool _rangesSubscribed;
        private List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Last value received for the log's Index element; UnFoldRingBuffer treats it as the slot
        /// of the newest sample.
        /// </summary>
        private uint _index;
        private List<IDataElementRange> _ranges;

        public CurrentConditionsRhDayLogData() {
            RhSeries = new Steema.TeeChart.Styles.Line();
            Entries = new Collection<CurrentConditionsRhDayLogEntry>();

            // Only the counter and index are subscribed at first; the ranges follow once
            // OnCounterChanged has run.
            _subscriptionAddresses = new List<IDataElementAddress>(2) {
                Addresses.House.RHDaylog.NumberOf,
                Addresses.House.RHDaylog.Index,
            };

            _RhValueDataElement = Addresses.House.RHDaylog.Event.Time;
            _RhValueEndAddress = CreateRangeEndAddress(_RhValueDataElement, 2);

            _RhTimeDataElement = Addresses.House.RHDaylog.Event.Value;
            _RhTimeEndAddress = CreateRangeEndAddress(_RhTimeDataElement, 2);
            
            // Kept for Unsubscribe; SubscribeRanges builds an equal pair of ranges on its own.
            _ranges = new List<IDataElementRange> {
                new DataElementRange(_RhTimeDataElement, _RhTimeEndAddress),
                new DataElementRange(_RhValueDataElement, _RhValueEndAddress),
            };
        }

        private IDataElementAddress CounterAddress => Addresses.House.RHDaylog.NumberOf;
        private IDataElementAddress EntryBaseAddress => Addresses.House.RHDaylog.Event.Root;

        public Collection<CurrentConditionsRhDayLogEntry> Entries { get; }
        /// <summary>
        /// Recomputed on every read, and each read overwrites ActualTime on the returned entries.
        /// </summary>
        public List<CurrentConditionsRhDayLogEntry> RhDayLogEntries => UnFoldRingBuffer();
        public Steema.TeeChart.Styles.Series RhSeries { get; }

        private CurrentConditionsRhDayLogEntry CreateEntry(IDataElementAddress baseAddress) {
            return new CurrentConditionsRhDayLogEntry(baseAddress);
        }

        public override async Task Subscribe() {
            try {
                // Does nothing while disconnected; exceptions are swallowed, so a failed subscribe
                // leaves no subscription and gives no signal.
                if (App.FACPClient?.IsConnected != true) return;
                await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Runs as async void, so OnCounterChanged returns without waiting for it.
        /// </summary>
        private async void SubscribeRanges() {
            try {
                await App.CommunicationManager.Subscribe(new List<IDataElementRange> {
                    new DataElementRange(_RhTimeDataElement, _RhTimeEndAddress),
                    new DataElementRange(_RhValueDataElement, _RhValueEndAddress),
                }, Callback);
            }
            catch (Exception) {
                // Cleared so the next counter update tries the ranges again.
                _rangesSubscribed = false;
            }
        }

        public override async Task Unsubscribe() {
            try {
                if (App.FACPClient?.IsConnected != true) return;
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);
                await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                _rangesSubscribed = false;
            }
            catch (Exception) {
            }
        }

        private void OnCounterChanged(IDataElement dataElement) {
            int count = Entries.Count;
            int counter = BitConverter.ToInt32(dataElement.Value, 0);

            // Shrinking removes from the end and detaches the handler so dropped entries stop
            // redrawing the chart; for example, count 5 and counter 3 removes slots 4 and 3.
            if (count > counter) {
                for (int i = count - 1; i >= counter; i--) {
                    Entries[i].EntryChanged -= Entry_Changed;
                    Entries.RemoveAt(i);
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (count < counter) {
                // Growing copies the event root address and sets its last segment to the slot
                // number; for example, count 2 and counter 4 adds entries for slots 2 and 3.
                for (var i = count; i < counter; i++) {
                    IDataElementAddress address = new DataElementAddress(EntryBaseAddress);
                    address[^1].Index = (ushort)i;

                    CurrentConditionsRhDayLogEntry entry = CreateEntry(address);
                    entry.EntryChanged += Entry_Changed;
                    Entries.Add(entry);
                }
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            // The ranges are subscribed only after the first counter update, once the entries that
            // will take their values exist.
            if (_rangesSubscribed) return;
            _rangesSubscribed = true;
            SubscribeRanges();
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last) {
            try {
                IDataElementAddress address = dataElement.Address;
                // The three checks are not exclusive, so each element is tested against the
                // counter, the index and every entry.
                if (AreEqual(address, Addresses.House.RHDaylog.NumberOf, false)) {
                    OnCounterChanged(dataElement);
                }

                if (AreEqual(address, Addresses.House.RHDaylog.Index, false)) {
                    uint value = BitConverter.ToUInt32(dataElement.Value, 0);
                    _index = value;
                }

                foreach (CurrentConditionsRhDayLogEntry entry in Entries) {
                    // Only the leading segments are compared, so both the time and the value
                    // elements of a slot reach the same entry, which then decides which one it is.
                    if (AreEqual(address, entry.BaseAddress, 0, 3, false)) {
                        entry.TryUpdate(dataElement);
                    }
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Returns entries newest first, spaced ten minutes apart backwards from the newest
        /// timestamp. It walks down from _index to slot 1, then down from the last slot to _index +
        /// 1. Slot 0 is never included, and if _index is past the last slot the list is empty.
        /// </summary>
        private List<CurrentConditionsRhDayLogEntry> UnFoldRingBuffer() {

            var sampleInterval = 0;
            var seconds = 10 * 60;
            var dt = new DateTime(2009, 1, 1);

            var logEntries = new List<CurrentConditionsRhDayLogEntry>();
            if (Entries.Count <= 0) return logEntries;

            // Steps back past slots whose Time is still 0, stopping at slot 0. If _index is out of
            // range, dt keeps the fixed base date.
            if (_index <= Entries.Count - 1) {
                var index = (int)_index;
                while (Entries[index].Time == 0 && index > 0) {
                    index--;
                }

                dt = Entries[index].GetDateTime();
            }

            if (_index == Entries.Count - 1) {
                for (var i = (int)_index; i > 0; i--) { //without last
                    var entry = Entries[i];
                    entry.ActualTime = dt.AddSeconds(-1 * sampleInterval * seconds);
                    logEntries.Add(entry);
                    sampleInterval++;
                }
            }
            else if (_index < Entries.Count - 1 ) {
                // Example with 5 entries and _index 2: slots 2 and 1 get dt and dt−600 s, then the
                // wrap-around loop gives slots 4 and 3 dt−1200 s and dt−1800 s.
                for (var i = (int)_index; i > 0; i--) { //without last
                    var entry = Entries[i];
                    entry.ActualTime = dt.AddSeconds(-1 * sampleInterval * seconds);
                    logEntries.Add(entry);
                    sampleInterval++;
                }

                for (var i = Entries.Count-1; i > _index; i--) { //with last
                    var entry = Entries[i];
                    entry.ActualTime = dt.AddSeconds(-1 * sampleInterval * seconds);
                    logEntries.Add(entry);
                    sampleInterval++;
                }
            }

            return logEntries;
        }

        /// <summary>
        /// Rebuilds the whole series on every single time or value update. Walking the newest-first
        /// list backwards adds points oldest first, and slots with Time 0 are left out.
        /// </summary>
        private void Entry_Changed(object sender, EventArgs e) {
            RhSeries.Clear();
            var logEntries = RhDayLogEntries;
            for (int i = logEntries.Count - 1; i >= 0; i--) {
                if (logEntries[i].Time > 0)
                    RhSeries.Add(logEntries[i].ActualTime, logEntries[i].Value);
            }

            OnPropertyChanged();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) => CollectionChanged?.Invoke(this, e);
    }
}
