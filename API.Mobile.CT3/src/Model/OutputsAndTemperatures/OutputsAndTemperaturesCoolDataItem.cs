/*
 * Represents one cool output row of the outputs and temperatures list. It hands raw deviation
 * constants to the base class, binds on, off and timer-link addresses under its base address, and
 * derives its limits from the house set temperature and its own on temperature. TryUpdate decodes
 * incoming elements under that base into temperatures, active state and colours, relay assignment,
 * description and timer link. A relay or array index carried in the third address level is cleared
 * during matching, and the per-relay flags are combined into OutputAssigned.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Text;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesCoolDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const Int32 BaseAddressLength = 2;

        private const Int32 OnMinDeviationRaw = 1 * 1 * Constants._0_5_Fahrenheit_Rel;  // deviation of +0.27oC from the lowest set temperature
        private const Int32 OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;   // deviation of +16.66oC
        private const Int32 OffMinDeviationRaw = 0 * Constants._0_5_Fahrenheit_Rel;  // No minimum difference from the "on" value
        private const Int32 OffMaxDeviationRaw = 1 * 1 * Constants._0_5_Fahrenheit_Rel;   // deviation of +0.27oC

        /// <summary>
        /// Size of the per-relay flag array; relay indexes at or above this are dropped in
        /// TryUpdate.
        /// </summary>
        private const Int32 MaxRelays = 4;  

        /// <summary>
        /// One flag per relay, indexed by the third address level; OutputAssigned is true if any
        /// flag is set.
        /// </summary>
        private Boolean[] _relayAssigned = new Boolean[MaxRelays];

        public OutputsAndTemperaturesCoolDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, Boolean isCT2) 
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            OffTemperatureAddress = new DataElementAddress(BaseAddress, House.Cool.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.Cool.TempOn);
            TimerUsedAddress = new DataElementAddress(BaseAddress, House.Cool.TimerLink);

            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);
            // The timer link starts at -1 rather than 0 until a value arrives.
            _timerUsed = new DataInt(-1, _timerUsedDataElement, UnitType.Unitless);

            // Index appears one-based in the label, so Index 0 yields "Cool 1"; TryUpdate later
            // overwrites _description from the device.
            Description = "Cool " + (Index + 1).ToString();
            AllowVisible = false;
            AvgTempVisible = (isCT2) ? false : true;
            OnTempVisible = true;
            OffTempVisible = true;
        }
        #region Public Properties

        public override Double OnMinValue { get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation; } }

        public override Double OnMaxValue { get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMaxDeviation; } }

        /// <summary>
        /// The off range starts at the set temperature itself, with no deviation added.
        /// </summary>
        public override Double OffMinValue { get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue(); } }

        /// <summary>
        /// Example: with an on temperature of 25.0 and OffMaxDeviation converting to 0.27, the
        /// upper off limit is 24.73, so with a set temperature of 20.0 the off range is 20.0 to
        /// 24.73.
        /// </summary>
        public override Double OffMaxValue { get { return OnTemperature - OffMaxDeviation; } }

        #endregion //Public Properties

        #region Public Methods

        public override void TryUpdate(IDataElement dataElement)
        {
            IDataElementAddress dataElementAddress = dataElement.Address;
            // Stays 0 when the address has fewer than three levels, so relay data then lands in
            // slot 0.
            int index = 0;

            try
            {

                // The third address level carries the relay or array index. It is saved and then
                // zeroed on the caller's address object so the matches below ignore it, and it is
                // restored before the method returns.
                if (dataElementAddress.Count >= 3)
                {
                    index = dataElementAddress[2].Index;
                    dataElementAddress[2].Index = 0;
                }

                if (DataElementAddress.AreEqual(dataElementAddress, BaseAddress, 0, BaseAddressLength))
                {
                    if (DataElementAddress.AreEqual(dataElementAddress,
                        House.Cool.TempOn, BaseAddressLength, 1))
                    {
                        _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        OnPropertyChanged(nameof(OnTemperature));
                        return;
                    }
                    else if (DataElementAddress.AreEqual(dataElementAddress,
                        House.Cool.TempOff, BaseAddressLength, 1))
                    {
                        _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        OnPropertyChanged(nameof(OffTemperatureText));
                        return;
                    }
                    else if (DataElementAddress.AreEqual(dataElementAddress,
                        House.Cool.AverageTemp.TempValue, BaseAddressLength, BaseAddressLength))
                    {
                        _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        OnPropertyChanged(nameof(AverageTemp));
                        return;
                    }
                    else if (DataElementAddress.AreEqual(dataElementAddress,
                        House.Cool.Status, BaseAddressLength, 1))
                    {
                        // Only the first byte is read; any nonzero byte counts as active and
                        // switches the fill, border and text colours, though only ActiveColor is
                        // announced.
                        _active = BitConverter.ToBoolean(dataElement.Value, 0);
                        ActiveColor = _active ? Color.Blue : Color.FromHex("#FFDDDDDD");
                        ActiveBorderColor = _active ? Color.Blue : Color.FromHex("#FFD21034");
                        ActiveTextColor = _active ? Color.White : Color.Default;
                        OnPropertyChanged(nameof(ActiveColor));
                        return;
                    }
                    else if (DataElementAddress.AreEqual(dataElementAddress,
                        House.Cool.Relay, BaseAddressLength, 1))
                    {
                        // Example: a Relay element at index 2 with value 1 sets slot 2 to true and
                        // OutputAssigned becomes true; at index 4 or higher nothing is stored, but
                        // OutputAssigned is still recomputed.
                        if (index < MaxRelays)
                        {
                            _relayAssigned[index] = (BitConverter.ToInt32(dataElement.Value, 0) != 0);
                        }

                        OutputAssigned = _relayAssigned[0] || _relayAssigned[1] || _relayAssigned[2] || _relayAssigned[3];
                        return;
                    }
                    else if (DataElementAddress.AreEqual(dataElementAddress,
                        House.Cool.Description, BaseAddressLength, 1))
                    {
                        // The whole byte array is read as UTF-16 little-endian text.
                        _description = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                        OnPropertyChanged(nameof(Description));
                        return;
                    }
                    else if (DataElementAddress.AreEqual(dataElementAddress,
                    House.Cool.TimerLink, BaseAddressLength, 1))
                    {
                        _timerUsed.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                        // The timer display is rebuilt from the updated link value; this branch
                        // has no return but is the last one, so control goes straight on to
                        // finally.
                        Timer = SetTimerDisplay();
                    }
                }
            }
            catch
            {
                // Just catch it for now
            }
            finally
            {
                // Runs after every return and after swallowed exceptions, so the caller's address
                // object always gets its third-level index back.
                if (dataElementAddress.Count >= 3)
                {
                    dataElementAddress[2].Index = (ushort)index;
                }
            }
        }
        #endregion //Public Methods

    }
}
