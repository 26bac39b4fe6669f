namespace API.Mobile.CT3
{
    /// <summary>
    /// CT2 = 0 and CT3 = 1 follow the house-type picker's items (AddHouseView) and the houses the
    /// gateway stores.
    /// </summary>
    public enum HouseType
    {
        CT2 = 0,
        CT3 = 1,
        TunnelModeCT2,
        Valve_CT3,
        None,
        Emulator
    }

    public enum AlarmEngineState
    {
        Disabled,
        NoAlarm,
        Pending,
        Alarm,
        Recovered,
        Suspended,
        Good,
        Standby,
        Warning
    }

    /// <summary>
    /// The controller reports the mode as one bit of 1 to 256 (anything else is Unknown).
    /// </summary>
    public enum CurrentMode
    {
        Unknown = 0,
        Natural = 1,
        Power = 2,
        Tunnel = 4,
        TunnelToNatural = 8,
        TunnelToPower = 16,
        PowerToNatural = 32,
        PowerToTunnel = 64,
        NaturalToPower = 128,
        NaturalToTunnel = 256
    }

    public enum TimerStatus
    {
        NotAvailable,
        Off,
        On,
        Stopped
    }

    /// <summary>
    /// Ordered by severity: a logger takes the messages at or above its own level.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Error,
        Fatal
    }
}
