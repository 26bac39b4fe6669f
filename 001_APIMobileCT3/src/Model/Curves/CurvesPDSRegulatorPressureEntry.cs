using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the PDS regulator (drinker) pressure curve: from day BPDay on, the
    /// regulator is set to BPRegulatorPressure, a water column height in the length unit shown.
    /// </summary>
    public class CurvesPDSRegulatorPressureEntry : System.ComponentModel.INotifyPropertyChanged
    {
        private int _BPNumber;
        private readonly DataInt _BPDay;
        private readonly DataUInt _BPRegulatorPressure;
        private readonly IDataElement _BPDayDataElement, _BPRegulatorPressureDataElement;
        private readonly uint _index;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An entry bound to no bendpoint, the editor's starting value.
        /// </summary>
        public CurvesPDSRegulatorPressureEntry()
        {
            _BPDay = new DataInt();
            _BPRegulatorPressure = new DataUInt();
        }

        /// <summary>
        /// Address constructor: baseAddress is the bendpoint root with the bendpoint's index set
        /// in part 3.
        /// </summary>
        public CurvesPDSRegulatorPressureEntry(IDataElementAddress baseAddress)
        {
            _BPDayDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DayNumber));
            _BPRegulatorPressureDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DrinkerRegulatorValue));

            _index = baseAddress[3].Index;

            _BPDay = new DataInt(0, _BPDayDataElement, UnitType.Unitless);
            _BPRegulatorPressure = new DataUInt(0, _BPRegulatorPressureDataElement, UnitType.LengthUnit);
        }

        public uint Index => _index;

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

        public DataUInt BPRegulatorPressure => _BPRegulatorPressure;

        public string BPDayText => _BPDay.GetValue() >= 1000 ? "-" : _BPDay.GetValue().ToString();

        public string BPRegulatorPressureText => _BPRegulatorPressure.GetValue().ToString();

        public void TryUpdate(IDataElement value)
        {
            if (_BPDayDataElement == null)
            {
                return;
            }
            var updateAddress = value.Address;

            if (DataElementAddress.AreEqual(updateAddress, _BPDayDataElement.Address))
            {
                _BPDay.SetValue(BitConverter.ToInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPDayText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPRegulatorPressureDataElement.Address))
            {
                // The controller holds millimetres; the value kept is in the length unit shown.
                _BPRegulatorPressure.SetValue((uint)Math.Round(UnitConverter.ConvertLengthToUI(BitConverter.ToUInt32(value.Value, 0))));
                OnPropertyChanged(nameof(BPRegulatorPressureText));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
