/*
 * Keeps one event row of a male feed clock in the House address layout, with on-at, off-at and
 * run-for elements but no start time. InitializeDataElements is called with the row's base address
 * to bind each element to that row.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class MaleFeedClockDetailsDataItem : ClockDetailsDataItemBase
    {
        #region - Constructors -
        /// <summary>
        /// The same 4 is passed to the base constructor as in the CT2 row, so both row kinds use a
        /// base address of the same length.
        /// </summary>
        public MaleFeedClockDetailsDataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {

        }
        #endregion

        #region - Methods -
        #region - Protected -
        /// <summary>
        /// Copies levels 1, 2 and 3 from the row's base address so that each element belongs to the
        /// same clock, day and event.
        /// </summary>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeOnAtDataElement = new DataElement(House.MaleFeedClock.Bendpoint.Event.TimeOnAt);
            TimeOffAtDataElement = new DataElement(House.MaleFeedClock.Bendpoint.Event.TimeOffAt);
            TimeRunForDataElement = new DataElement(House.MaleFeedClock.Bendpoint.Event.TimeRunFor);

            // Unlike the CT2 row, which copies only levels 1 and 3, level 2 is also taken from the
            // base address here.
            TimeOnAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOnAtDataElement.Address[2].Index = baseAddress[2].Index;
            TimeOnAtDataElement.Address[3].Index = baseAddress[3].Index;
            TimeOffAtDataElement.Address[1].Index = baseAddress[1].Index;
            TimeOffAtDataElement.Address[2].Index = baseAddress[2].Index;
            TimeOffAtDataElement.Address[3].Index = baseAddress[3].Index;
            TimeRunForDataElement.Address[1].Index = baseAddress[1].Index;
            TimeRunForDataElement.Address[2].Index = baseAddress[2].Index;
            TimeRunForDataElement.Address[3].Index = baseAddress[3].Index;
        }
        #endregion
        #endregion
    }
}
