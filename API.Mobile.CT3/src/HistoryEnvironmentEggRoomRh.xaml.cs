using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryEnvironmentEggRoomRh : BasePage
    {
        private bool _alreadyCalled;

        /// <summary>
        /// Page listing egg-room humidity readings; it warns the user and returns to the start
        /// screen when the house data changes.
        /// </summary>
        public HistoryEnvironmentEggRoomRh()
        {
            InitializeComponent();


            // need this set here so the scan timeout controls the commands that update home data
            HouseSelectorView = HouseSelector;
            // need this set here so the HeadingInfoView and update commands can set visibility base on connection state change
            DisconnectedView = DisconnectView;

            // set the title label for the type of the historic 
            // with the selected title for this HistoryEnvironment item
            HistoryEnvironmentTitle.Text =
                App.HistoryEnvironmentEggRoomRhData.SelectedHistoryEnvironmentItem.TitleResourceText;

            // Bind the header grid in XAML
            GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentEggRoomRhData;

            // set the list view to the sorted data items
            HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentEggRoomRhData.SortedDataItems;

            // Title for page
            App.HistoryEnvironmentEggRoomRhData.HeadingText = Resx.AppResources.History_Environment_EggRoomRH_Title;

            // all should be bound to the backing model of this page
            BindingContext = App.HistoryEnvironmentEggRoomRhData;

            // Hooked in the constructor, unhooked in OnDisappearing and hooked again in OnAppearing.
            App.HistoryEnvironmentEggRoomRhData.HouseDataChanged += HistoryEnvironmentEggRoomRhData_HouseDataChanged;
        }

        private void HistoryEnvironmentEggRoomRhData_HouseDataChanged(object sender, EventArgs e)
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
            App.HistoryEnvironmentEggRoomRhData.Subscribe().ConfigureAwait(false);

            // add for working with the data and the listview
            App.HistoryEnvironmentEggRoomRhData.CollectionChanged += HistoryEnvironmentDataChanged;
            App.HistoryEnvironmentEggRoomRhData.HouseDataChanged -= HistoryEnvironmentEggRoomRhData_HouseDataChanged;
            App.HistoryEnvironmentEggRoomRhData.HouseDataChanged += HistoryEnvironmentEggRoomRhData_HouseDataChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // stop subscribing to events for this page
            App.HistoryEnvironmentEggRoomRhData.Unsubscribe().ConfigureAwait(false);
            App.HistoryEnvironmentEggRoomRhData.HouseDataChanged -=
                HistoryEnvironmentEggRoomRhData_HouseDataChanged;
            App.HistoryEnvironmentEggRoomRhData.CollectionChanged -= HistoryEnvironmentDataChanged;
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
                // ItemsSource must be set on the main thread because the change event can arrive
                // from a background update.
                HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentEggRoomRhData.SortedDataItems;
            });
        }
    }
}
