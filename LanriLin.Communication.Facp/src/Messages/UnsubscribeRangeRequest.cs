/*
 * Sends a list of data element ranges to unsubscribe, as a 4-byte count followed by each range's
 * binary form. The building constructor sizes the message from the ranges and writes them from
 * PayloadOffset. The reading constructor rebuilds a list of DataElementRange objects from the
 * count, and Ranges hands that list back.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeRangeRequest : BaseMessage
    {
        private const int FixedPayloadLength = 4;

        private IEnumerable<IDataElementRange> _ranges;

        /// <summary>
        /// The ranges are enumerated once to compute the size and again to write, so both passes
        /// must see the same items.
        /// </summary>
        internal UnsubscribeRangeRequest(IEnumerable<IDataElementRange> ranges) :
            base(CalculatePayloadLength(ranges))
        {
            int offset = PayloadOffset;

            _ranges = ranges;

            // Null is written as a count of zero, which matches the 4 bytes that
            // CalculatePayloadLength reserves for null.
            if (_ranges != null)
            {
                Helpers.WriteBytes(Helpers.GetCollectionCount(_ranges), Data, ref offset);
                foreach (IDataElementRange range in _ranges)
                {
                    DataElementRange.ToBinary(range, Data, ref offset);
                }
            }
            else
            {
                Helpers.WriteBytes(0U, Data, ref offset);
            }
        }

        internal UnsubscribeRangeRequest(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            uint rangesCount = Helpers.ReadBytesUInt32(Data, ref offset);
            List<IDataElementRange> ranges = new List<IDataElementRange>();
            for (uint i = 0; i < rangesCount; i++)
            {
                ranges.Add(new DataElementRange(Data, ref offset));
            }
            _ranges = ranges;
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeRangeRequest;
            }
        }

        private static int CalculatePayloadLength(IEnumerable<IDataElementRange> ranges)
        {
            int payloadLength = FixedPayloadLength;
            if (ranges != null)
            {
                foreach (IDataElementRange range in ranges)
                {
                    payloadLength += DataElementRange.GetBinaryLength(range);
                }
            }

            return payloadLength;
        }

        internal List<IDataElementRange> Ranges
        {
            get
            {
                // When the stored collection is already a List, as it is after parsing, that same
                // list is returned, so a caller's changes alter the message's ranges. Any other
                // collection is copied into a new list.
                List<IDataElementRange> ranges = _ranges as List<IDataElementRange>; 
                if(ranges == null)
                {
                    ranges = new List<IDataElementRange>(_ranges);
                }
                return ranges;
            }
        }
    }
}
