/*
 * Requests subscriptions to several data element ranges at one 32-bit interval. The payload is the
 * interval, a range count, and then each range in binary form, and null ranges are sent as a zero
 * count. The parsing constructor reads the same layout, checks the count against the bytes left,
 * and decodes each range into a DataElementRange.
 */
using System;
using System.Collections.Generic;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeRangeRequest : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32) + //Interval
                                                sizeof(UInt32); //Ranges Count

        private UInt32 _interval;
        private IEnumerable<IDataElementRange> _ranges;

        internal SubscribeRangeRequest(UInt32 interval, IEnumerable<IDataElementRange> ranges) : base(CalculatePayloadLength(ranges))
        {
            int offset = PayloadOffset;

            _interval = interval;
            _ranges = ranges;

            Helpers.WriteBytes(_interval, Data, ref offset);

            // A null collection writes a zero count and no ranges, which matches the null branch
            // of CalculatePayloadLength.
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
                Helpers.WriteBytes((UInt32)0, Data, ref offset);
            }

        }

        internal SubscribeRangeRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _interval = Helpers.ReadBytesUInt32(Data, ref offset);

            UInt32 rawCount = Helpers.ReadBytesUInt32(Data, ref offset);

            // A count beyond the remaining bytes throws before the list capacity is allocated.
            if (rawCount > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            int count = (Int32)rawCount;

            List<IDataElementRange> ranges = new List<IDataElementRange>(count);

            for (int i = 0; i < count; i++)
            {
                ranges.Add(new DataElementRange(Data, ref offset));
            }

            _ranges = ranges;
        }
        internal override MessageType MessageType 
        {
            get { return MessageType.SubscribeRangeRequest; }
        }
        /// <summary>
        /// Starts from the 8 fixed bytes and adds each range's encoded length. For null it returns
        /// just 8.
        /// </summary>
        private static Int32 CalculatePayloadLength(IEnumerable<IDataElementRange> ranges)
        {
            Int32 length = FixedPayloadLength;

            if (ranges != null)
            {
                foreach (IDataElementRange range in ranges)
                {
                    length += DataElementRange.GetBinaryLength(range);
                }
            }

            return length;
        }

        internal UInt32 Interval
        {
            get { return _interval; }
        }

        /// <summary>
        /// Returns the stored list itself when it is already a List, so caller changes affect this
        /// message. Otherwise it builds a new copy on each call.
        /// </summary>
        internal List<IDataElementRange> Ranges
        {
            get
            {
                List<IDataElementRange> res = _ranges as List<IDataElementRange>;

                if (res == null)
                {
                    res = new List<IDataElementRange>(_ranges);
                }

                return res;
            }
        }
    }
}
