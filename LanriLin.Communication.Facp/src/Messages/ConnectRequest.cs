/*
 * Opens a connection by sending the protocol version and a maximum message size, both taken from
 * Constants, as an 8-byte payload in a 20-byte message. A received message is decoded field by
 * field when its properties are read.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class ConnectRequest
        : BaseMessage
    {
        /// <summary>
        /// For internal use only.
        /// </summary>
        private const int PayloadLength = 8;

        // payload
        private const int ProtocolVersionOffset = 0;
        private const int MaximumMessageSizeOffset = 4;

        internal ConnectRequest()
            : base(PayloadLength)
        {
            int dataIndex = PayloadOffset;
            Helpers.WriteBytes(Constants.ProtocolVersion, Data, ref dataIndex);
            Helpers.WriteBytes(Constants.MaximumMessageSize, Data, ref dataIndex);
        }


        internal ConnectRequest(RingBuffer buffer)
            : base(buffer)
        {
        }

        internal uint ProtocolVersion
        {
            get
            {
                // The version is the first payload word, at offset 12, read afresh on each access.
                int dataIndex = PayloadOffset;
                return Helpers.ReadBytesUInt32(Data, ref dataIndex);
            }
        }

        internal uint MaximumMessageSize
        {
            get
            {
                // The size is the second payload word, at offset 16.
                int dataIndex = PayloadOffset + MaximumMessageSizeOffset;
                return Helpers.ReadBytesUInt32(Data, ref dataIndex);
            }
        }

        internal override MessageType MessageType
        {
            get
            {
                return MessageType.ConnectRequest;
            }
        }
    }
}
