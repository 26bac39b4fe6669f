using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    /// <summary>
    /// The login screen's user name entry; it adds nothing to Entry.
    /// </summary>
    public class NoHelperEntry : Entry
    {
    }
}
