/*
 * Code-behind for the feed clock overview page, bound to App.FeedClocksOverviewData. OnAppearing
 * attaches the list selection and ClockDataChanged handlers and starts a subscription in the
 * background, and OnDisappearing reverses all three. Selecting a row stores its index in the CT2
 * or CT3 detail model, sets that model's addresses and pushes the matching detail page. A
 * ClockDataChanged event shows one alert naming the current house and returns to the root page.
 */
using API.Mobile.CT3.Model.Clocks;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedClocksMain : BasePage
    {
        /// <summary>
        /// Set by the first ClockDataChanged and never cleared here, which limits each page
        /// instance to one alert.
        /// </summary>
        private bool _alreadyCalled;

        public FeedClocksMain()
        {
            InitializeComponent();

            this.HouseSelector.BaseDataModels.Add(App.FeedClocksOverviewData);
            this.HouseSelectorView = this.HouseSelector;
            this.DisconnectedView = DisconnectView;

            App.FeedClocksOverviewData.HeadingText = API.Mobile.CT3.Resx.AppResources.Clocks_FeedClocks_Overview_TitleText;
            BindingContext = App.FeedClocksOverviewData;
        }

        private void FeedClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!this._alreadyCalled)
                {
                    this._alreadyCalled = true;
                    this.AlertMessage();
                }
            });
        }
        private async void AlertMessage()
        {
                string mess = API.Mobile.CT3.Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
                await this.DisplayAlert("Alert", mess, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
                await this.Navigation.PopToRootAsync();
        }
        protected override void OnDisappearing()
        {
            this.FeedClocksListView.ItemSelected -= this.OnItemSelected;
            App.FeedClocksOverviewData.ClockDataChanged -= FeedClocksOverviewData_ClockDataChanged;
            base.OnDisappearing();
            // Unsubscribe starts on a thread-pool task that is not awaited.
            Task.Run(() => App.FeedClocksOverviewData.Unsubscribe()).ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            this.FeedClocksListView.ItemSelected += this.OnItemSelected;
            App.FeedClocksOverviewData.ClockDataChanged += FeedClocksOverviewData_ClockDataChanged;
            base.OnAppearing();
            Task.Run(() => App.FeedClocksOverviewData.Subscribe()).ConfigureAwait(false);
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (!(e.SelectedItem is FeedClockOverviewDataItem item))
            {
                return;
            }

            // The index and addresses are set before the detail page is built, because
            // FeedClockDetails subscribes its model inside its own constructor.
            if (App.FeedClocksOverviewData.IsCT2)
            {
                App.FeedClockDetailsCT2Data.ClockIndex = (ushort)item.Index;
                App.FeedClockDetailsCT2Data.SetAddresses();
                await this.Navigation.PushAsync(new FeedClockCT2Details());
            }
            else
            {
                App.FeedClockDetailsData.ClockIndex = (ushort)item.Index;
                App.FeedClockDetailsData.SetAddresses();
                await this.Navigation.PushAsync(new FeedClockDetails());
            }
            // The selection is cleared so the same row can be chosen again. Any event raised with
            // a null item returns at the type check above.
            this.FeedClocksListView.SelectedItem = null;
        }

    }
}
