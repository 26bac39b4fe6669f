/*
 * Overview row for one female feed clock. The constructor tells the base which description, status
 * and relay addresses to read and sets the fixed label "Female Feed"; updates go straight to the
 * base handler.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    class FemaleFeedClockOverviewDataItem : ClockOverviewDataItemBase
    {
        public FemaleFeedClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2)
            :base(baseAddress, House.FemaleFeedClock.RangeIndexOffset.End + 1, isCT2)
        {
            DescriptionAddress = House.FemaleFeedClock.Description;
            StatusAddress = House.FemaleFeedClock.Status;
            RelayAssignedAddress = House.FemaleFeedClock.Relay;

            Description = "Female Feed";
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            base.TryUpdate(dataElement, first, last);
        }

       
    }
}
