using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the water flow alarm curve: from day BPDay on, a water flow below BPLow
    /// or above BPHigh raises the alarm.
    /// </summary>
    public class CurvesWaterflowAlarmEntry : CurvesBendPointEntry
    {
        private readonly DataUInt _BPLow, _BPHigh;

        /// <summary>
        /// An entry bound to no bendpoint, the editor's starting value.
        /// </summary>
        public CurvesWaterflowAlarmEntry()
        {
            _BPLow = new DataUInt();
            _BPHigh = new DataUInt();
        }

        public CurvesWaterflowAlarmEntry(IDataElementAddress baseAddress)
            : base(baseAddress, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.DayNumber)
        {
            _BPLow = new DataUInt(0, Track(baseAddress, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MinFlow,
                bytes => _BPLow.SetValue(BitConverter.ToUInt32(bytes, 0)), nameof(BPLowText)), UnitType.Unitless);
            _BPHigh = new DataUInt(0, Track(baseAddress, Addresses.House.WaterFlowAlarm.CurveWaterFlowAlarm.Bendpoint.MaxFlow,
                bytes => _BPHigh.SetValue(BitConverter.ToUInt32(bytes, 0)), nameof(BPHighText)), UnitType.Unitless);
        }

        public DataUInt BPLow => _BPLow;

        public DataUInt BPHigh => _BPHigh;

        public string BPLowText => _BPLow.GetValue().ToString();

        public string BPHighText => _BPHigh.GetValue().ToString();
    }
}
