/*
 * Asks the server for the data elements at a list of addresses, sent as a uint32 count followed by
 * each serialized address. The addresses are enumerated once for the payload size, once for the
 * count and once for the writes, so the sequence must return the same items each time. The
 * receiving constructor reads them back into a List.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetDataElementsRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) +
            0;
        private readonly IEnumerable<IDataElementAddress> _addresses;

        internal GetDataElementsRequest(IEnumerable<IDataElementAddress> addresses)
            : base(CalculatePayloadLength(addresses))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;
            _addresses = addresses;
            Helpers.WriteBytes(Helpers.GetCollectionCount(_addresses), Data, ref offset);
            foreach (var element in _addresses)
            {
                DataElementAddress.ToBinary(element, Data, ref offset);
            }
        }

        // Deserializing from binary
        internal GetDataElementsRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            uint addressCount = Helpers.ReadBytesUInt32(Data, ref offset);
            // The offset test keeps Data.Length - offset from going negative before the unsigned
            // cast. A count larger than the bytes left is rejected before the list is allocated.
            if (offset > Data.Length || addressCount > (uint)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }
            var addresses = new List<IDataElementAddress>((int)addressCount);
            for (uint i = 0; i < addressCount; i++)
            {
                addresses.Add(new DataElementAddress(Data, ref offset));
            }
            _addresses = addresses;
        }

        internal override MessageType MessageType { get { return MessageType.GetDataElementsRequest; } }

        /// <summary>
        /// For example, three addresses of 6 bytes each give 4 + 18 = 22 bytes.
        /// </summary>
        private static int CalculatePayloadLength(IEnumerable<IDataElementAddress> addresses)
        {
            int length = FixedPayloadLength;
            foreach (var address in addresses)
            {
                length += DataElementAddress.GetBinaryLength(address);
            }
            return length;
        }
        /// <summary>
        /// Hands out the stored list itself when the addresses are already a List, so edits made
        /// through it are seen by later readers; other sequences are copied on every call.
        /// </summary>
        internal List<IDataElementAddress> Addresses { get { return (_addresses as List<IDataElementAddress> ?? new List<IDataElementAddress>(_addresses)); } }
    }
}
