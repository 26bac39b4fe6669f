/*
 * Carries the server's answer to a data elements request as a uint32 count followed by, for each
 * entry, a uint32 result and the serialized element. The constructor writes each entry inline,
 * while sizing and reading go through DataElementResponse.GetBinaryLength and the
 * DataElementResponse constructor, so all three must agree on the per-entry layout. Responses
 * exposes only the elements, and CheckErrors inspects the result of each entry.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetDataElementsResponse : BaseFragmentMessage // Server -> Client
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) +
            0;
        private readonly IEnumerable<DataElementResponse> _responses;

        /* Implementation */
        internal GetDataElementsResponse(IEnumerable<DataElementResponse> responses)
            : base(CalculatePayloadLength(responses))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;
            _responses = responses;
            Helpers.WriteBytes(Helpers.GetCollectionCount(_responses), Data, ref offset);
            foreach (var response in _responses)
            {
                // Within each entry the result precedes the element; the receiving constructor
                // hands this same stretch of bytes to DataElementResponse.
                Helpers.WriteBytes((uint) response.Result, Data, ref offset);
                DataElement.ToBinary(response.DataElement, Data, ref offset);
            }
        }

        // Deserializing from binary
        internal GetDataElementsResponse(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            uint responseCount = Helpers.ReadBytesUInt32(Data, ref offset);
            // Rejects a count larger than the remaining bytes; the offset test comes first so the
            // unsigned subtraction cannot wrap.
            if (offset > Data.Length || responseCount > (uint)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }
            var responses = new List<DataElementResponse>((int)responseCount);
            for (uint responseIndex = 0; responseIndex < responseCount; responseIndex++)
            {
                responses.Add(new DataElementResponse(Data, ref offset));
            }
            _responses = responses;
        }

        private static int CalculatePayloadLength(IEnumerable<DataElementResponse> responses)
        {
            int length = FixedPayloadLength;
            foreach (var response in responses)
            {
                // Each entry's length comes from DataElementResponse and must cover the 4-byte
                // result plus the element that the constructor writes.
                length += DataElementResponse.GetBinaryLength(response);
            }
            return length;
        }

        // Simple helper to avoid exposing the presense of a message header.
        public static int CalculateMessageLength(IEnumerable<DataElementResponse> responses)
        {
            return HeaderLength + CalculatePayloadLength(responses);
        }

        internal override MessageType MessageType { get { return MessageType.GetDataElementsResponse; } }

        // List is not used to ensure the collection cannot be modified.
        internal ReadOnlyCollection<IDataElement> Responses {
            get
            {
                // Built anew on each access and drops the per-entry results, so failures surface
                // only through CheckErrors.
                var responses = new List<IDataElement>();
                foreach (var response in _responses)
                {
                    responses.Add(response.DataElement);                            
                }
                return new ReadOnlyCollection<IDataElement>(responses);
            } 
        }

        /// <summary>
        /// Throws for the first entry that is not Success, using that entry's element address for
        /// InvalidDataElement; InvalidRange and unknown codes become InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (var response in _responses)
            {
                switch (response.Result)
                {
                    case DataRetrievalResult.NotSupported:
                        throw new FeatureNotSupportedException();
                    case DataRetrievalResult.InvalidDataElement:
                        throw new InvalidDataElementException(response.DataElement.Address);
                    case DataRetrievalResult.Success:
                        break;
                    default:
                        throw new InvalidMessageException();
                }
            }
        }
    }
}
