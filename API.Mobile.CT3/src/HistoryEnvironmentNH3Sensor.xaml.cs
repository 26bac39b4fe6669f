/*
 * Shows the NH3 sensor history list for the current house, with the header grid, the list and the
 * page bound to the shared App.HistoryEnvironmentNH3SensorData object. The data subscription
 * starts when the page appears and stops when it disappears. The collection-changed handler is
 * attached only between those two calls. When the data's collection changes, the list is pointed
 * again at the sorted items. A house-data change instead shows an alert naming the current house
 * and then returns to the root page.
 */
#region

using System;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.AppScreens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Resx;

#endregion

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryEnvironmentNH3Sensor : BasePage
    {
        /// <summary>
        /// Set on the first house-data change and never cleared, so one page instance shows the
        /// alert and pops to root at most once, even if several changes arrive.
        /// </summary>
        private bool _alreadyCalled;

        public HistoryEnvironmentNH3Sensor()
        {
            InitializeComponent();

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            HistoryEnvironmentTitle.Text = App.HistoryEnvironmentNH3SensorData.SelectedHistoryEnvironmentItem
                                              .TitleResourceText;

            GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentNH3SensorData;
            HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentNH3SensorData.SortedDataItems;

            App.HistoryEnvironmentNH3SensorData.HeadingText = AppResources.History_Environment_NH3Sensors_Title;
            BindingContext = App.HistoryEnvironmentNH3SensorData;
            // Subscribed here and again in OnAppearing, and removed in OnDisappearing, so the page
            // reacts to house changes whenever it is shown.
            App.HistoryEnvironmentNH3SensorData.HouseDataChanged += HistoryEnvironmentNH3SensorData_HouseDataChanged;
        }

        private void HistoryEnvironmentNH3SensorData_HouseDataChanged(object sender, EventArgs e)
        {
            // The flag check and the alert both run on the main thread, so queued calls are
            // handled one after another. The flag is set before the alert's first await, so only
            // the first call shows it.
            Device.BeginInvokeOnMainThread(() =>
            {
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
            // The returned task is not awaited, so the page appears without waiting for the
            // subscription to finish.
            App.HistoryEnvironmentNH3SensorData.Subscribe().ConfigureAwait(false);
            App.HistoryEnvironmentNH3SensorData.CollectionChanged += HistoryEnvironmentDataChanged;
            // Removing the handler first leaves exactly one attached, since the constructor
            // already added one before the first appearance.
            App.HistoryEnvironmentNH3SensorData.HouseDataChanged -= HistoryEnvironmentNH3SensorData_HouseDataChanged;
            App.HistoryEnvironmentNH3SensorData.HouseDataChanged += HistoryEnvironmentNH3SensorData_HouseDataChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.HistoryEnvironmentNH3SensorData.Unsubscribe().ConfigureAwait(false);
            App.HistoryEnvironmentNH3SensorData.HouseDataChanged -= HistoryEnvironmentNH3SensorData_HouseDataChanged;
            App.HistoryEnvironmentNH3SensorData.CollectionChanged -= HistoryEnvironmentDataChanged;
        }

        #region Event Response

        private void CurrentHistoryEnvironmentIsInvalid(object sender, EventArgs e)
        {

        }


        private async void AlertMessage()
        {
            // The message is the alert resource text followed directly by the current house's full
            // name, with no separator added here.
            var message = AppResources.History_Environment_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert(AppResources.General_Alert, message, AppResources.GenericPopup_OkButtonText);
            // Runs only after the user dismisses the alert, and leaves every page above the root.
            await Navigation.PopToRootAsync();
        }

        #endregion

        private void HistoryEnvironmentDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentNH3SensorData.SortedDataItems;
            });
        }
    }
}
