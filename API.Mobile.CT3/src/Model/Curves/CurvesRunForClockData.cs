/*
 * Tracks the run-for-clock settings of one selected curve bendpoint by subscribing to device data
 * addresses and turning incoming values into bindable properties. The constructor builds one entry
 * and a fixed set of addresses at curve 0, bendpoint 0. Changing SelectedCurve or
 * SelectedBendpoint unsubscribes, rewrites the curve and bendpoint indexes in place on those same
 * addresses, and subscribes again. Callback keeps only elements for the current curve and
 * bendpoint, stores the day, event count and maximum, and passes each element to the entry. After
 * the last item of a batch it rebuilds RunForClockCurves as a sorted, numbered list of events.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using Xamarin.Forms;

#endregion

namespace API.Mobile.CT3.Model.Curves
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Overrides the base model's Subscribe, Unsubscribe and Callback so the communication manager
    /// feeds this bendpoint's values back through Callback.
    /// </summary>
    public class CurvesRunForClockData : BaseModel
    {
        #region Constants

        /// <summary>
        /// Only one entry is built. Callback loops over all entries, but sortList and
        /// ChangeSubscriptions use just _curves[0], so raising this count needs changes there too.
        /// </summary>
        private const int _NumberOfCurves = 1;

        //Index of curve in address.
        private const int _CurveIndex = 1;

        /// <summary>
        /// Address level holding the bendpoint index. InitializeDataElementAddresses and
        /// CreateAddresses write levels 1 and 2 as literals, which must stay in step with these two
        /// constants.
        /// </summary>
        private const int _BendpointIndex = 2;

        private const int _EventIndex = 3;

        #endregion

        private readonly List<CurvesRunForClockEntry> _curves;
        /// <summary>
        /// Assigned once per loop pass in the constructor; with one curve it ends as the address
        /// given to the single entry.
        /// </summary>
        private readonly IDataElementAddress _clockAddress;
        /// <summary>
        /// Holds the selected curve and bendpoint. ChangeSubscriptions compares against its indexes
        /// to skip work when nothing changed, and Callback uses them to drop data for other
        /// bendpoints.
        /// </summary>
        private IDataElementAddress _bendPointBaseAddress;
        private IDataElementAddress _bendPointEventBaseAddress;

        private IDataElementAddress _bendPointDayNumber;
        private IDataElementAddress _bendPointNumberOfEvents;
        private IDataElementAddress _bendPointMaxNumberOfEvents;

        //Event start- and end addresses.
        private int _selectedCurve, _selectedBendpoint;
        private IDataElementAddress _bendPointEventOnAtAddressStart;
        private IDataElementAddress _bendPointEventOnAtAddressEnd;
        private IDataElementAddress _bendPointEventOffAtAddressStart;
        private IDataElementAddress _bendPointEventOffAtAddressEnd;
        private IDataElementAddress _bendPointEventRunForAddressStart;
        private IDataElementAddress _bendPointEventRunForAddressEnd;
        /// <summary>
        /// Holds the same address objects as the fields above, so index changes made by
        /// CreateAddresses show up in what Subscribe and Unsubscribe pass on. Capacity is four, but
        /// three entries are added.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses = new List<IDataElementAddress>(4);
        /// <summary>
        /// Its value is the bytes of true. SortCurve writes it to the device, and
        /// ChangeSubscriptions points its curve level at the selected curve.
        /// </summary>
        private IDataElement _SortCurveDataElement;
        private Collection<CurvesRunForClockBendPointEventEntry> _runForClockCurves;
        private string _activeFromDay;
        private DataInt _numberOfEvents;
        private DataInt _day;
        /// <summary>
        /// Three ranges (on-at, off-at and run-for), each running from a start address to an end
        /// built by CreateRangeEndAddress with 3. They are subscribed alongside the single
        /// addresses.
        /// </summary>
        private List<IDataElementRange> _ranges;

        public CurvesRunForClockData()
        {
            _curves = new List<CurvesRunForClockEntry>(_NumberOfCurves);
            for (ushort i = 0; i < _NumberOfCurves; i++)
            {
                _clockAddress =
                    new DataElementAddress(House.CurveRunForClock.Bendpoint.Root);
                // Both the curve and bendpoint levels take the loop counter, so the single entry
                // starts at curve 0, bendpoint 0, matching the base address set in
                // InitializeDataElementAddresses.
                _clockAddress[_CurveIndex].Index = i;
                _clockAddress[_BendpointIndex].Index = i;
                _curves.Add(new CurvesRunForClockEntry(_clockAddress));
            }
            _SortCurveDataElement = new DataElement(House.CurveRunForClock.SortCurve, BitConverter.GetBytes(true));
            InitializeDataElementAddresses();
            // Same placeholder that Callback shows when the device reports day 1000.
            ActiveFromDay = "-";
            RunForClockCurves = new Collection<CurvesRunForClockBendPointEventEntry>();
            
            _ranges = new List<IDataElementRange>();
            // The start and end fields are only set inside InitializeDataElementAddresses, so that
            // call must come before these ranges are built.
            _ranges.Add(new DataElementRange(_bendPointEventOnAtAddressStart, _bendPointEventOnAtAddressEnd));
            _ranges.Add(new DataElementRange(_bendPointEventOffAtAddressStart, _bendPointEventOffAtAddressEnd));
            _ranges.Add(new DataElementRange(_bendPointEventRunForAddressStart, _bendPointEventRunForAddressEnd));
        }
        
        /// <summary>
        /// Resubscribes only when the curve or bendpoint differs from the base address. For
        /// example, moving from (0,0) to (0,2) unsubscribes, reindexes, updates the entry and
        /// subscribes again, while repeating (0,2) does nothing.
        /// </summary>
        public async Task ChangeSubscriptions(ushort curve, ushort bendpoint)

        {
            if (_bendPointBaseAddress[_CurveIndex].Index != curve ||
                _bendPointBaseAddress[_BendpointIndex].Index != bendpoint)
            {
                // Must run before CreateAddresses, because that method changes indexes on the very
                // objects in _subscriptionAddresses; unsubscribing afterwards would target the new
                // bendpoint instead of the old one.
                await Unsubscribe();
  
                CreateAddresses(curve, bendpoint);

                _curves[0].UpdateAddresses(curve, bendpoint);
                _SortCurveDataElement.Address[CurvesRunForClockData._CurveIndex].Index = curve;
                await Subscribe();
            }
        }

        public void SortCurve()
        {
            App.CommunicationManager.SetDataElement(_SortCurveDataElement, null);
        }
        /// <summary>
        /// Subscribe to communication engine.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                // On CT2 nothing is subscribed and listeners are told through CurveDataChanged
                // instead. This is the only place that event is raised.
                if (IsCT2)
                {
                    CurveDataChanged?.Invoke(this, System.EventArgs.Empty);
                    return;
                }

                await App.CommunicationManager.Subscribe(_subscriptionAddresses, this.Callback, false, null);
                await App.CommunicationManager.Subscribe(_ranges, Callback, null);
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Unsubscribe from communication manager.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, this.Callback, false, null);
                await App.CommunicationManager.Unsubscribe(_ranges, Callback, null);
            }
            catch (Exception)
            {
                
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool lastItem)
        {
            if (dataElement.Value != null)
            {
                foreach (CurvesRunForClockEntry item in _curves)
                {
                    if (dataElement.Value.Length != 0 &&
                    this.CheckHouseAddressing(dataElement))
                    {
                        // Data arriving for any other curve or bendpoint is ignored, including
                        // late values from a bendpoint that was just unsubscribed.
                        if (_bendPointBaseAddress[_CurveIndex].Index == dataElement.Address[_CurveIndex].Index &&
                            _bendPointBaseAddress[_BendpointIndex].Index == dataElement.Address[_BendpointIndex].Index)
                        {
                            if (DataElementAddress.AreEqual(dataElement.Address, _bendPointDayNumber, false))
                            {
                                this._day.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                                // A day of 1000 shows as "-", and any other value shows as its
                                // number; for example, 12 gives "12".
                                ActiveFromDay = (_day == 1000) ? "-" : _day.ToString();
                                OnPropertyChanged(nameof(ActiveFromDay));
                            }
                            else if (DataElementAddress.AreEqual(dataElement.Address, _bendPointNumberOfEvents, false))
                            {
                                this.NumberOfEvents.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                                OnPropertyChanged(nameof(NumberOfEvents));
                            }
                            else if (DataElementAddress.AreEqual(dataElement.Address, _bendPointMaxNumberOfEvents, false))
                            {
                                MaxNbrOfEvents = BitConverter.ToInt32(dataElement.Value, 0);
                            }

                            // Every element for the selected bendpoint, including the three
                            // handled above, goes on to the entry, which matches it against its
                            // own addresses.
                            item.TryUpdate(dataElement, false);
                        }
                    }
                }
            }

            // Runs even when this element's value was null, so the list is rebuilt once per batch.
            if (lastItem)
            {
                sortList();
            }
        }
        /// <summary>
        /// Method for initializing the different addresses.
        /// </summary>
        private void InitializeDataElementAddresses()
        {
            _bendPointBaseAddress = new DataElementAddress(House.CurveRunForClock.Bendpoint.Root);

            _bendPointBaseAddress[1].Index = 0;
            _bendPointBaseAddress[2].Index = 0;

            //Initialize the addresses for view-elements.
            _bendPointDayNumber = new DataElementAddress(_bendPointBaseAddress, 224, 0);
            _bendPointNumberOfEvents = new DataElementAddress(_bendPointBaseAddress, 174, 0);
            _bendPointMaxNumberOfEvents = new DataElementAddress(_bendPointBaseAddress, 476, 0);

            _subscriptionAddresses.Add(_bendPointDayNumber);
            _subscriptionAddresses.Add(_bendPointNumberOfEvents);
            _subscriptionAddresses.Add(_bendPointMaxNumberOfEvents);
            //Initialize the addresses for the event.
            _bendPointEventBaseAddress = new DataElementAddress(_bendPointBaseAddress, 149, 0);
            _bendPointEventOnAtAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 249, 0);
            _bendPointEventOnAtAddressEnd =
                DataElementAddress.CreateRangeEndAddress(_bendPointEventOnAtAddressStart, new ushort[] { 3 });
            _bendPointEventOffAtAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 248, 0);
            _bendPointEventOffAtAddressEnd =
                DataElementAddress.CreateRangeEndAddress(_bendPointEventOffAtAddressStart, new ushort[] { 3 });
            _bendPointEventRunForAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 251, 0);
            _bendPointEventRunForAddressEnd =
                DataElementAddress.CreateRangeEndAddress(_bendPointEventRunForAddressStart, new ushort[] { 3 });

            // Defaults until the device reports: 99 events and day 0. Because sortList keeps at
            // most NumberOfEvents events, up to 99 are listed before the real count arrives.
            _numberOfEvents = new DataInt(99, _bendPointNumberOfEvents, UnitType.Unitless);
            _day = new DataInt(0, _bendPointDayNumber, UnitType.Unitless);

        }

        /// <summary>
        /// Writes the curve into level 1 and the bendpoint into level 2 of each single and range
        /// address, then refills the subscription list with the same three objects.
        /// </summary>
        private void CreateAddresses(ushort curve, ushort bendpoint)
        {
            _bendPointBaseAddress[1].Index = curve;
            _bendPointBaseAddress[2].Index = bendpoint;

            _bendPointDayNumber[1].Index = curve;
            _bendPointDayNumber[2].Index = bendpoint;
            _bendPointNumberOfEvents[1].Index = curve;
            _bendPointNumberOfEvents[2].Index = bendpoint;
            _bendPointMaxNumberOfEvents[1].Index = curve;
            _bendPointMaxNumberOfEvents[2].Index = bendpoint;
            _subscriptionAddresses.Clear();
            _subscriptionAddresses.Add(_bendPointDayNumber);
            _subscriptionAddresses.Add(_bendPointNumberOfEvents);
            _subscriptionAddresses.Add(_bendPointMaxNumberOfEvents);

            _bendPointEventOnAtAddressStart[1].Index = curve;
            _bendPointEventOnAtAddressStart[2].Index = bendpoint;
            _bendPointEventOnAtAddressEnd[1].Index = curve;
            _bendPointEventOnAtAddressEnd[2].Index = bendpoint;

            _bendPointEventOffAtAddressStart[1].Index = curve;
            _bendPointEventOffAtAddressStart[2].Index = bendpoint;
            _bendPointEventOffAtAddressEnd[1].Index = curve;
            _bendPointEventOffAtAddressEnd[2].Index = bendpoint;

            _bendPointEventRunForAddressStart[1].Index = curve;
            _bendPointEventRunForAddressStart[2].Index = bendpoint;
            _bendPointEventRunForAddressEnd[1].Index = curve;
            _bendPointEventRunForAddressEnd[2].Index = bendpoint;

            // New DataInt objects reset the count to 99 and the day to 0 until the new bendpoint's
            // callbacks arrive. No change notification is raised here, so a view still holding the
            // old NumberOfEvents or Day object keeps it.
            this._numberOfEvents = new DataInt(99, this._bendPointNumberOfEvents, UnitType.Unitless);
            this._day = new DataInt(0, this._bendPointDayNumber, UnitType.Unitless);
        }

        private void sortList()
        {
            // Orders the single entry's events by TimeOnAt and numbers the first NumberOfEvents of
            // them from 1. For example, with a count of 2 and on-at times 30, 10 and 20, the
            // events at 10 and 20 get 1 and 2, and the one at 30 is left out.
            var TemporaryCurves = _curves[0].BendPoints[0].Events.OrderBy(DataItem => DataItem.TimeOnAt.GetValue()).ToList();
            var TMRunForCurves = new Collection<CurvesRunForClockBendPointEventEntry>();
            uint EventIndex = 1;
            foreach (var TemporaryCurve in TemporaryCurves)
            {
                if (EventIndex <= this.NumberOfEvents.GetValue())
                {
                    TemporaryCurve.BPNumber = EventIndex++;
                    TMRunForCurves.Add( TemporaryCurve);
                }
            }
            // A new collection is built every time, and Collection<T> compares by reference, so
            // the setter always raises the change.
            this.RunForClockCurves = TMRunForCurves;
        }
        public DataInt NumberOfEvents
        {
            get { return _numberOfEvents; }
        }
        public string ActiveFromDay
        {
            get => _activeFromDay;
            set
            {
                if (value == _activeFromDay)
                    return;
                _activeFromDay = value;
                OnPropertyChanged(nameof(ActiveFromDay));
            }
        }
        public DataInt Day
        {
            get { return _day; }
        }
        public Collection<CurvesRunForClockBendPointEventEntry> RunForClockCurves
        {
            get { return this._runForClockCurves; }
            set
            {
                if (Equals(value, _runForClockCurves)) return;
                _runForClockCurves = value;
                OnPropertyChanged(nameof(RunForClockCurves));
            }
        }
        public int SelectedCurve
        {
            get => this._selectedCurve;
            set
            {
                if (value != _selectedCurve)
                {
                    _selectedCurve = value;
                        // Convert.ToUInt16 throws OverflowException for negative values or values
                        // above 65535, after the field is already stored. The returned task is not
                        // awaited, so the setter returns before resubscribing finishes.
                        ChangeSubscriptions(Convert.ToUInt16(_selectedCurve), Convert.ToUInt16(_selectedBendpoint)).ConfigureAwait(false);
                }
            }
        }
        public int SelectedBendpoint
        {
            get => this._selectedBendpoint;
            set
            {
                if (value != _selectedBendpoint)
                {
                    _selectedBendpoint = value;
                        // Uses the stored curve with the new bendpoint, so the subscription always
                        // follows both current selections.
                        ChangeSubscriptions(Convert.ToUInt16(_selectedCurve), Convert.ToUInt16(_selectedBendpoint)).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Set only from Callback, and no change notification is raised for it.
        /// </summary>
        public int MaxNbrOfEvents { get; internal set; }

        public event CurveDataChangedEvent CurveDataChanged;

        public delegate void CurveDataChangedEvent(object sender, System.EventArgs e);
    }
}
