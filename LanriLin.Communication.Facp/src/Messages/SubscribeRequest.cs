/*
 * Requests subscriptions to a set of individual data element addresses at one 32-bit interval. The
 * payload holds the interval, an address count and each address in binary form, written in that
 * order. The parsing constructor reads them back in the same order after checking the count
 * against the remaining bytes.
 */
using System;
using System.Collections.Generic;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeRequest : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32) + //Interval
                                                sizeof(UInt32); //Addresses Count

        private readonly UInt32 _interval;
        private readonly IEnumerable<IDataElementAddress> _addresses;

        /// <summary>
        /// addresses must be non-null. It is enumerated once to size the payload and again to write
        /// it, and both passes must yield the same addresses.
        /// </summary>
        internal SubscribeRequest(UInt32 interval, IEnumerable<IDataElementAddress> addresses)
            : base(CalculatePayloadLength(addresses))
        {
            int offset = PayloadOffset;

            _interval = interval;
            _addresses = addresses;

            Helpers.WriteBytes(_interval, Data, ref offset);
            Helpers.WriteBytes(Helpers.GetCollectionCount(_addresses), Data, ref offset);

            foreach (IDataElementAddress address in _addresses)
            {
                DataElementAddress.ToBinary(address, Data, ref offset);
            }
        }

        internal SubscribeRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;
            _interval = Helpers.ReadBytesUInt32(Data, ref offset);

            UInt32 count = Helpers.ReadBytesUInt32(Data, ref offset);

            // A count beyond the remaining bytes throws before the list capacity is allocated.
            if (count > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            List<IDataElementAddress> addresses = new List<IDataElementAddress>((Int32)count);

            for (UInt32 i = 0; i < count; i++)
            {
                addresses.Add(new DataElementAddress(Data, ref offset));
            }

            _addresses = addresses;
        }

        /// <summary>
        /// Adds each address's encoded length to the 8 fixed bytes of interval and count.
        /// </summary>
        private static Int32 CalculatePayloadLength(IEnumerable<IDataElementAddress> addresses)
        {
            Int32 length = FixedPayloadLength;
    
            foreach(IDataElementAddress address in addresses)
            {
                length += DataElementAddress.GetBinaryLength(address);
            }
            return length;
        }

        internal override MessageType MessageType
        {
            get { return MessageType.SubscribeRequest; }
        }

        internal UInt32 Interval
        {
            get { return _interval; }
        }

        /// <summary>
        /// Returns the stored list itself when it is already a List, so caller changes affect this
        /// message. Otherwise it builds a new copy on each call.
        /// </summary>
        internal List<IDataElementAddress> Addresses
        {
            get
            {
                List<IDataElementAddress> res = _addresses as List<IDataElementAddress>;

                if (res == null)
                {
                    res = new List<IDataElementAddress>(_addresses);
                }

                return res;
            }
        }
    }
}
