/*
 * Holds today's water meter amount and name for one sensor. TryUpdate drops elements outside the
 * sensor's base address. It then decodes either the meter reading, as an unsigned 32-bit value, or
 * the description text.
 */
using LanriLin.Communication;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Text;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed {
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class TodaysWaterSensorData : TodaysSensorDataItemBase {
        public TodaysWaterSensorData(IDataElementAddress baseAddress, UInt32 index) : base(baseAddress, index) {
            WaterMeterAmountDataElementAddress = House.WaterMeter.Today.Amount;
            DescriptionDataElementAddress = House.WaterMeter.Description;
        }

        public void TryUpdate(IDataElement dataElement, bool first, bool last) {
            IDataElementAddress address = dataElement.Address;
            // Elements that do not match this sensor's base address are ignored before any other
            // check.
            if (!DataElementAddress.AreEqual(address, BaseAddress, 0, 2))
                return;
            if (DataElementAddress.AreEqual(address, WaterMeterAmountDataElementAddress, 2, 2)) {
                // CT3 breeder systems convert the reading through UnitConverter. Otherwise the raw
                // unsigned value is treated as hundredths and divided by 100.
                if (IsCT3 && IsBreeder) {
                    Amount = UnitConverter.ConvertVolumeToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                } else {
                    Amount = BitConverter.ToUInt32(dataElement.Value, 0);
                    Amount = Amount / 100;
                }
                return;
            }
            if (!DataElementAddress.AreEqual(address, DescriptionDataElementAddress, 2, 1))
                return;
            if (IsCT2) {
                String value = System.Text.Encoding.ASCII.GetString(dataElement.Value, 0, dataElement.Value.Length);
                Name = value.Split('\0')[0];
            } else {
                // Non-CT2 descriptions are decoded as UTF-16 across the whole buffer, with no NUL
                // trimming.
                Name = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
            }
        }
    }
}
