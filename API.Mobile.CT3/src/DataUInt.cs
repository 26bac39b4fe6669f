namespace API.Mobile.CT3
{
    using System;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;

    public class DataUInt : DataValue<uint>
    {
        public DataUInt()
        {
        }

        public DataUInt(uint value, IDataElementAddress address, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, address, unit, relative)
        {
        }

        public DataUInt(uint value, IDataElement dataElement, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, dataElement, unit, relative)
        {
        }

        /// <summary>
        /// Writes the value as a UInt32 in the controller's units, the inverse of what the readers
        /// do: airflow and length through UnitConverter, percent in tenths (CT3) and times in minutes (CT2).
        /// </summary>
        public override Task SendData(bool sendToAll = false)
        {
            uint value = _value;
            switch (_unit)
            {
                case UnitType.AirflowUnit:
                    value = UnitConverter.ConvertAirflowToSystem(_value);
                    break;
                case UnitType.Percentage:
                    value = IsCT2House ? _value : _value * 10;
                    break;
                case UnitType.TimeCT2Compat:
                    value = IsCT2House ? _value / 60 : _value;
                    break;
                case UnitType.LengthUnit:
                    value = UnitConverter.ConvertLengthToSystem(_value);
                    break;
            }
            _dataElement.Value = BitConverter.GetBytes(value);
            return base.SendData(sendToAll);
        }
    }
}
