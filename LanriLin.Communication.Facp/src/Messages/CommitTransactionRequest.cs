/*
 * Asks for the transaction with the given id to be committed. The id is the only payload, so the
 * message is 16 bytes, and the receiving constructor reads the id back from offset 12.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class CommitTransactionRequest
        : BaseMessage
    {
        private const int FixedPayloadLength = 4;
        private readonly uint _id;

        internal CommitTransactionRequest(uint id)
            : base(FixedPayloadLength)
        {
            int dataIndex = PayloadOffset;
            _id = id;

            Helpers.WriteBytes(_id, Data, ref dataIndex);
        }

        internal CommitTransactionRequest(
            RingBuffer buffer)
            : base(buffer)
        {
            int dataIndex = PayloadOffset;
            // Decoded once at construction and kept in _id.
            _id = Helpers.ReadBytesUInt32(Data, ref dataIndex);
        }

        internal override MessageType MessageType
        {
            get
            {
                return MessageType.CommitTransactionRequest;
            }
        }


        internal uint Id
        {
            get
            {
                return _id;
            }
        }
    }
}
