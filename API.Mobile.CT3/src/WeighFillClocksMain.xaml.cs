/*
 * Lists all weigh-fill clocks from the shared App.WeighFillClocksOverviewData model and opens the
 * details page for a tapped clock. The page hooks the model's ClockDataChanged event and
 * subscribes in OnAppearing, and unhooks and unsubscribes in OnDisappearing, with each subscribe
 * or unsubscribe call started on a background task that is not awaited. The first data change
 * shows an alert and returns to the root page.
 */
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class WeighFillClocksMain : BasePage
    {
        /// <summary>
        /// Never reset in this class, so the alert shows at most once for this page instance.
        /// </summary>
        private bool _alreadyCalled;

        // Constructor
        public WeighFillClocksMain()
        {
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.WeighFillClocksOverviewData);
            this.HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            WeighFillClocksListView.ItemSelected += OnItemSelected;

            App.WeighFillClocksOverviewData.HeadingText = Resx.AppResources.Clocks_WeighFillClocks_Overview_TitleText;
            BindingContext = App.WeighFillClocksOverviewData;
        }

        /// <summary>
        /// Marshals to the main thread before checking the flag, so only one alert is queued even
        /// when several events arrive.
        /// </summary>
        private void WeighFillClocksOverviewData_ClockDataChanged(object sender, System.EventArgs e)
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

        private async void AlertMessage()
        {
            string message = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        // Event triggered when the view is unloaded
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.WeighFillClocksOverviewData.ClockDataChanged -= WeighFillClocksOverviewData_ClockDataChanged;
            _ = System.Threading.Tasks.Task.Run(App.WeighFillClocksOverviewData.Unsubscribe).ConfigureAwait(false);
        }

        // Event triggered when the view is loaded
        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.WeighFillClocksOverviewData.ClockDataChanged += WeighFillClocksOverviewData_ClockDataChanged;
            _ = System.Threading.Tasks.Task.Run(App.WeighFillClocksOverviewData.Subscribe).ConfigureAwait(false);
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is WeighFillClockOverviewDataItem clock)
            {
                // The details model must carry the clock index and its addresses before the
                // details page is built, because that constructor reads ClockIndex for its title
                // and subscribes right away.
                App.WeighFillClockDetailsData.ClockIndex = (ushort)clock.Index;
                App.WeighFillClockDetailsData.SetAddresses();
                await Navigation.PushAsync(new WeighFillClockDetails());
                // Clearing the selection raises ItemSelected again with null, which the type check
                // above ignores, and lets the same clock be opened again.
                WeighFillClocksListView.SelectedItem = null;
            }
        }
    }
}
