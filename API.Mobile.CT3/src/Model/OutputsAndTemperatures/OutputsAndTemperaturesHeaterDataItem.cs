/*
 * Shows one heater as a row with on and off temperatures, an average temperature, an active state,
 * an output assignment and a description. The constructor builds a two-element base address,
 * derives the on and off addresses and stores the isCT2 flag. The on limits and the off maximum
 * follow the shared set-temperature item. The off minimum follows this heater's own on
 * temperature, so the off setting always sits above it. TryUpdate dispatches incoming elements by
 * sub-address, and it decodes the description differently depending on the stored isCT2 flag.
 */
using System;
using System.Text;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class OutputsAndTemperaturesHeaterDataItem : OutputsAndTemperaturesDataItemBase
	{
		private const int BaseAddressLength = 2;

		/// <summary>
		/// The on window reaches below the set temperature. Both off deviations are positive, so
		/// the off setting lies above the on side.
		/// </summary>
		private const int OnMinDeviationRaw = -Constants._50_Fahrenheit_Rel;
		private const int OnMaxDeviationRaw = Constants._10_Fahrenheit_Rel;
		private const int OffMinDeviationRaw = Constants._0_5_Fahrenheit_Rel;
		private const int OffMaxDeviationRaw = Constants._10_5_Fahrenheit_Rel;

        /// <summary>
        /// Kept for TryUpdate, which uses it to choose the description decoding.
        /// </summary>
        bool _isCT2;

		public OutputsAndTemperaturesHeaterDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress, bool isCT2)
			: base(baseAddress: new DataElementAddress(address: baseAddress,
                                                    count: BaseAddressLength),
				    onMinDeviationRaw: OnMinDeviationRaw,
				    onMaxDeviationRaw: OnMaxDeviationRaw,
				    offMinDeviationRaw: OffMinDeviationRaw,
				    offMaxDeviationRaw: OffMaxDeviationRaw)
		{
			this.OffTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.Heater.TempOff);
			this.OnTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.Heater.TempOn);

			this._onTemperature = new DataDouble(0, dataElement: this._onTemperatureDataElement, unit: UnitType.TemperatureUnit);
			this._offTemperature = new DataDouble(0, dataElement: this._offTemperatureDataElement, unit: UnitType.TemperatureUnit);

			// Index 0 gives "Heater 1" until a Description element replaces the label.
			this.Description = "Heater " + (this.Index + 1).ToString();

			this.AllowVisible = false;
			// The average-temperature column is hidden when isCT2 is true.
			this.AvgTempVisible = !isCT2;
			this.OnTempVisible = true;
			this.OffTempVisible = true;

            _isCT2 = isCT2;
		}

		public override double OnMinValue
		{
			get
			{
				// Read on every get, so the on limits move whenever the set temperature changes.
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
				// For example, an on temperature of 70 and a converted deviation of 0.5 require an
				// off temperature of at least 70.5.
				return this.OnTemperature.GetValue() + OffMinDeviation;
			}
		}

		public override double OffMaxValue
		{
			get
			{
				// The off maximum is anchored to the set temperature, not to this heater's on
				// temperature.
				return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OffMaxDeviation;
			}
		}

		public override void TryUpdate(IDataElement dataElement)
		{
			var address = dataElement.Address;

			// Elements outside this item's base are ignored. Within it, the first matching
			// sub-address wins.
			if (DataElementAddress.AreEqual(address, this.BaseAddress, 0, BaseAddressLength, false))
			{
				if (DataElementAddress.AreEqual(address, House.Heater.TempOn, BaseAddressLength, 1, false))	//On Temperature
				{
					this._onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
					this.OnPropertyChanged("OnTemperature");
				}
				else if (DataElementAddress.AreEqual(address, House.Heater.TempOff, BaseAddressLength, 1, false))		//Off Temperature
				{
					this._offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
					this.OnPropertyChanged("OffTemperatureText");
				}
				else if (DataElementAddress.AreEqual(address, House.Heater.Description, BaseAddressLength, 1, false))	//Description
				{
                    if (_isCT2)
                    {
                        /* Cut description at first 0x00 byte */
                        string BytesAsString = Encoding.ASCII.GetString(dataElement.Value, 0, dataElement.Value.Length);
                        // Keeps only the text before the first NUL. For example, the bytes 'H',
                        // '1', 0, 0 give "H1".
                        var splitString = BytesAsString.Split('\0');
                        this._description = splitString[0];
                    }
                    else
                        this._description = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
					this.OnPropertyChanged("Description");
				}
				else if (DataElementAddress.AreEqual(address, House.Heater.Status, BaseAddressLength, 1, false))		//Status
				{
					// The heater is active when the first byte is nonzero. The colours match the
					// exhaust fan row.
					this._active = BitConverter.ToBoolean(dataElement.Value, 0);

					this.ActiveColor = this._active ? Color.Blue : Color.FromHex("#FFDDDDDD");
					this.ActiveBorderColor = this._active ? Color.Blue : Color.FromHex("#FFD21034");
					this.ActiveTextColor = this._active ? Color.White : Color.Default;

					this.OnPropertyChanged("ActiveColor");
				}
				else if (DataElementAddress.AreEqual(address, House.Heater.Relay, BaseAddressLength, 1, false))		//Available
				{
					// Any nonzero 32-bit value counts as an assigned output.
					this.OutputAssigned = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				}
				else if (DataElementAddress.AreEqual(address, House.Heater.AverageTemp.TempValue, BaseAddressLength, 2, false))	//Average temperature
				{
					// Written through the AverageTemp property, not the field, and compared over
					// two address elements.
					this.AverageTemp = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));

					this.OnPropertyChanged("AverageTemp");
				}
			}
		}
	}
}
