using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the set temperature curve: from day BPDay on, the set temperature is
    /// BPTemp (in the temperature unit shown). The editor writes both back through SendData.
    /// </summary>
    public class CurvesSetTemperatureEntry : System.ComponentModel.INotifyPropertyChanged
    {
        private int _BPNumber;
        private readonly DataInt _BPDay;
        private readonly DataDouble _BPTemp;
        private readonly IDataElement _BPDayDataElement, _BPTempDataElement;
        private readonly uint _index;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Address constructor: baseAddress is the bendpoint root with the bendpoint's index set
        /// in part 3.
        /// </summary>
        public CurvesSetTemperatureEntry(IDataElementAddress baseAddress)
        {
            _BPDayDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.DayNumber));
            _BPTempDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.TempValue));

            _index = baseAddress[3].Index;

            _BPDay = new DataInt(0, _BPDayDataElement, UnitType.Unitless);
            _BPTemp = new DataDouble(0, _BPTempDataElement, UnitType.TemperatureUnit, false);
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

        public DataDouble BPTemp => _BPTemp;

        /// <summary>
        /// A day of 1000 or more marks an unused bendpoint and shows "-".
        /// </summary>
        public string BPDayText => _BPDay.GetValue() >= 1000 ? "-" : _BPDay.GetValue().ToString();

        public string BPTempText => _BPTemp.ToString("F1");

        public void TryUpdate(IDataElement value)
        {
            var updateAddress = value.Address;

            if (DataElementAddress.AreEqual(updateAddress, _BPDayDataElement.Address))
            {
                _BPDay.SetValue(BitConverter.ToInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPDayText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPTempDataElement.Address))
            {
                // The controller holds hundredths of a degree Celsius; the value kept is in the
                // unit shown.
                _BPTemp.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false));
                OnPropertyChanged(nameof(BPTempText));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
