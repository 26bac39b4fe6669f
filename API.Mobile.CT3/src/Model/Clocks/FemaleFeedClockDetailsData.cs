/*
 * Holds the detail view of one female feed clock: the clock-wide values it listens to, its two
 * weekly day masks, and rows of per-bendpoint event times. FemaleFeedClockDetailsData builds its
 * addresses in the constructor and lists what to subscribe to in SetAddresses. Its Callback
 * filters incoming elements before passing the rest to the base class. Rows are made through
 * CreateDataItem. FemaleFeedClockDetailsCT2DataItem is a row variant on CT2 addresses that also
 * decodes an event start time. SetWeek1 and SetWeek2 turn the day masks of the shared
 * App.FemaleFeedClockDetailsData instance into per-day marks.
 */
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Collections.Generic;
using System.Linq;
using LanriLin.Communication.Facp;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    using ClockAddresses = global::Valroza.CT3.UI.Application.Model.Addresses.House.FemaleFeedClock;
    public class FemaleFeedClockDetailsCT2DataItem : ClockDetailsDataItemBase
    {
        /// <summary>
        /// The 4 passed to the base is the same count TryUpdate uses when it compares an incoming
        /// address against BaseAddress.
        /// </summary>
        public FemaleFeedClockDetailsCT2DataItem(IDataElementAddress baseAddress)
            : base(baseAddress, 4)
        {
        }

        /// <summary>
        /// Each element starts from its CT2 template address and then takes the start-to-end index
        /// and the bendpoint index from baseAddress. This way all four elements address the same
        /// clock range entry and bendpoint as the row itself.
        /// </summary>
        protected override void InitializeDataElements(IDataElementAddress baseAddress)
        {
            // Both index copies are needed for every element; without them an element keeps the
            // template's indices instead of this row's.
            TimeStartDataElement = new DataElement(CT2House.FemaleFeedClock.Bendpoint.Event.TimeStart);
            TimeStartDataElement.Address[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeStartDataElement.Address[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index;

            TimeRunForDataElement = new DataElement(CT2House.FemaleFeedClock.Bendpoint.Event.TimeRunFor);
            TimeRunForDataElement.Address[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeRunForDataElement.Address[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index;

            TimeOnAtDataElement = new DataElement(CT2House.FemaleFeedClock.Bendpoint.Event.TimeOnAt);
            TimeOnAtDataElement.Address[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeOnAtDataElement.Address[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index;

            TimeOffAtDataElement = new DataElement(CT2House.FemaleFeedClock.Bendpoint.Event.TimeOffAt);
            TimeOffAtDataElement.Address[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.StartToEndRangeIndex].Index;
            TimeOffAtDataElement.Address[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index =
                baseAddress[CT2House.FemaleFeedClock.Bendpoint.RangeIndex].Index;
        }

        /// <summary>
        /// Records the CT2 flag, then routes the update. Elements outside this row's base address
        /// are ignored, the start time is decoded here, and every other matching element goes to
        /// the base handler.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last, bool isCT2)
        {
            _isCT2 = isCT2;

            IDataElementAddress dataElementAddress = dataElement.Address;

            // Compares the incoming address with BaseAddress from level 0 with a count of 4; a
            // mismatch is dropped with no effect.
            if (DataElementAddress.AreEqual(dataElementAddress, BaseAddress, 
                0, 4, false))
            {
                // Compares one level starting at _baseAddressLength, the part past the shared
                // base, to pick out the start-time element.
                if (DataElementAddress.AreEqual(dataElementAddress, TimeStartDataElement.Address,
                    _baseAddressLength, 1, false))
                {
                    // The first four bytes are read as an unsigned value and multiplied by 60
                    // before storing. A raw 90 becomes 5400, and the formatter receives that
                    // scaled value.
                    uint timeStart = BitConverter.ToUInt32(dataElement.Value, 0);
                    timeStart *= 60;

                    _timeStart.SetValue(timeStart);

                    // The 12-hour format is chosen only for ClockType.Hour12; any other clock type
                    // gets the 24-hour format.
                    if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock12);
                    }
                    else
                    {
                        TimeStartText = UnitConverter.ConvertTimeToUIString(_timeStart.GetValue(), UnitConverter.TimeFormat.Clock24);
                    }
                }
                else
                {
                    base.TryUpdate(dataElement, first, last, isCT2);
                }
            } 
        }
    }
    public class FemaleFeedClockDetailsData : ClockDetailsDataBase
    {
       private DataElementAddress _maxNbrOfEventsAddress;
       /// <summary>
       /// Its level 1 index is set once in the constructor from ClockIndex. Callback uses this
       /// address to drop updates for the current bendpoint number.
       /// </summary>
       private readonly DataElementAddress _currentBendpointAddress;
       private DataElementAddress _timeOnAtDataElement;
       private IDataElementAddress _timeOnAtEndAddress;
       private DataElementAddress _timeOffAtDataElement;
       private IDataElementAddress _timeOffAtEndAddress;
       private DataElementAddress _timeRunForDataElement;
       private IDataElementAddress _timeRunForEndAddress;
       private readonly  IDataElementAddress  _clockDaysDataElement;
       private readonly  IDataElementAddress  _clockDaysEndAddress;

       /// <summary>
       /// Builds every address once. The base gets the clock root and the event root. Start and end
       /// pairs are then formed for the three event times and the clock days, and those four pairs
       /// become _ranges.
       /// </summary>
       public FemaleFeedClockDetailsData()
           : base(House.FemaleFeedClock.Root, House.FemaleFeedClock.Bendpoint.Event.Root)
       {
           NbrOfThisClockAddress = new DataElementAddress(House.FactoryFemaleFeedClock.NumberOf);

           MaxNbrOfEventsAddress = new DataElementAddress(House.FemaleFeedClock.Bendpoint.MaxNumberOfEvents);

           _currentBendpointAddress = new DataElementAddress(House.FemaleFeedClock.CurveNumber);
           // Level 1 carries the clock index, so the address names this clock's curve number
           // rather than another clock's.
           _currentBendpointAddress[1].Index = ClockIndex;

           _timeOnAtDataElement = new DataElementAddress(House.FemaleFeedClock.Bendpoint.Event.TimeOnAt);
           // The end address is derived with 3, and the same 3 is used for all four ranges built
           // here.
           _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement,
               3);

           _timeOffAtDataElement = new DataElementAddress(House.FemaleFeedClock.Bendpoint.Event.TimeOffAt);
           _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement,
               3);

           _timeRunForDataElement = new DataElementAddress(House.FemaleFeedClock.Bendpoint.Event.TimeRunFor);
           _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement,
               3);

           _clockDaysDataElement = new DataElementAddress(House.FemaleFeedClock.ClockWeek.ClockDays);
           // Level 1 is set to 0 before the end address is derived, so the range starts at the
           // first entry on that level.
           _clockDaysDataElement[1].Index = 0;
           _clockDaysEndAddress = DataElementAddress.CreateRangeEndAddress(_clockDaysDataElement, 3);

            ClockWeek1DataElementAddress = new DataElementAddress(House.FemaleFeedClock.ClockWeek.ClockDays);
            // Week 1 and week 2 share one template address and differ only in the WeekNumber
            // index, 0 or 1.
            ClockWeek1DataElementAddress[ClockAddresses.ClockWeekRangeIndex.WeekNumber].Index = 0;

            ClockWeek2DataElementAddress = new DataElementAddress(House.FemaleFeedClock.ClockWeek.ClockDays);
            ClockWeek2DataElementAddress[ClockAddresses.ClockWeekRangeIndex.WeekNumber].Index = 1;

            // Both week values start at 0 and are unitless, so no day bit is set until data
            // arrives.
            _clockWeek1 = new DataUInt(0, ClockWeek1DataElementAddress, UnitType.Unitless);
            _clockWeek2 = new DataUInt(0, ClockWeek2DataElementAddress, UnitType.Unitless);
            

            _ranges = new List<IDataElementRange>()
           {
               new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
               new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
               new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),
               new DataElementRange(_clockDaysDataElement, _clockDaysEndAddress)
           };
                
           
       }

       protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
       {
           return new FemaleFeedClockDetailsDataItem(dataItemBaseAddress);
       }

       /// <summary>
       /// The base call runs first, and then this list of eight addresses is assigned to
       /// _subscriptionAddresses. It covers the event counts, the clock name, the curve state and
       /// number, both weeks, and the factory clock count.
       /// </summary>
       public override void SetAddresses()
       {
           base.SetAddresses();

           _subscriptionAddresses = new List<IDataElementAddress>()
           {
               MaxNbrOfEventsAddress,
               NbrOfEventsDataElement.Address,
               ClockNameDataElementAddress,
               CurveActiveDataElement.Address,
               CurveNumberDataElement.Address,
               ClockWeek1DataElementAddress,
               ClockWeek2DataElementAddress,
               NbrOfThisClockAddress,
           };
       }
        /// <summary>
        /// Reads the mask from the shared App.FemaleFeedClockDetailsData instance, not from this
        /// object, with bit 0 as Sunday through bit 6 as Saturday. A mask of 33 (bits 0 and 5)
        /// marks Sunday and Friday with "X" and leaves the other days as a space. After setting the
        /// days, it raises the schedule-changed event.
        /// </summary>
        public override void SetWeek1()
        {
            Sunday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 0) ? "X" : " ";
            Monday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 1) ? "X" : " ";
            Tuesday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 2) ? "X" : " ";
            Wednesday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 3) ? "X" : " ";
            Thursday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 4) ? "X" : " ";
            Friday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 5) ? "X" : " ";
            Saturday1 = IsBitSet(App.FemaleFeedClockDetailsData.Week1Days, 6) ? "X" : " ";

            OnScheduleChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Uses the same bit-to-day mapping for the week 2 mask, but this method raises no
        /// schedule-changed event.
        /// </summary>
        public override void SetWeek2()
        {
            Sunday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 0) ? "X" : " ";
            Monday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 1) ? "X" : " ";
            Tuesday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 2) ? "X" : " ";
            Wednesday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 3) ? "X" : " ";
            Thursday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 4) ? "X" : " ";
            Friday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 5) ? "X" : " ";
            Saturday2 = IsBitSet(App.FemaleFeedClockDetailsData.Week2Days, 6) ? "X" : " ";
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
           // Null or empty values and anything CheckHouseAddressing rejects are ignored.
           if ((dataElement.Value != null) && (dataElement.Value.Length > 0) && CheckHouseAddressing(dataElement))
            {
               // A factory clock count of 0 triggers ClockDataHasChanged and stops. A non-zero
               // count is consumed here and goes no further.
               if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress, false))
               {
                   if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                   {
                       ClockDataHasChanged();
                       return;
                   } 
               }
               else if (!DataElementAddress.AreEqual(dataElement.Address, _currentBendpointAddress,
                    BaseAddress.Count, 1, false))
                    {
                        // Reached only when the address is neither the clock count nor the current
                        // bendpoint number, compared one level past BaseAddress.Count. Updates to
                        // that number never reach the base handler.
                        base.Callback(dataElement, first, last);
                }
            }
        }
    }
}
