namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Asks to unsubscribe from one transaction type; the payload is that 4-byte type.
    /// </summary>
    internal class UnsubscribeTransactionRequest : BaseMessage
    {
        private const int FixedPayloadLength = 4;

        private readonly uint _type;

        /// <summary>
        /// Constructor for building the request (by minion).
        /// </summary>
        internal UnsubscribeTransactionRequest(uint type) :
            base(FixedPayloadLength)
        {
            int offset = PayloadOffset;

            _type = type;

            // Payload is exactly FixedPayloadLength bytes; a new field needs the constant raised.
            Helpers.WriteBytes(_type, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by MFiM).
        /// </summary>
        internal UnsubscribeTransactionRequest(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _type = Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeTransactionRequest;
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
