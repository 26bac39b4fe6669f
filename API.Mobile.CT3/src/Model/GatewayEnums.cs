namespace API.Mobile.CT3.Model
{
    public enum GatewayListChangeType
    {
        Unknown,
        AddHouse,
        UpdateHouse,
        RemoveHouse
    }

    public enum ConnectionStatus
    {
        ConnectingToServer,
        RequestingConnection,
        AutenticatingMobileServer,
        ConnectingToTurnClient,
        ConnectedSuccessfully
    }

    /// <summary>
    /// The outcome of Gateway.Connect.
    /// </summary>
    public enum ConnectResult
    {
        Success,
        Failed
    }

    /// <summary>
    /// The gateway's answer to a login (LoginResult).
    /// </summary>
    public enum Result
    {
        Authenticated,
        IncorrectUsername,
        IncorrectPassword
    }
}
