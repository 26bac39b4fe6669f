/*
 * Holds today's feed amount and name for one sensor, kept current from incoming data elements. The
 * constructor fixes the addresses of the dump scale, mechanical scale, load cell readings and
 * description. TryUpdate matches each element against those addresses and stores either an amount
 * decoded by GetAmount or a name. Amounts are read from the element's bytes as a signed 32-bit
 * integer. They go through UnitConverter on CT3 breeder systems and are otherwise treated as
 * hundredths.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System.Text;
using System;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed {
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class TodaysFeedSensorData : TodaysSensorDataItemBase {
        public TodaysFeedSensorData(IDataElementAddress baseAddress, UInt32 index) : base(baseAddress, index) {
            // Amount stays zero until a matching amount element arrives.
            Amount = 0;
            DumpScaleAmountDataElementAddress = House.DumpScales.Today.Amount;
            DescriptionDataElementAddress = House.DumpScales.Description;
            MechScaleAmountDataElementAddress = Domain.MechanicalScale.History.TodaysValues.Today;
            LoadCellAmountDataElementAddress = Domain.LoadCell.History.TodaysValues.Today;
            LoadCellAmountReadoutsDataElementAddress = Domain.LoadCell.AdjustedValue;
        }

        /// <summary>
        /// Checks run in order and stop at the first match. Four different sources all write
        /// Amount, so it holds whichever of those readings came last.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool first, bool last) {
            IDataElementAddress elementAddress = dataElement.Address;
            if (DataElementAddress.AreEqual(elementAddress, DumpScaleAmountDataElementAddress, 2, 2)) {
                Amount = GetAmount(dataElement);
                return;
            }
            if (DataElementAddress.AreEqual(elementAddress, MechScaleAmountDataElementAddress, 2, 2)) {
                Amount = GetAmount(dataElement);
                return;
            }
            if (DataElementAddress.AreEqual(elementAddress, LoadCellAmountDataElementAddress, 2, 3)) {
                Amount = GetAmount(dataElement);
                return;
            }
            if (DataElementAddress.AreEqual(elementAddress, LoadCellAmountReadoutsDataElementAddress, 2, 1)) {
                Amount = GetAmount(dataElement);
                return;
            }
            if (DataElementAddress.AreEqual(elementAddress, DescriptionDataElementAddress, 2, 1)) {
                if (IsCT2) {
                    // CT2 names are ASCII padded with NULs, and only the text before the first NUL
                    // is kept, so "Silo\0\0" gives "Silo".
                    string value1 = System.Text.Encoding.ASCII.GetString(dataElement.Value, 0, dataElement.Value.Length);
                    Name = value1.Split('\0')[0];
                } else {
                    Name = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                }
            }
        }

        private double GetAmount(IDataElement dataElement) {
            double pValue;
            if (IsCT3 && IsBreeder) {
                pValue = UnitConverter.ConvertWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
            } else {
                // A raw 1234 becomes 12.34, because pValue is a double.
                pValue = BitConverter.ToInt32(dataElement.Value, 0);
                pValue = pValue / 100;
            }
            return pValue;
        }
    }
}
