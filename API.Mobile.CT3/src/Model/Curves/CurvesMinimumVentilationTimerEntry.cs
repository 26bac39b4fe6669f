using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the minimum ventilation timer curve: from day BPDay on, the timer runs
    /// BPOn seconds on and BPOff seconds off. The editor writes the three values back through
    /// SendData.
    /// </summary>
    public class CurvesMinimumVentilationTimerEntry : CurvesBendPointEntry
    {
        private readonly DataUInt _BPOn, _BPOff;

        public CurvesMinimumVentilationTimerEntry(IDataElementAddress baseAddress)
            : base(baseAddress, Addresses.House.MVT.CurveMVT.Bendpoint.DayNumber)
        {
            _BPOn = new DataUInt(0, Track(baseAddress, Addresses.House.MVT.CurveMVT.Bendpoint.TimeValueON,
                bytes => _BPOn.SetValue(BitConverter.ToUInt32(bytes, 0)), nameof(BPOnText)), UnitType.Unitless);
            _BPOff = new DataUInt(0, Track(baseAddress, Addresses.House.MVT.CurveMVT.Bendpoint.TimeValueOFF,
                bytes => _BPOff.SetValue(BitConverter.ToUInt32(bytes, 0)), nameof(BPOffText)), UnitType.Unitless);
        }

        public DataUInt BPOn => _BPOn;

        public DataUInt BPOff => _BPOff;

        public string BPOnText => _BPOn.GetValue().ToString();

        public string BPOffText => _BPOff.GetValue().ToString();

        /// <summary>
        /// CT2 and CT3 houses use the same layout, so isCT2 changes nothing here.
        /// </summary>
        public void TryUpdate(IDataElement value, bool isCT2)
        {
            TryUpdate(value);
        }
    }
}
