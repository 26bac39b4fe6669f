/*
 * Models one stir fan row on the outputs and temperatures screen. The constructor gives the base
 * class the fan's address and deviation limits, sets the on, off and timer-link addresses, and
 * seeds default values and visibility. TryUpdate takes data elements from the controller and keeps
 * those inside this fan's address range. It decodes them into temperatures, status colors, output
 * assignment, description and timer, and raises property change notifications. The min and max
 * properties bound the editable on and off temperatures, mostly relative to the set temperature
 * item held in App.OutputsAndTemperaturesData.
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
    public class OutputsAndTemperaturesStirFanDataItem : OutputsAndTemperaturesDataItemBase
    {
        // Offset of the specific data for this numbered item
        private const int BaseAddressLength = 2;

        /// <summary>
        /// Raw relative limits passed to the base constructor, which takes them in the order on
        /// min, on max, off min, off max. OffMaxDeviationRaw is the negation of OnMinDeviationRaw.
        /// </summary>
        private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
        private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
        private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;
        private const int OffMinDeviationRaw = 0;


        /**
         * Constructor
         */
        public OutputsAndTemperaturesStirFanDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2) : base(new DataElementAddress(baseAddress, 2), OnMinDeviationRaw, OnMaxDeviationRaw, OffMinDeviationRaw, OffMaxDeviationRaw)
        {
            // Each address extends BaseAddress with a StirFan field.
            OffTemperatureAddress = new DataElementAddress(BaseAddress, Addresses.StirFan.TempOff);
            OnTemperatureAddress  = new DataElementAddress(BaseAddress, Addresses.StirFan.TempOn);
            TimerUsedAddress      = new DataElementAddress(BaseAddress, Addresses.StirFan.TimerLink);

            // Default values
            _onTemperature  = new DataDouble(0, _onTemperatureDataElement, UnitType.TemperatureUnit);
            _offTemperature = new DataDouble(0, _offTemperatureDataElement, UnitType.TemperatureUnit);
            // -1 is the initial timer link until the controller reports one.
            _timerUsed      = new DataInt(-1, _timerUsedDataElement, UnitType.Unitless);

            // Default name until a Description element arrives; Index 0 gives "Stir Fan 1".
            Description     = "Stir Fan " + (Index + 1);
            AllowVisible    = false;

            // The average temperature column is hidden on CT2.
            AvgTempVisible  = !isCT2;
            OnTempVisible   = true;
            OffTempVisible  = true;
        }

        /// <summary>
        /// The on limits and the off minimum are offsets from the set temperature item's on
        /// temperature, so they shift whenever that set point changes.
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
            get {return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMinDeviation; }
        }

        public override double OffMaxValue
        {
            // Relative to this fan's own on temperature. With on at 75 the limit is 75 +
            // OffMaxDeviation, which is below 75 when the deviation is negative.
            get { return OnTemperature.GetValue() + OffMaxDeviation; }
        }



        /**
         * Try to update the values in this data item depending on the address of the data
         */
        public override void TryUpdate(IDataElement value)
        {
            // The cast requires a DataElementAddress; any other IDataElementAddress implementation
            // throws InvalidCastException.
            DataElementAddress valueAddress = (DataElementAddress)value.Address;

            // If the address is within the range of this fan
            if (DataElementAddress.AreEqual(valueAddress, BaseAddress, 0, BaseAddressLength))
            {

                // If the address is this fan's temperature on
                if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.TempOn, BaseAddressLength, 1))
                {
                    // Temperatures arrive as a 4-byte signed integer and are converted to UI units
                    // before they are stored.
                    _onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0)));
                    OnPropertyChanged(nameof(OnTemperature));
                }// If the address is this fan's temperature off
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.TempOff, BaseAddressLength, 1))
                {
                    _offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0)));
                    // The change is announced through OffTemperatureText, the property that
                    // displays it.
                    OnPropertyChanged(nameof(OffTemperatureText));
                }// If the address is this fan's average temperature
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.AverageTemp.TempValue, BaseAddressLength, 2))
                {
                    _averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0));
                    OnPropertyChanged(nameof(AverageTemp));
                }// If the address is this fan's status
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.Status, BaseAddressLength, 1))
                {
                    _active = BitConverter.ToBoolean(value.Value, 0);
                    // Active shows a blue fill and border with white text. Inactive uses a grey
                    // fill, a red border and default text. Only ActiveColor is named in the
                    // notification.
                    ActiveColor = _active ? Color.Blue : Color.FromHex("#FFDDDDDD");
                    ActiveBorderColor = _active ? Color.Blue : Color.FromHex("#FFD21034");
                    ActiveTextColor = _active ? Color.White : Color.Default;
                    OnPropertyChanged(nameof(ActiveColor));
                }// If the address is this fan's output assigned
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.Relay, BaseAddressLength, 1))
                {
                    // Any nonzero relay number counts as an assigned output.
                    OutputAssigned = (BitConverter.ToUInt32(value.Value, 0) != 0);
                }// If the address is this fan's description
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.Description, BaseAddressLength, 1))
                {
                    _description = Encoding.Unicode.GetString(value.Value, 0, value.Value.Length);
                    OnPropertyChanged(nameof(Description));
                }// If the address is this fan's timer link
                else if (DataElementAddress.AreEqual(valueAddress, Addresses.StirFan.TimerLink, BaseAddressLength, 1))
                {
                    _timerUsed.SetValue(BitConverter.ToInt32(value.Value, 0));
                    // Rebuilds the timer text from the new link value.
                    Timer = SetTimerDisplay();
                }
            }
        }
    }
}
