/*
 * Lists each drinker pressure sensor received as "N: value unit", where N is the sensor's position
 * in index order counted from 1. The values come from the base class's ranges over address part 1.
 */
using System;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// The pressure of each drinker (PDS) pressure sensor, for the current-conditions drinker
    /// pressure popup.
    /// </summary>
    public class CurrentConditionsDrinkerPressureData : CurrentConditionsSensorValuesData
    {
        public CurrentConditionsDrinkerPressureData()
            : base(new[] { Addr.Domain.DrinkerPressureSensor.DrinkerPressureValue }, 1)
        {
        }

        /// <summary>
        /// No method here calls SetCount, so Count keeps its initial value and every sensor
        /// received is listed.
        /// </summary>
        public string[] GetPdsPressureValues()
        {
            return Values;
        }

        protected override string FormatSensor(int position, byte[][] values)
        {
            // A sensor whose value has not arrived shows "--" in place of the converted pressure
            // and unit.
            return (position + 1) + ": " + Text(values[0], v => UnitConverter.ConvertWaterPressureToUI(BitConverter.ToInt32(v, 0)) + " " +
                                                              UnitConverterHelpers.UnitToString(typeof(WaterPressureUnit)));
        }
    }
}
