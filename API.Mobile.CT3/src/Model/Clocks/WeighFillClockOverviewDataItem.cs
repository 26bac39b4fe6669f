/*
 * Sets up the overview row for one weigh-fill clock by pointing its description, status and relay
 * fields at the weigh-fill address templates.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Clocks
{
	internal class WeighFillClockOverviewDataItem : ClockOverviewDataItemBase
	{
		public WeighFillClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2) : base(baseAddress, 2, isCT2)
		{
			DescriptionAddress = WeighFillClock.Description;
			StatusAddress = WeighFillClock.Status;
			RelayAssignedAddress = WeighFillClock.Relay;
		}

		public override void TryUpdate(IDataElement dataElement, bool first, bool last)
		{
			// Adds no handling of its own, so every update follows the base class logic.
			base.TryUpdate(dataElement, first, last);
		}
	}
}
