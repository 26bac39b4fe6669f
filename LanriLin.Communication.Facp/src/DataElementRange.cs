/*
 * A range is a start and an end address, stored as given. In binary it is written and read as the
 * start address's encoding followed by the end's. Static helpers check that two ends form a valid
 * range, test whether an address falls in the range or lies beneath a member, and put the two ends
 * in order. Membership is tested part by part, with each index bounded independently by the two
 * ends' indexes at that position. Equality compares both ends with every index, including the
 * first part's.
 */
using System;

namespace LanriLin.Communication.Facp
{
    public class DataElementRange : IDataElementRange
    {
        // Definitions and Declares
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;

        // Constructor

        public DataElementRange(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            // Both addresses are kept by reference, not copied.
            _startAddress = startAddress;
            _endAddress = endAddress;
        }

        internal DataElementRange(byte[] buffer, ref int offset)
        {
            // exceptions
            if (buffer == null) { throw (new ArgumentNullException("buffer")); }

            _startAddress = new DataElementAddress(buffer, ref offset);
            // The end address is read directly after the start, matching the order ToBinary writes
            // them.
            _endAddress = new DataElementAddress(buffer, ref offset);
        }

        // Statics

        internal static int GetBinaryLength(IDataElementRange range)
        {
            // Exceptions

            if (range == null) { throw (new ArgumentNullException("range")); }

            // Process

            return (DataElementAddress.GetBinaryLength(range.StartAddress) + DataElementAddress.GetBinaryLength(range.EndAddress));
        }
        internal static void ToBinary(IDataElementRange range, byte[] buffer, ref int offset)
        {
            // Exceptions

            if (range == null) { throw (new ArgumentNullException("range")); }
            if (buffer == null) { throw (new ArgumentNullException("buffer")); }

            // Process

            DataElementAddress.ToBinary(range.StartAddress, buffer, ref offset);
            DataElementAddress.ToBinary(range.EndAddress, buffer, ref offset);
        }

        // Properties

        public IDataElementAddress StartAddress { get { return (_startAddress); } }
        public IDataElementAddress EndAddress { get { return (_endAddress); } }

        // Functions

        public static bool IsValidRange(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            // Exceptions

            if (startAddress == null) { throw (new ArgumentNullException("startAddress")); }
            if (endAddress == null) { throw (new ArgumentNullException("endAddress")); }

            // Process

            bool validRange = (startAddress.Count == endAddress.Count);       // overall same number of parts to the address
            // The loop body is empty and each position is tested in the increment clause. Only
            // identifiers must match; indexes may differ freely.
            for (int i = 0; validRange && (i < startAddress.Count); validRange = (startAddress[i].Identifier == endAddress[i].Identifier), i++) ;    // all identifiers are the same

            return (validRange);
        }
        internal static bool IsValidRange(IDataElementRange range)
        {
            // The range must not be null; its two ends are passed straight on.
            return(IsValidRange(range.StartAddress, range.EndAddress));
        }
        public static bool Contains(IDataElementAddress startAddress, IDataElementAddress endAddress, IDataElementAddress address)
        {
            // Exceptions

            if (startAddress == null) { throw (new ArgumentNullException("startAddress")); }
            if (endAddress == null) { throw (new ArgumentNullException("endAddress")); }
            if (address == null) { throw (new ArgumentNullException("address")); }

            // Process

            bool contains = (startAddress.Count == address.Count);
            // Only the start's identifiers are checked; the end supplies just the other index
            // bound. Example: start [A<0>, B<2>] and end [A<0>, B<5>] contain [A<0>, B<4>] but not
            // [A<0>, B<6>], since 6 lies outside 2 to 5.
            for (int i = 0; contains && (i < startAddress.Count); i++)
            {
                contains = (startAddress[i].Identifier == address[i].Identifier);
                if (contains)
                {
                    ushort minIndex;
                    ushort maxIndex;
                    GetIndexes(startAddress[i], endAddress[i], out minIndex, out maxIndex);
                    ushort testIndex = address[i].Index;
                    // Both bounds are inclusive.
                    contains = ((minIndex <= testIndex) && (testIndex <= maxIndex));
                }
            }
            return (contains);
        }
        public static bool StartsWith(IDataElementAddress startAddress, IDataElementAddress endAddress, IDataElementAddress address)
        {
            // Exceptions

            if (startAddress == null) { throw (new ArgumentNullException("startAddress")); }
            if (endAddress == null) { throw (new ArgumentNullException("endAddress")); }
            if (address == null) { throw (new ArgumentNullException("address")); }

            // Process

            bool contains = (startAddress.Count <= address.Count);
            if (contains)
            {
                // The address is first cut to the range's length, so any element beneath a member
                // matches; for example, [A<0>, B<3>, C<1>] becomes [A<0>, B<3>] and lies in the
                // range above.
                IDataElementAddress compareAddress = new DataElementAddress(address, startAddress.Count);
                contains = Contains(startAddress, endAddress, compareAddress);
            }
            return (contains);
        }
        /// <summary>
        /// Returns the two indexes lowest first, whichever part passed them.
        /// </summary>
        public static void GetIndexes(IDataElementAddressPart identifier1, IDataElementAddressPart identifier2, out ushort indexStart, out ushort indexEnd)
        {
            if (identifier1 == null) { throw (new ArgumentNullException("identifier1")); }
            if (identifier2 == null) { throw (new ArgumentNullException("identifier2")); }

            if (identifier1.Index > identifier2.Index)
            {
                indexStart = identifier2.Index;
                indexEnd = identifier1.Index;
            }
            else
            {
                indexStart = identifier1.Index;
                indexEnd = identifier2.Index;
            }
        }
        public override int GetHashCode()
        {
            // Sums the two address hashes. For DataElementAddress ends those hashes skip the first
            // part's index, so ranges that Equals treats as equal still hash the same.
            return (StartAddress.GetHashCode() + EndAddress.GetHashCode());
        }
        public static void OrderRange(IDataElementAddress rangeAddress1, IDataElementAddress rangeAddress2, out IDataElementAddress startAddress, out IDataElementAddress endAddress)
        {
            // Checks

            if (rangeAddress1 == null) { throw (new ArgumentNullException("rangeAddress1")); }
            if (rangeAddress2 == null) { throw (new ArgumentNullException("rangeAddress2")); }

            // Process

            startAddress = rangeAddress1;
            endAddress = rangeAddress2;
            // The first position where the indexes differ decides the order: if address1's index
            // is higher there, the ends are swapped, and if no index differs they stay as passed.
            // Example: [A<1>, B<9>] and [A<2>, B<0>] keep their order, since 1 < 2 at position 0.
            for (int i = 0; i < rangeAddress1.Count; i++)
            {
                if (rangeAddress1[i].Index < rangeAddress2[i].Index) { break; }       // first got lower when this one went higher - outOfOrder
                if (rangeAddress1[i].Index > rangeAddress2[i].Index)
                {
                    startAddress = rangeAddress2;
                    endAddress = rangeAddress1;
                    break;
                }
            }

        }
        public override bool Equals(object obj)
        {
            // Check
            DataElementRange range = obj as DataElementRange;
            if ((object)range == null)
            {
                return false;
            }

            // equals (index 0 included)
            if (!DataElementAddress.AreEqual(range.StartAddress, this.StartAddress, true))
            {
                return false;
            }
            if (!DataElementAddress.AreEqual(range.EndAddress, this.EndAddress, true))
            {
                return false;
            }

            return true;
        }
        public static bool operator ==(DataElementRange range1, DataElementRange range2)
        {
            // check reference equality
            if (Object.ReferenceEquals(range1, range2))
            {
                return true;
            }

            // if only one is null, treat as not equal
            if (((object)range1 == null) || ((object)range2 == null))
            {
                return false;
            }

            // Check equality
            return (range1.Equals(range2));
        }
        public static bool operator !=(DataElementRange range1, DataElementRange range2)
        {
            // Check equivalence
            return (!(range1 == range2));
        }
    }
}
