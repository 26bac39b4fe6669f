/*
 * Holds a start and an end data element address and writes them back to back. There is no count or
 * other fixed field, so FixedPayloadLength is 0 and the payload is just the two addresses' binary
 * lengths. The reading constructor parses them in the same order, start first, and the properties
 * return them.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeChildrenRangeRequest : BaseMessage
    {
        private const int FixedPayloadLength = 0;
        
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;

        /// <summary>
        /// Constructor for building the request (by agent).
        /// </summary>
        internal UnsubscribeChildrenRangeRequest(IDataElementAddress startAddress, IDataElementAddress endAddress) :
            base(CalculatePayloadLength(startAddress, endAddress))
        {
            int offset = PayloadOffset;

            _startAddress = startAddress;
            _endAddress = endAddress;

            DataElementAddress.ToBinary(startAddress, Data, ref offset);
            // The end address goes at the offset the first ToBinary call left behind; writing them
            // in the other order would swap the properties on the reading side.
            DataElementAddress.ToBinary(endAddress, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by client).
        /// </summary>
        internal UnsubscribeChildrenRangeRequest(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeChildrenRangeRequest;
            }
        }

        /// <summary>
        /// With addresses of 8 and 12 bytes, the base receives 0 + 8 + 12 = 20.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            return
                FixedPayloadLength +
                DataElementAddress.GetBinaryLength(startAddress) +
                DataElementAddress.GetBinaryLength(endAddress);
        }

        internal IDataElementAddress StartAddress
        {
            get
            {
                return _startAddress;
            }
        }

        internal IDataElementAddress EndAddress
        {
            get
            {
                return _endAddress;
            }
        }
    }
}
