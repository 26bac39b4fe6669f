/*
 * Mirrors a minimum ventilation timer curve held by the FACP controller: the curve-active flag,
 * the age day, the current on and off times, and ten bend points. The constructor creates the
 * collection and then DataElementSetup, which builds the single addresses, three bend-point ranges
 * and the entry list. Subscribe registers Callback for all of them, and Callback routes each
 * incoming value either to a field or to the entry whose address index matches. When a batch ends,
 * sortList orders the entries by day, renumbers them, rebuilds both chart series and raises
 * CurveDataChanged. The TimerOn and TimerOff setters write values back to the controller.
 */
using Valroza.CT3.UI.Application.Model;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using Steema.TeeChart.Styles;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// This class contains the data and subscriptions for a minimum ventilation timer curve
    /// </summary>
    public class CurvesMinimumVentilationTimerData : BaseModel
    {
        #region fields

        /// <summary>
        /// Set from received values by Callback and exposed read-only through CurveActive; starts
        /// false until the first value arrives.
        /// </summary>
        private DataBool _curveActive;

        private DataInt _dayNumber;
        /// <summary>
        /// Raw on time, written by Callback without a controller write-back and by TimerOn with
        /// one.
        /// </summary>
        private int _valueOn;
        private int _valueOff;

        /// <summary>
        /// Each data element keeps one fixed address; the on and off elements are also reused as
        /// the carriers for outgoing writes.
        /// </summary>
        private IDataElement _curveActiveDataElement;
        private IDataElement _dayNumberDataElement;
        private IDataElement _valueOnDataElement;
        private IDataElement _valueOffDataElement;

        /// <summary>
        /// Single-address subscriptions, four entries, built once in DataElementSetup and passed
        /// unchanged to both Subscribe and Unsubscribe.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        private List<IDataElementRange> _subscriptionRanges;

        // extra addresses to sort the subscribtions
        private IDataElementAddress _startAddressBendPointDay;
        private IDataElementAddress _endAddressBendPointDay;
        private IDataElementAddress _startAddressBendPointOn;
        private IDataElementAddress _endAddressBendPointOn;
        private IDataElementAddress _startAddressBendPointOff;
        private IDataElementAddress _endAddressBendPointOff;

        /// <summary>
        /// Replaced as a whole by sortList, so a consumer holding the old reference will not see
        /// later reorderings.
        /// </summary>
        private Collection<CurvesMinimumVentilationTimerEntry> _minimumVentilationTimerEntries;

        /// <summary>
        /// Serves both as the argument for range end addresses and as the address level whose Index
        /// tells one bend point from another.
        /// </summary>
        private const int _BaseAddressLength = 3;

        #endregion // fields

        #region Events

        /// <summary>
        /// Event to indicate that one of the bend points in a curve has changed
        /// </summary>
        public event CurveDataChangedEventHandler CurveDataChanged;

        public event CurveDataChangedEventHandler MarkerDataChanged;

        /// <summary>
        /// Chart lines of day against on time and day against off time, refilled from scratch on
        /// each sort.
        /// </summary>
        public Series OnSeries { get; }

        public Series OffSeries { get; }

        #endregion // Events

        #region constructors
        /// <summary>
        /// The collection must exist before DataElementSetup runs, because that method clears and
        /// fills it.
        /// </summary>
        public CurvesMinimumVentilationTimerData() : base()
        {
            MinimumVentilationTimerEntries = new Collection<CurvesMinimumVentilationTimerEntry>();
            OnSeries = new Line();
            OffSeries = new Line();

            DataElementSetup();
        }

        public Collection<CurvesMinimumVentilationTimerEntry> MinimumVentilationTimerEntries
        {
            get { return _minimumVentilationTimerEntries; }
            set
            {
                // Collection does not override Equals, so this compares references; assigning the
                // same instance raises no notification.
                if (Object.Equals(value, _minimumVentilationTimerEntries))
                {
                    return;
                }
                _minimumVentilationTimerEntries = value;
                OnPropertyChanged(nameof(MinimumVentilationTimerEntries));
            }
        }

        #endregion // constructors

        #region methods

        /// <summary>
        /// Subscribe to data elements of FarmData in FACP
        /// </summary>
        /// <returns></returns>
        public override async Task Subscribe()
        {
            try
            {
                // With no client or no connection nothing is registered, and this method does not
                // try again later.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false);
                    await App.CommunicationManager.Subscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Unsubscribe from data elements of FarmData in FACP
        /// </summary>
        /// <returns></returns>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false);
                    await App.CommunicationManager.Unsubscribe(_subscriptionRanges, Callback);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Setup data element addresses
        /// </summary> 
        private void DataElementSetup()
        {
            // Setup single data elment subscriptions
            _curveActiveDataElement = new DataElement(new DataElementAddress(Addresses.House.MVT.CurveActive));
            _dayNumberDataElement = new DataElement(new DataElementAddress(Addresses.House.AgeDay.AgeDayNumber));
            _valueOnDataElement = new DataElement(new DataElementAddress(Addresses.House.MVT.CurveMVT.TimeValueON));
            _valueOffDataElement = new DataElement(new DataElementAddress(Addresses.House.MVT.CurveMVT.TimeValueOFF));

            _subscriptionAddresses = new List<IDataElementAddress>(4)
            {
                _curveActiveDataElement.Address,
                _dayNumberDataElement.Address,
                _valueOnDataElement.Address,
                _valueOffDataElement.Address
            };

            // Setup Subscribtion ranges
            _startAddressBendPointDay = Addresses.House.MVT.CurveMVT.Bendpoint.DayNumber;
            // Each range starts at one bend-point field and ends at an address derived from it
            // with _BaseAddressLength, so one subscription covers that field across the bend
            // points.
            _endAddressBendPointDay = DataElementAddress.CreateRangeEndAddress(_startAddressBendPointDay, new ushort[] { _BaseAddressLength });

            _startAddressBendPointOn = Addresses.House.MVT.CurveMVT.Bendpoint.TimeValueON;
            _endAddressBendPointOn = DataElementAddress.CreateRangeEndAddress(_startAddressBendPointOn, new ushort[] { _BaseAddressLength });

            _startAddressBendPointOff = Addresses.House.MVT.CurveMVT.Bendpoint.TimeValueOFF;
            _endAddressBendPointOff = DataElementAddress.CreateRangeEndAddress(_startAddressBendPointOff, new ushort[] { _BaseAddressLength });

            _subscriptionRanges = new List<IDataElementRange>(3)
            {
                new DataElementRange(_startAddressBendPointDay, _endAddressBendPointDay),
                new DataElementRange(_startAddressBendPointOn, _endAddressBendPointOn),
                new DataElementRange(_startAddressBendPointOff, _endAddressBendPointOff)
            };

            MinimumVentilationTimerEntries.Clear();
            // Creates ten entries with indices 0 to 9; for index 4, the copied root address gets
            // Index 4 at level 3, which Callback later matches against.
            for (ushort index = 0; index < 10; index++)
            {
                DataElementAddress newAddress = new DataElementAddress(Addresses.House.MVT.CurveMVT.Bendpoint.Root);
                newAddress[_BaseAddressLength].Index = index;
                MinimumVentilationTimerEntries.Add(new CurvesMinimumVentilationTimerEntry(newAddress));
            }

            // Placeholders of 0 and false hold until the controller sends values.
            _dayNumber = new DataInt(0, _dayNumberDataElement, UnitType.Unitless);
            _curveActive = new DataBool(false, _curveActiveDataElement);
        }

        /// <summary>
        /// Callback function for data element subscriptions
        /// </summary>
        /// <param name="dataElement"></param>
        /// <param name="first"></param>
        /// <param name="lastItem"></param>
        protected override void Callback(IDataElement dataElement, bool first, bool lastItem)
        {
            // Lets make sure that we got a value with this call back, and the data element is in the expected addressing
            if (((dataElement.Value != null) && (dataElement.Value.Length > 0)) && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress address = dataElement.Address;

                // Look for house data addresses (curve active, date)
                if (DataElementAddress.AreEqual(address, Addresses.House.MVT.CurveActive, false))
                {
                    // ToBoolean reads only the first byte; any nonzero byte means true.
                    _curveActive.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    CurveActiveUI = _curveActive.GetValue();
                    OnPropertyChanged(nameof(CurveActiveUI));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.AgeDay.AgeDayNumber, false))
                {
                    // ToInt32 needs at least four bytes; a shorter payload makes BitConverter
                    // throw out of the callback.
                    _dayNumber.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    // Markers are notified before the TimerDay property change.
                    MarkerDataChanged?.Invoke(this, EventArgs.Empty);

                    OnPropertyChanged(nameof(TimerDay));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVT.CurveMVT.TimeValueON, false))
                {
                    // The field is set directly rather than through TimerOn, so a value received
                    // from the controller is not sent back to it.
                    _valueOn = BitConverter.ToInt32(dataElement.Value, 0);
                    OnPropertyChanged(nameof(TimerOn));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVT.CurveMVT.TimeValueOFF, false))
                {
                    _valueOff = BitConverter.ToInt32(dataElement.Value, 0);
                    OnPropertyChanged(nameof(TimerOff));
                }
                else
                {
                    // At this point all the house data elements are check, so any other data elements must be special cases --> Bendpoints
                    foreach (var item in MinimumVentilationTimerEntries)
                    {
                        // Element addresses must have a level at _BaseAddressLength; the four
                        // single addresses are handled by the earlier branches.
                        if (item.Index == address[_BaseAddressLength].Index)
                        {
                            // Passes the base class's IsCT2 flag so that the entry can read the
                            // value in the matching layout.
                            item.TryUpdate(dataElement, IsCT2);
                        }
                    }
                }
            }
            // Update the bendpoint values
            if (lastItem)
            {
                // Sorting once per batch avoids rebuilding the series for every bend-point element
                // that arrives.
                sortList();
            }
        }

        #endregion // methods

        #region properties

        public DataBool CurveActive
        {
            get
            {
                return _curveActive;
            }
        }

        public bool CurveActiveUI { get; set; }

        public DataInt TimerDay
        {
            get
            {
                return _dayNumber;
            }
        }

        public int TimerOn
        {
            get
            {
                return _valueOn;
            }
            set
            {
                // Writes only on a real change, so setting the same value sends nothing.
                if (_valueOn != value)
                {
                    _valueOn = value;
                    _valueOnDataElement.Value = BitConverter.GetBytes(value);
                    // The send is started and discarded, so a failed write does not surface here
                    // and the local value stays changed.
                    _ = App.CommunicationManager.SetDataElement(_valueOnDataElement);
                }
            }
        }

        public int TimerOff
        {
            get
            {
                return _valueOff;
            }
            set
            {
                if (_valueOff != value)
                {
                    _valueOff = value;
                    _valueOffDataElement.Value = BitConverter.GetBytes(value);
                    // Mirrors TimerOn: the local field changes first, then the bytes are sent
                    // without waiting for the result.
                    _ = App.CommunicationManager.SetDataElement(_valueOffDataElement);
                }
            }
        }

        #endregion // properties

        private void sortList()
        {
            // OrderBy is stable, so entries with equal days keep their previous relative order.
            var array = MinimumVentilationTimerEntries.OrderBy(DataItem => DataItem.BPDay).ToList();
            Collection<CurvesMinimumVentilationTimerEntry> collection = new Collection<CurvesMinimumVentilationTimerEntry>();

            OnSeries.Clear();
            OffSeries.Clear();

            int count = 1;
            foreach (var item in array)
            {
                // Numbering starts at 1 in sorted order; for days 20, 5 and 10, the entry for day
                // 5 gets 1, day 10 gets 2 and day 20 gets 3.
                item.BPNumber = count;
                count++;

                collection.Add(item);

                // Entries with a day of 1000 or more stay in the list and keep a number but are
                // left out of both series.
                if (item.BPDay.GetValue() < 1000)
                {
                    OnSeries.Add(item.BPDay.GetValue(), item.BPOn.GetValue());
                    OffSeries.Add(item.BPDay.GetValue(), item.BPOff.GetValue());
                }
            }
            // A new instance always differs from the old one, so this raises PropertyChanged on
            // every sort.
            MinimumVentilationTimerEntries = collection;

            CurveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared signature for both CurveDataChanged and MarkerDataChanged, which are raised with
        /// EventArgs.Empty.
        /// </summary>
        public delegate void CurveDataChangedEventHandler(object sender, EventArgs e);

    }
}
