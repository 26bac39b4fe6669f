/*
 * Builds the feed-winch clock event details for the non-CT2 address set. It requests each event's
 * on-at, off-at and run-for times as three address ranges and creates a FeedWinchDetailsDataItem
 * for every event slot. SetAddresses replaces the subscription list with the clock-level values,
 * clock name and curve number included. Callback drops null, empty or mis-addressed elements,
 * raises ClockDataHasChanged when the factory clock count reads zero, and passes every other
 * element to the base. Unlike the CT2 variant, it does not set MaxNbrOfEvents, override Subscribe
 * or sort when the last element arrives.
 */
using System;
using System.Collections.Generic;

using LanriLin.Communication.Facp;

using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeedWinchDetailsData : ClockDetailsDataBase
    {
        #region Private Fields

        private DataElementAddress _timeOnAtDataElement;
        private IDataElementAddress _timeOnAtEndAddress;

        private DataElementAddress _timeOffAtDataElement;
        private IDataElementAddress _timeOffAtEndAddress;

        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;

        #endregion

        #region Constructor

        /// <summary>
        /// The base receives the House clock root and event root, not the CT2House ones.
        /// </summary>
        public FeedWinchDetailsData()
            : base(House.FeedWinchClock.Root, House.FeedWinchClock.Bendpoint.Event.Root)
        {
            NbrOfThisClockAddress = 
                          new DataElementAddress(House.FactoryFeedWinchClock.NumberOf);
            MaxNbrOfEventsAddress =
                         new DataElementAddress(House.FeedWinchClock.Bendpoint.MaxNumberOfEvents);

            // Each event is covered by on-at, off-at and run-for ranges; this variant has no
            // start-time range.
            _timeOnAtDataElement = new DataElementAddress(
                                                            House.FeedWinchClock.Bendpoint.Event.TimeOnAt);
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(
                                                             _timeOnAtDataElement, 3);

            _timeOffAtDataElement = new DataElementAddress(
                                                            House.FeedWinchClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(
                                                             _timeOffAtDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(
                                                            House.FeedWinchClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(
                                                              _timeRunForDataElement, 3);

            _ranges = new List<IDataElementRange>
        {
            new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
            new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
            new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
        };
        }

        #endregion

        #region Public Methods

        protected override ClockDetailsDataItemBase CreateDataItem(
                                           IDataElementAddress dataItemBaseAddress)
        {
            return new FeedWinchDetailsDataItem(dataItemBaseAddress);
        }

        public override void SetAddresses()
        {
            base.SetAddresses();
            // This list is assigned after base.SetAddresses, so it is the one in place afterwards.
            // Unlike the CT2 list, it includes the clock name and curve number and leaves out the
            // separate-sexes flag.
            _subscriptionAddresses = new List<IDataElementAddress>
                                         {
                                           MaxNbrOfEventsAddress,
                                           NbrOfEventsDataElement.Address,
                                           ClockNameDataElementAddress,
                                           CurveActiveDataElement.Address,
                                           CurveNumberDataElement.Address,
                                           NbrOfThisClockAddress
                                         };
        }

        public override void SetWeek1()
        {
            // Do nothing.
        }

        public override void SetWeek2()
        {
            // Do nothing as all the events are in one week.
        }

        #region Callback

        protected override void Callback(IDataElement dataElement, 
                                          bool first, 
                                          bool last)
        {
            // Null or empty values and elements failing CheckHouseAddressing are dropped with no
            // further handling.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && 
                                                    CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address,
                                                            NbrOfThisClockAddress))
                {
                    // BitConverter.ToUInt32 needs at least four bytes and throws ArgumentException
                    // on fewer. Only a count of 0 raises the change; other counts are dropped and
                    // are not passed to the base.
                    uint nbrOfThisClock = BitConverter.ToUInt32(dataElement.Value, 0);

                    if (nbrOfThisClock == 0)
                    {
                        ClockDataHasChanged();
                        return;
                    }
                }
                else
                {
                    // Every other address, including the event time ranges and the clock-level
                    // values, goes to base.Callback.
                    base.Callback(dataElement, first, last);
                }
            }
        }

        #endregion
        #endregion
    }
}
