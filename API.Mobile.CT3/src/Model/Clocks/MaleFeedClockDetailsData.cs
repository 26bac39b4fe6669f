/*
 * Holds the data behind the male feed clock details screen. The constructor builds addresses for
 * the clock count, the maximum event count and the curve number. It also builds start/end ranges
 * for event on, off and run times and for clock days, plus two week-day bitmask values.
 * SetAddresses then fixes the list of single addresses to subscribe to, and CreateDataItem
 * supplies one row object per event. Callback filters incoming elements before handing them to the
 * base class. SetWeek1 and SetWeek2 turn the stored week bitmasks into one "X" or blank per
 * weekday.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class MaleFeedClockDetailsData : ClockDetailsDataBase
    {
        #region + Constructors +
        public MaleFeedClockDetailsData()
            : base(House.MaleFeedClock.Root, House.MaleFeedClock.Bendpoint.Event.Root)
        {
            NbrOfThisClockAddress = new DataElementAddress(House.FactoryMaleFeedClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(House.MaleFeedClock.Bendpoint.MaxNumberOfEvents);
            // This address is built from the male feed clock's curve number. Only level 1 is set
            // to this clock's index.
            _currentBendpointAddress = new DataElementAddress(House.MaleFeedClock.CurveNumber);
            // ClockIndex is read here, during construction, so the address keeps whatever value it
            // has at that moment.
            _currentBendpointAddress[1].Index = ClockIndex;

            _timeOnAtDataElement = new DataElementAddress(House.MaleFeedClock.Bendpoint.Event.TimeOnAt);
            // Each start address is paired with an end address built from { 3 } and stored in
            // _ranges, so one range entry stands for a span of event elements rather than one
            // address per event.
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, new ushort[] { 3 });
            _timeOffAtDataElement = new DataElementAddress(House.MaleFeedClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, new ushort[] { 3 });
            _timeRunForDataElement = new DataElementAddress(House.MaleFeedClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, new ushort[] { 3 });
            _clockDaysDataElement = new DataElementAddress(House.MaleFeedClock.ClockWeek.ClockDays);
            // Clock days are fixed to index 0 at level 1, unlike _currentBendpointAddress, which
            // uses ClockIndex.
            _clockDaysDataElement[1].Index = 0;
            _clockDaysEndAddress = DataElementAddress.CreateRangeEndAddress(_clockDaysDataElement, new ushort[] { 3 });

            // The two week addresses differ only at level 2, 0 for week 1 and 1 for week 2. Both
            // DataUInt values start at 0 until data arrives.
            ClockWeek1DataElementAddress = new DataElementAddress(House.MaleFeedClock.ClockWeek.ClockDays);
            ClockWeek1DataElementAddress[2].Index = 0;
            ClockWeek2DataElementAddress = new DataElementAddress(House.MaleFeedClock.ClockWeek.ClockDays);
            ClockWeek2DataElementAddress[2].Index = 1;
            _clockWeek1 = new DataUInt(0, ClockWeek1DataElementAddress, UnitType.Unitless);
            _clockWeek2 = new DataUInt(0, ClockWeek2DataElementAddress, UnitType.Unitless);

            // Four ranges in total: on-at, off-at and run-for times, then clock days.
            _ranges = new List<IDataElementRange>
                            {
                                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),
                                new DataElementRange(_clockDaysDataElement, _clockDaysEndAddress)
                            };
        }
        #endregion

        #region - Fields -
        /// <summary>
        /// Used only in Callback, where elements matching it at the level after the base address
        /// are discarded.
        /// </summary>
        private readonly DataElementAddress _currentBendpointAddress;
        private DataElementAddress _timeOnAtDataElement;
        private IDataElementAddress _timeOnAtEndAddress;
        private DataElementAddress _timeOffAtDataElement;
        private IDataElementAddress _timeOffAtEndAddress;
        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;
        private readonly IDataElementAddress _clockDaysDataElement;
        private readonly IDataElementAddress _clockDaysEndAddress;
        #endregion

        #region - Methods -
        /// <summary>
        /// Factory hook that gives each event row the non-CT2 item type.
        /// </summary>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new MaleFeedClockDetailsDataItem(dataItemBaseAddress);
        }

        /// <summary>
        /// The base call runs first, and the list is then replaced, not appended to, with these
        /// eight addresses. So NbrOfEventsDataElement, CurveActiveDataElement and
        /// CurveNumberDataElement must already exist when this runs.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();
            _subscriptionAddresses = new List<IDataElementAddress>
                                            {
                                                MaxNbrOfEventsAddress,
                                                NbrOfEventsDataElement.Address,
                                                ClockNameDataElementAddress,
                                                CurveActiveDataElement.Address,
                                                CurveNumberDataElement.Address,
                                                ClockWeek1DataElementAddress,
                                                ClockWeek2DataElementAddress,
                                                NbrOfThisClockAddress
                                            };
        }

        /// <summary>
        /// Bit 0 is Sunday through bit 6 Saturday, and the bitmask is read from
        /// App.MaleFeedClockDetailsData rather than from this instance. For example, Week1Days = 5
        /// (binary 101) marks Sunday1 and Tuesday1 with "X" and the rest with a blank.
        /// OnScheduleChanged fires once after all seven are set.
        /// </summary>
        public override void SetWeek1()
        {
            Sunday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 0)
                          ? @"X"
                          : @" ";
            Monday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 1)
                          ? @"X"
                          : @" ";
            Tuesday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 2)
                           ? @"X"
                           : @" ";
            Wednesday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 3)
                             ? @"X"
                             : @" ";
            Thursday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 4)
                            ? @"X"
                            : @" ";
            Friday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 5)
                          ? @"X"
                          : @" ";
            Saturday1 = IsBitSet(App.MaleFeedClockDetailsData.Week1Days, 6)
                            ? @"X"
                            : @" ";
            OnScheduleChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Same bit-to-day mapping as SetWeek1 for the second week, but no OnScheduleChanged is
        /// raised here.
        /// </summary>
        public override void SetWeek2()
        {
            Sunday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 0)
                            ? @"X"
                            : @" ";
            Monday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 1)
                          ? @"X"
                          : @" ";
            Tuesday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 2)
                           ? @"X"
                           : @" ";
            Wednesday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 3)
                             ? @"X"
                             : @" ";
            Thursday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 4)
                            ? @"X"
                            : @" ";
            Friday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 5)
                          ? @"X"
                          : @" ";
            Saturday2 = IsBitSet(App.MaleFeedClockDetailsData.Week2Days, 6)
                            ? @"X"
                            : @" ";
        }

        /// <summary>
        /// Null or empty values and elements failing CheckHouseAddressing are ignored before
        /// anything is logged.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                Logging.LogMsg("{0}:{1}", GetType(), dataElement.Address);
                
                // The single level right after the base address is compared against the
                // curve-number address, and matches are dropped here.
                if (!DataElementAddress.AreEqual(dataElement.Address, _currentBendpointAddress, BaseAddress.Count, 1))
                {
                    // The clock-count element never reaches the base class. A count of zero calls
                    // ClockDataHasChanged, and any other count is ignored. ToUInt32 needs at least
                    // four bytes.
                    if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress, false))
                    {
                        if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                        {
                            ClockDataHasChanged();
                            return;
                        }
                    }
                    else
                    {
                        base.Callback(dataElement, first, last);
                    }
                }

            }
        }
        #endregion
    }
}
