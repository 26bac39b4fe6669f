/*
 * Integer controller value: converted only for water pressure, then written as four bytes and sent
 * through the shared DataType path.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;

    public class DataInt : DataValue<int>
    {
        public DataInt()
        {
        }

        public DataInt(int value, IDataElementAddress address, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, address, unit, relative)
        {
        }

        public DataInt(int value, IDataElement dataElement, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, dataElement, unit, relative)
        {
        }

        /// <summary>
        /// Writes the value as an Int32 in the controller's units (water pressure through
        /// UnitConverter).
        /// </summary>
        public override Task SendData(bool sendToAll = false)
        {
            // Every other unit, temperature included, goes out unchanged, e.g. a stored 25 is sent
            // as 25.
            int value = _unit == UnitType.WaterPressureUnit ? (int)UnitConverter.ConvertWaterPressureToSystem(_value) : _value;
            // The Int32 bytes replace the element's value before the base send is returned.
            _dataElement.Value = BitConverter.GetBytes(value);
            return base.SendData(sendToAll);
        }
    }
}
