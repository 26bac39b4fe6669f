/*
 * Holds the detail view of the PDS flushing clock, which is always addressed as clock 0. The
 * constructor builds seven per-event start and end address ranges plus week-day and state values.
 * SetAddresses names the single-value addresses to subscribe to. Callback filters house-file
 * updates, handles pause time, the current bendpoint and the clock count itself, and passes
 * everything else to the base class, which builds one PDSFlushClockDetailsDataItem row per event
 * through CreateDataItem. SetWeek1 and SetWeek2 turn the two day bitmasks held by
 * App.PDSFlushClockDetailsData into "X" or blank strings.
 */
using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;

using System.Collections.Generic;


using System;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// PDS Flush clock details data.  
    /// </summary>
    public class PDSFlushClockDetailsData : ClockDetailsDataBase
    {
        /// <summary>
        /// These single-value addresses are listed for subscription in SetAddresses, or compared
        /// against incoming addresses in Callback.
        /// </summary>
        private readonly DataElementAddress _nbrOfOutputsAddress;
        private readonly DataElementAddress _pauseTimeAddress;
        private readonly DataElementAddress _currentBendpointAddress;
        /// <summary>
        /// ClockDetailEntries wraps this list in a new read-only view on every read, so callers
        /// cannot add or remove rows through it.
        /// </summary>
        private readonly List<PDSFlushClockDetailsDataItem> _entries = new List<PDSFlushClockDetailsDataItem>();
        /// <summary>
        /// Start addresses of the seven subscribed ranges. Each is paired with the end address of
        /// the same name below, and all are combined into _ranges at the end of the constructor.
        /// </summary>
        private readonly IDataElementAddress _timeOnAtDataElement;
        private readonly IDataElementAddress _timeOffAtDataElement;
        private readonly IDataElementAddress _timeRunForDataElement;
        private readonly IDataElementAddress _timeRunForTotalDataElement;
        private readonly IDataElementAddress _outputsEnabledLowDataElement;
        private readonly IDataElementAddress _outputsEnabledHighDataElement;
        private readonly IDataElementAddress _clockDaysDataElement;
        /// <summary>
        /// Each end address is derived from its start address by CreateRangeEndAddress with the
        /// level list {3}, the event level.
        /// </summary>
        private readonly IDataElementAddress _timeOnAtEndAddress;
        private readonly IDataElementAddress _timeOffAtEndAddress;
        private readonly IDataElementAddress _timeRunForEndAddress;
        private readonly IDataElementAddress _timeRunForTotalEndAddress;
        private readonly IDataElementAddress _outputsEnabledLowEndAddress;
        private readonly IDataElementAddress _outputsEnabledHighEndAddress;
        private readonly IDataElementAddress _clockDaysEndAddress;

        /// <summary>
        /// Default constructor
        /// </summary>
        public PDSFlushClockDetailsData() : base(Addresses.House.PDSFlushingClock.Root, Addresses.House.PDSFlushingClock.Bendpoint.Event.Root)
        {
            NbrOfThisClockAddress = new DataElementAddress(Addresses.House.FactoryPDSFlushingClock.NumberOf);
            // Must be set before the address lines below, which copy its value into level 1 of
            // each address. Assigning ClockIndex later does not change those addresses.
            ClockIndex = 0;
            MaxNbrOfEventsAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.MaxNumberOfEvents);
            _pauseTimeAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.PauseTime);
            _currentBendpointAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.CurveNumber);
            // Only level 1 is set here. Callback matches incoming addresses against this one and
            // then drops the update.
            _currentBendpointAddress[1].Index = ClockIndex;
            _nbrOfOutputsAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.NumberOfOutputs);
            _timeOnAtDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeOnAt);
            _timeOnAtDataElement[1].Index = ClockIndex;
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, new ushort[] { 3 });
            _timeOffAtDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtDataElement[1].Index = ClockIndex;
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, new ushort[] { 3 });
            _timeRunForDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeRunFor);
            _timeRunForDataElement[1].Index = ClockIndex;
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, new ushort[] { 3 });
            _timeRunForTotalDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Event.TimeRunForTotal);
            _timeRunForTotalDataElement[1].Index = ClockIndex;
            _timeRunForTotalEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForTotalDataElement, new ushort[] { 3 });
            _outputsEnabledLowDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Event.OutputsEnabled);
            _outputsEnabledLowDataElement[1].Index = ClockIndex;
            // The low and high outputs-enabled ranges share the same template address and differ
            // only at level 4, index 0 for low and 1 for high. This lets both halves be subscribed
            // as separate ranges.
            _outputsEnabledLowDataElement[4].Index = (ushort)0;
            _outputsEnabledLowEndAddress = DataElementAddress.CreateRangeEndAddress(_outputsEnabledLowDataElement, new ushort[] { 3 });
            _outputsEnabledHighDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.Bendpoint.Event.OutputsEnabled);
            _outputsEnabledHighDataElement[1].Index = ClockIndex;
            _outputsEnabledHighDataElement[4].Index = (ushort)1;
            _outputsEnabledHighEndAddress = DataElementAddress.CreateRangeEndAddress(_outputsEnabledHighDataElement, new ushort[] { 3 });
            _clockDaysDataElement = new DataElementAddress(Addresses.House.PDSFlushingClock.ClockWeek.ClockDays);
            // Unlike the event addresses, clock days set level 1 to a literal 0 rather than to
            // ClockIndex.
            _clockDaysDataElement[1].Index = (ushort)0;
            _clockDaysEndAddress = DataElementAddress.CreateRangeEndAddress(_clockDaysDataElement, new ushort[] { 3 });

            // Week 1 and week 2 use the same clock-days template and differ only at level 2, index
            // 0 or 1. Each is wrapped in a DataUInt that starts at 0.
            ClockWeek1DataElementAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.ClockWeek.ClockDays);
            ClockWeek1DataElementAddress[2].Index = (ushort)0;
            ClockWeek2DataElementAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.ClockWeek.ClockDays);
            ClockWeek2DataElementAddress[2].Index = (ushort)1;
            _clockWeek1 = new DataUInt(0, ClockWeek1DataElementAddress, UnitType.Unitless);
            _clockWeek2 = new DataUInt(0, ClockWeek2DataElementAddress, UnitType.Unitless);

            FlushingStateDataElementAddress = new DataElementAddress(Addresses.House.PDSFlushingClock.State);
            _flushingState = new DataUInt(0, FlushingStateDataElementAddress, UnitType.Unitless);

            // The order of this list is the order in which the ranges are handed to the
            // subscription.
            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),
                new DataElementRange(_timeRunForTotalDataElement, _timeRunForTotalEndAddress),
                new DataElementRange(_outputsEnabledLowDataElement, _outputsEnabledLowEndAddress),
                new DataElementRange(_outputsEnabledHighDataElement, _outputsEnabledHighEndAddress),
                new DataElementRange(_clockDaysDataElement, _clockDaysEndAddress)
            };
        }

        /// <summary>
        /// Clock detail entries.  These are PDS Flush-specific
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<PDSFlushClockDetailsDataItem> ClockDetailEntries { get { return new System.Collections.ObjectModel.ReadOnlyCollection<PDSFlushClockDetailsDataItem>(_entries); } }

        /// <summary>
        /// Creates Clock Chart Control
        /// </summary>
        private void CreateClockChartControl()
        {
            // Only the on/off series is shown. Zoom works horizontally and starts at 200 percent,
            // while panning is vertical only.
            this.OnOffChart = new ClockChart();
            this.OnOffChart.SplitViewSpacing = 10;
            this.OnOffChart.ViewSeries = ClockChart.SeriesView.onoffSeriesOnly;
            this.OnOffChart.Zoom.Direction = Steema.TeeChart.ZoomDirections.Horizontal;
            this.OnOffChart.Zoom.ZoomPercent(200.0);
            this.OnOffChart.Panning.Allow = Steema.TeeChart.ScrollModes.Vertical;
        }

        /// <summary>
        /// Set week 1 clock runs
        /// </summary>
        public override void SetWeek1()
        {
            // Bit 0 is Sunday through bit 6 is Saturday. For example, a mask of 65 (1 + 64) sets
            // bits 0 and 6, so only Sunday1 and Saturday1 get "X". Bits 7 and above are ignored.
            // The mask is read from App.PDSFlushClockDetailsData, not from this instance.
            Sunday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 0) ? "X" : " ";
            Monday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 1) ? "X" : " ";
            Tuesday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 2) ? "X" : " ";
            Wednesday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 3) ? "X" : " ";
            Thursday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 4) ? "X" : " ";
            Friday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 5) ? "X" : " ";
            Saturday1 = IsBitSet(App.PDSFlushClockDetailsData.Week1Days, 6) ? "X" : " ";
        }

        /// <summary>
        /// Set week 2 clock runs
        /// </summary>
        public override void SetWeek2()
        {
            // Uses the same bit-to-day mapping as SetWeek1, applied to Week2Days.
            Sunday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 0) ? "X" : " ";
            Monday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 1) ? "X" : " ";
            Tuesday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 2) ? "X" : " ";
            Wednesday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 3) ? "X" : " ";
            Thursday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 4) ? "X" : " ";
            Friday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 5) ? "X" : " ";
            Saturday2 = IsBitSet(App.PDSFlushClockDetailsData.Week2Days, 6) ? "X" : " ";
        }

        /// <summary>
        /// Sets addresses.  Extends base implementation and adds PDS-specific subscription addresses.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();
            // The list is replaced rather than extended, so after this call it holds exactly these
            // ten addresses. They include the pause time, both week-day addresses, the clock count
            // and the number of outputs.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address,
                _pauseTimeAddress,
                ClockWeek1DataElementAddress,
                ClockWeek2DataElementAddress,
                NbrOfThisClockAddress,
                _nbrOfOutputsAddress
            };
        }

        /// <summary>
        /// Callback that is executed when a change is detected in the house file and subscription is active.
        /// </summary>
        /// <param name="dataElement">IDataElement which represents what has been changed in house file.</param>
        /// <param name="first">Is first DataElement being sent.</param>
        /// <param name="last">Is last DataElement being sent.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Updates with a null or empty value, or that fail CheckHouseAddressing, are dropped
            // here, before logging and before the base class sees them.
            if ((dataElement.Value != null) && (dataElement.Value.Length != 0) && CheckHouseAddressing(dataElement))
            {
                Logging.LogMsg("{0}:{1}", GetType(), dataElement.Address);
                // Pause time and the current bendpoint are compared through the AreEqual overload
                // that takes BaseAddress.Count and 1. The clock count is compared through the
                // overload without them.
                if (DataElementAddress.AreEqual(dataElement.Address, _pauseTimeAddress, BaseAddress.Count, 1, false))
                {
                    // Reads the first four bytes. A value shorter than four bytes makes
                    // BitConverter throw ArgumentException.
                    PauseTime = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _currentBendpointAddress, BaseAddress.Count, 1, false))
                {
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress, false))
                {
                    // A clock count of 0 triggers ClockDataHasChanged. Any other count is consumed
                    // here and never reaches base.Callback.
                    if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else
                {
                    // Event ranges, week days, names and curve values all fall through to here.
                    base.Callback(dataElement, first, last);
                }
            }
        }

        /// <summary>
        /// Creates a PDS Flush clock details data item.
        /// </summary>
        /// <param name="dataItemBaseAddress">Base address of the item on the clock</param>
        /// <returns><see cref="PDSFlushClockDetailsDataItem"/></returns>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            // Called by the base class with each event row's base address.
            return new PDSFlushClockDetailsDataItem(dataItemBaseAddress);
        }
    }
}
