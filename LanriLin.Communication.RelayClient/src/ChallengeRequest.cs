/*
 * Builds and reads the relay message that carries the server's 4-byte challenge value, written
 * little-endian right after the 12-byte header.
 */
using System;

namespace LanriLin.Communication.RelayClient
{
  internal class ChallengeRequest : Message
  {
    /// <summary>
    /// Payload is the 4-byte server challenge value.
    /// </summary>
    private const int PayloadLength = 4;

    internal ChallengeRequest(uint serverChallengeValue) : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes(serverChallengeValue, Data, ref payloadPosition);
      ServerChallengeValue = serverChallengeValue;
    }

    internal ChallengeRequest(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      // Offset 12 is PayloadOffset, the end of the header, so a received message keeps its
      // challenge value there.
      ServerChallengeValue = ByteHelpers.ReadBytesUInt32(Data, 12);
    }

    internal uint ServerChallengeValue { get; private set; }
    internal override MessageType MessageType => MessageType.ChallengeRequest;
  }
}
