using System;

namespace LanriLin.Communication.RelayClient
{
  internal class ConnectResponse : Message
  {
    private const int ChallengeResponseLength = 20;

    /// <summary>
    /// Payload is a 4-byte ConnectResult and the 20-byte SHA1 server challenge response, 24
    /// bytes in all.
    /// </summary>
    private const int PayloadLength = 4 + ChallengeResponseLength;

    /// <summary>
    /// A refusal carries an all-zero challenge response.
    /// </summary>
    internal ConnectResponse(ConnectResult result) : this(result, new byte[ChallengeResponseLength])
    {
    }

    internal ConnectResponse(ConnectResult result, byte[] serverChallengeResponse) : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes((uint)result, Data, ref payloadPosition);
      ByteHelpers.WriteBytes(serverChallengeResponse, 0, ChallengeResponseLength, Data, ref payloadPosition);
    }

    internal ConnectResponse(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      // Fails here for a payload too short to hold the challenge response.
      _ = Data.AsSpan(16, ChallengeResponseLength);
    }

    internal override MessageType MessageType => MessageType.ConnectResponse;

    /// <summary>
    /// Throws the connect-time exception that matches a refusal; a code outside ConnectResult is a
    /// broken message.
    /// </summary>
    internal void CheckErrors()
    {
      switch ((ConnectResult)ByteHelpers.ReadBytesUInt32(Data, 12))
      {
        case ConnectResult.Success:
          break;
        case ConnectResult.InvalidProtocolVersion:
          throw new InvalidProtocolVersionException();
        case ConnectResult.ChallengeFailed:
          throw new ChallengeFailedException();
        case ConnectResult.UnsupportedMessageSize:
          throw new UnsupportedMessageSizeException();
        default:
          throw new InvalidMessageException();
      }
    }

    internal void ValidateServerChallengeResponse(byte[] expectedResponse)
    {
      if (!Data.AsSpan(16, ChallengeResponseLength).SequenceEqual(expectedResponse.AsSpan(0, ChallengeResponseLength)))
      {
        throw new ChallengeFailedException();
      }
    }
  }
}
