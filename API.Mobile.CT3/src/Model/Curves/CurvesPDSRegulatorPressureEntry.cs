using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One bendpoint of the PDS regulator (drinker) pressure curve: from day BPDay on, the
    /// regulator is set to BPRegulatorPressure, a water column height in the length unit shown.
    /// </summary>
    public class CurvesPDSRegulatorPressureEntry : CurvesBendPointEntry
    {
        private readonly DataUInt _BPRegulatorPressure;

        /// <summary>
        /// An entry bound to no bendpoint, the editor's starting value.
        /// </summary>
        public CurvesPDSRegulatorPressureEntry()
        {
            _BPRegulatorPressure = new DataUInt();
        }

        public CurvesPDSRegulatorPressureEntry(IDataElementAddress baseAddress)
            : base(baseAddress, Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DayNumber)
        {
            // The controller holds millimetres; the value kept is in the length unit shown.
            _BPRegulatorPressure = new DataUInt(0, Track(baseAddress, Addresses.House.PDSControl.CurvePDSRegulatorPressure.Bendpoint.DrinkerRegulatorValue,
                bytes => _BPRegulatorPressure.SetValue((uint)Math.Round(UnitConverter.ConvertLengthToUI(BitConverter.ToUInt32(bytes, 0)))), nameof(BPRegulatorPressureText)), UnitType.LengthUnit);
        }

        public DataUInt BPRegulatorPressure => _BPRegulatorPressure;

        public string BPRegulatorPressureText => _BPRegulatorPressure.GetValue().ToString();
    }
}
