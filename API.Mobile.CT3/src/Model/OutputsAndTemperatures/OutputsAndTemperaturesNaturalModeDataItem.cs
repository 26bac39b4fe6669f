/*
 * Represents the natural ventilation mode as a list item with an allowed flag, an on temperature
 * and an average temperature. TryUpdate fills these from data elements whose first two levels
 * match BaseAddress. The field part of each address is compared over two levels, because the
 * NaturalModeTemp fields sit one level deeper. Its on-temperature range is tied to the set
 * temperature item and capped again by the tunnel mode item, both read from
 * App.OutputsAndTemperaturesData.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesNaturalModeDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const int BaseAddressLength = 2;
        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        // ReSharper disable once InconsistentNaming
        private const int OnMaxDeviationTunnelMode = -Constants._0_5_Fahrenheit_Rel;
        // ReSharper disable once InconsistentNaming
        private readonly double _onMaxDeviationNaturalMode;

        public OutputsAndTemperaturesNaturalModeDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool IsCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, 0, 0)
        {
            _onMaxDeviationNaturalMode = UnitConverter.ConvertTemperatureToUI(OnMaxDeviationTunnelMode, true);
            AllowedAddress = new DataElementAddress(BaseAddress, House.VentilationMode.NaturalModeTemp.Allowed);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.VentilationMode.NaturalModeTemp.TempOn);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _allowed = new DataBool(false, _allowedDataElement);
            Description = "Natural";
            AllowVisible = true;
            AvgTempVisible = (!IsCT2);
            OnTempVisible = true;
            OffTempVisible = false;
        }

        public override double OnMinValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation;
        /// <summary>
        /// Uses the lower of two caps. The first is the set temperature plus OnMaxDeviation, and
        /// the second is the tunnel temperature plus the converted tunnel offset. For example, if
        /// the first sum is 100 and the second is 79.5, the bound is 79.5.
        /// </summary>
        public override double OnMaxValue => Math.Min(App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMaxDeviation, App.OutputsAndTemperaturesData.TunnelModeDataItem.OnTemperature.GetValue() + _onMaxDeviationNaturalMode);
        public override double OffMinValue => 0;
        public override double OffMaxValue => 0;

        /// <summary>
        /// There is no exception handling here, so a decode error such as a too-short value reaches
        /// the caller.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement)
        {
            var address = dataElement.Address;
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2, false))
            {
                // Compares levels 2 and 3 of the address, covering the nested NaturalModeTemp
                // field path.
                if (DataElementAddress.AreEqual(address, House.VentilationMode.NaturalModeTemp.TempOn, 2, 2, false))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                    OnPropertyChanged("OnTemperature");
                }
                else if (DataElementAddress.AreEqual(address, House.VentilationMode.NaturalModeTemp.Allowed, 2, 2, false))
                {
                    _allowed.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    // A change to the allowed flag rebuilds the Timer text through
                    // SetTimerDisplay.
                    Timer = SetTimerDisplay();
                }
                else if (DataElementAddress.AreEqual(address, House.VentilationMode.NaturalModeTemp.AverageTemp.TempValue, 2, 2, false))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    OnPropertyChanged("AverageTemp");
                }
            }
        }
    }
}
