/*
 * Holds one metadata entry, a numeric type plus raw byte values tied to an address, and converts
 * it to and from a binary layout: a 32-bit type, a 32-bit value count, then each value as a 32-bit
 * length followed by its bytes. GetBinaryLength sizes the buffer that ToBinary fills, and the
 * internal constructor reads the same layout back while advancing the shared offset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Metadata element from FACP meta data inquiry
	/// </summary>
	public class MetaDataElement : IMetaDataElement
	{
		private uint _type;
		private ICollection<Byte[]> _values;
		private IDataElementAddress _address;

		public MetaDataElement(uint type, ICollection<Byte[]> values, IDataElementAddress address)
		{
			_type = type;
			_values = values;
			_address = address;
		}

		internal MetaDataElement(byte[] buffer, ref int offset, IDataElementAddress address)
		{
			_address = address;

			_type = Helpers.ReadBytesUInt32(buffer, ref offset);

			var valueCount = Helpers.ReadBytesUInt32(buffer, ref offset);
			// Every value needs at least its 4-byte length prefix, so a count of 1,000,000 with 40
			// bytes left reserves only 10 slots.
			_values = new List<byte[]>((int)Math.Min(valueCount, (uint)(buffer.Length - offset) / 4));

			for (uint i = 0; i < valueCount; i++)
			{
				var valueLength = Helpers.ReadBytesUInt32(buffer, ref offset);
				// A length longer than the remaining bytes is rejected before allocating.
				if (valueLength > (uint)(buffer.Length - offset))
				{
					throw new ArgumentException("Metadata value length exceeds the available data.", nameof(buffer));
				}
				var val = new byte[valueLength];
				Helpers.ReadBytes(buffer, ref offset, val, 0, (int)valueLength);
				_values.Add(val);
			}
		}

		/// <summary>
		/// Address the metadata describes
		/// </summary>
		public IDataElementAddress Address { get { return _address; } }

		/// <summary>
		/// Metadata Type
		/// </summary>
		public uint Type { get { return _type; } }

		/// <summary>
		/// Metadata values
		/// </summary>
		public ReadOnlyCollection<Byte[]> Values
		{
			// Each call returns a new copy, so callers cannot change the stored list.
			get { return new ReadOnlyCollection<Byte[]>(new List<Byte[]>(_values)); }
		}

		public static int GetBinaryLength(IMetaDataElement metaDataElement)
		{
			if (metaDataElement == null) { throw new ArgumentNullException("metaDataElement"); }

			// Example: values of 3 and 5 bytes give 4 + 4 + (4 + 3) + (4 + 5) = 24.
			int length = 4; // Size of type field
			length += 4; // Count of values
			foreach (var value in metaDataElement.Values)
			{
				length += 4; // size of value field
				length += value.Length; // size of value
			}

			return length;
		}

		internal static void ToBinary(IMetaDataElement metaDataElement, byte[] buffer, ref int offset)
		{
			Helpers.WriteBytes(metaDataElement.Type, buffer, ref offset);

			Helpers.WriteBytes((UInt32)metaDataElement.Values.Count, buffer, ref offset);
			foreach (var value in metaDataElement.Values)
			{
				Helpers.WriteBytes((UInt32)value.Length, buffer, ref offset);
				Helpers.WriteBytes(value, 0, value.Length, buffer, ref offset);
			}
		}
	}
}
