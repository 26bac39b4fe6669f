using System;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// The temperature of each egg room temperature sensor (sensor pairs, each with its
    /// sensors), for the current-conditions egg room popup.
    /// </summary>
    public class CurrentConditionsEggRoomData : CurrentConditionsSensorValuesData
    {
        public CurrentConditionsEggRoomData()
            : base(new[] { Addr.Domain.EggRoomSensorPair.TempSensor.TempValue }, 1, 2)
        {
        }

        public void UpdateEggRoomTemperatureData(uint count)
        {
            SetCount(count);
        }

        public string[] GetEggRoomTemperatureValues()
        {
            return Values;
        }

        protected override string FormatSensor(int position, byte[][] values)
        {
            return (position + 1) + ": " + Text(values[0], v => UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(v, 0), false).ToString("F1") + " " +
                                                              UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)));
        }
    }
}
