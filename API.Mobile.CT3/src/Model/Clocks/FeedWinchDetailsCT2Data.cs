/*
 * Builds the feed-winch clock event details for a CT2 controller. It requests each event's start
 * time and run-for time as two address ranges and creates a FeedWinchDetailsCT2DataItem per event
 * slot. SetAddresses puts in place the clock-level subscriptions, including the separate-sexes
 * flag. On a CT3 controller, Subscribe only raises a change and subscribes to nothing. Callback
 * drops empty or mis-addressed elements and raises ClockDataHasChanged when the clock count is
 * zero or separate sexes is off, passing all other elements to the base. On the last element of a
 * batch it calls Sort, which numbers the events, sends them to the on/off chart and publishes
 * them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using static Valroza.CT3.UI.Application.Model.Addresses;

using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class FeedWinchDetailsCT2Data : ClockDetailsDataBase
    {
        #region Private Fields

        private DataElementAddress _timeStartDataElement;
        private IDataElementAddress _timeStartEndAddress;

        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;

        #endregion

        #region Constructor

        public FeedWinchDetailsCT2Data()
            : base(CT2House.FeedWinchClock.Root, CT2House.FeedWinchClock.Bendpoint.Event.Root)
        {
            // Caps the event slots at 24 for this clock type; FeedWinchDetailsData does not set
            // this value.
            MaxNbrOfEvents = 24;

            // This is the House factory count address, not a CT2House one, and the same address
            // FeedWinchDetailsData uses. Callback compares incoming element addresses against it.
            NbrOfThisClockAddress = 
                          new DataElementAddress(House.FactoryFeedWinchClock.NumberOf);
            MaxNbrOfEventsAddress =
                         new DataElementAddress(CT2House.FeedWinchClock.Bendpoint.MaxNumberOfEvents);

            _timeStartDataElement = new DataElementAddress(
                                                            CT2House.FeedWinchClock.Bendpoint.Event.TimeStart);
            // Each end address comes from CreateRangeEndAddress with argument 3, the same value
            // used for every range in this file and in FeedWinchDetailsData.
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(
                                                             _timeStartDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(
                                                            CT2House.FeedWinchClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(
                                                              _timeRunForDataElement, 3);

            // Only start and run-for ranges are requested here. The CT2 data item also builds
            // on-at and off-at elements, but no range covers them.
            _ranges = new List<IDataElementRange>
        {
            new DataElementRange(_timeStartDataElement, _timeStartEndAddress),
            new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
        };
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each event slot becomes a CT2 item, whose elements and TryUpdate use the CT2House event
        /// addresses.
        /// </summary>
        protected override ClockDetailsDataItemBase CreateDataItem(
                                           IDataElementAddress dataItemBaseAddress)
        {
            return new FeedWinchDetailsCT2DataItem(dataItemBaseAddress);
        }

        public override void SetAddresses()
        {
            base.SetAddresses();
            // This is assigned after base.SetAddresses, so it is the list in place when the call
            // returns. It adds the separate-sexes flag that Callback watches and leaves out the
            // clock name and curve number that FeedWinchDetailsData subscribes to.
            _subscriptionAddresses = new List<IDataElementAddress>
                                         {
                                           MaxNbrOfEventsAddress,
                                           NbrOfEventsDataElement.Address,
                                           CurveActiveDataElement.Address,
                                           NbrOfThisClockAddress,
                                           CT2House.FeedManagement.SeparateSexes
                                         };
        }

        public async override Task Subscribe()
        {
            try
            {
                // On CT3 the change is raised once and the method returns before any subscription
                // or item update.
                if (IsCT3)
                {
                    OnClockDataChanged(EventArgs.Empty);
                    return;
                }

                // After ConfigureAwait(false) the rest may run off the UI thread. Any exception
                // from subscribing or from UpdateDataItems is swallowed below, so callers never
                // see a failure.
                await base.Subscribe().ConfigureAwait(false);

                // Update the data items already received.
                UpdateDataItems();
            }
            catch
            {
                // Do nothing.
            }
        }

        public override void SetWeek1()
        {
            // Do nothing.
        }

        public override void SetWeek2()
        {
            // Do nothing as all the events are in one week.
        }

        #region Callback

        protected override void Callback(IDataElement dataElement,
                                          bool first,
                                          bool last)
        {
            // Null or empty values and elements rejected by CheckHouseAddressing are skipped, but
            // the last-flag check below still runs, so a batch ending with a rejected element is
            // still sorted.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && 
                                                    CheckHouseAddressing(dataElement))
            {
                if (DataElementAddress.AreEqual(dataElement.Address,
                                                            NbrOfThisClockAddress))
                {
                    // BitConverter.ToUInt32 reads the first four bytes and throws
                    // ArgumentException if fewer are present. Only a count of exactly 0 raises the
                    // change; any other count is ignored and not passed to the base.
                    uint nbrOfThisClock = BitConverter.ToUInt32(dataElement.Value, 0);

                    if (nbrOfThisClock == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else if (DataElementAddress.AreEqual(dataElement.Address,
                                                           CT2House.FeedManagement.SeparateSexes))
                {
                    // BitConverter.ToBoolean treats any nonzero first byte as true, so only a zero
                    // byte raises the change. The flag element is never passed to the base.
                    if (!BitConverter.ToBoolean(dataElement.Value, 0))
                    {
                        ClockDataHasChanged();
                    }
                }
                else
                {
                    base.Callback(dataElement, first, last);
                }
            }

            if (last)
            {
                // Because we received the last element, it is safe to
                // sort the data items.
                Sort();
            }
        }

        #endregion

        #region Sort*

        public override void Sort()
        {
            // A new collection is built on each call, so the chart and SortedEventsDataItems
            // receive a fresh instance instead of the one currently shown.
            ObservableCollection<ClockDetailsDataItemBase> validEvents =
                                    new ObservableCollection<ClockDetailsDataItemBase>();

            // Nothing is sorted or charted while fewer item slots exist than the event count; then
            // the previous list stays shown.
            if (EventsDataItems.Count >= NbrOfEvents.GetValue())
            {
                // The first NbrOfEvents slots are taken in slot order without reordering. For
                // example, with 24 slots and a count of 3, slots 0 to 2 get Index 1 to 3, and
                // slots 3 to 23 are left out.
                for (int eventIndex = 0; 
                           eventIndex < NbrOfEvents.GetValue(); 
                           eventIndex++)
                {
                    // The index needs to be 1-based.
                    EventsDataItems[eventIndex].Index = eventIndex + 1;
                    validEvents.Add(EventsDataItems[eventIndex]);
                }

                // Occasionally, the ChartSizable object will be disposed between 
                // the time the following statement was invoked and the Device's
                // BeginInvokeOnMainThread() is executed.  For now, catch the
                // exception it will generate.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // The chart gets its own List copy of validEvents, so it is unaffected if
                        // validEvents is later changed.
                        _onOffChart.SetCT2OnOffData(
                            new List<ClockDetailsDataItemBase>(validEvents), useRuntime: true);
                    }
                    catch (ObjectDisposedException)
                    {
                        // Do nothing.
                    }
                });

                // This is set right away, while the chart update waits on the main-thread queue,
                // so the sorted list can change before the chart draws.
                SortedEventsDataItems = validEvents;
            }
        }

        #endregion

        #endregion
    }
}
