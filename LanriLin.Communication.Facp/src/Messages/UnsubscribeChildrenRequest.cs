/*
 * Carries a single data element address as the whole payload, so FixedPayloadLength is 0 and the
 * size comes only from that address's binary length. The building constructor writes the address
 * at PayloadOffset, and the reading constructor parses it back from the same position.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeChildrenRequest : BaseMessage
    {
        private const int FixedPayloadLength = 0;
        
        private readonly IDataElementAddress _address;

        /// <summary>
        /// Constructor for building the request (by minion).
        /// </summary>
        internal UnsubscribeChildrenRequest(IDataElementAddress address) :
            base(CalculatePayloadLength(address))
        {
            int offset = PayloadOffset;

            _address = address;

            DataElementAddress.ToBinary(address, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by MFiM).
        /// </summary>
        internal UnsubscribeChildrenRequest(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _address = new DataElementAddress(Data, ref offset);
        }

        /// <summary>
        /// An address of 8 bytes gives 0 + 8 = 8 payload bytes.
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
                return Messages.MessageType.UnsubscribeChildrenRequest;
            }
        }

        internal IDataElementAddress Address
        {
            get
            {
                return _address;
            }
        }
    }
}
