/*
 * Overview entry for one FeederFill clock that points the base item at the FeederFill description,
 * status and relay addresses.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    class FeederFillClockOverviewDataItem : ClockOverviewDataItemBase
    {
        // ---------------------------------------------------------------------------
        // Constructors Destructors ~
        // ---------------------------------------------------------------------------
        #region Constructors, Destructors, ~
        public FeederFillClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2)
            :base(baseAddress, 2, isCT2)
        {
            // Unlike the feed clock item, no Description text is set here, so it keeps whatever
            // the base class gives it.
            DescriptionAddress = House.FeederFillClock.Description;
            StatusAddress = House.FeederFillClock.Status;
            RelayAssignedAddress = House.FeederFillClock.Relay;
        }


        #endregion Constructors, Destructors, ~
        /// <summary>
        /// Adds no logic; every update goes straight to the base implementation.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            base.TryUpdate(dataElement, first, last);
        }


    }
}
