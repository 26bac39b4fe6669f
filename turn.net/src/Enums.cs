namespace turn.net
{
    public enum MessageClass
    {
        /// <summary>
        /// These values are the class bits inside the message type field, ORed with a MessageType
        /// to form it.
        /// </summary>
        Request = 0x000,
        Indication = 0x010,
        Success = 0x100,
        Error = 0x110,
    }

    public enum MessageType
    {
        BindingRequest = 0x001,
        /// <summary>
        /// BindingResponse and BindingErrorResponse already include class bits, so adding a class
        /// to them again has no effect.
        /// </summary>
        BindingResponse = 0x101,
        BindingErrorResponse = 0x111,

        SharedSecretRequest = 0x002,

        Allocate = 0x003,
        Refresh = 0x004,
        RefreshSuccess = 0x104,
        Send = 0x006,
        Data = 0x007,
        CreatePermission = 0x008,
        ChannelBind = 0x009,
        Connect = 0x0A,
        ConnectionBind = 0x0B,
        ConnectionAttempt = 0x0C,
    }

    public enum Lifetime
    {
        /// <summary>
        /// Default allocation duration in seconds
        /// This is the duration in which the relay allocation is open without receiving any new packets.
        /// </summary>
        DefaultAllocate = 10 * 60,
        /// <summary>
        /// The minimum allocation duration in seconds
        /// </summary>
        MinimumAllocate = 10 * 60,  // Allocation duration
        /// <summary>
        /// Default for maximum allocation duration in seconds
        /// </summary>
        DefaultMaxAllocate = 60 * 60,  // Allocation duration
        /// <summary>
        /// Channel duration in seconds
        /// </summary>
        DefaultChannel = 10 * 60,  // Channel duration
        /// <summary>
        /// Time after a nonce expires to retire it in seconds
        /// </summary>
        DefaultNonceExpiration = 10 * 60,  // Time after a nonce expires to retire it
        /// <summary>
        /// Permission lifetime in seconds
        /// </summary>
        DefaultPermissionLifetime = 5 * 60, // Permission lifetime
    }

    public enum TurnCredentialType
    {
        TurnCredentialsNone = 0,
        TurnCredentialsLongTerm = 1,
        TurnCredentialsShortTerm = 2,
        TurnCredentialsUndefined = 3
    }
    public enum ShaType
    {
        Error = -1,
        /// <summary>
        /// Default aliases Sha1, so both names compare equal.
        /// </summary>
        Default = Sha1,

        Sha1 = 0x0000,
        Sha256 = 0x0001,
        Sha384 = 0x0002,
        Sha512 = 0x0003,
    }

    public enum IPFamily
    {
        Invalid = -1,
        Default = 0,
        IPv4 = 1,
        IPv6 = 2
    }

    public enum Transport
    {
        Tcp = 6,
        Udp = 17,
        Tls = 56,
        Dtls = 0xFA,
    };

    public enum ErrorCode
    {
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        UnknownAttribute = 420,
        StaleCredentials = 430,
        IntegrityCheckFailure = 431,
        MissingUsername = 432,
        UseTLS = 433,
        AllocationMismatch = 437,
        WrongCredentials = 441,
        UnsupportedTransportProtocol = 442,
        ConnectionAlreadyExists = 446,
        ConnectionTimeoutOrFailure = 447,
        AllocationQuotaReached = 486,
        ServerError = 500,
        InsufficientCapacity = 508,
        GlobalFailure = 600
    };

}
