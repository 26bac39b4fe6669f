/*
 * Models one light-clock bend point of a curve, holding its day number, event count and two
 * resizable lists of event and dimmer-event entries that mirror data elements under the bend
 * point's base address. Incoming elements pass through TryUpdate, which either stores a scalar
 * value or, for the two count addresses, grows or shrinks the matching entry list before later
 * elements are routed to entries by their segment-3 index. UpdateAddresses repoints everything to
 * another curve and bend point and empties both lists, so the next count updates rebuild the
 * entries at the new addresses.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace API.Mobile.CT3.Model.Curves
{
    public class CurvesLightClockBendPoint : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private readonly List<CurvesLightClockBendPointEventEntry> _events = new List<CurvesLightClockBendPointEventEntry>();
        private readonly List<CurvesLightClockBendPointDimmerEventEntry> _dimmerEvents = new List<CurvesLightClockBendPointDimmerEventEntry>();

        private int _bpNumber = 99;
        private DataInt _dayNumber;
        private DataUInt _numberOfEvents;
        private uint _maxNumberOfEvents;
        private uint _numberOfDimmerEvents;
        private IDataElementAddress _bendPointInternalScheduleBaseAddress;

        private readonly IDataElement _dayNumberDataElement;
        private readonly IDataElement _maxNbrOfEventsDataElement;
        private readonly IDataElement _nbrOfEventsDataElement;
        private readonly IDataElement _numberOfDimmerEventsDataElement;

        internal IDataElementAddress BaseAddress;
        private int _index;

        /// <summary>
        /// Segment 2 of the given address is taken as the bend point index, and every element
        /// address is derived from BaseAddress, with the dimmer count derived from the internal
        /// schedule address rather than from BaseAddress directly.
        /// </summary>
        public CurvesLightClockBendPoint(IDataElementAddress dataElementAddress)
        {
            BaseAddress = dataElementAddress;
            _index = BaseAddress[2].Index;

            _dayNumberDataElement = new DataElement(new DataElementAddress(BaseAddress, 224, 0));
            _maxNbrOfEventsDataElement = new DataElement(new DataElementAddress(BaseAddress, 476, 0));
            _nbrOfEventsDataElement = new DataElement(new DataElementAddress(BaseAddress, 174, 0));
            _bendPointInternalScheduleBaseAddress = new DataElementAddress(BaseAddress, 440, 0);
            _numberOfDimmerEventsDataElement = new DataElement(new DataElementAddress(_bendPointInternalScheduleBaseAddress, 173, 0));

            _numberOfEvents = new DataUInt(0, _nbrOfEventsDataElement, UnitType.Unitless);
            _dayNumber = new DataInt(0, _dayNumberDataElement, UnitType.Unitless);
        }


        /// <summary>
        /// isCT2 selects the width used to decode the day number and is passed on to the entries,
        /// which decode their own values.
        /// </summary>
        public void TryUpdate(IDataElement value, bool isCT2)
        {

            if (DataElementAddress.AreEqual(value.Address, _dayNumberDataElement.Address))
            {
                // A CT2 payload is read as a two-byte integer and other payloads as four bytes,
                // both from offset 0, then stored in the same DataInt.
                if (isCT2)
                {
                    _dayNumber.SetValue(BitConverter.ToInt16(value.Value, 0));
                }
                else
                {
                    _dayNumber.SetValue(BitConverter.ToInt32(value.Value, 0));
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, _nbrOfEventsDataElement.Address))
            {
                _numberOfEvents.SetValue(BitConverter.ToUInt32(value.Value, 0));
            }
            else if (DataElementAddress.AreEqual(value.Address, _maxNbrOfEventsDataElement.Address))
            {
                // The count is capped at 65536 so every index from 0 to 65535 fits the ushort cast
                // used for entry addresses below.
                uint maxEvents = Math.Min(BitConverter.ToUInt32(value.Value, 0), (uint)ushort.MaxValue + 1);

                // _maxNumberOfEvents must equal _events.Count for RemoveRange to stay in range.
                // For example, going from 3 to 5 appends entries 3 and 4, and going from 5 to 2
                // removes the three entries at positions 2 to 4.
                if (maxEvents < _maxNumberOfEvents)
                {
                    _events.RemoveRange((int)maxEvents, (int)(_maxNumberOfEvents - maxEvents));
                }
                else if (maxEvents > _maxNumberOfEvents)
                {
                    for (int i = (int)_maxNumberOfEvents; i < maxEvents; i++)
                    {
                        _events.Add(new CurvesLightClockBendPointEventEntry(new DataElementAddress(BaseAddress, 149, (ushort)i)));
                    }
                }

                _maxNumberOfEvents = maxEvents;
            }
            else if(DataElementAddress.AreEqual(value.Address, _numberOfDimmerEventsDataElement.Address))
            {
                // Resizes the dimmer list the same way as the event list, but its entries are
                // addressed under the internal schedule base address, not BaseAddress.
                uint numberOfDimmerEvents = Math.Min(BitConverter.ToUInt32(value.Value, 0), (uint)ushort.MaxValue + 1);

                if (numberOfDimmerEvents < _numberOfDimmerEvents)
                {
                    _dimmerEvents.RemoveRange((int)numberOfDimmerEvents, (int)(_numberOfDimmerEvents - numberOfDimmerEvents));
                }
                else if (numberOfDimmerEvents > _numberOfDimmerEvents)
                {
                    for (int i = (int)_numberOfDimmerEvents; i < numberOfDimmerEvents; i++)
                    {
                        _dimmerEvents.Add(new CurvesLightClockBendPointDimmerEventEntry(new DataElementAddress(_bendPointInternalScheduleBaseAddress, 149, (ushort)i)));
                    }
                }

                _numberOfDimmerEvents = numberOfDimmerEvents;
            }
            else
            {
                // Any other address is offered to the first event entry and the first dimmer entry
                // whose Index equals segment 3, so one element can reach one entry in each list.
                // Matching by Index rather than list position keeps routing correct after Sort
                // reorders the events.
                IDataElementAddress address = value.Address;

                foreach (CurvesLightClockBendPointEventEntry entry in _events)
                {
                    if (entry.Index == address[3].Index)
                    {
                        entry.TryUpdate(value, isCT2);
                        break;
                    }
                }

                foreach (CurvesLightClockBendPointDimmerEventEntry entry in _dimmerEvents)
                {
                    if (entry.Index == address[3].Index)
                    {
                        entry.TryUpdate(value, isCT2);
                        break;
                    }
                }
            }
        }

        public int Index { get => _index; }
        public int BPNumber
        {
            get
            {
                return _bpNumber;
            }
            set
            {
                if (value != _bpNumber)
                {
                    _bpNumber = value;
                    OnPropertyChanged("BPNumber");
                }
            }
        }

        public DataInt DayNumber
        {
            get
            {
                return _dayNumber;
            }
        }

        public DataUInt NumberOfEvents
        {
            get
            {
                return _numberOfEvents;
            }
        }

        public uint NumberOfDimmerEvents
        {
            get
            {
                return _numberOfDimmerEvents;
            }
            // The new count is only sent to the device. The local count and the dimmer list change
            // only when TryUpdate later receives that address, though PropertyChanged is raised at
            // once.
            set
            {
                if (value != _numberOfDimmerEvents)
                {
                    _numberOfDimmerEventsDataElement.Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_numberOfDimmerEventsDataElement);
                    OnPropertyChanged("NumberOfDimmerEvents");
                }
            }
        }

        /// <summary>
        /// Reorders the exposed event list using the entry type's own comparison, and TryUpdate
        /// still finds entries by Index afterwards.
        /// </summary>
        public void Sort()
        {
            _events.Sort();
        }

        public List<CurvesLightClockBendPointEventEntry> Events { get => _events; }

        public List<CurvesLightClockBendPointDimmerEventEntry> DimmerEvents { get => _dimmerEvents; }

        /// <summary>
        /// Segments 1 and 2 are rewritten in place on the base address, the schedule address and
        /// all four element addresses, so every later TryUpdate comparison uses the new curve and
        /// bend point.
        /// </summary>
        public void UpdateAddresses(ushort curve, ushort bendpoint)
        {
            BaseAddress[1].Index = curve;
            BaseAddress[2].Index = bendpoint;
            _index = bendpoint;

            _dayNumberDataElement.Address[1].Index = curve;
            _dayNumberDataElement.Address[2].Index = bendpoint;

            _nbrOfEventsDataElement.Address[1].Index = curve;
            _nbrOfEventsDataElement.Address[2].Index = bendpoint;

            _maxNbrOfEventsDataElement.Address[1].Index = curve;
            _maxNbrOfEventsDataElement.Address[2].Index = bendpoint;

            _bendPointInternalScheduleBaseAddress[1].Index = curve;
            _bendPointInternalScheduleBaseAddress[2].Index = bendpoint;

            _numberOfDimmerEventsDataElement.Address[1].Index = curve;
            _numberOfDimmerEventsDataElement.Address[2].Index = bendpoint;

            // Clearing the list and zeroing its count together keeps the count equal to the list
            // length, so the next count update appends entries from index 0 with the new
            // addresses.
            if(_events != null)
            {
                if(_events.Count > 0)
                {
                    _events.Clear();
                    _maxNumberOfEvents = 0;
                }
            }

            // New wrappers starting at 0 replace the old ones, so values read for the previous
            // bend point are not shown for the new one.
            _numberOfEvents = new DataUInt(0, _nbrOfEventsDataElement, UnitType.Unitless);
            _dayNumber = new DataInt(0, _dayNumberDataElement, UnitType.Unitless);

            if(_dimmerEvents != null)
            {
                if(_dimmerEvents.Count > 0)
                {
                    _dimmerEvents.Clear();
                    _numberOfDimmerEvents = 0;
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
