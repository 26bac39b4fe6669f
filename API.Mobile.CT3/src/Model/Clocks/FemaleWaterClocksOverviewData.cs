/*
 * Lists all female water clocks. The constructor sets the root address, the start and end
 * addresses of the description, status and relay ranges, the factory count address and the title.
 * Subscribe only subscribes on CT3, CreateDataItem builds the per-clock rows, and Callback filters
 * updates before the base handles them.
 */
using System;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
	public class FemaleWaterClocksOverviewData : ClocksOverviewDataBase
	{
		public FemaleWaterClocksOverviewData()
			: base(new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Root))
		{
			DescriptionStartAddress = Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Description;
			StatusStartAddress = Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Status;
			RelayAssignedStartAddress = Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Relay;

			DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Description, 1);
			StatusEndAddress = DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Status, 1);
			// The relay end address passes an extra argument, 2, while the description and status
			// end addresses pass only 1.
			RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Relay, 1, 2);

			CounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFemaleWaterClock.NumberOf);

			Title = "Female Water Clocks";
		}

		public override async System.Threading.Tasks.Task Subscribe()
		{
			// Controllers that are not CT3 get no subscription; ClockDataHasChanged is called
			// instead and the method returns.
			if (!IsCT3)
			{
				ClockDataHasChanged();
				return;
			}

			await base.Subscribe().ConfigureAwait(false);
		}

		protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
		{
			return new FemaleWaterClockOverviewDataItem(dataItemBaseAddress, isCT2);
		}

		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			// Null or empty values, and elements that fail CheckHouseAddressing, never reach the
			// base handler.
			if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
			{
				base.Callback(dataElement, first, last);
			}
		}
	}
}
