using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// One run-for-clock curve seen through one bend point at a time: BendPoints[0] holds the
    /// events of the bend point its address names (curve in part 1, bend point in part 2).
    /// UpdateAddresses moves it to another curve or bend point.
    /// </summary>
    public class CurvesRunForClockEntry
    {
        private const ushort _EventId = 149;
        private const ushort _MaxNumberOfEventsId = 476;

        private readonly IDataElementAddress _baseAddress;

        /// <summary>
        /// The events of one bend point, one per event slot the controller reports a value for.
        /// </summary>
        public class BendPoint
        {
            public List<CurvesRunForClockBendPointEventEntry> Events { get; } = new List<CurvesRunForClockBendPointEventEntry>();
        }

        public CurvesRunForClockEntry(IDataElementAddress bendPointAddress)
        {
            _baseAddress = new DataElementAddress(bendPointAddress);
            BendPoints = new List<BendPoint> { new BendPoint() };
        }

        public List<BendPoint> BendPoints { get; }

        public void UpdateAddresses(ushort curve, ushort bendpoint)
        {
            _baseAddress[1].Index = curve;
            _baseAddress[2].Index = bendpoint;
            // The old bend point's events are dropped; the new ones are built as their values
            // arrive.
            BendPoints[0].Events.Clear();
        }

        /// <summary>
        /// Keeps one event per slot the controller reports a value for; a smaller maximum number of
        /// events drops the slots beyond it. Values of other bend points are ignored. CT2 and CT3
        /// use the same layout, so isCT2 changes nothing here.
        /// </summary>
        public void TryUpdate(IDataElement value, bool isCT2)
        {
            IDataElementAddress address = value.Address;
            if (address.Count < 4 || !DataElementAddress.AreEqual(address, _baseAddress, 0, 3, false))
            {
                return;
            }

            List<CurvesRunForClockBendPointEventEntry> events = BendPoints[0].Events;
            if (address.Count == 4 && address[3].Identifier == _MaxNumberOfEventsId)
            {
                uint maxEvents = BitConverter.ToUInt32(value.Value, 0);
                events.RemoveAll(e => e.Index >= maxEvents);
            }
            else if (address.Count == 5 && address[3].Identifier == _EventId)
            {
                ushort index = address[3].Index;
                CurvesRunForClockBendPointEventEntry entry = events.Find(e => e.Index == index);
                if (entry == null)
                {
                    entry = new CurvesRunForClockBendPointEventEntry(new DataElementAddress(_baseAddress, _EventId, index));
                    events.Add(entry);
                }
                entry.TryUpdate(value);
            }
        }
    }
}
