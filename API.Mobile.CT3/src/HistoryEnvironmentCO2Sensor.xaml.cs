using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryEnvironmentCO2Sensor : BasePage
    {
        private bool _alreadyCalled;

        /// <summary>
        /// Page listing CO2 readings; it warns the user and returns to the start screen when the
        /// house data changes.
        /// </summary>
        public HistoryEnvironmentCO2Sensor()
        {
            InitializeComponent();

            // need this set here so the scan timeout controls the commands that update home data
            HouseSelectorView = HouseSelector;
            // need this set here so the HeadingInfoView and update commands can set visibility base on connection state change
            DisconnectedView = DisconnectView;

            // set the title label for the type of the historic 
            // with the selected title for this HistoryEnvironment item
            HistoryEnvironmentTitle.Text =
                App.HistoryEnvironmentCO2SensorData.SelectedHistoryEnvironmentItem.TitleResourceText;

            // Bind the header grid in XAML
            GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentCO2SensorData;

            // set the list view to the sorted data items
            HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentCO2SensorData.SortedDataItems;

            // Set to page title
            App.HistoryEnvironmentCO2SensorData.HeadingText = Resx.AppResources.History_Environment_CO2Sensors_Title;

            // all should be bound to the backing model of this page
            BindingContext = App.HistoryEnvironmentCO2SensorData;

            // Hooked here and again in OnAppearing, and unhooked in OnDisappearing, so the page
            // reacts to house changes whenever it is shown.
            App.HistoryEnvironmentCO2SensorData.HouseDataChanged += HistoryEnvironmentCO2SensorData_HouseDataChanged;
        }

        private void HistoryEnvironmentCO2SensorData_HouseDataChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is never reset, so this page shows the alert and navigates back at most
                // once, even if several change events arrive.
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // start subscribing to events for this page
            App.HistoryEnvironmentCO2SensorData.Subscribe().ConfigureAwait(false);

            // add for working with the data and the listview
            App.HistoryEnvironmentCO2SensorData.CollectionChanged += HistoryEnvironmentDataChanged;
            App.HistoryEnvironmentCO2SensorData.HouseDataChanged -= HistoryEnvironmentCO2SensorData_HouseDataChanged;
            App.HistoryEnvironmentCO2SensorData.HouseDataChanged += HistoryEnvironmentCO2SensorData_HouseDataChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // stop subscribing to events for this page
            App.HistoryEnvironmentCO2SensorData.Unsubscribe().ConfigureAwait(false);
            App.HistoryEnvironmentCO2SensorData.HouseDataChanged -= HistoryEnvironmentCO2SensorData_HouseDataChanged;
            App.HistoryEnvironmentCO2SensorData.CollectionChanged -= HistoryEnvironmentDataChanged;
        }

        private void CurrentHistoryEnvironmentIsInvalid(object sender, EventArgs e)
        {
        }

        private async void AlertMessage()
        {
            var alertMessage = Resx.AppResources.History_Environment_AlertMessage +
                               App.GatewayModel.CurrentHouse.FullHouseName;

            await DisplayAlert(Resx.AppResources.General_Alert, alertMessage, Resx.AppResources.GenericPopup_OkButtonText);
            // Return to the root page only after the user dismisses the alert.
            await Navigation.PopToRootAsync();
        }

        private void HistoryEnvironmentDataChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Update the page ListView
            Device.BeginInvokeOnMainThread(() =>
            {
                HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentCO2SensorData.SortedDataItems;
            });
        }
    }
}
