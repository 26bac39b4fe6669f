/*
 * Represents the second static pressure selection as a list item with on, off and average
 * temperatures. It is shown only while the controller reports it enabled. TryUpdate matches the
 * first two address levels against BaseAddress, then matches the SPSelect field, stores the
 * converted value and raises a property change. The on and off bounds are offsets from the set
 * temperature item. The off upper bound also follows this item's own on temperature.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesSecondStatPressureDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const int BaseAddressLength = 2;
        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        /// <summary>
        /// Both raw off offsets are negative, so off temperatures are kept below the reference they
        /// are added to.
        /// </summary>
        private const int OffMinDeviationRaw = -Constants._20_Fahrenheit_Rel;
        private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;
        /// <summary>
        /// False until a SecondSPEnabled element arrives, so the item starts hidden.
        /// </summary>
        private bool _selectedForAverage;

        public OutputsAndTemperaturesSecondStatPressureDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            OffTemperatureAddress = new DataElementAddress(BaseAddress, House.SPSelect.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.SPSelect.TempOn);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);
            Description = "Second Static Pressure";
            AllowVisible = false;
            AvgTempVisible = (!isCT2);
            OnTempVisible = true;
            OffTempVisible = true;
        }

        /// <summary>
        /// Equals OffMinValue plus OnMinDeviation, so the lowest allowed on temperature sits one on
        /// offset above the lowest allowed off temperature.
        /// </summary>
        public override double OnMinValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMinDeviation + OnMinDeviation;
        public override double OnMaxValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMaxDeviation;
        public override double OffMinValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMinDeviation;

        /// <summary>
        /// Follows this item's own current on temperature, so raising the on value also raises the
        /// off ceiling.
        /// </summary>
        public override double OffMaxValue => OnTemperature.GetValue() + OffMaxDeviation;

        public override bool Visible => _selectedForAverage;

        public override void TryUpdate(IDataElement value)
        {
            var address = value.Address;
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2, false))
            {
                // TempOn and TempOff are compared over one level, but AverageTemp.TempValue is
                // compared over two because it is nested deeper.
                if (DataElementAddress.AreEqual(address, House.SPSelect.TempOn, 2, 1, false))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false));
                    OnPropertyChanged("OnTemperature");
                }
                else if (DataElementAddress.AreEqual(address, House.SPSelect.TempOff, 2, 1, false))
                {
                    _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false));
                    // The off temperature change is announced under the name OffTemperatureText.
                    OnPropertyChanged("OffTemperatureText");
                }
                else if (DataElementAddress.AreEqual(address, House.SPSelect.AverageTemp.TempValue, 2, 2, false))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false);
                    OnPropertyChanged("AverageTemp");
                }
                else if (DataElementAddress.AreEqual(address, House.SPSelect.SecondSPEnabled, 2, 1, false))
                {
                    // Changing this flag raises a property change for Visible so a bound view updates.
                    _selectedForAverage = BitConverter.ToBoolean(value.Value, 0);
                    OnPropertyChanged("Visible");
                }
            }
        }
    }
}
