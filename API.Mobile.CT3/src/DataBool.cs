/*
 * Boolean controller value: the stored flag is turned into bytes and handed to the shared DataType
 * send.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;

    public class DataBool : DataValue<bool>
    {
        public DataBool()
        {
        }

        public DataBool(bool value, IDataElementAddress address, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, address, unit, relative)
        {
        }

        public DataBool(bool value, IDataElement dataElement, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, dataElement, unit, relative)
        {
        }

        /// <summary>
        /// Writes the flag as one byte, which the readers take with BitConverter.ToBoolean.
        /// </summary>
        public override Task SendData(bool sendToAll = false)
        {
            // GetBytes(bool) gives a single byte, 1 for true and 0 for false; the unit and
            // relative settings play no part for a flag.
            _dataElement.Value = BitConverter.GetBytes(_value);
            return base.SendData(sendToAll);
        }
    }
}
