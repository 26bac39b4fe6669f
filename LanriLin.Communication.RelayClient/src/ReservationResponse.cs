/*
 * Builds and reads the relay message that holds a single ReservationResult code as a little-endian
 * UInt32 after the header.
 */
using System;

namespace LanriLin.Communication.RelayClient
{
  internal class ReservationResponse : Message
  {
    /// <summary>
    /// Payload is the 4-byte ReservationResult.
    /// </summary>
    private const int PayloadLength = 4;

    internal ReservationResponse(ReservationResult result) : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes((uint)result, Data, ref payloadPosition);
      Result = result;
    }

    internal ReservationResponse(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      // The cast is unchecked, so a code that no ReservationResult member names still comes
      // through as that number.
      Result = (ReservationResult)ByteHelpers.ReadBytesUInt32(Data, 12);
    }

    internal ReservationResult Result { get; private set; }
    internal override MessageType MessageType => MessageType.ReservationResponse;
  }
}
