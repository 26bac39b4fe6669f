using System;
using System.Collections;
using LanriLin.Communication.Facp.Messages;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Helper methods for message serialization and deserialization
	/// </summary>
	internal static class Helpers
	{
		/// <summary>
		/// Writes UInt32 to byte array
		/// </summary>
		/// <param name="value">Value to write</param>
		/// <param name="buffer">Buffer to write</param>
		/// <param name="offset">Starting offset</param>
		internal static void WriteBytes(UInt32 value, byte[] buffer, ref int offset)
		{
			// Writes low byte first whatever the host byte order is, and advances offset by 4. For
			// example, 0x01020304 becomes 04 03 02 01.
			buffer[offset++] = (byte)(value & 0xff);
			buffer[offset++] = (byte)((value >> 8) & 0xff);
			buffer[offset++] = (byte)((value >> 16) & 0xff);
			buffer[offset++] = (byte)((value >> 24) & 0xff);
		}

        /// <summary>
        /// Byte order here follows BitConverter, so it is the host's byte order. Throws if fewer
        /// than 4 bytes remain after offset.
        /// </summary>
        public static void WriteMem(UInt32 value, Memory<byte> buffer, ref int offset)
        {
            BitConverter.GetBytes(value).AsMemory().CopyTo(buffer.Slice(offset));
            offset += 4;
        }
		/// <summary>
		/// Writes UInt16 to byte array
		/// </summary>
		/// <param name="value">Value to write</param>
		/// <param name="buffer">Buffer to write</param>
		/// <param name="offset">Starting offset</param>
		internal static void WriteBytes(UInt16 value, byte[] buffer, ref int offset)
		{
			// Low byte first, and offset advances by 2. For example, 0x1234 becomes 34 12.
			buffer[offset++] = (byte)(value & 0xff);
			buffer[offset++] = (byte)((value >> 8) & 0xff);
		}

		/// <summary>
		/// Writes an array of bytes to a destination buffer
		/// </summary>
		/// <param name="data">Array of data to write</param>
		/// <param name="dataOffset">Starting offset in source data array</param>
		/// <param name="dataLength">Length of data in bytes</param>
		/// <param name="buffer">Buffer to write to</param>
		/// <param name="offset">Starting offset in the destination buffer</param>
		internal static void WriteBytes(byte[] data, int dataOffset, int dataLength, byte[] buffer, ref int offset)
		{
			// Array.Copy throws if either range is out of bounds, and offset advances only after a
			// successful copy.
			Array.Copy(data, dataOffset, buffer, offset, dataLength);
			offset += dataLength;
		}

		/// <summary>
		/// Reads UInt16 from byte array
		/// </summary>
		/// <param name="buffer">Buffer to read</param>
		/// <param name="offset">offset to start reading</param>
		/// <returns><see cref="ushort"/> containg the value read</returns>
		internal static UInt16 ReadBytesUInt16(byte[] buffer, ref int offset)
		{
			// BitConverter reads in host byte order. It throws if fewer than 2 bytes remain, and
			// offset is then left unchanged.
			var value = BitConverter.ToUInt16(buffer, offset);
			offset += 2;
			return value;
		}

		/// <summary>
		/// Reads UInt32 from byte array
		/// </summary>
		/// <param name="buffer">Buffer to read</param>
		/// <param name="offset">offset to start reading</param>
		/// <returns><see cref="uint"/> containg the value read</returns>
		internal static uint ReadBytesUInt32(byte[] buffer, ref int offset)
		{
			// Same as the UInt16 read: host byte order, and offset moves only when all 4 bytes
			// were read.
			var value = BitConverter.ToUInt32(buffer, offset);
			offset += 4;
			return value;
		}

		/// <summary>
		/// Reads bytes from buffer
		/// </summary>
		/// <param name="buffer">Buffer to read</param>
		/// <param name="offset">Offset to start reading</param>
		/// <param name="data">destination buffer</param>
		/// <param name="dataOffset">offset in data buffer to start writing</param>
		/// <param name="length">number of bytes to read</param>
		internal static void ReadBytes(byte[] buffer, ref int offset, byte[] data, int dataOffset, int length)
		{
			Array.Copy(buffer, offset, data, dataOffset, length);
			offset += length;
		}

		/// <summary>
		/// Gets the size of a collection
		/// </summary>
		/// <param name="collection">collection to determine the size</param>
		/// <returns>number of elements in the collection</returns>
		internal static uint GetCollectionCount(IEnumerable collection)
		{
			// Walks the whole sequence, so a lazy sequence runs once here and again in any later
			// loop by the caller.
			uint count = 0;
			var enumerator = collection.GetEnumerator();
			while (enumerator.MoveNext())
			{
				count++;
			}

			return count;
		}

		/// <summary>
		/// Compares two byte arrays
		/// </summary>
		/// <param name="buffer1">First buffer</param>
		/// <param name="buffer1Offset">Starting offset</param>
		/// <param name="buffer2">Second buffer</param>
		/// <param name="buffer2Offset">Starting offset</param>
		/// <param name="length">Length of bytes to compare</param>
		/// <returns>True if the buffers are equal</returns>
		internal static bool CompareBytes(byte[] buffer1, int buffer1Offset, byte[] buffer2, int buffer2Offset, int length)
		{
			bool areEqual = true;
			// Stops at the first mismatch. A length of 0 returns true.
			for (int i = 0; areEqual && i < length; i++)
			{
				areEqual = buffer1[buffer1Offset + i] == buffer2[buffer2Offset + i];
			}
			return areEqual;
		}
	}
}
