/*
 * Carries the outcome of a range unsubscription request together with the range it applies to. It
 * converts this to or from a 32-bit result followed by the range in its own layout.
 */
using LanriLin.Communication.Facp.Messages;
using System;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Range unsubscription request response
	/// </summary>
	public class RangeUnsubscriptionResponse
	{
		/// <summary>
		/// Only the 4-byte result; unlike the subscription response, there is no element count.
		/// </summary>
		private const int FixedPayloadLength = 4;

		private readonly UnsubscriptionResult _result;
		private readonly IDataElementRange _range;

		internal RangeUnsubscriptionResponse(byte[] buffer, ref int offset)
		{
			_result = (UnsubscriptionResult)Helpers.ReadBytesUInt32(buffer, ref offset);
			_range = new DataElementRange(buffer, ref offset);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="result">Status of the request</param>
		/// <param name="range">Range the request applies to</param>
		public RangeUnsubscriptionResponse(UnsubscriptionResult result, IDataElementRange range)
		{
			_result = result;
			_range = range;
		}

		internal static int GetBinaryLength(RangeUnsubscriptionResponse response)
		{
			if (response == null) { throw new ArgumentNullException("response"); }

			// Example: a range that serializes to 16 bytes gives 4 + 16 = 20, the same layout
			// ToBinary writes and the reading constructor consumes.
			return FixedPayloadLength + DataElementRange.GetBinaryLength(response.Range);
		}

		internal static void ToBinary(RangeUnsubscriptionResponse response, byte[] buffer, ref int offset)
		{
			Helpers.WriteBytes((uint)response.Result, buffer, ref offset);
			DataElementRange.ToBinary(response.Range, buffer, ref offset);
		}

		internal UnsubscriptionResult Result { get { return _result; } }

		internal IDataElementRange Range { get { return _range; } }
	}
}
