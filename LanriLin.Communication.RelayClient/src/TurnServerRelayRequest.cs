/*
 * Builds and parses the request asking that a client's connection to a server be relayed. The
 * 28-byte payload is a 4-byte IPv4 address, then port and server id as 4 bytes each, then a
 * 16-byte client Guid.
 */
using LanriLin.Communication.RelayClient;
using System;
using System.Net;

namespace LanriLin.Communication.RelayClient
{
  public class TurnServerRelayRequest : Message
  {
    private const int PayloadLength = 4 + 4 + 4 + 16;

    public TurnServerRelayRequest(IPAddress address, int port, int serverId, Guid clientId)
      : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      // The parsing constructor reads fixed offsets starting at 12, so it assumes PayloadOffset is
      // 12 and the address takes exactly 4 bytes.
      ByteHelpers.WriteBytes(address, Data, ref payloadPosition);
      // Port and server id are written as unsigned values but read back as Int32. For a
      // non-negative int such as port 3478, the bytes match both ways.
      ByteHelpers.WriteBytes((uint)port, Data, ref payloadPosition);
      ByteHelpers.WriteBytes((uint)serverId, Data, ref payloadPosition);
      byte[] guidData = clientId.ToByteArray();
      ByteHelpers.WriteBytes(guidData, 0, guidData.Length, Data, ref payloadPosition);

      Address = address;
      Port = port;
      ServerId = serverId;
      ClientId = clientId;
    }

    internal TurnServerRelayRequest(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      // Offsets follow the write order: address at 12, port at 16, server id at 20 and client Guid
      // at 24, ending at byte 40.
      Address = new IPAddress(Data.AsSpan(12, 4));
      Port = ByteHelpers.ReadBytesInt32(Data, 16);
      ServerId = ByteHelpers.ReadBytesInt32(Data, 20);
      ClientId = new Guid(Data.AsSpan(24, 16));
    }

    internal IPAddress Address { get; private set; }
    internal int Port { get; private set; }
    internal int ServerId { get; private set; }
    internal Guid ClientId { get; private set; }
    internal override MessageType MessageType => MessageType.TurnAddressRelayRequest;
  }
}
