namespace ProtoType
{
    /// <summary>
    /// The app's version as the platform reports it (the version label of the sign-in screen).
    /// </summary>
    public interface IGetBuildNumber
    {
        string GetBuildNumber();
    }
}
