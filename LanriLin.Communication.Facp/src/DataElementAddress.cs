/*
 * A DataElementAddress is a path of parts, each made of an identifier and an index, stored in one
 * byte array: a 4-byte part count followed by 4 bytes per part. Constructors build that array by
 * copying, truncating, extending or merging other addresses. ToBinary writes the same layout and
 * the internal buffer constructor reads it back. The indexer hands out DataElementAddressPart
 * structs that point into the shared array, so setting a part's Index changes the address itself.
 * Static helpers compare addresses either by identifier only or by identifier and index,
 * optionally ignoring the first part's index; equality and hashing both leave that index out by
 * default.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace LanriLin.Communication.Facp
{
    public class DataElementAddress : IDataElementAddress
    {
        // Definitions and Declares

        private const int AddressPartCountLength = 4;
        private const int AddressPartLength      = 4;
        private const int MaximumIndexValue = 0x1FFFFFFE;

        /// <summary>
        /// Bytes 0-3 hold the part count. Part i then occupies bytes 4 + 4 * i through 7 + 4 * i,
        /// with the identifier in its first two bytes and the index in its last two.
        /// </summary>
        private byte[]          _data;              // data stored for the data element
        /// <summary>
        /// Must match the count stored in _data; AllocateData and AddPart update both together.
        /// </summary>
        private int             _partCount;

#region Constructor 

        public DataElementAddress()
        {
            AllocateData(0);
        }
        public DataElementAddress(params ushort[] identifierParts)
        {
            // Arguments are read as identifier, index pairs, so the part count is half the length
            // and an odd trailing value is ignored; for example, (1, 2, 3) yields one part with
            // identifier 1 and index 2.
            int offset = AllocateData(identifierParts.Length / 2);

            for (int i = 0; i < _partCount * 2; i++)
            {
                Helpers.WriteBytes(identifierParts[i], _data, ref offset);
            }
        }
        public DataElementAddress(IDataElementAddress address)
        {
            if (address == null) { throw (new ArgumentNullException("address")); }

            int offset = AllocateData(address.Count);
            for (int i = 0; i < address.Count; i++)
            {
                Helpers.WriteBytes(address[i].Identifier, _data, ref offset);
                Helpers.WriteBytes(address[i].Index, _data, ref offset);
            }
        }
        public DataElementAddress(IDataElementAddress address, int count)
        {
            if (address == null) { throw (new ArgumentNullException("address")); }

            // A count larger than the source's keeps all of the source's parts; a smaller one
            // keeps only the leading parts.
            int offset = AllocateData(Math.Min(count, address.Count));
            for (int i = 0; i < _partCount; i++)
            {
                Helpers.WriteBytes(address[i].Identifier, _data, ref offset);
                Helpers.WriteBytes(address[i].Index, _data, ref offset);
            }
        }
        public DataElementAddress(IDataElementAddress address, ushort identifier, ushort index)
        {
            if (address == null) { throw (new ArgumentNullException("address")); }

            int offset = AllocateData(address.Count + 1);

            // Existing identifier parts
            for (int i = 0; i < address.Count; i++)
            {
                Helpers.WriteBytes(address[i].Identifier, _data, ref offset);
                Helpers.WriteBytes(address[i].Index, _data, ref offset);
            }
            Helpers.WriteBytes(identifier, _data, ref offset);
            Helpers.WriteBytes(index, _data, ref offset);
        }
        public DataElementAddress(IDataElementAddress baseAddress, IDataElementAddress specificAddress)
        {
            // Validity Checks

            if (baseAddress == null) { throw (new ArgumentNullException("baseAddress")); }
            if (specificAddress == null) { throw (new ArgumentNullException("specificAddress")); }
            // The specific address must be strictly longer than the base.
            if (baseAddress.Count >= specificAddress.Count) { throw (new ArgumentOutOfRangeException("specificAddress")); }

            int offset = AllocateData(specificAddress.Count);

            // The first baseAddress.Count parts come from the base and the rest from
            // specificAddress, so the specific address's leading parts are replaced; for example,
            // base [A<1>] and specific [A<0>, B<3>] give [A<1>, B<3>].
            for (int i = 0; i < specificAddress.Count; i++)
            {
                if (i < baseAddress.Count)
                {
                    Helpers.WriteBytes(baseAddress[i].Identifier, _data, ref offset);
                    Helpers.WriteBytes(baseAddress[i].Index, _data, ref offset);
                }
                else
                {
                    Helpers.WriteBytes(specificAddress[i].Identifier, _data, ref offset);
                    Helpers.WriteBytes(specificAddress[i].Index, _data, ref offset);
                }
            }
        }
        internal DataElementAddress(byte[] buffer, ref int offset)
        {
            // Checks

            if (buffer == null) { throw (new ArgumentNullException("buffer")); }

            // Process

            int partCount = BitConverter.ToInt32(buffer, offset);
            // The count is limited to what the remaining bytes can hold: with 20 bytes from offset
            // to the end, at most (20 - 4) / 4 = 4 parts are allowed.
            if ((partCount < 0) || (partCount > (buffer.Length - offset - AddressPartCountLength) / AddressPartLength)) { throw (new ArgumentOutOfRangeException("buffer")); }

            AllocateData(partCount);
            // The copy includes the count prefix, so offset ends just past the last part.
            Array.Copy(buffer, offset, _data, 0, _data.Length);
            offset += _data.Length;
        }

#endregion 

        /// <summary>
        /// Hashes only the first levelCount parts, skipping the count prefix and including every
        /// index. Addresses that share those leading parts get the same value whatever follows
        /// them.
        /// </summary>
        public int GetHashCode(int levelCount)
        {
            int count = AddressPartCountLength + (levelCount*AddressPartLength);
            int hash = 0;

            for (int i = AddressPartCountLength; i < count; i++)
            {
                // Each step computes hash * 65599 + byte, written as shifts (64 + 65536 - 1).
                hash = _data[i] + (hash << 6) + (hash << 16) - hash;
            }
            return (hash);
        }
        public bool Equals(DataElementAddress address, bool use0Index = false)
        {
            if (address == (DataElementAddress)null) { return(false); }
            // Unequal part counts are rejected here; AreEqual then ignores the first part's index
            // unless use0Index is true.
            if (address.Count != Count) { return (false); }

            return (AreEqual(this, (IDataElementAddress)address, use0Index));
        }
        public override bool Equals(object obj)
        {
            DataElementAddress address = obj as DataElementAddress;
            if ((object)address == null) { return (false); }

            // Uses the default, so the first part's index is not compared.
            return (Equals(address));
        }
        public static bool operator == (DataElementAddress address1, DataElementAddress address2)
        {
            // The casts to object keep these checks from recursing into this operator.
            if ((object)address1 == (object)address2) { return (true); }
            if (((object)address1 == null) || ((object)address2 == null)) { return (false); }

            return (address1.Equals(address2));
        }
        public static bool operator != (DataElementAddress address1, DataElementAddress address2)
        {
            return (!(address1 == address2));
        }
        public override int GetHashCode()
        { 
            // Skips the first part's index, which Equals does not compare.
            int hash = 0;

            for (int i = AddressPartCountLength; i < _data.Length; i++)
            {
                if ((i == AddressPartCountLength + 2) || (i == AddressPartCountLength + 3)) { continue; }
                hash = _data[i] + (hash << 6) + (hash << 16) - hash;
            }
            return (hash);
        }
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();


            builder.Append("[");
            for (int i = 0; i < Count; i++)
            {
                // Parts are joined with "::" and the trailing separator is removed, so an empty
                // address prints "[]".
                builder.AppendFormat(CultureInfo.InvariantCulture, this[i].ToString());
                builder.AppendFormat(CultureInfo.InvariantCulture, "::");
            }
            if (Count > 0)
            {
                builder.Remove(builder.Length - 2, 2);
            }
            builder.Append("]");

            return (builder.ToString());
        }

        public void AddPart(ushort identifier, ushort index)
        {
            int offset = 0;
            // Grows the address by one part: the old bytes are copied, the count prefix at offset
            // 0 is rewritten, and the new part is written at the old end.
            byte[] data = new byte[_data.Length + AddressPartLength];

            Array.Copy(_data, data, _data.Length);
            Helpers.WriteBytes((uint)(_partCount + 1), data, ref offset);
            offset = _data.Length;
            Helpers.WriteBytes(identifier, data, ref offset);
            Helpers.WriteBytes(index, data, ref offset);

            _data = data;
            _partCount++;
        }

        // Statics

        public static int GetBinaryLength(IDataElementAddress address)
        {
            // Exceptions

            if (address == null) { throw (new ArgumentNullException("address")); }

            // Example: a 3-part address needs 4 + 3 * 4 = 16 bytes.
            return (AddressPartCountLength + (address.Count * AddressPartLength));
        }
        internal static void ToBinary(IDataElementAddress address, byte[] buffer, ref int offset)
        {
            // Exceptions

            if (address == null) { throw (new ArgumentNullException("address")); }
            if (buffer == null) { throw (new ArgumentNullException("buffer")); }

            // Process

            Helpers.WriteBytes((uint)(address.Count), buffer, ref offset);
            for (int i = 0; i < address.Count; i++)
            {
                Helpers.WriteBytes(address[i].Identifier, buffer, ref offset);
                Helpers.WriteBytes(address[i].Index, buffer, ref offset);
            }
        }
        public static bool AreEqualRange(IDataElementAddress address1, IDataElementAddress address2)
        {
            // Checks

            if ((address1 == null) || (address2 == null)) { return (false); }

            // Process

            bool areEqual = address1.Count == address2.Count;
            // The loop body is empty; each iteration's result is computed in the increment clause,
            // so the loop stops at the first part whose identifiers differ. Indexes are not
            // compared.
            for (int i = 0; areEqual && (i < address1.Count); areEqual = DataElementAddressPart.AreEqualRange(address1[i], address2[i]), i++) ;

            return (areEqual);
        }
        public static bool AreEqual(IDataElementAddress address1, IDataElementAddress address2, bool use0Index=false)
        {
            // Checks

            if ((address1 == null) || (address2 == null)) { return (false); }

            // Process

            bool areEqual = address1.Count == address2.Count;

            if (areEqual)
            {
                areEqual = AreEqual(address1, address2, 0, address1.Count, use0Index);
            }
            return (areEqual);
        }
        public static bool AreEqual(IDataElementAddress address1, IDataElementAddress address2, int startIndex, int count, bool use0Index = false)
        {
            // Checks
            bool areEqual = false;
            try
            {
                // Checks

                if ((address1 == null) || (address2 == null)) { return (false); }

                // Process

                areEqual = ((address1.Count >= (startIndex + count)) && !(address2.Count < (startIndex + count)));

                // Compares parts from the last one in the slice back to startIndex. Position 0,
                // when included, matches on identifier alone unless use0Index is set, and a slice
                // that reaches past either address's count yields false.
                for (int i = (startIndex + count - 1); (areEqual && i >= startIndex); i--)
                {
                    // if we want to use index 0 when comparing
                    if (i == 0 && !use0Index)
                    {
                        areEqual = DataElementAddressPart.IsBaseEqual(address1[i], address2[i]);
                    }
                    else
                    {
                        areEqual = DataElementAddressPart.AreEqual(address1[i], address2[i]);
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }
            return (areEqual);
        }
        public static bool IsBaseEqual(IDataElementAddress address1, IDataElementAddress address2)
        {
            // Checks

            if ((address1 == null) || (address2 == null)) { return (false); }

            // Process

            bool areEqual = address1.Count == address2.Count;

            if (areEqual)
            {
                areEqual = IsBaseEqual(address1, address2, 0, address1.Count);
            }
            return (areEqual);
        }
        public static bool IsBaseEqual(IDataElementAddress address1, IDataElementAddress address2, int startIndex, int count)
        {
            // Checks

            if ((address1 == null) || (address2 == null)) { return (false); }

            // Process

            bool areEqual = ((address1.Count >= (startIndex + count)) && !(address2.Count < (startIndex + count)));


            // Works like AreEqual but checks identifiers only. The loop body is empty and each
            // part is tested in the iterator clause, walking from the end of the slice back to
            // startIndex.
            for (int i = (startIndex + count - 1); (areEqual && i >= startIndex); areEqual = DataElementAddressPart.IsBaseEqual(address1[i], address2[i]), i--) 
            {
                //if we do not care about matching index, only base element identifier
            }
            return (areEqual);
        }

        private int AllocateData(int partCount)
        {
            int offset = 0;

            _partCount = partCount;
            // Also resets _partCount so that Count matches the new buffer; any existing contents
            // are discarded.
            _data = new byte[AddressPartCountLength + (_partCount * AddressPartLength)];
            Helpers.WriteBytes((uint)(_partCount), _data, ref offset);

            // Returns the offset just past the count prefix, where the first part is to be
            // written.
            return (offset);
        }

        /// <summary>
        /// Builds an end address for a range: a copy of the start with the index of each listed
        /// part position set to ushort.MaxValue. For example, start [A&lt;0&gt;, B&lt;5&gt;] with
        /// position 1 gives [A&lt;0&gt;, B&lt;FFFF&gt;]. Positions at or beyond Count are skipped.
        /// </summary>
        public static IDataElementAddress CreateRangeEndAddress(IDataElementAddress rangeStartAddress, params ushort[] rangeIndexes)
        {
            // Process

            IDataElementAddress rangeEndAddress = new DataElementAddress(rangeStartAddress);
            foreach (ushort index in rangeIndexes)
            {
                if (index < rangeEndAddress.Count)
                {
                    // Writes through the part view into the copy's buffer, leaving
                    // rangeStartAddress unchanged.
                    rangeEndAddress[index].Index = ushort.MaxValue;
                }
            }
            return (rangeEndAddress);
        }

        // indexer
        public IDataElementAddressPart this[int index]
        {
            get
            {
                // Checks

                if (index > MaximumIndexValue) { throw (new ArgumentOutOfRangeException("index")); }

                // Process

                int offset = AddressPartCountLength + ((index) * AddressPartLength);
                return (new DataElementAddressPart(_data, offset));
            }
        }
        public int Count { get { return (_partCount); } }
        /// <summary>
        /// Length returns the part count, the same as Count, not the byte size.
        /// </summary>
        public int Length { get { return (_partCount); } }
        public DataElementAddress Add(IDataElementAddress address)
        {
            return (this + address);
        }
        public static DataElementAddress operator+(DataElementAddress address1, IDataElementAddress address2)
        {
            // Exceptions

            if (address1 == (DataElementAddress)null) { throw (new ArgumentNullException("address1")); }
            if (address2 == null) { throw (new ArgumentNullException("address2")); }

            // Process

            DataElementAddress element = new DataElementAddress();

            int offset = element.AllocateData(address1.Count + address2.Count);
            // The parts of address1 come first, then those of address2; for example, [A, B] + [C]
            // gives [A, B, C]. Neither operand changes.
            for (int i = 0; i < element.Count; i++)
            {
                if (i < address1.Count)
                {
                    Helpers.WriteBytes(address1[i].Identifier, element._data, ref offset);
                    Helpers.WriteBytes(address1[i].Index, element._data, ref offset);
                }
                else
                {
                    Helpers.WriteBytes(address2[i - address1.Count].Identifier, element._data, ref offset);
                    Helpers.WriteBytes(address2[i - address1.Count].Index, element._data, ref offset);
                }
            }

            return (element);
        }
    }

    /// <summary>
    /// A view of one 4-byte part inside an address's buffer. It holds the array reference and an
    /// offset rather than its own copy of the bytes.
    /// </summary>
    internal struct DataElementAddressPart : IDataElementAddressPart
    {
        // Definitions and Declares

        byte[] _buffer;         // buffer reference (background storage)
        int _bufferOffset;      // offset in this buffer

        // Constructor

        internal DataElementAddressPart(byte[] buffer, int bufferOffset)
        {
            _buffer = buffer;
            _bufferOffset = bufferOffset;
        }

        // Properties

        public ushort Identifier { get { int offset = _bufferOffset; return (Helpers.ReadBytesUInt16(_buffer, ref offset)); } }

        public ushort Index
        { 
            get
            {
                // The index is the second 16-bit value of the part, two bytes after the
                // identifier.
                int offset = _bufferOffset+2;
                return (Helpers.ReadBytesUInt16(_buffer, ref offset));
            }
            set
            {
                int offset = _bufferOffset+2;
                Helpers.WriteBytes(value, _buffer, ref offset);
            }
        }

        // Statics
        public static bool AreEqualRange(IDataElementAddressPart addressPart1, IDataElementAddressPart addressPart2)
        {
            // Same test as IsBaseEqual: identifiers only.
            return(addressPart1.Identifier == addressPart2.Identifier);
        }
        public static bool AreEqual(IDataElementAddressPart addressPart1, IDataElementAddressPart addressPart2)
        {
            return ((addressPart1.Identifier == addressPart2.Identifier) && (addressPart1.Index == addressPart2.Index));
        }
        public static bool IsBaseEqual(IDataElementAddressPart addressPart1, IDataElementAddressPart addressPart2)
        {
            return (addressPart1.Identifier == addressPart2.Identifier);
        }

        public override string ToString()
        {
            // Identifiers defined in DataElementIdentifier print by name, with the index in 4 hex
            // digits only when it is nonzero. Other identifiers print both identifier and index as
            // 4 hex digits.
            if (Enum.IsDefined(typeof(DataElementIdentifier), Identifier))
            {
                if (Index != 0)
                {
                    return (String.Format(CultureInfo.InvariantCulture, "{0} <{1:X4}>", (DataElementIdentifier)Identifier, Index));
                }
                else
                {
                    return (String.Format(CultureInfo.InvariantCulture, "{0}", (DataElementIdentifier)Identifier));
                }
            }
            return (String.Format(CultureInfo.InvariantCulture, "{0:X4} {1:X4}", Identifier, Index));
        }
    }
}
