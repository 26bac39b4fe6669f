/*
 * Asks the server for metadata about a list of data element addresses, sent as a uint32 count
 * followed by each serialized address. The sending constructor enumerates the addresses three
 * times: once to size the payload, once to count them and once to write them. The sequence must
 * therefore yield the same items each time. The receiving constructor rebuilds the addresses into
 * a List.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class GetDataElementsMetaDataRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) +
            0;
        private readonly IEnumerable<IDataElementAddress> _addresses;

        /* Implementation */
        internal GetDataElementsMetaDataRequest(IEnumerable<IDataElementAddress> addresses)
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
        internal GetDataElementsMetaDataRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            uint addressCount = Helpers.ReadBytesUInt32(Data, ref offset);
            // Rejects a count larger than the remaining bytes before it is used as the list
            // capacity; checking offset first keeps the subtraction from going negative.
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

        private static int CalculatePayloadLength(IEnumerable<IDataElementAddress> addresses)
        {
            int length = FixedPayloadLength;
            foreach (var address in addresses)
            {
                length += DataElementAddress.GetBinaryLength(address);
            }
            return length;
        }

        internal override MessageType MessageType { get { return MessageType.GetDataElementsMetaDataRequest; } }
        /// <summary>
        /// Returns the stored list itself when it is one, so changes made through it show up in
        /// later reads; any other sequence is copied on each call.
        /// </summary>
        internal List<IDataElementAddress> Addresses { get { return (_addresses as List<IDataElementAddress> ?? new List<IDataElementAddress>(_addresses)); } }
    }
}
