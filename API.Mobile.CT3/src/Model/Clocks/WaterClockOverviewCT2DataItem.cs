/*
 * A CT2 water clock overview row. Its description, status and relay come from the CT2House water
 * clock addresses, and its description text starts as "Water".
 */
using LanriLin.Communication.Facp;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    class WaterClockOverviewCT2DataItem : ClockOverviewDataItemBase
    {
        public WaterClockOverviewCT2DataItem(IDataElementAddress baseAddress, bool isCT2)
            : base(baseAddress, 2, isCT2)
        {
            DescriptionAddress = FACP.CT2House.WaterClock.Description;
            StatusAddress = FACP.CT2House.WaterClock.Status;
            RelayAssignedAddress = FACP.CT2House.WaterClock.Relay;
            Description = "Water";
        }
    }
}
