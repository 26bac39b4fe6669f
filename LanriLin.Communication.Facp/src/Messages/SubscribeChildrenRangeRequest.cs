/*
 * Requests a subscription covering the children between a start and an end address, at a 32-bit
 * interval. The order on the wire is start address, end address, interval, and both the writing
 * and the parsing constructor use it. Only the interval has a fixed size, so the payload length
 * adds the encoded lengths of both addresses.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeChildrenRangeRequest : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32); //Interval
                                                                //Start/End Address

        private readonly UInt32 _interval;
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;

        internal SubscribeChildrenRangeRequest(UInt32 interval, IDataElementAddress startAddress, IDataElementAddress endAddress) 
            : base(CalculatePayloadLength(startAddress, endAddress))
        {
            int offset = PayloadOffset;

            _startAddress = startAddress;
            _endAddress = endAddress;
            _interval = interval;

            // The interval is written last, after the two variable-length addresses, so a reader
            // must decode both addresses before it reaches the interval.
            DataElementAddress.ToBinary(_startAddress, Data, ref offset);
            DataElementAddress.ToBinary(_endAddress, Data, ref offset);
            Helpers.WriteBytes(_interval, Data, ref offset);
        }

        internal SubscribeChildrenRangeRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            // Reads back in the writing order, with the interval after both addresses.
            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);
            _interval = Helpers.ReadBytesUInt32(Data, ref offset);
        }

        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            return FixedPayloadLength +
                DataElementAddress.GetBinaryLength(startAddress) +
                DataElementAddress.GetBinaryLength(endAddress);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.SubscribeChildrenRangeRequest; }
        }

        internal UInt32 Interval
        {
            get { return _interval; }
        }

        internal IDataElementAddress StartAddress
        {
            get { return _startAddress; }
        }

        internal IDataElementAddress EndAddress
        {
            get { return _endAddress; }
        }
    }
}
