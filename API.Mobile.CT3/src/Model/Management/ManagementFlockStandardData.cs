/*
 * Mirrors a flock standard table held by a connected controller: a day-or-week mode flag, a bird
 * scale count, and ten bendpoint rows, each with a day or week number and a weight. The
 * constructor builds two single addresses and four address ranges. Subscribe and Unsubscribe
 * register them with the communication manager only while the client reports a connection, and
 * they swallow any exception. Incoming values reach Callback, which sends the mode flag to every
 * row, the scale count to the NumberOfChanged event, and anything else to each row's TryUpdate. At
 * the end of a batch, SortCollection reorders the rows by bendpoint day on the main thread and
 * renumbers them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementFlockStandardData : BaseModel
    {
        #region constructor

        internal ManagementFlockStandardData()
        {
            // These two values are subscribed one address at a time; the bendpoint tables are
            // covered by the ranges built below.
            _subscriptionAddresses = new List<IDataElementAddress>
                                     {
                                         Addresses.House.BirdWeigher.DayOrWeek,
                                         Addresses.House.FactoryScale.NumberOf
                                     };

            _startAddressDayBendPointDay = Addresses.House.BirdWeigher.StandardDays.Bendpoint.DayNumber;
            // Each range end comes from its start through CreateRangeEndAddress with the same
            // BaseAddressLength, so all four ranges are built alike.
            _endAddressDayBendPointDay = DataElementAddress.CreateRangeEndAddress(_startAddressDayBendPointDay, BaseAddressLength);

            _startAddressDayBendPointWeight = Addresses.House.BirdWeigher.StandardDays.Bendpoint.Weight;
            _endAddressDayBendPointWeight = DataElementAddress.CreateRangeEndAddress(_startAddressDayBendPointWeight, BaseAddressLength);

            FlockStandardDataItems = new ObservableCollection<FlockStandardDataItem>();

            // One row is made per index from 0 to StandardEntrys minus one, which gives ten rows.
            for (ushort i = 0; i < StandardEntrys; i++)
            {
                var idx = new DataElementAddress(Addresses.House.BirdWeigher.StandardDays.Bendpoint.Root);
                // Segment 3 of each row's address holds the row index, so row 4 differs from row 0
                // only there.
                idx[3].Index = i;

                FlockStandardDataItems.Add(new FlockStandardDataItem(idx));
            }


            _startAddressWeekBendPointWeek = Addresses.House.BirdWeigher.StandardWeeks.Bendpoint.DayNumber;
            _endAddressWeekBendPointWeek = DataElementAddress.CreateRangeEndAddress(_startAddressWeekBendPointWeek, BaseAddressLength);

            _startAddressWeekBendPointWeight = Addresses.House.BirdWeigher.StandardWeeks.Bendpoint.Weight;
            _endAddressWeekBendPointWeight = DataElementAddress.CreateRangeEndAddress(_startAddressWeekBendPointWeight, BaseAddressLength);

            // The four ranges are day bendpoint numbers, day weights, week bendpoint numbers and
            // week weights, all delivered to the same Callback.
            _ranges = new List<IDataElementRange>
                      {
                          new DataElementRange(_startAddressDayBendPointDay, _endAddressDayBendPointDay),
                          new DataElementRange(_startAddressDayBendPointWeight, _endAddressDayBendPointWeight),
                          new DataElementRange(_startAddressWeekBendPointWeek, _endAddressWeekBendPointWeek),
                          new DataElementRange(_startAddressWeekBendPointWeight, _endAddressWeekBendPointWeight)
                      };
        }

        #endregion


        #region private members

        private const int BaseAddressLength = 3;
        private const int StandardEntrys = 10;

        /// <summary>
        /// A value of 0 selects days and any other value selects weeks, both here and in
        /// TimeTypeResourceText.
        /// </summary>
        private uint _dayOrWeek;
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        private readonly IDataElementAddress _startAddressDayBendPointDay;
        private readonly IDataElementAddress _endAddressDayBendPointDay;

        private readonly IDataElementAddress _startAddressDayBendPointWeight;
        private readonly IDataElementAddress _endAddressDayBendPointWeight;

        private readonly IDataElementAddress _startAddressWeekBendPointWeek;
        private readonly IDataElementAddress _endAddressWeekBendPointWeek;

        private readonly IDataElementAddress _startAddressWeekBendPointWeight;
        private readonly IDataElementAddress _endAddressWeekBendPointWeight;

        private readonly List<IDataElementRange> _ranges;

        #endregion


        #region public properties

        public ObservableCollection<FlockStandardDataItem> FlockStandardDataItems { get; }

        #endregion


        #region public methods

        public override async Task Subscribe()
        {
            try
            {
                // A null client makes this comparison false, so nothing is subscribed and nothing
                // is thrown.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                    // The single addresses and the ranges share one Callback, which tells them
                    // apart by address.
                    await App.CommunicationManager.Subscribe(_ranges, Callback);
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
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion


        #region private methods

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Elements with no value bytes, or that fail the base class house check, are dropped
            // before any parsing.
            if (dataElement.Value == null || dataElement.Value.Length <= 0 || !CheckHouseAddressing(dataElement))
            {
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.BirdWeigher.DayOrWeek, false))
            {
                // The field is set directly rather than through the DayOrWeek setter, so a value
                // received from the controller is not written back to it.
                _dayOrWeek = BitConverter.ToUInt32(dataElement.Value, 0);

                // The header text depends on DayOrWeek, so both bindings are told to refresh.
                OnPropertyChanged(nameof(TimeTypeResourceText));
                OnPropertyChanged(nameof(DayOrWeek));
                // The rows are read here while SortCollection may be refilling them on the main
                // thread.
                lock (FlockStandardDataItems)
                {
                    foreach (var flockStandardDataItem in FlockStandardDataItems)
                    {
                        // A received 0 sets UseDays to true. A received 1 sets it to false, and
                        // each row then displays week values.
                        flockStandardDataItem.UseDays = _dayOrWeek == 0;
                        flockStandardDataItem.UpdateProperty(nameof(FlockStandardDataItem.DayWeekDisplayValue));
                    }
                }

                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryScale.NumberOf, false))
            {
                // This value is read from the first four bytes of the element's value, in the
                // platform's byte order.
                NumberOfBirdScales = BitConverter.ToUInt32(dataElement.Value, 0);

                OnNumberOfChanged(EventArgs.Empty);

                return;
            }

            // Any other address, such as a bendpoint day or weight, is offered to every row, and
            // each row's TryUpdate decides whether it applies.
            lock (FlockStandardDataItems)
            {
                foreach (var flockStandardDataItem in FlockStandardDataItems)
                {
                    flockStandardDataItem.TryUpdate(dataElement);
                }
            }
            // Sorting runs once per batch, when the element flagged as last arrives, rather than
            // after every element.
            if (last)
            {
                SortCollection();
            }
        }

        #endregion


        #region Resources

        public string UseResourceText =>
            Resx.AppResources.Management_Flock_Standard_StandardActiveText;

        /// <summary>
        /// A DayOrWeek of 0 picks the day header; any other value picks the week text.
        /// </summary>
        public string TimeTypeResourceText =>
            DayOrWeek == 0 ? Resx.AppResources.Management_Flock_Standard_BPDayHeaderText :
                             Resx.AppResources.Management_Flock_Standard_WeekText;

        public string StandardResourceText =>
            Resx.AppResources.Management_Flock_Standard_BPWeightHeaderText;

        #endregion


        #region public proeprties

        public uint NumberOfBirdScales { get; private set; }

        #endregion


        #region DayOrWeek

        public uint DayOrWeek
        {
            get => _dayOrWeek;
            set
            {
                // If the value is unchanged, nothing is sent to the controller.
                if (_dayOrWeek == value) return;

                _dayOrWeek = value;
                // The local field is updated before the write is sent. No property change is
                // raised here; Callback raises it when the controller reports the value.
                App.CommunicationManager.SetDataElement(new DataElement(Addresses.House.BirdWeigher.DayOrWeek, BitConverter.GetBytes(_dayOrWeek)));
            }
        }

        #endregion


        #region events

        public event NumberofChangedEventHandler NumberOfChanged;

        /// <summary>
        ///     Represents the method that will handle number of bird scales changed events.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">An System.EventArgs object containing the event data.</param>
        public delegate void NumberofChangedEventHandler(object sender, EventArgs e);


        #endregion


        #region protected event

        /// <summary>
        ///     Raises the <see cref="NumberOfChanged" /> event.
        /// </summary>
        /// <param name="e">An System.EventArgs object containing the event data.</param>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            // The null-conditional call makes raising the event a no-op when there are no
            // handlers.
            NumberOfChanged?.Invoke(this, e);
        }

        #endregion


        public void SortCollection()
        {
            // The sorted snapshot is taken on the calling thread, but the collection is cleared
            // and refilled on the main thread, because the bound view may only observe changes
            // there. Both hold the collection's lock, so a snapshot never sees it half refilled.
            List<FlockStandardDataItem> sortedByDaysList;
            lock (FlockStandardDataItems)
            {
                // OrderBy is a stable sort, so rows with BpDay 14, 7 and 0 become 0, 7 and 14, and
                // equal days keep their existing order.
                sortedByDaysList = FlockStandardDataItems.OrderBy(item => item.BpDay).ToList();
            }

            // The refill is queued and runs later, so callers return before the view shows the new
            // order.
            Device.BeginInvokeOnMainThread(() => {
                try
                {
                    lock (FlockStandardDataItems)
                    {
                        FlockStandardDataItems.Clear();
                        foreach (var item in sortedByDaysList)
                        {
                            FlockStandardDataItems.Add(item);
                            // LineNumber is one-based: the first item added is found at index 0
                            // and gets 1, the tenth gets 10.
                            item.LineNumber = (FlockStandardDataItems.IndexOf(item) + 1);
                            // Assigning LineNumber alone does not notify the view, so the row is
                            // told to raise the change itself.
                            item.UpdateProperty(nameof(item.LineNumber));
                        }
                    }
                }
                catch (Exception) {
                }
            });            
        }
    }
}
