/*
 * Formats each auxiliary temperature sensor received as a line of resource text, position and
 * converted temperature. The base class gathers the values over address part 1, and
 * UpdateAuxTemperatureData caps how many lines are shown.
 */
using System;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// The temperature of each auxiliary temperature sensor, for the current-conditions
    /// auxiliary temperature popup.
    /// </summary>
    public class CurrentConditionsAuxTemperatureData : CurrentConditionsSensorValuesData
    {
        public CurrentConditionsAuxTemperatureData()
            : base(new[] { Addr.Domain.AuxTempSensor.TempValue }, 1)
        {
        }

        public void UpdateAuxTemperatureData(uint count)
        {
            SetCount(count);
        }

        public string[] GetAuxTemperatureData()
        {
            return Values;
        }

        protected override string FormatSensor(int position, byte[][] values)
        {
            // The number is the list position plus 1, not the address index: sensors received at
            // indexes 0 and 3 show as 1 and 2. The temperature has one decimal, and a missing
            // value shows "--".
            return Resx.AppResources.CurrentConditions_AuxiliaryData_Temperature_SensorText + " " + (position + 1) + ": " +
                   Text(values[0], v => UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(v, 0), false).ToString("F1") + " " +
                                        UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)));
        }
    }
}
