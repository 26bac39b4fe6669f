/*
 * Carries a set of data elements as a 4-byte count followed by each element's binary form. The
 * building constructor sizes the message from the elements and writes them from PayloadOffset. The
 * reading constructor rebuilds DataElement objects in the order they were written. DataElements
 * returns the stored collection itself.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Messages
{
    internal class ValuesChangedEvent : BaseMessage
    {
        private const int FixedPayloadLength = 4;

        private IEnumerable<IDataElement> _dataElements;

        /// <summary>
        /// Constructor for building the event message (by agent).
        /// </summary>
        internal ValuesChangedEvent(IEnumerable<IDataElement> dataElements) :
            base(CalculatePayloadLength(dataElements))
        {
            // The elements must not be null and are enumerated twice, for sizing and for writing,
            // so both passes must produce the same items.
            int offset = PayloadOffset;

            _dataElements = dataElements;

            Helpers.WriteBytes(Helpers.GetCollectionCount(dataElements), Data, ref offset);
            foreach (IDataElement dataElement in dataElements)
            {
                DataElement.ToBinary(dataElement, Data, ref offset);
            }
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by client).
        /// </summary>
        internal ValuesChangedEvent(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            uint dataElementsCount = Helpers.ReadBytesUInt32(Data, ref offset);
            List<IDataElement> dataElements = new List<IDataElement>();
            for (uint i = 0; i < dataElementsCount; i++)
            {
                dataElements.Add(new DataElement(Data, ref offset));
            }
            _dataElements = dataElements;
        }

        /// <summary>
        /// Two elements of 16 and 24 bytes give 4 + 16 + 24 = 44.
        /// </summary>
        private static int CalculatePayloadLength(IEnumerable<IDataElement> dataElements)
        {
            int payloadLength = FixedPayloadLength;

            foreach (IDataElement dataElement in dataElements)
            {
                payloadLength += DataElement.GetBinaryLength(dataElement);
            }

            return payloadLength;
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.ValuesChangedEvent;
            }
        }

        /// <summary>
        /// No copy is made: the caller gets the same collection the message holds, which on the
        /// reading side is the parsed list.
        /// </summary>
        internal IEnumerable<IDataElement> DataElements
        {
            get
            {
                return _dataElements;
            }
        }
    }
}
