/*
 * Keeps one cool pad's on and off temperatures, relay assignment, average temperature, active
 * state and name in step with data elements from the controller, for display in the mobile UI. The
 * constructor fixes the pad's addresses and which fields are shown. TryUpdate receives each
 * incoming element. It sets aside the address indexes below the two base levels and zeroes them,
 * routes the value into the matching field, raises a property change, and then restores the
 * indexes. The range properties bound the pad's temperatures against the set temperature item held
 * by App.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using Xamarin.Forms;
using Coolpad = Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad;
using CoolpadWaterTimer = Valroza.CT3.UI.Application.Model.Addresses.House.Coolpad.CoolpadWaterTimer;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class OutputsAndTemperaturesCoolPadDataItem : OutputsAndTemperaturesDataItemBase
    {
        /// <summary>
        /// The first two address levels select this cool pad, and deeper levels select one value
        /// under it, sometimes with an index such as a relay number.
        /// </summary>
        private const int BaseAddressLength = 2;

        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        private const int OffMinDeviationRaw = 0;
        /// <summary>
        /// OffMinValue adds the zero deviation to the set temperature, while OffMaxValue adds this
        /// negative deviation to the pad's own on temperature.
        /// </summary>
        private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;

        private const int MaxRelays = 4;

        /// <summary>
        /// Holds one flag per relay, indexed by the relay address index; OutputAssigned is true
        /// when any flag is set.
        /// </summary>
        private bool[] _relayAssigned = new bool[MaxRelays];

        public OutputsAndTemperaturesCoolPadDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2) :
            base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            OffTemperatureAddress = new DataElementAddress(BaseAddress, CoolpadWaterTimer.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, CoolpadWaterTimer.TempOn);

            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit, false);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit, false);

            // Index is zero-based, so the pad at index 0 is shown as "Cool Pad 1".
            Description = "Cool Pad " + (Index + 1);

            AllowVisible = false;

            // The average temperature is shown only when the device is not a CT2.
            AvgTempVisible = !isCT2;
            OnTempVisible = true;
            OffTempVisible = true;
        }
        
        public override double OnMinValue
        {
            get
            {
                // For example, with a set on temperature of 80 and an OnMinDeviation of 0.5, the
                // lowest allowed on temperature is 80.5.
                return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation;
            }
        }

        public override double OnMaxValue
        {
            get
            {
                return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMaxDeviation;
            }
        }

        public override double OffMinValue
        {
            get
            {
                return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMinDeviation;
            }
        }

        public override double OffMaxValue
        {
            get
            {
                // Unlike the other three bounds, this one follows this pad's own on temperature
                // rather than the set temperature.
                return OnTemperature.GetValue() + OffMaxDeviation;
            }
        }

        public override void TryUpdate(IDataElement dataElement)
        {
            ushort[] mainSetAddressIndexes = new ushort[0];
            try
            {
                // The array has one slot per level past the base. For an address of two levels or
                // fewer it stays empty, and the finally block then restores nothing.
                mainSetAddressIndexes = new ushort[(dataElement.Address.Count > BaseAddressLength) ? dataElement.Address.Count - BaseAddressLength : 0];
                for (int i = BaseAddressLength; i < dataElement.Address.Count; i++)
                {
                    // i - 2 is i - BaseAddressLength, so the first level past the base goes to
                    // slot 0. That slot holds the relay number that is used below.
                    mainSetAddressIndexes[i - 2] = dataElement.Address[i].Index;
                    dataElement.Address[i].Index = 0;
                }

                // Elements outside this pad's two-level base are ignored, and their indexes are
                // still restored.
                if (DataElementAddress.AreEqual(dataElement.Address, BaseAddress, 0, BaseAddressLength, false))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, CoolpadWaterTimer.TempOn, BaseAddressLength, 2, false))
                    {
                        // The first four bytes are read as a 32-bit integer and converted to the
                        // temperature unit shown in the UI.
                        _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                        OnPropertyChanged("OnTemperature");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, CoolpadWaterTimer.TempOff, BaseAddressLength, 2, false))
                    {
                        _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                        OnPropertyChanged("OffTemperatureText");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Coolpad.Relay, BaseAddressLength, 1, false))
                    {
                        // Relay indexes of 4 or more are ignored, but OutputAssigned is recomputed
                        // either way. For example, relay 2 with a nonzero value sets flag 2, and
                        // OutputAssigned becomes true.
                        if (mainSetAddressIndexes[0] < MaxRelays)
                        {
                            _relayAssigned[mainSetAddressIndexes[0]] = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        }
                        OutputAssigned = (_relayAssigned[0] || _relayAssigned[1] || _relayAssigned[2] || _relayAssigned[3]);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, CoolpadWaterTimer.AverageTemp.TempValue, BaseAddressLength, 3, false))
                    {
                        _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                        OnPropertyChanged("AverageTemp");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Coolpad.Status, BaseAddressLength, 1, false))
                    {
                        // A nonzero first byte means active, and the three colours switch together
                        // between the active and inactive schemes.
                        _active = BitConverter.ToBoolean(dataElement.Value, 0);
                        ActiveBorderColor = _active ? Color.Blue : Color.FromHex("#FFD21034");
                        ActiveColor = _active ? Color.Blue : Color.FromHex("#FFDDDDDD");
                        ActiveTextColor = _active ? Color.White : Color.Default;
                        OnPropertyChanged("ActiveColor");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Coolpad.Description, BaseAddressLength, 1, false))
                    {
                        // The name is read as UTF-16 text over the whole value.
                        _description = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                        OnPropertyChanged("Description");
                    }
                    
                }
            }
            catch { }
            finally
            {
                // The saved indexes are put back, so later readers of this element see its own
                // address.
                for (int i = 0; i < mainSetAddressIndexes.Length; i++)
                {
                    // This runs in finally, so the indexes come back even when reading the value
                    // throws into the empty catch.
                    dataElement.Address[BaseAddressLength + i].Index = mainSetAddressIndexes[i];
                }
            }
        }
    }
}
