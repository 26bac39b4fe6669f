/*
 * Keeps a mortality history view model in step with controller data by subscribing to either a day
 * or a week history through App.CommunicationManager and turning incoming data elements into
 * per-entry items. SubscribeToDayDataElements and SubscribeToWeekDataElements pick the mode and
 * rebuild the address fields, then call Subscribe. Subscribe registers the counter, separate-sexes
 * and enabled addresses plus six entry ranges that ReInitRanges builds from those same fields.
 * Callback routes each update to the counter, a flag or the item at the entry index. On CT2 houses
 * subscription waits for the program type, with _awaitingProgramType and _couldNotSubscribeBefore
 * linking OnHouseTypeUpdated, Subscribe and OnProgramTypeUpdated, while the carousel methods show
 * the Week tab only for breeders and the Graph tab only for CT3.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Valroza.CT3.UI.Application.Model;
using static Valroza.CT3.UI.Application.Model.Addresses;
using static Valroza.CT3.UI.Application.Model.Addresses.CT2House;
using Xamarin.Forms;
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// Provides a class for data about history on Mortality
    /// </summary>
    public class HistoryProductionMortalityData : HistoryProductionDataBase
    {
        #region Private Data

        /// <summary>
        /// Backing field for ColumnWidth; it starts as GridLength.Auto, so the column sizes to its
        /// content until a width is set.
        /// </summary>
        private GridLength _columnWidth = GridLength.Auto;
        /// <summary>
        /// Full address container for household day number element
        /// </summary>
        private IDataElementAddress _dayNumberDataElement;

        /// <summary>
        /// Full end address for day number element
        /// </summary>
        private IDataElementAddress _dayNumberEndAddress;

        /// <summary>
        /// Full address container for dead element
        /// </summary>
        private IDataElementAddress _deadDataElement;

        /// <summary>
        /// Full end address for dead element
        /// </summary>
        private IDataElementAddress _deadEndAddress;

        /// <summary>
        /// Full address container for culled misc element
        /// </summary>
        private IDataElementAddress _culledDataElement;

        /// <summary>
        /// Full end address for culled element
        /// </summary>
        private IDataElementAddress _culledEndAddress;

        /// <summary>
        /// Full address container for total element
        /// </summary>
        private IDataElementAddress _totalDataElement;

        /// <summary>
        /// Full end address for total element
        /// </summary>
        private IDataElementAddress _totalEndAddress;

        /// <summary>
        /// Full address container for male element
        /// </summary>
        private IDataElementAddress _maleDataElement;

        /// <summary>
        /// Full end address for male element
        /// </summary>
        private IDataElementAddress _maleEndAddress;

        /// <summary>
        /// Full address container for female element
        /// </summary>
        private IDataElementAddress _femaleDataElement;

        /// <summary>
        /// Full end address for female element
        /// </summary>
        private IDataElementAddress _femaleEndAddress;

        /// <summary>
        /// Whether or not the device is in landscape
        /// </summary>
        private bool _inLandscape = false;

        /// <summary>
        /// Holds the address to if mortality is enabled on this device
        /// </summary>
        private IDataElementAddress _mortalityEnabledAddress;

        /// <summary>
        /// Whether or not this is set to the week history
        /// </summary>
        private bool _weekDataIsSubscribed;

        /// <summary>
        /// Whether or not this is set to the day history
        /// </summary>
        private bool _dayDataIsSubscribed;

        /// <summary>
        /// Whether or not we are currently subscribed
        /// </summary>
        private bool _actuallySubscribed;

        /// <summary>
        /// whether or not we need to wait for the house type
        /// </summary>
        private bool _awaitingProgramType;

        /// <summary>
        /// whether or not the subscription was attempted without waiting for program type
        /// </summary>
        private bool _couldNotSubscribeBefore;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public HistoryProductionMortalityData() : base(Addresses.House.MortalityManagement.History.NextEntry)
        {
            // The carousel is filled here, so the Day, Week and Graph tabs exist before any
            // subscription; UpdateCarouselItems then trims them using IsBreeder and IsCT3 as they
            // stand at construction.
            InitCarouselItems();
            HistoryAdressPartNumber = 1;
            // With neither mode selected and nothing subscribed, the first call to either
            // SubscribeTo method passes its early return and skips the Unsubscribe of the other
            // mode.
            _dayDataIsSubscribed = false;
            _weekDataIsSubscribed = false;
            _actuallySubscribed = false;
            // Day is the default label, matching the first carousel tab.
            ResourceText = AppResources.History_Production_DayText;
            
        }
        #endregion


        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; } = null;
        /// <summary>
        /// Gets the resource text for day
        /// </summary>
        public string DayResourceText { get { return AppResources.History_Production_DayText; } }


        /// <summary>
        /// Gets the resource text for total
        /// </summary>
        public string TotalResourceText { get { return AppResources.History_Production_Water_TotalText; } }


        /// <summary>
        /// Gets the resource text for dead
        /// </summary>
        public string DeadResourceText { get { return AppResources.History_Production_Mortality_DeadText; } }

        /// <summary>
        /// Gets the resource text for culled misc
        /// </summary>
        public string CulledResourceText { get { return AppResources.History_Production_Mortality_CulledText; } }

        /// <summary>
        /// Gets the resource text for house average
        /// </summary>
        public string HouseResourceText { get { return AppResources.History_Production_Mortality_HouseText; } }


        /// <summary>
        /// Gets the resource text for Male average
        /// </summary>
        public string MaleResourceText { get { return AppResources.History_Production_Mortality_MaleText; } }


        /// <summary>
        /// Gets the resource text for Female average
        /// </summary>
        public string FemaleResourceText { get { return AppResources.History_Production_Mortality_FemaleText; } }
        
        /// <summary>
        /// Gets if separate sexes are currently installed
        /// </summary>
        public bool SeparateSexesInstalled { get; internal set; }

        /// <summary>
        /// Gets or sets whether or not this device is in landscape
        /// </summary>
        public bool InLandscape
        {
            get
            {
                return _inLandscape;
            }
            set
            {
                // Raises PropertyChanged only on a real change. Items receive _inLandscape only
                // when they are created, in CreateDataItem or the SubscribeTo methods, so changing
                // this does not reach items that already exist.
                if (value == _inLandscape) { return; }
                _inLandscape = value;
                OnPropertyChanged(nameof(InLandscape));
            }
        }

        public GridLength ColumnWidth
        {
            get { return _columnWidth; }
            set
            {
                // GridLength.Equals compares both the value and the unit type, so setting the same
                // width again raises no PropertyChanged.
                if (this._columnWidth.Equals(value))
                    return;

                _columnWidth = value;
                OnPropertyChanged(nameof(ColumnWidth));
            }
        }

        /// <summary>
        /// Subscribe to day data elements on this collection
        /// </summary>
        public async Task SubscribeToDayDataElements()
        {
            // A repeat call does nothing while day mode is selected, even after a direct
            // Unsubscribe has dropped the subscription; only UnsubscribeAndLeave clears this flag
            // so that a later call rebuilds.
            if (_dayDataIsSubscribed) { 
                return; 
            }
            
            // This must run before the address fields below are overwritten, while
            // SubscriptionAddresses still lists the week subscription that Unsubscribe releases.
            if (_weekDataIsSubscribed)
            {
                await Unsubscribe();
                _weekDataIsSubscribed = false;
            }

            ResourceText = AppResources.History_Production_DayText;

            // Items of the old mode are disposed and replaced by an empty list; entries are
            // created again later through OnCounterChanged.
            foreach (HistoryProductionDataItemBase item in HistoryDataItems) { item.Dispose(); }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            // The return value is ignored here; when CounterAddress already matches, the entry
            // fields keep their earlier values.
            SetDayAddresses();

            // The today's-values item uses the live-values root, passing true where history
            // entries from CreateDataItem pass false, plus the current landscape state.
            TodaysValuesDataItem = new HistoryProductionMortalityDataItem(TodaysValueAddress, 4, true, _inLandscape);

            _mortalityEnabledAddress = new DataElementAddress(Addresses.House.MortalityManagement.Enabled);
            // Subscribe and Unsubscribe both work from this list, so it must be set before
            // Subscribe is awaited below.
            SubscriptionAddresses = new List<IDataElementAddress>() { CounterAddress, Addresses.House.MortalityManagement.SeparateSexes, _mortalityEnabledAddress };

            // On CT2 houses the entry count is set directly instead of waiting for a counter
            // value: a CT2 breeder gets 7 day entries and any other CT2 house gets 60.
            if (IsCT2 && IsBreeder)
            {
                OnCounterChanged(7);
            }
            else if (IsCT2)
            {
                OnCounterChanged(60);
            }

            // Set before Subscribe, which reads this flag to decide whether to run SetDayAddresses
            // again and whether to choose 7 items over 60.
            _dayDataIsSubscribed = true;
            await Subscribe();
        }

        /// <summary>
        /// Sets the day addresses and returns whether or not it refreshed data
        /// </summary>
        /// <returns>True if the addresses were set, false if they were already in use</returns>
        private bool SetDayAddresses()
        {
            // TodaysValueAddress is reassigned before the early returns, so it is set on both
            // outcomes.
            TodaysValueAddress = new DataElementAddress(Addresses.House.MortalityManagement.History.TodaysValues.Root);

            // CT2 breeders read their history from the CT2House address tree and every other house
            // from the House tree; both branches fill the same fields in the same order.
            if (IsCT2 && IsBreeder)
            {
                // When CounterAddress already equals this tree's NumberOf address, the fields are
                // left alone, and false tells Subscribe not to rebuild its list or clear its
                // items.
                if (DataElementAddress.AreEqual(CounterAddress, Addresses.CT2House.MortalityManagement.History.NumberOf, false)) { return false; }

                HistoryCounterAddress = new DataElementAddress(Addresses.CT2House.MortalityManagement.History.NumberOf);
                HistoryEntryBaseAddress = new DataElementAddress(Addresses.CT2House.MortalityManagement.History.HistoryEntry.Root);

                _dayNumberDataElement = Addresses.CT2House.MortalityManagement.History.HistoryEntry.Age;
                // Each start and end pair becomes one range in ReInitRanges; CreateRangeEndAddress
                // derives the end from the start using the argument 3.
                _dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, 3);
                _deadDataElement = Addresses.CT2House.MortalityManagement.History.HistoryEntry.Dead;
                _deadEndAddress = DataElementAddress.CreateRangeEndAddress(_deadDataElement, 3);
                _culledDataElement = Addresses.CT2House.MortalityManagement.History.HistoryEntry.Culled;
                _culledEndAddress = DataElementAddress.CreateRangeEndAddress(_culledDataElement, 3);
                _totalDataElement = Addresses.CT2House.MortalityManagement.History.HistoryEntry.Total;
                _totalEndAddress = DataElementAddress.CreateRangeEndAddress(_totalDataElement, 3);
                _maleDataElement = Addresses.CT2House.MortalityManagement.History.HistoryEntry.Males;
                _maleEndAddress = DataElementAddress.CreateRangeEndAddress(_maleDataElement, 3);
                _femaleDataElement = Addresses.CT2House.MortalityManagement.History.HistoryEntry.Females;
                _femaleEndAddress = DataElementAddress.CreateRangeEndAddress(_femaleDataElement, 3);
            }
            else
            {
                // Same check as the CT2 branch, against the House tree's NumberOf address.
                if (DataElementAddress.AreEqual(CounterAddress, Addresses.House.MortalityManagement.History.NumberOf, false)) { return false; }

                HistoryCounterAddress = new DataElementAddress(Addresses.House.MortalityManagement.History.NumberOf);
                HistoryEntryBaseAddress = new DataElementAddress(Addresses.House.MortalityManagement.History.HistoryEntry.Root);

                _dayNumberDataElement = Addresses.House.MortalityManagement.History.HistoryEntry.Age;
                _dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, 3);
                _deadDataElement = Addresses.House.MortalityManagement.History.HistoryEntry.Dead;
                _deadEndAddress = DataElementAddress.CreateRangeEndAddress(_deadDataElement, 3);
                _culledDataElement = Addresses.House.MortalityManagement.History.HistoryEntry.Culled;
                _culledEndAddress = DataElementAddress.CreateRangeEndAddress(_culledDataElement, 3);
                _totalDataElement = Addresses.House.MortalityManagement.History.HistoryEntry.Total;
                _totalEndAddress = DataElementAddress.CreateRangeEndAddress(_totalDataElement, 3);
                _maleDataElement = Addresses.House.MortalityManagement.History.HistoryEntry.Males;
                _maleEndAddress = DataElementAddress.CreateRangeEndAddress(_maleDataElement, 3);
                _femaleDataElement = Addresses.House.MortalityManagement.History.HistoryEntry.Females;
                _femaleEndAddress = DataElementAddress.CreateRangeEndAddress(_femaleDataElement, 3);
            }
            return true;
        }


        /// <summary>
        /// Subscribe to week data elements on this collection
        /// </summary>
        public async Task SubscribeToWeekDataElements()
        {
            if (_weekDataIsSubscribed) { return; }
            // Day mode is released while SubscriptionAddresses still holds its addresses, before
            // the fields are switched to the week tree.
            if (_dayDataIsSubscribed)
            {
                await Unsubscribe();
                _dayDataIsSubscribed = false;
            }

            ResourceText = AppResources.History_Production_WeekText;

            foreach (HistoryProductionDataItemBase item in HistoryDataItems) { item.Dispose(); }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            // Week mode uses one address tree for every house kind and has no equality check, so
            // these fields are always reassigned.
            HistoryCounterAddress = new DataElementAddress(Addresses.House.MortalityManagement.HistoryWeek.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Root);

            TodaysValueAddress = new DataElementAddress(Addresses.House.MortalityManagement.HistoryWeek.TodaysValues.Root);

            _dayNumberDataElement = Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Age;
            _dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, 3);
            _deadDataElement = Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Dead;
            _deadEndAddress = DataElementAddress.CreateRangeEndAddress(_deadDataElement, 3);
            _culledDataElement = Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Culled;
            _culledEndAddress = DataElementAddress.CreateRangeEndAddress(_culledDataElement, 3);
            _totalDataElement = Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Total;
            _totalEndAddress = DataElementAddress.CreateRangeEndAddress(_totalDataElement, 3);
            _maleDataElement = Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Males;
            _maleEndAddress = DataElementAddress.CreateRangeEndAddress(_maleDataElement, 3);
            _femaleDataElement = Addresses.House.MortalityManagement.HistoryWeek.HistoryEntry.Females;
            _femaleEndAddress = DataElementAddress.CreateRangeEndAddress(_femaleDataElement, 3);


            // Only the two SubscribeTo methods and UnsubscribeAndLeave read or write this flag;
            // Subscribe decides its path from the day flag alone.
            _weekDataIsSubscribed = true;

            TodaysValuesDataItem = new HistoryProductionMortalityDataItem(TodaysValueAddress, 4, true, _inLandscape);

            _mortalityEnabledAddress = new DataElementAddress(Addresses.House.MortalityManagement.Enabled);
            SubscriptionAddresses = new List<IDataElementAddress>() { CounterAddress, Addresses.House.MortalityManagement.SeparateSexes, _mortalityEnabledAddress };

            // On CT2 houses the week entry count is fixed at 60, whether or not the house is a
            // breeder.
            if (IsCT2)
            {
                OnCounterChanged(60);
            }

            await Subscribe();
        }

        /// <summary>
        /// Each history entry item gets false where TodaysValuesDataItem gets true, and it captures
        /// the landscape state at creation.
        /// </summary>
        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            return new HistoryProductionMortalityDataItem(baseAddress, 4, false, _inLandscape);
        }

        /// <summary>
        /// Subscribe to the data in the application model
        /// </summary>
        public override async Task Subscribe()
        {
            // Any exception is caught and answered with Unsubscribe, which clears
            // _actuallySubscribed so a later call can try again.
            try
            {
                // On a CT2 house the subscription is put off until the program type is known; the
                // second flag tells OnProgramTypeUpdated to call Subscribe once it arrives.
                if (_awaitingProgramType)
                {
                    _couldNotSubscribeBefore = true;
                    return;
                }

                if (_actuallySubscribed)
                {
                    return;
                }

                // Set before any await, so a second call made while this one is still waiting
                // returns at the check above instead of subscribing twice.
                _actuallySubscribed = true;

                // In day mode SetDayAddresses runs again in case IsCT2 or IsBreeder changed after
                // the mode was chosen. The subscription list is rebuilt and stale items disposed
                // only if the addresses were replaced.
                if (_dayDataIsSubscribed && SetDayAddresses())
                {
                    SubscriptionAddresses = new List<IDataElementAddress>() { CounterAddress, Addresses.House.MortalityManagement.SeparateSexes, _mortalityEnabledAddress};
                    foreach (HistoryProductionDataItemBase item in HistoryDataItems) { item.Dispose(); }
                    HistoryDataItems.Clear();
                }
                if (IsCT2)
                {
                    // Despite its name, this holds the target item count: 60 by default and 7 for
                    // a CT2 breeder in day mode, while a CT2 breeder in week mode still gets 60.
                    int counterAddress = 60;
                    if (_dayDataIsSubscribed && IsBreeder)
                    {
                        counterAddress = 7;
                    }
                    if (HistoryDataItems.Count != counterAddress)
                    {
                        if (HistoryDataItems.Count == 0)
                        {
                            foreach (HistoryProductionDataItemBase item in HistoryDataItems) { item.Dispose(); }
                            HistoryDataItems.Clear();
                        }
                        // OnCounterChanged receives the target count directly, so items are built
                        // without a counter update from the controller.
                        OnCounterChanged(counterAddress);
                    }
                    // On CT2 houses the today's-values item is taken out of SortedDataItems,
                    // leaving only history entries in the sorted view.
                    if (SortedDataItems.Contains(TodaysValuesDataItem))
                    {
                        SortedDataItems.Remove(TodaysValuesDataItem);
                    }
                }
                // Registers Callback for the counter, separate-sexes and enabled addresses; the
                // returned flag is not checked.
                bool success = await App.CommunicationManager.Subscribe(SubscriptionAddresses, Callback);

                //Subscribe to Ranges
                await SubscribeRanges();
            }
            catch(Exception e) { await Unsubscribe(); return; }
        }

        public override async Task SubscribeRanges()
        {
            // Ranges are rebuilt from the current fields before every range subscription, so a
            // mode switch or a new SetDayAddresses result takes effect here.
            ReInitRanges();
            await base.SubscribeRanges();
        }

        public override async Task UnsubscribeRanges()
        {
            await base.UnsubscribeRanges();
        }

        protected override void ReInitRanges()
        {
            // ClearRanges drops the previous mode's ranges, so only these six are registered, in
            // the order day number, dead, culled, total, male and female.
            ClearRanges();
            AddRange(new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress));
            AddRange(new DataElementRange(_deadDataElement, _deadEndAddress));
            AddRange(new DataElementRange(_culledDataElement, _culledEndAddress));
            AddRange(new DataElementRange(_totalDataElement, _totalEndAddress));
            AddRange(new DataElementRange(_maleDataElement, _maleEndAddress));
            AddRange(new DataElementRange(_femaleDataElement, _femaleEndAddress));

        }

        /// <summary>
        /// Unsubscribe to the data from the application model
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                // Only a live subscription is released. The flag is cleared before any await, so
                // overlapping calls unsubscribe once, and it stays false even if an exception is
                // swallowed below.
                if (_actuallySubscribed)
                {
                    _actuallySubscribed = false;
                    await UnsubscribeRanges();

                    // Ranges are released first, then the same SubscriptionAddresses and Callback
                    // that Subscribe registered.
                    bool success = await App.CommunicationManager.Unsubscribe(SubscriptionAddresses, Callback);
                }
            }
            catch (Exception e) { return; }
        }

        /// <summary>
        /// Unsubscribes and resets the day, week and program type state
        /// </summary>
        public async Task UnsubscribeAndLeave()
        {
            // Clearing both mode flags makes the next SubscribeTo call do a full rebuild, and
            // clearing the program-type flags drops any deferred Subscribe, so
            // OnProgramTypeUpdated will not resubscribe.
            await Unsubscribe();
            _dayDataIsSubscribed = false;
            _weekDataIsSubscribed = false;
            _awaitingProgramType = false;
            _couldNotSubscribeBefore = false;
        }

        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            // Each house type update marks a CT2 house as waiting before the base handler runs, so
            // any Subscribe call from here until OnProgramTypeUpdated is deferred; for other
            // houses the flag is cleared.
            _awaitingProgramType = IsCT2;
            base.OnHouseTypeUpdated(houseTypeChanged);
        }

        /// <summary>
        /// As an async void handler, the caller does not wait for it; base.OnProgramTypeUpdated
        /// runs only after a deferred Subscribe has finished.
        /// </summary>
        protected override async void OnProgramTypeUpdated(bool programTypeChanged)
        {
            if (_awaitingProgramType)
            {
                // Cleared before Subscribe is awaited; otherwise Subscribe would see the flag and
                // defer itself again.
                _awaitingProgramType = false;
                if (_couldNotSubscribeBefore)
                {
                    _couldNotSubscribeBefore = false;
                    await Subscribe();
                }
            }
            base.OnProgramTypeUpdated(programTypeChanged);
        }

        /// <summary>
        /// Adds data items for the indexes from currentCount up to newCount
        /// and notifies that the collection was reset.
        /// </summary>
        /// <param name="currentCount">The index of the first item to add</param>
        /// <param name="newCount">The number of items after adding</param>
        private void AddItem(int currentCount, int newCount)
        {
            try
            {
                // Example: currentCount 2 and newCount 5 add entries with indexes 2, 3 and 4; if
                // currentCount is not below newCount, nothing is added but the Reset is still
                // raised.
                for (int i = currentCount; i < newCount; i++)
                {
                    // Each entry address is a copy of EntryBaseAddress whose last segment Index is
                    // set to the entry number, cast to ushort.
                    IDataElementAddress addr = new DataElementAddress(EntryBaseAddress);
                    addr[addr.Count - 1].Index = (ushort)i;
                    HistoryProductionDataItemBase dataItem = CreateDataItem(addr);
                    HistoryDataItems.Add(dataItem);
                }
            }
            catch (Exception e) { }
            // Raised even when an exception stopped the loop, so listeners see whatever items were
            // added before it.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Handles updating data from the server
        /// </summary>
        /// <param name="dataElement">The data returned from the server</param>
        /// <param name="first">Whether or not is the first element in the list of data elements</param>
        /// <param name="last">Whether or not is the last element in the list of data elements</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Elements with no value bytes or failing CheckHouseAddressing skip all handling here
            // but still reach base.Callback below.
            if ((dataElement.Value != null) && (dataElement.Value.Length > 0) && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                {
                    // ToInt32 reads four bytes from offset 0 in the platform's byte order, and the
                    // result becomes the new entry count.
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.MortalityManagement.SeparateSexes, false))
                {
                    // ToBoolean reads the first byte, where any nonzero byte means true.
                    SeparateSexesInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _mortalityEnabledAddress, false))
                {
                    bool mortalityEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
                    // Only a false value acts; true leaves the current history as it is.
                    if (!mortalityEnabled)
                    {
                        CurrentHistoryProductionIsInvalid();
                    }
                }
                else if (dataElement.Address[EntryBaseAddress.Count - 1].Index < HistoryDataItems.Count)
                {
                    HistoryDataItems[(int)dataElement.Address[EntryBaseAddress.Count - 1].Index].TryUpdate(dataElement, first, last);
                }
            }
            // Runs for every element, including the ones filtered out above.
            base.Callback(dataElement, first, last);
        }

        private void InitCarouselItems()
        {
            // Each tab's three images mark its own position as the active one.
            DayCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Day)
            {
                TabImage1 = "activeicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "inactiveicon.png",
                TitleResourceText = AppResources.History_Production_DayText
            };

            WeekCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Week)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "activeicon.png",
                TabImage3 = "inactiveicon.png",
                TitleResourceText = AppResources.History_Production_WeekText
            };

            // Graph uses the literal 2 as its id, where the other two tabs use
            // HistoryCarouselTabType values.
            GraphCarouselItem = new HistoryProductionCarouselItem(2)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "activeicon.png",
                TitleResourceText = AppResources.Graph
            };

            // Clearing first leaves each item in the collection once, in Day, Week, Graph order,
            // before UpdateCarouselItems drops the ones that do not apply.
            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);
            CarouselItems.Add(WeekCarouselItem);
            CarouselItems.Add(GraphCarouselItem);
            UpdateCarouselItems();
        }
        /// <summary>
        /// Edits CarouselItems in place: Week is kept or re-inserted only for breeders and Graph
        /// kept or appended only for CT3. Example: a non-breeder on CT3 ends with Day and Graph,
        /// each with Icon2Visible false and Icon3Visible true.
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool showIcon2;
            if (IsBreeder)
            {
                showIcon2 = true;
                if (!CarouselItems.Contains(WeekCarouselItem))
                {
                    // Insert at 1 places Week right after Day; Day is never removed by this
                    // method, so position 1 always exists.
                    CarouselItems.Insert(1, WeekCarouselItem);
                }
            }
            else
            {
                showIcon2 = false;
                if (CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Remove(WeekCarouselItem);
                }
            }

            bool showIcon3;
            if (IsCT3)
            {
                showIcon3 = true;
                if (!CarouselItems.Contains(GraphCarouselItem))
                {
                    CarouselItems.Add(GraphCarouselItem);
                }
            }
            else
            {
                showIcon3 = false;
                if (CarouselItems.Contains(GraphCarouselItem))
                {
                    CarouselItems.Remove(GraphCarouselItem);
                }
            }

            // Flags are set only on items still in the collection; removed items keep their
            // earlier values.
            foreach (HistoryProductionCarouselItem item in CarouselItems)
            {
                item.Icon2Visible = showIcon2;
                item.Icon3Visible = showIcon3;
            }
        }

        /// <summary>
        /// Builds a new collection with the same membership and order rules as UpdateCarouselItems
        /// and assigns it in one step, instead of editing the existing collection item by item.
        /// </summary>
        public void ReplaceCarouselItems()
        {
            bool showIcon2;
            bool showIcon3;
            ObservableCollection<HistoryProductionCarouselItem> carouselItems = new ObservableCollection<HistoryProductionCarouselItem>
                {DayCarouselItem};
            if (IsBreeder)
            {
                showIcon2 = true;
                carouselItems.Add(WeekCarouselItem);
            }
            else
            {
                showIcon2 = false;
            }

            if (IsCT3)
            {
                showIcon3 = true;
                carouselItems.Add(GraphCarouselItem);
            }
            else
            {
                showIcon3 = false;
            }

            // Only included items get new icon flags; a left-out Week or Graph item keeps its
            // earlier values.
            foreach (HistoryProductionCarouselItem item in carouselItems)
            {
                item.Icon2Visible = showIcon2;
                item.Icon3Visible = showIcon3;
            }

            // The previous collection instance is replaced, not modified.
            CarouselItems = carouselItems;
        }
    }
}
