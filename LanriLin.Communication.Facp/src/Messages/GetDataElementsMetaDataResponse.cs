/*
 * Carries the server's metadata answers, sent as a uint32 count followed by each MetaDataResponse
 * in its own binary form. The sending constructor sizes the payload with CalculatePayloadLength,
 * then enumerates the responses again to count and write them, so the sequence must be stable. On
 * the receiving side, Elements flattens the elements of every response into one read-only list,
 * and CheckErrors inspects the result of each response.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetDataElementsMetaDataResponse : BaseFragmentMessage // Server -> Client
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) +
            0;
        private readonly IEnumerable<MetaDataResponse> _responses;

        /* Implementation */
        internal GetDataElementsMetaDataResponse(IEnumerable<MetaDataResponse> responses)
            : base(CalculatePayloadLength(responses))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;
            _responses = responses;
            // The count written here must match the number of items the following loop writes,
            // because the reader relies on it to know how many responses follow.
            Helpers.WriteBytes(Helpers.GetCollectionCount(_responses), Data, ref offset);
            foreach (var response in _responses)
            {
                MetaDataResponse.ToBinary(response, Data, ref offset);
            }
        }

        // Deserializing from binary
        internal GetDataElementsMetaDataResponse(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            uint responseCount = Helpers.ReadBytesUInt32(Data, ref offset);
            // A count above the remaining bytes is rejected before it sizes the list; testing
            // offset first keeps the unsigned subtraction from wrapping.
            if (offset > Data.Length || responseCount > (uint)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }
            var responses = new List<MetaDataResponse>((int)responseCount);
            for (uint responseIndex = 0; responseIndex < responseCount; responseIndex++)
            {
                responses.Add(new MetaDataResponse(Data, ref offset));
            }
            _responses = responses;
        }

        private static int CalculatePayloadLength(IEnumerable<MetaDataResponse> responses)
        {
            int length = FixedPayloadLength;
            foreach (var response in responses)
            {
                length += MetaDataResponse.GetBinaryLength(response);
            }
            return length;
        }

        // Simple helper to avoid exposing the presense of a message header.
        internal static int CalculateMessageLength(IEnumerable<MetaDataResponse> responses)
        {
            return HeaderLength + CalculatePayloadLength(responses);
        }

        internal override MessageType MessageType { get { return MessageType.GetDataElementsMetaDataResponse; } }
        
        // List is not used to ensure the collection cannot be modified.
        internal ReadOnlyCollection<IMetaDataElement> Elements { get
        {
            // Built anew on each access by concatenating every response's elements in response
            // order; a response with no elements adds nothing.
            var elements = new List<IMetaDataElement>();
            foreach (var response in _responses)
            {
                elements.AddRange(response.Elements);
            }
            return new ReadOnlyCollection<IMetaDataElement>(elements);
        } }

        /// <summary>
        /// Stops at the first response that is not Success, so later failures are not reported;
        /// InvalidDataElement carries that response's address.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (var response in _responses)
            {
                switch (response.Result)
                {
                    case MetaDataResult.NotSupported:
                        throw new FeatureNotSupportedException();
                    case MetaDataResult.InvalidDataElement:
                        throw new InvalidDataElementException(response.Address);
                    case MetaDataResult.Success:
                        break;
                    default:
                        throw new InvalidMessageException();
                }
            }
        }
    }
}
