/*
 * Converts between a 64-bit mask and a count of its set bits; for counts 0 to 64, each method
 * undoes the other.
 */
using System;

namespace API.Mobile.CT3
{
    static class BitHelper
    {
        internal static ushort BitMaskToUInt16(ulong bitMask)
        {
            ushort bitsSetCount = 0;

            //Test 64 bits for bits set and count them
            for (int i = 0; i <= System.Convert.ToInt32((sizeof(UInt64)) * 8) - 1; i++)
            {
                if ((bitMask & 1) == 1)
                    bitsSetCount += 1;

                bitMask >>= 1;
            }
            return System.Convert.ToUInt16(bitsSetCount);
        }
        internal static ulong UInt16ToBitMask(UInt16 value)
        {
            ulong bitMask = 0;

            //Set the lowest 'value' bits
            for (int i = 0; i < value; i++)
            {
                // The mask is shifted before the new bit is set, so value 3 gives 0b111, or 7.
                // Values above 64 still leave all 64 bits set.
                bitMask <<= 1;
                bitMask = bitMask | 1;
            }
            return System.Convert.ToUInt64(bitMask);
        }
    }
}
