/*
 * Builds and reads the relay message that carries the client challenge value followed by a 20-byte
 * challenge response, both placed after the 12-byte header.
 */
using System;

namespace LanriLin.Communication.RelayClient
{
  internal class ChallengeResponse : Message
  {
    private const int ChallengeResponseLength = 20;

    /// <summary>
    /// Payload is the 4-byte client challenge value and the 20-byte SHA1 client challenge
    /// response, 24 bytes in all.
    /// </summary>
    private const int PayloadLength = 4 + ChallengeResponseLength;

    internal ChallengeResponse(uint clientChallengeValue, byte[] clientChallengeResponse) : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes(clientChallengeValue, Data, ref payloadPosition);
      // Only the first 20 bytes of clientChallengeResponse go into Data, and an array shorter than
      // 20 makes Array.Copy throw, while the property below keeps the array as passed.
      ByteHelpers.WriteBytes(clientChallengeResponse, 0, ChallengeResponseLength, Data, ref payloadPosition);
      ClientChallengeValue = clientChallengeValue;
      ClientChallengeResponse = clientChallengeResponse;
    }

    internal ChallengeResponse(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      ClientChallengeValue = ByteHelpers.ReadBytesUInt32(Data, 12);
      // Copies bytes 16 to 35 of the message; a message too short for them throws
      // ArgumentOutOfRangeException, an ArgumentException that Message.Parse turns into null.
      ClientChallengeResponse = Data.AsSpan(16, ChallengeResponseLength).ToArray();
    }

    internal uint ClientChallengeValue { get; private set; }
    internal byte[] ClientChallengeResponse { get; private set; }
    internal override MessageType MessageType => MessageType.ChallengeResponse;
  }
}
