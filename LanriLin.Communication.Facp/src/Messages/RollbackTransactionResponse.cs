/*
 * Replies to a rollback with the transaction id followed by a result code. Both are 32-bit, and
 * they are written and read in that fixed order. Id identifies which transaction the reply belongs
 * to, and CheckErrors turns the result into an exception.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class RollbackTransactionResponse : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32) + sizeof(UInt32); //Transaction Id +  Result

        private UInt32 _id;
        private TransactionResult _result;

        internal RollbackTransactionResponse(UInt32 id, TransactionResult result) : base(FixedPayloadLength)
        {
            int offset = PayloadOffset;
            _id = id;
            _result = result;

            Helpers.WriteBytes(_id, Data, ref offset);
            Helpers.WriteBytes((UInt32)_result, Data, ref offset);
        }

        internal RollbackTransactionResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _id = Helpers.ReadBytesUInt32(Data, ref offset);
            _result = (TransactionResult)Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType 
        {
            get { return MessageType.RollbackTransactionResponse; }
        }

        internal UInt32 Id
        {
            get { return _id; }
        }

        /// <summary>
        /// UnknownTransaction, Conflict and NotSupported each throw their own exception, and
        /// Success returns. Any other value, such as a code not defined in TransactionResult,
        /// throws InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case TransactionResult.UnknownTransaction:
                    throw new UnknownTransactionException();
                case TransactionResult.Conflict:
                    throw new TransactionConflictException();
                case TransactionResult.NotSupported:
                    throw new FeatureNotSupportedException();
                case TransactionResult.Success:
                    return;

                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
