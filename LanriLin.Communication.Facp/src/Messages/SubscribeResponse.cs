/*
 * Builds and parses a subscribe reply that pairs a result code with a data element for each
 * subscription. The building constructor sizes the buffer through CalculatePayloadLength, then
 * writes a count and each result and element from PayloadOffset. The reading constructor walks the
 * same layout back out of the buffer. Values and CheckErrors both work over the stored responses,
 * and CalculateMessageLength gives the full size, header included, without building a message.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeResponse : BaseFragmentMessage
    {
        private const int FixedPayloadLength = 4;

        private IEnumerable<SubscriptionResponse> _responses;

        /// <summary>
        /// The responses are enumerated once to size the buffer and again to fill it, so both
        /// passes must yield the same items in the same order.
        /// </summary>
        internal SubscribeResponse(IEnumerable<SubscriptionResponse> responses) :
            base(CalculatePayloadLength(responses))
        {
            int offset = PayloadOffset;

            _responses = responses;

            uint valuesCount = Helpers.GetCollectionCount(_responses);
            // A null collection still gets a 4-byte count of zero, which matches the
            // FixedPayloadLength that CalculatePayloadLength returns for null.
            if (_responses != null)
            {
                Helpers.WriteBytes(valuesCount, Data, ref offset);
                foreach (SubscriptionResponse response in _responses)
                {
                    Helpers.WriteBytes((uint)response.Result, Data, ref offset);
                    DataElement.ToBinary(response.DataElement, Data, ref offset);
                }
            }
            else
            {
                Helpers.WriteBytes(0U, Data, ref offset);
            }
        }

        internal SubscribeResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;
            uint subscribeCount = Helpers.ReadBytesUInt32(Data, ref offset);
            List<SubscriptionResponse> responses = new List<SubscriptionResponse>();
            // Each SubscriptionResponse constructor advances offset past its own bytes, so entries
            // are read back to back in the order they were written.
            for (uint i = 0; i < subscribeCount; i++)
            {
                responses.Add(new SubscriptionResponse(Data, ref offset));
            }
            _responses = responses;
        }

        /// <summary>
        /// Starts from the 4-byte count and adds each response's binary length; for example, two
        /// responses of 10 and 14 bytes give 4 + 10 + 14 = 28.
        /// </summary>
        private static int CalculatePayloadLength(IEnumerable<SubscriptionResponse> responses)
        {
            int payloadLength = FixedPayloadLength;
            if (responses != null)
            {
                foreach (SubscriptionResponse response in responses)
                {
                    payloadLength += SubscriptionResponse.GetBinaryLength(response);
                }
            }

            return payloadLength;
        }

        public static int CalculateMessageLength(IEnumerable<SubscriptionResponse> responses)
        {
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(responses);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.SubscribeResponse;
            }
        }

        internal ReadOnlyCollection<IDataElement> Values
        {
            get
            {
                // A new read-only list is built on every call.
                List<IDataElement> dataElements = new List<IDataElement>((int)Helpers.GetCollectionCount(_responses));
                foreach (SubscriptionResponse response in _responses)
                {
                    dataElements.Add(response.DataElement);
                }
                return new ReadOnlyCollection<IDataElement>(dataElements);
            }
        }

        /// <summary>
        /// Throws for the first entry whose result is not Success and checks nothing after it; any
        /// value outside the listed cases ends in InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (SubscriptionResponse response in _responses)
            {
                switch (response.Result)
                {
                    case SubscriptionResult.Success:
                        break;
                    case SubscriptionResult.InvalidDataElement:
                        throw new InvalidDataElementException(response.DataElement.Address);
                    case SubscriptionResult.HasNoData:
                        throw new HasNoDataException(response.DataElement.Address);
                    case SubscriptionResult.NotSupported:
                        throw new FeatureNotSupportedException();
                    default:
                        throw new InvalidMessageException();
                }
            }
        }
    }
}
