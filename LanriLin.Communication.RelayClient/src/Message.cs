using System;

namespace LanriLin.Communication.RelayClient
{
    /// <summary>
    /// A binary relay message: a 12-byte header (magic word, total size, message type, each a
    /// little-endian UInt32) followed by the payload. Data holds the whole message, header
    /// included, so payload fields sit at PayloadOffset and after.
    /// </summary>
    public abstract class Message
    {
        private const int HeaderLength = 12;

        /// <summary>
        /// The leading four bytes of every relay message.
        /// </summary>
        private const uint MagicWord = 0x59414C52;

        protected Message(int payloadLength)
        {
            Data = new byte[HeaderLength + payloadLength];
        }

        /// <summary>
        /// The buffer holds exactly one message, header included.
        /// </summary>
        protected Message(ReadOnlySpan<byte> buffer)
        {
            Data = buffer.ToArray();
        }

        protected byte[] Data { get; }

        protected int PayloadOffset => HeaderLength;

        internal abstract MessageType MessageType { get; }

        /// <summary>
        /// Writes the header, copies the message to the start of memory and returns the part of
        /// memory it fills.
        /// </summary>
        public Memory<byte> ToBinary(Memory<byte> memory)
        {
            int headerOffset = 0;
            ByteHelpers.WriteBytes(MagicWord, Data, ref headerOffset);
            ByteHelpers.WriteBytes((uint)Data.Length, Data, ref headerOffset);
            ByteHelpers.WriteBytes((uint)MessageType, Data, ref headerOffset);
            Data.CopyTo(memory);
            return memory.Slice(0, Data.Length);
        }

        /// <summary>
        /// Returns null for anything that is not one whole known message, so that the reader counts
        /// it as a failed attempt.
        /// </summary>
        public static Message Parse(ReadOnlySpan<byte> buffer)
        {
            if (buffer.Length < HeaderLength || ByteHelpers.ReadBytesUInt32(buffer, 0) != MagicWord
                || ByteHelpers.ReadBytesInt32(buffer, 4) != buffer.Length)
            {
                return null;
            }
            try
            {
                switch ((MessageType)ByteHelpers.ReadBytesUInt32(buffer, 8))
                {
                    case MessageType.ConnectRequest:
                        return new ConnectRequest(buffer);
                    case MessageType.ConnectResponse:
                        return new ConnectResponse(buffer);
                    case MessageType.ChallengeRequest:
                        return new ChallengeRequest(buffer);
                    case MessageType.ChallengeResponse:
                        return new ChallengeResponse(buffer);
                    case MessageType.HeartBeatEvent:
                        return new HeartbeatEvent(buffer);
                    case MessageType.DisconnectEvent:
                        return new DisconnectEvent(buffer);
                    case MessageType.TurnAddressRelayRequest:
                        return new TurnServerRelayRequest(buffer);
                    case MessageType.TurnAddressRelayResponse:
                        return new TurnServerRelayResponse(buffer);
                    case MessageType.ReservationRequest:
                        return new ReservationRequest(buffer);
                    case MessageType.ReservationResponse:
                        return new ReservationResponse(buffer);
                    case MessageType.CreateTurnCoupleRequest:
                        return new CreateTurnCoupleRequest(buffer);
                    case MessageType.CreateTurnCoupleResponse:
                        return new CreateTurnCoupleResponse(buffer);
                    default:
                        return null;
                }
            }
            catch (ArgumentException)
            {
                // A payload shorter than its type needs.
                return null;
            }
        }
    }
}
