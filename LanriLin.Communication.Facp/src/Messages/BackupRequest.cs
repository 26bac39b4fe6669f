namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// Carries no payload, so the message is only the 12-byte header. The received form needs no
    /// decoding beyond reading those bytes.
    /// </summary>
    internal class BackupRequest
        : BaseMessage
    {
        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        internal BackupRequest(
           RingBuffer buffer)
           : base(buffer)
        {
        }

        internal BackupRequest()
            : base(0)
        {
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal override MessageType MessageType
        {
            get
            {
                return MessageType.BackupRequest;
            }
        }
    }
}
