namespace API.Mobile.CT3
{
    /// <summary>
    /// Short messages shown by the platform over the app (Android toasts).
    /// </summary>
    public interface INotification
    {
        void LongAlert(string message, int it);

        void ShortAlert(string message);
    }
}
