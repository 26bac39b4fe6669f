namespace API.Mobile.CT3
{
    /// <summary>
    /// How a sign-in ended, as LoginManager reports it through LoginStatus. Not the gateway's
    /// answer to a login request: that is the Model class of the same name.
    /// </summary>
    public enum LoginResult
    {
        Success,
        Failed
    }
}
