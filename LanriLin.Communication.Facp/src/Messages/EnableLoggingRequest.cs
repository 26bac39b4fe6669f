/*
 * Carries a log4net configuration text from client to server, encoded as a uint32 byte count
 * followed by that many UTF-8 bytes. The sending constructor sizes the payload from the same UTF-8
 * byte count it then writes. The receiving constructor checks the count against the bytes left and
 * reads the text bytes without decoding them.
 */
using System.Text;

namespace LanriLin.Communication.Facp.Messages
{
    internal class EnableLoggingRequest : BaseMessage // Client -> Server
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) // configurationLength
            ;
        private readonly int _configurationLength;
        private readonly string _log4NetConfiguration;

        /* Implementation */
        internal EnableLoggingRequest(string log4NetConfiguration)
            : base(CalculatePayloadLength(log4NetConfiguration))
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            // This is a byte count, not a character count: "é" is 1 character but 2 UTF-8 bytes.
            // CalculatePayloadLength uses the same measure, so the buffer fits exactly.
            _configurationLength = Encoding.UTF8.GetByteCount(log4NetConfiguration);
            _log4NetConfiguration = log4NetConfiguration;

            Helpers.WriteBytes((uint) _configurationLength, Data, ref offset);
            Helpers.WriteBytes(Encoding.UTF8.GetBytes(_log4NetConfiguration), 0, _configurationLength, Data, ref offset);
        }

        // Deserializing from binary
        internal EnableLoggingRequest(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            _configurationLength = (int) Helpers.ReadBytesUInt32(Data, ref offset);
            // A stored count above int.MaxValue turns negative after the cast, and a count beyond
            // the remaining bytes would read past the message; both are rejected.
            if (_configurationLength < 0 || _configurationLength > Data.Length - offset)
            {
                throw new InvalidMessageException();
            }
            var log4NetConfigurationBytes = new byte[_configurationLength];
            Helpers.ReadBytes(Data, ref offset, log4NetConfigurationBytes, 0, _configurationLength);
            // Intentionally not decoding it into this._log4NetConfiguration, since we don't need it right now.
        }
        
        /// <summary>
        /// Reserves room for the length field only; nothing is written into the payload here.
        /// </summary>
        internal EnableLoggingRequest()
            : base(FixedPayloadLength)
        {
            _log4NetConfiguration = "";
        }

        private static int CalculatePayloadLength(string log4NetConfiguration)
        {
            return FixedPayloadLength
                   + Encoding.UTF8.GetByteCount(log4NetConfiguration);
        }

        internal override MessageType MessageType { get { return MessageType.EnableLoggingRequest; } }
        internal string Log4NetConfiguration { get { return _log4NetConfiguration; } }
    }
}
