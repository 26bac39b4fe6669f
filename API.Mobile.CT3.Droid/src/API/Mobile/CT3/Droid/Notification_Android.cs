/*
 * Shows messages as one long-duration toast placed near the top of the screen. The toast is
 * created once and reused by every call.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Media;
using Android.Widget;
using API.Mobile.CT3;
using Xamarin.Forms;

namespace API.Mobile.CT3.Droid
{
    public class Notification_Android : INotification
    {
        private Toast toast;

        public Notification_Android()
        {
            toast = Toast.MakeText(global::Android.App.Application.Context, "", ToastLength.Long);
            // Offset 60 moves the toast down from the top edge.
            toast.SetGravity(Android.Views.GravityFlags.Top, 0, 60);
        }

        /// <summary>
        /// Runs it + 1 times, 3 seconds apart: it = 0 shows once, it = 2 shows three times, and a
        /// negative value shows nothing. Being async void, it returns to the caller at the first
        /// delay.
        /// </summary>
        public async void LongAlert(string message, int it)
        {
            toast.SetText(message);

            for (var count = 0; count <= it; count++)
            {
                toast.Show();
                await Task.Delay(3000);
            }
        }
        public void ShortAlert(string message)
        {
        }
    }
}
