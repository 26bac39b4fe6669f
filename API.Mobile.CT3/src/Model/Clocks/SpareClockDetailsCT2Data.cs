/*
 * Holds the clock details for the spare clock when it runs on the CT2 addressing. The constructor
 * builds address pairs for four per-event time fields, along with a flag that switches between
 * on/off times and start/run-for times. Subscribe fills EventsDataItems with up to MaxNbrOfEvents
 * event items. When the flag arrives in Callback, the subscribed range pair is swapped to match
 * the mode, and the labels and items are shown or hidden to suit it. _rangesSubscribed and
 * _useRuntime are shared between these paths, so ranges must be released before base.Unsubscribe
 * clears that state. Sort passes the first NbrOfEvents items to the list and the chart.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using API.Mobile.CT3.Model;

namespace API.Mobile.CT3.Model.Clocks
{
    public class SpareClockDetailsCT2Data : ClockDetailsDataBase
    {
        #region Fields

        private DataElementAddress _maxNbrOfEventsAddress;

        /// <summary>
        /// Each time field has a start address and a range end address made from it by
        /// CreateRangeEndAddress. SubscribeRanges sets part 1 of both to ClockIndex before each
        /// use.
        /// </summary>
        private DataElementAddress _timeOnAtDataElement;
        private IDataElementAddress _timeOnAtEndAddress;

        private DataElementAddress _timeOffAtDataElement;
        private IDataElementAddress _timeOffAtEndAddress;

        private DataElementAddress _timeStartDataElement;
        private IDataElementAddress _timeStartEndAddress;

        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;

        /// <summary>
        /// Flag element that chooses the runtime mode (start and run-for) over the on-at and off-at
        /// mode.
        /// </summary>
        private IDataElementAddress _useRuntimeDataElementAddress;

        #endregion

        #region Constructors

        public SpareClockDetailsCT2Data() : base(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Root, Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.Root)
        {
            // Sets how many event items Subscribe creates; with 24, the items get indexes 0 to 23.
            MaxNbrOfEvents = 24;

            // This count is read from the House.FactorySpareClock address, not the CT2House one;
            // Callback treats a value of 0 as a data change.
            NbrOfThisClockAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySpareClock.NumberOf);

            MaxNbrOfEventsAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.MaxNumberOfEvents);

            _timeOnAtDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeOnAt);
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, 3);

            _timeStartDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeStart);
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 3);

            _timeOffAtDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            _useRuntimeDataElementAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2House.SpareClock.UseRuntime);

            // SetAddresses is called last because its list reads NbrOfThisClockAddress and
            // _useRuntimeDataElementAddress, which are assigned above.
            SetAddresses();
        }

        #endregion

        #region Properties
        #endregion

        #region Methods

        /// <summary>
        /// Both week overrides are empty, so week selection has no effect on this clock.
        /// </summary>
        public override void SetWeek1()
        {
        }

        public override void SetWeek2()
        {
        }

        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new SpareClockDetailsCT2DataItem(dataItemBaseAddress);
        }

        /// <summary>
        /// Runs the base setup first for the elements it provides, then replaces
        /// _subscriptionAddresses with these four addresses.
        /// </summary>
        public override void SetAddresses()
        {
            base.SetAddresses();

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                NbrOfEventsDataElement.Address,
                base.ClockNameDataElementAddress,
                NbrOfThisClockAddress,
                _useRuntimeDataElementAddress
            };
        }

        /// <summary>
        /// On a CT3 system, only a clock-data-changed notice is raised and nothing is subscribed.
        /// Any exception is swallowed.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (IsCT3)
                {
                    OnClockDataChanged(EventArgs.Empty);

                    return;
                }

                await base.Subscribe().ConfigureAwait(false);

                uint maxit = MaxNbrOfEvents;
                // Counting starts at the current item count, so a repeated Subscribe only adds the
                // missing indexes; the last address part carries each index.
                for (uint i = (uint)EventsDataItems.Count; i < maxit; ++i)
                {
                    var eventAddress = new DataElementAddress(DataItemBaseAddress);
                    eventAddress[eventAddress.Count - 1].Index = (ushort)i;

                    var eventDataItem = CreateDataItem(eventAddress);

                    EventsDataItems.Add(eventDataItem);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Subscribes one range pair for the current ClockIndex: run-for and start when
        /// useRuntimeSettings is true, otherwise on-at and off-at. A second call does nothing until
        /// UnsubscribeRanges clears the flag.
        /// </summary>
        public async Task SubscribeRanges(bool useRuntimeSettings)
        {
            if (_rangesSubscribed)
            {
                return;
            }

            // Set before subscribing, so UnsubscribeRanges releases this pair on a mode change or
            // when the page unsubscribes.
            _rangesSubscribed = true;

            _timeOnAtDataElement[1].Index = ClockIndex;
            _timeOffAtDataElement[1].Index = ClockIndex;
            _timeRunForDataElement[1].Index = ClockIndex;
            _timeStartDataElement[1].Index = ClockIndex;

            _timeOnAtEndAddress[1].Index = ClockIndex;
            _timeOffAtEndAddress[1].Index = ClockIndex;
            _timeRunForEndAddress[1].Index = ClockIndex;
            _timeStartEndAddress[1].Index = ClockIndex;

            if (useRuntimeSettings)
            {
                await App.CommunicationManager.Subscribe(new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress), Callback).ConfigureAwait(false);
                await App.CommunicationManager.Subscribe(new DataElementRange(_timeStartDataElement, _timeStartEndAddress), Callback).ConfigureAwait(false);
            }
            else
            {
                await App.CommunicationManager.Subscribe(new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress), Callback).ConfigureAwait(false);

                await App.CommunicationManager.Subscribe(new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress), Callback).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The pair to release is chosen by UseRuntime, so this has to run while that still
        /// reflects the mode used when subscribing.
        /// </summary>
        public async Task UnsubscribeRanges()
        {
            if (!_rangesSubscribed)
            {
                return;
            }

            _rangesSubscribed = false;

            if (UseRuntime)
            {
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress), Callback).ConfigureAwait(false);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeStartDataElement, _timeStartEndAddress), Callback).ConfigureAwait(false);
            }
            else
            {
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress), Callback).ConfigureAwait(false);
                await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress), Callback).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Handles every subscribed element: empty values and elements that fail
        /// CheckHouseAddressing are dropped. A zero count for this clock triggers
        /// ClockDataHasChanged; the runtime flag swaps range pairs and label visibility. At the
        /// last element of a section, the item visibility is updated. All remaining elements reach
        /// base.Callback. As an async void, its exceptions are swallowed here.
        /// </summary>
        protected override async void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
            if (dataElement.Value == null || dataElement.Value.Length == 0)
            {
                return;
            }

            if (!CheckHouseAddressing(dataElement))
            {
                return;
            }

            // BitConverter.ToUInt32 needs at least four bytes; a shorter value throws, and the
            // catch below absorbs it.
            if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress) && (BitConverter.ToUInt32(dataElement.Value, 0) == 0))
            {
                ClockDataHasChanged();
            }

            if (DataElementAddress.AreEqual(dataElement.Address, _useRuntimeDataElementAddress))
            {
                UpdateDataItems();

                // The current pair is released before the new flag is read into _useRuntime, and
                // the matching pair is then subscribed below.
                await UnsubscribeRanges();

                _useRuntime = BitConverter.ToBoolean(dataElement.Value, 0);

                if(!_useRuntime)
                {
                    // Without runtime mode, the event count is fixed at 8; Sort applies the same
                    // rule.
                    _nbrOfEvents.SetValue(8);
                }

                this.OnAtLabelIsVisible = !_useRuntime;
                this.OffAtLabelIsVisible = !_useRuntime;
                this.RuntimeLabelIsVisible = _useRuntime;
                this.StartLabelIsVisible = _useRuntime;

                await SubscribeRanges(_useRuntime);
            }

            if (last)
            {
                // Needs to be done at last callback of a housesection
                foreach (var eventDataItem in SortedEventsDataItems)
                {
                    eventDataItem.OnAtIsVisible = !_useRuntime;
                    eventDataItem.OffAtIsVisible = !_useRuntime;
                    eventDataItem.RuntimeIsVisible = _useRuntime;
                    eventDataItem.StartIsVisible = _useRuntime;
                }



            }

                // Elements handled above, such as the runtime flag, are still passed to the base
                // class.
                base.Callback(dataElement, first, last);

            }
            catch
            {

            }
        }

        /// <summary>
        /// Keeps the first NbrOfEvents items in list order, numbered from 1; no ordering by time is
        /// done here. With 8 events and 24 items, items 0 to 7 get Index values 1 to 8. When fewer
        /// items exist than the count, nothing changes.
        /// </summary>
        public override void Sort()
        {
            var sorted = new ObservableCollection<ClockDetailsDataItemBase>();

            if (!_useRuntime)
            {
                NbrOfEvents.SetValue(8);
            }

            // Sort occasionally can trigger before initial population of EventsDataItems is complete
            if (EventsDataItems.Count >= NbrOfEvents.GetValue())
            {
                for (int i = 0; i < NbrOfEvents.GetValue(); i++)
                {
                    EventsDataItems[i].Index = i + 1;

                    sorted.Add(EventsDataItems[i]);
                }

                // The chart gets a copy of the list on the main thread, and an
                // ObjectDisposedException from the chart is ignored.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        _onOffChart.SetCT2OnOffData(new List<ClockDetailsDataItemBase>(sorted), _useRuntime);
                    }
                    catch (System.ObjectDisposedException)
                    {
                    }
                });

                SortedEventsDataItems = sorted;
            }
        }

        /// <summary>
        /// The finally block clears both item lists even when unsubscribing fails, so the next
        /// Subscribe creates the items again from index 0.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                // The ranges go first: base.Unsubscribe clears _rangesSubscribed, after which
                // UnsubscribeRanges would release nothing.
                await UnsubscribeRanges();

                await base.Unsubscribe().ConfigureAwait(false);
            }
            catch
            {
            }
            finally
            {
                SortedEventsDataItems.Clear();

                EventsDataItems.Clear();
            }
        }

        #endregion
    }
}
