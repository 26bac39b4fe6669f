/*
 * Tracks generator production history. The constructor points the shared history base at the
 * generator-monitor history addresses and builds a separate item for today's values. Subscribe
 * refuses to run on CT2 or on an application revision below 3930, and marks the current history
 * invalid instead. Otherwise it registers the counter and generator count addresses first, then
 * the history ranges. Callback converts those two values and passes every element on to the base
 * handler, and Unsubscribe releases the ranges before the main addresses.
 */
namespace API.Mobile.CT3.Model.History
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using static Valroza.CT3.UI.Application.Model.Addresses;

    using LanriLin.Communication.Facp;

    using API.Mobile.CT3.Resx;

    public class HistoryProductionGeneratorData : HistoryProductionDataBase
    {
        #region Public

        public HistoryProductionGeneratorData() : base(House.GeneratorMonitor.History.NextEntry)
        {
            HistoryAdressPartNumber = 1;
            TodaysValueAddress = new DataElementAddress(House.GeneratorMonitor.History.TodaysValues.Root);
            HistoryCounterAddress = new DataElementAddress(House.GeneratorMonitor.History.NumberOf);
            HistoryEntryBaseAddress = new DataElementAddress(House.GeneratorMonitor.History.HistoryEntry.Root);
            DayNumberDataElement = new DataElementAddress(House.GeneratorMonitor.History.HistoryEntry.Age);
            DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(
                DayNumberDataElement, 
                new ushort[] { 3 });
            TodayDataElement = new DataElementAddress(House.GeneratorMonitor.History.HistoryEntry.RuntimeToday);
            TodayEndAddress = DataElementAddress.CreateRangeEndAddress(
                TodayDataElement,
                new ushort[] { 3 });
            // Callback recognizes these two addresses. Any other element reaching it goes straight
            // to the base handler.
            SubscriptionAddresses = new List<IDataElementAddress>
                                     {
                                         CounterAddress, House.FactoryGenerator.NumberOf
                                     };
            ResourceText = AppResources.History_Production_DayText;
            // The true flag gives this item its own subscription list for its age and runtime
            // elements. Entries made in CreateDataItem leave it false.
            TodaysValuesDataItem = new HistoryProductionGeneratorDataItem(
                TodaysValueAddress, 
                4, 
                true);
        }

        public int NumberOfGenerators { get; private set; }
        public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }

        #endregion Public

        #region Protected

        protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
            return new HistoryProductionGeneratorDataItem(
                baseAddress, 
                4);
        }

        public override async Task Subscribe()
        {
            try
            {
                // A non-CT2 house at revision 3929 stops here with the history marked invalid and
                // nothing subscribed, so no Callback follows. Revision 3930 and above continue.
                if (IsCT2 || (App.HouseData.ApplRevisionNr < 3930))
                {
                    // functionality is not available: return
                    CurrentHistoryProductionIsInvalid();
                    return;
                }

                await App.CommunicationManager.Subscribe(
                    SubscriptionAddresses, 
                    Callback);
                await SubscribeRanges();
            }
            catch (Exception)
            {
            }
        }        

        /// <summary>
        /// Ranges are re-initialized on every call before the base subscribes them, so each
        /// subscription starts from freshly rebuilt ranges.
        /// </summary>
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
                // Ranges are released first, then the counter and count addresses, which is the
                // reverse of Subscribe.
                await UnsubscribeRanges();
                await App.CommunicationManager.Unsubscribe(
                    SubscriptionAddresses, 
                    Callback);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Both recognized values are read as 32-bit integers from the first four bytes of Value,
        /// and only after the null, empty and addressing checks pass.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // check access failure indicator
            if ((dataElement.Value != null)
                && (dataElement.Value.Length > 0)
                && CheckHouseAddressing(dataElement))
            {

                // check for generator data
                if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false))
                {
                    // storage counter changed
                    OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
                }
                // check for number of generator
                else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryGenerator.NumberOf, false))
                {
                    // number of generators data changed
                    NumberOfGenerators = BitConverter.ToInt32(dataElement.Value, 0);
                    // Zero generators marks the current history invalid. Otherwise an index past
                    // the last generator is reset: HistoryIndex 2 with 2 generators gives 3 > 2
                    // and drops to 0, while HistoryIndex 1 gives 2 > 2, which is false, so it is
                    // kept.
                    if (NumberOfGenerators == 0)
                    {
                        CurrentHistoryProductionIsInvalid();
                    }
                    else if (((HistoryIndex + 1) > NumberOfGenerators))
                    {
                        HistoryIndex = 0;
                    }
                }
            }
            // The base handler is called for every element, including those rejected by the checks
            // above.
            base.Callback(dataElement, first, last);
        }
        #endregion Protected
    }
}
