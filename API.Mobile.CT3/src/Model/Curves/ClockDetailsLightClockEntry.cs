/*
 * Holds one event of a light clock bend point and decodes incoming device data elements into it.
 * The constructor builds four element addresses from the event templates, giving each the index at
 * position 1 of the base address and the given event index at position 3. StoreValue matches each
 * incoming element against those addresses and stores the decoded value. Updated reports once
 * whether any value arrived since it was last read, and CompareTo orders entries by start time.
 */
using LanriLin.Communication.Facp;
using System;

using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Curves
{
    class ClockDetailsLightClockEntry
    {
        #region Constructors
        #region Public
        /// <summary>
        /// baseAddress supplies the index copied into position 1 and is kept for the prefix check
        /// in StoreValue. elementIndex goes into position 3 of every event address, so entries
        /// built with different elementIndex values never claim the same element.
        /// </summary>
        public ClockDetailsLightClockEntry(IDataElementAddress baseAddress, ushort elementIndex)
        {
            this.BaseAddress = baseAddress;

            // All four templates get the same two indices. StoreValue can then tell them apart
            // only by the part of the address from _StartIndex on.
            _timeStartDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.LightClock.BendPoint.Event.TimeStart);
            _timeStartDataElement.Address[1].Index = baseAddress[1].Index;
            _timeStartDataElement.Address[3].Index = elementIndex;

            _relayOnOffDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.LightClock.BendPoint.Event.RelayOnOff);
            _relayOnOffDataElement.Address[1].Index = baseAddress[1].Index;
            _relayOnOffDataElement.Address[3].Index = elementIndex;

            _timeRiseSetDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.LightClock.BendPoint.Event.TimeRiseSet);
            _timeRiseSetDataElement.Address[1].Index = baseAddress[1].Index;
            _timeRiseSetDataElement.Address[3].Index = elementIndex;

            _dimPercentageDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.LightClock.BendPoint.Event.DimmerPercentage);
            _dimPercentageDataElement.Address[1].Index = baseAddress[1].Index;
            _dimPercentageDataElement.Address[3].Index = elementIndex;

            // TimeStart is kept as a plain uint, while these three wrap their element so each
            // carries a value together with its address. All start at false or 0 until StoreValue
            // receives data.
            _relayOnOff = new DataBool(false, _relayOnOffDataElement);
            _dimmerPercentage = new DataUInt(0, _dimPercentageDataElement, UnitType.Unitless);
            _timeRiseSet = new DataUInt(0, _timeRiseSetDataElement, UnitType.Unitless);
        }
        #endregion
        #endregion

        #region Properties
        #region Public
        /// <summary>
        /// Read-and-clear: the getter returns whether StoreValue stored anything since the last
        /// read and resets the flag, so a second read straight after returns false.
        /// </summary>
        public bool Updated
        {
            get
            {
                bool updated = _updated;
                _updated = false;
                return updated;
            }
        }
        public uint TimeStart { get { return _timeStart; } }
        public DataBool RelayOnOff { get { return _relayOnOff; } }
        /// <summary>
        /// Plain copy of the relay state that StoreValue overwrites with each received relay value;
        /// setting it does not change RelayOnOff.
        /// </summary>
        public bool RelayOnOffUI { get; set; }
        public DataUInt TimeRiseSet { get { return _timeRiseSet; } }
        public DataUInt DimmerPercentage { get { return _dimmerPercentage; } }
        public bool AnOutAssigned { get { return _anOutAssigned; } set { _anOutAssigned = value; } }
        public bool RelayAssigned { get { return _relayAssigned; } set { _relayAssigned = value; } }
        #endregion
        #endregion

        #region Methods
        #region Public
        /// <summary>
        /// Orders by TimeStart ascending: an entry starting at 300 compared with one starting at
        /// 600 gives -1. Equal times, null, or an object that is not a ClockDetailsLightClockEntry
        /// give 0.
        /// </summary>
        public int CompareTo(object obj)
        {
            ClockDetailsLightClockEntry compareTo = obj as ClockDetailsLightClockEntry;
            int returnValue = 0;
            if(compareTo != null)
            {
                if(compareTo.TimeStart > TimeStart)
                {
                    returnValue = -1;
                }
                else if(compareTo.TimeStart < TimeStart)
                {
                    returnValue = 1;
                }
            }

            return returnValue;
        }
        #endregion

        #region Protected
        /// <summary>
        /// Returns false when the element does not belong to this entry, so a caller can offer it
        /// elsewhere. Each recognized element also sets the Updated flag.
        /// </summary>
        protected bool StoreValue(IDataElement value)
        {
            bool recognized = true;
            IDataElementAddress valueAddress = value.Address;
            // The address prefix before _StartIndex must match the base address before the
            // event-specific part is compared.
            if (DataElementAddress.AreEqual(valueAddress, BaseAddress, 0, _StartIndex))
            {
                if(DataElementAddress.AreEqual(valueAddress, _timeStartDataElement.Address, _StartIndex, 1))
                {
                    // BitConverter needs at least four bytes from offset 0 and throws on a shorter
                    // Value.
                    _timeStart = BitConverter.ToUInt32(value.Value, 0);
                    _updated = true;
                }
                else if(DataElementAddress.AreEqual(valueAddress, _relayOnOffDataElement.Address, _StartIndex, 1))
                {
                    // Any nonzero first byte reads as true.
                    _relayOnOff.SetValue(BitConverter.ToBoolean(value.Value, 0));
                    RelayOnOffUI = _relayOnOff.GetValue();
                    _updated = true;
                }
                else if(DataElementAddress.AreEqual(valueAddress, _timeRiseSetDataElement.Address, _StartIndex, 1))
                {
                    _timeRiseSet.SetValue(BitConverter.ToUInt32(value.Value, 0));
                    _updated = true;
                }
                else if(DataElementAddress.AreEqual(valueAddress, _dimPercentageDataElement.Address, _StartIndex, 1))
                {
                    // The raw value is divided by 10 with integer division, dropping the
                    // remainder: 755 becomes 75.
                    _dimmerPercentage.SetValue(BitConverter.ToUInt32(value.Value, 0) / 10);
                    _updated = true;
                }
                else
                {
                    recognized = false;
                }
            }
            else
            {
                recognized = false;
            }

            return recognized;
        }
        #endregion
        #endregion

        #region Fields
        #region Private
        /// <summary>
        /// Address position where the shared base prefix ends and the event-specific part begins.
        /// </summary>
        private const int _StartIndex = 4;

        private readonly IDataElement _timeStartDataElement;
        private readonly IDataElement _relayOnOffDataElement;
        private readonly IDataElement _timeRiseSetDataElement;
        private readonly IDataElement _dimPercentageDataElement;

        private uint _timeStart = 0;
        private DataBool _relayOnOff;
        private DataUInt _timeRiseSet;
        private DataUInt _dimmerPercentage;

        private bool _anOutAssigned;
        private bool _relayAssigned;

        private bool _updated = false;

        private IDataElementAddress BaseAddress;
        #endregion
        #endregion
    }
}
