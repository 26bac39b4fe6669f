/*
 * Asks the server for the children of one data element, optionally recursively. The payload is the
 * serialized address followed by a uint32 flag, and CalculatePayloadLength sizes it as the
 * address's binary length plus those 4 bytes.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class GetChildDataElementsRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) + // recursive
            0;
        private readonly IDataElementAddress _address;
        private readonly bool _recursive;

        /* Implementation */
        internal GetChildDataElementsRequest(IDataElementAddress address, bool recursive)
            : base(CalculatePayloadLength(address))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _address = address;
            _recursive = recursive;

            DataElementAddress.ToBinary(_address, Data, ref offset);
            // The flag is written as 1 or 0; when reading, any non-zero value counts as true.
            Helpers.WriteBytes((uint) (_recursive ? 1 : 0), Data, ref offset);
        }

        // Deserializing from binary
        internal GetChildDataElementsRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            // The address constructor moves offset past the address, so the flag is read right
            // after it.
            _address = new DataElementAddress(Data, ref offset);
            _recursive = Helpers.ReadBytesUInt32(Data, ref offset) != 0;
        }

        internal override MessageType MessageType { get { return MessageType.GetChildDataElementsRequest; } }

        private static int CalculatePayloadLength(IDataElementAddress address)
        {
            return FixedPayloadLength
                   + DataElementAddress.GetBinaryLength(address);
        }

        internal IDataElementAddress Address { get { return _address; } }
        internal bool Recursive { get { return _recursive; } }
    }
}
