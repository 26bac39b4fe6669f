/*
 * Floating-point controller value that goes out as a 32-bit integer: the unit picks the
 * UnitConverter call that turns the shown value back into controller units, and the four resulting
 * bytes go to the shared send.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;

    public class DataDouble : DataValue<double>
    {
        public DataDouble()
        {
        }

        public DataDouble(double value, IDataElementAddress address, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, address, unit, relative)
        {
        }

        public DataDouble(double value, IDataElement dataElement, UnitType unit = UnitType.Unitless, bool relative = false) : base(value, dataElement, unit, relative)
        {
        }

        /// <summary>
        /// The controller keeps these values as 32-bit integers; the shown value is turned back
        /// into them by its unit (a relative temperature has no 32 °F offset).
        /// </summary>
        public override Task SendData(bool sendToAll = false)
        {
            // Each case must assign value; a unit with no case of its own falls to plain rounding
            // instead of failing.
            int value;
            switch (_unit)
            {
                case UnitType.TemperatureUnit:
                    value = UnitConverter.ConvertTemperatureToSystem(_value, _relative);
                    break;
                case UnitType.PressureUnit:
                    value = UnitConverter.ConvertPressureToSystem(_value);
                    break;
                case UnitType.WaterPressureUnit:
                    value = (int)UnitConverter.ConvertWaterPressureToSystem(_value);
                    break;
                case UnitType.SpeedUnit:
                    value = (int)UnitConverter.ConvertSpeedToSystem(_value);
                    break;
                // Unitless and any other units are rounded with Math.Round's default to-even rule,
                // so 2.5 sends 2 and 3.5 sends 4.
                default:
                    value = (int)Math.Round(_value);
                    break;
            }
            // GetBytes(int) yields four bytes in the platform's byte order, replacing whatever the
            // element held.
            _dataElement.Value = BitConverter.GetBytes(value);
            return base.SendData(sendToAll);
        }
    }
}
