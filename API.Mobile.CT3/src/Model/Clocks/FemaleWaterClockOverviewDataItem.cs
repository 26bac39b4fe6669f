/*
 * Overview row for one female water clock. The constructor gives the base its address, 2 and the
 * CT2 flag, then sets the description, status and relay template addresses, and TryUpdate simply
 * defers to the base.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	internal class FemaleWaterClockOverviewDataItem : ClockOverviewDataItemBase
	{
		public FemaleWaterClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2) : base(baseAddress, 2, isCT2)
		{
			DescriptionAddress = House.FemaleWaterClock.Description;
			StatusAddress = House.FemaleWaterClock.Status;
			RelayAssignedAddress = House.FemaleWaterClock.Relay;
		}

		public override void TryUpdate(IDataElement dataElement, bool first, bool last)
		{
			base.TryUpdate(dataElement, first, last);
		}
	}
}
