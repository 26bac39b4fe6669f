/*
 * Egg production history model that moves one live subscription between three views: daily
 * history, weekly history, and egg counter runtime switch history. Each SubscribeTo method drops
 * whichever other view is active, disposes the old history items, points the inherited addresses
 * at the chosen view and then calls Subscribe. Subscribe registers two single addresses with the
 * communication manager, trims items on CT2 and then subscribes the history ranges. Unsubscribe
 * undoes these steps in reverse order. The three view flags and actuallySubscribed are shared
 * state that the subscribe methods, Callback and CreateDataItem all read. The class also builds
 * the carousel tabs and shows or hides them according to the breeder and CT3 flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3.Model.History
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Passes the NextEntry address to the base constructor. Everything else about which addresses
    /// are live is set later by one of the SubscribeTo methods.
    /// </summary>
    public class HistoryProductionEggProductionData : HistoryProductionDataBase
    {
        #region Private Fields

        /// <summary>
        /// Start of the Total range. SubscribeRanges and UnsubscribeRanges add it only for the day
        /// and week views, and the runtime switch view leaves it as an empty address.
        /// </summary>
        private IDataElementAddress _totalTodayDataElement;
        private IDataElementAddress _totalTodayEndAddress;
        /// <summary>
        /// The counter address and the factory egg counter count. The same list is handed to both
        /// Subscribe and Unsubscribe, and it is rebuilt only after the previous view has been
        /// unsubscribed.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// At most one of these three view flags is true after a SubscribeTo call, because each
        /// method clears the other two before it sets its own.
        /// </summary>
        bool weekDataIsSubscribed;
        bool dayDataIsSubscribed;

        bool EggRuntimeSwitchDataIsSubscribed;
        /// <summary>
        /// Read by SubscribeRanges and UnsubscribeRanges. Each SubscribeTo method sets it only
        /// after its Unsubscribe call, so that call still removes the ranges of the view being
        /// left.
        /// </summary>
        bool subscribingToEggRuntimeSwitch;
        /// <summary>
        /// Guards against subscribing or unsubscribing twice. It is set before the first await, so
        /// a second call made during that await returns at once.
        /// </summary>
        bool actuallySubscribed;
        #endregion

        /// <summary>
        /// Third carousel tab, given the literal id 2 and not a value of HistoryCarouselTabType.
        /// </summary>
        public HistoryProductionCarouselItem RuntimeSwitchItem;

        #region Constructor

        public HistoryProductionEggProductionData() : base(House.EggManagement.History.NextEntry)
        {
            // The tabs are built first, so UpdateCarouselItems already sees the breeder and CT3
            // flags when the object is created.
            InitCarouselItems();

            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;
            EggRuntimeSwitchDataIsSubscribed = false;
            actuallySubscribed = false;
            ResourceText = AppResources.History_Production_DayText;
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Resource string for the day of the production history.
        /// </summary>
        public string TotalResourceText
        {
            get
            {
                return AppResources.History_EggProduction_Day_TotalText;
            }
        }

        /// <summary>
        /// Resource string for hatching.
        /// </summary>
        public string HatchingHeaderText
        {
            get
            {
                return AppResources.History_EggProduction_Day_HatchingText;
            }
        }

        public HistoryProductionListViewItem SelectedHistoryProductionItem
        {
            get;
            set;
        }

        /// <summary>
        /// Set from the FactoryEggCounter.NumberOf value in Callback. A value of zero marks the
        /// current history as invalid.
        /// </summary>
        public int NumberOfEggCounters
        {
            get; private set;
        }
        public int NumberOfEggCounterSwitch
        {
            get; private set;
        }

        /// <summary>
        /// Subscription to the production day values.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public async System.Threading.Tasks.Task SubscribeToDayDataElements()
        {
            // A repeated call for a view that is already active does nothing. UnsubscribeAndLeave
            // clears this flag so the view can be built again.
            if (dayDataIsSubscribed)
            {
                return;
            }

            // Moving from another view removes the old ranges and addresses before any address
            // below is replaced.
            if (weekDataIsSubscribed || EggRuntimeSwitchDataIsSubscribed)
            {
                await this.Unsubscribe();
                weekDataIsSubscribed = false;
                EggRuntimeSwitchDataIsSubscribed = false;
            }

            // Cleared so that SubscribeRanges adds the Total range again for this view.
            subscribingToEggRuntimeSwitch = false;

            HistoryAdressPartNumber = 1;
            ResourceText = AppResources.History_Production_DayText;
            // The old items are disposed before the list is replaced, so no item from the previous
            // view stays attached.
            foreach (var item in HistoryDataItems)
            {
                item.Dispose();
            }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();
            HistoryCounterAddress = new DataElementAddress(House.EggManagement.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(House.EggManagement.History.HistoryEntry.Root);

            TodaysValueAddress = new DataElementAddress(House.EggManagement.History.TodaysValues.Root);

            // Age, Hatching and Total each get a start and end pair. The base class handles the
            // Age and Hatching pairs, and this class adds the Total pair in SubscribeRanges.
            DayNumberDataElement = new DataElementAddress(House.EggManagement.History.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);

            TodayDataElement = new DataElementAddress(House.EggManagement.History.HistoryEntry.Hatching);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            _totalTodayDataElement = new DataElementAddress(House.EggManagement.History.HistoryEntry.Total);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 3);

            // Today's values use the egg production item type, while CreateDataItem builds the
            // history entries.
            TodaysValuesDataItem = new HistoryProductionEggProductionDataItem(TodaysValueAddress, 4, true);
            _subscriptionAddresses = new List<IDataElementAddress> { CounterAddress, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggCounter.NumberOf };
            // Set before Subscribe so that the CT2 trimming in Subscribe checks the day limit of
            // 7.
            dayDataIsSubscribed = true;

            // On CT2 the item count is forced to 7 before subscribing. If the counter callback
            // later grows the list past 7, Subscribe rebuilds it with 7.
            if (IsCT2)
            {
                OnCounterChanged(7);
            }
            await Subscribe();
        }

        /// <summary>
        /// Subscription to the production week values.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public async System.Threading.Tasks.Task SubscribeToWeekDataElements()
        {
            // Same sequence as the day view, but it uses the HistoryWeek addresses and a CT2 limit
            // of 60.
            if (weekDataIsSubscribed)
            {
                return;
            }

            if (dayDataIsSubscribed || EggRuntimeSwitchDataIsSubscribed)
            {
                await this.Unsubscribe();
                dayDataIsSubscribed = false;
                EggRuntimeSwitchDataIsSubscribed = false;
            }

            subscribingToEggRuntimeSwitch = false;

            HistoryAdressPartNumber = 1;
            ResourceText = AppResources.History_Production_WeekText;
            foreach (var item in HistoryDataItems)
            {
                item.Dispose();
            }

            HistoryDataItems = new List<HistoryProductionDataItemBase>();
            HistoryCounterAddress = new DataElementAddress(House.EggManagement.HistoryWeek.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(House.EggManagement.HistoryWeek.HistoryEntry.Root);

            TodaysValueAddress = new DataElementAddress(House.EggManagement.HistoryWeek.TodaysValues.Root);
            
            DayNumberDataElement = new DataElementAddress(House.EggManagement.HistoryWeek.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);

            TodayDataElement = new DataElementAddress(House.EggManagement.HistoryWeek.HistoryEntry.Hatching);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);
            
            _totalTodayDataElement = new DataElementAddress(House.EggManagement.HistoryWeek.HistoryEntry.Total);
            _totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, 3);

            TodaysValuesDataItem = new HistoryProductionEggProductionDataItem(TodaysValueAddress, 4, true);
            _subscriptionAddresses = new List<IDataElementAddress> { CounterAddress , Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggCounter.NumberOf };

            weekDataIsSubscribed = true;

            if (IsCT2)
            {
                // On CT2 the week view is capped at 60 entries, and Subscribe enforces this again
                // after it registers.
                OnCounterChanged(60);
            }

            await Subscribe();
        }

        /// <summary>
        /// Subscription to the egg counter and runtime data elements.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public async System.Threading.Tasks.Task SubscribeToEggRuntimeDataElements()
        {
            // Same sequence as the other two views, but it reads the EggCounterSwitch history.
            // This view has no Total range and no CT2 cap.
            if(EggRuntimeSwitchDataIsSubscribed)
            {
                return;
            }

            if(weekDataIsSubscribed || dayDataIsSubscribed)
            {
                await this.Unsubscribe();
                dayDataIsSubscribed = false;
                weekDataIsSubscribed = false;
            }

            // Set to true so that SubscribeRanges and UnsubscribeRanges leave out the Total range
            // for this view.
            subscribingToEggRuntimeSwitch = true;


            HistoryAdressPartNumber = 1;
            ResourceText = AppResources.History_Production_DayText;
            foreach (var item in HistoryDataItems)
            {
                item.Dispose();
            }

            HistoryDataItems = new List<HistoryProductionDataItemBase>();
            HistoryCounterAddress = new DataElementAddress(House.EggCounterSwitch.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(House.EggCounterSwitch.History.HistoryEntry.Root);

            TodaysValueAddress = new DataElementAddress(House.EggCounterSwitch.History.TodaysValues.Root);

            // The counter, entry root and today's values addresses take HistoryIndex as the index
            // of their part HistoryAdressPartNumber. For example, HistoryIndex 2 writes index 2
            // into part 1 of all three addresses.
            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)this.HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)this.HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)this.HistoryIndex;

            DayNumberDataElement = new DataElementAddress(House.EggCounterSwitch.History.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, 3);

            TodayDataElement = new DataElementAddress(House.EggCounterSwitch.History.HistoryEntry.RuntimeToday);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, 3);

            // Empty addresses are used here, because the Total range is never added while
            // subscribingToEggRuntimeSwitch is true.
            _totalTodayDataElement = new DataElementAddress();
            _totalTodayEndAddress = new DataElementAddress();

            // Today's values for this view use the runtime switch item type, which matches what
            // CreateDataItem returns while this view's flag is set.
            TodaysValuesDataItem = new HistoryProductionEggRunTimeSwitchDataItem(TodaysValueAddress, 4, true);
            _subscriptionAddresses = new List<IDataElementAddress> { CounterAddress, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggCounter.NumberOf };

            // This flag is set before Subscribe, so CreateDataItem builds runtime switch items
            // for anything it creates during that call.
            EggRuntimeSwitchDataIsSubscribed = true;

            await Subscribe();
        }

        /// <summary>
        /// Returns a runtime switch item while that view is active and an egg production item
        /// otherwise. Both are created with 4 and false, while today's values items are created
        /// with true.
        /// </summary>
        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            if(EggRuntimeSwitchDataIsSubscribed)
                return new HistoryProductionEggRunTimeSwitchDataItem(baseAddress, 4, false);

            return new HistoryProductionEggProductionDataItem(baseAddress, 4, false);
        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Subscription to the egg production service.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public override async System.Threading.Tasks.Task Subscribe()
        {
            try
            {
                if (!actuallySubscribed)
                {
                    actuallySubscribed = true;
                    // Registers the counter and egg counter count addresses. Their values reach
                    // Callback, which can resize HistoryDataItems through OnCounterChanged.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                    if (IsCT2)
                    {
                        // On CT2, if the list has grown past the view's cap (for example, 10 items
                        // in the day view), every item is disposed and the list is rebuilt with 7.
                        // The week view does the same with 60.
                        if(dayDataIsSubscribed && HistoryDataItems.Count > 7)
                        {
                            foreach (var item in HistoryDataItems)
                            {
                                item.Dispose();
                            }

                            HistoryDataItems.Clear();
                            OnCounterChanged(7);
                        }
                        else if(weekDataIsSubscribed && HistoryDataItems.Count > 60)
                        {
                            foreach (var item in HistoryDataItems)
                            {
                                item.Dispose();
                            }

                            HistoryDataItems.Clear();
                            OnCounterChanged(60);
                        }

                        // On CT2, today's values are removed from the sorted list, so only history
                        // entries are shown.
                        if (SortedDataItems.Contains(TodaysValuesDataItem))
                        {
                            SortedDataItems.Remove(TodaysValuesDataItem);
                        }
                    }

                    // Ranges are subscribed last, after the item list has its final size.
                    await this.SubscribeRanges();
                }
            }
            catch (Exception)
            {
                // Cleared on any failure so that a later call to Subscribe tries again. The
                // exception itself is swallowed.
                actuallySubscribed = false;
                // Unable to subscribe.
            }
        }

        /// <summary>
        /// Subscription to ranges of production history data.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public override async System.Threading.Tasks.Task SubscribeRanges()
        {
            // The base ranges are rebuilt and the Total range is appended for the day and week
            // views, so each view subscribes its own set of ranges.
            ReInitRanges();

            // Add the total type.
            if (!subscribingToEggRuntimeSwitch)
                AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
            await base.SubscribeRanges();
        }

        /// <summary>
        /// Unsubscription from ranges of production history data.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public override async System.Threading.Tasks.Task UnsubscribeRanges()
        {
            // Builds the same range set as SubscribeRanges, so the unsubscribe request matches
            // what was subscribed for the current value of subscribingToEggRuntimeSwitch.
            ReInitRanges();

            // Add the total type.
            if (!subscribingToEggRuntimeSwitch)
                AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
            await base.UnsubscribeRanges();
        }

        /// <summary>
        /// Unsubscription from the egg production service.
        /// </summary>
        /// <returns>Task is finished.</returns>
        public override async System.Threading.Tasks.Task Unsubscribe()
        {
            try
            {
                if (actuallySubscribed)
                {
                    // Cleared before the awaits, so a failure inside them still leaves the object
                    // counting as unsubscribed.
                    actuallySubscribed = false;
                    // Ranges are removed before the single addresses, which is the reverse of the
                    // order used in Subscribe.
                    await UnsubscribeRanges();
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
                // Unable to unsubscribe.
            }
        }

        /// <summary>
        /// Also clears all three view flags, so the next SubscribeTo call fully rebuilds even the
        /// view that was last active.
        /// </summary>
        public async System.Threading.Tasks.Task UnsubscribeAndLeave()
        {
            await Unsubscribe();
            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;
            EggRuntimeSwitchDataIsSubscribed = false;
        }

        /// <summary>
        /// Callback for subscription to the egg production service.
        /// </summary>
        /// <param name="dataElement">New value.</param>
        /// <param name="first">Indicates if it is the first element in the list.</param>
        /// <param name="last">Indicates if it is the last element in the list.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Values that are null or empty, or that belong to another house addressing, are not
            // handled here but are still passed to the base callback.
            if ((dataElement.Value != null) && (dataElement.Value.Length > 0) &&
                (this.CheckHouseAddressing(dataElement)))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                {
                    // The counter value is read as a 32-bit integer from the first four bytes in
                    // machine byte order, and it sets how many history items exist.
                    this.OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggCounter.NumberOf, false))
                {
                    // If HistoryIndex points past the available counters, it falls back to the
                    // first one. For example, with 3 counters and HistoryIndex 3, the check 3 + 1
                    // > 3 is true, so HistoryIndex becomes 0.
                    NumberOfEggCounters = BitConverter.ToInt32(dataElement.Value, 0);
                    if (NumberOfEggCounters == 0) CurrentHistoryProductionIsInvalid();
                    else if (HistoryIndex + 1 > NumberOfEggCounters) HistoryIndex = 0;
                }
                else
                {
                    // Only addresses with at least 7 parts are treated as history entries. The
                    // index in part 5 selects the item, so an index of 2 updates
                    // HistoryDataItems[2]. Runtime switch items are not updated by this branch.
                    if (dataElement.Address.Count >= 7 && HistoryDataItems.Count != 0 && !EggRuntimeSwitchDataIsSubscribed)
                    {
                        HistoryDataItems[dataElement.Address[5].Index].TryUpdate(dataElement, first, last);
                    }
                }
            }

            // The base callback runs for every element, whether or not this class has handled it.
            base.Callback(dataElement, first, last);
        }


        #endregion


        private void InitCarouselItems()
        {
            // The active and inactive images mark which of the three tabs each item represents.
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

            RuntimeSwitchItem = new HistoryProductionCarouselItem(2)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "activeicon.png",
                TitleResourceText = AppResources.History_EggProduction_RuntimeSwitch_TabName
            };

            // All three tabs are added and UpdateCarouselItems then removes the ones the flags do
            // not allow, which keeps the order day, week, runtime switch.
            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);
            CarouselItems.Add(WeekCarouselItem);
            CarouselItems.Add(RuntimeSwitchItem);
            UpdateCarouselItems();
        }

        /// <summary>
        /// Changes the existing collection in place. The week tab goes back in at position 1, right
        /// after the day tab, and the runtime switch tab is appended at the end. Both visibility
        /// flags are then copied onto every remaining tab.
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool icon2visible;
            if (IsBreeder == true)
            {
                icon2visible = true;
                if (!CarouselItems.Contains(WeekCarouselItem)) CarouselItems.Insert(1, WeekCarouselItem);
            }
            else
            {
                icon2visible = false;
                if (CarouselItems.Contains(WeekCarouselItem)) CarouselItems.Remove(WeekCarouselItem);
            }

            bool icon3visible;
            if (IsCT3 == true)
            {
                icon3visible = true;
                if (!CarouselItems.Contains(RuntimeSwitchItem)) CarouselItems.Add(RuntimeSwitchItem);
            }
            else
            {
                icon3visible = false;
                if (CarouselItems.Contains(RuntimeSwitchItem)) CarouselItems.Remove(RuntimeSwitchItem);
            }

            foreach (var item in CarouselItems)
            {
                item.Icon2Visible = icon2visible;
                item.Icon3Visible = icon3visible;
            }
        }

        /// <summary>
        /// Builds a new collection in the order day, week, runtime switch and assigns it as a
        /// whole, instead of changing the current collection as UpdateCarouselItems does.
        /// </summary>
        public void ReplaceCarouselItems()
        {
            bool icon2visible;
            bool icon3visible;

            var newcollection = new System.Collections.ObjectModel.ObservableCollection<HistoryProductionCarouselItem>() { DayCarouselItem };

            if (IsBreeder)
            {
                icon2visible = true;
                newcollection.Add(WeekCarouselItem);
            }
            else
            {
                icon2visible = false;
            }

            if (IsCT3)
            {
                icon3visible = true;
                newcollection.Add(RuntimeSwitchItem);
            }
            else
            {
                icon3visible = false;
            }


            foreach (var item in newcollection)
            {
                item.Icon2Visible = icon2visible;
                item.Icon3Visible = icon3visible;
            }

            CarouselItems = newcollection;

        }

        public void ChangeHeadingText(string title)
        {
            // HeadingText is assigned directly, so the change notification is raised here by name.
            this.HeadingText = title;
            OnPropertyChanged("HeadingText");
        }
    }
}
