/*
 * Carries the server's answer to a child-elements range request: start address, end address,
 * uint32 result, uint32 element count, then each element. The sending constructor writes this
 * layout in one pass after CalculatePayloadLength has sized the buffer from the same inputs. The
 * receiving constructor reads it back in the same order. CalculateMessageLength lets callers size
 * a whole message, header included, from those inputs, and CheckErrors maps the result code to
 * exceptions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetChildDataElementsRangeResponse : BaseFragmentMessage // Server -> Client
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) + // result
            sizeof (uint) + // count

            0;
        private readonly DataRetrievalResult _result;
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;
        private readonly List<IDataElement> _values;

        // ReSharper disable once UnusedParameter.Local
        internal GetChildDataElementsRangeResponse(DataRetrievalResult result, IDataElementAddress startAddress, IDataElementAddress endAddress, List<IDataElement> values)
            : base(CalculatePayloadLength(startAddress, endAddress, values))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _result = result;
            _startAddress = startAddress;
            _endAddress = endAddress;
            _values = values;

            // Here the addresses come before the result, unlike GetDataElementRangeResponse, which
            // writes the result first; the reader below must keep this order.
            DataElementAddress.ToBinary(_startAddress, Data, ref offset);
            DataElementAddress.ToBinary(_endAddress, Data, ref offset);
            Helpers.WriteBytes((uint) _result, Data, ref offset);

            // A null list is sent as a count of zero, and CalculatePayloadLength adds no element
            // bytes for it, so the computed size and the written bytes agree.
            if (values != null)
            {
                Helpers.WriteBytes((uint) _values.Count, Data, ref offset); // count of values
                foreach (var element in _values)
                {
                    // Each element must be a DataElement instance, or this cast throws
                    // InvalidCastException.
                    DataElement.ToBinary((DataElement) element, Data, ref offset);
                }
            }
            else
            {
                // No values, because the request resulted in an error.
                Helpers.WriteBytes(0, Data, ref offset); // count of values
            }
        }

        // Deserializing from binary
        internal GetChildDataElementsRangeResponse(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);
            _result = (DataRetrievalResult) Helpers.ReadBytesUInt32(Data, ref offset);
            int count = (int) Helpers.ReadBytesUInt32(Data, ref offset);
            // Rejects a count that is negative after the cast or larger than the number of bytes
            // left, which bounds the capacity allocated for the list.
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
        /// Sums the 8 fixed bytes, both address lengths and every element length. The result must
        /// match what the constructor writes, byte for byte.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress, IEnumerable<IDataElement> values)
        {
            int length = FixedPayloadLength;
            length += DataElementAddress.GetBinaryLength(startAddress);
            length += DataElementAddress.GetBinaryLength(endAddress);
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
        internal static int CalculateMessageLength(IDataElementAddress startAddress, IDataElementAddress endAddress, IEnumerable<IDataElement> values)
        {
            return HeaderLength + CalculatePayloadLength(startAddress, endAddress, values);
        }

        internal override MessageType MessageType { get { return MessageType.GetChildDataElementsRangeResponse; } }

        internal IDataElementAddress StartAddress { get { return _startAddress; } }
        internal IDataElementAddress EndAddress { get { return _endAddress; } }

        // List is not used to ensure the collection cannot be modified.
        internal ReadOnlyCollection<IDataElement> Values { get { return new ReadOnlyCollection<IDataElement>(_values); } }
        /// <summary>
        /// Only Success returns normally. InvalidDataElement is not listed here, so, like any other
        /// unknown code, it surfaces as InvalidMessageException.
        /// </summary>
        public void CheckErrors()
        {
            switch (_result)
            {
                case DataRetrievalResult.NotSupported:
                    throw new FeatureNotSupportedException();
                case DataRetrievalResult.InvalidRange:
                    throw new InvalidDataElementRangeException(_startAddress, _endAddress);
                case DataRetrievalResult.Success:
                    break;
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
