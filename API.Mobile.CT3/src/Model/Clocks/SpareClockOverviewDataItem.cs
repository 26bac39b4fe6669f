/*
 * A spare clock row in the overview, which points the base item at the spare clock description,
 * status and relay addresses.
 */
using LanriLin.Communication.Facp;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    class SpareClockOverviewDataItem : ClockOverviewDataItemBase
    {
        public SpareClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2)
            : base(baseAddress, 2, isCT2)
        {
            DescriptionAddress = FACP.House.SpareClock.Description;
            StatusAddress = FACP.House.SpareClock.Status;
            RelayAssignedAddress = FACP.House.SpareClock.Relay;
        }


        /// <summary>
        /// Adds nothing to the base TryUpdate and only forwards its arguments.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            base.TryUpdate(dataElement, first, last);
        }
    }
}
