using LanriLin.Communication.Facp;

using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// FeedClockOverviewDataItem class
    /// </summary>
    public class FeedClockOverviewDataItem : ClockOverviewDataItemBase
    {
        #region Construction, Destruction, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedClockOverviewDataItem"/> class.
        /// </summary>
        /// <param name="baseAddress">The base address.</param>
        public FeedClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2)
            : base(baseAddress, 2, isCT2)
        {
            // Points the base class at the feed clock fields. These have to be set after the base
            // constructor, which cannot yet know them.
            DescriptionAddress = House.FeedClock.Description;
            StatusAddress = House.FeedClock.Status;
            RelayAssignedAddress = House.FeedClock.Relay;
            Description = "Feed Clock";
        }
        #endregion Construction, Destruction, ~

        #region Methods
        /// <summary>
        /// Tries to update the specified data element.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // Adds nothing to the base behaviour.
            base.TryUpdate(dataElement, first, last);
        }
        #endregion Methods
    }
}
