/*
 * Lists the attribute type codes that TurnMessage uses as the two-byte type field of each
 * attribute, both when serialising and when parsing. The enum value is written as is, high byte
 * first.
 */
namespace turn.net
{
    public enum AttributeType
    {
        MappedAddress = 0x0001,
        Username = 0x0006,
        MessageIntegrity = 0x0008,
        ErrorCode = 0x0009,
        UnknownAttribute = 0x000A,
        ReflectedFrom = 0x000B,
        ChannelNumber = 0x000C, // Datachannels: https://datatracker.ietf.org/doc/html/rfc8656#name-channelnumber
        Lifetime = 0x000D,
        Bandwidth = 0x0010,
        XorPeerAddress = 0x0012,
        Data = 0x0013,
        Realm = 0x0014,
        Nonce = 0x0015,
        XorRelayedAddress = 0x0016,
        RequestedAddressFamily = 0x0017,
        EvenPort = 0x0018,
        RequestedTransport = 0x0019,
        DontFragment = 0x001A,
        XorMappedAddress = 0x0020,
        TimerVal = 0x0021,
        ReservationToken = 0x0022,
        Priority = 0x0024,
        Padding = 0x0026,
        ResponsePort = 0x0027,
        ConnectionId = 0x002A,

        XorOnly = 0x0021,

        /// <summary>
        /// Codes from 0x8000 up are written and parsed like the lower ones. TurnMessage handles
        /// only some listed codes specially and steps over any other code when parsing.
        /// </summary>
        Software = 0x8022,
        AlternateServer = 0x8023,
        Fingerprint = 0x8028,
        IceControlled = 0x8029,
        ResponseOrigin = 0x802b,
        OtherAddress = 0x802c,
    }
}
