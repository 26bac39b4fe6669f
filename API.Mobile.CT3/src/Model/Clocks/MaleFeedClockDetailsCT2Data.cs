namespace API.Mobile.CT3.Model.Clocks
{

    using static global::Valroza.CT3.UI.Application.Model.Addresses;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;
    using global::Xamarin.Forms;

    /// <summary>
    /// Implements data for a male Feeding clock displayed in Clock Details.
    /// </summary>
    public class MaleFeedClockDetailsCT2Data : ClockDetailsDataBase
    {
        #region Data elements (properties)

        /// <summary>
        /// Specifies whether or not feed schedules for left and right sexes can be set separately
        /// </summary>
        public bool SeparateFeedSchedules { get; set; }

        /// <summary>
        /// Gets or sets week 1 Sunday
        /// </summary>
        public bool Week1Sunday
        {
            get => IsFeedDay(0, true);
            set
            {
                // Ignored until a complete batch of controller data has been received.
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(0, true);
                // Only a changed value is written to the controller, but the property change is
                // raised in both cases so the UI reverts or confirms the toggle.
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    // The address list uses the same slot numbering as _feedSchedule, so the index
                    // found above picks the matching controller element.
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 1 Monday
        /// </summary>
        public bool Week1Monday
        {
            get => IsFeedDay(1, true);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(1, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 1 Tuesday
        /// </summary>
        public bool Week1Tuesday
        {
            get => IsFeedDay(2, true);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(2, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 1 Wednesday
        /// </summary>
        public bool Week1Wednesday
        {
            get => IsFeedDay(3, true);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(3, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 1 Thursday
        /// </summary>
        public bool Week1Thursday
        {
            get => IsFeedDay(4, true);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(4, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 1 Friday
        /// </summary>
        public bool Week1Friday
        {
            get => IsFeedDay(5, true);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(5, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 1 Saturday
        /// </summary>
        public bool Week1Saturday
        {
            get => IsFeedDay(6, true);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(6, true);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Sunday
        /// </summary>
        public bool Week2Sunday
        {
            get => IsFeedDay(0, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(0, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Monday
        /// </summary>
        public bool Week2Monday
        {
            get => IsFeedDay(1, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(1, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Tuesday
        /// </summary>
        public bool Week2Tuesday
        {
            get => IsFeedDay(2, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(2, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Wednesday
        /// </summary>
        public bool Week2Wednesday
        {
            get => IsFeedDay(3, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(3, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Thursday
        /// </summary>
        public bool Week2Thursday
        {
            get => IsFeedDay(4, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(4, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Friday
        /// </summary>
        public bool Week2Friday
        {
            get => IsFeedDay(5, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(5, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets week 2 Saturday
        /// </summary>
        public bool Week2Saturday
        {
            get => IsFeedDay(6, false);
            set
            {
                if (!_feedScheduleEditable)
                    return;

                int index = FeedScheduleIndex(6, false);
                if (value != _feedSchedule[index])
                {
                    _feedSchedule[index] = value;
                    IDataElementAddress address = _feedScheduleDataElementAddresses[index];
                    App.CommunicationManager.SetDataElement(new DataElement(address, BitConverter.GetBytes(_feedSchedule[index])));
                }

                OnPropertyChanged();
            }
        }

        #endregion

        #region Other properties

        /// <summary>
        /// Gets or sets the current day of the week according to this feeding clock
        /// (its local real-time clock, not the controller's real-time clock)
        /// </summary>
        public DayOfWeek CurrentDayOfWeek { get; private set; }

        #endregion

        #region Private data


        /// <summary>
        /// The time start data element address
        /// </summary>
        private DataElementAddress _timeStartDataElement;


        /// <summary>
        /// The time start end address
        /// </summary>
        private IDataElementAddress _timeStartEndAddress;

        /// <summary>
        /// The time run for data element address
        /// </summary>
        private DataElementAddress _timeRunForDataElement;

        /// <summary>
        /// The time run for end address
        /// </summary>
        private IDataElementAddress _timeRunForEndAddress;

        /// <summary>
        /// The clock days
        /// </summary>
        private readonly IDataElementAddress _clockDaysDataElement;

        /// <summary>
        /// The clock days end address
        /// </summary>
        private readonly IDataElementAddress _clockDaysEndAddress;

        /// <summary>
        /// The Feed Schedule DataElementAddresses 
        /// </summary>
        private List<IDataElementAddress> _feedScheduleDataElementAddresses;

        /// <summary>
        /// The day ordering detailing which feed days (second index)
        /// corresponds to the current day of week (first index)
        /// </summary>
        private int[] _dayOrdering;

        /// <summary>
        /// The feed schedule as specified by a 14-element (week 1 and week 2) bool vector 
        /// in the order specified by the _dayOrdering mapping
        /// </summary>
        private bool[] _feedSchedule;

        /// <summary>
        /// Flag for indicating whether or not the day ordering data has been received
        /// </summary>
        private bool _dayOrderingReceived;

        /// <summary>
        /// Flag for indicating whether or not feed schedule should be treated as editable for UI settings
        /// </summary>
        private bool _feedScheduleEditable;

        #endregion

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="MaleFeedClockDetailsCT2Data"/> class.
        /// </summary>
        public MaleFeedClockDetailsCT2Data() : base(
            CT2House.MaleFeedClock.Root,
            CT2House.MaleFeedClock.Bendpoint.Event.Root)
        {
            // Hard upper bound on the events shown for this clock.
            MaxNbrOfEvents = 24;

            NbrOfThisClockAddress = new DataElementAddress(House.FactoryMaleFeedClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(CT2House.MaleFeedClock.Bendpoint.MaxNumberOfEvents);

            _timeStartDataElement = new DataElementAddress(CT2House.MaleFeedClock.Bendpoint.Event.TimeStart);
            // Each range covers index 0 through 3 of the event fields.
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(CT2House.MaleFeedClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            _clockDaysDataElement = new DataElementAddress(CT2House.FeedManagement.ClockDays);
            // The range reaches index 2 of ClockDays; entries beyond 6 that might arrive are
            // ignored in Callback.
            _clockDaysEndAddress = DataElementAddress.CreateRangeEndAddress(_clockDaysDataElement, 2);

            // Seven weekday mappings and a two-week schedule; FeedScheduleIndex relies on these
            // sizes.
            _dayOrdering = new int[7];
            _feedSchedule = new bool[14];

            _ranges = new()
            {
                new DataElementRange(_timeStartDataElement, _timeStartEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),
                new DataElementRange(_clockDaysDataElement, _clockDaysEndAddress)
            };
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Creates the data item for the specified base address
        /// </summary>
        /// <param name="dataItemBaseAddress">The base address of the data item.</param>
        /// <returns>The created data item.</returns>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new MaleFeedClockDetailsCT2DataItem(dataItemBaseAddress);
        }

        /// <summary>
        /// Sets addresses
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();

            _subscriptionAddresses = new()
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                CurveActiveDataElement.Address,
                NbrOfThisClockAddress,
                CT2House.FeedManagement.SeparateSexes,
                CT2House.FeedManagement.ClockWeek.SeparateSexes
            };

            // The schedule comes from the male clock's own week when sexes are separate, otherwise
            // from the shared feed clock week.
            if (SeparateFeedSchedules)
            {
                _feedScheduleDataElementAddresses = new();
                for (ushort i = 0; i < 14; ++i)
                {
                    var value = new DataElementAddress(CT2House.MaleFeedClock.ClockWeek.ClockDays);
                    // Level 3 of the address carries the schedule slot, giving one address for
                    // each of the 14 days.
                    value[3].Index = i;
                    _feedScheduleDataElementAddresses.Add(value);
                }
            }
            else
            {
                _feedScheduleDataElementAddresses = new();
                for (ushort i = 0; i < 14; ++i)
                {
                    var value = new DataElementAddress(CT2House.FeedClock.ClockWeek.ClockDays);
                    value[3].Index = i;
                    _feedScheduleDataElementAddresses.Add(value);
                }
            }
        }

        /// <summary>
        /// Subscribes this instance to its subscription addresses
        /// </summary>
        /// <returns>Task.</returns>
        public override async Task Subscribe()
        {
            try
            {
                // CT3 controllers do not use this CT2 subscription path; only the clock-changed
                // notification is raised.
                if (IsCT3)
                {
                    OnClockDataChanged(EventArgs.Empty);
                    return;
                }

                // Reset before subscribing so that edits are blocked and the ordering is treated as
                // unknown until the new batch completes; a batch completing while a subscribe call
                // is awaited keeps the flags it set.
                _dayOrderingReceived = false;
                _feedScheduleEditable = false;

                await base.Subscribe().ConfigureAwait(false);

                // The schedule addresses are subscribed separately because they are not part of
                // the base subscription set.
                await App.CommunicationManager.Subscribe(_feedScheduleDataElementAddresses, Callback);

                UpdateDataItems();
            }
            catch { }
        }

        /// <summary>
        /// Sets the week 1.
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

            // The schedule-changed event is only raised once the day ordering is known, so
            // listeners never see a schedule mapped to the wrong days.
            if (_dayOrderingReceived)
                OnScheduleChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Sets the week 2.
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
        /// Determines whether a certain day is a feed day
        /// </summary>
        /// <param name="daysAfterSunday">Days after Sunday specified by an integer number (0-Sunday, 1-Monday, ..., 6-Saturday)</param>
        /// <param name="isWeek1">Indication of whether the specified day is in week1, and if not it must be in week 2</param>
        /// <returns>True if the day in quesiotion is a feed day</returns>
        private bool IsFeedDay(int daysAfterSunday, bool isWeek1)
        {
            return _feedSchedule[FeedScheduleIndex(daysAfterSunday, isWeek1)];
        }

        /// <summary>
        /// Calculates the index of the feed day in the vector specifying the feed schedule
        /// </summary>
        /// <param name="daysAfterSunday">Days after Sunday specified by an integer number (0-Sunday, 1-Monday, ..., 6-Saturday)</param>
        /// <param name="isWeek1">Indication of whether the specified day is in week1, and if not it must be in week 2</param>
        /// <returns>Index for the specified feed day in the feed schedule vector</returns>
        private int FeedScheduleIndex(int daysAfterSunday, bool isWeek1)
        {
            // Get cyclic day index with Monday first, and in the ordering as specificed by
            // the clock week day mapping
            int cyclicDayIndex = (daysAfterSunday + 6) % 7;
            // _dayOrdering is indexed by the Monday-first day and holds the schedule slot 0..6; it
            // stays all zeros until the ClockDays range arrives, so before that every weekday maps
            // to slot 0 or 7.
            int cyclicDayOrdering = _dayOrdering[cyclicDayIndex];

            // the week order is reversed when the mapped day lies after the requested day
            bool isOrderReversed = (cyclicDayOrdering > daysAfterSunday);

            // use the second half of the schedule vector when required
            bool useOffset = ((isWeek1 && isOrderReversed) || (!isWeek1 && !isOrderReversed));
            int arrayOffset = useOffset ? 7 : 0;

            // The result is always in 0..13 as long as _dayOrdering holds values 0..6.
            return arrayOffset + cyclicDayOrdering;
        }

        /// <summary>
        /// Unsubscribes this instance from its addresses
        /// </summary>
        /// <returns>Task.</returns>
        public override async Task Unsubscribe()
        {
            try
            {
                await base.Unsubscribe().ConfigureAwait(false);

                await App.CommunicationManager.Unsubscribe(_feedScheduleDataElementAddresses, Callback);
            }
            catch (Exception) { }
            finally
            {
                // Clearing the schedule makes the display show no feed days instead of stale data
                // from the last subscription.
                Array.Clear(_feedSchedule, 0, _feedSchedule.Length);
                SetWeek1();
                SetWeek2();
            }
        }

        /// <summary>
        /// Handle call back.
        /// </summary>
        /// <param name="dataElement">The data element.</param>
        /// <param name="first">if set to <c>true</c> it's the first.</param>
        /// <param name="last">if set to <c>true</c> it's the last.</param>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and elements for another house are skipped, but the last-element
            // handling below still runs for them.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    // A count of zero means this clock no longer exists on the controller, so the
                    // clock data is reported as changed.
                    if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                        ClockDataHasChanged();
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes))
                {
                    // The male clock only applies while the sexes are kept separate; turning that
                    // off invalidates this clock's data.
                    if (!BitConverter.ToBoolean(dataElement.Value, 0))
                        ClockDataHasChanged();
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.ClockWeek.SeparateSexes))
                {
                    var newSeparateFeedSchedule = BitConverter.ToBoolean(dataElement.Value, 0);

                    // Only a real change swaps the schedule addresses, which avoids resubscribing
                    // on every repeated update of this flag.
                    if (SeparateFeedSchedules != newSeparateFeedSchedule)
                    {
                        // The old addresses must be unsubscribed before the list is replaced;
                        // afterwards the reference to them would be lost.
                        await App.CommunicationManager.Unsubscribe(_feedScheduleDataElementAddresses, Callback);

                        // The flag is updated before the list is rebuilt, keeping it in step with
                        // SetAddresses, which builds the same list from it.
                        SeparateFeedSchedules = newSeparateFeedSchedule;

                        if (SeparateFeedSchedules == true)
                        {
                            _feedScheduleDataElementAddresses = new();
                            for (ushort i = 0; i < 14; ++i)
                            {
                                var value = new DataElementAddress(CT2House.MaleFeedClock.ClockWeek.ClockDays);
                                value[3].Index = i;
                                _feedScheduleDataElementAddresses.Add(value);
                            }
                        }
                        else
                        {
                            _feedScheduleDataElementAddresses = new();
                            for (ushort i = 0; i < 14; ++i)
                            {
                                var value = new DataElementAddress(CT2House.FeedClock.ClockWeek.ClockDays);
                                value[3].Index = i;
                                _feedScheduleDataElementAddresses.Add(value);
                            }
                        }

                        await App.CommunicationManager.Subscribe(_feedScheduleDataElementAddresses, Callback);
                    }
                }
                else if (DataElementAddress.IsBaseEqual(dataElement.Address, _clockDaysDataElement))
                {
                    // Address index 2 selects the ClockDays entry; only entries 0..6 describe
                    // weekdays and others are ignored.
                    int indexValue = dataElement.Address[2].Index;
                    if (indexValue >= 0 && indexValue < 7)
                    {
                        // The value is used directly as an index into the 7-element _dayOrdering,
                        // so a value outside 0..6 throws here.
                        int sundayOffsetValue = BitConverter.ToInt32(dataElement.Value, 0);

                        // This stores the inverse mapping: the Monday-first day given by the value
                        // is mapped to the entry index.
                        _dayOrdering[sundayOffsetValue] = indexValue;
                        // Entry 0 identifies today, so it fixes CurrentDayOfWeek and enables
                        // schedule refreshes in SetWeek1 and in the last-element handling.
                        if (indexValue == 0)
                        {
                            // The value counts Monday first, so adding one converts it to the
                            // DayOfWeek numbering: a value of 0 gives Monday and 6 gives Sunday.
                            CurrentDayOfWeek = (DayOfWeek)((sundayOffsetValue + 1) % 7);
                            _dayOrderingReceived = true;
                        }
                    }
                }
                else if (DataElementAddress.IsBaseEqual(dataElement.Address, CT2House.FeedClock.ClockWeek.ClockDays, 2, 2))
                {
                    // Address index 3 selects one of the 14 schedule slots; values outside 0..13
                    // are dropped so the array cannot overflow.
                    bool isFeedDay = BitConverter.ToBoolean(dataElement.Value, 0);
                    int indexValue = dataElement.Address[3].Index;
                    if (indexValue >= 0 && indexValue < 14)
                    {
                        _feedSchedule[indexValue] = isFeedDay;
                    }
                }
                else
                {
                    base.Callback(dataElement, first, last);
                }
            }

            // The last element of a batch marks the data as complete: only then are edits accepted
            // and the week rows and events refreshed.
            if (last)
            {
                // Setters stay no-ops until a full batch has arrived, so the user cannot overwrite
                // controller values with the cleared defaults.
                _feedScheduleEditable = true;
                // Without the day ordering the schedule indexes are meaningless, so the weeks are
                // not redrawn yet.
                if (_dayOrderingReceived)
                {
                    SetWeek1();
                    SetWeek2();
                }
                Sort();

            }
        }

        /// <summary>
        /// Sorts the events according to index
        /// </summary>
        public override void Sort()
        {
            ObservableCollection<ClockDetailsDataItemBase> validEvents = new();
            // The list is only trimmed and redrawn when it holds at least as many items as the
            // current event count; otherwise the sorted list and chart are left as they are.
            if (EventsDataItems.Count >= NbrOfEvents.GetValue())
            {
                for (int i = 0; i < NbrOfEvents.GetValue(); i++)
                {
                    // Indexes shown to the user start at 1.
                    EventsDataItems[i].Index = i + 1; // Set index
                    validEvents.Add(EventsDataItems[i]);
                }

                // The chart is a UI object, so it is updated on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        _onOffChart.SetCT2OnOffData(new List<ClockDetailsDataItemBase>(validEvents), true);
                    }
                    catch (ObjectDisposedException)
                    {
                        // ignore, the chart has already been disposed
                    }
                });

                // Add collection to SortedEventsDataItems declared in ClockDetailsDataBase
                SortedEventsDataItems = validEvents;
            }
        }

        #endregion
    }
}
