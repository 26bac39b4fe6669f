/*
 * Tracks one house curve's PDS flushing clock bendpoint for the mobile UI by subscribing to a few
 * scalar values of that bendpoint and to six per-event ranges, then turning the updates into an
 * ordered, numbered event list. The constructor builds the bendpoint addresses at curve 0,
 * bendpoint 0. ChangeSubscriptions, driven by SelectedBendpoint, unsubscribes, rewrites the curve
 * and bendpoint indices through CreateAddresses, and subscribes again. Callback passes each
 * incoming element to the single curve entry, and after the last element of a batch sortList
 * rebuilds FlushingClockCurve. Subscribe and Unsubscribe act only while the FACP client reports a
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Curves
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Model behind the flushing clock curve view; it reaches the device only through
    /// App.CommunicationManager and receives every subscribed value through the overridden
    /// Callback.
    /// </summary>
    public class CurvesPDSFlushingClockData : BaseModel
    {
        #region Constants and Fields

        /// <summary>
        /// Sizes _curves and bounds the constructor loop, so exactly one curve entry exists and
        /// sortList can read _curves[0].
        /// </summary>
        private const int _NumberOfCurves = 1;
        /// <summary>
        /// Position within a data element address that holds the curve number; it is read and
        /// written on every address the class handles.
        /// </summary>
        private const int _CurveIndex = 1;
        /// <summary>
        /// Position within a data element address that holds the bendpoint number, used together
        /// with _CurveIndex.
        /// </summary>
        private const int _BendpointIndex = 2;
        private const int _EventIndex = 3;

        /// <summary>
        /// Backing value for SelectedBendpoint; it starts at 0, so setting 0 first does not trigger
        /// a resubscription.
        /// </summary>
        private int _selectedBendpoint;
        private IDataElement _numberOfEventsDataElement;
        private DataInt _numberOfEvents;
        private IDataElement _activeFromDayDataElement;
        private string _activeFromDayText;
        private DataInt _activeFromDay;
        /// <summary>
        /// Raw output count from the last NumberOfOutputs update; sortList turns it into each
        /// event's OutputsMask, and it stays 0 until such an update arrives.
        /// </summary>
        private ushort _numberOfOutputs;
        private readonly List<CurvesPDSFlushingClockEntry> _curves;
        /// <summary>
        /// The four single addresses subscribed in one call; CreateAddresses clears and refills it
        /// in the same order as InitializeDataElementAddresses.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses = new List<IDataElementAddress>(4);
        private readonly IDataElementAddress _clockAddress;

        /// <summary>
        /// Reference address whose curve and bendpoint indices record the selection currently
        /// subscribed; ChangeSubscriptions compares against it and Callback filters by it.
        /// </summary>
        private IDataElementAddress _bendPointBaseAddress;
        private IDataElementAddress _bendPointEventBaseAddress;
        private IDataElementAddress _bendPointMaxNumberOfEvents;
        private IDataElementAddress _nbrOfOutputsAddress;
        private IDataElementAddress _bendPointEventOnAtAddressStart;
        private IDataElementAddress _bendPointEventOnAtAddressEnd;
        private IDataElementAddress _bendPointEventOffAtAddressStart;
        private IDataElementAddress _bendPointEventOffAtAddressEnd;
        private IDataElementAddress _bendPointEventRunForAddressStart;
        private IDataElementAddress _bendPointEventRunForAddressEnd;
        private IDataElementAddress _bendPointEventRunForTotalAddressStart;
        private IDataElementAddress _bendPointEventRunForTotalAddressEnd;
        private IDataElementAddress _bendPointEventOutputsEnabledLowAddressStart;
        private IDataElementAddress _bendPointEventOutputsEnabledLowAddressEnd;
        private IDataElementAddress _bendPointEventOutputsEnabledHighAddressStart;
        private IDataElementAddress _bendPointEventOutputsEnabledHighAddressEnd;


        /// <summary>
        /// Write-only element whose value is sent by SortCurve; only its curve index follows the
        /// selection.
        /// </summary>
        private IDataElement _SortCurveDataElement;

        private Collection<CurvesPDSFlushingClockBendPointEventEntry> _flushingClockCurve;

        /// <summary>
        /// The six event-attribute ranges subscribed alongside _subscriptionAddresses;
        /// CreateAddresses rewrites the curve and bendpoint indices of their start and end
        /// addresses.
        /// </summary>
        private List<IDataElementRange> _ranges;

        #endregion

        public CurvesPDSFlushingClockData()
        {
            _curves = new List<CurvesPDSFlushingClockEntry>(_NumberOfCurves);
            for (ushort index = 0; index < _NumberOfCurves; index++)
            {
                // The loop runs once with index 0, so the readonly _clockAddress ends at curve 0,
                // bendpoint 0 and is handed to the only entry.
                _clockAddress = new DataElementAddress(House.CurvePDSFlushingClock.Bendpoint.Root);
                _clockAddress[_CurveIndex].Index = index;
                _clockAddress[_BendpointIndex].Index = index;
                _curves.Add(new CurvesPDSFlushingClockEntry(_clockAddress));
            }
            // BitConverter.GetBytes(true) yields a single byte of 1, the value SortCurve writes.
            _SortCurveDataElement = new DataElement(House.CurvePDSFlushingClock.SortCurve, BitConverter.GetBytes(true));
            // Must run before _ranges is built and before the DataInt fields below, because both
            // read the addresses and elements it creates.
            InitializeDataElementAddresses();

            FlushingClockCurve = new ObservableCollection<CurvesPDSFlushingClockBendPointEventEntry>();

            _ranges = new List<IDataElementRange>()
            {
                new DataElementRange(_bendPointEventOnAtAddressStart, _bendPointEventOnAtAddressEnd),
                new DataElementRange(_bendPointEventOffAtAddressStart, _bendPointEventOffAtAddressEnd),
                new DataElementRange(_bendPointEventRunForAddressStart, _bendPointEventRunForAddressEnd),
                new DataElementRange(_bendPointEventRunForTotalAddressStart, _bendPointEventRunForTotalAddressEnd),
                new DataElementRange(_bendPointEventOutputsEnabledLowAddressStart, _bendPointEventOutputsEnabledLowAddressEnd),
                new DataElementRange(_bendPointEventOutputsEnabledHighAddressStart, _bendPointEventOutputsEnabledHighAddressEnd),
            };
            _activeFromDay = new DataInt(0, _activeFromDayDataElement, UnitType.Unitless);
            // Starts at 99, so sortList can number up to 99 events until a real event count
            // arrives; CreateAddresses later resets it to 0.
            _numberOfEvents = new DataInt(99, _numberOfEventsDataElement, UnitType.Unitless);
            _activeFromDayText = "-";
        }

        /// <summary>
        /// Does nothing when the requested curve and bendpoint already match _bendPointBaseAddress.
        /// The order matters: Unsubscribe runs while the address lists still describe the old
        /// selection, CreateAddresses then rewrites them, and Subscribe registers the new ones. The
        /// method is async void, so callers such as SelectedBendpoint continue before the
        /// resubscription finishes.
        /// </summary>
        public async void ChangeSubscriptions(ushort curve, ushort bendpoint)
        {
            if ((_bendPointBaseAddress[_CurveIndex].Index != curve) ||
                (_bendPointBaseAddress[_BendpointIndex].Index != bendpoint))
            {
                await Unsubscribe();

                CreateAddresses(curve, bendpoint);

                _curves[0].UpdateAddresses(curve, bendpoint);
                // Only the curve index is moved here; the bendpoint index of the sort element is
                // left as it is.
                _SortCurveDataElement.Address[_CurveIndex].Index = curve;

                await Subscribe();

                // Rebuilds the list from the entry's current data right away instead of waiting
                // for the next batch's last item.
                sortList();
            }
        }

        /// <summary>
        /// Sends the fixed value true for the selected curve.
        /// </summary>
        public void SortCurve()
        {
            App.CommunicationManager.SetDataElement(_SortCurveDataElement);
        }

        public DataInt NumberOfEvents
        {
            get
            {
                return _numberOfEvents;
            }
        }

        public string ActiveFromDayText
        {
            get
            {
                return _activeFromDayText;
            }
        }

        public DataInt ActiveFromDay
        {
            get
            {
                return _activeFromDay;
            }
        }

        public Collection<CurvesPDSFlushingClockBendPointEventEntry> FlushingClockCurve
        {
            get
            {
                return _flushingClockCurve;
            }
            set
            {
                if (Equals(value, _flushingClockCurve))
                {
                    return;
                }
                _flushingClockCurve = value;
                OnPropertyChanged("FlushingClockCurve");
            }
        }

        /// <summary>
        /// Setting a new value resubscribes to that bendpoint on curve 0; Convert.ToUInt16 throws
        /// OverflowException for negative values or values above 65535.
        /// </summary>
        public int SelectedBendpoint
        {
            get { return _selectedBendpoint; }
            set
            {
                if (value != _selectedBendpoint)
                {
                    _selectedBendpoint = value;
                    ChangeSubscriptions(0, Convert.ToUInt16(_selectedBendpoint));
                }
            }
        }

        /// <summary>
        /// Processes one element from a subscription batch. Elements with no value, or that fail
        /// CheckHouseAddressing, are ignored, but the last-item sort still runs for them.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstitem, bool lastitem)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                // Compared with the static House address rather than _nbrOfOutputsAddress, so
                // curve and bendpoint indices are not checked for this value.
                if (DataElementAddress.AreEqual(dataElement.Address, House.PDSFlushingClock.Bendpoint.NumberOfOutputs, false))
                {
                    _numberOfOutputs = BitConverter.ToUInt16(dataElement.Value, 0);
                }
                foreach (CurvesPDSFlushingClockEntry entryPlusData in _curves)
                {
                    // Accepts only elements whose curve and bendpoint indices match the current
                    // selection, so late updates for a previous selection are dropped.
                    if ((_bendPointBaseAddress[_CurveIndex].Index == dataElement.Address[_CurveIndex].Index) &&
                        (_bendPointBaseAddress[_BendpointIndex].Index == dataElement.Address[_BendpointIndex].Index))
                    {
                        if (DataElementAddress.AreEqual(dataElement.Address, _activeFromDayDataElement.Address, false))
                        {
                            _activeFromDay.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                            // The device value 1000 is shown as "-"; for example, 1000 gives "-"
                            // and 5 gives "5".
                            _activeFromDayText = _activeFromDay == 1000 ? "-" : _activeFromDay.ToString();
                            OnPropertyChanged("ActiveFromDayText");
                        }
                        else if (DataElementAddress.AreEqual(dataElement.Address, _numberOfEventsDataElement.Address, false))
                        {
                            _numberOfEvents.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                            OnPropertyChanged("NumberOfEvents");
                        }


                        // Every matching element, including the two handled above, also goes to
                        // the entry, which decides through TryUpdate whether it applies to its
                        // bendpoint events.
                        entryPlusData.TryUpdate(dataElement);
                        break;
                    }
                }
            }
            // The list is rebuilt once per batch, when the communication layer marks the final
            // element, rather than once for every element.
            if (lastitem)
            {
                sortList();
            }
        }

        private void InitializeDataElementAddresses()
        {
            // All bendpoint addresses below derive from this root with curve and bendpoint indices
            // of 0; CreateAddresses later changes those indices in place.
            _bendPointBaseAddress = new DataElementAddress(House.CurvePDSFlushingClock.Bendpoint.Root);
            _bendPointBaseAddress[_CurveIndex].Index = 0;
            _bendPointBaseAddress[_BendpointIndex].Index = 0;
            _activeFromDayDataElement = new DataElement(new DataElementAddress(_bendPointBaseAddress, 224, 0), null);  // 9020/0/0/0-224 House Curve 1 PDS Flushing Clock Bendpoint 1 Active From Day Address
            _numberOfEventsDataElement = new DataElement(new DataElementAddress(_bendPointBaseAddress, 174, 0), null);  // 9020/0/0/0-174 House Curve 1 PDS Flushing Clock Bendpoint 1 Number of Events Address
            _bendPointMaxNumberOfEvents = new DataElementAddress(_bendPointBaseAddress, 476, 0);    // 9020 / 0 / 0 / 0 - 476 House Curve 1 PDS Flushing Clock Bendpoint 1 Max Number of Events Address
            _nbrOfOutputsAddress = new DataElementAddress(House.PDSFlushingClock.Bendpoint.NumberOfOutputs);

            _subscriptionAddresses.Add(_activeFromDayDataElement.Address);
            _subscriptionAddresses.Add(_numberOfEventsDataElement.Address);
            _subscriptionAddresses.Add(_bendPointMaxNumberOfEvents);
            _subscriptionAddresses.Add(_nbrOfOutputsAddress);

            // Parent address for the per-event values; the six ranges below branch from it with
            // different element ids.
            _bendPointEventBaseAddress = new DataElementAddress(_bendPointBaseAddress, 149, 0);

            _bendPointEventOnAtAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 249, 0);    // 9020/0/0/0-249/0/0 House Curve 1 PDS Flushing Clock Bendpoint 1 Event 0 On At
            _bendPointEventOnAtAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEventOnAtAddressStart, 3);

            _bendPointEventOffAtAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 248, 0);   // 9020/0/0/0-248/0/0 House Curve 1 PDS Flushing Clock Bendpoint 1 Event 0 Off At
            _bendPointEventOffAtAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEventOffAtAddressStart, 3);

            _bendPointEventRunForAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 251, 0);  // 9020/0/0/0-251/0/0 House Curve 1 PDS Flushing Clock Bendpoint 1 Event 0 Run For
            _bendPointEventRunForAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEventRunForAddressStart, 3);

            _bendPointEventRunForTotalAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 598, 0);    // 9020/0/0/0-598/0/0 House Curve 1 PDS Flushing Clock Bendpoint 1 Event 0 Run For Total
            _bendPointEventRunForTotalAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEventRunForTotalAddressStart, 3);

            _bendPointEventOutputsEnabledLowAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 597, 0); // 9020/0/0/0-597/0/0 House Curve 1 PDS Flushing Clock Bendpoint 1 Event 0 Outputs
            _bendPointEventOutputsEnabledLowAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEventOutputsEnabledLowAddressStart, 3);
            // The low and high output ranges share element id 597 and differ only in the index at
            // address position 4: 0 for low, 1 for high.
            _bendPointEventOutputsEnabledLowAddressStart[4].Index = 0;
            _bendPointEventOutputsEnabledLowAddressEnd[4].Index = 0;

            _bendPointEventOutputsEnabledHighAddressStart = new DataElementAddress(_bendPointEventBaseAddress, 597, 0); // 9020/0/0/0-597/0/0 House Curve 1 PDS Flushing Clock Bendpoint 1 Event 0 Outputs
            _bendPointEventOutputsEnabledHighAddressEnd = DataElementAddress.CreateRangeEndAddress(_bendPointEventOutputsEnabledHighAddressStart, 3);
            _bendPointEventOutputsEnabledHighAddressStart[4].Index = 1;
            _bendPointEventOutputsEnabledHighAddressEnd[4].Index = 1;
        }

        /// <summary>
        /// Points every subscribed address at the given curve and bendpoint, including
        /// _nbrOfOutputsAddress even though that address comes from a different root. Call it only
        /// between Unsubscribe and Subscribe, as ChangeSubscriptions does.
        /// </summary>
        private void CreateAddresses(ushort curve, ushort bendpoint)
        {
            _bendPointBaseAddress[_CurveIndex].Index = curve;
            _bendPointBaseAddress[_BendpointIndex].Index = bendpoint;

            _activeFromDayDataElement.Address[_CurveIndex].Index = curve;
            _activeFromDayDataElement.Address[_BendpointIndex].Index = bendpoint;

            _numberOfEventsDataElement.Address[_CurveIndex].Index = curve;
            _numberOfEventsDataElement.Address[_BendpointIndex].Index = bendpoint;

            _bendPointMaxNumberOfEvents[_CurveIndex].Index = curve;
            _bendPointMaxNumberOfEvents[_BendpointIndex].Index = bendpoint;

            _nbrOfOutputsAddress[_CurveIndex].Index = curve;
            _nbrOfOutputsAddress[_BendpointIndex].Index = bendpoint;

            // Cleared and refilled so the list holds the four current addresses once each, in the
            // same order as InitializeDataElementAddresses.
            _subscriptionAddresses.Clear();
            _subscriptionAddresses.Add(_activeFromDayDataElement.Address);
            _subscriptionAddresses.Add(_numberOfEventsDataElement.Address);
            _subscriptionAddresses.Add(_bendPointMaxNumberOfEvents);
            _subscriptionAddresses.Add(_nbrOfOutputsAddress);

            // New DataInt instances replace the old ones, so the event count reads 0 until the new
            // bendpoint reports its value, and sortList lists no events until then.
            _activeFromDay = new DataInt(0, _activeFromDayDataElement, UnitType.Unitless);
            _numberOfEvents = new DataInt(0, _numberOfEventsDataElement, UnitType.Unitless);

            foreach (IDataElementRange range in _ranges)
            {
                range.StartAddress[_CurveIndex].Index = curve;
                range.StartAddress[_BendpointIndex].Index = bendpoint;
                range.EndAddress[_CurveIndex].Index = curve;
                range.EndAddress[_BendpointIndex].Index = bendpoint;
            }
        }
        /// <summary>
        /// Subscribes to the devices.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {

                // When the client is missing or disconnected, nothing is subscribed and no error
                // is raised.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                    // Single addresses are subscribed before ranges, and both report to Callback.
                    await App.CommunicationManager.Subscribe(_ranges, Callback);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Mirrors Subscribe with the same lists and callback, under the same connection check.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {

                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Orders the events of the single entry's first bendpoint by TimeOnAt and numbers them
        /// from 1 up to NumberOfEvents. For example, with 5 events and a count of 3, the three
        /// earliest get BPNumber 1, 2 and 3 and the current output mask, and the other two are left
        /// out of the new collection unchanged.
        /// </summary>
        private void sortList()
        {
            IEnumerable<CurvesPDSFlushingClockBendPointEventEntry> collectionOfEvents = _curves[0].BendPoints[0].Events.OrderBy(DataItem => DataItem.TimeOnAt);
            List<CurvesPDSFlushingClockBendPointEventEntry> orderedListOfEvents = collectionOfEvents.ToList();
            // A new collection is built each time, so the setter sees a different reference and
            // raises a property change instead of the old collection being edited in place.
            Collection<CurvesPDSFlushingClockBendPointEventEntry> localFlushingClockCurveRef = new Collection<CurvesPDSFlushingClockBendPointEventEntry>();
            uint bpNumberIndex = 1;
            foreach (CurvesPDSFlushingClockBendPointEventEntry bendPointEvent in orderedListOfEvents)
            {
                if (bpNumberIndex <= NumberOfEvents.GetValue())
                {
                    bendPointEvent.BPNumber = bpNumberIndex;
                    bendPointEvent.OutputsMask = BitHelper.UInt16ToBitMask(_numberOfOutputs);
                    bpNumberIndex++;
                    localFlushingClockCurveRef.Add(bendPointEvent);
                }
                // Assigned inside the loop: only the first assignment raises a change, because
                // later ones pass the same reference. If there are no events, FlushingClockCurve
                // keeps its previous collection.
                FlushingClockCurve = localFlushingClockCurveRef;
            }
        }
    }
}
