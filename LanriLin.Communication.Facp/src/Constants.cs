/*
 * Holds values shared across the protocol code: the version, the message size bounds, the
 * heartbeat send and receive intervals, the response timeout and an 8-byte secret.
 */
namespace LanriLin.Communication.Facp
{
    static class Constants
    {
        public const uint ProtocolVersion = 4;
        public const uint MaximumMessageSize = 0x10000;
        public const uint MinimumMessageSize = 64;
        public const int HeartbeatIntervalSend = 3000;
        public const int HeartbeatIntervalReceive = 10000;
        public const int ResponseTimeout = 5000;
        public static readonly byte[] Secret = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
    }
}
