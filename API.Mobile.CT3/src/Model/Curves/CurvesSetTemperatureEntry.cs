using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the set temperature curve: from day BPDay on, the set temperature is
    /// BPTemp (in the temperature unit shown). The editor writes both back through SendData.
    /// </summary>
    public class CurvesSetTemperatureEntry : CurvesBendPointEntry
    {
        private readonly DataDouble _BPTemp;

        public CurvesSetTemperatureEntry(IDataElementAddress baseAddress)
            : base(baseAddress, Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.DayNumber)
        {
            // The controller holds hundredths of a degree Celsius; the value kept is in the unit
            // shown.
            _BPTemp = new DataDouble(0, Track(baseAddress, Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.TempValue,
                bytes => _BPTemp.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(bytes, 0), false)), nameof(BPTempText)), UnitType.TemperatureUnit, false);
        }

        public DataDouble BPTemp => _BPTemp;

        public string BPTempText => _BPTemp.ToString("F1");
    }
}
