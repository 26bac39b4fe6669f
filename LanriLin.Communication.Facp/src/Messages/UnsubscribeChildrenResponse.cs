/*
 * Reports one result for an unsubscribe of an address's children, laid out as a 4-byte result
 * followed by that address. The base sizes the buffer through CalculatePayloadLength, and the
 * building constructor then writes both fields from PayloadOffset. The reading constructor parses
 * them in the same order. CheckErrors converts the result into an exception that names the stored
 * address where one applies.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeChildrenResponse : BaseMessage
    {
        private const int FixedPayloadLength = 4;//SubscriptionResult.

        private readonly SubscriptionResult _result;
        private readonly IDataElementAddress _address;
        
        /// <summary>
        /// Constructor for building the response (by MFiM).
        /// </summary>
        internal UnsubscribeChildrenResponse(SubscriptionResult result, IDataElementAddress address) :
            base(CalculatePayloadLength(address))
        {
            int offset = PayloadOffset;

            _result = result;
            _address = address;

            Helpers.WriteBytes((uint)_result, Data, ref offset);
            DataElementAddress.ToBinary(_address, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by minion).
        /// </summary>
        internal UnsubscribeChildrenResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            // The result precedes the address on the wire, so reading it first leaves offset at
            // the address's first byte.
            _result = (SubscriptionResult)Helpers.ReadBytesUInt32(Data, ref offset);
            _address = new DataElementAddress(Data, ref offset);
        }

        /// <summary>
        /// An address of 8 bytes yields 4 + 8 = 12 payload bytes.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress address)
        {
            return
                FixedPayloadLength +
                DataElementAddress.GetBinaryLength(address);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeChildrenResponse;
            }
        }

        internal IDataElementAddress Address
        {
            get
            {
                return _address;
            }
        }

        /// <summary>
        /// Only Success returns. InvalidDataElement and HasNoData both pass the stored address to
        /// their exceptions, and NotSupported raises FeatureNotSupportedException. Every other
        /// value, including unnamed codes read from the wire, raises InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case SubscriptionResult.Success:
                    break;
                case SubscriptionResult.InvalidDataElement:
                    throw new InvalidDataElementException(_address);
                case SubscriptionResult.HasNoData:
                    throw new HasNoDataException(_address);
                case SubscriptionResult.NotSupported:
                    throw new FeatureNotSupportedException();
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
