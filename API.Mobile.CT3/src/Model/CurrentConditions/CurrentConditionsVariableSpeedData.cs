/*
 * Lists the current percentage of each variable fan received, one line per fan in index order. The
 * count passed to UpdateVariableSpeedData limits how many lines are shown.
 */
using System;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// The current speed of each variable fan in percent, for the current-conditions variable
    /// speed popup.
    /// </summary>
    public class CurrentConditionsVariableSpeedData : CurrentConditionsSensorValuesData
    {
        public CurrentConditionsVariableSpeedData()
            : base(new[] { Addr.House.VariableFan.CurrentPercentage }, 1)
        {
        }

        public void UpdateVariableSpeedData(uint count)
        {
            SetCount(count);
        }

        public string[] GetVariableSpeedData()
        {
            return Values;
        }

        protected override string FormatSensor(int position, byte[][] values)
        {
            // The raw value is read as an unsigned integer and shown with "%" without any unit
            // conversion. A fan whose value has not arrived shows "--".
            return Resx.AppResources.CurrentConditions_RunTimes_VariableSpeed_VariableSpeedText + " " + (position + 1) + ": " +
                   Text(values[0], v => BitConverter.ToUInt32(v, 0) + "%");
        }
    }
}
