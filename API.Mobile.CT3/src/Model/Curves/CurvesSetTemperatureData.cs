using Valroza.CT3.UI.Application.Model;
using System.Collections.ObjectModel;
using Steema.TeeChart.Styles;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// The set temperature curve: whether it is active, the current day (the chart marker) and
    /// its bendpoints, with TemperatureSeries holding (day, temperature) per used bendpoint.
    /// </summary>
    public class CurvesSetTemperatureData : CurvesBendPointData<CurvesSetTemperatureEntry>
    {
        public CurvesSetTemperatureData() : base(Addresses.House.SetpointTemperature.CurveActive,
            Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.Root, address => new CurvesSetTemperatureEntry(address),
            new[] { nameof(SetTempActiveUI), nameof(SetTempDay), nameof(SetTemperatureEntries) },
            new[] { Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.DayNumber, Addresses.House.SetpointTemperature.CurveSetTemp.Bendpoint.TempValue },
            entry => entry.BPTemp.GetValue())
        {
        }

        #region properties

        public DataBool SetTempActive => Active;

        /// <summary>
        /// The page's switch; it follows SetTempActive whenever the controller reports it.
        /// </summary>
        public bool SetTempActiveUI { get => ActiveUI; set => ActiveUI = value; }

        /// <summary>
        /// The house's current day, shown as the marker on the chart; the page edits it.
        /// </summary>
        public DataInt SetTempDay => Day;

        public Series TemperatureSeries => CurveSeries[0];

        public Collection<CurvesSetTemperatureEntry> SetTemperatureEntries => Entries;

        #endregion
    }
}
