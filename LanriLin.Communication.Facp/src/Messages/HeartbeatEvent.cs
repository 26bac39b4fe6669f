namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Keep-alive message with no payload that either side may send.
    /// </summary>
    internal class HeartbeatEvent : BaseMessage // Server/Client -> Client/Server
    {
        /* Message Structure */
        private const int PayloadLength = 0;

        /* Implementation */
        internal HeartbeatEvent()
            : base(PayloadLength)
        {
            // No additional fields to serialize
        }

        // Deserializing from binary
        internal HeartbeatEvent(RingBuffer buffer)
            : base(buffer)
        {
            // No additional fields to deserialize
        }

        internal override MessageType MessageType { get { return MessageType.HeartBeatEvent; } }
    }
}
