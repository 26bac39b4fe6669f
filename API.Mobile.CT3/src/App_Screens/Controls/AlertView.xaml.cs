/*
 * Code-behind for a XAML content view, compiled at build time, with no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlertView : ContentView
    {
        public AlertView()
        {
            // Builds the elements declared in the matching XAML; named elements stay null until
            // this runs.
            InitializeComponent();
        }
    }
}
