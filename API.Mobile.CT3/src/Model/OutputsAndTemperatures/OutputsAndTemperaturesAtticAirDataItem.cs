/*
 * Represents the attic-air output row of the outputs and temperatures list. It hands four raw
 * deviation constants to the base class and builds its base address from baseAddress with length
 * BaseAddressLength. Limit queries add converted deviations to values from other items reached
 * through App: the house set temperature, the tunnel mode on temperature, or this item's own on
 * temperature. TryUpdate matches incoming elements under the base address and stores the on, off
 * and average temperatures, raising PropertyChanged for each.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class OutputsAndTemperaturesAtticAirDataItem : OutputsAndTemperaturesDataItemBase
    {
        /// <summary>
        /// TryUpdate compares this many leading levels against BaseAddress and then matches the
        /// field address from this offset.
        /// </summary>
        private const Int32 BaseAddressLength = 2;

        private const Int32 OnMinDeviationRaw = -Constants._5_Fahrenheit_Rel;  // deviation of -2.78oC from the lowest set temperature
        private const Int32 OnMaxDeviationRaw = -1 * 1 * Constants._0_5_Fahrenheit_Rel;   // deviation of -0.27oC from the lowest set temperature
        private const Int32 OnSecondMaxDeviationRaw = Constants._30_Fahrenheit_Rel;  // deviation of +16.66oC from the lowest set temperature if no tunnel mode is active
        private const Int32 OffMinDeviationRaw = 1 * 1 * Constants._0_5_Fahrenheit_Rel;   // deviation of +0.27oC 
        private const Int32 OffMaxDeviationRaw = Constants._30_5_Fahrenheit_Rel;   // deviation of +16.94oC

        private double _tempUnitValue;  // used to store converted unit values

        private bool _tunnel_installed;  // used to store knowledge if a tunnel program is installed or not

        public OutputsAndTemperaturesAtticAirDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, Boolean isCT2)
            : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            // Addresses are assigned before the DataDouble wrappers below are created over the
            // base class's element fields.
            OffTemperatureAddress = new DataElementAddress(BaseAddress, House.AtticControl.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, House.AtticControl.TempOn);

            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);

            Description = "Use Attic Air";
            AllowVisible = false;
            // The average temperature is shown only when isCT2 is false.
            AvgTempVisible = (isCT2) ? false : true;
            OnTempVisible = true;
            OffTempVisible = true;
        }

        #region Public Properties

        public override Double OnMinValue { get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation; } }

        /// <summary>
        /// Used instead of OnMaxDeviation when no tunnel program is installed; the raw constant is
        /// converted with the same true flag as the other deviations on every read.
        /// </summary>
        protected Double OnSecondMaxDeviation
        {
            get
            {
                _tempUnitValue = UnitConverter.ConvertTemperatureToUI(OnSecondMaxDeviationRaw, true);
                return _tempUnitValue;
            }
        }

        /// <summary>
        /// Write-only; until it is set the flag is false, and OnMaxValue follows the set
        /// temperature.
        /// </summary>
        public virtual bool TunnelInstalled { set { _tunnel_installed = value; } }

        public override double OnMaxValue
        {
            get
            {
                // Example: with no tunnel, a set temperature of 20.0 and a converted second
                // deviation of 16.66, the upper on limit is 36.66; with a tunnel it is the tunnel
                // on temperature plus OnMaxDeviation.
                if( _tunnel_installed == true)
                {
                    return App.OutputsAndTemperaturesData.TunnelModeDataItem.OnTemperature.GetValue() + OnMaxDeviation;
                }
                else
                {
                    return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnSecondMaxDeviation;
                }
            }
        }

        /// <summary>
        /// The lower off limit tracks this item's own on temperature, so it rises and falls with
        /// it.
        /// </summary>
        public override Double OffMinValue { get { return OnTemperature.GetValue() + OffMinDeviation; } }

        public override Double OffMaxValue { get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMaxDeviation; } }

        #endregion //Public Properties

        #region Public Methods

        public override void TryUpdate(IDataElement dataElement)
        {
            IDataElementAddress dataElementAddress = dataElement.Address;

            // Elements whose leading levels differ from BaseAddress are ignored without error;
            // there is no try block here, so a failing decode propagates to the caller.
            if (DataElementAddress.AreEqual(dataElementAddress, BaseAddress, 0, BaseAddressLength))
            {
                if (DataElementAddress.AreEqual(dataElementAddress,
                    House.AtticControl.TempOn, BaseAddressLength, 1))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(OnTemperature));
                    return;
                }
                 if (DataElementAddress.AreEqual(dataElementAddress,
                    House.AtticControl.TempOff, BaseAddressLength, 1))
                {
                    _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(OffTemperatureText));
                    return;
                }
                else if (DataElementAddress.AreEqual(dataElementAddress,
                    House.AtticControl.AverageTemp.TempValue, BaseAddressLength, BaseAddressLength))
                {
                    // The average temperature path is matched over two levels after the base,
                    // while on and off match one.
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(AverageTemp));
                    return;
                }
            }
        }

        #endregion //Public Methods

    }
}
