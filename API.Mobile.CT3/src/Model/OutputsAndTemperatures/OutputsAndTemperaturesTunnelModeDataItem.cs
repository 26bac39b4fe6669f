/*
 * Models the tunnel ventilation mode entry: on, off and average temperatures, an allowed flag and
 * a lock-in-tunnel flag. Construction assigns four addresses, seeds defaults and sets the fixed
 * name "Tunnel". TryUpdate decodes controller elements that match this entry into those values.
 * The min and max properties tie the temperatures together. On must stay above this entry's own
 * off temperature, and off below its own on temperature, while the other bounds follow the set
 * temperature item.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class OutputsAndTemperaturesTunnelModeDataItem : OutputsAndTemperaturesDataItemBase
    {
        // Offset of the specific data for this numbered item
        private const int BaseAddressLength = 2;
        /// <summary>
        /// Passed to the base constructor in the order on min, on max, off min, off max. The off
        /// maximum is the negation of the on minimum.
        /// </summary>
        private const int OnMinDeviationRaw = Constants._3_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        private const int OffMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OffMaxDeviationRaw = -Constants._3_Fahrenheit_Rel;
        /// <summary>
        /// Raw value converted once in the constructor into _onMinDeviationNatural.
        /// </summary>
        private const int OnMinDeviationNaturalRaw = 50;
        private double _onMinDeviationNatural;

        /**
         * Constructor
         */
        public OutputsAndTemperaturesTunnelModeDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2) : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            _onMinDeviationNatural = UnitConverter.ConvertTemperatureToUI(OnMinDeviationNaturalRaw, true);

            // Unlike the fan items, this entry also addresses its allowed and lock-in flags.
            // LockInTunnel sits directly under VentilationMode, not under TunnelModeTemp.
            AllowedAddress = new DataElementAddress(BaseAddress, Addresses.VentilationMode.TunnelModeTemp.Allowed);
            LockInTunnelAddress = new DataElementAddress(BaseAddress, Addresses.VentilationMode.LockInTunnel);
            OffTemperatureAddress = new DataElementAddress(BaseAddress, Addresses.VentilationMode.TunnelModeTemp.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, Addresses.VentilationMode.TunnelModeTemp.TempOn);

            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);
            // Both flags start false until the controller reports them.
            _allowed = new DataBool(false, _allowedDataElement);
            _lockInTunnel = new DataBool(false, _lockInTunnelDataElement);

            Description = "Tunnel";
            // The allowed toggle is shown for this entry, unlike the fan items.
            AllowVisible = true;

            AvgTempVisible = !isCT2;
            OnTempVisible = true;
            OffTempVisible = true;
        }

        public override double OnMinValue
        {
            // Uses this entry's own off temperature: with off at 80, on cannot go below 80 +
            // OnMinDeviation.
            get { return OffTemperature.GetValue() + OnMinDeviation; }
        }

        public override double OnMaxValue
        {
            get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMaxDeviation; }
        }

        public override double OffMinValue
        {
            get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMinDeviation; }
        }

        public override double OffMaxValue
        {
            // Mirrors the on minimum from the on temperature, keeping off under on when
            // OffMaxDeviation is negative.
            get { return OnTemperature.GetValue() + OffMaxDeviation; }
        }


        /**
         * Try to update the values in this data item depending on the address of the data
         */
        public override void TryUpdate(IDataElement dataElement)
        {
            IDataElementAddress dataAddress = dataElement.Address;

            // If the address is within the range of this tunnel mode
            if (DataElementAddress.AreEqual(dataAddress, BaseAddress, 0, BaseAddressLength))
            {
                 // If the address is this tunnel mode's temperature off
                if (DataElementAddress.AreEqual(dataAddress, Addresses.VentilationMode.TunnelModeTemp.TempOff, BaseAddressLength, 2)) 
                {
                    _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(OffTemperatureText));
                }// If the address is this tunnel mode's temperature on
                else if (DataElementAddress.AreEqual(dataAddress, Addresses.VentilationMode.TunnelModeTemp.TempOn, BaseAddressLength, 2))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(OnTemperature));
                }// If the address is this tunnel mode's average temperature
                else if (DataElementAddress.AreEqual(dataAddress, Addresses.VentilationMode.TunnelModeTemp.AverageTemp.TempValue, BaseAddressLength, 2))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(AverageTemp));
                }// If the address is this tunnel mode's allowed
                else if (DataElementAddress.AreEqual(dataAddress, Addresses.VentilationMode.TunnelModeTemp.Allowed, BaseAddressLength, 2))
                {
                    _allowed.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    // Allowed and lock-in changes raise no property notification here; they only
                    // rebuild the timer text through SetTimerDisplay.
                    Timer = SetTimerDisplay();
                }// If the address is this tunnel mode's lock in tunnel
                else if (DataElementAddress.AreEqual(dataAddress, Addresses.VentilationMode.LockInTunnel, BaseAddressLength, 1))
                {
                    _lockInTunnel.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    Timer = SetTimerDisplay();
                }
            }
        }

    }
}
