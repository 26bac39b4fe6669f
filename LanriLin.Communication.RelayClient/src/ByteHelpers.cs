using System;
using System.Buffers.Binary;
using System.Net;

namespace LanriLin.Communication.RelayClient
{
    /// <summary>
    /// Little-endian field access for the relay messages; each write advances offset past the
    /// field.
    /// </summary>
    internal static class ByteHelpers
    {
        internal static void WriteBytes(uint value, byte[] buffer, ref int offset)
        {
            BinaryPrimitives.WriteUInt32LittleEndian(buffer.AsSpan(offset), value);
            offset += 4;
        }

        /// <summary>
        /// Writes the address bytes as they are, 4 for IPv4.
        /// </summary>
        internal static void WriteBytes(IPAddress address, byte[] buffer, ref int offset)
        {
            byte[] addressBytes = address.GetAddressBytes();
            WriteBytes(addressBytes, 0, addressBytes.Length, buffer, ref offset);
        }

        internal static void WriteBytes(byte[] data, int dataOffset, int dataLength, byte[] buffer, ref int offset)
        {
            Array.Copy(data, dataOffset, buffer, offset, dataLength);
            offset += dataLength;
        }

        internal static int ReadBytesInt32(ReadOnlySpan<byte> buffer, int offset)
        {
            return BinaryPrimitives.ReadInt32LittleEndian(buffer.Slice(offset));
        }

        internal static uint ReadBytesUInt32(ReadOnlySpan<byte> buffer, int offset)
        {
            return BinaryPrimitives.ReadUInt32LittleEndian(buffer.Slice(offset));
        }
    }
}
