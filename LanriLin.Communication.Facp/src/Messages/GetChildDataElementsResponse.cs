/*
 * Carries the server's answer to a child-elements request for one address: the address, a uint32
 * result, a uint32 element count, then each element. CalculatePayloadLength sizes the buffer from
 * the same inputs the constructor then writes, so the two must change together. The receiving
 * constructor reads the fields back in the same order. CalculateMessageLength adds the header for
 * callers that must size a whole message, and CheckErrors turns the result into an exception.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetChildDataElementsResponse : BaseFragmentMessage // Server -> Client
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) + // result
            sizeof (uint) + // count

            0;
        private readonly DataRetrievalResult _result;
        private readonly IDataElementAddress _address;
        private readonly List<IDataElement> _values;

        // ReSharper disable once UnusedParameter.Local
        internal GetChildDataElementsResponse(DataRetrievalResult result, IDataElementAddress address, List<IDataElement> values)
            : base(CalculatePayloadLength(address, values))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _result = result;
            _address = address;
            _values = values;

            DataElementAddress.ToBinary(_address, Data, ref offset);
            Helpers.WriteBytes((uint) _result, Data, ref offset);

            // A null list becomes a count of zero with no elements, which matches the zero element
            // bytes counted for null in CalculatePayloadLength.
            if (values != null)
            {
                Helpers.WriteBytes((uint) _values.Count, Data, ref offset); // count of values
                foreach (var element in _values)
                {
                    DataElement.ToBinary(element, Data, ref offset);
                }
            }
            else
            {
                // No values, because the request resulted in an error.
                Helpers.WriteBytes(0, Data, ref offset); // count of values
            }
        }

        // Deserializing from binary
        internal GetChildDataElementsResponse(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            _address = new DataElementAddress(Data, ref offset);
            _result = (DataRetrievalResult) Helpers.ReadBytesUInt32(Data, ref offset);
            int count = (int)Helpers.ReadBytesUInt32(Data, ref offset);
            // The uint32 count is cast to int, so values above int.MaxValue become negative.
            // Those, and counts larger than the bytes left, are rejected before the list capacity
            // is allocated.
            if (count < 0 || count > Data.Length - offset)
            {
                throw new InvalidMessageException();
            }
            _values = new List<IDataElement>(count);
            for (int i = 0; i < count; i++)
            {
                _values.Add(new DataElement(Data, ref offset));
            }
        }

        /// <summary>
        /// For example, an address of 6 bytes and two elements of 10 bytes each give 8 + 6 + 10 +
        /// 10 = 34 bytes.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress address, IEnumerable<IDataElement> values)
        {
            int length = FixedPayloadLength;
            length += DataElementAddress.GetBinaryLength(address);
            if (values != null)
            {
                foreach (var element in values)
                {
                    length += DataElement.GetBinaryLength(element);
                }
            }
            return length;
        }

        // Simple helper to avoid exposing the presense of a message header.
        internal static int CalculateMessageLength(IDataElementAddress address, IEnumerable<IDataElement> values)
        {
            return HeaderLength + CalculatePayloadLength(address, values);
        }

        internal override MessageType MessageType { get { return MessageType.GetChildDataElementsResponse; } }

        internal IDataElementAddress Address { get { return _address; } }

        // List is not used to ensure the collection cannot be modified.
        internal ReadOnlyCollection<IDataElement> Values { get { return new ReadOnlyCollection<IDataElement>(_values); } }

        /// <summary>
        /// Only Success returns normally, and InvalidDataElement reports the requested address.
        /// InvalidRange or any unknown code becomes InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case DataRetrievalResult.NotSupported:
                    throw new FeatureNotSupportedException();
                case DataRetrievalResult.InvalidDataElement:
                    throw new InvalidDataElementException(_address);
                case DataRetrievalResult.Success:
                    break;
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
