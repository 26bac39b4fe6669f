using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    /// <summary>
    /// The app's button. It adds nothing to Button; the Android CustomButtonRenderer gives it its
    /// enabled/disabled colours and border.
    /// </summary>
    public class CustomButton : Button
    {
    }
}
