/*
 * Formats each drinker temperature sensor received as one popup line. The base class collects the
 * values over address part 1, and UpdatePDSTemperatureData caps the number of lines.
 */
using System;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// The temperature of each drinker (PDS) temperature sensor, for the current-conditions
    /// drinker temperature popup.
    /// </summary>
    public class CurrentConditionsDrinkerTemperatureData : CurrentConditionsSensorValuesData
    {
        public CurrentConditionsDrinkerTemperatureData()
            : base(new[] { Addr.Domain.DrinkerTempSensor.TempValue }, 1)
        {
        }

        public void UpdatePDSTemperatureData(uint count)
        {
            // Example: with sensors 0, 1 and 4 received and a count of 2, only the lines for
            // sensors 0 and 1 are listed.
            SetCount(count);
        }

        public string[] GetPdsTemperatureValues()
        {
            return Values;
        }

        protected override string FormatSensor(int position, byte[][] values)
        {
            // The temperature has one decimal place, and a sensor whose value has not arrived
            // shows "--".
            return (position + 1) + ": " + Text(values[0], v => UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(v, 0), false).ToString("F1") + " " +
                                                              UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)));
        }
    }
}
