namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Payload-free message that either side may send to end the session.
    /// </summary>
    internal class DisconnectEvent : BaseMessage // Server/Client -> Client/Server
    {
        /* Message Structure */
        private const int PayloadLength = 0;

        /* Implementation */
        internal DisconnectEvent()
            : base(PayloadLength)
        {
            // No additional fields to serialize
        }

        // Deserializing from binary
        internal DisconnectEvent(RingBuffer buffer)
            : base(buffer)
        {
            // No additional fields to deserialize
        }

        internal override MessageType MessageType { get { return MessageType.DisconnectEvent; } }
    }
}
