using System;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// Payload-free; either side sends it to show the link is alive.
  /// </summary>
  internal class HeartbeatEvent : Message
  {
    internal HeartbeatEvent() : base(0)
    {
    }

    internal HeartbeatEvent(ReadOnlySpan<byte> buffer) : base(buffer)
    {
    }

    internal override MessageType MessageType => MessageType.HeartBeatEvent;
  }
}
