/*
 * Reports the outcome of a request to open a transaction. The 8-byte payload holds the transaction
 * id at offset 12 and a result code at offset 16, making a 20-byte message. The sending
 * constructor writes both fields, the receiving one reads them back in the same order, and
 * CheckErrors turns the code into an exception.
 */
namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Response messages for BeginTransaction.
    /// </summary>
    internal class BeginTransactionResponse
        : BaseMessage
    {
        /// <summary>
        /// The id word followed by the result word.
        /// </summary>
        private const int FixedPayloadLength = 8;

        private readonly uint _id;
        private readonly TransactionResult _result;

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="result"></param>
        internal BeginTransactionResponse(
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

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        internal BeginTransactionResponse(
            RingBuffer buffer)
            : base(buffer)
        {
            int dataIndex = PayloadOffset;
            _id = Helpers.ReadBytesUInt32(Data, ref dataIndex);
            // The raw value is cast without a range check; codes not listed are caught later by
            // the default branch of CheckErrors.
            _result = (TransactionResult)(Helpers.ReadBytesUInt32(Data, ref dataIndex));
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal override MessageType MessageType
        {
            get
            {
                return MessageType.BeginTransactionResponse;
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

        /// <summary>
        /// Check for errors in the response.
        /// </summary>
        internal void CheckErrors()
        {
            // Success is the only case that passes. UnknownType, DuplicateId and NotSupported each
            // map to their own exception, and any other code counts as a malformed message.
            switch (_result)
            {
                case TransactionResult.Success:
                    break;
                case TransactionResult.UnknownType:
                    throw new UnknownTransactionTypeException();
                case TransactionResult.DuplicateId:
                    throw new DuplicateTransactionIdException();
                case TransactionResult.NotSupported:
                    throw new FeatureNotSupportedException();
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
