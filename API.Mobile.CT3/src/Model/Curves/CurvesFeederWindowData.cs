/*
 * Holds the data for a feeder-window curve page: two curves, plus a summary of the selected
 * curve's active flag, position and status. The constructor builds the curves and calls
 * DataElementSetup, which fills the lists that Subscribe and Unsubscribe pass to the communication
 * manager. Every change comes back through Callback. Callback stores the age day or the control
 * count, or hands the element to the curve whose index matches, and copies values of the selected
 * curve into the summary properties. After each batch, and on every change of SelectedCurve,
 * sortList rebuilds the bend-point list in day order and redraws the bar series.
 */
using System;
using System.Collections.ObjectModel;
using LanriLin.Communication.Facp;
using System.Collections.Generic;
using Steema.TeeChart.Styles;
using System.Linq;
using System.Threading.Tasks;


namespace API.Mobile.CT3.Model.Curves
{
    public class CurvesFeederWindowData : BaseModel
    {
        private const int _BaseAddressLength = 3;
        private const ushort _baseAddressLength = 2;
        /// <summary>
        /// The constructor creates this many curves, with indexes 0 and 1, which are the values
        /// _selectedCurve and address[1].Index are compared against.
        /// </summary>
        private const int _numberOfCurves = 2;
        private string _currentStatus = CurrentStatus.Stop.ToString();
        /// <summary>
        /// Must stay between 0 and _numberOfCurves - 1, because sortList and UpdateValues index
        /// FeederCurves with it directly.
        /// </summary>
        private int _selectedCurve = 0;
        /// <summary>
        /// Wraps _currentDayDataElement and starts at 0. It is created in DataElementSetup, so it
        /// exists only after the constructor has run.
        /// </summary>
        private DataInt _currentDay;
        /// <summary>
        /// Filled from the first four bytes of the FactoryFeederWindow.NumberOf element and exposed
        /// read-only through NbrOfControls.
        /// </summary>
        private uint _nbrOfControls;

        /// <summary>
        /// Each Start/End pair bounds one address range. DataElementSetup turns every pair into a
        /// DataElementRange in _subscriptionRanges.
        /// </summary>
        private IDataElementAddress _currentPositionAddressStart;
        private IDataElementAddress _currentPositionAddressEnd;
        private IDataElementAddress _curveActiveAddressStart;
        private IDataElementAddress _curveActiveAddressEnd;
        private IDataElementAddress _currentStatusAddressStart;
        private IDataElementAddress _currentStatusAddressEnd;
        private IDataElementAddress _bendPointDayAddressStart;
        private IDataElementAddress _bendPointDayAddressEnd;
        private IDataElementAddress _bendPointPositionAddressStart;
        private IDataElementAddress _bendPointPositionAddressEnd;
        private IDataElementAddress _bendPointEditableAddressStart;
        private IDataElementAddress _bendPointEditableAddressEnd;

        private readonly IDataElement _currentDayDataElement;
        /// <summary>
        /// The same two lists are passed to both Subscribe and Unsubscribe, so whatever is added
        /// here is both subscribed and unsubscribed.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        private List<IDataElementRange> _subscriptionRanges;

        private Collection<CurvesFeederWindowCurveData> _feederCurves;
        private Collection<CurvesFeederWindowEntry> _currentFeederCurveData;
        /// <summary>
        /// A bar series that sortList clears and refills. Each bend point becomes one bar, with its
        /// position as the value and its day as the label.
        /// </summary>
        public Series FeederSeries {get; }

        public CurvesFeederWindowData()
        {
            FeederCurves = new Collection<CurvesFeederWindowCurveData>();
            CurrentFeederCurveData = new Collection<CurvesFeederWindowEntry>();
            FeederSeries = new Bar();

            // Each curve gets its own copy of the root address with element 1's index set to the
            // curve number. Callback later picks a curve by comparing curve.Index with
            // address[1].Index.
            for (ushort i = 0; i < _numberOfCurves; i++)
            {
                IDataElementAddress address = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveFeederWindow.Root);
                address[1].Index = i;
                FeederCurves.Add(new CurvesFeederWindowCurveData(address));
            }
            // Created before DataElementSetup runs, because that method wraps this element in
            // _currentDay.
            _currentDayDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber, null);
            // Shows curve 0's bend points at first, matching the initial _selectedCurve of 0.
            CurrentFeederCurveData = FeederCurves[0].BendPoints;
            DataElementSetup();
        }
        public override async Task Subscribe()
        {
            try
            {
                // With no client the comparison is null == true, which is false, so nothing is
                // subscribed. Any exception thrown inside the block ends the call without being
                // rethrown.
                if (App.FACPClient?.IsConnected == true)
                {
                    // Single data element subscriptions
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback));

                    // Range subscriptions
                    await App.CommunicationManager.Subscribe(_subscriptionRanges, new DataElementChangeCallback(Callback));

                    // Only on this branch are the curves switched out of read-only.
                    if (IsCT2)
                    {
                        foreach (var curve in _feederCurves)
                        {
                            curve.ReadOnly = false;
                        }
                    }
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
                    // Single data element subscriptions
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback));

                    // Range subscriptions
                    await App.CommunicationManager.Unsubscribe(_subscriptionRanges, new DataElementChangeCallback(Callback));
                }
            }
            catch (Exception)
            {
            }

        }

        private void DataElementSetup()
        {
            _curveActiveAddressStart = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveActive);
            // Bend-point ranges below pass two index values to CreateRangeEndAddress; the other
            // ranges pass one.
            _curveActiveAddressEnd = DataElementAddress.CreateRangeEndAddress(_curveActiveAddressStart, new ushort[] {1});

            _currentPositionAddressStart = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.FeederWinPosition);
            _currentPositionAddressEnd = DataElementAddress.CreateRangeEndAddress(_currentPositionAddressStart, new ushort[] {1});

            _currentStatusAddressStart = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.Status);
            _currentStatusAddressEnd = DataElementAddress.CreateRangeEndAddress(_currentStatusAddressStart, new ushort[] {1});

            _bendPointDayAddressStart = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveFeederWindow.Bendpoint.DayNumber);
            _bendPointDayAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointDayAddressStart, new ushort[] { 1, 3});

            _bendPointPositionAddressStart = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveFeederWindow.Bendpoint.FeederWinPosition);
            _bendPointPositionAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointPositionAddressStart, new ushort[] { 1, 3});

            _bendPointEditableAddressStart = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.ReadOnly);
            _bendPointEditableAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEditableAddressStart, new ushort[] {1});

            // Callback recognises these two addresses by exact comparison, so anything added here
            // also needs its own branch there.
            _subscriptionAddresses =  new List<IDataElementAddress>
            {
                Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber,
                Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFeederWindow.NumberOf
            };

            _subscriptionRanges = new List<IDataElementRange>
            {
                new DataElementRange(_bendPointDayAddressStart, _bendPointDayAddressEnd),
                new DataElementRange(_bendPointPositionAddressStart, _bendPointPositionAddressEnd),
                new DataElementRange(_currentStatusAddressStart, _currentStatusAddressEnd),
                new DataElementRange(_curveActiveAddressStart, _curveActiveAddressEnd),
                new DataElementRange(_currentPositionAddressStart, _currentPositionAddressEnd),
                new DataElementRange(_bendPointEditableAddressStart, _bendPointEditableAddressEnd)
            };

            _currentDay = new DataInt(0, _currentDayDataElement, UnitType.Unitless);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool lastItem)
        {
            // Elements with a null or empty value, or that fail CheckHouseAddressing, are skipped.
            // Even then, a lastItem element still triggers sortList below.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress address = dataElement.Address;

                if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber))
                {
                    // BitConverter reads the first four bytes, so a value shorter than four bytes
                    // throws ArgumentException.
                    _currentDay.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                    OnPropertyChanged("CurrentDay");
                }
                else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFeederWindow.NumberOf))
                {
                    _nbrOfControls = BitConverter.ToUInt32(dataElement.Value, 0);
                    NumberOfchanged?.Invoke(this, EventArgs.Empty);
                }
                else
                {
                    // The element goes to the first curve whose Index matches element 1 of the
                    // address. If no curve matches, no curve is updated.
                    foreach (var curve in FeederCurves)
                    {
                        if (curve.Index == address[1].Index)
                        {
                            curve.TryUpdate(dataElement);
                            break;
                        }
                    }
                    // Only elements for the selected curve update the summary properties. Every
                    // element is first passed on to its own curve above, so switching curves later
                    // can read values that were already stored, and the page's switch, told of the
                    // summary's change, finds the curve already holding it.
                    if(address[1].Index == _selectedCurve)
                    { 
                        // Each summary branch decodes the value by its own type: bool from the
                        // first byte, uint for the position, and uint cast to CurrentStatus for
                        // the status text.
                        if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.CurveActive, 2, 1))
                        {
                            CurveActive = BitConverter.ToBoolean(dataElement.Value, 0);
                            OnPropertyChanged("CurveActive");
                        }
                        else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.FeederWinPosition, 2, 1))
                        {
                            CurrentPosition = BitConverter.ToUInt32(dataElement.Value, 0);
                            OnPropertyChanged("CurrentPosition");
                        }
                        else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.FeederWindow.Status, 2, 1))
                        {
                            var stat = (CurrentStatus)BitConverter.ToUInt32(dataElement.Value, 0);
                            CurrentStatusText = stat.ToString();
                            OnPropertyChanged("CurrentStatusText");
                        }
                    }
                }
            }
            // Sorting once per batch, on its last item, avoids rebuilding the list and series for
            // every single element.
            if (lastItem)
                sortList();
        }

        public Collection<CurvesFeederWindowCurveData> FeederCurves
        {
            get { return _feederCurves; }
            set
            {
                // Collection does not override Equals, so only the same instance counts as equal
                // and suppresses the notification.
                if (Equals(value, _feederCurves)) return;
                _feederCurves = value;
                OnPropertyChanged();
            }
        }


        public Collection<CurvesFeederWindowEntry> CurrentFeederCurveData
        {
            get { return _currentFeederCurveData; }
            set
            {
                // sortList always assigns a freshly built collection, so every sort raises this
                // notification.
                if (Equals(value, _currentFeederCurveData)) return;
                _currentFeederCurveData = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// These setters raise no notification. Callback and UpdateValues call OnPropertyChanged by
        /// name after setting them.
        /// </summary>
        public string CurrentStatusText { get; set; }
        public bool CurveActive { get; set; }
        public uint CurrentPosition { get; set; }
        public int SelectedCurve
        {
            get
            {
                return _selectedCurve;
            }
            set
            {
                // Setting the current index again does nothing. A new index first rebuilds the
                // list and series, then reloads the summary from that curve.
                if (value != _selectedCurve)
                {
                    _selectedCurve = value;
                    sortList();
                    UpdateValues();
                }
            }
        }
        public delegate void CurveDataChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised after _nbrOfControls has been updated, so handlers reading NbrOfControls see the
        /// new count.
        /// </summary>
        public CurveDataChangedEventHandler NumberOfchanged;

        public uint NbrOfControls
        {
            get { return _nbrOfControls; }
        }
        public DataInt CurrentDay
        {
            get { return _currentDay; }
        }

        private void UpdateValues()
        {
            
            // Reads the values Callback already stored in the curve through TryUpdate, so the
            // summary matches the new curve without waiting for another change.
            CurveActive = FeederCurves[_selectedCurve].CurveActive.GetValue();
            CurrentStatusText = FeederCurves[_selectedCurve].CurrentStatus.ToString();
            CurrentPosition = FeederCurves[_selectedCurve].CurrentPosition;

            OnPropertyChanged("CurveActive");
            OnPropertyChanged("CurrentStatusText");
            OnPropertyChanged("CurrentPosition");
        }

        private void sortList()
        {
            // Starts from the selected curve's own BendPoints but ends by replacing
            // CurrentFeederCurveData with a new sorted collection. The curve's collection keeps
            // its order, but its entries get the new numbers, because they are the same objects.
            CurrentFeederCurveData = FeederCurves[_selectedCurve].BendPoints;
            // Example: bend points with days 14, 3 and 7 come out in the order 3, 7, 14 and get
            // BPNumber 1, 2 and 3. The bars are labelled "3", "7" and "14".
            List<CurvesFeederWindowEntry> sortedBP = CurrentFeederCurveData.OrderBy(DataItem => DataItem.BPDay).ToList();
            Collection<CurvesFeederWindowEntry> toAdd =new Collection<CurvesFeederWindowEntry>();
            // The series is cleared before refilling so bars from an earlier sort or another curve
            // do not pile up.
            FeederSeries.Clear();
            int count = 1;

            foreach (CurvesFeederWindowEntry entry in sortedBP)
            {
                entry.BPNumber = count++;
                toAdd.Add(entry);
                FeederSeries.Add(entry.BPPosition.GetValue(), entry.BPDay.ToString());
            }

            CurrentFeederCurveData = toAdd;
        }
    }
}
