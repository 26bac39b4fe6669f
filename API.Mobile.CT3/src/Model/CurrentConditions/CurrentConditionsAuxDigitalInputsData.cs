using System;
using System.Text;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// Each auxiliary (counter) input with its name and today's count, for the current-conditions
    /// auxiliary digital inputs popup.
    /// </summary>
    public class CurrentConditionsAuxDigitalInputsData : CurrentConditionsSensorValuesData
    {
        public CurrentConditionsAuxDigitalInputsData()
            : base(new[] { Addr.House.AuxiliaryInputs.Description, Addr.House.AuxiliaryInputs.Today.Amount }, 1)
        {
        }

        public void UpdateAuxDigitalInputsData(uint count)
        {
            SetCount(count);
        }

        public string[] GetAuxDigitalInputData()
        {
            return Values;
        }

        /// <summary>
        /// The name is UTF-16 text as the controller sends it; an unnamed input shows its number.
        /// </summary>
        protected override string FormatSensor(int position, byte[][] values)
        {
            string name = values[0] == null ? string.Empty : Encoding.Unicode.GetString(values[0]).TrimEnd('\0');
            if (string.IsNullOrEmpty(name))
            {
                name = (position + 1).ToString();
            }
            return name + ": " + Text(values[1], v => BitConverter.ToUInt32(v, 0).ToString());
        }
    }
}
