/*
 * Asks the server for the data elements between two addresses. The payload is just the two
 * serialized addresses back to back, with no fixed part. Its length is therefore the sum of their
 * binary lengths, and the reader finds the end address wherever the start address stops.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class GetDataElementRangeRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength = 0;
        private IDataElementAddress _startAddress;
        private IDataElementAddress _endAddress;

        /* Implementation */
        internal GetDataElementRangeRequest(
            IDataElementAddress startAddress, 
            IDataElementAddress endAddress)
            : base(CalculatePayloadLength(startAddress, endAddress))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;
            
            // The start address must be written before the end address, because the reader takes
            // the first address as the start.
            DataElementAddress.ToBinary(startAddress, Data, ref offset);
            _startAddress = startAddress;
            
            DataElementAddress.ToBinary(endAddress, Data, ref offset);
            _endAddress = endAddress;
        }

        // Deserializing from binary
        internal GetDataElementRangeRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            _startAddress = new DataElementAddress(Data, ref offset);            
            _endAddress = new DataElementAddress(Data, ref offset);            
        }

        internal override MessageType MessageType { get { return MessageType.GetDataElementRangeRequest; } }

        /// <summary>
        /// FixedPayloadLength is 0, so addresses of 6 and 9 bytes give a 15-byte payload.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            return FixedPayloadLength
                   + DataElementAddress.GetBinaryLength(startAddress)
                   + DataElementAddress.GetBinaryLength(endAddress);
        }

        internal IDataElementAddress StartAddress { get { return _startAddress; } }
        internal IDataElementAddress EndAddress { get { return _endAddress; } }
    }
}
