/*
 * Models one tunnel fan row on the outputs and temperatures screen. Its construction, default
 * values and status handling follow the same pattern as the other fan items. It adds the allowed
 * ventilation modes, a tunnel-installed flag set from outside, and two derived checks. One check
 * places the fan's on temperature inside the first variable speed window. The other decides
 * whether the timer is shown, based on the tunnel mode's on temperature. Limits and window checks
 * read other items through App.OutputsAndTemperaturesData, so those items must already exist when
 * these properties are read.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Text;
using Xamarin.Forms;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class OutputsAndTemperaturesTunnelFanDataItem : OutputsAndTemperaturesDataItemBase
    {
        // Offset of the specific data for this numbered item
        private const int BaseAddressLength = 2;
        /// <summary>
        /// Passed to the base constructor in the order on min, on max, off min, off max. The off
        /// maximum is the negation of the on minimum.
        /// </summary>
        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        private const int OffMinDeviationRaw = 0;
        private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;

        /// <summary>
        /// Written only through TunnelInstalled and read by ShowTimer.
        /// </summary>
        private bool _tunnel_installed;

        /**
         * Constructor
         */
        public OutputsAndTemperaturesTunnelFanDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2) : base(new DataElementAddress(baseAddress, BaseAddressLength), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            // Each address extends BaseAddress with a TunnelFan field.
            OffTemperatureAddress = new DataElementAddress(BaseAddress, Addresses.TunnelFan.TempOff);
            OnTemperatureAddress = new DataElementAddress(BaseAddress, Addresses.TunnelFan.TempOn);
            TimerUsedAddress = new DataElementAddress(BaseAddress, Addresses.TunnelFan.TimerLink);

            // Default values
            _onTemperature = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit); ;
            // -1 is the initial timer link until the controller reports one.
            _timerUsed = new DataInt(-1, _timerUsedDataElement, UnitType.Unitless);


            // Default name until a Description element arrives; Index 0 gives "Tunnel Fan 1".
            Description = "Tunnel Fan " + (Index + 1);
            AllowVisible = false;

            // The average temperature column is hidden on CT2.
            AvgTempVisible = !isCT2;
            OnTempVisible = true;
            OffTempVisible = true;
        }

        /// <summary>
        /// The on limits and the off minimum follow the set temperature item's on temperature.
        /// </summary>
        public override double OnMinValue
        {
            get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation; }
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
            // Relative to this fan's own on temperature, so the off limit moves with it.
            get { return OnTemperature.GetValue() + OffMaxDeviation; }
        }

        /// <summary>
        /// True when this fan's on temperature is at or above the first min variable speed item's
        /// on temperature and below the first max item's. That max item's output must also be
        /// assigned, and the allowed modes must be exactly P, PN, PT or PNT. Example: with min 72
        /// and max 80, an on temperature of 75 with an assigned output and mode PN gives true. An
        /// on temperature of 80 gives false because the upper bound is exclusive. False whenever
        /// the first max item is absent.
        /// </summary>
        public override bool InMinMaxVarSpeedWindow
        {
            get
            {
                bool v;
                if (App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0] == null)
                {
                    v = false;
                }
                else
                {
                    v = OnTemperature.GetValue() < App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0].OnTemperature.GetValue() && OnTemperature.GetValue() >= App.OutputsAndTemperaturesData.MinVariableSpeedDataItems[0].OnTemperature.GetValue() ;
                    v &= App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0].OutputAssigned;
                    v &= AllowedVentilationModes == VentilationMode.P || AllowedVentilationModes == VentilationMode.PN || AllowedVentilationModes == VentilationMode.PT || AllowedVentilationModes == VentilationMode.PNT;
                }
                return v;
            }
        }

            /// <summary>
            /// Always shown when no tunnel is installed. With a tunnel installed, the timer shows
            /// only if this fan turns on below the tunnel mode's on temperature: 78 against 80
            /// shows it, 80 against 80 hides it.
            /// </summary>
            public override bool ShowTimer
        {
            get
            {
                return !_tunnel_installed || (OnTemperature.GetValue() < App.OutputsAndTemperaturesData.TunnelModeDataItem.OnTemperature.GetValue());
            }
        }

        /// <summary>
        /// Write-only: the value is stored for ShowTimer and cannot be read back.
        /// </summary>
        public virtual bool TunnelInstalled
        {
            set
            {
                _tunnel_installed = value;
            }
        }


        /**
         * Try to update the values in this data item depending on the address of the data
         */
        public override void TryUpdate(IDataElement value)
        {
            // The cast requires a DataElementAddress; any other implementation throws
            // InvalidCastException.
            DataElementAddress valueAddress = (DataElementAddress)value.Address;

            // If the address is within the range of this fan
            if (DataElementAddress.AreEqual(valueAddress, BaseAddress, 0, BaseAddressLength))
            {
                // If the address is this fan's temperature on
                if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.TempOn, BaseAddressLength, valueAddress.Count - BaseAddressLength))
                {
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0)));
                    OnPropertyChanged(nameof(OnTemperature));
                }
                // If the address is this fan's temperature off
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.TempOff, BaseAddressLength, valueAddress.Count - BaseAddressLength))
                {
                    _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0)));
                    OnPropertyChanged(nameof(OffTemperatureText));
                }// If the address is this fan's average temperature
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.AverageTemp.TempValue, BaseAddressLength, valueAddress.Count - BaseAddressLength))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0));
                    OnPropertyChanged(nameof(AverageTemp));
                }// If the address is this fan 's status
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.Status, BaseAddressLength, 1))
                {
                    _active = BitConverter.ToBoolean(value.Value, 0);
                    ActiveColor = _active ? Color.Blue : Color.FromHex("#FFDDDDDD");
                    ActiveBorderColor = _active ? Color.Blue : Color.FromHex("#FFD21034");
                    ActiveTextColor = _active ? Color.White : Color.Default;
                    // Active shows blue with white text; inactive uses a grey fill and a red
                    // border. Only ActiveColor is named in the notification.
                    OnPropertyChanged(nameof(ActiveColor));
                }// If the address is this fan's output assigned
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.Relay, BaseAddressLength, valueAddress.Count - BaseAddressLength))
                {
                    // Any nonzero relay number counts as an assigned output.
                    OutputAssigned = (BitConverter.ToUInt32(value.Value, 0) != 0);
                }// If the address is this fan's description
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.Description, BaseAddressLength, 1))
                {
                    _description = Encoding.Unicode.GetString(value.Value, 0, value.Value.Length);
                    OnPropertyChanged(nameof(Description));
                }// If the address is this fan's timer link
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.TimerLink, BaseAddressLength, 1))
                {
                    _timerUsed.SetValue(BitConverter.ToInt32(value.Value, 0));
                    // Rebuilds the timer text from the new link value.
                    Timer = SetTimerDisplay();
                }
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.TunnelFan.AllowedVentilationModes, BaseAddressLength, 1))
                {
                    // Stored as a VentilationMode for InMinMaxVarSpeedWindow, with no change
                    // notification.
                    _allowedVentilationModes = (VentilationMode)BitConverter.ToInt32(value.Value, 0);
                }
            }
        }
    }
}
