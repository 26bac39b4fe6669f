/*
 * Carries the server's answer to a connection attempt as a fixed 28-byte payload: a uint32 result
 * code, a 20-byte challenge response and the server's maximum message size. The sending
 * constructors write all three into Data at once. On the receiving side, CheckErrors,
 * ValidateServerChallengeResponse and MaximumMessageSize each read their own field straight from
 * Data at a fixed offset, so they can be called in any order.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class ConnectResponse : BaseMessage // Server -> Client
    {
        /* Message Structure */
        private const int PayloadLength = 28;

        private const int ResultOffset = 0;
        private const int ChallengeResponseOffset = ResultOffset + sizeof(int); // uint32
        private const int ChallengeResponseLength = 20;
        /// <summary>
        /// Offsets are relative to the payload start: result at 0, challenge response at 4, maximum
        /// size at 24; its 4 bytes end the payload at 28.
        /// </summary>
        private const int MaximumMessageSizeOffset = ChallengeResponseOffset + ChallengeResponseLength; // uint32

        internal ConnectResponse(ConnectResult connectResult)
            : this(connectResult, new byte[ChallengeResponseLength])
        {
        }

        /// <summary>
        /// serverChallengeResponse must hold exactly 20 bytes, because its whole length is written
        /// and the maximum size is later read at the fixed offset 24.
        /// </summary>
        internal ConnectResponse(ConnectResult connectResult, byte[] serverChallengeResponse)
            : base(PayloadLength)
        {
            // Serialize the message into this.Data
            int offset = this.PayloadOffset;
            Helpers.WriteBytes((uint) connectResult, this.Data, ref offset);
            Helpers.WriteBytes(serverChallengeResponse, 0, serverChallengeResponse.Length, this.Data, ref offset);
            Helpers.WriteBytes(Constants.MaximumMessageSize, this.Data, ref offset);
        }

        // Deserializing from binary
        internal ConnectResponse(RingBuffer buffer)
            : base(buffer)
        {
        }

        internal override MessageType MessageType { get { return MessageType.ConnectResponse; } }

        /// <summary>
        /// Success returns normally; any code other than the four listed is treated as a malformed
        /// message.
        /// </summary>
        internal void CheckErrors()
        {
            int offset = this.PayloadOffset;
            var connectResult = (ConnectResult) Helpers.ReadBytesUInt32(this.Data, ref offset);
            switch (connectResult)
            {
                case ConnectResult.InvalidProtocolVersion:
                    throw new InvalidProtocolVersionException();
                case ConnectResult.ChallengeFailed:
                    throw new ChallengeFailedException();
                case ConnectResult.UnsupportedMessageSize:
                    throw new UnsupportedMessageSizeException();
                case ConnectResult.Success:
                    break;
                default:
                    throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// A mismatch in the 20 bytes at payload offset 4 is reported the same way as a
        /// ChallengeFailed result code.
        /// </summary>
        internal void ValidateServerChallengeResponse(byte[] expectedResponse)
        {
            int offset = PayloadOffset + ChallengeResponseOffset;
            if (!Helpers.CompareBytes(this.Data, offset, expectedResponse, 0, ChallengeResponseLength))
            {
                throw new ChallengeFailedException();
            }
        }

        internal uint MaximumMessageSize
        {
            get
            {
                int offset = this.PayloadOffset + MaximumMessageSizeOffset;
                return Helpers.ReadBytesUInt32(this.Data, ref offset);
            }
        }
    }
}
