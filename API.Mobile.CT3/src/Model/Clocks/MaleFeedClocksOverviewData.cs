/*
 * Supplies the male feed clocks overview list. It sets start and end addresses for the
 * description, status and relay ranges, plus the clock counter address and the title. On a CT2 it
 * also subscribes to two feed-management flags, routed to the same Callback, and unsubscribes from
 * them in the same branch. Callback stores the separate-schedule flag and reports a data change
 * when separate sexes is off, before passing every valid element to the base class.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class MaleFeedClocksOverviewData : ClocksOverviewDataBase
    {
        public MaleFeedClocksOverviewData()
            : base(new DataElementAddress(House.MaleFeedClock.Root))
        {
            DescriptionStartAddress = House.MaleFeedClock.Description;
            StatusStartAddress = House.MaleFeedClock.Status;
            RelayAssignedStartAddress = House.MaleFeedClock.Relay;
            DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(House.MaleFeedClock.Description,
                                                                             new ushort[] {1});
            StatusEndAddress = DataElementAddress.CreateRangeEndAddress(House.MaleFeedClock.Status, new ushort[] {1});
            // Relay ranges are built from { 1, 2 }, whereas description and status use only { 1 }.
            RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(House.MaleFeedClock.Relay,
                                                                               new ushort[] {1, 2});
            CounterAddress = new DataElementAddress(House.FactoryMaleFeedClock.NumberOf);
            Title = @"Male Feed Clocks";
        }

        /// <summary>
        /// Set only from Callback, so it reads false until the first CT2 value arrives.
        /// </summary>
        public bool CT2SeparateFeedSchedules
        {
            get;
            private set;
        }

        public override async Task Subscribe()
        {
            // Any exception is caught and discarded, so callers always see a completed task. If
            // the base subscription throws, the CT2 subscriptions are skipped.
            try
            {
                await base.Subscribe().ConfigureAwait(false);

                // IsCT2 is read at call time here and again in Unsubscribe, so both decide the
                // extra subscriptions from its value at that moment.
                if (IsCT2)
                {
                    await
                        App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes, Callback).ConfigureAwait(
                            false);
                    await
                        App.CommunicationManager.Subscribe(CT2House.FeedManagement.ClockWeek.SeparateSexes, Callback).ConfigureAwait(
                            false);
                }
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                await base.Unsubscribe().ConfigureAwait(false);
                if (IsCT2)
                {
                    await
                        App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.SeparateSexes, Callback).ConfigureAwait(
                            false);
                    await
                        App.CommunicationManager.Unsubscribe(CT2House.FeedManagement.ClockWeek.SeparateSexes, Callback).ConfigureAwait(
                            false);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new MaleFeedClockOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes))
                {
                    // ToBoolean reads only the first byte, where any nonzero byte is true. A false
                    // separate-sexes flag calls ClockDataHasChanged.
                    if (!BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        ClockDataHasChanged();
                    }
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.ClockWeek.SeparateSexes))
                {
                    CT2SeparateFeedSchedules = BitConverter.ToBoolean(dataElement.Value, 0);
                }

                // The base class sees every element that passed the first check, including the two
                // CT2 flags handled above.
                base.Callback(dataElement, first, last);
            }
        }
    }
}
