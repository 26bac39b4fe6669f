/*
 * Carries one result per unsubscribed range, written as a count followed by each
 * RangeUnsubscriptionResponse's own binary form. The building constructor sizes the payload with
 * CalculatePayloadLength, then serializes from PayloadOffset. The reading constructor rebuilds the
 * list from the count. CheckErrors and ContainsRange both walk the stored responses in order.
 */
using System;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeRangeResponse : BaseMessage
    {
        private const int FixedPayloadLength = 4;//Number of RangeUnsubscriptionResponse objects in sequential order.

        private IEnumerable<RangeUnsubscriptionResponse> _responses;
        
        internal UnsubscribeRangeResponse(IEnumerable<RangeUnsubscriptionResponse> responses) :
            base(CalculatePayloadLength(responses))
        {
            int offset = PayloadOffset;
            _responses = responses;

            uint rangeCount = Helpers.GetCollectionCount(_responses);
            // A null collection still writes the 4-byte count, as zero, so the bytes written match
            // the fixed length reserved for null.
            if (_responses != null)
            {
                Helpers.WriteBytes(rangeCount, Data, ref offset);
                foreach (RangeUnsubscriptionResponse response in _responses)
                {
                    RangeUnsubscriptionResponse.ToBinary(response, Data, ref offset);
                }
            }
            else
            {
                Helpers.WriteBytes(0U, Data, ref offset);
            }
        }

        internal UnsubscribeRangeResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            uint rangeCount = Helpers.ReadBytesUInt32(Data, ref offset);
            List<RangeUnsubscriptionResponse> responses = new List<RangeUnsubscriptionResponse>();
            for (uint i = 0; i < rangeCount; i++)
            {
                responses.Add(new RangeUnsubscriptionResponse(Data, ref offset));
            }
            _responses = responses;
        }

        /// <summary>
        /// Three responses of 20 bytes each give 4 + 60 = 64.
        /// </summary>
        private static int CalculatePayloadLength(IEnumerable<RangeUnsubscriptionResponse> responses)
        {
            int payloadLength = FixedPayloadLength;
            if (responses != null)
            {
                foreach (RangeUnsubscriptionResponse response in responses)
                {
                    payloadLength += RangeUnsubscriptionResponse.GetBinaryLength(response);
                }
            }

            return payloadLength;
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeRangeResponse;
            }
        }

        /// <summary>
        /// Throws for the first entry that is not Success and checks nothing after it. InvalidRange
        /// passes that entry's range to the exception, and unnamed codes fall through to
        /// InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (RangeUnsubscriptionResponse response in _responses)
            {
                switch (response.Result)
                {
                    case UnsubscriptionResult.Success:
                        break;
                    case UnsubscriptionResult.InvalidRange:
                        throw new InvalidDataElementRangeException(response.Range);
                    case UnsubscriptionResult.NotSupported:
                        throw new FeatureNotSupportedException();
                    default:
                        throw new InvalidMessageException();
                }
            }
        }

        /// <summary>
        /// A range matches only when both its start and end addresses compare equal to those of one
        /// response's range. The loop returns at the first match, and an empty list gives false.
        /// </summary>
        internal bool ContainsRange(IDataElementRange range)
        {
            foreach (RangeUnsubscriptionResponse response in _responses)
            {
                if (DataElementAddress.AreEqual(range.StartAddress, response.Range.StartAddress, true) == true &&
                    DataElementAddress.AreEqual(range.EndAddress, response.Range.EndAddress, true) == true)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
