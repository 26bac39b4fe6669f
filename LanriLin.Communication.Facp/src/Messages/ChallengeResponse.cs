/*
 * Answers a challenge with the client's own challenge value followed by a fixed 20-byte response,
 * a 24-byte payload in a 36-byte message. The receiving side keeps the bytes and checks them only
 * when ValidateClientChallengeResponse compares them with an expected response.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class ChallengeResponse
        : BaseMessage
    {
        /// <summary>
        /// For internal use only.
        /// </summary>
        private const int PayloadLength = 24;

        /// <summary>
        /// For internal use only.
        /// </summary>
        private const int ChallengeResponseLength = 20;

        // payload
        private const int ClientChallengeValueOffset = 0;
        private const int ClientChallengeResponseOffset = 4;

        internal ChallengeResponse(
            uint clientChallengeValue,
            byte[] clientChallengeResponse)
            : base(PayloadLength)
        {
            int dataIndex = PayloadOffset;
            Helpers.WriteBytes(clientChallengeValue, Data, ref dataIndex);
            // Exactly 20 bytes are taken from the start of clientChallengeResponse; any bytes
            // beyond them are not sent.
            Helpers.WriteBytes(clientChallengeResponse, 0, ChallengeResponseLength, Data, ref dataIndex);
        }

        internal ChallengeResponse(RingBuffer buffer)
            : base(buffer)
        {
        }

        internal uint ClientChallengeValue
        {
            get
            {
                int dataIndex = PayloadOffset;
                return Helpers.ReadBytesUInt32(Data, ref dataIndex);
            }
        }

        internal override MessageType MessageType
        {
            get
            {
                return MessageType.ChallengeResponse;
            }
        }

        internal void ValidateClientChallengeResponse(byte[] expectedResponse)
        {
            // The response starts 4 bytes into the payload, after the client challenge value; any
            // difference within the 20 bytes throws ChallengeFailedException.
            int dataIndex = PayloadOffset + ClientChallengeResponseOffset;
            if (!Helpers.CompareBytes(Data, dataIndex, expectedResponse, 0, ChallengeResponseLength))
            {
                throw new ChallengeFailedException();
            }
        }
    }
}
