using API.Mobile.CT3.App_Screens.Controls;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Resx;
using API.Mobile.CT3.Model.Clocks;

namespace API.Mobile.CT3
{
    /// <summary>
    /// Feed Winches Main/Start page
    /// </summary>
    public partial class FeedWinchesMain : BasePage
    {
        private bool _alreadyCalled; //Represents the status of the alert message which has been displayed the first time any clock is not configured

        /// <summary>
        /// The constructor - sets up the page
        /// </summary>
        public FeedWinchesMain()
        {
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.FeedWinchOverviewData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            FeedWinchesListView.ItemSelected += OnItemSelected;
            App.FeedWinchOverviewData.HeadingText = AppResources.Clocks_FeedWinchClocks_Overview_TitleText;
            BindingContext = App.FeedWinchOverviewData;
        }

        private void FeedWinchOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
            // ClockDataChanged may be raised off the UI thread, and alerts and navigation must run
            // on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is never reset on this instance, so the alert and pop happen at most
                // once for the page's lifetime.
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        /// <summary>
        /// Generate an alert message when clock is not configured
        /// in the gateway
        /// </summary>
        private async void AlertMessage()
        {
            string message = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            // The page has no use without the timer, so it leaves for the root once the alert is
            // dismissed.
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Gets called when the app is navigating away from the page
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The handler is removed before unsubscribing so that a late change cannot raise the
            // alert after leaving.
            App.FeedWinchOverviewData.ClockDataChanged -= FeedWinchOverviewData_ClockDataChanged;
            Task.Run(App.FeedWinchOverviewData.Unsubscribe).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets called when the app is navigating to this page
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The handler is attached before the subscription starts, so the first data change is
            // not missed.
            App.FeedWinchOverviewData.ClockDataChanged += FeedWinchOverviewData_ClockDataChanged;

            Task.Run(App.FeedWinchOverviewData.Subscribe).ConfigureAwait(false);
        }

        /// <summary>
        /// Perform any final actions to the data, navigate to the details page
        /// Unselect the item as this is not unselected when we press the back button
        /// as the detail page is loaded in a new instance when pressing the back button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem below raises ItemSelected again with null, and this type test
            // ignores that second call.
            if ( e.SelectedItem is FeedWinchOverviewDataItem clockItem)
            {
                if ( App.FeedWinchOverviewData.IsCT2 )
                {
                    // Both branches set the index before SetAddresses, which derives addresses
                    // from it; the shared detail model is set before the page is created.
                    App.FeedWinchDetailsCT2Data.ClockIndex = (ushort)clockItem.Index;
                    App.FeedWinchDetailsCT2Data.SetAddresses();
                    await Navigation.PushAsync(new FeedWinchCT2Details());
                }
                else
                {
                    App.FeedWinchDetailsData.ClockIndex = (ushort)clockItem.Index;
                    App.FeedWinchDetailsData.SetAddresses();
                    await Navigation.PushAsync(new FeedWinchDetails());
                }

                // Clearing the selection lets the same timer be tapped again after coming back
                // from its detail page.
                FeedWinchesListView.SelectedItem = null;
            }
        }
    }
}
