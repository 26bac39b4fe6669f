/*
 * Represents one maximum variable-speed fan setting as a list item and keeps its on temperature,
 * average temperature, output assignment and description in step with incoming controller data
 * elements. TryUpdate first matches the first two address levels against BaseAddress, then matches
 * level two against a VariableFan field, and decodes the value. The allowed on-temperature range
 * comes from other items on App.OutputsAndTemperaturesData. The lower bound comes from the minimum
 * variable-speed item at the same Index. The upper bound comes from either the tunnel mode item or
 * the set temperature item, chosen by whatever TunnelInstalled last set.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesMaxVariableSpeedDataItem : OutputsAndTemperaturesDataItemBase
    {
        /// <summary>
        /// Length given when building BaseAddress; Index reads BaseAddress[Count-2], which for a
        /// three-level base is the element at position 1.
        /// </summary>
        private const int BaseAddressLength = 3;
        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;
        /// <summary>
        /// OnSecondMaxDeviation converts this as a relative temperature, and OnMaxValue adds the
        /// result to the set temperature when no tunnel is installed.
        /// </summary>
        private const int OnSecondMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        /// <summary>
        /// Only written and returned by OnSecondMaxDeviation, so it holds just the last converted
        /// deviation.
        /// </summary>
        private double _tempUnitValue;
        /// <summary>
        /// Defaults to false, so OnMaxValue uses the set temperature branch until TunnelInstalled
        /// is assigned true.
        /// </summary>
        private bool _tunnel_installed;

        public OutputsAndTemperaturesMaxVariableSpeedDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, 0, 0)
        {
            // Built from the first two levels of BaseAddress plus TempMax, which matches how
            // TryUpdate compares levels 0–1 to the base and level 2 to the field.
            OnTemperatureAddress = new DataElementAddress(new DataElementAddress(BaseAddress, 2), House.VariableFan.TempMax);
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            // Index is zero-based, so the first item reads "Max Var Speed 1"; a Description data
            // element later replaces this text.
            Description = "Max Var Speed " + (Index + 1);
            AllowVisible = false;
            AvgTempVisible = (!isCT2);
            OnTempVisible = true;
            OffTempVisible = false;
        }

        public override int Index => BaseAddress[BaseAddress.Count-2].Index;
        /// <summary>
        /// Lower bound is the min item's on temperature at the same Index plus OnMinDeviation. If
        /// the min list is shorter than Index+1 or that entry is null, the bound is 0. The raw min
        /// deviation here is the negation of the min item's raw max deviation.
        /// </summary>
        public override double OnMinValue => (App.OutputsAndTemperaturesData.MinVariableSpeedDataItems.Count > Index && App.OutputsAndTemperaturesData.MinVariableSpeedDataItems[Index] != null) ? App.OutputsAndTemperaturesData.MinVariableSpeedDataItems[Index].OnTemperature.GetValue() + OnMinDeviation : 0;
        protected double OnSecondMaxDeviation
        { 
            get
            {
                // Converted with relative: true because the value is a temperature difference
                // added to another temperature, not an absolute reading.
                _tempUnitValue = UnitConverter.ConvertTemperatureToUI(OnSecondMaxDeviationRaw, relative: true, unitValue: null);
                return _tempUnitValue;
            } 
        }

        public virtual bool TunnelInstalled
        {
            set { _tunnel_installed = value; }
        }
        public override double OnMaxValue
        {
            get
            {
                // With a tunnel, the cap is the tunnel mode on temperature plus OnMaxDeviation;
                // otherwise it is the set temperature plus OnSecondMaxDeviation.
                if (_tunnel_installed)
                {
                    return App.OutputsAndTemperaturesData.TunnelModeDataItem.OnTemperature.GetValue() + OnMaxDeviation;
                }
                else
                {
                    return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnSecondMaxDeviation;
                }
            }
        }

        public override double OffMinValue => 0;
        public override double OffMaxValue => 0;

        public override void TryUpdate(IDataElement dataElement)
        {
            // A decode exception is caught and dropped, for example from a value shorter than four
            // bytes in BitConverter. Any assignment made before the throw stays in place.
            try
            {
                var address = dataElement.Address;

                // Compares levels 0 and 1 against BaseAddress, so elements for another fan index
                // fall through untouched.
                if (DataElementAddress.AreEqual(address, BaseAddress, 0, 2, false))
                {
                    if (DataElementAddress.AreEqual(address, House.VariableFan.TempMax, 2, 1, false))
                    {
                        _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                        // For the first item, the same converted value is also written to entry 0
                        // of the shared MaxVariableSpeedDataItems list before the change is
                        // raised.
                        if (Index == 0 && App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0] != null)
                        {
                            App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0].OnTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false));
                        }
                        OnPropertyChanged("OnTemperature");
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFan.AnOut, 2, 1, false))
                    {
                        // Any nonzero 32-bit value counts as an assigned output.
                        OutputAssigned = (BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFan.Control_Temp, 2, 1, false))
                    {
                        _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                        OnPropertyChanged("AverageTemp");
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFan.Description, 2, 1, false))
                    {
                        // Decodes the whole byte array as UTF-16, so any trailing padding bytes
                        // become part of the text.
                        Description = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
