namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Message requesting a transaction be opened for a hardware event type on a specified
    /// Hardware Event ID. 
    /// </summary>
    /// 
    internal class BeginTransactionRequest
        : BaseMessage
    {
        /// <summary>
        /// The payload is the type followed by the id, 4 bytes each, so the whole message is 20
        /// bytes. The receiving constructor reads them in the same order, so the two must change
        /// together.
        /// </summary>
        private const int FixedPayloadLength = 8;

        /// <summary>
        /// Both fields are cached at construction in either direction, so the getters never reparse
        /// the buffer.
        /// </summary>
        private readonly uint _type;
        private readonly uint _id;

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        internal BeginTransactionRequest(
            uint type,
            uint id)
            : base(FixedPayloadLength)
        {
            int dataIndex = PayloadOffset;
            _type = type;
            _id = id;

            Helpers.WriteBytes(_type, Data, ref dataIndex);
            Helpers.WriteBytes(_id, Data, ref dataIndex);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        internal BeginTransactionRequest(
            RingBuffer buffer)
            : base(buffer)
        {
            int dataIndex = PayloadOffset;
            _type = Helpers.ReadBytesUInt32(Data, ref dataIndex);
            _id = Helpers.ReadBytesUInt32(Data, ref dataIndex);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal override MessageType MessageType
        {
            get
            {
                return MessageType.BeginTransactionRequest;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal uint Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal uint Id
        {
            get
            {
                return _id;
            }
        }
    }
}
