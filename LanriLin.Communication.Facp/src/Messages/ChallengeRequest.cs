/*
 * Carries a server challenge value as a 4-byte payload in a 16-byte message. The sending
 * constructor writes it at offset 12, and the receiving side reads it from the stored bytes when
 * the property is used.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class ChallengeRequest
        : BaseMessage
    {
        /// <summary>
        /// For internal use only.
        /// </summary>
        private const int PayloadLength = 4;

        internal ChallengeRequest(
            uint serverChallengeValue)
            : base(PayloadLength)
        {
            int dataIndex = PayloadOffset;
            Helpers.WriteBytes(serverChallengeValue, Data, ref dataIndex);
        }

        internal ChallengeRequest(
            RingBuffer buffer)
            : base(buffer)
        {
        }

        internal override MessageType MessageType
        {
            get
            {
                return MessageType.ChallengeRequest;
            }
        }

        internal uint ServerChallengeValue
        {
            get
            {
                // Read from Data on each access rather than cached in a field.
                int dataIndex = PayloadOffset;
                return Helpers.ReadBytesUInt32(Data, ref dataIndex);
            }
        }
    }
}
