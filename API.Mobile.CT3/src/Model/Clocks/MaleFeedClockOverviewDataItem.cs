/*
 * Represents one male feed clock row in the clocks overview. It points the description, status and
 * relay addresses at the House male feed clock elements and shows "Male Feed" until a description
 * arrives. The base class receives the address, 2 and the CT2 flag.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    class MaleFeedClockOverviewDataItem : ClockOverviewDataItemBase
    {
        #region + Constructors +
        public MaleFeedClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2)
            : base(baseAddress, 2, isCT2)
        {
            DescriptionAddress = House.MaleFeedClock.Description;
            StatusAddress = House.MaleFeedClock.Status;
            RelayAssignedAddress = House.MaleFeedClock.Relay;
            Description = @"Male Feed";
        }
        #endregion

        #region - Methods -
        /// <summary>
        /// Adds nothing beyond the base update and only forwards to it.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            base.TryUpdate(dataElement, first, last);
        }

        #endregion
    }
}
