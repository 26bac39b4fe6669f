/*
 * Shows the ventilation settings menu from App.VentilationSettingsMainPageData and opens the page
 * type attached to a tapped row. The shared data subscribes while the page appears and
 * unsubscribes when it disappears.
 */
using API.Mobile.CT3.Model.VentilationSettings;
using API.Mobile.CT3.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class VentilationSettingsMainPage : BasePage
    {
        public VentilationSettingsMainPage()
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            HouseSelector.BaseDataModels.Add(App.VentilationSettingsMainPageData);
            DisconnectedView = DisconnectView;

            m_VentSettingsMainDataLV.ItemSelected += OnItemSelected;

            App.VentilationSettingsMainPageData.HeadingText = AppResources.VentilationSettings_MainScreenTitle;
            BindingContext = App.VentilationSettingsMainPageData;

            m_VentSettingsMainDataLV.ItemsSource = App.VentilationSettingsMainPageData.VentilationSettingsMenuData;
        }

        protected override void OnAppearing()
        {
            // Subscribe runs on the thread pool and is not awaited, so the page appears without
            // waiting for it.
            Task.Run(App.VentilationSettingsMainPageData.Subscribe).ConfigureAwait(false);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Unsubscribe is started without being awaited.
            App.VentilationSettingsMainPageData.Unsubscribe().ConfigureAwait(false);
            base.OnDisappearing();
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if(!(e.SelectedItem is VentilationSettingsViewModel item))
                return;

            // TargetType needs a public parameterless constructor for Activator.CreateInstance and
            // must derive from Page for the cast.
            await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
            // Clearing the selection lets the same row be tapped again; it raises ItemSelected
            // with null, which the type check above turns into an early return.
            m_VentSettingsMainDataLV.SelectedItem = null;
        }
    }
}
