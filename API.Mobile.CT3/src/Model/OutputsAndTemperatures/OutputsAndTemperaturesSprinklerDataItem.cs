/*
 * Represents the sprinkler output as a list item. It tracks on, off and average temperatures, up
 * to four relay assignments, an active state and a description. The incoming address can carry a
 * per-relay or per-timer index at level 2. TryUpdate saves that index, sets it to 0 so the fixed
 * field addresses compare equal, and restores it in a finally block. The on and off bounds are
 * offsets from the set temperature item, and the off ceiling also follows this item's own on
 * temperature.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    internal class OutputsAndTemperaturesSprinklerDataItem : OutputsAndTemperaturesDataItemBase
    {
        private const int BaseAddressLength = 2;
        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        private const int OffMinDeviationRaw = 0;
        private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;
        /// <summary>
        /// Matches the four array slots that OutputAssigned ORs together.
        /// </summary>
        private const int MaxRelays = 4;
        /// <summary>
        /// One flag per relay index, all false until Relay elements arrive.
        /// </summary>
        private bool[] _relayAssigned = new bool[MaxRelays];

        internal OutputsAndTemperaturesSprinklerDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            OffTemperatureAddress = new DataElementAddress(BaseAddress, House.Sprinkler.SprinklerWaterTimer.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.Sprinkler.SprinklerWaterTimer.TempOn);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);
            Description = "Sprinkler";
            AllowVisible = false;
            AvgTempVisible = (!isCT2);
            OnTempVisible = true;
            OffTempVisible = true;
        }

        /// <summary>
        /// Both on bounds are offsets from the set temperature item's current on value.
        /// </summary>
        public override double OnMinValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation;
        public override double OnMaxValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMaxDeviation;
        public override double OffMinValue => App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMinDeviation;
        /// <summary>
        /// Tracks this item's own on value, so the off ceiling moves whenever the on temperature
        /// changes.
        /// </summary>
        public override double OffMaxValue => OnTemperature.GetValue() + OffMaxDeviation;

        public override void TryUpdate(IDataElement dataElement)
        {
            var address = dataElement.Address;
            // Stays 0 for addresses shorter than three levels, and the finally block skips
            // restoring those.
            int index = 0;

            // Decode exceptions are caught and ignored, but the finally block still restores the
            // address index.
            try
            {
                // first extract the index from the address (will be #,0) change to 0 so comparison works
                if (3 <= address.Count)
                {
                    // Saves the level-2 index before it is cleared, so the relay slot and the
                    // restore both use it.
                    index = address[2].Index;
                    // This changes the caller's address object itself; the third level is restored
                    // before the call returns.
                    address[2].Index = 0;
                }

                if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2, false))
                {
                    // Water timer fields are compared over levels 2 and 3, after level 2's index
                    // has been set to 0.
                    if (DataElementAddress.AreEqual(address, House.Sprinkler.SprinklerWaterTimer.TempOn, 2, 2, false))
                    {
                        _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                        OnPropertyChanged("OnTemperature");
                    }
                    else if (DataElementAddress.AreEqual(address, House.Sprinkler.SprinklerWaterTimer.TempOff, 2, 2, false))
                    {
                        _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                        OnPropertyChanged("OffTemperatureText");
                    }
                    else if (DataElementAddress.AreEqual(address, House.Sprinkler.Relay, 2, 1, false))
                    {
                        // An index of 4 or more is not stored, but OutputAssigned is still
                        // recomputed from the existing flags. For example, a Relay element with
                        // index 2 and value 5 sets slot 2 true, so OutputAssigned becomes true.
                        if (index < MaxRelays)
                        {
                            _relayAssigned[index] = (BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                        }

                        OutputAssigned = (_relayAssigned[0] || _relayAssigned[1] || _relayAssigned[2] || _relayAssigned[3]);
                    }
                    else if (DataElementAddress.AreEqual(address, House.Sprinkler.SprinklerWaterTimer.AverageTemp.TempValue, 2, 3, false))
                    {
                        _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                        OnPropertyChanged("AverageTemp");
                    }
                    else if (DataElementAddress.AreEqual(address, House.Sprinkler.Status, 2, 1, false))
                    {
                        // Status sets _active and three colors from it, but only the ActiveColor
                        // change is raised.
                        _active = BitConverter.ToBoolean(dataElement.Value, 0);
                        ActiveColor = _active ? Color.Blue : Color.FromHex("#FFDDDDDD");
                        ActiveBorderColor = _active ? Color.Blue : Color.FromHex("#FFD21034");
                        ActiveTextColor= _active ? Color.White : Color.Default;
                        OnPropertyChanged("ActiveColor");
                    }
                    else if (DataElementAddress.AreEqual(address, House.Sprinkler.Description, 2, 1, false))
                    {
                        // Writes the backing field and raises Description explicitly, decoding the
                        // whole array as UTF-16.
                        _description = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                        OnPropertyChanged("Description");
                    }
                }
            }
            catch
            {
            }
            finally
            {
                if (3 <= address.Count)
                {
                    // The cast back to ushort holds the same value read from address[2].Index, so
                    // the caller's address is left as it arrived.
                    address[2].Index = (ushort)index;
                }
            }
        }
    }
}
