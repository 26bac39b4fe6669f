using System;

namespace LanriLin.Communication.RelayClient
{
  internal class ConnectRequest : Message
  {
    /// <summary>
    /// The relay protocol version this client speaks.
    /// </summary>
    internal const uint CurrentProtocolVersion = 1;

    /// <summary>
    /// Payload is the 4-byte protocol version.
    /// </summary>
    private const int PayloadLength = 4;

    internal ConnectRequest() : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes(CurrentProtocolVersion, Data, ref payloadPosition);
      ProtocolVersion = CurrentProtocolVersion;
    }

    internal ConnectRequest(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      ProtocolVersion = ByteHelpers.ReadBytesUInt32(Data, 12);
    }

    internal uint ProtocolVersion { get; private set; }
    internal override MessageType MessageType => MessageType.ConnectRequest;
  }
}
