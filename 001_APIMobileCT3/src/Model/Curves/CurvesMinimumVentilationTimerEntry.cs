using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the minimum ventilation timer curve: from day BPDay on, the timer runs
    /// BPOn seconds on and BPOff seconds off. The editor writes the three values back through
    /// SendData.
    /// </summary>
    public class CurvesMinimumVentilationTimerEntry : System.ComponentModel.INotifyPropertyChanged
    {
        private int _BPNumber;

        private readonly DataInt _BPDay;
        private readonly DataUInt _BPOn, _BPOff;

        private readonly IDataElement _BPDayDataElement, _BPOnDataElement, _BPOffDataElement;

        /// <summary>
        /// The bendpoint's index, taken from part 3 of the base address.
        /// </summary>
        private readonly uint _index;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Address constructor: baseAddress is the bendpoint root with the bendpoint's index set.
        /// </summary>
        public CurvesMinimumVentilationTimerEntry(IDataElementAddress baseAddress)
        {
            _BPDayDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.MVT.CurveMVT.Bendpoint.DayNumber));
            _BPOnDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.MVT.CurveMVT.Bendpoint.TimeValueON));
            _BPOffDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.MVT.CurveMVT.Bendpoint.TimeValueOFF));

            _index = baseAddress[3].Index;

            _BPDay = new DataInt(0, _BPDayDataElement, UnitType.Unitless);
            _BPOn = new DataUInt(0, _BPOnDataElement, UnitType.Unitless);
            _BPOff = new DataUInt(0, _BPOffDataElement, UnitType.Unitless);
        }

        public uint Index => _index;

        /// <summary>
        /// The bendpoint's position in day order, from 1; set by the curve after sorting.
        /// </summary>
        public int BPNumber
        {
            get { return _BPNumber; }
            set
            {
                if (value != _BPNumber)
                {
                    _BPNumber = value;
                    OnPropertyChanged(nameof(BPNumber));
                }
            }
        }

        public DataInt BPDay => _BPDay;

        public DataUInt BPOn => _BPOn;

        public DataUInt BPOff => _BPOff;

        /// <summary>
        /// A day of 1000 or more marks an unused bendpoint and shows "-".
        /// </summary>
        public string BPDayText => _BPDay.GetValue() >= 1000 ? "-" : _BPDay.GetValue().ToString();

        public string BPOnText => _BPOn.GetValue().ToString();

        public string BPOffText => _BPOff.GetValue().ToString();

        /// <summary>
        /// Takes the value when its address is one of this bendpoint's three; CT2 and CT3 houses
        /// use the same layout, so isCT2 changes nothing here.
        /// </summary>
        public void TryUpdate(IDataElement value, bool isCT2)
        {
            var updateAddress = value.Address;

            if (DataElementAddress.AreEqual(updateAddress, _BPDayDataElement.Address))
            {
                _BPDay.SetValue(BitConverter.ToInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPDayText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPOnDataElement.Address))
            {
                _BPOn.SetValue(BitConverter.ToUInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPOnText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPOffDataElement.Address))
            {
                _BPOff.SetValue(BitConverter.ToUInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPOffText));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
