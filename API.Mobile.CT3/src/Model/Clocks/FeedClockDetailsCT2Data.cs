/*
 * Models the details of one feed clock on a CT2 house controller: it subscribes to controller data
 * elements, keeps a local two-week feed schedule, and writes schedule edits back through
 * App.CommunicationManager. Subscribe clears the ordering and editability flags, runs the base
 * subscription, subscribes the fourteen schedule-day addresses and pads EventsDataItems up to
 * MaxNbrOfEvents. Callback routes each incoming element by address to the clock count, separate
 * sexes, runtime mode, day ordering or schedule handling. The last element of a batch refreshes
 * item visibility and, for breeder programs, unlocks editing and redraws the week strings.
 * Unsubscribe releases the time ranges, then the base and schedule subscriptions, then empties
 * items and schedule.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// State persists across a subscribe/unsubscribe cycle: _dayOrdering is written only by
    /// Callback and is not cleared by Unsubscribe, while _feedSchedule is zeroed there.
    /// </summary>
    public class FeedClockDetailsCT2Data : ClockDetailsDataBase
    {
        /// <summary>
        /// On-at times for this clock's events; SubscribeRanges writes ClockIndex into position 1
        /// of its start and end addresses, so the range only targets this clock after that call.
        /// </summary>
        private IDataElementRange _timeOnAtDataElementRange;
        /// <summary>
        /// Off-at times; subscribed together with the on-at range only when runtime mode is off.
        /// </summary>
        private IDataElementRange _timeOffAtDataElementRange;
        /// <summary>
        /// Start times; subscribed together with the run-for range only in runtime mode.
        /// </summary>
        private IDataElementRange _timeStartDataElementRange;
        /// <summary>
        /// Run-for times; paired with the start range in runtime mode.
        /// </summary>
        private IDataElementRange _timeRunForDataElementRange;
        /// <summary>
        /// The runtime-mode flag; its callback swaps which pair of time ranges is subscribed.
        /// </summary>
        private IDataElementAddress _useRuntimeDataElementAddress;
        /// <summary>
        /// Unlike the four time ranges, this range is never re-indexed with ClockIndex; its
        /// elements fill _dayOrdering in Callback.
        /// </summary>
        private readonly IDataElementRange _clockDaysDataElementRange;
        /// <summary>
        /// Fourteen schedule-day addresses whose position-3 index equals their list index, so a
        /// _feedSchedule slot number selects its address directly.
        /// </summary>
        private readonly List<IDataElementAddress> _listBreederDataElementAddresses;
        /// <summary>
        /// Callback uses each ClockDays element's value as the array index and stores that
        /// element's position-2 address index; FeedScheduleIndex reads it with Monday as slot 0 and
        /// Sunday as slot 6. Starts all zero.
        /// </summary>
        private int[] _dayOrdering; // day of week index / feed day index pairs
        private bool[] _feedSchedule; // feed days indexed by feed day index
        /// <summary>
        /// Becomes true when the element at address index 0 arrives; the other six entries are not
        /// awaited.
        /// </summary>
        private bool _dayOrderingReceived; // indicates the day ordering has been received
        /// <summary>
        /// While false, every Week setter returns without writing to the controller or raising
        /// PropertyChanged.
        /// </summary>
        private bool _feedScheduleEditable; // indicates it is safe to update the feed schedule

        /// <summary>
        /// SetAddresses runs last because its list reads NbrOfThisClockAddress and
        /// _useRuntimeDataElementAddress, which are assigned above.
        /// </summary>
        public FeedClockDetailsCT2Data()
            : base(Addresses.CT2House.FeedClock.Root, Addresses.CT2House.FeedClock.Bendpoint.Event.Root)
        {
            // Subscribe creates one event item for each index from the current item count up to
            // this bound.
            MaxNbrOfEvents = 24;

            // The clock count address comes from the House root rather than CT2House, unlike every
            // other address built here; Callback compares incoming elements against it.
            NbrOfThisClockAddress = new DataElementAddress(Addresses.House.FactoryFeedClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(Addresses.CT2House.FeedClock.Bendpoint.MaxNumberOfEvents);

            var timeOnAtDataElementAddress = new DataElementAddress(Addresses.CT2House.FeedClock.Bendpoint.Event.TimeOnAt);
            // Each time range runs from the event-field address to an end address built by
            // CreateRangeEndAddress with the argument { 3 }; position 1 is filled with ClockIndex
            // later.
            _timeOnAtDataElementRange = new DataElementRange(timeOnAtDataElementAddress, DataElementAddress.CreateRangeEndAddress(timeOnAtDataElementAddress, new ushort[] { 3 }));

            var timeStartDataElementAddress = new DataElementAddress(Addresses.CT2House.FeedClock.Bendpoint.Event.TimeStart);
            _timeStartDataElementRange = new DataElementRange(timeStartDataElementAddress, DataElementAddress.CreateRangeEndAddress(timeStartDataElementAddress, new ushort[] { 3 }));

            var timeOffAtDataElementAddress = new DataElementAddress(Addresses.CT2House.FeedClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtDataElementRange = new DataElementRange(timeOffAtDataElementAddress, DataElementAddress.CreateRangeEndAddress(timeOffAtDataElementAddress, new ushort[] { 3 }));

            var timeRunForDataElementAddress = new DataElementAddress(Addresses.CT2House.FeedClock.Bendpoint.Event.TimeRunFor);
            _timeRunForDataElementRange = new DataElementRange(timeRunForDataElementAddress, DataElementAddress.CreateRangeEndAddress(timeRunForDataElementAddress, new ushort[] { 3 }));

            _useRuntimeDataElementAddress = new DataElementAddress(Addresses.CT2House.FeedClock.UseRuntime);

            var clockDaysDataElementAddress = new DataElementAddress(Addresses.CT2House.FeedManagement.ClockDays);
            _clockDaysDataElementRange = new DataElementRange(clockDaysDataElementAddress, DataElementAddress.CreateRangeEndAddress(clockDaysDataElementAddress, new ushort[] { 2 }));

            _listBreederDataElementAddresses = new List<IDataElementAddress>();
            for (ushort i = 0; i < 14; ++i)
            {
                IDataElementAddress dataElementAddress = new DataElementAddress(Addresses.CT2House.FeedClock.ClockWeek.ClockDays);
                // Position 3 carries the schedule slot 0 to 13; Callback reads the same position
                // to decide which _feedSchedule slot an incoming element updates.
                dataElementAddress[3].Index = i;
                _listBreederDataElementAddresses.Add(dataElementAddress);
            }

            // Seven ordering entries and fourteen feed days, all starting at zero or false.
            _dayOrdering = new int[7];
            _feedSchedule = new bool[14];

            SetAddresses();
        }

        /// <summary>
        /// Sunday of week 1. Getter and setter both map the day through FeedScheduleIndex, so which
        /// of the fourteen slots is read or written depends on _dayOrdering. Every other Week
        /// property repeats this pattern with its own day number and week flag.
        /// </summary>
        public bool Week1Sunday
        {
            get { return IsFeedDay(0, true); }
            set
            {
                // Edits made before the first completed batch of a breeder program are dropped
                // here without any notification.
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(0, true);
                // Only a real change is sent to the controller; PropertyChanged below fires either
                // way.
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    // BitConverter.GetBytes(bool) yields a single byte, 1 for true and 0 for
                    // false.
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    // The local slot is updated before the write, so IsFeedDay reflects the edit
                    // before any callback for that address arrives.
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Sunday");
            }
        }
        public bool Week1Monday
        {
            get { return IsFeedDay(1, true); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(1, true);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Monday");
            }
        }
        public bool Week1Tuesday
        {
            get { return IsFeedDay(2, true); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(2, true);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Tuesday");
            }
        }
        public bool Week1Wednesday
        {
            get { return IsFeedDay(3, true); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(3, true);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Wednesday");
            }
        }
        public bool Week1Thursday
        {
            get { return IsFeedDay(4, true); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(4, true);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Thursday");
            }
        }
        public bool Week1Friday
        {
            get { return IsFeedDay(5, true); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(5, true);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Friday");
            }
        }
        public bool Week1Saturday
        {
            get { return IsFeedDay(6, true); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(6, true);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week1Saturday");
            }
        }
        /// <summary>
        /// Week 2 differs from week 1 only in the week flag, which in FeedScheduleIndex selects the
        /// other half of the schedule array.
        /// </summary>
        public bool Week2Sunday
        {
            get { return IsFeedDay(0, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(0, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Sunday");
            }
        }
        public bool Week2Monday
        {
            get { return IsFeedDay(1, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(1, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Monday");
            }
        }
        public bool Week2Tuesday
        {
            get { return IsFeedDay(2, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(2, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Tuesday");
            }
        }
        public bool Week2Wednesday
        {
            get { return IsFeedDay(3, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(3, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Wednesday");
            }
        }
        public bool Week2Thursday
        {
            get { return IsFeedDay(4, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(4, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Thursday");
            }
        }
        public bool Week2Friday
        {
            get { return IsFeedDay(5, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(5, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Friday");
            }
        }
        public bool Week2Saturday
        {
            get { return IsFeedDay(6, false); }
            set
            {
                if (!_feedScheduleEditable) return;

                var feedScheduleIndex = FeedScheduleIndex(6, false);
                if (value != _feedSchedule[feedScheduleIndex])
                {
                    _feedSchedule[feedScheduleIndex] = value;
                    var breederDataElementAddress = _listBreederDataElementAddresses[feedScheduleIndex];
                    var setValue = BitConverter.GetBytes(_feedSchedule[feedScheduleIndex]);
                    App.CommunicationManager.SetDataElement(new DataElement(breederDataElementAddress, setValue));
                }
                OnPropertyChanged("Week2Saturday");
            }
        }

        /// <summary>
        /// Set in Callback from the ClockDays element at address index 0: a value v gives (v + 1) %
        /// 7, so 6 maps to Sunday and 0 to Monday.
        /// </summary>
        public DayOfWeek CurrentDayOfWeek { get; private set; }

        /// <summary>
        /// Redraws the week-1 strings, X for a feed day and a blank otherwise; the schedule-changed
        /// event fires only once the day ordering has arrived, so the all-zero starting ordering
        /// never raises it.
        /// </summary>
        public override void SetWeek1()
        {
            Sunday1 = IsFeedDay(0, true) ? "X" : " ";
            Monday1 = IsFeedDay(1, true) ? "X" : " ";
            Tuesday1 = IsFeedDay(2, true) ? "X" : " ";
            Wednesday1 = IsFeedDay(3, true) ? "X" : " ";
            Thursday1 = IsFeedDay(4, true) ? "X" : " ";
            Friday1 = IsFeedDay(5, true) ? "X" : " ";
            Saturday1 = IsFeedDay(6, true) ? "X" : " ";
            if (_dayOrderingReceived) OnScheduleChanged(EventArgs.Empty);
        }
        /// <summary>
        /// Raises no event of its own; in this class it is always called after SetWeek1, which
        /// does.
        /// </summary>
        public override void SetWeek2()
        {
            Sunday2 = IsFeedDay(0, false) ? "X" : " ";
            Monday2 = IsFeedDay(1, false) ? "X" : " ";
            Tuesday2 = IsFeedDay(2, false) ? "X" : " ";
            Wednesday2 = IsFeedDay(3, false) ? "X" : " ";
            Thursday2 = IsFeedDay(4, false) ? "X" : " ";
            Friday2 = IsFeedDay(5, false) ? "X" : " ";
            Saturday2 = IsFeedDay(6, false) ? "X" : " ";
        }

        /// <summary>
        /// Reads one slot of the local schedule only; no controller access.
        /// </summary>
        private bool IsFeedDay(int daysAfterSunday, bool isWeek1)
        {
            var feedScheduleIndex = FeedScheduleIndex(daysAfterSunday, isWeek1);
            return _feedSchedule[feedScheduleIndex];
        }
        /// <summary>
        /// Maps a Sunday-based day 0 to 6 and a week flag to a schedule slot 0 to 13.
        /// </summary>
        private int FeedScheduleIndex(int daysAfterSunday, bool isWeek1)
        {
            // Shifts to a Monday-first index: Monday (1) becomes 0 and Sunday (0) becomes 6.
            var dayOrderingIndex = (daysAfterSunday + 6) % 7;
            var feedDayIndex = _dayOrdering[dayOrderingIndex];
            // Example: Sunday (0) reads slot 6; if it holds 3, then 3 > 0 makes isSameWeek true,
            // so week 1 gives 7 + 3 = 10 and week 2 gives 3. With the all-zero starting ordering
            // every week-1 day maps to slot 0 and every week-2 day to slot 7.
            var isSameWeek = feedDayIndex > daysAfterSunday;
            // The offset of 7 applies when the week flag agrees with isSameWeek; Callback stores
            // only values 0 to 6, so the result stays within 0 to 13.
            return ((isWeek1 && isSameWeek) || (!isWeek1 && !isSameWeek) ? 7 : 0) + feedDayIndex;
        }

        /// <summary>
        /// Factory used by Subscribe when padding EventsDataItems; each item gets its own event
        /// base address.
        /// </summary>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new FeedClockDetailsCT2DataItem(dataItemBaseAddress);
        }


        /// <summary>
        /// The base runs first, then _subscriptionAddresses is replaced by this six-entry list, so
        /// anything the base placed there is discarded.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();

            _subscriptionAddresses = new List<IDataElementAddress>()
            {
                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                NbrOfThisClockAddress,
                _useRuntimeDataElementAddress,
                Addresses.CT2House.FeedManagement.SeparateSexes
            };
        }

        public override async Task Subscribe()
        {
            // CT3 houses get no subscriptions here, only a clock-data-changed notification.
            if (IsCT3)
            {
                OnClockDataChanged(EventArgs.Empty);
            }
            else
            {
                try
                {
                    // Set before subscribing, so the ordering and editability wait for the next
                    // full batch of callbacks; a batch completing while a subscribe call is
                    // awaited keeps the flags it set.
                    _dayOrderingReceived = false;
                    _feedScheduleEditable = false;

                    // With ConfigureAwait(false) the remaining steps may continue off the UI
                    // thread.
                    await base.Subscribe().ConfigureAwait(false);
                    // The schedule-day addresses share Callback with every other subscription in
                    // this class.
                    await App.CommunicationManager.Subscribe(_listBreederDataElementAddresses, Callback);
                    // Read once so the loop bound stays fixed while items are added; if the item
                    // count already reaches it, nothing is added.
                    var newMaxNbrOfEvents = MaxNbrOfEvents;
                    for (var i = (uint)EventsDataItems.Count; i < newMaxNbrOfEvents; ++i)
                    {
                        var dataItemBaseAddress = new DataElementAddress(DataItemBaseAddress);
                        // The last address position carries the event index, so item i addresses
                        // event i.
                        dataItemBaseAddress[dataItemBaseAddress.Count - 1].Index = (ushort)i;
                        var newDataItem = CreateDataItem(dataItemBaseAddress);
                        EventsDataItems.Add(newDataItem);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Subscribes either the run-for/start pair or the on-at/off-at pair, plus the clock-days
        /// range. A second call while subscribed does nothing even if the mode differs, so a mode
        /// change must release first with UnsubscribeRanges, as Callback does.
        /// </summary>
        public async Task SubscribeRanges(bool useRuntimeSettings)
        {
            if (_rangesSubscribed) return;
            // Set before subscribing, so UnsubscribeRanges releases these ranges on a mode change
            // or when the page unsubscribes.
            _rangesSubscribed = true;

            // All four ranges get ClockIndex at position 1 of start and end, although only one
            // pair is subscribed, so either pair is ready for a later mode change.
            _timeOnAtDataElementRange.StartAddress[1].Index = ClockIndex;
            _timeOffAtDataElementRange.StartAddress[1].Index = ClockIndex;
            _timeRunForDataElementRange.StartAddress[1].Index = ClockIndex;
            _timeStartDataElementRange.StartAddress[1].Index = ClockIndex;

            _timeOnAtDataElementRange.EndAddress[1].Index = ClockIndex;
            _timeOffAtDataElementRange.EndAddress[1].Index = ClockIndex;
            _timeRunForDataElementRange.EndAddress[1].Index = ClockIndex;
            _timeStartDataElementRange.EndAddress[1].Index = ClockIndex;

            if (useRuntimeSettings)
            {
                await App.CommunicationManager.Subscribe(_timeRunForDataElementRange, Callback);
                await App.CommunicationManager.Subscribe(_timeStartDataElementRange, Callback);
            }
            else
            {
                await App.CommunicationManager.Subscribe(_timeOnAtDataElementRange, Callback);
                await App.CommunicationManager.Subscribe(_timeOffAtDataElementRange, Callback);
            }
            // Subscribed in both modes, so a mode change also releases and re-subscribes the day
            // ordering along with the time ranges.
            await App.CommunicationManager.Subscribe(_clockDaysDataElementRange, Callback);
        }

        /// <summary>
        /// Async void, so callers never observe its completion. Elements with a null or empty value
        /// or failing CheckHouseAddressing are skipped entirely, including the batch-end work and
        /// base.Callback. Any exception, such as a value too short for BitConverter, ends the call
        /// in the empty catch.
        /// </summary>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress, false))
                    {
                        // Needs four bytes; a shorter value throws and base.Callback is not
                        // reached for this element.
                        var nbrOfThisClockElement = BitConverter.ToUInt32(dataElement.Value, 0);
                        // Only a count of zero signals a change; non-zero counts are ignored.
                        if (nbrOfThisClockElement == 0)
                        {
                            ClockDataHasChanged();
                        }
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.CT2House.FeedManagement.SeparateSexes, false))
                    {
                        var separateSexesElement = BitConverter.ToBoolean(dataElement.Value, 0);
                        // Only true triggers a clock-data change; false is ignored.
                        if (separateSexesElement) ClockDataHasChanged();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _useRuntimeDataElementAddress, false))
                    {
                        // These run before _useRuntime is reassigned, so the ranges are released
                        // under the old mode.
                        UpdateDataItems();
                        await UnsubscribeRanges();

                        _useRuntime = BitConverter.ToBoolean(dataElement.Value, 0);
                        // Outside runtime mode the event count is forced to 8, so a clock showing
                        // 12 events drops to 8.
                        if (!_useRuntime) _nbrOfEvents.SetValue(8u);
                        OnAtLabelIsVisible      = !_useRuntime;
                        OffAtLabelIsVisible     = !_useRuntime;
                        RuntimeLabelIsVisible   = _useRuntime;
                        StartLabelIsVisible     = _useRuntime;

                        // Subscribes the pair for the new mode; this is not skipped because
                        // UnsubscribeRanges above left _rangesSubscribed false.
                        await SubscribeRanges(_useRuntime);

                        OnPropertyChanged("UseRuntime");
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, _clockDaysDataElementRange.StartAddress))
                    {
                        // Position 2 of the address is the ordering slot; slots outside 0 to 6 are
                        // ignored.
                        var dayOrdering = dataElement.Address[2].Index;
                        if (dayOrdering >= 0 && dayOrdering < 7)
                        {
                            // The value becomes the array index; a value outside 0 to 6 throws and
                            // is swallowed by the catch.
                            var feedDayIndex = BitConverter.ToInt32(dataElement.Value, 0);
                            _dayOrdering[feedDayIndex] = dayOrdering;
                            if (dayOrdering == 0)
                            {
                                this.CurrentDayOfWeek = (DayOfWeek)((feedDayIndex + 1) % 7);
                                _dayOrderingReceived = true;
                            }
                        }
                    }
                    else if (DataElementAddress.IsBaseEqual(dataElement.Address, Addresses.CT2House.FeedClock.ClockWeek.ClockDays))
                    {
                        var shouldFeed = BitConverter.ToBoolean(dataElement.Value, 0);
                        // Position 3 matches the index set in the constructor; slots outside 0 to
                        // 13 are dropped.
                        var scheduleIndex = dataElement.Address[3].Index;
                        if (scheduleIndex >= 0 && scheduleIndex < 14)
                        {
                            _feedSchedule[scheduleIndex] = shouldFeed;
                        }
                    }

                    // Batch-end work runs once per batch instead of once per element.
                    if (last)
                    {
                        foreach(var item in SortedEventsDataItems)
                        {
                            item.OnAtIsVisible = !_useRuntime;
                            item.OffAtIsVisible = !_useRuntime;
                            item.RuntimeIsVisible = _useRuntime;
                            item.StartIsVisible = _useRuntime;
                        }

                        // Editing is unlocked only for breeder programs; for others the Week
                        // setters keep returning early.
                        if (IsBreeder)
                        {
                            _feedScheduleEditable = true;
                            if (_dayOrderingReceived)
                            {
                                SetWeek1();
                                SetWeek2();
                            }
                        }
                    }
                    
                    // The base sees every element that passed the value and house checks, after
                    // the handling above.
                    base.Callback(dataElement, first, last);
                }
            }
            catch
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                // The ranges go first: base.Unsubscribe clears _rangesSubscribed, after which
                // UnsubscribeRanges would release nothing.
                await UnsubscribeRanges();
                await base.Unsubscribe().ConfigureAwait(false);
                await App.CommunicationManager.Unsubscribe(_listBreederDataElementAddresses, Callback);
            }
            catch
            {
            }
            finally
            {
                // The finally block runs even when an unsubscribe throws, so the items and
                // schedule are emptied and the week strings redrawn blank; _dayOrdering keeps its
                // last values.
                SortedEventsDataItems.Clear();
                EventsDataItems.Clear();
                Array.Clear(_feedSchedule, 0, 14);
                SetWeek1();
                SetWeek2();
            }
        }

        public async Task UnsubscribeRanges()
        {
            // Releases whichever time-range pair matches UseRuntime, plus the clock-days range.
            if (!_rangesSubscribed) return;
            // Cleared before the awaits, so a second call arriving meanwhile returns at once
            // instead of releasing twice.
            _rangesSubscribed = false;

            if (UseRuntime)
            {
                await App.CommunicationManager.Unsubscribe(_timeRunForDataElementRange, Callback);
                await App.CommunicationManager.Unsubscribe(_timeStartDataElementRange, Callback);
            }
            else
            {
                await App.CommunicationManager.Unsubscribe(_timeOnAtDataElementRange, Callback);
                await App.CommunicationManager.Unsubscribe(_timeOffAtDataElementRange, Callback);
            }
            await App.CommunicationManager.Unsubscribe(_clockDaysDataElementRange, Callback);
        }

        /// <summary>
        /// Builds the active event list from the first NbrOfEvents items in storage order,
        /// numbering them from 1; items are not reordered.
        /// </summary>
        public override void Sort()
        {
            ObservableCollection<ClockDetailsDataItemBase> validEvents = new ObservableCollection<ClockDetailsDataItemBase>();
            // For non-breeder programs outside runtime mode the count is forced to 8 before the
            // comparison below.
            if (!_useRuntime && !IsBreeder) NbrOfEvents.SetValue(8u);
            // Items are re-sorted only when at least as many items exist as the event count.
            // Otherwise SortedEventsDataItems keeps its previous contents.
            if (EventsDataItems.Count >= NbrOfEvents.GetValue())
            {
                for (int i = 0; i < NbrOfEvents.GetValue(); ++i)
                {
                    // Index is 1-based: item 0 gets Index 1.
                    EventsDataItems[i].Index = i + 1;
                    validEvents.Add(EventsDataItems[i]);
                }
                // The chart is updated on the main thread with its own list copy; if it has been
                // disposed by then, the update is skipped.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        _onOffChart.SetCT2OnOffData(new List<ClockDetailsDataItemBase>(validEvents), _useRuntime);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
                // Assigned at once, before the queued chart update runs.
                SortedEventsDataItems = validEvents;
            }
        }

        /// <summary>
        /// Raises the IsBreeder change only when the program type actually changed.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (programTypeChanged)
            {
                OnPropertyChanged("IsBreeder");
            }
        }
    }
}
