// Stands in for 002's Notification_Android (API.Mobile.CT3.INotification), which shows Android toasts: off the phone a
// toast is a line on the screen's output.
using System;
using API.Mobile.CT3;

namespace PhoneHost
{
    public sealed class Toast : INotification
    {
        public void LongAlert(string message, int it) => Console.Out.WriteLine("Toast: " + message);

        // As on the phone: Notification_Android.ShortAlert shows nothing.
        public void ShortAlert(string message)
        {
        }
    }
}
