using System;

namespace LanriLin.Communication.RelayClient
{
  internal class ReservationRequest : Message
  {
    /// <summary>
    /// Payload is a 4-byte server id and a 16-byte client GUID, 20 bytes in all. A server
    /// reserves its id (with an empty GUID), an app its client GUID (with id 0).
    /// </summary>
    private const int PayloadLength = 4 + 16;

    internal ReservationRequest(int id, Guid clientId) : base(PayloadLength)
    {
      int payloadPosition = PayloadOffset;
      ByteHelpers.WriteBytes((uint)id, Data, ref payloadPosition);
      byte[] guidData = clientId.ToByteArray();
      ByteHelpers.WriteBytes(guidData, 0, guidData.Length, Data, ref payloadPosition);
      Id = id;
      ClientId = clientId;
    }

    internal ReservationRequest(ReadOnlySpan<byte> buffer) : base(buffer)
    {
      Id = ByteHelpers.ReadBytesInt32(Data, 12);
      ClientId = new Guid(Data.AsSpan(16, 16));
    }

    internal int Id { get; private set; }
    internal Guid ClientId { get; private set; }
    internal override MessageType MessageType => MessageType.ReservationRequest;
  }
}
