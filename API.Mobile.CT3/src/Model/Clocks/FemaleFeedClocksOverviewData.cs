/*
 * Drives the list of female feed clocks. The constructor gives the base range start and end
 * addresses for descriptions, statuses and relay assignments, plus the factory clock count and a
 * title. CreateDataItem makes one overview row per clock. Subscribe and Unsubscribe add two
 * CT2-only feed-management flags on top of the base behaviour. Callback reacts to those flags and
 * then passes every valid element to the base handler.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;
#pragma warning disable CS1591

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FemaleFeedClocksOverviewData : ClocksOverviewDataBase
    {
        public FemaleFeedClocksOverviewData() :
            base(new DataElementAddress(House.FemaleFeedClock.Root))
        {
            DescriptionStartAddress = House.FemaleFeedClock.Description;
            StatusStartAddress = House.FemaleFeedClock.Status;
            RelayAssignedStartAddress = House.FemaleFeedClock.Relay;

            DescriptionEndAddress =
                DataElementAddress.CreateRangeEndAddress(House.FemaleFeedClock.Description,
                    (ushort)House.FemaleFeedClock.RangeIndexOffset.Index);

            StatusEndAddress =
                DataElementAddress.CreateRangeEndAddress(House.FemaleFeedClock.Status,
                    (ushort)House.FemaleFeedClock.RangeIndexOffset.Index);

            // The relay range end takes two offsets, the relay offset and the index offset, while
            // description and status use only the index offset.
            RelayAssignedEndAddress =
                DataElementAddress.CreateRangeEndAddress(House.FemaleFeedClock.Relay,
                    (ushort)House.FemaleFeedClock.RelayRangeIndexOffset.Relay,
                    (ushort)House.FemaleFeedClock.RelayRangeIndexOffset.Index);

            CounterAddress = new DataElementAddress(House.FactoryFemaleFeedClock.NumberOf);

            Title = "Female Feed Clocks";
        }


        public bool CT2SeparateFeedSchedules { get; private set; }

        /// <summary>
        /// The base subscription runs first, and only on CT2 are the two separate-sexes flags
        /// added. The clock-week flag is subscribed only if the first subscription returns true.
        /// Any exception is caught and discarded, so the task completes normally.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                await base.Subscribe().ConfigureAwait(false);

                if (!IsCT2)
                    return;

                if (!await App.CommunicationManager.Subscribe(CT2House.FeedManagement.SeparateSexes,
                        Callback, false))
                {
                    return;
                }

                await App.CommunicationManager.Subscribe(
                    CT2House.FeedManagement.ClockWeek.SeparateSexes, Callback, false);

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Mirrors Subscribe: the base runs first, then on CT2 the clock-week flag is unsubscribed
        /// only after the first flag's unsubscribe returns true.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                await base.Unsubscribe().ConfigureAwait(false);

                if (!IsCT2)
                    return;

                if (!await App.CommunicationManager.Unsubscribe(
                    CT2House.FeedManagement.SeparateSexes, Callback, false))
                {
                    return;
                }

                await App.CommunicationManager.Unsubscribe(
                    CT2House.FeedManagement.ClockWeek.SeparateSexes, Callback, false);
            }
            catch (Exception ex)
            {

            }
        }

        protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
        {
            return new FemaleFeedClockOverviewDataItem(dataItemBaseAddress, isCT2);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if ((dataElement.Value != null) && (dataElement.Value.Length > 0) && CheckHouseAddressing(dataElement))
            {
                // BitConverter.ToBoolean treats any non-zero first byte as true. A false
                // separate-sexes flag triggers ClockDataHasChanged.
                if (DataElementAddress.AreEqual(dataElement.Address, CT2House.FeedManagement.SeparateSexes, false))
                {
                    if (!BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        ClockDataHasChanged();
                    }
                }
                else if (DataElementAddress.AreEqual(dataElement.Address,
                             CT2House.FeedManagement.ClockWeek.SeparateSexes, false))
                {
                    // Stored for readers of CT2SeparateFeedSchedules. Both flag branches still
                    // fall through to the base handler below.
                    CT2SeparateFeedSchedules = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                base.Callback(dataElement, first, last);
            }
        }
    }
}
