/*
 * Mirrors a CT2 female feed clock's settings for the mobile UI: event timing ranges, a seven-day
 * ordering of clock days, and a fourteen-slot two-week feed schedule that is read from the device
 * and written back through App.CommunicationManager. SetAddresses builds the subscription and
 * schedule address lists, Subscribe registers Callback on them, and Callback fills _dayOrdering
 * and _feedSchedule as data elements arrive. When an element flagged last comes in, schedule
 * editing is enabled, the per-day display strings are refreshed once the day ordering is known,
 * and the event list is trimmed and passed to the on/off chart. The Week1/Week2 properties turn a
 * weekday into a schedule slot through FeedScheduleIndex and send changed values straight to the
 * device. Unsubscribe clears the schedule so that no day is shown as a feed day.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// The base class receives the clock root and event root addresses, and builds one event item
    /// per event address through CreateDataItem.
    /// </summary>
    public class FemaleFeedClockDetailsCT2Data : ClockDetailsDataBase
    {
        /// <summary>
        /// Start of the event start-time range; it is paired with _timeStartEndAddress in _ranges.
        /// </summary>
        private DataElementAddress _timeStartDataElement;
        private IDataElementAddress _timeStartEndAddress;
        /// <summary>
        /// Start of the event run-time range; it is paired with _timeRunForEndAddress in _ranges.
        /// </summary>
        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;
        /// <summary>
        /// Start of the clock-days range. In Callback, each element of this range gives a slot
        /// position and carries the weekday that occupies that slot.
        /// </summary>
        private readonly IDataElementAddress _clockDaysDataElement;
        private readonly IDataElementAddress _clockDaysEndAddress;
        /// <summary>
        /// Fourteen schedule addresses, one for each slot 0..13. SetAddresses builds them, and
        /// Callback rebuilds them when the separate-schedules flag changes. The Week setters index
        /// into this list with FeedScheduleIndex, so it must hold all fourteen entries before any
        /// edit.
        /// </summary>
        private List<IDataElementAddress> _feedScheduleDataElementAddresses;

        /// <summary>
        /// Selects the schedule address path: the female-clock path when true, the shared
        /// feed-clock path when false. Callback overwrites it from the device value and
        /// resubscribes.
        /// </summary>
        public bool SeparateFeedSchedules { get; set; }

        /// <summary>
        /// Maps a Monday-first weekday (0 = Monday through 6 = Sunday) to its slot position in the
        /// clock-days list, where slot 0 is the current day. Callback fills it; every entry is zero
        /// until then.
        /// </summary>
        private int[] _dayOrdering;
        /// <summary>
        /// Two blocks of seven feed flags, slots 0..6 and 7..13. FeedScheduleIndex returns the slot
        /// numbers used here, and so do the address indexes read in Callback.
        /// </summary>
        private bool[] _feedSchedule;

        /// <summary>
        /// Set when slot 0 of the day ordering arrives. It gates the display refresh at batch end
        /// and the ScheduleChanged event in SetWeek1.
        /// </summary>
        private bool _dayOrderingReceived;
        /// <summary>
        /// False from Subscribe until an element flagged last arrives. While it is false, the Week
        /// properties ignore writes and raise no change notification.
        /// </summary>
        private bool _feedScheduleEditable;


        /// <summary>
        /// Registers three address ranges (start time, run time, clock days) in _ranges. The
        /// schedule and subscription lists are built later in SetAddresses, not here.
        /// </summary>
        public FemaleFeedClockDetailsCT2Data()
            : base(CT2House.FemaleFeedClock.Root, CT2House.FemaleFeedClock.Bendpoint.Event.Root)
        {
            MaxNbrOfEvents = 24;

            // Callback treats a count of zero at this address as a reason to call
            // ClockDataHasChanged.
            NbrOfThisClockAddress = new DataElementAddress(House.FactoryFemaleFeedClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(CT2House.FemaleFeedClock.Bendpoint.MaxNumberOfEvents);
            _timeStartDataElement = new DataElementAddress(CT2House.FemaleFeedClock.Bendpoint.Event.TimeStart);
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 3);
            _timeRunForDataElement = new DataElementAddress(CT2House.FemaleFeedClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);
            _clockDaysDataElement = new DataElementAddress(CT2House.FeedManagement.ClockDays);
            _clockDaysEndAddress = DataElementAddress.CreateRangeEndAddress(_clockDaysDataElement, 2);
            _dayOrdering = new int[7];
            // One flag per weekday for each of the two weeks.
            _feedSchedule = new bool[7 * 2];

            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_timeStartDataElement, _timeStartEndAddress)
                ,new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
                ,new DataElementRange(_clockDaysDataElement, _clockDaysEndAddress)
            };

        }

        #region Feed Schedule

        /// <summary>
        /// Reads go through IsFeedDay, and writes go through the same slot mapping. With the
        /// all-zero initial ordering, every Week1 property maps to slot 0 and every Week2 property
        /// maps to slot 7.
        /// </summary>
        public bool Week1Sunday
        {
            get => IsFeedDay(0, true);
            set
            {
                // Writes are dropped without notification until the last element of a subscription
                // batch has arrived, so a binding cannot push a value before the device schedule
                // is loaded.
                if (!_feedScheduleEditable)
                {
                    return;
                }
                // The slot is computed on each write because a weekday's slot moves whenever
                // _dayOrdering changes.
                int index = FeedScheduleIndex(0, true);
                // Only a changed value is sent. The flag is encoded as the single byte that
                // BitConverter produces for a bool and is written to the schedule address of the
                // same slot.
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                // Raised whenever editing is allowed, even if the value was unchanged.
                OnPropertyChanged(nameof(Week1Sunday));
            }
        }

        public bool Week1Monday
        {
            get => IsFeedDay(1, true);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(1, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week1Monday));
            }
        }

        public bool Week1Tuesday
        {
            get => IsFeedDay(2, true);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(2, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week1Tuesday));
            }
        }

        public bool Week1Wednesday
        {
            get => IsFeedDay(3, true);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(3, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week1Wednesday));
            }
        }

        public bool Week1Thursday
        {
            get => IsFeedDay(4, true);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(4, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week1Thursday));
            }
        }

        public bool Week1Friday
        {
            get => IsFeedDay(5, true);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(5, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week1Friday));
            }
        }

        public bool Week1Saturday
        {
            get => IsFeedDay(6, true);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(6, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week1Saturday));
            }
        }

        /// <summary>
        /// Week 2 properties pass false, which picks the other seven-slot block than week 1 for the
        /// same weekday.
        /// </summary>
        public bool Week2Sunday
        {
            get => IsFeedDay(0, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(0, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Sunday));
            }
        }

        public bool Week2Monday
        {
            get => IsFeedDay(1, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(1, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Monday));
            }
        }

        public bool Week2Tuesday
        {
            get => IsFeedDay(2, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(2, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Tuesday));
            }
        }

        public bool Week2Wednesday
        {
            get => IsFeedDay(3, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(3, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Wednesday));
            }
        }

        public bool Week2Thursday
        {
            get => IsFeedDay(4, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(4, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Thursday));
            }
        }

        public bool Week2Friday
        {
            get => IsFeedDay(5, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(5, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Friday));
            }
        }

        public bool Week2Saturday
        {
            get => IsFeedDay(6, false);
            set
            {
                if (!_feedScheduleEditable)
                {
                    return;
                }
                int index = FeedScheduleIndex(6, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress feedScheduleElementAddress = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(feedScheduleElementAddress, BitConverter.GetBytes(_feedSchedule[index])));
                }
                OnPropertyChanged(nameof(Week2Saturday));
            }
        }

        /// <summary>
        /// Weekday of slot 0 in the day ordering. It stays Sunday until Callback receives that
        /// slot.
        /// </summary>
        public DayOfWeek CurrentDayOfWeek { get; private set; } = DayOfWeek.Sunday;

        #endregion

        /// <summary>
        /// Factory the base class uses to build one female-feed-clock event item for each event
        /// base address.
        /// </summary>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress) =>
            (ClockDetailsDataItemBase)new FemaleFeedClockDetailsCT2DataItem(dataItemBaseAddress);

        /// <summary>
        /// Subscribe and the Week setters rely on the lists built here: _subscriptionAddresses for
        /// the base subscription and the fourteen schedule addresses.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                CurveActiveDataElement.Address,
                NbrOfThisClockAddress,

                CT2House.FeedManagement.SeparateSexes,
                CT2House.FeedManagement.ClockWeek.SeparateSexes,
            };

            // The value of SeparateFeedSchedules at this moment picks the path. For example, when
            // it is true, slot 5 becomes the female clock-week clock-days address with index 5 at
            // address level 3.
            if (SeparateFeedSchedules)
            {
                _feedScheduleDataElementAddresses = new List<IDataElementAddress>();
                for (ushort i = 0; i < 14; i++)
                {
                    IDataElementAddress feedScheduleClockDays = new DataElementAddress(CT2House.FemaleFeedClock.ClockWeek.ClockDays);
                    // Level 3 of each new address carries the slot number 0..13, which matches the
                    // _feedSchedule index that Callback reads back.
                    feedScheduleClockDays[3].Index = i;
                    _feedScheduleDataElementAddresses.Add(feedScheduleClockDays);
                }
            }
            else
            {
                _feedScheduleDataElementAddresses = new List<IDataElementAddress>();
                for (ushort i = 0; i < 14; i++)
                {
                    IDataElementAddress feedScheduleClockDays = new DataElementAddress(CT2House.FeedClock.ClockWeek.ClockDays);
                    feedScheduleClockDays[3].Index = i;
                    _feedScheduleDataElementAddresses.Add(feedScheduleClockDays);
                }
            }
              
        }

        public override async Task Subscribe()
        {
            try
            {
                // A CT3 unit gets no CT2 schedule subscription; listeners are only told that clock
                // data changed.
                if (IsCT3)
                {
                    OnClockDataChanged(EventArgs.Empty);
                }
                else
                {
                    // The flags are reset before subscribing so that edits stay blocked, and the
                    // day display stays off, until the next batch marked last arrives; a batch
                    // completing while a subscribe call is awaited keeps the flags it set.
                    _dayOrderingReceived = false;
                    _feedScheduleEditable = false;

                    // The base subscription runs first, then the schedule addresses are
                    // subscribed; both use Callback.
                    await base.Subscribe().ConfigureAwait(false);
                    // subscribe to CT2 clock feedScheduleDataElement Address
                    await App.CommunicationManager.Subscribe(_feedScheduleDataElementAddresses, Callback).ConfigureAwait(false);
                    
                    UpdateDataItems();
                }
            }
            catch
            {
            }
        }

        public override void SetWeek1()
        {
            Sunday1 = IsFeedDay(0, true) ? "X" : " "; //? X : empty
            Monday1 = IsFeedDay(1, true) ? "X" : " ";
            Tuesday1 = IsFeedDay(2, true) ? "X" : " ";
            Wednesday1 = IsFeedDay(3, true) ? "X" : " ";
            Thursday1 = IsFeedDay(4, true) ? "X" : " ";
            Friday1 = IsFeedDay(5, true) ? "X" : " ";
            Saturday1 = IsFeedDay(6, true) ? "X" : " ";

            // The event is raised only once the day ordering is known, so subscribers see the
            // schedule laid out on real weekdays.
            if (_dayOrderingReceived)
            {
                OnScheduleChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Uses the same slot mapping as the Week2 properties. Callers in this class run it right
        /// after SetWeek1.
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
        /// Takes Sunday = 0 through Saturday = 6, the same numbering as DayOfWeek.
        /// </summary>
        private bool IsFeedDay(int daysAfterSunday, bool isWeek1)
        {
            return _feedSchedule[FeedScheduleIndex(daysAfterSunday, isWeek1)];
        }

        /// <summary>
        /// Converts the Sunday-based weekday to the Monday-first index used by _dayOrdering, then
        /// adds block 0 or block 7. Example: Monday (1) with _dayOrdering[0] = 3 gives order 3;
        /// since 3 &gt; 1, week 1 returns 7 + 3 = 10 and week 2 returns 3. Friday (5) with order 2
        /// gives 2 &gt; 5 false, so week 1 returns 2 and week 2 returns 9.
        /// </summary>
        private int FeedScheduleIndex(int daysAfterSunday, bool isWeek1)
        {
            // Adding 6 and taking mod 7 moves Sunday from 0 to 6 and shifts every other day down
            // by one.
            int dayIndex = (daysAfterSunday + 6) % 7;
            int order = _dayOrdering[dayIndex];
            // Whether the weekday's slot position is greater than its Sunday-based number decides
            // which block week 1 falls in.
            bool notSameInWeek = order > daysAfterSunday;
            return ((isWeek1 && notSameInWeek) || (!isWeek1 && !notSameInWeek) ? 7 : 0) + order;
        }

        public override async Task Unsubscribe()
        {
            try
            {
                // let normal clock do its thing 
                await base.Unsubscribe().ConfigureAwait(false);
                // unsubscribe from CT2 Clock
                await App.CommunicationManager.Unsubscribe(_feedScheduleDataElementAddresses, Callback).ConfigureAwait(false);
            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs even if unsubscribing throws. Clearing all fourteen flags and re-running
                // SetWeek1 and SetWeek2 shows every day as a space. _dayOrdering and
                // _dayOrderingReceived are kept, so SetWeek1 can still raise ScheduleChanged.
                Array.Clear(_feedSchedule, 0, 14);
                SetWeek1();
                SetWeek2();
            }


        }

        /// <summary>
        /// Handles each incoming element and, on the element flagged last, finishes the batch.
        /// Because the method is async void, the awaits in the separate-schedules branch return to
        /// the caller before that element's batch-ending step runs.
        /// </summary>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Elements with no value, or that fail CheckHouseAddressing, skip every branch but
            // still reach the last-element handling below.
            if (dataElement.Value != null &&
                dataElement.Value.Length > 0 &&
                CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    // Only a count of zero triggers ClockDataHasChanged; other counts are ignored
                    // here.
                    if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes))
                {
                    // Only a false value triggers ClockDataHasChanged.
                    if (!BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        ClockDataHasChanged();
                    }
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.ClockWeek.SeparateSexes))
                {
                    bool newSeparateFeedSchedules = BitConverter.ToBoolean(dataElement.Value, 0);
                    // The list is rebuilt only on a real change. The old fourteen addresses are
                    // unsubscribed, replaced with the path for the new flag, and then subscribed,
                    // so values for the new path arrive through later callbacks.
                    if (SeparateFeedSchedules != newSeparateFeedSchedules)
                    {
                        await App.CommunicationManager.Unsubscribe(_feedScheduleDataElementAddresses, Callback);
                        SeparateFeedSchedules = newSeparateFeedSchedules;

                        if (SeparateFeedSchedules)
                        {
                            _feedScheduleDataElementAddresses = new List<IDataElementAddress>();
                            for (ushort i = 0; i < 14; i++)
                            {
                                IDataElementAddress feedScheduleClockDays = new DataElementAddress(CT2House.FemaleFeedClock.ClockWeek.ClockDays);
                                feedScheduleClockDays[3].Index = i;
                                _feedScheduleDataElementAddresses.Add(feedScheduleClockDays);
                            }
                        }
                        else
                        {
                            _feedScheduleDataElementAddresses = new List<IDataElementAddress>();
                            for (ushort i = 0; i < 14; i++)
                            {
                                IDataElementAddress feedScheduleClockDays = new DataElementAddress(CT2House.FeedClock.ClockWeek.ClockDays);
                                feedScheduleClockDays[3].Index = i;
                                _feedScheduleDataElementAddresses.Add(feedScheduleClockDays);
                            }
                        }
                        await App.CommunicationManager.Subscribe(_feedScheduleDataElementAddresses, Callback);
                    }
                }
                else if (DataElementAddress.IsBaseEqual(dataElement.Address, _clockDaysDataElement))
                {
                    // Address level 2 is the slot position, and the value is a Monday-first
                    // weekday. Example: slot 0 carrying 2 sets _dayOrdering[2] = 0 and
                    // CurrentDayOfWeek to (2 + 1) % 7 = 3, which is Wednesday.
                    int valueIndex = dataElement.Address[2].Index;
                    // Slots outside 0..6, values shorter than four bytes, and weekdays outside
                    // 0..6 are ignored.
                    if (valueIndex >= 0 && valueIndex < 7 && dataElement.Value.Length >= sizeof(int))
                    {
                        int day = BitConverter.ToInt32(dataElement.Value, 0);
                        if (day >= 0 && day < _dayOrdering.Length)
                        {
                            _dayOrdering[day] = valueIndex;
                            if (valueIndex == 0)
                            {
                                CurrentDayOfWeek = (DayOfWeek)((day + 1) % 7);
                                _dayOrderingReceived = true;
                            }
                        }
                    }
                }
                else if (DataElementAddress.IsBaseEqual(dataElement.Address, CT2House.FeedClock.ClockWeek.ClockDays, 2, 2))
                {
                    // The flag is read from the first value byte and stored at the slot number
                    // from address level 3; slots outside 0..13 are dropped. No property change is
                    // raised here; the display strings refresh when the batch's last element
                    // arrives.
                    bool clockDay = BitConverter.ToBoolean(dataElement.Value, 0);
                    int valueIndex = dataElement.Address[3].Index;

                    if (valueIndex >= 0 && valueIndex < 14)
                    {
                        _feedSchedule[valueIndex] = clockDay;
                    }
                }
                else
                {
                    // Every other address goes to the base class handler.
                    base.Callback(dataElement, first, last);
                }
            }

            if (last)
            {
                // Editing opens on every last element, even if the day ordering has not arrived;
                // in that case the display strings keep their previous values.
                _feedScheduleEditable = true;
                if (_dayOrderingReceived)
                {
                    SetWeek1();
                    SetWeek2();
                }
                // Sort runs after every last element, whatever addresses the batch contained.
                Sort();
            }
        }

        /// <summary>
        /// Keeps the first NbrOfEvents items in their existing order and numbers them from 1. It
        /// does nothing when there are fewer items than the reported count. Example: with 5 items
        /// and a count of 3, items 0..2 get Index 1..3 and become SortedEventsDataItems.
        /// </summary>
        public override void Sort()
        {
            ObservableCollection<ClockDetailsDataItemBase> validEvents = new ObservableCollection<ClockDetailsDataItemBase>();

            if (EventsDataItems.Count >= NbrOfEvents.GetValue())
            {
                for (int i = 0; i < NbrOfEvents.GetValue(); i++)
                {
                    EventsDataItems[i].Index = i + 1;
                    validEvents.Add(EventsDataItems[i]);
                }
                // The chart is updated on the UI thread with its own copy of the list. An
                // ObjectDisposedException raised there is swallowed.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        _onOffChart.SetCT2OnOffData(new List<ClockDetailsDataItemBase>(validEvents), true);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
                // Assigned on the calling thread, possibly before the chart update posted above
                // has run.
                SortedEventsDataItems = validEvents;
            }
        }
    }
}
