/*
 * Holds one slot of the temperature day log: its base address, the raw time in seconds and the
 * temperature converted for display. TryUpdate receives a data element that the owner has already
 * matched to this slot. It uses the address component after the base to tell time from value,
 * decodes the value and raises EntryChanged. ActualTime is set from outside when the owner unfolds
 * the ring buffer.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class CurrentConditionsTemperatureDayLogEntry : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// The number of leading address components that identify the slot. TryUpdate compares the
        /// one component that follows them.
        /// </summary>
        private const int BaseAddressLength = 3;
        /// <summary>
        /// These elements are used only for their addresses, each built by joining the slot base
        /// address with the time or value event address.
        /// </summary>
        private readonly IDataElement _TempTimeDataElement;
        private readonly IDataElement _TempValueDataElement;

        #endregion Fields

        #region Constructors

        public CurrentConditionsTemperatureDayLogEntry(IDataElementAddress baseAddress)
        {
            BaseAddress = baseAddress;
            _TempTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, House.TemperatureDayLog.Event.Time), null);
            _TempValueDataElement = new DataElement(new DataElementAddress(BaseAddress, House.TemperatureDayLog.Event.Value), null);
        }

        #endregion Constructors

        #region Properties

        public IDataElementAddress BaseAddress { get; }

        public uint Index { get; internal set; }

        /// <summary>
        /// Seconds counted from the reference in GetDateTime. The owner treats 0 as a slot not yet
        /// written.
        /// </summary>
        public uint Time { get; set; }

        public double Value { get; set; }

        /// <summary>
        /// Set by the owner's unfold step, never by this class.
        /// </summary>
        public DateTime ActualTime { get; set; }
        #endregion Properties

        #region Member functions

        public DateTime GetDateTime()
        {
            // Example: a Time of 86400 gives one day after this reference.
            DateTime reference = new DateTime(2009, 1, 1);
            return reference.AddSeconds(Time);
        }

        public void TryUpdate(IDataElement dataElement)
        {
            try
            {
                IDataElementAddress dataElementAddress = dataElement.Address;
                if (DataElementAddress.AreEqual(dataElementAddress, _TempTimeDataElement.Address, BaseAddressLength, 1, false))
                {
                    // Read as unsigned 32-bit from the first four bytes.
                    Time = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnEntryChanged();
                }
                else if (DataElementAddress.AreEqual(dataElementAddress, _TempValueDataElement.Address, BaseAddressLength, 1, false))
                {
                    // The raw value is read as signed 32-bit so temperatures below zero keep their
                    // sign, then UnitConverter converts it to the UI unit.
                    Value = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    // Each field update raises EntryChanged once, so a time and a value arriving
                    // for one slot rebuild the owner's series twice.
                    OnEntryChanged();
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion Member functions

        #region Events

        #region Entry Changed event

        public delegate void EntryChangedEventHandler(object sender, EventArgs e);

        public event EntryChangedEventHandler EntryChanged;

        protected virtual void OnEntryChanged()
        {
            // Reading the event into a local first keeps the null check and the call on the same
            // delegate.
            EntryChangedEventHandler handler = EntryChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Property Changed event

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #endregion Events
    }
}
