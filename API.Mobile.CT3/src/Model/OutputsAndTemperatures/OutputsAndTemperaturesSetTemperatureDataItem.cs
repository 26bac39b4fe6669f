/*
 * Holds the set temperature, which is the reference value that most other items in the list add
 * their offsets to when computing bounds. Its base address has a single level, so TryUpdate
 * compares only level 0 against BaseAddress and then compares the field over levels 1 and 2. The
 * setpoint fills the on temperature. The ventilation mode temperature fills the average
 * temperature.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesSetTemperatureDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const int BaseAddressLength = 1;

        /// <summary>
        /// Upper limit as a raw absolute temperature, converted for display in OnMaxValue.
        /// </summary>
        private const int OnMaxTemperatureRaw = Constants._120_Fahrenheit_Abs;

        public OutputsAndTemperaturesSetTemperatureDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), 0, 0, 0, 0)
        {
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.SetpointTemperature.Setpoint);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            Description = "Set Temperature";
            AllowVisible = false;
            AvgTempVisible = true;
            OnTempVisible = true;
            OffTempVisible = false;
        }

        /// <summary>
        /// The range runs from raw 0 to the raw upper limit, both converted as absolute values, so
        /// it does not depend on any other item.
        /// </summary>
        public override double OnMinValue => UnitConverter.ConvertTemperatureToUI(0, false);
        public override double OnMaxValue => UnitConverter.ConvertTemperatureToUI(OnMaxTemperatureRaw, false);
        public override double OffMinValue => 0;
        public override double OffMaxValue => 0;

        public override void TryUpdate(IDataElement dataElement)
        {
            var address = dataElement.Address;

            // A single-level base, so only level 0 must match.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, 1, false))
            {
                if (DataElementAddress.AreEqual(address, House.SetpointTemperature.Setpoint, 1, 2, false))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                    OnPropertyChanged("OnTemperature");
                }
                else if (DataElementAddress.AreEqual(address, House.VentilationMode.TempValue, 1, 2, false))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    OnPropertyChanged("AverageTemp");
                }
            }
        }
    }
}
