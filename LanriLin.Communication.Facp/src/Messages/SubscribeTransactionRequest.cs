namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Asks to subscribe to one transaction type; the payload is just that 4-byte type.
    /// </summary>
    internal class SubscribeTransactionRequest : BaseMessage
    {
        private const int FixedPayloadLength = 4;

        private readonly uint _type;

        /// <summary>
        /// Constructor for building the request (by minion).
        /// </summary>
        internal SubscribeTransactionRequest(uint type) :
            base(FixedPayloadLength)
        {
            int offset = PayloadOffset;

            _type = type;

            // Payload is exactly FixedPayloadLength bytes, so adding a field means changing the
            // constant too.
            Helpers.WriteBytes(_type, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by MFiM).
        /// </summary>
        internal SubscribeTransactionRequest(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _type = Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.SubscribeTransactionRequest;
            }
        }

        internal uint Type
        {
            get
            {
                return _type;
            }
        }
    }
}
