/*
 * Shows one exhaust fan as a row with on and off temperatures, an average temperature, an active
 * state, an output assignment, a description, a timer link and allowed ventilation modes. The
 * constructor builds a two-element base address and derives the on, off and timer addresses from
 * it. The temperature limits are computed on every read from the shared set-temperature item in
 * App.OutputsAndTemperaturesData plus the deviations given to the base. InMinMaxVarSpeedWindow
 * compares this fan's on temperature with the first min and max variable-speed items. TryUpdate
 * filters incoming elements by base address and then dispatches on sub-address, updating fields
 * and raising property notifications.
 */
using System;
using System.Text;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class OutputsAndTemperaturesExhaustFanDataItem : OutputsAndTemperaturesDataItemBase
	{
		/// <summary>
		/// TryUpdate uses this as the offset where sub-addresses start. It must match the count of
		/// 2 given to the base address in the constructor.
		/// </summary>
		private const int BaseAddressLength = 2;

		/// <summary>
		/// These are raw deviations, passed to the base by their names (as CoolPad's, the off pair
		/// runs from the on temperature down by 0.27).
		/// </summary>
		private const int OnMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
		private const int OnMaxDeviationRaw = Constants._30_Fahrenheit_Rel;
		private const int OffMinDeviationRaw = 0;
		/// <summary>
		/// A negative off maximum keeps the off setting below the fan's own on temperature. For
		/// example, an on temperature of 75 and a converted deviation of -0.5 cap the off setting
		/// at 74.5.
		/// </summary>
		private const int OffMaxDeviationRaw = -Constants._0_5_Fahrenheit_Rel;

		public OutputsAndTemperaturesExhaustFanDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
			: base(baseAddress: new DataElementAddress(address: baseAddress, count: 2),
				   onMinDeviationRaw: OnMinDeviationRaw,
				   onMaxDeviationRaw: OnMaxDeviationRaw,
				   offMinDeviationRaw: OffMinDeviationRaw,
				   offMaxDeviationRaw: OffMaxDeviationRaw)
		{
			this.OffTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.ExhaustFan.TempOff);
			this.OnTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.ExhaustFan.TempOn);
            this.TimerUsedAddress = new DataElementAddress(this.BaseAddress, House.ExhaustFan.TimerLink);

            this._onTemperature = new DataDouble(0, dataElement: this._onTemperatureDataElement, unit: UnitType.TemperatureUnit);
			this._offTemperature = new DataDouble(0, dataElement: this._offTemperatureDataElement, unit: UnitType.TemperatureUnit);
            // Starts at -1 and holds that value until a TimerLink element arrives.
            this._timerUsed = new DataInt(-1, this._timerUsedDataElement, UnitType.Unitless);

            // Index is read after the base constructor has run, so index 0 gives "Exhaust Fan 1".
            // A Description element arriving later replaces this label.
            this.Description = "Exhaust Fan " + (this.Index + 1).ToString();

			this.AllowVisible = false;
			// The average-temperature column is hidden when isCT2 is true.
			this.AvgTempVisible = !isCT2;
			this.OnTempVisible = true;
			this.OffTempVisible = true;
		}

		public override double OnMinValue
		{
			get
			{
				// Both on limits and the off minimum are re-read from the set-temperature item on
				// every get, so they move whenever the set temperature changes.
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
				// Unlike the other three limits, the off maximum is anchored to this fan's own on
				// temperature.
				return this.OnTemperature.GetValue() + OffMaxDeviation;
			}
		}

		public override bool InMinMaxVarSpeedWindow
		{ 
			get
			{ 
                // Returns false until the first max variable-speed item exists.
                if (App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0] == null)
                {
                    return false;
                }
                else
				    return ((this.OnTemperature.GetValue() < App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0].OnTemperature.GetValue()) &&
                    (this.OnTemperature.GetValue() >= App.OutputsAndTemperaturesData.MinVariableSpeedDataItems[0].OnTemperature.GetValue()) &&
                    (App.OutputsAndTemperaturesData.MaxVariableSpeedDataItems[0].OutputAssigned && (AllowedVentilationModes == VentilationMode.P || AllowedVentilationModes == VentilationMode.PN
                    || AllowedVentilationModes == VentilationMode.PT || AllowedVentilationModes == VentilationMode.PNT)));
            }
		}

		public override void TryUpdate(IDataElement dataElement)
		{
			var address = dataElement.Address;
			// Elements outside this item's base are ignored. Within it, the else-if chain stops at
			// the first matching sub-address.
			if (DataElementAddress.AreEqual(address, this.BaseAddress, 0, BaseAddressLength, false))
			{
				if (DataElementAddress.AreEqual(address, House.ExhaustFan.TempOff, BaseAddressLength, 1, false))	//OffTemperature
				{
					this._offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
					this.OnPropertyChanged("OffTemperatureText");
				}
				else if (DataElementAddress.AreEqual(address, House.ExhaustFan.TempOn, BaseAddressLength, 1, false))		//On temperature
				{
					this._onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
					this.OnPropertyChanged("OnTemperature");
				}
				else if (DataElementAddress.AreEqual(address, House.ExhaustFan.AverageTemp.TempValue, BaseAddressLength, 2, false))	//Average temperature
				{
					this._averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));

					this.OnPropertyChanged("AverageTemp");
				}
				else if (DataElementAddress.AreEqual(address, House.ExhaustFan.Status, BaseAddressLength, 1, false))		//Active status
				{
					// Active when the first byte is nonzero. Active rows get a blue fill and
					// border with white text; inactive rows get a light grey fill with a red
					// border.
					this._active = BitConverter.ToBoolean(dataElement.Value, 0);

					this.ActiveColor = this._active ? Color.Blue : Color.FromHex("#FFDDDDDD");
					this.ActiveBorderColor = this._active ? Color.Blue : Color.FromHex("#FFD21034");
					this.ActiveTextColor = this._active ? Color.White : Color.Default;
					this.OnPropertyChanged("ActiveColor");
				}
				else if (DataElementAddress.AreEqual(address, House.ExhaustFan.Relay, BaseAddressLength, 1, false))		//Output assignment
				{
					// Any nonzero 32-bit value counts as an assigned output.
					this.OutputAssigned = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				}
				else if (DataElementAddress.AreEqual(address, House.ExhaustFan.Description, BaseAddressLength, 1, false))              //Description
				{
					// Decodes the whole array as UTF-16, so any trailing zero bytes stay in the
					// text as '\0' characters.
					this._description = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
					this.OnPropertyChanged("Description");
				}
                else if (DataElementAddress.AreEqual(address, House.ExhaustFan.TimerLink, BaseAddressLength, 1, false))
                {
                    this._timerUsed.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    // The timer display text is rebuilt after each new timer link value.
                    this.Timer = this.SetTimerDisplay();
                }
                else if (DataElementAddress.AreEqual(address, House.ExhaustFan.AllowedVentilationModes, BaseAddressLength, 1, false))
				{
                    // The raw int is cast without a range check, so values that match no named
                    // VentilationMode are kept as they are.
                    this._allowedVentilationModes = (VentilationMode)BitConverter.ToInt32(dataElement.Value, 0);
				}
			}
		}
	}
}
