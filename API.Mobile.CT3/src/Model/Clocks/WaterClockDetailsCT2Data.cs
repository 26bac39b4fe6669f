/*
 * Holds the detail data for one water clock on a CT2 panel. Events are read per clock and per feed
 * day from two ranges: start time and run time. Subscribe skips CT3 panels; otherwise it
 * subscribes through the base and then refreshes the data items. SubscribeRanges pins the ranges
 * to ClockIndex and FeedDayIndex before subscribing them with Callback. After the last element of
 * a batch, Callback calls Sort, which trims and renumbers the items and pushes them to the on/off
 * chart on the main thread.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Timers;
using FACP = Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace API.Mobile.CT3.Model.Clocks
{
    public class WaterClockDetailsCT2Data : ClockDetailsDataBase
    {
        #region Fields

        private DataElementAddress _timeStartDataElement;
        private IDataElementAddress _timeStartEndAddress;
        private DataElementAddress _timeRunForDataElement;
        private IDataElementAddress _timeRunForEndAddress;
        #endregion

        #region Constructors

        public WaterClockDetailsCT2Data()
            : base(FACP.CT2House.WaterClock.Root, FACP.CT2House.WaterClock.Bendpoint.Event.Root)
        {
            // MaxNbrOfEvents starts at 24 here. MaxNbrOfEventsAddress is still added to the
            // subscriptions in SetAddresses.
            MaxNbrOfEvents = 24;
            // The clock count comes from the FactoryFemaleWaterClock entry of the House branch,
            // not the CT2House branch used by the other addresses here.
            NbrOfThisClockAddress = new DataElementAddress(FACP.House.FactoryFemaleWaterClock.NumberOf);
            MaxNbrOfEventsAddress = new DataElementAddress(FACP.CT2House.WaterClock.Bendpoint.MaxNumberOfEvents);

            _timeStartDataElement = new DataElementAddress(FACP.CT2House.WaterClock.Bendpoint.Event.TimeStart);
            _timeStartEndAddress = DataElementAddress.CreateRangeEndAddress(_timeStartDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(FACP.CT2House.WaterClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            // Only start time and run time are subscribed as ranges. The data items also create on
            // and off time elements, but no ranges are built for them here.
            _ranges = new List<IDataElementRange>()
            {
                new DataElementRange(_timeStartDataElement, _timeStartEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
            };
        }
        #endregion

        #region Private methods

        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            return new WaterClockDetailsCT2DataItem(dataItemBaseAddress);
        }

        public override void SetWeek1()
        {
            return;
        }

        public override void SetWeek2()
        {
            return;
        }

        public override void SetAddresses()
        {
            base.SetAddresses();

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                MaxNbrOfEventsAddress,

                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address,
                NbrOfThisClockAddress
            };
        }

        public override async Task Subscribe()
        {
            // Any exception from the base subscription or from UpdateDataItems is swallowed. The
            // items are then left as they were, and the caller sees a completed task.
            try
            {
                // On a CT3 panel nothing is subscribed; OnClockDataChanged is raised with empty
                // args instead.
                if (IsCT3)
                {
                    OnClockDataChanged(EventArgs.Empty);
                    return;
                }

                await base.Subscribe().ConfigureAwait(false);
                UpdateDataItems();
            }
            catch
            {
                //ignoring
            }
        }

        /// <summary>
        /// Level 1 of every range is set to the clock and level 2 to the current feed day before
        /// subscribing, so only that clock's and day's events are read. Nothing runs once ranges are
        /// marked subscribed.
        /// </summary>
        public override async Task SubscribeRanges()
        {
            if (!_rangesSubscribed)
            {
                foreach (var dataElementRange in _ranges)
                {
                    // Start and end get the same index at levels 1 and 2, so each range spans only
                    // the remaining levels. The ranges are changed in place, so these indices stay
                    // in _ranges afterwards.
                    dataElementRange.StartAddress[1].Index = ClockIndex;
                    dataElementRange.EndAddress[1].Index = ClockIndex;
                    dataElementRange.StartAddress[2].Index = FeedDayIndex;
                    dataElementRange.EndAddress[2].Index = FeedDayIndex;
                }
                await App.CommunicationManager.Subscribe(_ranges, Callback);
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                // This clock type's count is handled here. Zero calls ClockDataHasChanged, and any
                // other value is dropped without reaching the base.
                if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress))
                {
                    var clocksCounter = BitConverter.ToUInt32(dataElement.Value, 0);
                    if (clocksCounter == 0)
                    {
                        ClockDataHasChanged();
                    }
                }
                else
                {
                    base.Callback(dataElement, first, last);
                }
            }

            // Sort runs whenever last is true, even if the final element was filtered out above,
            // so a batch ending in an empty value is still sorted.
            if (last)
            {
                Sort();
            }
        }

        /// <summary>
        /// Keeps only the first NbrOfEvents items and renumbers them from 1; e.g. 24 items with 6
        /// events gives items 1 to 6. Nothing changes while there are fewer items than events.
        /// </summary>
        public override void Sort()
        {
            var validEvents = new ObservableCollection<ClockDetailsDataItemBase>();
            // With 10 items and NbrOfEvents at 12, nothing happens and SortedEventsDataItems keeps
            // its previous collection.
            if (EventsDataItems.Count >= NbrOfEvents.GetValue())
            {
                for (var i = 0; i < NbrOfEvents.GetValue(); i++)
                {
                    // Index is set on the objects held in EventsDataItems, so the renumbering also
                    // shows through that list.
                    EventsDataItems[i].Index = i + 1;
                    validEvents.Add(EventsDataItems[i]);
                }

                // The chart gets a copy of the list on the UI thread. An ObjectDisposedException
                // there is ignored, which covers a chart disposed before the queued call runs.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        _onOffChart.SetCT2OnOffData(new List<ClockDetailsDataItemBase>(validEvents), true);
                    }
                    catch (ObjectDisposedException)
                    {
                    }
                });
                // This assignment happens on the calling thread, so it can take effect before the
                // queued chart update has run.
                this.SortedEventsDataItems = validEvents;
            }
        }
        #endregion
    }
}
