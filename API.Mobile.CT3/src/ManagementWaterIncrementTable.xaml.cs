/*
 * Shows the water increment table from the shared App.ManagementWaterIncrementData model. Handlers
 * are attached and the model is subscribed while the page is visible, and both are undone when it
 * disappears. Every collection change rebinds the list to the sorted data on the main thread and
 * hides the loading indicator. A house-data change shows one alert, then pops the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Management;
using API.Mobile.CT3.Resx;
using System;
using System.Collections.Specialized;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManagementWaterIncrementTable : BasePage
    {
        /// <summary>
        /// Set when the alert is queued and never cleared here, so the alert and pop happen at most
        /// once per page instance.
        /// </summary>
        private bool _alreadyCalled;

        public ManagementWaterIncrementTable()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.ManagementWaterIncrementData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.ManagementWaterIncrementData.HeadingText = AppResources.Management_Water_IncrementTable_Title;

            BindingContext = App.ManagementWaterIncrementData;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.ManagementWaterIncrementData.CollectionChanged += ManagementWaterIncrementData_CollectionChanged;
            App.ManagementWaterIncrementData.HouseDataChanged += HouseChanged;

            // Subscribed here and unsubscribed in OnDisappearing, so returning to this same
            // instance subscribes again. The handlers above are attached first, so data that
            // arrives before the subscribe call returns still reaches the list.
            App.ManagementWaterIncrementData.Subscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Every HouseDataChanged event leads here, whatever its content; the flag is checked
        /// inside the main-thread callback.
        /// </summary>
        private void HouseChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        async void AlertMessage()
        {
            var details = $"This feature is not available for the selected house: {App.GatewayModel.CurrentHouse.FullHouseName}";

            await DisplayAlert("Alert", details, AppResources.GenericPopup_OkButtonText);

            await Navigation.PopAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Unsubscribes before detaching the handlers, so updates that arrive until the
            // unsubscribe call returns still reach the list.
            App.ManagementWaterIncrementData.Unsubscribe().ConfigureAwait(false);
            App.ManagementWaterIncrementData.CollectionChanged -= ManagementWaterIncrementData_CollectionChanged;
            App.ManagementWaterIncrementData.HouseDataChanged -= HouseChanged;
        }

        private void ManagementWaterIncrementData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // Each change swaps in the whole sorted collection rather than applying the single
                // change; the spinner is hidden once the first data arrives.
                Device.BeginInvokeOnMainThread(() =>
                {
                    IncrementListView.ItemsSource = App.ManagementWaterIncrementData.SortedWaterIncrementData;
                    ActivityIndicatorStack.IsVisible = false;
                });
            }
            catch
            {
            }
        }
    }
}
