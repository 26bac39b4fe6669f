using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the water flow alarm curve: from day BPDay on, a water flow below BPLow
    /// or above BPHigh raises the alarm.
    /// </summary>
    public class CurvesWaterflowAlarmEntry : System.ComponentModel.INotifyPropertyChanged
    {
        private int _BPNumber;
        private readonly DataInt _BPDay;
        private readonly DataUInt _BPLow, _BPHigh;
        private readonly IDataElement _BPDayDataElement, _BPLowDataElement, _BPHighDataElement;
        private readonly uint _index;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An entry bound to no bendpoint, the editor's starting value.
        /// </summary>
        public CurvesWaterflowAlarmEntry()
        {
            _BPDay = new DataInt();
            _BPLow = new DataUInt();
            _BPHigh = new DataUInt();
        }

        /// <summary>
        /// Address constructor: baseAddress is the bendpoint root with the bendpoint's index set
        /// in part 3.
        /// </summary>
        public CurvesWaterflowAlarmEntry(IDataElementAddress baseAddress)
        {
            _BPDayDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.DayNumber));
            _BPLowDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MinFlow));
            _BPHighDataElement = new DataElement(new DataElementAddress(baseAddress, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MaxFlow));

            _index = baseAddress[3].Index;

            _BPDay = new DataInt(0, _BPDayDataElement, UnitType.Unitless);
            _BPLow = new DataUInt(0, _BPLowDataElement, UnitType.Unitless);
            _BPHigh = new DataUInt(0, _BPHighDataElement, UnitType.Unitless);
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

        public DataUInt BPLow => _BPLow;

        public DataUInt BPHigh => _BPHigh;

        public string BPDayText => _BPDay.GetValue() >= 1000 ? "-" : _BPDay.GetValue().ToString();

        public string BPLowText => _BPLow.GetValue().ToString();

        public string BPHighText => _BPHigh.GetValue().ToString();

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
            else if (DataElementAddress.AreEqual(updateAddress, _BPLowDataElement.Address))
            {
                _BPLow.SetValue(BitConverter.ToUInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPLowText));
            }
            else if (DataElementAddress.AreEqual(updateAddress, _BPHighDataElement.Address))
            {
                _BPHigh.SetValue(BitConverter.ToUInt32(value.Value, 0));
                OnPropertyChanged(nameof(BPHighText));
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
