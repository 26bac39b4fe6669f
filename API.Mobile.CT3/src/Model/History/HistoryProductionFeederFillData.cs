/*
 * Keeps a feeder fill clock production history view in step with the communication manager and
 * switches it between the day history tree and the week history tree. A switch disposes the old
 * data items and rebuilds the counter, entry, today's values, age, amount and preset addresses
 * from the chosen tree. It then stamps HistoryIndex into the address part at
 * HistoryAdressPartNumber and subscribes. One flag makes Subscribe and Unsubscribe add or remove
 * the point addresses and the ranges together. Callback sends each incoming element to the
 * counter, to the clock count or to the data item picked by address part 5.
 */
using System;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionFeederFillData : HistoryProductionDataBase
    {
        /// <summary>
        /// Point addresses given to the communication manager; they are assigned only by
        /// SubscribeToDayDataElements and SubscribeToWeekDataElements, so one of those must run
        /// before Subscribe.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        private HistoryProductionCarouselItem _currentCarouselItem;

        /// <summary>
        /// Records which history tree is active, so the next switch to the other tree unsubscribes
        /// it first.
        /// </summary>
        private bool weekDataIsSubscribed = false;
        private bool dayDataIsSubscribed = false;

        /// <summary>
        /// True while the manager subscription is held; Subscribe and Unsubscribe set or clear it
        /// before their first await, so a second call made meanwhile does nothing.
        /// </summary>
        private bool actuallySubscribed = false;

        #region Public
        public HistoryProductionFeederFillData()
            : base(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.NextEntry)
        {
            InitCarouselItems();

            // The address part whose Index is replaced by HistoryIndex, which selects the clock
            // whose history is read.
            HistoryAdressPartNumber = 1;
            dayDataIsSubscribed = false;
            weekDataIsSubscribed = false;

            actuallySubscribed = false;

            ResourceText = Resx.AppResources.History_Production_DayText;
        }

        #region Properties
        public string PresetResourceText { get => Resx.AppResources.History_Production_FeederFill_PresetText; }
        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }
        public int NumberOfFeederFillClocks { get; private set; }
        protected IDataElementAddress _presetDataElement { get; set; }
        protected IDataElementAddress _presetEndAddress { get; set; }
        #endregion

        /// <summary>
        /// Switches to day history; a week subscription is dropped first, but a repeated day call
        /// reaches Subscribe while the flag is still set and does not resubscribe.
        /// </summary>
        public async Task SubscribeToDayDataElements()
        {
            if(weekDataIsSubscribed)
            {
                await Unsubscribe();
                weekDataIsSubscribed = false;
            }
            ResourceText = Resx.AppResources.History_Production_DayText;
            // Callback forwards entry elements only while this list is non-empty, so items created
            // for the old tree are never addressed.
            foreach (HistoryProductionDataItemBase d in HistoryDataItems)
            {
                d.Dispose();
            }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.TodaysValues.Root);

            // Each address gets the selected clock in part 1; with HistoryIndex 2, all three have
            // Index 2 there.
            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            // The true flag builds the item in today's-values mode; base address length is 4, as
            // in CreateDataItem.
            TodaysValuesDataItem = new HistoryProductionFeederFillDataItem(TodaysValueAddress, 4, true);

            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.HistoryEntry.Age);
            // The age, amount and preset ranges are each built the same way, from a start address
            // and an end derived from it with the argument 3.
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, new ushort[] { 3 });

            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.HistoryEntry.Amount);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, new ushort[] { 3 });

            _presetDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.History.HistoryEntry.Preset);
            _presetEndAddress = DataElementAddress.CreateRangeEndAddress(_presetDataElement, new ushort[] { 3 });


            // Only the counter and the factory clock count are point subscriptions; entry values
            // arrive through the ranges added in SubscribeRanges.
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFeederFillClock.NumberOf
            };
            // Set before subscribing, so a later week switch knows to unsubscribe.
            dayDataIsSubscribed = true;

            await Subscribe();
        }

        /// <summary>
        /// Mirror of SubscribeToDayDataElements using the HistoryWeek tree; a repeated week call
        /// likewise does not resubscribe.
        /// </summary>
        public async Task SubscribeToWeekDataElements()
        {
            if (dayDataIsSubscribed)
            {
                await Unsubscribe();
                dayDataIsSubscribed = false;
            }
            ResourceText = Resx.AppResources.History_Production_WeekText;
            foreach (HistoryProductionDataItemBase d in HistoryDataItems)
            {
                d.Dispose();
            }
            HistoryDataItems = new List<HistoryProductionDataItemBase>();

            HistoryCounterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.HistoryWeek.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.HistoryWeek.HistoryEntry.Root);
            TodaysValueAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.HistoryWeek.TodaysValues.Root);

            HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            TodaysValuesDataItem = new HistoryProductionFeederFillDataItem(TodaysValueAddress, 4, true);

            DayNumberDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.HistoryWeek.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, new ushort[] { 3 });

            TodayDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.HistoryWeek.HistoryEntry.Amount);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, new ushort[] { 3 });

            _presetDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederFillClock.HistoryWeek.HistoryEntry.Preset);
            _presetEndAddress = DataElementAddress.CreateRangeEndAddress(_presetDataElement, new ushort[] { 3 });


            _subscriptionAddresses = new List<IDataElementAddress>
            {
                CounterAddress,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFeederFillClock.NumberOf
            };
            weekDataIsSubscribed = true;

            await Subscribe();
        }

        /// <summary>
        /// Entries created through the base use base address length 4 and are not in today's-values
        /// mode.
        /// </summary>
        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            return new HistoryProductionFeederFillDataItem(baseAddress, 4);
        }
        public async override Task Subscribe()
        {

            try
            {
                if (!actuallySubscribed)
                {
                    // Set before the awaits, so an overlapping call sees it already taken.
                    actuallySubscribed = true;
                    bool result = await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                    await SubscribeRanges();

                    // Any exception from the communication layer is swallowed. The flag is cleared
                    // afterwards, so a later Subscribe call will retry.
                    return;
                }
            }
            catch (Exception)
            {
                actuallySubscribed = false;
            }

        }

        public override async Task SubscribeRanges()
        {
            // ReInitRanges runs before AddRange, so the preset range is added to the set that
            // base.SubscribeRanges then subscribes.
            ReInitRanges();

            // The preset addresses get HistoryIndex here rather than at switch time, so a
            // HistoryIndex changed since the switch is used for them.
            _presetDataElement[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;
            _presetEndAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

            AddRange(new DataElementRange(_presetDataElement, _presetEndAddress));

            await base.SubscribeRanges();
        }
        public override async Task UnsubscribeRanges()
        {
            ReInitRanges();

            // No index is stamped here; the preset range keeps the indices set by the last
            // SubscribeRanges, matching what was subscribed.
            AddRange(new DataElementRange(_presetDataElement, _presetEndAddress));

            await base.UnsubscribeRanges();
        }

        /// <summary>
        /// Clears the flag first, then removes the ranges and the point addresses; any exception is
        /// ignored and the flag stays false.
        /// </summary>
        public async override Task Unsubscribe()
        {

            try
            {
                if(actuallySubscribed)
                {
                    actuallySubscribed = false;
                    await UnsubscribeRanges();
                    bool result = await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and elements failing CheckHouseAddressing skip the routing below.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                {
                    // The first four bytes of the value are read as an Int32 count.
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }

                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFeederFillClock.NumberOf, false))
                {
                    NumberOfFeederFillClocks = BitConverter.ToInt32(dataElement.Value, 0);
                    // Zero clocks or a CT2 marks the view invalid; otherwise an out-of-range index
                    // wraps, e.g. 3 clocks and HistoryIndex 3 gives 0.
                    if (NumberOfFeederFillClocks == 0 || IsCT2)
                        CurrentHistoryProductionIsInvalid();
                    else if (HistoryIndex + 1 > NumberOfFeederFillClocks)
                        HistoryIndex = 0;
                }

                else if (dataElement.Address.Count >= 7 && HistoryDataItems.Count > 0)
                {
                    // Address part 5 gives the position of the matching entry in HistoryDataItems.
                    HistoryDataItems[(int)dataElement.Address[5].Index].TryUpdate(dataElement, first, last);
                }
            }
            // The base callback runs for every element, including those skipped above.
            base.Callback(dataElement, first, last);
        }

        #endregion


        /// <summary>
        /// Each tab sets its own image slot to the active icon; the Week tab is then removed again
        /// by UpdateCarouselItems unless IsBreeder.
        /// </summary>
        private void InitCarouselItems()
        {
            DayCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Day)
            {
                TabImage1 = "activeicon.png",
                TabImage2 = "inactiveicon.png",
                TabImage3 = "inactiveicon.png",

                TitleResourceText = Resx.AppResources.History_Production_DayText
            };

            WeekCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Week)
            {
                TabImage1 = "inactiveicon.png",
                TabImage2 = "activeicon.png",
                TabImage3 = "inactiveicon.png",

                TitleResourceText = Resx.AppResources.History_Production_WeekText
            };

            CarouselItems.Clear();
            CarouselItems.Add(DayCarouselItem);
            CarouselItems.Add(WeekCarouselItem);

            UpdateCarouselItems();
        }

        /// <summary>
        /// The Week tab is shown only for breeders, and each remaining tab's second icon is visible
        /// only then.
        /// </summary>
        public void UpdateCarouselItems()
        {
            bool breederValue;
            if (IsBreeder)
            {
                breederValue = true;
                if (!CarouselItems.Contains(WeekCarouselItem))
                {
                    // Index 1 places Week after Day.
                    CarouselItems.Insert(1, WeekCarouselItem);
                }
            }
            else
            {
                breederValue = false;
                if (CarouselItems.Contains(WeekCarouselItem))
                {
                    CarouselItems.Remove(WeekCarouselItem);
                }
            }

            foreach (HistoryProductionCarouselItem c in CarouselItems)
            {
                c.Icon2Visible = breederValue;
            }
        }
    }
}
