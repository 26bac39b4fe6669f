using LanriLin.Communication.RelayClient;
using System;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// Builds and parses the reply to a relay request. Its 24-byte payload is a 4-byte result code, a
  /// 4-byte server id and the 16-byte client Guid that tie the reply to its request.
  /// </summary>
  public class TurnServerRelayResponse : Message
  {
    private const int PayloadLength = 4 + 4 + 16;

    internal TurnServerRelayResponse(TurnServerRelayResult result, int serverId, Guid clientId) : base(PayloadLength)
    {
      Result = result;
      ServerId = serverId;
      ClientId = clientId;

      int payloadPosition = PayloadOffset;
      // The parsing constructor reads these fields back from fixed offsets 12, 16 and 20, matching
      // this write order.
      ByteHelpers.WriteBytes((uint)result, Data, ref payloadPosition);
      ByteHelpers.WriteBytes((uint)ServerId, Data, ref payloadPosition);
      byte[] guidData = clientId.ToByteArray();
      ByteHelpers.WriteBytes(guidData, 0, guidData.Length, Data, ref payloadPosition);
    }

    internal TurnServerRelayResponse(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      // Any 32-bit value is cast to the enum even if it is not defined, so callers should check
      // Result before use.
      Result = (TurnServerRelayResult)ByteHelpers.ReadBytesUInt32(Data, 12);
      ServerId = ByteHelpers.ReadBytesInt32(Data, 16);
      ClientId = new Guid(Data.AsSpan(20, 16));
    }

    public TurnServerRelayResult Result { get; private set; }
    internal override MessageType MessageType => MessageType.TurnAddressRelayResponse;
    public int ServerId { get; set; }
    public Guid ClientId { get; set; }
  }
}
