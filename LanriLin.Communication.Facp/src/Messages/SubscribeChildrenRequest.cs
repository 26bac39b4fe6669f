/*
 * Requests a subscription to the children of one address at a 32-bit interval. The address is
 * written first and the interval after it, and the parsing constructor reads them in that order.
 * The payload length is the 4 interval bytes plus the address's encoded length.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeChildrenRequest : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32); //Interval

        private readonly UInt32 _interval;
        private readonly IDataElementAddress _address;

        internal SubscribeChildrenRequest(UInt32 interval, IDataElementAddress address) :
            base(CalculatePayloadLength(address))
        {
            int offset = PayloadOffset;

            _address = address;
            _interval = interval;

            // Order matters here: the interval follows the variable-length address, and the
            // parsing constructor expects it there.
            DataElementAddress.ToBinary(address, Data, ref offset);
            Helpers.WriteBytes(_interval, Data, ref offset);
        }

        internal SubscribeChildrenRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _address = new DataElementAddress(Data, ref offset);
            _interval = Helpers.ReadBytesUInt32(Data, ref offset);
        }

        private static int CalculatePayloadLength(IDataElementAddress address)
        {
            return FixedPayloadLength + DataElementAddress.GetBinaryLength(address);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.SubscribeChildrenRequest; }
        }

        internal UInt32 Interval
        {
            get { return _interval; }
        }

        internal IDataElementAddress Address
        {
            get { return _address; }
        }
    }
}
