using System;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeedClocksOverviewData : ClocksOverviewDataBase
    {
        #region Constructors, Destructors, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="FeedClocksOverviewData"/> class.
        /// </summary>
        public FeedClocksOverviewData()
            :base(new DataElementAddress(House.FeedClock.Root))
        {
            // The range ends run one level deep, and relays two levels deep, so one subscription
            // covers every clock.
            DescriptionStartAddress = House.FeedClock.Description;
            StatusStartAddress = House.FeedClock.Status;
            RelayAssignedStartAddress = House.FeedClock.Relay;
            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(House.FeedClock.Description, 1);
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(House.FeedClock.Status, 1);
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(House.FeedClock.Relay, 1, 2);
            // This clock count is what the overview watches for changes to the set of clocks.
            CounterAddress = new DataElementAddress(House.FactoryFeedClock.NumberOf);
            Title = "Feed Clocks";
        }

        #endregion Constructors, Destructors, ~

        // ---------------------------------------------------------------------------
        // Methods Public
        // ---------------------------------------------------------------------------
        #region Methods Public

        /// <summary>
        /// Subscribes this instance.
        /// </summary>
        /// <returns></returns>
        public async override Task Subscribe()
        {
            // Every exception is swallowed, so a failed subscription leaves the overview without
            // data and does not throw.
            try
            {
                await base.Subscribe().ConfigureAwait(continueOnCapturedContext: false);

                // Only the older generation has the separate-sexes setting, which changes the set
                // of feed clocks shown.
                if (IsCT2)
                {
                    await App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unsubscribes this instance.
        /// </summary>
        /// <returns></returns>
        public async override Task Unsubscribe()
        {
            try
            {
                await base.Unsubscribe().ConfigureAwait(continueOnCapturedContext: false);

                if (IsCT2)
                {
                    // Unsubscribes with the same callback it subscribed with, so the registration
                    // pairs up.
                    await App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.SeparateSexes, Callback);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion Methods Public

        // ---------------------------------------------------------------------------
        // Methods Protected
        // ---------------------------------------------------------------------------
        #region Methods Protected

        /// <summary>
        /// Creates the data item.
        /// </summary>
        /// <param name="dataItemBaseAddress"></param>
        /// <returns></returns>
        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new FeedClockOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        /// <summary>
        /// Callback throught which all data changes are processed into the clock data items
        /// </summary>
        /// <param name="dataElement">Returned data element.</param>
        /// <param name="first">Flags whether is this the first element to update within this range.</param>
        /// <param name="last">Flags whether is this the last element to update within this range.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null)
            {
                if (dataElement.Value.Length > 0)
                {
                    if (CheckHouseAddressing(dataElement))
                    {
                        // Only a true value forces the rebuild. BitConverter reads the first byte
                        // only.
                        if ((DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes, false)
                            && BitConverter.ToBoolean(dataElement.Value, 0)))
                        {
                            ClockDataHasChanged(); // This will effectively reinitialize the clocks overview
                        }
                        
                            // Runs for every element, the separate-sexes value included, even
                            // after a rebuild was triggered.
                            base.Callback(dataElement, first, last);
                        
                    }
                }
            }
        }
        #endregion Methods Protected
    }
}
