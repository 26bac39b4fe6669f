/*
 * Shows the main curtain range as a row with on and off temperatures only. The lower ends of its
 * limits follow the set-temperature item, and the upper ends follow the natural-mode item, both in
 * App.OutputsAndTemperaturesData. The constructor builds six fixed-address data elements each for
 * on and off, but binds the DataDouble wrappers only to the first of each. TryUpdate reacts to the
 * TempOff and TempOn sub-addresses under the two-element base and ignores everything else.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class OutputsAndTemperaturesMainCurtainRangeDataItem : OutputsAndTemperaturesDataItemBase
	{
		private const int BaseAddressLength = 2;

		private const int OnMinDeviationRaw = Constants._1_5_Fahrenheit_Rel;
		private const int OnMaxDeviationRaw = Constants._5_Fahrenheit_Rel;
		private const int OffMinDeviationRaw = -Constants._5_Fahrenheit_Rel;
		private const int OffMaxDeviationRaw = -Constants._1_Fahrenheit_Rel;
		/// <summary>
		/// Raw natural-mode deviation, converted once in the constructor into
		/// _onMinDeviationNatural.
		/// </summary>
		private const int OnMinDeviationNaturalRaw = 50;

		private double _onMinDeviationNatural;
		/// <summary>
		/// Six-entry arrays; inside this class these names refer to these arrays.
		/// </summary>
		private readonly IDataElement[] _offTemperatureDataElement = new IDataElement[6];
		private readonly IDataElement[] _onTemperatureDataElement = new IDataElement[6];

		public OutputsAndTemperaturesMainCurtainRangeDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
			: base(baseAddress: new DataElementAddress(address: baseAddress, count: BaseAddressLength),
				   onMinDeviationRaw: OnMinDeviationRaw,
				   onMaxDeviationRaw: OnMaxDeviationRaw,
				   offMinDeviationRaw: OffMinDeviationRaw,
				   offMaxDeviationRaw: OffMaxDeviationRaw)
		{
			this._onMinDeviationNatural = UnitConverter.ConvertTemperatureToUI(OnMinDeviationNaturalRaw, true);

			this.OffTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.MainCurtain.TempOff);
			this.OnTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.MainCurtain.TempOn);

			// Each pass builds one on and one off element. Their addresses differ only in the
			// fourth component, set to i, and the on and off addresses differ in the fifth. Every
			// value starts null.
			for (ushort i = 0; i < 6; i++)
			{
				this._onTemperatureDataElement[i] = new DataElement(address: new DataElementAddress(new ushort[] { 0x0a, 0x00, 0x022e, i, 0xc1, 0x00 }), value: null);
				this._offTemperatureDataElement[i] = new DataElement(address: new DataElementAddress(new ushort[] { 0x0a, 0x00, 0x022e, i, 0xc0, 0x00 }), value: null);

				// A fixed label with no index suffix, unlike the fan and heater rows.
				this.Description = "Main Curtain Range";

				this.AllowVisible = false;
				this.AvgTempVisible = false;
				this.OnTempVisible = true;
				this.OffTempVisible = true;
			}

			// Only entry 0 of each array is wrapped, so entries 1 to 5 are created but never bound
			// here.
			this._onTemperature = new DataDouble(0, dataElement: this._onTemperatureDataElement[0], unit: UnitType.TemperatureUnit);
			this._offTemperature = new DataDouble(0, dataElement: this._offTemperatureDataElement[0], unit: UnitType.TemperatureUnit);
		}

		public override double OnMinValue
		{
			get
			{
				return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature.GetValue() + OnMinDeviation;
			}
		}

		public override double OnMaxValue
		{
			get
			{
				// The upper limits follow the natural-mode item and the lower ones the
				// set-temperature item. For example, a set temperature of 70, a natural-mode
				// temperature of 80 and converted on deviations of 1.5 and 5 give an on range of
				// 71.5 to 85.
				return App.OutputsAndTemperaturesData.NaturalModeDataItem.OnTemperature.GetValue() + OnMaxDeviation;
			}
		}

		public override double OffMinValue
		{
			// Adds OnTemperature itself rather than its GetValue() result, which relies on
			// DataDouble converting to double.
			get { return App.OutputsAndTemperaturesData.SetTemperatureDataItem.OnTemperature + OffMinDeviation; }
		}

		public override double OffMaxValue
		{
			get
			{
				return App.OutputsAndTemperaturesData.NaturalModeDataItem.OnTemperature.GetValue() + OffMaxDeviation;
			}
		}

		public override void TryUpdate(IDataElement value)
		{
			var address = value.Address;
			// Only TempOff and TempOn under this item's base are handled; every other element is
			// ignored.
			if (DataElementAddress.AreEqual(address, this.BaseAddress, 0, BaseAddressLength, false))
			{
				if (DataElementAddress.AreEqual(address, House.MainCurtain.TempOff, BaseAddressLength, 1, false))		//OffTemperature
				{
					this._offTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0)));
					this.OnPropertyChanged("OffTemperatureText");
				}
				else if (DataElementAddress.AreEqual(address, House.MainCurtain.TempOn, BaseAddressLength, 1, false))	//On Temperature
				{
					this._onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(value.Value, 0)));
					this.OnPropertyChanged("OnTemperature");
				}
			}
		}
	}
}
