/*
 * Sends a list of data element addresses to unsubscribe, laid out as a 4-byte count followed by
 * each address. The building constructor sizes the message with CalculatePayloadLength and writes
 * the count and addresses from PayloadOffset. The reading constructor rebuilds a list from the
 * count, and Addresses returns that list or a copy.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class UnsubscribeRequest : BaseMessage
    {
        private const int FixedPayloadLength = 4;

        private readonly IEnumerable<IDataElementAddress> _addresses;

        /// <summary>
        /// The addresses must not be null, since both the size calculation and the write loop
        /// enumerate them; both passes must yield the same items.
        /// </summary>
        internal UnsubscribeRequest(IEnumerable<IDataElementAddress> addresses) :
            base(CalculatePayloadLength(addresses))
        {
            int offset = PayloadOffset;

            _addresses = addresses;

            Helpers.WriteBytes(Helpers.GetCollectionCount(_addresses), Data, ref offset);
            foreach (IDataElementAddress address in _addresses)
            {
                DataElementAddress.ToBinary(address, Data, ref offset);
            }
        }

        internal UnsubscribeRequest(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            uint valuesCount = Helpers.ReadBytesUInt32(Data, ref offset);
            List<IDataElementAddress> addresses = new List<IDataElementAddress>();
            for (uint i = 0; i < valuesCount; i++)
            {
                addresses.Add(new DataElementAddress(Data, ref offset));
            }
            _addresses = addresses;
        }

        /// <summary>
        /// Two addresses of 8 and 12 bytes give 4 + 8 + 12 = 24.
        /// </summary>
        private static int CalculatePayloadLength(IEnumerable<IDataElementAddress> addresses)
        {
            int payloadLength = FixedPayloadLength;

            foreach (IDataElementAddress address in addresses)
            {
                payloadLength += DataElementAddress.GetBinaryLength(address);
            }

            return payloadLength;
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.UnsubscribeRequest;
            }
        }

        internal List<IDataElementAddress> Addresses
        {
            get
            {
                // After parsing, the stored list itself is returned, so a caller's changes alter
                // the message; other collections are copied first.
                List<IDataElementAddress> addresses = _addresses as List<IDataElementAddress>;
                if(addresses == null)
                {
                    addresses = new List<IDataElementAddress>(_addresses);
                }

                return addresses;
            }
        }
    }
}
