/*
 * Defines the detail-page row for one bendpoint event of a female feed clock, holding the on-at,
 * off-at and run-for times. The constructor gives the base an address length of
 * RangeIndexOffset.End + 1. InitializeDataElements points each of the three elements at the row's
 * own clock range entry and bendpoint by copying two indices from the base address. Incoming
 * updates are then handled by the base class.
 */
using System;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FemaleFeedClockDetailsDataItem : ClockDetailsDataItemBase
    {
        public FemaleFeedClockDetailsDataItem(IDataElementAddress baseAddress)
            : base(baseAddress, House.FemaleFeedClock.Bendpoint.RangeIndexOffset.End + 1)
        {
        }

        /// <summary>
        /// All three elements need both copied indices; an element left with its template indices
        /// would not carry this row's position.
        /// </summary>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            TimeOnAtDataElement = new DataElement(House.FemaleFeedClock.Bendpoint.Event.TimeOnAt);
            TimeOnAtDataElement.Address[House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeOnAtDataElement.Address[House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[House.FemaleFeedClock.Bendpoint.RangeIndex].Index;

            TimeOffAtDataElement = new DataElement(House.FemaleFeedClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeOffAtDataElement.Address[House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[House.FemaleFeedClock.Bendpoint.RangeIndex].Index;

            TimeRunForDataElement = new DataElement(House.FemaleFeedClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeRunForDataElement.Address[House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[House.FemaleFeedClock.Bendpoint.RangeIndex].Index;
        }
    }
}
