using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;

using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// Male Water Clock Details Data.  
    /// </summary>
    public class MaleWaterClockDetailsData : ClockDetailsDataBase
    {
        /// <summary>
        /// These start and end pairs feed the ranges list built in the constructor.
        /// </summary>
        private readonly IDataElementAddress _baseAddressEntry;
        private DataElementAddress _timeOnAtDataElement;
        private IDataElementAddress _timeOnAtEndAddress;
        private DataElementAddress _timeOffAtDataElement;
        private IDataElementAddress _timeOffAtEndAddress;
        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;

        /// <summary>
        /// Male Water Clock Details Data
        /// </summary>
        public MaleWaterClockDetailsData() : base(Addresses.House.MaleWaterClock.Root, Addresses.House.MaleWaterClock.Bendpoint.Event.Root)
        {
            MaxNbrOfEventsAddress = new DataElementAddress(Addresses.House.MaleWaterClock.Bendpoint.MaxNumberOfEvents);
            _baseAddressEntry = new DataElementAddress(Addresses.House.MaleWaterClock.Bendpoint.Event.Root);
            _timeOnAtDataElement = new DataElementAddress(Addresses.House.MaleWaterClock.Bendpoint.Event.TimeOnAt);
            // Each end address is derived from its start address with index level 3, so each range
            // runs across the events of one clock and day.
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, new ushort[] { 3 });
            _timeOffAtDataElement = new DataElementAddress(Addresses.House.MaleWaterClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, new ushort[] { 3 });
            _timeRunForDataElement = new DataElementAddress(Addresses.House.MaleWaterClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, new ushort[] { 3 });

            // All three ranges share the clock and day indices set in SubscribeRanges, and they
            // are subscribed together in a single call.
            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
            };
        }

        /// <summary>
        /// Set week 1 clock runs
        /// </summary>
        public override void SetWeek1()
        {
        }

        /// <summary>
        /// Set week 2 clock runs
        /// </summary>
        public override void SetWeek2()
        {
        }

        /// <summary>
        /// Create clock details item.
        /// </summary>
        /// <param name="dataItemBaseAddress">Base Address that defines clock details off on screen.</param>
        /// <returns>New <see cref="MaleWaterClockDetailsDataItem"/></returns>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new MaleWaterClockDetailsDataItem(dataItemBaseAddress);
        }

        /// <summary>
        /// Sets addresses.  Extends base implementation and adds clock-specific subscription addresses.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();
            // This assignment replaces any list set by base.SetAddresses. These five addresses are
            // therefore the whole subscription set for this clock.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address
            };
        }

        /// <summary>
        /// Asynchronously subscribes to ranges that change often and otherwise wouldn't be notified.
        /// </summary>
        public override async Task SubscribeRanges()
        {
            // Once the ranges are marked as subscribed, no second subscription is made.
            if (!_rangesSubscribed)
            {
                foreach (var range in _ranges)
                {
                    // Level 1 is set to ClockIndex and level 2 to FeedDayIndex on both ends of
                    // every range, so each range stays within one clock and one day. This must
                    // happen before Subscribe, which receives the ranges with these indices.
                    range.StartAddress[1].Index = ClockIndex;
                    range.EndAddress[1].Index = ClockIndex;
                    range.StartAddress[2].Index = FeedDayIndex;
                    range.EndAddress[2].Index = FeedDayIndex;
                }
                await App.CommunicationManager.Subscribe(_ranges, Callback, null);
            }
        }

        /// <summary>
        /// Callback that is executed when a change is detected in the house file and subscription is active.
        /// </summary>
        /// <param name="dataElement">IDataElement which represents what has been changed in house file.</param>
        /// <param name="first">Is first DataElement being sent.</param>
        /// <param name="last">Is last DataElement being sent.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Same filter as the overview: a null or empty value, or another house's addressing,
            // is ignored.
            if ((dataElement.Value != null) && (dataElement.Value.Length != 0) && CheckHouseAddressing(dataElement))
            {
                base.Callback(dataElement, first, last);
            }
        }
    }
}
