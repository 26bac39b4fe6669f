/*
 * Sets up the weigh-fill clock list screen. It gives the base class start and end addresses for
 * the description, status and relay ranges, plus a counter address and a title. CreateDataItem
 * makes one overview row per clock, and Callback filters incoming elements before the base class
 * sees them.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Clocks
{
	public class WeighFillClocksOverviewData : ClocksOverviewDataBase
	{
		public WeighFillClocksOverviewData() : base(new DataElementAddress(WeighFillClock.Root))
		{
			DescriptionStartAddress = WeighFillClock.Description;
			StatusStartAddress = WeighFillClock.Status;
			RelayAssignedStartAddress = WeighFillClock.Relay;

			DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(WeighFillClock.Description, new ushort[] { 1 });
			StatusEndAddress = DataElementAddress.CreateRangeEndAddress(WeighFillClock.Status, new ushort[] { 1 });
			// The relay end address is built from two index values, while description and status
			// each use one.
			RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(WeighFillClock.Relay, new ushort[] { 1, 2 });

			CounterAddress = new DataElementAddress(FactoryWeighFillClock.NumberOf);
			Title = "WeighFill Clocks";
		}

		protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
		{
			return new WeighFillClockOverviewDataItem(dataItemBaseAddress, isCT2);
		}

		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			// Elements with a null or empty value, or that fail CheckHouseAddressing, are dropped
			// here. Their first and last flags then never reach base.Callback.
			if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
			{
				base.Callback(dataElement, first, last);
			}
		}
	}
}
