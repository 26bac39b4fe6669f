/*
 * Carries a type value and a subscription result as two 4-byte fields, which is why
 * FixedPayloadLength is 8. The building constructor writes type then result from PayloadOffset,
 * and the reading constructor takes them back in that order. CheckErrors converts the stored
 * result into an exception.
 */
using System;

namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeTransactionResponse : BaseMessage
    {
        private const int FixedPayloadLength = 8;

        private readonly uint _type;
        private readonly SubscriptionResult _result;

        /// <summary>
        /// Constructor for building the response (by MFiM).
        /// </summary>
        internal UnsubscribeTransactionResponse(uint type, SubscriptionResult result) :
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
        internal UnsubscribeTransactionResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _type = Helpers.ReadBytesUInt32(Data, ref offset);
            // The cast accepts any 32-bit value, so a code with no named member survives parsing
            // and is rejected only later, by CheckErrors.
            _result = (SubscriptionResult)Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeTransactionResponse;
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
        /// Success returns and NotSupported raises FeatureNotSupportedException; every other value,
        /// including unnamed ones, raises InvalidMessageException.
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
