using Valroza.CT3.UI.Application.Model;
using System.Collections.ObjectModel;
using Steema.TeeChart.Styles;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// The PDS regulator (drinker) pressure curve: whether it is active, the current day (the
    /// chart marker) and its bendpoints, with PressureSeries holding (day, pressure) per used
    /// bendpoint.
    /// </summary>
    public class CurvesPDSRegulatorPressureData : CurvesBendPointData<CurvesPDSRegulatorPressureEntry>
    {
        public CurvesPDSRegulatorPressureData() : base(Addresses.House.PDSControl.CurveActive,
            Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.Root, address => new CurvesPDSRegulatorPressureEntry(address),
            new[] { nameof(RegulatorPressureActiveUI), nameof(RegulatorPressureDay), nameof(RegulatorPressureEntries) },
            new[] { Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DayNumber, Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DrinkerRegulatorValue },
            entry => entry.BPRegulatorPressure.GetValue())
        {
        }

        #region properties

        public DataBool RegulatorPressureActive => Active;

        /// <summary>
        /// The page's switch; it follows RegulatorPressureActive whenever the controller reports it.
        /// </summary>
        public bool RegulatorPressureActiveUI { get => ActiveUI; set => ActiveUI = value; }

        /// <summary>
        /// The house's current day, shown as the marker on the chart; the page edits it.
        /// </summary>
        public DataInt RegulatorPressureDay => Day;

        public Series PressureSeries => CurveSeries[0];

        public Collection<CurvesPDSRegulatorPressureEntry> RegulatorPressureEntries => Entries;

        #endregion
    }
}
