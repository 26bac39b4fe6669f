/*
 * Shows the app-wide clocks menu data as a list, subscribes it to updates while the page is
 * visible, and pushes a new page for the picked entry.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClocksMain : BasePage
    {
        public ClocksMain()
        {
            App.ClocksMainData.HeadingText = Resx.AppResources.MainMenuClocksButtonText;
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.ClocksMainData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            ClocksMainListView.ItemSelected += OnItemSelected;
            BindingContext = App.ClocksMainData;
            ClocksMainListView.ItemsSource = App.ClocksMainData.MenuItems;
        }

        protected override void OnAppearing()
        {
            // Subscribe runs on a thread-pool task that is never awaited, so the page appears
            // without waiting for it.
            Task.Run(App.ClocksMainData.Subscribe).ConfigureAwait(false);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            Task.Run(App.ClocksMainData.Unsubscribe).ConfigureAwait(false);
            base.OnDisappearing();
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is Model.Clocks.ClocksCellItem item))
                return;

            // The target page is built by reflection, so TargetType needs a public parameterless
            // constructor and must derive from Page, or this throws.
            await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
            // Clearing the selection lets the same item be picked again. The null selection raises
            // ItemSelected again, and the type check above ignores it.
            ClocksMainListView.SelectedItem = null;
        }
    }
}
