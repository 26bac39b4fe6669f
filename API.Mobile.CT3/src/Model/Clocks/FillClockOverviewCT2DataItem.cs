/*
 * Overview row for a CT2 fill clock: sets the description, status and relay template addresses and
 * a fixed description text, which is "Fill" unless the caller passes another.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
	internal class FillClockOverviewCT2DataItem : ClockOverviewDataItemBase
	{
		public FillClockOverviewCT2DataItem(IDataElementAddress baseAddress, bool isCT2, string description = "Fill"): base(baseAddress, 2, isCT2)
		{
			DescriptionAddress = CT2House.FeederFillClock.Description;
			StatusAddress = CT2House.FeederFillClock.Status;
			RelayAssignedAddress = CT2House.FeederFillClock.Relay;

			Description = description;
		}
	}
}
