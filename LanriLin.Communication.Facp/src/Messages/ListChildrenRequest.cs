namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Client request to list the children of a container, where a null container is encoded as an
    /// empty address.
    /// </summary>
    internal class ListChildrenRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) + // recursive
            0;
        private readonly IDataElementAddress _containerAddress;
        private readonly bool _recursive;

        /* Implementation */
        internal ListChildrenRequest(IDataElementAddress containerAddress, bool recursive)
            : base(CalculatePayloadLength(containerAddress))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _containerAddress = containerAddress;
            _recursive = recursive;

            // A null address is written as a zero uint32 length, which reads back as an empty
            // address rather than as null.
            if (_containerAddress != null)
            {
                DataElementAddress.ToBinary(_containerAddress, Data, ref offset);
            }
            else
            {
                // Null is considered to be the same as an empty byte array.
                Helpers.WriteBytes(0, Data, ref offset); // No parent means zero ByteSubcomponents
            }
            Helpers.WriteBytes((uint) (_recursive ? 1 : 0), Data, ref offset);
        }

        // Deserializing from binary
        internal ListChildrenRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            _containerAddress = new DataElementAddress(Data, ref offset);
            _recursive = Helpers.ReadBytesUInt32(Data, ref offset) != 0;
        }

        /// <summary>
        /// For a null address the payload is 4 bytes for the zero length plus 4 for the flag, 8 in
        /// total.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress address)
        {
            // Null is considered to be the same as an empty byte array.
            return address != null
                ? FixedPayloadLength + DataElementAddress.GetBinaryLength(address)
                : FixedPayloadLength + sizeof (uint); // Add another uint for an empty binary length.
        }

        internal override MessageType MessageType { get { return MessageType.ListChildrenRequest; } }

        internal IDataElementAddress ContainerAddress { get { return _containerAddress; } }
        internal bool Recursive { get { return _recursive; } }
    }
}
