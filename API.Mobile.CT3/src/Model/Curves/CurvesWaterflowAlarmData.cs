using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;
using System;
using System.Collections.ObjectModel;
using Steema.TeeChart.Styles;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// The water flow alarm curve: whether it is active, the current day (the chart marker), the
    /// current water flow rate, and its bendpoints, with LowSeries and HighSeries holding
    /// (day, lowest / highest allowed flow) per used bendpoint.
    /// </summary>
    public class CurvesWaterflowAlarmData : CurvesBendPointData<CurvesWaterflowAlarmEntry>
    {
        public CurvesWaterflowAlarmData() : base(Addresses.House.WaterFlowAlarm.CurveActive,
            Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.Root, address => new CurvesWaterflowAlarmEntry(address),
            new[] { nameof(CurveActiveUI), nameof(DayNumber), nameof(WaterflowAlarmEntries) },
            new[] { Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.DayNumber, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MinFlow,
                Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MaxFlow },
            entry => entry.BPLow.GetValue(), entry => entry.BPHigh.GetValue())
        {
            SubscribeAlso(Addresses.House.WaterFlowAlarm.UnitWaterFlowRate);
        }

        #region properties

        public DataBool CurveActive => Active;

        /// <summary>
        /// The page's switch; it follows CurveActive whenever the controller reports it.
        /// </summary>
        public bool CurveActiveUI { get => ActiveUI; set => ActiveUI = value; }

        /// <summary>
        /// The house's current day, shown as the marker on the chart; the page edits it.
        /// </summary>
        public DataInt DayNumber => Day;

        public Series LowSeries => CurveSeries[0];

        public Series HighSeries => CurveSeries[1];

        /// <summary>
        /// The water flow rate now, drawn as a level line across the chart.
        /// </summary>
        public uint UnitWaterFlowRate { get; private set; }

        public Collection<CurvesWaterflowAlarmEntry> WaterflowAlarmEntries => Entries;

        #endregion

        protected override bool TakeValue(IDataElement dataElement)
        {
            if (!DataElementAddress.AreEqual(dataElement.Address, Addresses.House.WaterFlowAlarm.UnitWaterFlowRate, false))
            {
                return false;
            }
            UnitWaterFlowRate = BitConverter.ToUInt32(dataElement.Value, 0);
            OnPropertyChanged(nameof(UnitWaterFlowRate));
            return true;
        }
    }
}
