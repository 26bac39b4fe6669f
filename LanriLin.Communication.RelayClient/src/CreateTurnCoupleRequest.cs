using System;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// An app asks the relay to couple it with the server of the given id.
  /// </summary>
  public class CreateTurnCoupleRequest : Message
  {
    /// <summary>
    /// Payload is a 4-byte default-connection flag (0 or 1), a 4-byte server id and a 16-byte
    /// client GUID, 24 bytes in all.
    /// </summary>
    private const int PayloadLength = 4 + 4 + 16;

    public CreateTurnCoupleRequest(bool defaultConnection, int serverId, Guid clientId) : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes(defaultConnection ? 1u : 0u, Data, ref payloadPosition);
      ByteHelpers.WriteBytes((uint)serverId, Data, ref payloadPosition);
      byte[] guidData = clientId.ToByteArray();
      ByteHelpers.WriteBytes(guidData, 0, guidData.Length, Data, ref payloadPosition);
      ServerId = serverId;
      ClientId = clientId;
    }

    internal CreateTurnCoupleRequest(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      ServerId = ByteHelpers.ReadBytesInt32(Data, 16);
      ClientId = new Guid(Data.AsSpan(20, 16));
    }

    internal int ServerId { get; private set; }
    internal Guid ClientId { get; private set; }
    internal override MessageType MessageType => MessageType.CreateTurnCoupleRequest;
  }
}
