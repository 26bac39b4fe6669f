using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;


namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// Male Water Clock Overview Data Item
    /// </summary>
    internal class MaleWaterClockOverviewDataItem : ClockOverviewDataItemBase
    {
        /// <summary>
        /// Male Water clock overview data item.  Renders data item with base address.
        /// Also sets Description, Status, and Relay Assigned address.
        /// </summary>
        /// <param name="baseAddress">Base address</param>
        /// <param name="isCT2">True is house file is CT2</param>
        public MaleWaterClockOverviewDataItem(IDataElementAddress baseAddress, bool isCT2) : base(baseAddress, 2, isCT2)
        {
            // These addresses match the start addresses used by MaleWaterClocksOverviewData, so
            // updates routed to this item line up with the subscribed ranges.
            DescriptionAddress = Addresses.House.MaleWaterClock.Description;
            StatusAddress = Addresses.House.MaleWaterClock.Status;
            RelayAssignedAddress = Addresses.House.MaleWaterClock.Relay;
        }

        /// <summary>
        /// Updates overview item.
        /// </summary>
        /// <param name="dataElement">Data received from house file.</param>
        /// <param name="first">First data being trasnferred.</param>
        /// <param name="last">Last Data being transferred.</param>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // No male-water-specific handling is done here; all updates go through the base logic.
            base.TryUpdate(dataElement, first, last);
        }
    }
}
