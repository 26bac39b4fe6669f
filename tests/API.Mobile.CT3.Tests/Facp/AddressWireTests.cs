/*
 * Checks that an address, an element and a range are written into one buffer and read back
 * unchanged, and how address equality treats the first index. Each ToBinary call advances a shared
 * offset by the bytes it wrote, and each reading constructor advances it the same way. The reads
 * must therefore come in the same order as the writes.
 */
using LanriLin.Communication.Facp;
using Xunit;

namespace API.Mobile.CT3.Tests.Facp
{
    public class AddressWireTests
    {
        [Fact]
        public void AddressElementAndRangeSurviveTheWire()
        {
            // The array is read as identifier and index pairs, so this address has one part (22,
            // 0); AddPart appends a second part (458, 7).
            var address = new DataElementAddress(new ushort[] { 22, 0 });
            address.AddPart(458, 7);
            var element = new DataElement(address, new byte[] { 1, 2, 3 });
            // The end address is the start with part 1's index set to ushort.MaxValue, as the
            // assert further down checks.
            var range = new DataElementRange(address, DataElementAddress.CreateRangeEndAddress(address, 1));

            var buffer = new byte[DataElementAddress.GetBinaryLength(address) + DataElement.GetBinaryLength(element) + DataElementRange.GetBinaryLength(range)];
            int offset = 0;
            DataElementAddress.ToBinary(address, buffer, ref offset);
            DataElement.ToBinary(element, buffer, ref offset);
            DataElementRange.ToBinary(range, buffer, ref offset);
            // The summed GetBinaryLength values must equal exactly what the three writes used, so
            // the offset ends at the buffer's length.
            Assert.Equal(buffer.Length, offset);

            offset = 0;
            var readAddress = new DataElementAddress(buffer, ref offset);
            var readElement = new DataElement(buffer, ref offset);
            var readRange = new DataElementRange(buffer, ref offset);

            // Passing true compares the first index as well, so the round trip must keep it.
            Assert.True(DataElementAddress.AreEqual(address, readAddress, true));
            Assert.Equal((ushort)458, readAddress[1].Identifier);
            Assert.Equal((ushort)7, readAddress[1].Index);
            Assert.True(DataElementAddress.AreEqual(address, readElement.Address, true));
            Assert.Equal(new byte[] { 1, 2, 3 }, readElement.Value);
            Assert.True(DataElementAddress.AreEqual(range.StartAddress, readRange.StartAddress, true));
            Assert.Equal(ushort.MaxValue, readRange.EndAddress[1].Index);

            // Alarm blocked and alarm temperature off as the 5200 block numbers them
            var alarms = new DataElementAddress(new ushort[] { 5210, 0, 5211, 1 });
            buffer = new byte[DataElementAddress.GetBinaryLength(alarms)];
            offset = 0;
            DataElementAddress.ToBinary(alarms, buffer, ref offset);
            offset = 0;
            // The first part, with index 0, prints no index; the second prints its index 1 as four
            // digits.
            Assert.Equal("[AlarmBlocked::AlarmTempOff <0001>]", new DataElementAddress(buffer, ref offset).ToString());
        }

        [Fact]
        public void AreEqualTreatsTheFirstIndexAsWildcardUnlessAsked()
        {
            var house1 = new DataElementAddress(new ushort[] { 1, 1, 458, 0 });
            var house2 = new DataElementAddress(new ushort[] { 1, 2, 458, 0 });
            var other = new DataElementAddress(new ushort[] { 1, 1, 458, 1 });

            // house1 and house2 differ only in the first index, so they match by default and
            // differ when strict. other differs in a later index and does not match.
            Assert.True(house1.AreEqual(house2));
            Assert.False(house1.AreEqual(house2, true));
            Assert.True(house1.AreEqual(house1, true));
            Assert.False(house1.AreEqual(other));
        }
    }
}
