/*
 * Represents one minimum variable-speed fan setting as a list item. It keeps its on temperature,
 * average temperature, output assignment and linked timer in step with controller data elements.
 * TryUpdate matches the first two address levels against BaseAddress and the third against a
 * VariableFan field, then decodes the 32-bit value and raises the matching property change. The on
 * range sits between the set temperature item and the maximum variable-speed item at the same
 * Index, both read from App.OutputsAndTemperaturesData each time a bound is read.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesMinVariableSpeedDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const int BaseAddressLength = 2;
        /// <summary>
        /// The negation of the max item's raw min deviation, so the two items' bounds are offset
        /// from each other's on temperature in opposite directions.
        /// </summary>
        private const int OnMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;
        private const int OnMinDeviationRaw = 0;

        public OutputsAndTemperaturesMinVariableSpeedDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, 0, 0)
        {
            // BaseAddress has two levels, so the field becomes the third level that TryUpdate
            // compares at position 2.
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.VariableFan.TempMin);
            TimerUsedAddress = new DataElementAddress(BaseAddress, House.VariableFan.TimerLink);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            // Starts at -1 until a TimerLink element arrives.
            _timerUsed = new DataInt(-1, _timerUsedDataElement, UnitType.Unitless);
            Description = "Min Var Speed " + (Index + 1);
            AllowVisible = false;
            AvgTempVisible = (!isCT2);
            OnTempVisible = true;
            OffTempVisible = false;
        }

        /// <summary>
        /// Lower bound follows the set temperature item's current on value plus OnMinDeviation.
        /// </summary>
        public override double OnMinValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation;
        /// <summary>
        /// Upper bound is the max item's on temperature at the same Index plus OnMaxDeviation, or 0
        /// when that entry is null.
        /// </summary>
        public override double OnMaxValue => App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[Index] != null ? App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[Index].OnTemperature.GetValue() + OnMaxDeviation : 0;
        public override double OffMinValue => 0;
        public override double OffMaxValue => 0;

        public override void TryUpdate(IDataElement value)
        {
            var address = value.Address;

            // Decode exceptions are caught and ignored; an assignment made before the throw
            // remains.
            try
            {
                if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2, false))
                {
                    if (DataElementAddress.AreEqual(address, House.VariableFan.AnOut, 2, 1, false))
                    {
                        OutputAssigned = (BitConverter.ToUInt32(value.Value, 0) != 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFan.TempMin, 2, 1, false))
                    {
                        _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false));
                        if (Index == 0 && App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0] != null)
                        {
                            App.OutputsAndTemperaturesData.MinVariableSpeedDataItems[0].OnTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false));
                        }
                        OnPropertyChanged("OnTemperature");
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFan.Control_Temp, 2, 1, false))
                    {
                        _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0), false);
                        OnPropertyChanged("AverageTemp");
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFan.TimerLink, 2, 1, false))
                    {
                        // The raw link value is stored first, because SetTimerDisplay builds the
                        // Timer text after it.
                        _timerUsed.SetValue(BitConverter.ToInt32(value.Value, 0));
                        Timer = SetTimerDisplay();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
