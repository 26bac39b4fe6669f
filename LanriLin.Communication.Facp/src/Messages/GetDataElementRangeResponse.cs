/*
 * Carries the server's answer to a data element range request: a uint32 result, the start and end
 * addresses, a uint32 element count, then each element. The sending constructor writes that order
 * into a buffer sized by CalculatePayloadLength from the same inputs. The receiving constructor
 * reads it back field by field with one advancing offset. CalculateMessageLength adds the header
 * length for callers sizing a whole message, and CheckErrors maps the result code to exceptions.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetDataElementRangeResponse : BaseFragmentMessage // Server -> Client
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) + // result
            sizeof (uint) + // count
            0;

        private DataRetrievalResult _result;
        private IDataElementAddress _startAddress;
        private IDataElementAddress _endAddress;
        private List<IDataElement> _values;

        /* Implementation */

        // ReSharper disable UnusedParameter.Local
        internal GetDataElementRangeResponse(
            DataRetrievalResult result, 
            IDataElementAddress startAddress, IDataElementAddress endAddress, 
            List<IDataElement> values)
        // ReSharper restore UnusedParameter.Local
            : base(CalculatePayloadLength(startAddress, endAddress, values))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _result = result;
            _startAddress = startAddress;
            _endAddress = endAddress;
            _values = values;

            // The result comes first here, while the child range response puts it after the
            // addresses; each reader must match its own writer.
            Helpers.WriteBytes((uint) _result, Data, ref offset);
            DataElementAddress.ToBinary(_startAddress, Data, ref offset);
            DataElementAddress.ToBinary(_endAddress, Data, ref offset);

            // A null list goes out as a count of zero, and CalculatePayloadLength adds no element
            // bytes for null, so both sides agree.
            if (_values != null)
            {
                Helpers.WriteBytes((uint) _values.Count, Data, ref offset); // count of values
                foreach (var element in _values)
                {
                    // Elements must be DataElement instances, or this cast throws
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
        internal GetDataElementRangeResponse(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            uint resultParameter = Helpers.ReadBytesUInt32(Data, ref offset);
            _result = (DataRetrievalResult) resultParameter;
            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);
            uint valuesCount = Helpers.ReadBytesUInt32(Data, ref offset);
            // Checking offset against Data.Length first keeps the subtraction from going negative
            // before the cast to uint. The count is then compared unsigned, so a value such as
            // 0xFFFFFFFF is rejected instead of becoming -1.
            if (offset > Data.Length || valuesCount > (uint) (Data.Length - offset))
            {
                throw new InvalidMessageException();
            }
            // After the check, valuesCount is at most Data.Length, so the cast to int cannot
            // overflow.
            var values = new List<IDataElement>((int) valuesCount);
            for (uint valueIndex = 0; valueIndex < valuesCount; valueIndex++)
            {
                values.Add(new DataElement(Data, ref offset));
            }
            
            _values = values;
        }

        // Simple helper to avoid exposing the presense of a message header.
        internal static int CalculateMessageLength(IDataElementAddress startAddress, IDataElementAddress endAddress, IEnumerable<IDataElement> values)
        {
            return HeaderLength + CalculatePayloadLength(startAddress, endAddress, values);
        }

        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress, IEnumerable<IDataElement> values)
        {
            int length = FixedPayloadLength;
            length += DataElementAddress.GetBinaryLength(startAddress);
            length += DataElementAddress.GetBinaryLength(endAddress);
            if (values != null)
            {
                // The foreach casts each item to DataElement, so a values collection holding any
                // other IDataElement throws here.
                foreach (DataElement element in values)
                {
                    length += DataElement.GetBinaryLength(element);
                }
            }
            return length;
        }
        internal override MessageType MessageType { get { return MessageType.GetDataElementRangeResponse; } }

        internal IDataElementAddress StartAddress { get { return _startAddress; } }
        internal IDataElementAddress EndAddress { get { return _endAddress; } }

        // List is not used to ensure the collection cannot be modified.
        internal ReadOnlyCollection<IDataElement> Values { get { return new ReadOnlyCollection<IDataElement>(_values); } }

        /// <summary>
        /// Only Success returns normally; InvalidDataElement and any unknown code become
        /// InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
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
