using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Clocks
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// FeedClockDetailsData class
    /// </summary>
    public class FeedClockDetailsData : ClockDetailsDataBase
    {
        #region Fields
        DataElementAddress _timeOnAtDataElement;
        IDataElementAddress _timeOnAtEndAddress;
        DataElementAddress _timeOffAtDataElement;
        IDataElementAddress _timeOffAtEndAddress;
        DataElementAddress _timeRunForDataElement;
        IDataElementAddress _timeRunForEndAddress;
        #endregion Fields

        #region Constructors, Destructors, ~

        /// <summary>
        /// Initializes a new instance of the <see cref="API.Mobile.CT3.Model.Clocks.FeedClockDetailsData"/> class.
        /// FeedClockDetailsData
        /// </summary>
        public FeedClockDetailsData()
            :base(House.FeedClock.Root, House.FeedClock.Bendpoint.Event.Root)
        {
            // The count of factory feed clocks. In Callback a value of zero means the clock set
            // has gone.
            this.NbrOfThisClockAddress = new DataElementAddress(House.FactoryFeedClock.NumberOf);
            this.MaxNbrOfEventsAddress = new DataElementAddress(House.FeedClock.Bendpoint.MaxNumberOfEvents);

            _timeOnAtDataElement = new DataElementAddress(House.FeedClock.Bendpoint.Event.TimeOnAt);
            // Each range spans from the template address out to level 3, so one subscription
            // covers that field for every clock and event.
            _timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, 3);

            _timeOffAtDataElement = new DataElementAddress(House.FeedClock.Bendpoint.Event.TimeOffAt);
            _timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, 3);

            _timeRunForDataElement = new DataElementAddress(House.FeedClock.Bendpoint.Event.TimeRunFor);
            _timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

            // Only these three fields are fetched as ranges. Start time has no range here, because
            // this class only creates the newer item, which lacks it.
            _ranges = new List<IDataElementRange>()
            {
                new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
                new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
                new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress),

            };
        }
        #endregion Constructors, Destructors, ~s

        // ---------------------------------------------------------------------------
        // Methods Public
        // ---------------------------------------------------------------------------
        #region Methods Public

        /// <summary>
        /// Does nothing for this clock type.
        /// </summary>
        public override void SetWeek1()
        {
        }

        /// <summary>
        /// Does nothing for this clock type.
        /// </summary>
        public override void SetWeek2()
        {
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
        protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
        {
            // Always the newer-generation item. The CT2 item is not created by this class.
            return new FeedClockDetailsDataItem(dataItemBaseAddress);
        }

        /// <summary>
        /// Sets the addresses of interest.
        /// </summary>
        public override void SetAddresses()
        {
            // The base call runs first, and then the list is rebuilt. Whatever subscription list
            // the base set is replaced by this one.
            base.SetAddresses();

            // Set needed addresses for observers
            _subscriptionAddresses = new List<IDataElementAddress>()
            {
                MaxNbrOfEventsAddress,
                NbrOfEventsDataElement.Address,
                ClockNameDataElementAddress,
                CurveActiveDataElement.Address,
                CurveNumberDataElement.Address,
                NbrOfThisClockAddress,
            };
        }

        /// <summary>
        /// Subscribes this instance to listen to clock changes.
        /// </summary>
        /// <returns></returns>
        public override async Task Subscribe()
        {
            // On the older generation nothing is subscribed. Raising the changed event lets
            // listeners reload right away rather than wait for data that will not come.
            if (IsCT2)
            {
                OnClockDataChanged(EventArgs.Empty);
                return;
            }
            await base.Subscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Callback throught which all data changes are processed into the clock data items
        /// </summary>
        /// <param name="dataElement">Returned data element.</param>
        /// <param name="first">Flags whether is this the first element to update within this range.</param>
        /// <param name="last">Flags whether is this the last element to update within this range.</param>
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Null or empty values are dropped before any conversion, so BitConverter never sees
            // an empty array.
            if (dataElement.Value != null)
            {
                if (dataElement.Value.Length > 0)
                {
                    if (CheckHouseAddressing(dataElement))
                    {
                        if (DataElementAddress.AreEqual(dataElement.Address, NbrOfThisClockAddress, false))
                        {
                            // Only a drop to zero clocks triggers a refresh; any other count is
                            // ignored and not passed to the base class.
                            if (BitConverter.ToUInt32(dataElement.Value, 0) == 0)
                            {
                                ClockDataHasChanged();
                            }
                        }
                        else
                        {
                            base.Callback(dataElement, first, last);
                        }
                    }
                }
            }
        }
        #endregion Methods Protected
    }
}
