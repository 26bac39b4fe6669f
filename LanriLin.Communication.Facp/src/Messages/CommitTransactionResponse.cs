/*
 * Returns the result of a commit: the transaction id at offset 12 and a result code at offset 16,
 * 20 bytes in all. Both constructors keep the decoded values in fields, and CheckErrors converts
 * the code into an exception.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class CommitTransactionResponse
        : BaseMessage
    {
        private const int FixedPayloadLength = 8;
        private uint _id;
        private TransactionResult _result;

        internal CommitTransactionResponse(
            uint id,
            TransactionResult result)
            : base(FixedPayloadLength)
        {
            int dataIndex = PayloadOffset;

            _id = id;
            _result = result;

            Helpers.WriteBytes(_id, Data, ref dataIndex);
            Helpers.WriteBytes((uint)_result, Data, ref dataIndex);
        }

        internal CommitTransactionResponse(
            RingBuffer buffer)
            : base(buffer)
        {
            int dataIndex = PayloadOffset;

            _id = Helpers.ReadBytesUInt32(Data, ref dataIndex);
            _result = (TransactionResult)Helpers.ReadBytesUInt32(Data, ref dataIndex);
        }

        internal override MessageType MessageType
        {
            get
            {
                return MessageType.CommitTransactionResponse;
            }
        }

        internal uint Id
        {
            get
            {
                return _id;
            }
        }

        internal void CheckErrors()
        {
            // Success passes; UnknownTransaction, Conflict and NotSupported each raise their own
            // exception. Any other code, including UnknownType and DuplicateId, which
            // BeginTransactionResponse handles, counts as an invalid message.
            switch (_result)
            {
                case TransactionResult.Success:
                    break;
                case TransactionResult.UnknownTransaction:
                    throw new UnknownTransactionException();
                case TransactionResult.Conflict:
                    throw new TransactionConflictException();
                case TransactionResult.NotSupported:
                    throw new FeatureNotSupportedException();
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
