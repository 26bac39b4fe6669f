/*
 * Sends a batch of data element values under one transaction id. The payload holds the id, a
 * count, and then each element in binary form. The sending constructor sizes the payload by
 * summing each element's encoded length, then writes the same elements in the same order. The
 * parsing constructor reads the count, checks it against the remaining bytes, and decodes that
 * many elements.
 */
using System;
using System.Collections.Generic;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SetDataElementsRequest : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32) + //Tranaction Id
                                                sizeof(UInt32); //Value Count

        private readonly UInt32 _transactionId;
        private readonly IEnumerable<IDataElement> _values;

        /// <summary>
        /// values must be non-null. It is enumerated once for sizing and again for writing, and
        /// both passes must yield the same elements, because the payload length is fixed by the
        /// first pass.
        /// </summary>
        internal SetDataElementsRequest(UInt32 transactionId, IEnumerable<IDataElement> values)
            : base(CalculatePayloadLength(values))
        {
            int offset = PayloadOffset;

            _transactionId = transactionId;
            _values = values;

            Helpers.WriteBytes(_transactionId, Data, ref offset);
            Helpers.WriteBytes(Helpers.GetCollectionCount(_values), Data, ref offset);

            foreach (IDataElement value in _values)
            {
                DataElement.ToBinary(value, Data, ref offset);
            }
        }

        internal SetDataElementsRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _transactionId = Helpers.ReadBytesUInt32(Data, ref offset);

            UInt32 count = Helpers.ReadBytesUInt32(Data, ref offset);

            // Rejects a count larger than the bytes left, which bounds the list capacity allocated
            // below.
            if (count > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            List<IDataElement> values = new List<IDataElement>((Int32)count);

            for (UInt32 i = 0; i < count; i++)
            {
                values.Add(new DataElement(Data, ref offset));
            }

            _values = values;
        }

        private static Int32 CalculatePayloadLength(IEnumerable<IDataElement> values)
        {
            Int32 length = FixedPayloadLength;

            foreach (IDataElement value in values)
            {
                length += DataElement.GetBinaryLength(value);
            }

            return length;
        }

        /// <summary>
        /// Adds a fixed 12 to the payload length to give the full message size.
        /// </summary>
        public static Int32 CalculateMessageLength(IEnumerable<IDataElement> dataElements)
        {
            return 12 + CalculatePayloadLength(dataElements);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.SetDataElementsRequest; }
        }

        /// <summary>
        /// Returns the stored list itself when it is already a List, so changes made by the caller
        /// affect this message. Otherwise it builds a new copy on each call.
        /// </summary>
        internal List<IDataElement> Values
        {
            get
            {
                List<IDataElement> res = _values as List<IDataElement>;

                if (res == null)
                {
                    res = new List<IDataElement>(_values);
                }

                return res;
            }
        }

        internal UInt32 TransactionId
        {
            get { return _transactionId; }
        }
    }
}
