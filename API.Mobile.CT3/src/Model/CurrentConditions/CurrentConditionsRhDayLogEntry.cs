/*
 * Holds one relative-humidity log slot: its base address, the raw time in seconds and a humidity
 * value. TryUpdate matches incoming elements against the slot's time and value addresses, and
 * every match raises EntryChanged, which the owning log data uses to redraw its chart.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    public class CurrentConditionsRhDayLogEntry : INotifyPropertyChanged
    {
        public delegate void EntryChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Number of leading segments taken by the base address; TryUpdate compares only the one
        /// segment that follows them.
        /// </summary>
        private const int BaseAddressLength = 3;

        private readonly IDataElement _RHTimeDataElement;
        private readonly IDataElement _RHValueDataElement;

        public CurrentConditionsRhDayLogEntry(IDataElementAddress baseAddress) {
            BaseAddress = baseAddress;
            // These elements serve only as address templates for matching in TryUpdate; their
            // values are never read.
            _RHTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, Addresses.House.RHDaylog.Event.Time));
            _RHValueDataElement = new DataElement(new DataElementAddress(BaseAddress, Addresses.House.RHDaylog.Event.Value));
        }

        public IDataElementAddress BaseAddress { get; }
        public uint Index { get; internal set; }
        public uint Time { get; set; }
        public double Value { get; set; }
        public DateTime ActualTime { get; set; }

        public DateTime GetDateTime()
        {
            // Time counts seconds after a fixed base date; for example, Time 3600 gives one hour
            // after it.
            var dt = new DateTime(2009, 1, 1);
            return dt.AddSeconds((double) Time);
        }

        public void TryUpdate(IDataElement dataElement) {
            try {
                IDataElementAddress address = dataElement.Address;
                if (DataElementAddress.AreEqual(address, _RHTimeDataElement.Address, BaseAddressLength, 1, false)) {
                    Time = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnEntryChanged();
                }
                else if (DataElementAddress.AreEqual(address, _RHValueDataElement.Address, BaseAddressLength, 1, false)) {
                    uint value = BitConverter.ToUInt32(dataElement.Value, 0);
                    // Readings above 100 are dropped and the previous Value is kept, but
                    // EntryChanged still fires; a reading of 150, for example, leaves Value
                    // unchanged.
                    if (value <= 100) {
                        Value = value;
                    }
                    OnEntryChanged();
                }
            }
            catch (Exception) {
            }
        }

        public event EntryChangedEventHandler EntryChanged;

        protected virtual void OnEntryChanged() => EntryChanged?.Invoke(this, EventArgs.Empty);

        // property change
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
