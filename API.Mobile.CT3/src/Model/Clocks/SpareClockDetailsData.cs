/*
 * Supplies the detail data for a spare clock. The constructor builds start and end addresses for
 * three per-event values (on time, off time and run time) and gathers them into _ranges.
 * SetAddresses then lists the single addresses to subscribe to. Subscribe skips CT2 panels and
 * only raises the change event; on other panels the base subscribes. Callback handles this clock
 * type's count itself and passes every other element to the base, which gets
 * SpareClockDetailsDataItem objects from CreateDataItem.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Timers;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Clocks
{
    public class SpareClockDetailsData : ClockDetailsDataBase
    {
        #region Fields

        private DataElementAddress _maxNbrOfEventsAddress;
        private DataElementAddress _timeOnAtDataElement;
        private IDataElementAddress _timeOnAtEndAddress;
        private DataElementAddress _timeOffAtDataElement;
        private IDataElementAddress _timeOffAtEndAddress;
        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;
        #endregion

        #region Constructors

        public SpareClockDetailsData()
            : base(FACP.House.SpareClock.Root, FACP.House.SpareClock.Bendpoint.Event.Root)
        {
            // The count of spare clocks is read from the factory branch, not from the SpareClock
            // branch, and Callback compares incoming addresses against it.
            NbrOfThisClockAddress = new DataElementAddress(FACP.House.FactorySpareClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(FACP.House.SpareClock.Bendpoint.MaxNumberOfEvents);

            _timeOnAtDataElement = new DataElementAddress(FACP.House.SpareClock.Bendpoint.Event.TimeOnAt);
            // All three end addresses are made the same way, with level 3 passed to
            // CreateRangeEndAddress, so the three ranges are built alike.
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, 3);

            _timeOffAtDataElement = new DataElementAddress(FACP.House.SpareClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(FACP.House.SpareClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
            };
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Both week setters are overridden to return at once, so calling them changes nothing for
        /// this clock.
        /// </summary>
        public override void SetWeek1()
        {
            return;
        }

        public override void SetWeek2()
        {
            return;
        }
        #endregion

        #region Private methods

        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new SpareClockDetailsDataItem(dataItemBaseAddress);
        }

        public override void SetAddresses()
        {
            // The base runs first. _subscriptionAddresses is then replaced outright, so any list
            // the base stored there is discarded in favour of these six addresses.
            base.SetAddresses();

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

        public override async Task Subscribe()
        {
            // On a CT2 panel base.Subscribe is never called. Listeners still get
            // OnClockDataChanged with empty args.
            if (IsCT2)
            {
                OnClockDataChanged(EventArgs.Empty);
                return;
            }

            await base.Subscribe().ConfigureAwait(false);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or zero-length values, and elements that fail CheckHouseAddressing, are dropped
            // before any parsing.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    // The count is read as an unsigned 32-bit value from the first four bytes. A
                    // zero count calls ClockDataHasChanged. A non-zero count is consumed here and
                    // never reaches the base callback.
                    var clocksCounter = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (clocksCounter == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else
                {
                    base.Callback(dataElement, first, last);
                }
            }
        }
        #endregion
    }
}
