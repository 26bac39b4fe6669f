/*
 * Carries the server's uint32 result for a logging request. The sender writes the code into Data,
 * the receiver reads it back into _result once, and CheckErrors turns it into an exception.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal class EnableLoggingResponse : BaseMessage // Server -> Client
    {
        /* Message Structure */
        private const int FixedPayloadLength =
            sizeof (uint) // result
            ;
        private readonly EnableLoggingResult _result;

        /* Implementation */
        internal EnableLoggingResponse(EnableLoggingResult result)
            : base(CalculatePayloadLength())
        {
            // Serialize the message into this.Data
            int offset = PayloadOffset;

            _result = result;

            Helpers.WriteBytes((uint) _result, Data, ref offset);
        }
        
        // Deserializing from binary
        internal EnableLoggingResponse(RingBuffer buffer)
            : base(buffer)
        {
            // Deserialize this.Data into this class
            int offset = PayloadOffset;
            // The raw value is cast without a range check, so an unknown code survives until
            // CheckErrors maps it to InvalidMessageException.
            _result = (EnableLoggingResult) Helpers.ReadBytesUInt32(Data, ref offset);
        }

        /// <summary>
        /// Always the fixed 4 bytes; this payload has no variable part.
        /// </summary>
        private static int CalculatePayloadLength()
        {
            return FixedPayloadLength;
        }

        internal override MessageType MessageType { get { return MessageType.EnableLoggingResponse; } }

        /// <summary>
        /// Only Success returns normally; each of the two known failure codes gets its own
        /// exception.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case EnableLoggingResult.InvalidLog4NetConfiguration:
                    throw new InvalidLog4NetConfigurationException();
                case EnableLoggingResult.InvalidLogFileDirectory:
                    throw new InvalidLogDirectoryException();
                case EnableLoggingResult.Success:
                    break;
                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
