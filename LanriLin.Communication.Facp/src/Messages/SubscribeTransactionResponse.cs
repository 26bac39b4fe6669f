/*
 * Carries a type value and a subscription result as two consecutive 4-byte fields, which is why
 * FixedPayloadLength is 8. One constructor writes both at PayloadOffset and the other reads them
 * back in the same order. CheckErrors then turns the stored result into an exception.
 */
using System;

namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeTransactionResponse : BaseMessage
    {
        private const int FixedPayloadLength = 8;

        private readonly uint _type;
        private readonly SubscriptionResult _result;

        /// <summary>
        /// Constructor for building the response (by MFiM).
        /// </summary>
        internal SubscribeTransactionResponse(uint type, SubscriptionResult result) :
            base(FixedPayloadLength)
        {
            int offset = PayloadOffset;

            _type = type;
            _result = result;

            Helpers.WriteBytes(_type, Data, ref offset);
            Helpers.WriteBytes((uint)_result, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by minion).
        /// </summary>
        internal SubscribeTransactionResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _type = Helpers.ReadBytesUInt32(Data, ref offset);
            // Any 32-bit value is accepted by this cast, so a code with no named member is stored
            // as is and left for CheckErrors to reject.
            _result = (SubscriptionResult)Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.SubscribeTransactionResponse;
            }
        }

        internal uint Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Returns only for Success; NotSupported raises FeatureNotSupportedException, and every
        /// other value, including unnamed codes, raises InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case SubscriptionResult.Success:
                    break;
                case SubscriptionResult.NotSupported:
                    throw new FeatureNotSupportedException();
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
