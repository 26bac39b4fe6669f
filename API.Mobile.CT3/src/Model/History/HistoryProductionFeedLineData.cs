/*
 * Tracks feed-line production history. The constructor points the shared history base at the
 * feed-line history addresses and builds a separate item for today's values. Subscribe registers
 * the counter and feed-line count addresses first, then the history ranges. Callback turns those
 * two values into a counter change and a checked feed-line count, then hands every element on to
 * the base handler. History entries come from CreateDataItem, while today's values use an item
 * that keeps its own subscription list.
 */
namespace API.Mobile.CT3.Model.History
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using static Valroza.CT3.UI.Application.Model.Addresses;

    using LanriLin.Communication.Facp;

    using API.Mobile.CT3.Resx;

    public class HistoryProductionFeedLineData : HistoryProductionDataBase
    {
        #region Public

        public HistoryProductionFeedLineData() : base(House.FeedLines.History.NextEntry)
        {
            HistoryAdressPartNumber = 1;
            TodaysValueAddress = new DataElementAddress(House.FeedLines.History.TodaysValues.Root);
            HistoryCounterAddress = new DataElementAddress(House.FeedLines.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(House.FeedLines.History.HistoryEntry.Root);
            DayNumberDataElement = new DataElementAddress(House.FeedLines.History.HistoryEntry.Age);
            // The day-number range runs from the Age element to an end address derived from it
            // with the single part value 3. TodayEndAddress below is built the same way from
            // RuntimeToday.
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(
                DayNumberDataElement, 
                new ushort[] { 3 });
            TodayDataElement = new DataElementAddress(House.FeedLines.History.HistoryEntry.RuntimeToday);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(
                TodayDataElement,
                new ushort[] { 3 });
            // Callback recognizes these two addresses. Any other element reaching it goes straight
            // to the base handler.
            SubscriptionAddresses = new List<IDataElementAddress>
                                     {
                                         CounterAddress, House.FactoryFeedLine.NumberOf
                                     };
            ResourceText = AppResources.History_Production_DayText;
            // Passing true makes this item build its own subscription list for its age and runtime
            // elements. Entries made in CreateDataItem leave the flag false.
            TodaysValuesDataItem = new HistoryProductionFeedLineDataItem(
                TodaysValueAddress, 
                4, 
                true);
        }

        public int NumberOfFeedLines { get; private set; }
        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }

        #endregion Public

        #region Protected

        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            return new HistoryProductionFeedLineDataItem(baseAddress, 4);
        }

        public override async Task Subscribe()
        {
            try
            {
                await App.CommunicationManager.Subscribe(
                    SubscriptionAddresses, 
                    Callback);
                // On CT2, OnCounterChanged is called with a fixed count right after the main
                // subscription and before the ranges are subscribed, without waiting for a counter
                // notification.
                if (IsCT2)
                {
                    OnCounterChanged(14);
                }

                await SubscribeRanges();
            }
            catch (Exception)
            {
            }
        }        

        public override async Task SubscribeRanges()
        {
            // force Re-init
            ReInitRanges();
            await base.SubscribeRanges();
        }

        public override async Task UnsubscribeRanges()
        {
            await base.UnsubscribeRanges();
        }

        public override async Task Unsubscribe()
        {
            try
            {
                // Ranges are released before the counter and count addresses, which is the reverse
                // of the order Subscribe uses.
                await UnsubscribeRanges();
                await App.CommunicationManager.Unsubscribe(
                    SubscriptionAddresses, 
                    Callback);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Both recognized values are read as 32-bit integers from the first four bytes of Value.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // check access failure indicator
            if ((dataElement.Value != null)
                && (dataElement.Value.Length > 0)
                && CheckHouseAddressing(dataElement))
            {              
                // check for feedlines data
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                {
                    // storage counter changed
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                // check for number of feedlines
                else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryFeedLine.NumberOf, false))
                {
                    // number of feedlines data changed
                    NumberOfFeedLines = BitConverter.ToInt32(dataElement.Value, 0);
                    // A count of zero marks the current history invalid. Otherwise an index past
                    // the last feed line is reset: HistoryIndex 3 with 3 feed lines gives 4 > 3
                    // and drops to 0, while HistoryIndex 2 gives 3 > 3, which is false, so it is
                    // kept.
                    if (NumberOfFeedLines == 0)
                    {
                        CurrentHistoryProductionIsInvalid();
                    }
                    else if (((HistoryIndex + 1) > NumberOfFeedLines))
                    {
                        HistoryIndex = 0;
                    }
                }
            }
            // The base handler is called for every element, including those that failed the value
            // and addressing checks above.
            base.Callback(dataElement, first, last);
        }
        #endregion Protected
    }
}
