/*
 * Asks the server for the child data elements between two addresses, optionally recursively. The
 * payload is the start address, then the end address, then a uint32 flag. Both constructors walk
 * it in that order with one shared offset, so each address's binary length decides where the next
 * field starts.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class GetChildDataElementsRangeRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) + // recursive
            0;
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;
        private readonly bool _recursive;

        /* Implementation */
        internal GetChildDataElementsRangeRequest(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive)
            : base(CalculatePayloadLength(startAddress, endAddress))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _startAddress = startAddress;
            _endAddress = endAddress;
            _recursive = recursive;

            DataElementAddress.ToBinary(_startAddress, Data, ref offset);
            DataElementAddress.ToBinary(_endAddress, Data, ref offset);
            // The flag is written as 1 or 0; the reader accepts any non-zero value as true.
            Helpers.WriteBytes((uint) (_recursive ? 1 : 0), Data, ref offset);
        }

        // Deserializing from binary
        internal GetChildDataElementsRangeRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            // Each DataElementAddress constructor advances offset past what it read, which is what
            // positions the end address and then the flag.
            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);
            _recursive = Helpers.ReadBytesUInt32(Data, ref offset) != 0;
        }

        internal override MessageType MessageType { get { return MessageType.GetChildDataElementsRangeRequest; } }

        /// <summary>
        /// Only the flag has a fixed size: if each address serializes to 8 bytes, the payload is 4
        /// + 8 + 8 = 20 bytes.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            return FixedPayloadLength
                   + DataElementAddress.GetBinaryLength(startAddress)
                   + DataElementAddress.GetBinaryLength(endAddress);
        }

        internal IDataElementAddress EndAddress { get { return _endAddress; } }
        internal IDataElementAddress StartAddress { get { return _startAddress; } }
        internal bool Recursive { get { return _recursive; } }
    }
}
