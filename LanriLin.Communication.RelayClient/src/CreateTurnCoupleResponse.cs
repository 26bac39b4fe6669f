using System;
using System.Net;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// The relay's answer to a CreateTurnCoupleRequest: where the app connects to reach the server.
  /// </summary>
  public class CreateTurnCoupleResponse : Message
  {
    /// <summary>
    /// Payload is a 4-byte CreateTurnCoupleResult, 4-byte server id, 4-byte IPv4 address and
    /// 4-byte port, 16 bytes in all.
    /// </summary>
    private const int PayloadLength = 4 + 4 + 4 + 4;

    internal CreateTurnCoupleResponse(CreateTurnCoupleResult result, int serverId, IPAddress address, int port)
      : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes((uint)result, Data, ref payloadPosition);
      ByteHelpers.WriteBytes((uint)serverId, Data, ref payloadPosition);
      ByteHelpers.WriteBytes(address, Data, ref payloadPosition);
      ByteHelpers.WriteBytes((uint)port, Data, ref payloadPosition);
      Result = result;
      ServerId = serverId;
      Address = address;
      Port = port;
    }

    internal CreateTurnCoupleResponse(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      Result = (CreateTurnCoupleResult)ByteHelpers.ReadBytesUInt32(Data, 12);
      ServerId = ByteHelpers.ReadBytesInt32(Data, 16);
      Address = new IPAddress(Data.AsSpan(20, 4));
      Port = ByteHelpers.ReadBytesInt32(Data, 24);
    }

    public CreateTurnCoupleResult Result { get; private set; }
    public int ServerId { get; private set; }
    public IPAddress Address { get; private set; }
    public int Port { get; private set; }
    internal override MessageType MessageType => MessageType.CreateTurnCoupleResponse;
  }
}
