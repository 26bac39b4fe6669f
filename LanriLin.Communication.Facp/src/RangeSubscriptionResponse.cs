/*
 * Carries the outcome of a range subscription request with the data elements reported for that
 * range. It reads or writes them as a 32-bit result, the range in its own layout, a 32-bit element
 * count and then each element, with ToBinary filling a buffer sized by GetBinaryLength.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Range subscription request response
	/// </summary>
	public class RangeSubscriptionResponse
	{
		/// <summary>
		/// The result code and the element count, 4 bytes each; the range and the elements are
		/// sized separately.
		/// </summary>
		private const int FixedPayloadLength = 8;

		private readonly SubscriptionResult _result;
		private readonly IDataElementRange _range;
		private readonly IEnumerable<IDataElement> _values;

		internal RangeSubscriptionResponse(byte[] buffer, ref int offset)
		{
			_result = (SubscriptionResult)Helpers.ReadBytesUInt32(buffer, ref offset);
			_range = new DataElementRange(buffer, ref offset);

			var bufferSize = (int)Helpers.ReadBytesUInt32(buffer, ref offset);
			// Capacity is bounded by the bytes left, so a large count read from the buffer does
			// not reserve more slots than could be filled.
			var values = new List<IDataElement>(Math.Min(bufferSize, buffer.Length - offset));

			for (var i = 0; i < bufferSize; i++)
			{
				values.Add(new DataElement(buffer, ref offset));
			}

			_values = values;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public RangeSubscriptionResponse(SubscriptionResult result, IDataElementRange range, IEnumerable<IDataElement> values)
		{
			_result = result;
			_range = range;
			_values = values;
		}

		internal static int GetBinaryLength(RangeSubscriptionResponse response)
		{
			if (response == null) { throw new ArgumentNullException(nameof(response)); }

			var length = FixedPayloadLength; // result(4), bufferSize(4)

			length += DataElementRange.GetBinaryLength(response.Range);

			// Null values count as no elements, which matches ToBinary writing a count of 0.
			// Example: null values with a 12-byte range give 8 + 12 = 20.
			if (response.Values != null)
			{
				foreach (var value in response.Values)
				{
					length += DataElement.GetBinaryLength(value);
				}
			}

			return length;
		}

		internal static void ToBinary(RangeSubscriptionResponse response, byte[] buffer, ref int offset)
		{
			Helpers.WriteBytes((uint)response.Result, buffer, ref offset);
			DataElementRange.ToBinary(response.Range, buffer, ref offset);
			if (response.Values != null)
			{
				// Values is enumerated twice, once to count and once to write, so it must yield
				// the same elements both times for the count to match.
				Helpers.WriteBytes(Helpers.GetCollectionCount(response.Values), buffer, ref offset);
				foreach (var value in response.Values)
				{
					DataElement.ToBinary(value, buffer, ref offset);
				}
			}
			else
			{
				Helpers.WriteBytes(0u, buffer, ref offset);
			}
		}

		internal SubscriptionResult Result { get { return _result; } }

		internal IDataElementRange Range { get { return _range; } }

		internal IEnumerable<IDataElement> Values { get { return _values; } }
	}
}
