/*
 * Holds the state behind one clock's details screen and keeps it in step with the controller
 * through App.CommunicationManager. This includes the name, event count, curve, preset and fill
 * options, two weeks of day strings, and a growing list of event items. SetAddresses builds
 * element addresses from BaseAddress with the clock index in part 1 and clears
 * _subscriptionAddresses. Subscribe then registers _subscriptionAddresses with Callback as the
 * handler, and UpdateDataItems grows the item list and subscribes _ranges. Callback matches each
 * incoming element by address, stores the value and raises property changes; unmatched elements go
 * to every event item. On the last element of a message it refreshes fill controls, re-sorts the
 * events and redraws the on/off chart, while setters such as CurveActive, PresetAmount and
 * BendpointReadOnly write straight back to the controller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using API.Mobile.CT3;
using API.Mobile.CT3.App_Screens.Controls;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    /// <summary>
    /// Abstract base: subclasses supply CreateDataItem, SetWeek1 and SetWeek2, and may override
    /// SetAddresses, Callback, Sort and SetCT2Index. Property changes go through the inherited
    /// OnPropertyChanged, and CollectionChanged fires with Reset when EventsDataItems grows.
    /// </summary>
    public abstract class ClockDetailsDataBase : BaseModel, INotifyPropertyChanged, INotifyCollectionChanged
    {
		#region Fields

        /// <summary>
        /// Every event item created so far, in event-number order. UpdateDataItems only appends to
        /// it and Unsubscribe empties it. It is also the lock object UpdateDataItems uses while
        /// growing the list.
        /// </summary>
        private List<ClockDetailsDataItemBase> _eventsDataItems;

        private bool _bendpointReadOnly;
        private string _clockName;
        /// <summary>
        /// Recreated with value 0 by SetAddresses and updated by Callback. Sort uses it as the
        /// number of items to show.
        /// </summary>
        protected DataUInt _nbrOfEvents;
        private uint _pauseTime;
        /// <summary>
        /// Callback stores the week-1 value here and then calls SetWeek1; _clockWeek2 works the
        /// same way with SetWeek2.
        /// </summary>
        protected DataUInt _clockWeek1;
        private bool _curveActive;
        private DataUInt _curveNumber;
        private ushort _feedDayIndex;
        protected DataUInt _clockWeek2;
        private ushort _clockIndex;
        protected DataUInt _flushingState;
        protected bool _useRuntime;
        /// <summary>
        /// Set true by UpdateDataItems after it calls SubscribeRanges, which then returns at once
        /// on later calls. Unsubscribe clears it, so the ranges are subscribed again after the next
        /// resubscribe.
        /// </summary>
        protected bool _rangesSubscribed;

        /// <summary>
        /// The addresses Subscribe and Unsubscribe hand to the communication manager. SetAddresses
        /// empties it.
        /// </summary>
        protected List<IDataElementAddress> _subscriptionAddresses;

        protected bool[] _relayAssigned = new bool[4];

        /// <summary>
        /// Number of parts in BaseAddress, taken once at construction. ClockIndex writes into part
        /// _baseAddressLength - 1 of both base addresses, and Callback passes this value to
        /// AreEqual for several address checks.
        /// </summary>
        private int _baseAddressLength;

        /// <summary>
        /// The visible, ordered subset of EventsDataItems that Sort produces.
        /// </summary>
        private ObservableCollection<ClockDetailsDataItemBase> _sortedEventsDataItems;
        protected bool _anOutAssigned;
        protected uint _currentBendpointIndex;

        protected API.Mobile.CT3.App_Screens.Controls.ClockChart.SeriesView _seriesType;
        /// <summary>
        /// When true, the next Subscribe keeps the current chart and only refreshes its IsCT2 flag
        /// instead of building a new one. SetFeedDayPickerIndex and OnHouseTypeUpdated set it,
        /// while SetAddresses and Subscribe clear it.
        /// </summary>
        private bool _retainChart;
        protected API.Mobile.CT3.App_Screens.Controls.ClockChart _onOffChart;

        /// <summary>
        /// Bound display text for each weekday of week 1 and week 2. Here they are only assigned
        /// through their property setters.
        /// </summary>
        private string _monday1;
        private string _sunday1;
        private string _tuesday1;
        private string _wednesday1;
        private string _thursday1;
        private string _friday1;
        private string _saturday1;
        private string _sunday2;
        private string _monday2;
        private string _tuesday2;
        private string _wednesday2;
        private string _thursday2;
        private string _friday2;
        private string _saturday2;
        private bool _assignedToFeedingSystem;
        private bool _usePreset;
        private bool _runtimeLabelIsVisible;
        private bool _startLabelIsVisible;
        private bool _onAtLabelIsVisible;
        private bool _offAtLabelIsVisible;
        /// <summary>
        /// Preset in controller units as received or sent. PresetAmount converts it for display
        /// except on CT2, where it is shown unchanged.
        /// </summary>
        private uint _preset;
        private uint _weighFillScaleType;
        private bool _weighFillDataListEnabled;
        private bool _weighFillDataNbrEventsEnabled;
        private bool _weighFillResetPreset;
        private bool _feederFillUsePresetIsVisible;

        /// <summary>
        /// Ranges whose start and end addresses get the clock index in part 1 in SubscribeRanges.
        /// Unsubscribe releases them together with _subscriptionAddresses.
        /// </summary>
        protected List<IDataElementRange> _ranges;

		#endregion

		#region Delegates and Events

		/// <summary>
		/// Occurs when ClockDataChanged is changed.
		/// </summary>
		public event ClockDataChangedEvent ClockDataChanged;

		/// <summary>
		/// Method prototype for clock data changed event.
		/// </summary>
		public delegate void ClockDataChangedEvent(object sender, EventArgs e);

		#endregion

		#region Constructor

        /// <summary>
        /// Builds the address objects from the two arguments and records BaseAddress.Count for the
        /// index writes in ClockIndex. It also creates a default chart, which Subscribe replaces
        /// unless _retainChart is set.
        /// </summary>
        public ClockDetailsDataBase(IDataElementAddress baseAddress, IDataElementAddress dataItemBaseAddress)
        {
            _subscriptionAddresses = new List<IDataElementAddress>();
            EventsDataItems = new List<ClockDetailsDataItemBase>();
            SortedEventsDataItems = new ObservableCollection<ClockDetailsDataItemBase>();

            BaseAddress = new DataElementAddress(baseAddress);
            DataItemBaseAddress = new DataElementAddress(dataItemBaseAddress);

            _baseAddressLength = BaseAddress.Count;

            _onOffChart = new API.Mobile.CT3.App_Screens.Controls.ClockChart();
        }

		#endregion

		#region Properties

        /// <summary>
        /// Label texts for binding. All but CurveResourceText come from the app resources;
        /// CurveResourceText is a fixed string.
        /// </summary>
        public string EventsResourceText
        {
            get
            {
                return Resx.AppResources.Clocks_BaseEventsText;
            }
				
        }

        public string CurveResourceText
        {
            get
            {
                return "Curve";
            }

        }

        public string TimeOnAtResourceText
        {
            get
            {
                return Resx.AppResources.Clocks_BaseHeaderOnAtText;
            }

        }

        public string TimeOffAtResourceText
        {
			
            get
            {
                return Resx.AppResources.Clocks_BaseHeaderOffAtText;
            }

        }

        public string TimeRunForResourceText
        {
            get
            {
                return Resx.AppResources.Clocks_BaseHeaderRunForText;
            }

        }

        public string UsePresetResourceText
        {
            get
            {
                return Resx.AppResources.Clocks_BaseUsePresetText;
            }
        }

        public string PresetResourceText
        {
            get
            {
                return Resx.AppResources.Clocks_BasePresetText;
            }
        }

        public string StartResourceText
        {
            get
            {
                return Resx.AppResources.Clocks_BaseStartText;
            }
        }

        /// <summary>
        /// Each of these flag setters raises PropertyChanged only when the value really changes.
        /// SetFillControlStatus drives this one and FeederFillUsePresetIsVisible.
        /// </summary>
        public bool FillResetPresetVisible
        {
            get { return _weighFillResetPreset; }
            set
            {
                if (value == _weighFillResetPreset) return;
                _weighFillResetPreset = value;
                OnPropertyChanged("FillResetPresetVisible");
            }
        }

        public bool FeederFillUsePresetIsVisible
        {
            get { return _feederFillUsePresetIsVisible;}
             
            set
            {
                if (value != _feederFillUsePresetIsVisible)
                {
                    _feederFillUsePresetIsVisible = value;
                    OnPropertyChanged("FeederFillUsePresetIsVisible");
                }
            }
        }

        public bool FillDataNbrEventsEnabled
        {
            get { return _weighFillDataNbrEventsEnabled; }
            set
            {
                if (value == _weighFillDataNbrEventsEnabled) return;
                _weighFillDataNbrEventsEnabled = value;
                OnPropertyChanged("FillDataNbrEventsEnabled");
            }
        }

        public bool FillDataListEnabled
        {
            get { return _weighFillDataListEnabled; }
            set
            {
                if (value == _weighFillDataListEnabled) return;
                _weighFillDataListEnabled = value;
                OnPropertyChanged("FillDataListEnabled");
            }
        }

        public uint WeighFillScaleType
        {
            get { return _weighFillScaleType; }
            set
            {
                if (value != _weighFillScaleType)
                {
                    _weighFillScaleType = value;
                    OnPropertyChanged("WeighFillScaleType");
                }
            }
        }

        public string ClockName
        {
            get { return _clockName; }
            protected set
            {
                if (value == _clockName) return;
                _clockName = value;
                OnPropertyChanged("ClockName");
            }
        }

        public DataUInt NbrOfEvents
        {
            get { return _nbrOfEvents; }
        }

        /// <summary>
        /// The setter raises no change event; Callback raises AssignedToFeedingSystem itself after
        /// assigning.
        /// </summary>
        public bool AssignedToFeedingSystem
        {
            get { return _assignedToFeedingSystem; }
            set
            {
                if (value != _assignedToFeedingSystem)
                {
                    _assignedToFeedingSystem = value;
                }
            }

        }

        /// <summary>
        /// Derives fill control visibility from two flags. When not assigned to a feeding system,
        /// both controls are hidden. When assigned, the use-preset control shows, and the
        /// reset-preset control shows only if _usePreset is true. Callback calls this on the last
        /// element of each message.
        /// </summary>
        public virtual void SetFillControlStatus()
        {
            if (_assignedToFeedingSystem)
            {
                FeederFillUsePresetIsVisible = true;

                if (_usePreset)
                {
                    FillResetPresetVisible = true;
                }
                else
                {
                    FillResetPresetVisible = false;
                }
            }
            else
            {
                FeederFillUsePresetIsVisible = false;
                FillResetPresetVisible = false;
            }
        }

        /// <summary>
        /// Write-only: each assignment sends the value, true or false alike, as a boolean element
        /// to FillClockResetClient.ResetAllPresets. Nothing is kept locally.
        /// </summary>
        public bool ResetAllPresets
        {
            set
            {
                DataElement dataElement = new DataElement(FillClockResetClient.ResetAllPresets, BitConverter.GetBytes(value));
                App.CommunicationManager.SetDataElement(dataElement);
            }
        }

        /// <summary>
        /// Only a real change updates the field and sends the element. CurveActiveDataElement comes
        /// from SetAddresses, so that must have run first. No PropertyChanged is raised here;
        /// Callback raises CurveActive and IsEnabled when a curve-active element arrives.
        /// </summary>
        public bool CurveActive
        {
            get { return _curveActive; }
            set
            {
                if (value != _curveActive)
                {
                    _curveActive = value;
                    CurveActiveDataElement.Value = BitConverter.GetBytes(_curveActive);
                    App.CommunicationManager.SetDataElement(CurveActiveDataElement);
                }
            }
        }

        /// <summary>
        /// Gets the curve number.
        /// </summary>
        public DataUInt CurveNumber
        {
            get { return _curveNumber; }
        }

        /// <summary>
        /// Event items follow the same rule: Callback sets each item's ItemEnabled to the inverse
        /// of the curve flag.
        /// </summary>
        public bool IsEnabled
        {
            get { return !CurveActive; }
        }


        public int CurvePickerIndex { get; set; }

        /// <summary>
        /// Write-only trigger: assigning true sends true to ResetPresetAddress, and assigning false
        /// does nothing.
        /// </summary>
        public bool ResetPreset
        {
            set
            {
                if (value)
                {
                    bool hasChanged = true;

                    byte[] bytes = BitConverter.GetBytes(hasChanged);
                    DataElement dataElement = new DataElement(ResetPresetAddress, bytes);

                    App.CommunicationManager.SetDataElement(dataElement);
                }
            }
        }

        /// <summary>
        /// On CT2 the raw value is used directly. Otherwise the getter converts from system weight
        /// to UI units and the setter converts back, skipping the write when the converted value
        /// equals the stored one. A real change is sent to PresetAddress and raises PresetAmount.
        /// </summary>
        public double PresetAmount
        {
            get 
            {
                if (IsCT2) 
                {
                    return _preset;
                }
                else
                {
                    UnitValue uValue = new UnitValue();
                    UnitConverter.ConvertWeightToUI((int)_preset, uValue);
                    return uValue.Value;
                }


            }
            set 
            { 
                if (IsCT2) 
                {
                    if (_preset == value) return;
                    // The cast drops any fraction, so 12.7 is stored and sent as 12.
                    _preset = (uint)value;

                }
                else
                {
                    uint unitValue = UnitConverter.ConvertWeightToSystem(value);

                    if (unitValue == _preset) return;
                    _preset = unitValue;
                }

                App.CommunicationManager.SetDataElement(new DataElement(PresetAddress, BitConverter.GetBytes(_preset)));
                OnPropertyChanged("PresetAmount");
            }
        }


        /// <summary>
        /// Maps the picker to _usePreset: entry 0 is false, and any nonzero entry is true under
        /// Convert.ToBoolean. It raises PropertyChanged on every set, even without a change, and
        /// sends nothing to the controller; SetPresetEnabled does that.
        /// </summary>
        public int PresetPickerIndex
        {
            get { return Convert.ToInt32(_usePreset); }
            set
            {
                if (Convert.ToBoolean(value) != _usePreset)
                {
                    _usePreset = Convert.ToBoolean(value);
                }
                OnPropertyChanged("PresetPickerIndex");
            }
        }

        /// <summary>
        /// Shares _usePreset with PresetPickerIndex, so setting either one changes both getters.
        /// </summary>
        public bool PresetEnabled
        {
            get { return _usePreset; }
            set
            {
                if (value != _usePreset)
                {
                    _usePreset = value;
                }
                OnPropertyChanged("PresetEnabled");
            }
        }

        /// <summary>
        /// These label visibility setters raise PropertyChanged on every assignment, including
        /// unchanged values.
        /// </summary>
        public bool RuntimeLabelIsVisible
        {
            get
            {
                return _runtimeLabelIsVisible;
            }
            set
            {
                if (value != _runtimeLabelIsVisible)
                {
                    _runtimeLabelIsVisible = value;
                }
                OnPropertyChanged("RuntimeLabelIsVisible");
            }
        }

        public bool OnAtLabelIsVisible
        {
            get
            {
                return _onAtLabelIsVisible;
            }
            set
            {
                if (value != _onAtLabelIsVisible)
                {
                    _onAtLabelIsVisible = value;
                }
                OnPropertyChanged("OnAtLabelIsVisible");
            }
        }

        public bool StartLabelIsVisible
        {
            get
            {
                return _startLabelIsVisible;
            }
            set
            {
                if (value != _startLabelIsVisible)
                {
                    _startLabelIsVisible = value;
                }
                OnPropertyChanged("StartLabelIsVisible");

            }
        }

        public bool OffAtLabelIsVisible
        {
            get
            {
                return _offAtLabelIsVisible;
            }
            set
            {
                if (value != _offAtLabelIsVisible)
                {
                    _offAtLabelIsVisible = value;
                }
                OnPropertyChanged("OffAtLabelIsVisible");
            }
        }

        /// <summary>
        /// Sends the flag to UsePresetAddress without touching _usePreset. Callback sets the local
        /// flag when an element for UsePresetAddress arrives.
        /// </summary>
        public void SetPresetEnabled(bool usePreset)
        {
            App.CommunicationManager.SetDataElement(new DataElement(UsePresetAddress, BitConverter.GetBytes(Convert.ToBoolean(usePreset))));
        }

        /// <summary>
        /// Determines if runtime should be used or not.
        /// </summary>
        public bool UseRuntime
        {
            get { return _useRuntime; }
            set
            {
                if (_useRuntime != value)
                {
                    _useRuntime = value;
                    OnPropertyChanged("UseRuntime");
                }
            }
        }

        /// <summary>
        /// Shares _feedDayIndex with FeedDayIndex, but this setter only stores the value and
        /// updates no address.
        /// </summary>
        public ushort FeedDayPickerIndex
        {
            get { return _feedDayIndex; }
            set { _feedDayIndex = value; }

        }

        /// <summary>
        /// Switches the clock to another feed day: it unsubscribes, moves the addresses to the new
        /// day, rebuilds them, resubscribes and then grows the item list. Asking for the current
        /// day does nothing.
        /// </summary>
        public async Task SetFeedDayPickerIndex(ushort index)
        {
            //if the index was the same as the one we already had, just return
            if (index == FeedDayPickerIndex) return;

            //set the picker index to the index
            FeedDayPickerIndex = index;

            //unsubscribe from the previous day of feeding system chosen in the picker
            await this.Unsubscribe().ConfigureAwait(false);

            //set the address indexes
            MaxNbrOfEventsAddress[1].Index = ClockIndex;
            // Part 1 of each address carries the clock index and part 2 the feed day.
            MaxNbrOfEventsAddress[2].Index = _feedDayIndex;
            DataItemBaseAddress[1].Index = ClockIndex;
            DataItemBaseAddress[2].Index = _feedDayIndex;
            NbrOfEventsDataElement.Address[1].Index = ClockIndex;
            NbrOfEventsDataElement.Address[2].Index = _feedDayIndex;

            //set the addresses
            this.SetAddresses();

            // Set after SetAddresses, which clears it, so the Subscribe below keeps the existing
            // chart.
            _retainChart = true;

            //subscribe to new day of feed selected in picker
            await this.Subscribe().ConfigureAwait(false);

            //update the data items
            this.UpdateDataItems();
        }

        /// <summary>
        /// Only the class and its subclasses assign it, and only a change raises PauseTime.
        /// </summary>
        public uint PauseTime
        {
            get { return _pauseTime; }
            protected set
            {
                if (value == _pauseTime) return;
                _pauseTime = value;
                OnPropertyChanged("PauseTime");
            }
        }

        /// <summary>
        /// Gets the current feeding day.
        /// </summary>
        public DataUInt Week1Days
        {
            get { return _clockWeek1; }
        }

        /// <summary>
        /// Gets the next feeding day.
        /// </summary>
        public DataUInt Week2Days
        {
            get { return _clockWeek2; }
        }

        public DataUInt FlushingState
        {
            get { return _flushingState; }
        }

        /// <summary>
        /// On CT2, SetCT2Index runs first with the new value, while _clockIndex still holds the old
        /// one. The index then goes into the last part of BaseAddress and DataItemBaseAddress.
        /// Addresses built by SetAddresses read _clockIndex for part 1 only when SetAddresses runs.
        /// </summary>
        public ushort ClockIndex
        {
            get { return _clockIndex; }
            set
            {
                if (IsCT2)
                    this.SetCT2Index(value);

                _clockIndex = value;
                BaseAddress[_baseAddressLength - 1].Index = _clockIndex;
                DataItemBaseAddress[_baseAddressLength - 1].Index = _clockIndex;
                OnPropertyChanged("ClockIndex");
            }
        }

        /// <summary>
        /// Unlike SetFeedDayPickerIndex, this only rewrites parts 1 and 2 of MaxNbrOfEventsAddress
        /// and DataItemBaseAddress; it does not resubscribe. MaxNbrOfEventsAddress must already be
        /// assigned.
        /// </summary>
        public ushort FeedDayIndex
        {
            get
            {
                return _feedDayIndex;
            }
            set
            {
                if (value == _feedDayIndex) return;
                _feedDayIndex = value;
                MaxNbrOfEventsAddress[1].Index = ClockIndex;
                MaxNbrOfEventsAddress[2].Index = _feedDayIndex;
                DataItemBaseAddress[1].Index = ClockIndex;
                DataItemBaseAddress[2].Index = _feedDayIndex;

            }
        }

        /// <summary>
        /// A real change sends a new element to the address of BendpointReadOnlyDataElement.
        /// Callback updates the field when the controller reports the value.
        /// </summary>
        public bool BendpointReadOnly
        {
            get { return _bendpointReadOnly; }
            set
            {
                if (value != _bendpointReadOnly)
                {
                    _bendpointReadOnly = value;

                    DataElement bendpointReadOnlyDataElement =
                        new DataElement(BendpointReadOnlyDataElement.Address,
                                        BitConverter.GetBytes(_bendpointReadOnly));
                    App.CommunicationManager.SetDataElement(bendpointReadOnlyDataElement);
                }
            }
        }

        public bool GraphShowing { get; set; }

        public double GraphHeight { get; set; }

		#region Protected Properties

        /// <summary>
        /// Addresses and elements that Callback compares incoming elements against. SetAddresses
        /// builds several of them and gives each the clock index.
        /// </summary>
        protected IDataElementAddress FlushingStateDataElementAddress { get; set; }
        protected IDataElementAddress ClockWeek1DataElementAddress { get; set; }
        protected IDataElement BendpointReadOnlyDataElement { get; set; }
        protected IDataElementAddress ClockWeek2DataElementAddress { get; set; }
        protected IDataElement CurveNumberDataElement { get; set; }
        protected IDataElement FeedDayDataElement { get; set; }
        protected IDataElement CurveActiveDataElement { get; set; }
        protected IDataElement NbrOfEventsDataElement { get; set; }

        protected IDataElement PresetAmountDataElement { get; set; }
        protected IDataElementAddress AssignedToFeedingSystemAddress { get; set; }

        protected IDataElementAddress UsePresetAddress { get; set; }
        protected IDataElementAddress PresetAddress { get; set; }

        protected DataElementAddress WeighFillScaleTypeAddress { get; set; }
        protected IDataElementAddress ClockNameDataElementAddress { get; set; }

        public DataElement PauseTimeDataElement { get; set; }
        protected DataElementAddress MaxNbrOfEventsAddress { get; set; }
        protected DataElementAddress NbrOfThisClockAddress { get; set; }
        protected DataElementAddress ResetPresetAddress { get; set; }

        public IDataElementAddress DimmerNbrOfEventsAddress { get; set; }
        /// <summary>
        /// Template for event item addresses: UpdateDataItems builds each item's address from it,
        /// with the item number in the last part.
        /// </summary>
        public DataElementAddress DataItemBaseAddress { get; }

        public DataElementAddress BaseAddress { get; }
        /// <summary>
        /// Set from the MaxNbrOfEventsAddress element in Callback. UpdateDataItems grows
        /// EventsDataItems up to this count.
        /// </summary>
        public uint MaxNbrOfEvents { get; set; }

        public uint NbrOfThisClock { get; set; }

        /// <summary>
        /// The list object is assigned once in the constructor; later changes happen in place
        /// through Add and Clear.
        /// </summary>
        public List<ClockDetailsDataItemBase> EventsDataItems
        {
            get { return _eventsDataItems; }
            private set
            {
                if (Equals(value, _eventsDataItems)) return;
                _eventsDataItems = value;
                OnPropertyChanged("EventsDataItems");
            }
        }

        /// <summary>
        /// Sort replaces the whole collection and raises one property change. Unsubscribe clears
        /// the current collection in place.
        /// </summary>
        public ObservableCollection<ClockDetailsDataItemBase> SortedEventsDataItems
        {
            get { return _sortedEventsDataItems; }
            protected set
            {
                if (Equals(value, _sortedEventsDataItems)) return;
                _sortedEventsDataItems = value;
                OnPropertyChanged("SortedEventsDataItems");
            }
        }

        /// <summary>
        /// Replacing the chart raises OnOffChart, but Subscribe swaps _onOffChart directly and
        /// raises the event itself.
        /// </summary>
        public API.Mobile.CT3.App_Screens.Controls.ClockChart OnOffChart
        {
            get { return this._onOffChart; }
            set
            {
                if (Equals(value, _onOffChart)) return;
                _onOffChart = value;
                OnPropertyChanged("OnOffChart");
            }
        }

        public string Monday1
        {
            get
            {
                return _monday1;
            }
            set
            {
                if (value == _monday1)
                {
                    return;
                }
                _monday1 = value;
                OnPropertyChanged("Monday1");

            }
        }

        /// <summary>
        /// Sunday1 and Sunday2 compare with Equals while the other days use ==. For strings both
        /// compare by value, so all day setters behave alike.
        /// </summary>
        public string Sunday1
        {
            get 
            { 
                return _sunday1; 
            }
            set
            {
                if (Equals(value, _sunday1)) return;
                _sunday1 = value;
                OnPropertyChanged("Sunday1");
            }
        }

        public string Tuesday1
        {
            get
            {
                return _tuesday1;
            }
            set
            {
                if (value == _tuesday1)
                {
                    return;
                }
                _tuesday1 = value;
                OnPropertyChanged("Tuesday1");

            }
        }

        public string Wednesday1
        {
            get
            {
                return _wednesday1;
            }
            set
            {
                if (value == _wednesday1)
                {
                    return;
                }
                _wednesday1 = value;
                OnPropertyChanged("Wednesday1");

            }
        }

        public string Thursday1
        {
            get
            {
                return _thursday1;
            }
            set
            {
                if (value == _thursday1)
                {
                    return;
                }
                _thursday1 = value;
                OnPropertyChanged("Thursday1");

            }
        }

        public string Friday1
        {
            get
            {
                return _friday1;
            }
            set
            {
                if (value == _friday1)
                {
                    return;
                }
                _friday1 = value;
                OnPropertyChanged("Friday1");

            }
        }

        public string Saturday1
        {
            get
            {
                return _saturday1;
            }
            set
            {
                if (value == _saturday1)
                {
                    return;
                }
                _saturday1 = value;
                OnPropertyChanged("Saturday1");

            }
        }

        public string Sunday2
        {
            get { return _sunday2; }
            set
            {
                if (Equals(value, _sunday2)) return;
                _sunday2 = value;
                OnPropertyChanged("Sunday2");
            }
        }

        public string Monday2
        {
            get
            {
                return _monday2;
            }
            set
            {
                if (value == _monday2)
                {
                    return;
                }
                _monday2 = value;
                OnPropertyChanged("Monday2");
            }
        }

        public string Tuesday2
        {
            get
            {
                return _tuesday2;
            }
            set
            {
                if (value == _tuesday2)
                {
                    return;
                }
                _tuesday2 = value;
                OnPropertyChanged("Tuesday2");

            }
        }

        public string Wednesday2
        {
            get
            {
                return _wednesday2;
            }
            set
            {
                if (value == _wednesday2)
                {
                    return;
                }
                _wednesday2 = value;
                OnPropertyChanged("Wednesday2");

            }
        }

        public string Thursday2
        {
            get
            {
                return _thursday2;
            }
            set
            {
                if (value == _thursday2)
                {
                    return;
                }
                _thursday2 = value;
                OnPropertyChanged("Thursday2");

            }
        }

        public string Friday2
        {
            get
            {
                return _friday2;
            }
            set
            {
                if (value == _friday2)
                {
                    return;
                }
                _friday2 = value;
                OnPropertyChanged("Friday2");

            }
        }

        public string Saturday2
        {
            get
            {
                return _saturday2;
            }
            set
            {
                if (value == _saturday2)
                {
                    return;
                }
                _saturday2 = value;
                OnPropertyChanged("Saturday2");

            }
        }

		#endregion

		#endregion

		#region Public Methods

        /// <summary>
        /// Method to raise clock data changed event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected virtual void OnClockDataChanged(EventArgs e)
        {
            // The handler is copied to a local before the null check, so a subscriber removed in
            // between cannot cause a call on null.
            ClockDataChangedEvent handler = ClockDataChanged;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Picker entry 0 means no curve: only CurveActive is cleared and CurveNumber is left as it
        /// is. Any other entry N turns the curve on and sends N as the curve number, so entry 3
        /// sends 3. sendToAll is passed to DataUInt.SendData.
        /// </summary>
        public virtual async Task CurvePickerIndexChanged(bool sendToAll)
        {
            if (CurvePickerIndex == 0)
            {
                CurveActive = false;
            }
            else
            {
                CurveActive = true;
                CurveNumber.SetValue((uint)CurvePickerIndex);
                await CurveNumber.SendData(sendToAll);
            }
            OnPropertyChanged("CurvePickerIndex");
        }

        /// <summary>
        /// Maps controller state back onto the picker. An inactive curve sets CurveNumber and the
        /// picker to 0; an active curve shows the CurveNumber value as the picker entry.
        /// </summary>
        private void UpdateCurvePickerIndex()
        {
            if (!CurveActive)
            {
                CurveNumber.SetValue(0);
                CurvePickerIndex = 0;
            }
            else
            {
                CurvePickerIndex = (int)CurveNumber.GetValue();
            }

            OnPropertyChanged("CurvePickerIndex");
        }

        /// <summary>
        /// Assigns all the addresses.
        /// </summary>
        public virtual void SetAddresses()
        {

            // Each element here is built on BaseAddress and gets the clock index in part 1.
            ClockNameDataElementAddress = new DataElementAddress(BaseAddress, 142, 0);
            ClockNameDataElementAddress[1].Index = _clockIndex;

            // The events-count element is nested one level deeper and also gets the feed day in
            // part 2.
            NbrOfEventsDataElement = new DataElement(new DataElementAddress(new DataElementAddress(BaseAddress, 134, 0), 174, 0));
            NbrOfEventsDataElement.Address[1].Index = _clockIndex;
            NbrOfEventsDataElement.Address[2].Index = _feedDayIndex;
            // Starting at 0, Sort shows no items until Callback delivers a count.
            _nbrOfEvents = new DataUInt(0, NbrOfEventsDataElement, UnitType.Unitless);

            CurveNumberDataElement = new DataElement(new DataElementAddress(BaseAddress, 141, 0));
            CurveNumberDataElement.Address[1].Index = _clockIndex;
            _curveNumber = new DataUInt(0, CurveNumberDataElement, UnitType.Unitless);

            CurveActiveDataElement = new DataElement(new DataElementAddress(BaseAddress, 140, 0));
            CurveActiveDataElement.Address[1].Index = _clockIndex;

            BendpointReadOnlyDataElement = new DataElement(new DataElementAddress(BaseAddress, 411, 0));
            BendpointReadOnlyDataElement.Address[1].Index = _clockIndex;

            PauseTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, 594, 0));
            PauseTimeDataElement.Address[1].Index = _clockIndex;

            // The flushing state, dimmer event count, reset-preset and scale-type addresses come
            // from fixed house address tables rather than from BaseAddress.
            FlushingStateDataElementAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.PDSFlushingClock.State);
            DimmerNbrOfEventsAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.LightClock.BendPoint.InternalSchedule.NumberOfEvents);

            // MaxNbrOfEventsAddress is only indexed here, not created, so it must be assigned
            // before SetAddresses runs.
            MaxNbrOfEventsAddress[1].Index = _clockIndex;
            DimmerNbrOfEventsAddress[1].Index = _clockIndex;

            ResetPresetAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.ResetThePreset);
            ResetPresetAddress[1].Index = ClockIndex;

            WeighFillScaleTypeAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.WeighFillClock.ScaleType);
            WeighFillScaleTypeAddress[1].Index = _clockIndex;


            // Clears _retainChart so the next Subscribe builds a fresh chart unless a caller sets
            // the flag again afterwards. Anything added to _subscriptionAddresses before this call
            // is discarded.
            _retainChart = false;
            _subscriptionAddresses.Clear();

        }


        /// <summary>
        /// Subscribes the client for notifications based on the subscriptionAddresses for a ClockDetailsDataBase.
        /// </summary>
        /// <returns>Running task of the operation.</returns>
        public override async Task Subscribe()
        {
            try
            {
                // A retained chart is reused with its IsCT2 flag refreshed. Otherwise a new chart
                // is built for _seriesType, given CT2 or non-CT2 series, and announced to
                // bindings.
                if (_retainChart)
                {
                    _retainChart = false;
                    _onOffChart.IsCT2 = this.IsCT2;
                }
                else
                {
                    _onOffChart = new App_Screens.Controls.ClockChart(_seriesType);
                    _onOffChart.CreateSeries(IsCT2);
                    OnPropertyChanged("OnOffChart");
                }

                try
                {
                    // Errors from logging or from the subscribe call are caught and dropped here,
                    // so Subscribe completes even when registration fails.
                    Logging.LogMsg("{0}.Subscribe: {1}",this.GetType(), _subscriptionAddresses.Count);

                    await App.CommunicationManager.Subscribe(
                        _subscriptionAddresses, Callback, false).ConfigureAwait(false);
                }
                catch (Exception) {}
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Subscribes to the _ranges, each range containing the clock index at the address [c][1].
        /// Unsubscribe first before calling this method.
        /// </summary>
        /// <returns></returns>
        public virtual async Task SubscribeRanges()
        {
            // Returns at once when _rangesSubscribed is set; this method never sets the flag
            // itself. Otherwise it writes the current clock index into part 1 of every range's
            // start and end address before subscribing. _ranges must be assigned.
            if (_rangesSubscribed) return;

            foreach (IDataElementRange iDataElementRange in _ranges)
            {
                iDataElementRange.StartAddress[1].Index = ClockIndex;
                iDataElementRange.EndAddress[1].Index = ClockIndex;
            }
            await App.CommunicationManager.Subscribe(_ranges, Callback);
        }

        /// <summary>
        /// Unsubscribes the client from notifications for a ClockDetailsDataBase.
        /// </summary>
        /// <returns>Running task of the operation.</returns>
        public override async Task Unsubscribe()
        {
            try
            {

                // On platforms other than iOS, the chart is cleared on the main thread. That work
                // is queued, so it may run after the awaits below. On iOS the chart keeps its
                // data.
                if (Xamarin.Forms.Device.RuntimePlatform != Xamarin.Forms.Device.iOS)
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                _onOffChart.ClearData();
                            }
                            catch
                            {
                                
                            }
                        });
                }

                try
                {
                    // Both lists are emptied before unsubscribing, so the next UpdateDataItems
                    // rebuilds every item from index 0.
                    SortedEventsDataItems.Clear();
                    EventsDataItems.Clear();

                     await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false).ConfigureAwait(false);
                     await App.CommunicationManager.Unsubscribe(_ranges, Callback).ConfigureAwait(false);
                }
                catch (Exception) {}

                // Reached even when either unsubscribe call failed, so SubscribeRanges runs again
                // on the next UpdateDataItems.
                _rangesSubscribed = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Marks the chart to be kept before passing the update on, so a later Subscribe reuses it
        /// with a refreshed IsCT2 flag.
        /// </summary>
        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            _retainChart = true;
            base.OnHouseTypeUpdated(houseTypeChanged);
        }

        /// <summary>
        /// Public way for other code to raise ClockDataChanged with empty arguments.
        /// </summary>
        public void ClockDataHasChanged()
        {
            OnClockDataChanged(EventArgs.Empty);
        }

        public abstract void SetWeek1();

        public abstract void SetWeek2();

        #endregion

        #region Protected Methods

        /// <summary>
        /// Hook that ClockIndex calls on CT2 before storing the new index; it does nothing by
        /// default.
        /// </summary>
        protected virtual void SetCT2Index(ushort value) { }

        /// <summary>
        /// Called once per new event slot by UpdateDataItems, with the item's own address.
        /// </summary>
        protected abstract ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress);

        /// <summary>
        /// Checks run in a fixed order and only the first match is handled. An element that matches
        /// none is offered to every event item through TryUpdate with first, last and IsCT2. Values
        /// are read with BitConverter in the platform's byte order.
        /// </summary>
        protected virtual void Callback(IDataElement dataElement, bool first, bool last)
        {
            IDataElementAddress address = dataElement.Address;
            try
            {
                if (DataElementAddress.AreEqual(address, MaxNbrOfEventsAddress, _baseAddressLength, 2))
                {
                    // A new maximum only grows the item list; it never removes items.
                    MaxNbrOfEvents = BitConverter.ToUInt32(dataElement.Value, 0);
                    UpdateDataItems();
                }
                else if (DataElementAddress.AreEqual(address, ClockNameDataElementAddress, _baseAddressLength, 1))
                {
                    // The whole value is decoded as UTF-16 text. The field is set directly, so the
                    // change event fires on every receipt.
                    _clockName = Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                    OnPropertyChanged("ClockName");
                }
                else if (DataElementAddress.AreEqual(address, NbrOfEventsDataElement.Address, _baseAddressLength, 2))
                {
                    _nbrOfEvents.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("NbrOfEvents");
                    // Sorting right away makes the visible list follow the new count.
                    Sort();
                }
                else if (DataElementAddress.AreEqual(address, CurveActiveDataElement.Address, _baseAddressLength, 1))
                {
                    // Each event item is disabled while a curve is active, matching IsEnabled.
                    _curveActive = BitConverter.ToBoolean(dataElement.Value, 0);
                    UpdateCurvePickerIndex();
                    OnPropertyChanged("CurveActive");
                    OnPropertyChanged("IsEnabled");
                    OnPropertyChanged("CurvePickerIndex");
                    foreach (ClockDetailsDataItemBase item in EventsDataItems)
                    {
                        item.ItemEnabled = !_curveActive;
                        item.OnPropertyChanged("ItemEnabled");
                    }
                }
                else if (DataElementAddress.AreEqual(address, CurveNumberDataElement.Address, _baseAddressLength, 1))
                {
                    _curveNumber.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    UpdateCurvePickerIndex();
                    OnPropertyChanged("CurveNumber");
                    OnPropertyChanged("CurvePickerIndex");
                }
                else if (DataElementAddress.AreEqual(address, BendpointReadOnlyDataElement.Address))
                {
                    _bendpointReadOnly = BitConverter.ToBoolean(dataElement.Value, 0);
                    OnPropertyChanged("BendpointReadOnly");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, AssignedToFeedingSystemAddress))
                {
                    // The property setter raises no event, so the change is announced here.
                    AssignedToFeedingSystem = BitConverter.ToBoolean(dataElement.Value, 0);
                    OnPropertyChanged("AssignedToFeedingSystem");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, UsePresetAddress))
                {
                    // Both setters write _usePreset and raise their own change events, keeping the
                    // picker and the flag in agreement.
                    PresetEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
                    PresetPickerIndex = Convert.ToInt32(PresetEnabled);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, PresetAddress))
                {
                    // Stored raw; the PresetAmount getter converts it for display.
                    _preset = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnPropertyChanged("PresetAmount");
                }
                else if (DataElementAddress.AreEqual(address, ClockWeek1DataElementAddress))
                {
                    // The subclass's SetWeek1 turns the stored value into display state; week 2
                    // follows the same path with SetWeek2.
                    _clockWeek1.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    SetWeek1();
                }
                else if (DataElementAddress.AreEqual(address, ClockWeek2DataElementAddress))
                {
                    _clockWeek2.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    SetWeek2();
                }
                else if (DataElementAddress.AreEqual(address, FlushingStateDataElementAddress))
                {
                    _flushingState.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("FlushingState");
                }
                else if (DataElementAddress.AreEqual(address, WeighFillScaleTypeAddress))
                {
                    WeighFillScaleType = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnPropertyChanged("WeighFillScaleType");

                }
                else if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    // A zero count for this clock raises ClockDataChanged; any other value is
                    // ignored.
                    uint value = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (value == 0)
                    {
                        OnClockDataChanged(EventArgs.Empty);
                    }
                }
                else
                {
                    foreach (ClockDetailsDataItemBase dataItem in EventsDataItems)
                    {
                        dataItem.TryUpdate(dataElement, first, last, IsCT2);
                    }
                }

                //We're done with a message received from the CT3.  Check to see if it's the last one.
                if (last)
                {
                    // End-of-message work: fill visibility and sort order are refreshed once after
                    // the message's elements have been applied.
                    SetFillControlStatus();
                    Sort();

                    // The check is on the exact runtime type, so only these three types skip the
                    // chart update, not types derived from them.
                    if ((GetType() != typeof(SpareClockDetailsCT2Data)) && (GetType() != typeof(FeedClockDetailsCT2Data)) && (GetType() != typeof(LightClockDetailsData)))
                    {
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // The chart gets a new List built from EventsDataItems when the
                                // queued action runs on the main thread. An
                                // ObjectDisposedException from the chart is ignored.
                                _onOffChart.SetOnOffData(new List<ClockDetailsDataItemBase>(EventsDataItems));
                            }
                            catch (ObjectDisposedException)
                            {
                            }                   
                        });
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while handling an element raises ClockDataChanged instead of
                // reaching the communication manager.
                OnClockDataChanged(EventArgs.Empty);
            }
        }
		#endregion

		#region Private Methods

		/// <summary>
        /// Updates all data items.
        /// </summary>
        public void UpdateDataItems()
        {
            // The list only grows and is never shrunk. Each new item gets a copy of
            // DataItemBaseAddress with its last index set to the item number. For example, with 3
            // items and MaxNbrOfEvents 5, items 3 and 4 are created.
            // Subscribe and the MaxNbrOfEvents callback both call this, on different threads: one
            // at a time grows the list, so no item is added twice.
            bool added = false;
            lock (EventsDataItems)
            {
                int oldNbrOfEvents = EventsDataItems.Count;
                for (uint index = (uint)oldNbrOfEvents; index < MaxNbrOfEvents; index++)
                {
                    IDataElementAddress dataItemBaseAddress = new DataElementAddress(DataItemBaseAddress);
                    dataItemBaseAddress[dataItemBaseAddress.Count - 1].Index = (ushort)index;

                    ClockDetailsDataItemBase eventItem = CreateDataItem(dataItemBaseAddress);
                    EventsDataItems.Add(eventItem);
                    added = true;
                }
            }
            // One Reset notification is raised after the lock is released, and only when at least
            // one item was added.
            if (added)
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            // Returns here only when there are no events and ranges are already subscribed.
            // Otherwise it calls SubscribeRanges without awaiting it and marks ranges as
            // subscribed, so later calls skip resubscribing until Unsubscribe clears the flag.
            if ((MaxNbrOfEvents < 1) && _rangesSubscribed) return;
            SubscribeRanges();
            _rangesSubscribed = true;
        }

        /// <summary>
        /// Orders by TimeOnAt, then takes the first NbrOfEvents items and numbers them from 1. For
        /// example, on-times 9:00, 6:00 and 12:00 with a count of 2 give 6:00 as Index 1 and 9:00
        /// as Index 2, and leave 12:00 out. Index is set on the shared item objects, so
        /// EventsDataItems sees it too. An empty list leaves SortedEventsDataItems as it was.
        /// </summary>
        public virtual void Sort()
        {
			List<ClockDetailsDataItemBase> list = EventsDataItems.OrderBy(dataItem => dataItem.TimeOnAt).ToList();
			var newDataItems = new ObservableCollection<ClockDetailsDataItemBase>();
            newDataItems.Clear();
			if (list.Count > 0)
			{
				for (int index = 0; index < NbrOfEvents.GetValue(); index++)
				{
					list[index].Index = index + 1;
					newDataItems.Add(list[index]);
				}
				SortedEventsDataItems = newDataItems;
			}

        }

        /// <summary>
        /// Builds a chart showing only the on/off series, zoomed to 200 percent horizontally with
        /// vertical panning. It is assigned through OnOffChart so bindings are told.
        /// </summary>
        private void CreateClockChartControl()
        {
            OnOffChart = new ClockChart
                {
                    SplitViewSpacing = 10,
                    ViewSeries = ClockChart.SeriesView.onoffSeriesOnly
                };
            OnOffChart.Zoom.Direction = Steema.TeeChart.ZoomDirections.Horizontal;
            OnOffChart.Zoom.ZoomPercent(200);
            OnOffChart.Panning.Allow = Steema.TeeChart.ScrollModes.Vertical;
        }

        /// <summary>
        /// Tests one bit of the value, with bit 0 as the lowest. For example, a value of 5 (binary
        /// 101) gives true for positions 0 and 2 and false for position 1.
        /// </summary>
        public bool IsBitSet(DataUInt b, int pos)
        {
            uint bitValue = b.GetValue();
            return ((bitValue & (1 << pos)) != 0);
        }

		#endregion

		#region Methods

        /// <summary>
        /// Raised with Reset by UpdateDataItems whenever EventsDataItems grows.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raised through OnScheduleChanged, which derived classes can call or override.
        /// </summary>
        public event EventHandler ScheduleChanged;

        protected virtual void OnScheduleChanged(EventArgs e)
        {
            var handler = ScheduleChanged;
            if (handler != null) handler(this, e);
        }

		#endregion
    }
}
