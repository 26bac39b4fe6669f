/*
 * Reports the result of unsubscribing a range of child elements as a 4-byte result code followed
 * by the start and end addresses. The building constructor sizes the message from the two
 * addresses plus the fixed result field and writes all three from PayloadOffset. The reading
 * constructor parses them in the same order. CheckErrors maps the result to an exception and uses
 * the stored addresses to name the failing range.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeChildrenRangeResponse : BaseMessage
    {
        private const int FixedPayloadLength = 4;//SubscriptionResult.

        private SubscriptionResult _result;
        private IDataElementAddress _startAddress;
        private IDataElementAddress _endAddress;
        
        /// <summary>
        /// Constructor for building the response (by MFiM).
        /// </summary>
        internal UnsubscribeChildrenRangeResponse(SubscriptionResult result, IDataElementAddress startAddress, IDataElementAddress endAddress) :
            base(CalculatePayloadLength(startAddress, endAddress))
        {
            int offset = PayloadOffset;

            _result = result;
            _startAddress = startAddress;
            _endAddress = endAddress;

            Helpers.WriteBytes((uint)_result, Data, ref offset);
            DataElementAddress.ToBinary(_startAddress, Data, ref offset);
            DataElementAddress.ToBinary(_endAddress, Data, ref offset);
        }

        /// <summary>
        /// Adds both address lengths to the 4-byte result; addresses of 8 and 12 bytes give 4 + 8 +
        /// 12 = 24.
        /// </summary>
        private static int CalculatePayloadLength(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            return
                FixedPayloadLength +
                DataElementAddress.GetBinaryLength(startAddress) +
                DataElementAddress.GetBinaryLength(endAddress);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by client).
        /// </summary>
        internal UnsubscribeChildrenRangeResponse(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            // The result comes first on the wire, so it must be read before the addresses to leave
            // offset at the start address's first byte.
            _result = (SubscriptionResult)Helpers.ReadBytesUInt32(Data, ref offset);
            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeChildrenRangeResponse;
            }
        }

        internal IDataElementAddress StartAddress
        {
            get
            {
                return _startAddress;
            }
        }

        internal IDataElementAddress EndAddress
        {
            get
            {
                return _endAddress;
            }
        }

        /// <summary>
        /// Only Success returns. InvalidRange reports both stored addresses, NotSupported raises
        /// FeatureNotSupportedException, and any other value, including one with no named member,
        /// raises InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case SubscriptionResult.Success:
                    break;
                case SubscriptionResult.InvalidRange:
                    throw new InvalidDataElementRangeException(_startAddress, _endAddress);
                case SubscriptionResult.NotSupported:
                    throw new FeatureNotSupportedException();
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
