/*
 * Keeps the details view of one light clock in step with device data elements. It builds addresses
 * for the clock's bendpoint events, its relay and AnOut assignments, an internal dimmer schedule
 * and a run-on type setting, then subscribes to them through App.CommunicationManager. Every
 * incoming value passes through Callback, which updates cached flags and item collections, hands
 * anything it does not own to the base class and the dimmer graph items, and on the last element
 * of a batch re-sorts events and redraws the on/off chart on the UI thread. SetAddresses writes
 * ClockIndex into the per-clock addresses and rebuilds _subscriptionAddresses. The dimmer item
 * list follows the dimmer event counter and is padded or trimmed to 72 when subscribing on CT2;
 * run-on type data is subscribed only for breeder programs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static API.Mobile.CT3.App_Screens.Controls.ClockChart;
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using Xamarin.Forms;
using House = Valroza.CT3.UI.Application.Model.Addresses.House;
using CT2House = Valroza.CT3.UI.Application.Model.Addresses.CT2House;
using LightClockAddresses = Valroza.CT3.UI.Application.Model.Addresses.House.LightClock;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Light clock form of ClockDetailsDataBase. Each event row comes from four parallel address
    /// ranges plus the relay and AnOut assignment flags, and on CT2 a separate dimmer schedule
    /// feeds the graph items.
    /// </summary>
    public class LightClockDetailsData : ClockDetailsDataBase
    {
        /// <summary>
        /// Start addresses of the four per-event ranges: time start, relay on/off, TimeRiseSet and
        /// dim percentage. Each one pairs with an end address below to form one DataElementRange.
        /// </summary>
        private readonly IDataElementAddress _timeStartDataElement;
        private readonly IDataElementAddress _relayOnOffDataElement;
        private readonly IDataElementAddress _timeRiseSetDataElement;
        private readonly IDataElementAddress _dimPercentageDataElement;

        /// <summary>
        /// End addresses come from CreateRangeEndAddress with 3. The dimmer schedule ranges further
        /// down use 4 instead.
        /// </summary>
        private readonly IDataElementAddress _timeStartEndAddress;
        private readonly IDataElementAddress _relayOnOffEndAddress;
        private readonly IDataElementAddress _timeRiseSetEndAddress;
        private readonly IDataElementAddress _dimPercentageEndAddress;
        private readonly IDataElementAddress _anOutAssignedAddress;
        /// <summary>
        /// Callback maps the incoming indexes 0 to 3 of this relay assignment range onto the
        /// _relayAssigned flags.
        /// </summary>
        private readonly IDataElementAddress _relayAssignedStartAddress;
        private readonly IDataElementAddress _relayAssignedEndAddress;
        /// <summary>
        /// Component 1 is set to ClockIndex in SetAddresses, and incoming values are stored in
        /// _currentBendpointIndex.
        /// </summary>
        private readonly IDataElementAddress _currentBendpointDayAddress;
        private readonly IDataElement _CurrentBendpoint;
        /// <summary>
        /// Template address for one dimmer schedule event. Each dimmer graph item gets its own copy
        /// with the last component indexed, so the template itself only ever has its clock
        /// component set.
        /// </summary>
        private DataElementAddress _dimmerBaseAddressEntry;
        /// <summary>
        /// Dimmer range start and end addresses. SubscribeDimmer rewrites component 1 of all four
        /// to ClockIndex before every subscription.
        /// </summary>
        private IDataElementAddress _dimmerTimeStartDataElement;
        private IDataElementAddress _dimmerDimPercentageDataElement;
        private IDataElementAddress _dimmerTimeStartEndAddress;
        private IDataElementAddress _dimmerDimPercentageEndAddress;
        /// <summary>
        /// A full DataElement rather than an address, because the RunOnType setter sends its Value
        /// to the device. It is also subscribed for updates.
        /// </summary>
        private IDataElement _runOnTypeDataElement;
        private bool _runOnTypeSubscribed;
        private uint _runOnType;
        /// <summary>
        /// Each flag is true when the matching NumberOf value is non-zero. FeedClockConditionMet
        /// combines them.
        /// </summary>
        private bool _femaleFeedClocksInstalled;
        private bool _maleFeedClocksInstalled;
        private bool _feedWinchClocksInstalled;
        private bool _standardFeedClocksInstalled;
        /// <summary>
        /// Null until a SeparateSexes value arrives after SubscribeRunOnType, which resets it.
        /// While it is null, the CT2 branch of FeedClockConditionMet yields false.
        /// </summary>
        private bool? _ct2FeedSeparatedBySexes;
        private uint _dimmerNbrOfEvents;
        /// <summary>
        /// Dimmer graph items in schedule index order. The list length follows the dimmer event
        /// counter.
        /// </summary>
        private Collection<LightClocksDimmerGraphDataItem> _lightClockDimmerGraphDataItems;
        private Collection<LightClocksDimmerGraphDataItem> _dimmerSortedEventsDataItems;
        private bool _dimmerSubscribed;

        /// <summary>
        /// Builds every address once; afterwards only the clock component (index 1) is rewritten
        /// per clock. The base class receives the clock root and the bendpoint event root.
        /// </summary>
        public LightClockDetailsData() : base(LightClockAddresses.Root, LightClockAddresses.BendPoint.Event.Root)
        {
            NbrOfThisClockAddress = new DataElementAddress(House.FactoryLightClock.NumberOf);
            LightClockDimmerGraphDataItems = new Collection<LightClocksDimmerGraphDataItem>();
            DimmerSortedEventsDataItems = new Collection<LightClocksDimmerGraphDataItem>();
            
            MaxNbrOfEventsAddress = new DataElementAddress(LightClockAddresses.BendPoint.MaxNumberOfEvents);
            _timeStartDataElement = new DataElementAddress(LightClockAddresses.BendPoint.Event.TimeStart);
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 3);
            _relayOnOffDataElement = new DataElementAddress(LightClockAddresses.BendPoint.Event.RelayOnOff);
            _relayOnOffEndAddress = DataElementAddress.CreateRangeEndAddress(_relayOnOffDataElement, 3);
            _timeRiseSetDataElement = new DataElementAddress(LightClockAddresses.BendPoint.Event.TimeRiseSet);
            _timeRiseSetEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRiseSetDataElement, 3);
            _dimPercentageDataElement = new DataElementAddress(LightClockAddresses.BendPoint.Event.DimmerPercentage);
            _dimPercentageEndAddress = DataElementAddress.CreateRangeEndAddress(_dimPercentageDataElement, 3);

            _relayAssignedStartAddress = new DataElementAddress(LightClockAddresses.Relay);
            _relayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(_relayAssignedStartAddress, 2);

            _anOutAssignedAddress = new DataElementAddress(LightClockAddresses.AnOut);

            _currentBendpointDayAddress = new DataElementAddress(LightClockAddresses.CurrentBendpoint);
            _CurrentBendpoint = new DataElement(_currentBendpointDayAddress, BitConverter.GetBytes((uint)0));
            
            
            // Both the chart and the cached _seriesType start in split-series mode.
            OnOffChart.ViewSeries = SeriesView.SeriesSplitted;
            _seriesType = SeriesView.SeriesSplitted;
            
            DimmerNbrOfEventsAddress = new DataElementAddress(LightClockAddresses.BendPoint.InternalSchedule.NumberOfEvents);
            _dimmerBaseAddressEntry = new DataElementAddress(LightClockAddresses.BendPoint.InternalSchedule.Event.Root);

            _dimmerTimeStartDataElement = new DataElementAddress(LightClockAddresses.BendPoint.InternalSchedule.Event.TimeStart);
            _dimmerTimeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_dimmerTimeStartDataElement, 4);
            _dimmerDimPercentageDataElement = new DataElementAddress(LightClockAddresses.BendPoint.InternalSchedule.Event.DimmerPercentage);
            _dimmerDimPercentageEndAddress = DataElementAddress.CreateRangeEndAddress(_dimmerDimPercentageDataElement, 4);
            
            _runOnTypeDataElement = new DataElement(LightClockAddresses.BendPoint.RunOnType);

            // Five ranges: relay assignments first, then the four event fields. Unsubscribe
            // releases the same five start/end pairs one by one.
            _ranges = new List<IDataElementRange>
            {
                new DataElementRange(_relayAssignedStartAddress, _relayAssignedEndAddress),
                new DataElementRange(_timeStartDataElement, _timeStartEndAddress),
                new DataElementRange(_relayOnOffDataElement, _relayOnOffEndAddress),
                new DataElementRange(_timeRiseSetDataElement, _timeRiseSetEndAddress),
                new DataElementRange(_dimPercentageDataElement, _dimPercentageEndAddress)
            };
        }


        public string TimeStartResourceText
        {
            get { return AppResources.Clocks_LightClocks_ClockDetailsHeaderTimeText; }
        }

        public string RelayResourceText
        {
            get { return AppResources.Clocks_LightClocks_ClockDetailsHeaderRelayText; }
        }

        public string TimeRiseSetResourceText
        {
            get { return AppResources.Clocks_LightClocks_ClockDetailsHeaderRSText; }
        }

        public string DimmerPercentageResourceText
        {
            get { return AppResources.Clocks_LightClocks_ClockDetailsHeaderDimPercText; }
        }

        /// <summary>
        /// Returns a fixed literal, not a resource string like the other headers.
        /// </summary>
        public string CurrentBendPointResourceText
        {
            get { return "Bendpoint"; }
        }

        /// <summary>
        /// The setter raises PropertyChanged only when the value differs. Callback writes
        /// _currentBendpointIndex directly, so device updates do not raise it.
        /// </summary>
        public uint CurrentBendpointIndex
        {
            get { return _currentBendpointIndex; }

            set
            {
                if (value == _currentBendpointIndex) return;

                _currentBendpointIndex = value;
                OnPropertyChanged(nameof(CurrentBendpointIndex));
            }
        }

        public Collection<LightClocksDimmerGraphDataItem> LightClockDimmerGraphDataItems
        {
            get { return _lightClockDimmerGraphDataItems; }

            set
            {
                // Collection does not override Equals, so this is a reference check. Reassigning
                // the same instance raises no change.
                if (Equals(value, _lightClockDimmerGraphDataItems)) return;

                _lightClockDimmerGraphDataItems = value;
                OnPropertyChanged(nameof(LightClockDimmerGraphDataItems));
            }
        }

        public Collection<LightClocksDimmerGraphDataItem> DimmerSortedEventsDataItems
        {
            get { return _dimmerSortedEventsDataItems; }

            set
            {
                if (Equals(value, _dimmerSortedEventsDataItems)) return;

                _dimmerSortedEventsDataItems = value;
                OnPropertyChanged(nameof(DimmerSortedEventsDataItems));
            }
        }

        public uint RunOnType
        {
            get => _runOnType;
            set
            {
                // Only a changed value is encoded as a four-byte uint and sent to the device.
                // Callback sets _runOnType directly, so values echoed from the device are not
                // written back.
                if (value != _runOnType)
                {
                    _runOnType = value;
                    _runOnTypeDataElement.Value = BitConverter.GetBytes(_runOnType);
                    App.CommunicationManager.SetDataElement(_runOnTypeDataElement);
                }
            }
        }


        /// <summary>
        /// On CT2, SeparateSexes true with only male feed clocks installed gives true,
        /// SeparateSexes false requires a non-zero standard feed clock count, and null gives false.
        /// Otherwise only the female feed clock count matters.
        /// </summary>
        public bool FeedClockConditionMet
        {
            get
            {
                if (IsCT2)
                {
                    return (_ct2FeedSeparatedBySexes == true && (_femaleFeedClocksInstalled || _maleFeedClocksInstalled || _feedWinchClocksInstalled)) ||
                           (_ct2FeedSeparatedBySexes == false && _standardFeedClocksInstalled);
                }
                else
                {
                    return _femaleFeedClocksInstalled;
                }
            }
        }

        /// <summary>
        /// Re-raised whenever one of its input flags changes or the program type changes.
        /// </summary>
        public bool DisplayRunOnType => IsBreeder && FeedClockConditionMet;


        /// <summary>
        /// Empty overrides: week switching does nothing for this clock.
        /// </summary>
        public override void SetWeek1() { }
        
        public override void SetWeek2() { }
        
        /// <summary>
        /// Runs the base address setup, then writes ClockIndex into component 1 of the per-clock
        /// addresses and replaces _subscriptionAddresses with this clock's single-value
        /// subscriptions.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();

            _dimmerBaseAddressEntry = new DataElementAddress(LightClockAddresses.BendPoint.InternalSchedule.Event.Root);
            _dimmerBaseAddressEntry[1].Index = ClockIndex;

            _anOutAssignedAddress[1].Index = ClockIndex;
            _currentBendpointDayAddress[1].Index = ClockIndex;

            _runOnTypeDataElement.Address[1].Index = ClockIndex;

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                _anOutAssignedAddress,
                _currentBendpointDayAddress,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address,
                DimmerNbrOfEventsAddress,
                NbrOfThisClockAddress
            };
        }

        /// <summary>
        /// Forces component 2 to index 0 on the caller's own address object, not on a copy. It then
        /// seeds the new item with the cached AnOut and relay flags, so items created after those
        /// values arrived still show them. For example, relay flags false, false, true, false give
        /// RelayAssigned true.
        /// </summary>
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            IDataElementAddress address = dataItemBaseAddress;
            address[2].Index = 0;

            var baseItem = new LightClockDetailsDataItem(address);
            {
                baseItem.AnOutAssigned = _anOutAssigned;
                baseItem.RelayAssigned = _relayAssigned[0] || _relayAssigned[1] || _relayAssigned[2] || _relayAssigned[3];
            }

            return baseItem;
        }

        /// <summary>
        /// Writes the index to the CT2 light clock index element as a four-byte uint.
        /// </summary>
        protected override void SetCT2Index(ushort value)
        {
            App.CommunicationManager.SetDataElement(new DataElement(CT2House.LightClock.Index, BitConverter.GetBytes((uint)value)));
        }

        /// <summary>
        /// The base subscription runs first, then the CT2 steps and the run-on type subscription.
        /// Any exception is swallowed, so a failure partway through leaves the later steps not run.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                await base.Subscribe().ConfigureAwait(false);

                if (IsCT2)
                {
                    // On CT2 the event count is fixed at 24, and the data items are rebuilt to
                    // match before the dimmer list is sized.
                    MaxNbrOfEvents = 24;
                    UpdateDataItems();
                    
                    int currentBendpointChartItemsCount = LightClockDimmerGraphDataItems.Count;
                    // The dimmer list is trimmed or padded to 72 items. One Reset notification
                    // follows each batch rather than one per item.
                    int totalBendpointChartsItems = 72;
                    
                    if (currentBendpointChartItemsCount > totalBendpointChartsItems)
                    {
                        // Removes from the end down so lower indexes stay valid. For example, 80
                        // items lose indexes 79 through 72.
                        for (int index = currentBendpointChartItemsCount - 1; index >= totalBendpointChartsItems; index--)
                        {
                            LightClocksDimmerGraphDataItem item = LightClockDimmerGraphDataItems[index];
                            LightClockDimmerGraphDataItems.Remove(item);
                        }

                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }
                    else if (currentBendpointChartItemsCount < totalBendpointChartsItems)
                    {
                        for (int index = currentBendpointChartItemsCount; index < totalBendpointChartsItems; index++)
                        {
                            // Copies the template with the last component set to the schedule
                            // index. CreateDimmerDataItem sets it again from the list count, which
                            // equals index here because items are appended in order.
                            IDataElementAddress baseAddress = new DataElementAddress(_dimmerBaseAddressEntry);
                            baseAddress[baseAddress.Count - 1].Index = (ushort)index;
                            LightClocksDimmerGraphDataItem dataItem = CreateDimmerDataItem(baseAddress);
                            
                            LightClockDimmerGraphDataItems.Add(dataItem);
                        }

                        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    }

                    await SubscribeDimmer();
                }

                if (IsBreeder)
                {
                    await SubscribeRunOnType();
                }
            }
            catch (Exception) { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await base.Unsubscribe().ConfigureAwait(false);
                // Cleared before the awaits, so OnProgramTypeUpdated stops switching run-on
                // subscriptions while teardown runs.
                _rangesSubscribed = false;

                await App.CommunicationManager.Unsubscribe(new DataElementRange(_relayAssignedStartAddress, _relayAssignedEndAddress), Callback);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeStartDataElement, _timeStartEndAddress), Callback);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_relayOnOffDataElement, _relayOnOffEndAddress), Callback);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeRiseSetDataElement, _timeRiseSetEndAddress), Callback);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_dimPercentageDataElement, _dimPercentageEndAddress), Callback);

                // Both event lists are emptied once the event ranges are released.
                SortedEventsDataItems.Clear();
                EventsDataItems.Clear();

                await UnsubscribeDimmer();
                await UnsubscribeRunOnType();
            }
            catch { }
        }

        /// <summary>
        /// Guarded by _dimmerSubscribed so that repeated calls subscribe only once. The flag is set
        /// only after both subscriptions complete.
        /// </summary>
        public async Task SubscribeDimmer()
        {
            if (!_dimmerSubscribed)
            {
                // Start and end addresses are both rewritten so that each range stays within one
                // clock.
                _dimmerTimeStartDataElement[1].Index = ClockIndex;
                _dimmerTimeStartEndAddress[1].Index = ClockIndex;
                _dimmerDimPercentageDataElement[1].Index = ClockIndex;
                _dimmerDimPercentageEndAddress[1].Index = ClockIndex;
            
                await App.CommunicationManager.Subscribe(new DataElementRange(_dimmerTimeStartDataElement, _dimmerTimeStartEndAddress), Callback);
                await App.CommunicationManager.Subscribe(new DataElementRange(_dimmerDimPercentageDataElement, _dimmerDimPercentageEndAddress), Callback);
                _dimmerSubscribed = true;
            }
        }

        public async Task UnsubscribeDimmer()
        {
            if (_dimmerSubscribed)
            {
                // The flag is cleared first, and both graph lists are emptied before the ranges
                // are released.
                _dimmerSubscribed = false;
                
                LightClockDimmerGraphDataItems.Clear();
                DimmerSortedEventsDataItems.Clear();
                
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_dimmerTimeStartDataElement, _dimmerTimeStartEndAddress), Callback);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_dimmerDimPercentageDataElement, _dimmerDimPercentageEndAddress), Callback);
            }
        }

        /// <summary>
        /// async void: callers such as OnCounterChanged carry on before resubscription finishes. It
        /// unsubscribes only when currently subscribed, then always subscribes again with the
        /// current ClockIndex.
        /// </summary>
        public async void ResubscribeDimmerRanges()
        {
            if (_dimmerSubscribed)
            {
                _dimmerSubscribed = false;

                await App.CommunicationManager.Unsubscribe(new DataElementRange(_dimmerTimeStartDataElement, _dimmerTimeStartEndAddress), Callback);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_dimmerDimPercentageDataElement, _dimmerDimPercentageEndAddress), Callback);
            }

            await SubscribeDimmer();
        }

        /// <summary>
        /// Clears the cached feed clock flags and the SeparateSexes value before subscribing, so
        /// DisplayRunOnType reflects only values received from this subscription. The male, winch
        /// and standard feed clock counts and SeparateSexes are subscribed only on CT2, which is
        /// when FeedClockConditionMet reads them.
        /// </summary>
        public async Task SubscribeRunOnType()
        {
            if (!_runOnTypeSubscribed)
            {
                _femaleFeedClocksInstalled = false;
                _maleFeedClocksInstalled = false;
                _feedWinchClocksInstalled = false;
                _standardFeedClocksInstalled = false;
                _ct2FeedSeparatedBySexes = null;

                await App.CommunicationManager.Subscribe(_runOnTypeDataElement.Address, Callback);
                await App.CommunicationManager.Subscribe(House.FactoryFemaleFeedClock.NumberOf, Callback);
                
                if (IsCT2)
                {
                    await App.CommunicationManager.Subscribe(House.FactoryMaleFeedClock.NumberOf, Callback);
                    await App.CommunicationManager.Subscribe(House.FactoryFeedWinchClock.NumberOf, Callback);
                    await App.CommunicationManager.Subscribe(House.FactoryFeedClock.NumberOf, Callback);
                    await App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                }

                _runOnTypeSubscribed = true;
            }
        }

        /// <summary>
        /// Mirrors SubscribeRunOnType. Which CT2 elements are released depends on IsCT2 at the time
        /// of this call.
        /// </summary>
        public async Task UnsubscribeRunOnType()
        {
            if (_runOnTypeSubscribed)
            {
                _runOnTypeSubscribed = false;
                
                await App.CommunicationManager.Unsubscribe(_runOnTypeDataElement.Address, Callback);
                await App.CommunicationManager.Unsubscribe(House.FactoryFemaleFeedClock.NumberOf, Callback);
                
                if (IsCT2)
                {
                    await App.CommunicationManager.Unsubscribe(House.FactoryMaleFeedClock.NumberOf, Callback);
                    await App.CommunicationManager.Unsubscribe(House.FactoryFeedWinchClock.NumberOf, Callback);
                    await App.CommunicationManager.Unsubscribe(House.FactoryFeedClock.NumberOf, Callback);
                    await App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                }
            }
        }

        public override void Sort()
        {
            // Orders events by TimeStart and keeps the first NbrOfEvents of them. For example,
            // start times 900, 300 and 600 with NbrOfEvents 2 give 300, 600. With no items,
            // SortedEventsDataItems is left unchanged.
            List<ClockDetailsDataItemBase> sortedItems = EventsDataItems.OrderBy(dataItem => dataItem.TimeStart).ToList();
            List<ClockDetailsDataItemBase> clockDetailsDataItems = new List<ClockDetailsDataItemBase>();
            
            if (sortedItems.Count > 0)
            {
                for (int i = 0; i < NbrOfEvents.GetValue(); i++)
                {
                    clockDetailsDataItems.Add(sortedItems[i]);
                }

                // A new collection instance is assigned and PropertyChanged is raised by name, so
                // bound views pick up the replacement.
                SortedEventsDataItems = new ObservableCollection<ClockDetailsDataItemBase>(clockDetailsDataItems);
                OnPropertyChanged("SortedEventsDataItems");
            }
        }

        /// <summary>
        /// Dispatches each incoming element by address. Elements this class owns are handled here;
        /// all others go to the base class and to every dimmer graph item.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and elements that fail CheckHouseAddressing skip the dispatch but not
            // the end-of-batch refresh below.
            if (dataElement.Value?.Length > 0 && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress address = dataElement.Address;

                if (DataElementAddress.AreEqual(address, _anOutAssignedAddress))
                {
                    // Any non-zero AnOut value counts as assigned, and the flag is copied to every
                    // event item.
                    _anOutAssigned = false;
                    
                    if (BitConverter.ToUInt32(dataElement.Value, 0) > 0)
                    {
                        _anOutAssigned = true;
                    }
                    
                    foreach (ClockDetailsDataItemBase dataItem in EventsDataItems)
                    {
                        dataItem.AnOutAssigned = _anOutAssigned;
                    }
                }
                else if (DataElementAddress.AreEqual(address, _currentBendpointDayAddress))
                {
                    // Stored in the field directly, so no PropertyChanged is raised for
                    // CurrentBendpointIndex.
                    _currentBendpointIndex = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    // A count of zero for this clock type triggers ClockDataHasChanged; other
                    // counts are ignored.
                    if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else if (DataElementAddress.AreEqual(address, DimmerNbrOfEventsAddress))
                {
                    // The dimmer counter both resizes the graph item list and resubscribes the
                    // dimmer ranges.
                    _dimmerNbrOfEvents = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnCounterChanged(dataElement);
                }
                else if (DataElementAddress.AreEqual(address, _relayAssignedStartAddress, 0, 2) && 
                         address[2].Identifier == 276)
                {
                    // The address matched the relay assignment start by a partial comparison over
                    // components 0 and 2, with identifier 276 in component 2. That component's
                    // index picks the relay flag, and indexes of 4 or more are ignored. For
                    // example, index 2 with value 1 sets _relayAssigned[2], so every item's
                    // RelayAssigned becomes true.
                    int rNumber = address[2].Index;

                    if (rNumber < 4)
                    {
                        _relayAssigned[rNumber] = BitConverter.ToUInt32(dataElement.Value, 0) != 0;

                        foreach (ClockDetailsDataItemBase dataItem in EventsDataItems)
                        {
                            dataItem.RelayAssigned = _relayAssigned[0] || _relayAssigned[1] || _relayAssigned[2] || _relayAssigned[3];
                        }
                    }
                }
                else if (DataElementAddress.AreEqual(address, _runOnTypeDataElement.Address))
                {
                    // Set on the field, not through the setter, so the value is not sent back to
                    // the device.
                    _runOnType = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnPropertyChanged(nameof(RunOnType));
                }
                else if (DataElementAddress.AreEqual(address, House.FactoryFemaleFeedClock.NumberOf))
                {
                    // Each feed clock count matters only as zero or non-zero, and DisplayRunOnType
                    // is re-raised after each update.
                    _femaleFeedClocksInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    OnPropertyChanged(nameof(DisplayRunOnType));
                }
                else if (DataElementAddress.AreEqual(address, House.FactoryMaleFeedClock.NumberOf))
                {
                    _maleFeedClocksInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    OnPropertyChanged(nameof(DisplayRunOnType));
                }
                else if (DataElementAddress.AreEqual(address, House.FactoryFeedWinchClock.NumberOf))
                {
                    _feedWinchClocksInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    OnPropertyChanged(nameof(DisplayRunOnType));
                }
                else if (DataElementAddress.AreEqual(address, House.FactoryFeedClock.NumberOf))
                {
                    _standardFeedClocksInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    OnPropertyChanged(nameof(DisplayRunOnType));
                }
                else if (DataElementAddress.AreEqual(address, CT2House.FeedManagement.SeparateSexes))
                {
                    // Reads the first byte as a boolean, so any non-zero byte counts as separated.
                    _ct2FeedSeparatedBySexes = BitConverter.ToBoolean(dataElement.Value, 0);
                    OnPropertyChanged(nameof(DisplayRunOnType));
                }
                else
                {
                    // Event and dimmer schedule values end up here. The base class updates the
                    // event items, and each dimmer item is offered the element through TryUpdate
                    // along with the CT2 flag.
                    base.Callback(dataElement, first, last);

                    foreach (LightClocksDimmerGraphDataItem dataItem in LightClockDimmerGraphDataItems)
                    {
                        dataItem.TryUpdate(dataElement, IsCT2);
                    }
                }
            }

            // Sorting and the chart refresh happen once per batch, on the element flagged last.
            if (!last)
            {
                return;
            }
            
            Sort();
            
            // Chart updates are marshalled to the UI thread, and an ObjectDisposedException raised
            // there is ignored.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    _onOffChart.SetLightClockOnOffData(EventsDataItems.ToList());

                    // Dimmer data is pushed only when dimmer items exist.
                    if (LightClockDimmerGraphDataItems.Count > 0)
                    {
                        _onOffChart.SetDimmerDataNoLayout(LightClockDimmerGraphDataItems.ToList());
                    }
                }
                catch (ObjectDisposedException) { }
            });
        }
        
        /// <summary>
        /// Resizes the dimmer item list to the counter value. For example, 5 items and a counter of
        /// 3 removes indexes 4 and 3, while 2 items and a counter of 4 appends items for indexes 2
        /// and 3. One Reset is raised per resize, and the dimmer ranges are always resubscribed,
        /// even when the size is unchanged.
        /// </summary>
        internal void OnCounterChanged(IDataElement dataElement)
        {
            int current = LightClockDimmerGraphDataItems.Count;
            int newValue = BitConverter.ToInt32(dataElement.Value, 0);

            if (current > newValue)
            {
                for (int i = current - 1; i >= newValue; i--)
                {
                    LightClocksDimmerGraphDataItem item = LightClockDimmerGraphDataItems[i];
                    LightClockDimmerGraphDataItems.Remove(item);
                }

                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            else if (current < newValue)
            {
                for (int index = current; index < newValue; index++)
                {
                    IDataElementAddress baseAddress = new DataElementAddress(_dimmerBaseAddressEntry);
                    baseAddress[baseAddress.Count - 1].Index = (ushort)index;                          
                    LightClocksDimmerGraphDataItem dataItem = CreateDimmerDataItem(baseAddress);
                    
                    LightClockDimmerGraphDataItems.Add(dataItem);
                }
                
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
            
            ResubscribeDimmerRanges();
        }

        /// <summary>
        /// A program type update changes the run-on subscription only while the ranges are
        /// subscribed: it is switched on for breeders and off otherwise. Each call does nothing if
        /// already in that state, because of its flag.
        /// </summary>
        protected override async void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (_rangesSubscribed)
            {
                if (IsBreeder)
                {
                    await SubscribeRunOnType();
                }
                else
                {
                    await UnsubscribeRunOnType();
                }
            }

            // DisplayRunOnType depends on IsBreeder, so it is re-raised only when the program type
            // actually changed.
            if (programTypeChanged)
            {
                OnPropertyChanged(nameof(DisplayRunOnType));
            }
        }
        
        /// <summary>
        /// Modifies and returns the given address object. The last component is set to the current
        /// list count, so this must be called just before the item is appended for the index to
        /// match the item's position.
        /// </summary>
        private LightClocksDimmerGraphDataItem CreateDimmerDataItem(IDataElementAddress baseAddress)
        {
            IDataElementAddress address = baseAddress;
            
            baseAddress[2].Index = 0;                         // All clock bendpoints, index 0 its always bendpoint 1 on each clock
            baseAddress[address.Count - 1].Index = (ushort)LightClockDimmerGraphDataItems.Count;
            
            return new LightClocksDimmerGraphDataItem(baseAddress);
        }
    }
}
