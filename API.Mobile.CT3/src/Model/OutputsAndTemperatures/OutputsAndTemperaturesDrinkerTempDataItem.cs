/*
 * Shows one drinker temperature reading with an editable on temperature and a read-only average.
 * The base address is one element long, and the on temperature's address is built from it. The on
 * range runs from raw zero to a fixed raw maximum, both converted to display units. The off range
 * is pinned at zero because the off column is hidden. TryUpdate sends each incoming element either
 * to the on temperature, when it falls under this item's base, or to the average, when it matches
 * the drinker sensor's value address.
 */
using System;
using Valroza.CT3.UI.Application;
using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class OutputsAndTemperaturesDrinkerTempDataItem : OutputsAndTemperaturesDataItemBase
	{
        /// <summary>
        /// Passed as the count when the base address is built, and reused as the offset and length
        /// in TryUpdate's sub-address checks; changing it moves both together.
        /// </summary>
        private const int BaseAddressLength = 1;


		public OutputsAndTemperaturesDrinkerTempDataItem(IOutputsAndTemperaturesDataItemLinks DataItemLinks, IDataElementAddress baseAddress)
			: base(baseAddress: new DataElementAddress(address: baseAddress, count: BaseAddressLength),
				   onMinDeviationRaw: 0,
				   onMaxDeviationRaw: 0,
				   offMinDeviationRaw: 0,
				   offMaxDeviationRaw: 0)
		{
            this.OnTemperatureAddress = new DataElementAddress(baseAddress: this.BaseAddress, specificAddress: House.PDSFlushingClock.Temperature);
         

			// Wraps the on-temperature data element with a starting value of 0 until the first
			// TryUpdate delivers a reading.
			this._onTemperature = new DataDouble(0, dataElement: this._onTemperatureDataElement, unit: UnitType.TemperatureUnit);


			// Only the average and on-temperature columns are shown for this row.
			this.AllowVisible = false;
			this.AvgTempVisible = true;
			this.OnTempVisible = true;
			this.OffTempVisible = false;
		}

		public override double OnMinValue
		{
			get
			{
                // The lower limit is raw 0 passed through the display conversion, so it follows
                // the user's temperature unit.
                return UnitConverter.ConvertTemperatureToUI(0);

            }
        }

		public override double OnMaxValue
		{
			get
			{

                return UnitConverter.ConvertTemperatureToUI(Constants._120_Fahrenheit_Abs);
            }
		}

         public override double OffMinValue 
		 {
			 get
			 {
                 // The off limits are fixed at 0 because this row has no off temperature.
                 return Convert.ToDouble(0.0M);

            
			 }

		 }

		 public override double OffMaxValue 
		 {
			 get
			 {
                return Convert.ToDouble(0.0M);
			 }
		 }


		 public override void TryUpdate(IDataElement dataElement)
		 {
			 var address = dataElement.Address;
			 // Elements under this item's base are checked for the on temperature. Anything else
			 // falls through to the sensor test below.
			 if (DataElementAddress.AreEqual(address, this.BaseAddress, 0, 1, false))
			 {
				 //On temperature
				 if (DataElementAddress.AreEqual(address, House.PDSFlushingClock.Temperature, 1, BaseAddressLength + 1, false))
				 {
					 // Reads a signed 32-bit raw value from the first four bytes; fewer than four
					 // bytes makes BitConverter throw.
					 this._onTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
					 this.OnPropertyChanged("OnTemperature");
				 }
			 }
            else if (DataElementAddress.AreEqual(address, Domain.DrinkerTempSensor.TempValue, 1, BaseAddressLength + 1, false))
			{
				// The sensor address is matched outside the base-address branch, so the average
				// can update even though it is not under this item's base.
				this._averageTemperature = UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0));

				this.OnPropertyChanged("AverageTemp");
			}
		 }
	}
}
