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
    /// The light clock curves, seen one bend point at a time: the selected curve's selected bend
    /// point with the day it is active from, its number of events and the events themselves
    /// (time, relay on/off, rise/set time, dimmer percentage), listed in time order.
    /// </summary>
    public class CurvesLightClockData : BaseModel
    {
        #region Constants and Fields

        private const int _CurveIndex = 1;
        private const int _BendpointIndex = 2;
        private const int _EventIndex = 3;

        private readonly IDataElementAddress _bendPointBaseAddress;
        private CurvesLightClockBendPoint _bendPoint;
        private IDataElement _activeFromDayDataElement;
        private IDataElement _numberOfEventsDataElement;
        private DataInt _activeFromDay;
        private DataInt _numberOfEvents;
        private string _activeFromDayText = "-";
        private Collection<CurvesLightClockBendPointEventEntry> _lightClockEvents = new Collection<CurvesLightClockBendPointEventEntry>();

        private readonly List<IDataElementAddress> _subscriptionAddresses = new List<IDataElementAddress>(3);
        private readonly List<IDataElementRange> _ranges = new List<IDataElementRange>(4);

        #endregion

        public CurvesLightClockData()
        {
            _bendPointBaseAddress = new DataElementAddress(Addresses.House.CurveLightClock.Bendpoint.Root);
            _bendPointBaseAddress[_CurveIndex].Index = 0;
            _bendPointBaseAddress[_BendpointIndex].Index = 0;
            CreateAddresses();
        }

        #region Properties

        public int SelectedCurve { get; set; }

        public int SelectedBendpoint { get; set; }

        /// <summary>
        /// The day the selected bend point applies from; the page edits it.
        /// </summary>
        public DataInt ActiveFromDay => _activeFromDay;

        /// <summary>
        /// A start day of 1000 marks an unused bend point and shows "-".
        /// </summary>
        public string ActiveFromDayText => _activeFromDayText;

        /// <summary>
        /// How many of the bend point's event slots are used; the page edits it.
        /// </summary>
        public DataInt NumberOfEvents => _numberOfEvents;

        public Collection<CurvesLightClockBendPointEventEntry> LightClockEvents
        {
            get => _lightClockEvents;
            set
            {
                if (Equals(value, _lightClockEvents))
                {
                    return;
                }
                _lightClockEvents = value;
                OnPropertyChanged(nameof(LightClockEvents));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Moves to another curve or bend point: the old bend point's values are unsubscribed, the
        /// new ones subscribed. Asking for the bend point already shown does nothing.
        /// </summary>
        public async void ChangeSubscriptions(ushort curve, ushort bendpoint)
        {
            if ((_bendPointBaseAddress[_CurveIndex].Index != curve) ||
                (_bendPointBaseAddress[_BendpointIndex].Index != bendpoint))
            {
                await Unsubscribe();

                _bendPointBaseAddress[_CurveIndex].Index = curve;
                _bendPointBaseAddress[_BendpointIndex].Index = bendpoint;
                CreateAddresses();
                LightClockEvents = new Collection<CurvesLightClockBendPointEventEntry>();
                OnPropertyChanged(nameof(ActiveFromDay));
                OnPropertyChanged(nameof(ActiveFromDayText));
                OnPropertyChanged(nameof(NumberOfEvents));

                await Subscribe();
            }
        }

        /// <summary>
        /// Builds every address of the bend point named by the base address, and a new bend point
        /// holder for it.
        /// </summary>
        private void CreateAddresses()
        {
            _bendPoint = new CurvesLightClockBendPoint(new DataElementAddress(_bendPointBaseAddress));

            _activeFromDayDataElement = new DataElement(new DataElementAddress(_bendPointBaseAddress, 224, 0), null);
            _numberOfEventsDataElement = new DataElement(new DataElementAddress(_bendPointBaseAddress, 174, 0), null);
            _activeFromDay = new DataInt(0, _activeFromDayDataElement, UnitType.Unitless);
            _numberOfEvents = new DataInt(0, _numberOfEventsDataElement, UnitType.Unitless);
            _activeFromDayText = "-";

            _subscriptionAddresses.Clear();
            _subscriptionAddresses.Add(_activeFromDayDataElement.Address);
            _subscriptionAddresses.Add(_numberOfEventsDataElement.Address);
            _subscriptionAddresses.Add(new DataElementAddress(_bendPointBaseAddress, 476, 0));

            // Each event field over every event slot (part 3).
            IDataElementAddress eventBase = new DataElementAddress(_bendPointBaseAddress, 149, 0);
            _ranges.Clear();
            foreach (ushort id in new ushort[] { 252, 238, 250, 225 })
            {
                IDataElementAddress start = new DataElementAddress(eventBase, id, 0);
                _ranges.Add(new DataElementRange(start, DataElementAddress.CreateRangeEndAddress(start, _EventIndex)));
            }
        }

        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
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
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement) &&
                    dataElement.Address.Count > _BendpointIndex &&
                    _bendPointBaseAddress[_CurveIndex].Index == dataElement.Address[_CurveIndex].Index &&
                    _bendPointBaseAddress[_BendpointIndex].Index == dataElement.Address[_BendpointIndex].Index)
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, _activeFromDayDataElement.Address, false))
                    {
                        _activeFromDay.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                        _activeFromDayText = _activeFromDay.GetValue() >= 1000 ? "-" : _activeFromDay.GetValue().ToString();
                        OnPropertyChanged(nameof(ActiveFromDayText));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, _numberOfEventsDataElement.Address, false))
                    {
                        _numberOfEvents.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                        OnPropertyChanged(nameof(NumberOfEvents));
                    }

                    // The bend point holder keeps its own copies and sizes its event list from
                    // the maximum number of events.
                    _bendPoint.TryUpdate(dataElement, IsCT2);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (last)
                {
                    SortList();
                }
            }
        }

        /// <summary>
        /// Lists the used events (the first NumberOfEvents slots, in time order) and numbers them from 1.
        /// </summary>
        private void SortList()
        {
            List<CurvesLightClockBendPointEventEntry> ordered = _bendPoint.Events.Take(_numberOfEvents.GetValue()).OrderBy(e => e.TimeStart.GetValue()).ToList();
            Collection<CurvesLightClockBendPointEventEntry> events = new Collection<CurvesLightClockBendPointEventEntry>();
            foreach (CurvesLightClockBendPointEventEntry entry in ordered)
            {
                if (events.Count >= _numberOfEvents.GetValue())
                {
                    break;
                }
                events.Add(entry);
                entry.BPNumber = (uint)events.Count;
            }
            LightClockEvents = events;
        }

        #endregion
    }
}
