/*
 * Keeps the app's view of one CT2 run-for clock bend point in step with the controller, one bend
 * point at a time. The constructor builds the base, day and event-count addresses and one range
 * per event time field. Subscribe and Unsubscribe pass these to the communication manager, all
 * with Callback. Choosing another bend point goes through ChangeSubscriptions, which releases the
 * old subscriptions, rewrites part 2 of every address in place and subscribes again. Callback
 * stores the day and count itself and hands every other matching value to the curve holder. On the
 * last element of a batch, SortList rebuilds the visible event list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// The run-for (feed) clock curve of a CT2 house, seen one bend point at a time: the day the
    /// selected bend point applies from, its number of events and its events (on at, off at),
    /// listed in time order. CurveDataChanged tells the page after each batch and when the house
    /// type changes.
    /// </summary>
    public class CurvesCT2RunForClockData : BaseModel
    {
        #region Constants and Fields

        /// <summary>
        /// Positions inside an address: part 1 is the curve, part 2 the bend point, part 3 the
        /// event slot.
        /// </summary>
        private const int _CurveIndex = 1;
        private const int _BendpointIndex = 2;
        private const int _EventIndex = 3;

        private readonly CurvesRunForClockEntry _curve;
        private readonly IDataElementAddress _bendPointBaseAddress;
        private readonly IDataElement _dayNumberDataElement;
        private readonly IDataElement _numberOfEventsDataElement;
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        private readonly List<IDataElementRange> _ranges;

        /// <summary>
        /// Callback writes these fields directly rather than through the properties, so a value
        /// received from the controller is never sent back to it.
        /// </summary>
        private int _day;
        private int _numberOfEvents;
        private int _selectedBendpoint;
        private Collection<CurvesRunForClockBendPointEventEntry> _runForClockCurves = new Collection<CurvesRunForClockBendPointEventEntry>();

        #endregion

        public event EventHandler CurveDataChanged;

        /// <summary>
        /// Everything starts on curve 0, bend point 0, which matches _selectedBendpoint's default,
        /// so setting SelectedBendpoint to 0 first changes nothing.
        /// </summary>
        public CurvesCT2RunForClockData()
        {
            _bendPointBaseAddress = new DataElementAddress(Addresses.CT2House.CurveRunForClock.Bendpoint.Root);
            _bendPointBaseAddress[_CurveIndex].Index = 0;
            _bendPointBaseAddress[_BendpointIndex].Index = 0;
            _curve = new CurvesRunForClockEntry(_bendPointBaseAddress);

            _dayNumberDataElement = new DataElement(new DataElementAddress(Addresses.CT2House.CurveRunForClock.Bendpoint.DayNumber), null);
            _numberOfEventsDataElement = new DataElement(new DataElementAddress(Addresses.CT2House.CurveRunForClock.Bendpoint.NumberOfEvents), null);
            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                _dayNumberDataElement.Address,
                _numberOfEventsDataElement.Address
            };

            // On and off times over every event slot (part 3).
            _ranges = new List<IDataElementRange>(2);
            // Each range runs from the field's address to the end address over part 3, so one
            // subscription covers that field in every event slot.
            foreach (IDataElementAddress field in new[] { Addresses.CT2House.CurveRunForClock.Bendpoint.Event.TimeOnAt,
                                                          Addresses.CT2House.CurveRunForClock.Bendpoint.Event.TimeOffAt })
            {
                IDataElementAddress start = new DataElementAddress(field);
                _ranges.Add(new DataElementRange(start, DataElementAddress.CreateRangeEndAddress(start, _EventIndex)));
            }
        }

        #region Properties

        /// <summary>
        /// The day the selected bend point applies from; setting it sends the new day.
        /// </summary>
        public int Day
        {
            get => _day;
            set
            {
                if (value != _day)
                {
                    _day = value;
                    // The send is started but not awaited, so the setter returns at once and the
                    // page sees the new day before the controller confirms it.
                    _dayNumberDataElement.Value = BitConverter.GetBytes(value);
                    _ = App.CommunicationManager.SetDataElement(_dayNumberDataElement);
                    OnPropertyChanged(nameof(Day));
                    OnPropertyChanged(nameof(DayText));
                }
            }
        }

        /// <summary>
        /// A day of 1000 marks an unused bend point and shows "-".
        /// </summary>
        public string DayText => _day >= 1000 ? "-" : _day.ToString();

        public int NumberOfEvents => _numberOfEvents;

        /// <summary>
        /// Selecting another bend point moves every subscription to it.
        /// </summary>
        public int SelectedBendpoint
        {
            get => _selectedBendpoint;
            set
            {
                // Negative values are ignored. The setter raises no property change itself; the
                // page learns of the switch through RunForClockCurves being replaced and the batch
                // that follows.
                if (value != _selectedBendpoint && value >= 0)
                {
                    _selectedBendpoint = value;
                    _ = ChangeSubscriptions((ushort)value);
                }
            }
        }

        public Collection<CurvesRunForClockBendPointEventEntry> RunForClockCurves
        {
            get => _runForClockCurves;
            set
            {
                // The check compares references, so assigning any new collection, even an empty
                // one, always raises the change.
                if (Equals(value, _runForClockCurves))
                {
                    return;
                }
                _runForClockCurves = value;
                OnPropertyChanged(nameof(RunForClockCurves));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Started from the SelectedBendpoint setter without awaiting, so the call returns before
        /// the new values arrive.
        /// </summary>
        private async Task ChangeSubscriptions(ushort bendpoint)
        {
            // The subscription addresses are moved in place, so the old ones are released first.
            await Unsubscribe();

            _bendPointBaseAddress[_BendpointIndex].Index = bendpoint;
            _dayNumberDataElement.Address[_BendpointIndex].Index = bendpoint;
            _numberOfEventsDataElement.Address[_BendpointIndex].Index = bendpoint;
            foreach (IDataElementRange range in _ranges)
            {
                range.StartAddress[_BendpointIndex].Index = bendpoint;
                range.EndAddress[_BendpointIndex].Index = bendpoint;
            }
            _curve.UpdateAddresses(0, bendpoint);
            // Cleared without raising, so the page shows the old day and count until the new bend
            // point's values come in.
            _day = 0;
            _numberOfEvents = 0;
            RunForClockCurves = new Collection<CurvesRunForClockBendPointEventEntry>();

            await Subscribe();
        }

        /// <summary>
        /// When no client is connected this does nothing. Any exception from either call is
        /// swallowed, so a failed subscription leaves the page without data rather than failing.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false, null);
                    await App.CommunicationManager.Subscribe(_ranges, Callback, null);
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
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false, null);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback, null);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            base.OnHouseTypeUpdated(houseTypeChanged);
            CurveDataChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                // The part-2 check drops values still arriving for a bend point that is no longer
                // selected. For example, with bend point 3 selected, a value whose part 2 is 1 is
                // ignored.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement) &&
                    dataElement.Address.Count > _BendpointIndex &&
                    _bendPointBaseAddress[_BendpointIndex].Index == dataElement.Address[_BendpointIndex].Index)
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, _dayNumberDataElement.Address, false))
                    {
                        // CT2 controllers report the day as 16 bits.
                        _day = dataElement.Value.Length >= 4 ? BitConverter.ToInt32(dataElement.Value, 0) : BitConverter.ToInt16(dataElement.Value, 0);
                        OnPropertyChanged(nameof(Day));
                        OnPropertyChanged(nameof(DayText));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _numberOfEventsDataElement.Address, false))
                    {
                        _numberOfEvents = dataElement.Value.Length >= 4 ? BitConverter.ToInt32(dataElement.Value, 0) : BitConverter.ToInt16(dataElement.Value, 0);
                        OnPropertyChanged(nameof(NumberOfEvents));
                    }
                    else
                    {
                        // Anything else at this bend point, such as the event on and off times, is
                        // left to the curve holder.
                        _curve.TryUpdate(dataElement, IsCT2);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs even when the element was skipped or its parsing threw, so the list and
                // page refresh on every batch's end.
                if (last)
                {
                    SortList();
                    CurveDataChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Lists the used events (the first NumberOfEvents in on-time order), numbered from 1.
        /// </summary>
        private void SortList()
        {
            // All event slots are sorted by on-time before the count cuts the list. With slot
            // on-times 600, 0 and 300 and NumberOfEvents 2, the list holds the 0 and 300 events,
            // numbered 1 and 2.
            List<CurvesRunForClockBendPointEventEntry> ordered = _curve.BendPoints[0].Events.OrderBy(e => e.TimeOnAt.GetValue()).ToList();
            Collection<CurvesRunForClockBendPointEventEntry> events = new Collection<CurvesRunForClockBendPointEventEntry>();
            foreach (CurvesRunForClockBendPointEventEntry entry in ordered)
            {
                // A count of 0 or less gives an empty list.
                if (events.Count >= _numberOfEvents)
                {
                    break;
                }
                events.Add(entry);
                entry.BPNumber = (uint)events.Count;
            }
            RunForClockCurves = events;
        }

        #endregion
    }
}
