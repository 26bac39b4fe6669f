using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    /// <summary>
    /// The entry the editor views and forms use; it adds nothing to Entry.
    /// </summary>
    public class ExtendedEntry : Entry
    {
    }
}
