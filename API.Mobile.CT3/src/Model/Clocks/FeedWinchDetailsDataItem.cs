/*
 * Represents one event of the non-CT2 feed-winch clock as three data elements, on-at, off-at and
 * run-for, built from the House event templates. Address parts 1 and 3 of each element are copied
 * from the item's base address, and the other parts keep the template values. Unlike the CT2 item,
 * it has no TryUpdate override and no start-time element.
 */
using LanriLin.Communication.Facp;

using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeedWinchDetailsDataItem : ClockDetailsDataItemBase
    {
        #region Constructors

        public FeedWinchDetailsDataItem(IDataElementAddress baseAddress) : 
            base(baseAddress, 4)
        {

        }

        #endregion

        #region Protected Methods

        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeOnAtDataElement = new DataElement(
                                 House.FeedWinchClock.Bendpoint.Event.TimeOnAt);
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeOffAtDataElement = new DataElement(
                                 House.FeedWinchClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;

            TimeRunForDataElement = new DataElement(
                                 House.FeedWinchClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
        }

        #endregion
    }
}
