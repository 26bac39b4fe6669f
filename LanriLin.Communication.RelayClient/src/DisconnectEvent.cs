using System;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// Payload-free; either side sends it to end the session.
  /// </summary>
  internal class DisconnectEvent : Message
  {
    internal DisconnectEvent() : base(0)
    {
    }

    internal DisconnectEvent(ReadOnlySpan<byte> buffer) : base(buffer)
    {
    }

    internal override MessageType MessageType => MessageType.DisconnectEvent;
  }
}
