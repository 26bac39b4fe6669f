/*
 * Fills in the addresses of one event row of the male water clock details: the three data elements
 * for time on at, time off at and run for each start from their fixed template address and then
 * take index levels 1 to 3 from the row's base address. The constructor passes the base address
 * and a count of 4 to the base class.
 */
using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;


namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// Male Water Clock Details Data Item
    /// </summary>
    public class MaleWaterClockDetailsDataItem : ClockDetailsDataItemBase
    {
        /// <summary>
        /// Male Water Clock Details Data
        /// </summary>
        /// <param name="baseAddress">Base Address</param>
        public MaleWaterClockDetailsDataItem(IDataElementAddress baseAddress) : base(baseAddress, 4)
        {
        }

        /// <summary>
        /// Initializes Data Elements.
        /// Initializes OnTimeAt, OffTimeAt, and RunForTime.
        /// </summary>
        /// <param name="baseAddress"></param>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            // Level 0 keeps the template value. In MaleWaterClockDetailsData.SubscribeRanges level
            // 1 carries the clock index and level 2 the feed-day index, and the subscribed ranges
            // vary level 3, so level 3 picks the event this row shows.
            TimeOnAtDataElement = new DataElement(Addresses.House.MaleWaterClock.Bendpoint.Event.TimeOnAt);
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index; ;
            TimeOnAtDataElement.Address[2].Index = baseAddress[2].Index; ;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index; ;
            TimeOffAtDataElement = new DataElement(Addresses.House.MaleWaterClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index; ;
            TimeOffAtDataElement.Address[2].Index = baseAddress[2].Index; ;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index; ;
            TimeRunForDataElement = new DataElement(Addresses.House.MaleWaterClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index; ;
            TimeRunForDataElement.Address[2].Index = baseAddress[2].Index; ;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index; ;
        }
    }
}
