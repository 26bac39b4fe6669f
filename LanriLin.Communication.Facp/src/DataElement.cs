/*
 * A data element pairs an address with an opaque byte value and converts to and from binary: the
 * address encoding, then a 4-byte value length, then the value bytes. GetBinaryLength sizes the
 * buffer before ToBinary writes into it at a running offset. The internal constructor reads the
 * same layout back and advances the offset past it.
 */
using System;

namespace LanriLin.Communication.Facp
{
    public class DataElement : IDataElement
    {
        // Definitions and Declares

        DataElementAddress _address;            // element identifiers, MSB -> LSB
        byte[] _value;                          // value of the element, sent and received as bytes. Content is undefined.

        // Constructor
        public DataElement(IDataElementAddress address) : this(address, null) { }
        public DataElement(IDataElementAddress address, byte[] value)
        {
            // The address is copied into a new DataElementAddress, so later changes to the
            // caller's address do not reach this element, and a null address throws. The value
            // array is kept as passed.
            _address = new DataElementAddress(address);
            _value = value;
        }
        internal DataElement(byte[] buffer, ref int offset)
        {
            _address = new DataElementAddress(buffer, ref offset);
            int lengthDataValue = (int)Helpers.ReadBytesUInt32(buffer, ref offset);
            // The uint length is cast to int, so very large lengths turn negative and are
            // rejected; a length longer than the bytes left after offset is rejected as well.
            if ((lengthDataValue < 0) || (lengthDataValue > buffer.Length - offset)) { throw (new ArgumentOutOfRangeException("buffer")); }
            _value = new byte[lengthDataValue];
            Helpers.ReadBytes(buffer, ref offset, _value, 0, lengthDataValue);
        }

        // Properties

        public IDataElementAddress Address { get { return (_address); } }

        public byte[] Value
        {
            get
            {
                return (_value);
            }
            set
            {
                _value = value;
            }
        }

        // Statics

        public static int GetBinaryLength(IDataElement dataElement)
        {
            // Exceptions

            if (dataElement == null) { throw (new ArgumentNullException("dataElement")); }

            // Process

            int length = DataElementAddress.GetBinaryLength(dataElement.Address);
            length += 4;                                                    // data value length - 4 bytes
            // Example: a 2-part address with a 3-byte value needs 4 + 2 * 4 + 4 + 3 = 19 bytes.
            if (dataElement.Value != null) { length += (dataElement.Value.Length); }
            return (length);
        }
        internal static void ToBinary(IDataElement dataElement, byte[] buffer, ref int offset)
        {
            DataElementAddress.ToBinary(dataElement.Address, buffer, ref offset);
            if (dataElement.Value != null)
            {
                Helpers.WriteBytes((uint)(dataElement.Value.Length), buffer, ref offset);
                Helpers.WriteBytes(dataElement.Value, 0, dataElement.Value.Length, buffer, ref offset);
            }
            else
            {
                // A null value is written as length 0, so it reads back as an empty array, not as
                // null.
                Helpers.WriteBytes((uint)(0), buffer, ref offset);
            }
        }
    }
}
