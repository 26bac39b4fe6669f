namespace API.Mobile.CT3
{
    /// <summary>
    /// The buttons a controller popup asks for.
    /// </summary>
    public enum MessageBoxType
    {
        Ok,
        OkCancel
    }
}
