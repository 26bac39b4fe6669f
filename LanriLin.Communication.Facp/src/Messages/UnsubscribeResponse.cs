/*
 * Carries one result code and address per unsubscribed element, as a count followed by
 * result-then-address pairs. It derives from BaseFragmentMessage, and CalculateMessageLength adds
 * that header length to the payload size. The reading constructor rebuilds each
 * UnsubscriptionResponse in written order, and CheckErrors walks them.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeResponse : BaseFragmentMessage
    {
        private const int FixedPayloadLength = 4;

        private IEnumerable<UnsubscriptionResponse> _responses;

        /// <summary>
        /// The responses must not be null and must enumerate the same way twice, once for sizing
        /// and once for writing.
        /// </summary>
        internal UnsubscribeResponse(IEnumerable<UnsubscriptionResponse> responses) :
            base(CalculatePayloadLength(responses))
        {
            int offset = PayloadOffset;

            _responses = responses;

            Helpers.WriteBytes(Helpers.GetCollectionCount(_responses), Data, ref offset);
            foreach (UnsubscriptionResponse response in _responses)
            {
                Helpers.WriteBytes((uint)response.Result, Data, ref offset);
                DataElementAddress.ToBinary(response.Address, Data, ref offset);
            }
        }

        internal UnsubscribeResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            // Each UnsubscriptionResponse constructor advances offset past its own bytes, so the
            // loop reads entries back to back.
            uint valuesCount = Helpers.ReadBytesUInt32(Data, ref offset);
            List<UnsubscriptionResponse> responses = new List<UnsubscriptionResponse>();
            for (uint i = 0; i < valuesCount; i++)
            {
                responses.Add(new UnsubscriptionResponse(Data, ref offset));
            }
            _responses = responses;
        }

        private static int CalculatePayloadLength(IEnumerable<UnsubscriptionResponse> responses)
        {
            int payloadLength = FixedPayloadLength;
            foreach (UnsubscriptionResponse response in responses)
            {
                payloadLength += UnsubscriptionResponse.GetBinaryLength(response);
            }

            return payloadLength;
        }

        /// <summary>
        /// For a payload of 30 bytes this returns HeaderLength + 30.
        /// </summary>
        internal static int CalculateMessageLength(IEnumerable<UnsubscriptionResponse> responses)
        {
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(responses);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeResponse;
            }
        }

        /// <summary>
        /// Stops at the first entry that is not Success. NotSupported raises
        /// FeatureNotSupportedException and every other value raises InvalidMessageException, so no
        /// response address is reported.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (UnsubscriptionResponse response in _responses)
            {
                switch (response.Result)
                {
                    case UnsubscriptionResult.Success:
                        break;
                    case UnsubscriptionResult.NotSupported:
                        throw new FeatureNotSupportedException();
                    default:
                        throw new InvalidMessageException();
                }
            }
        }
    }
}
