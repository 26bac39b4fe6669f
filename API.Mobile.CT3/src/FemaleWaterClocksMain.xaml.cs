/*
 * Shows the fill clock overview for the current house and opens a details page for the row the
 * user taps. The page binds to the shared App.FemaleWaterClocksOverviewData. Each time the page
 * appears it adds its change handler and starts Subscribe, and each time it disappears it removes
 * both. The first ClockDataChanged while the page is shown raises an alert naming the current
 * house and then returns to the root page.
 */
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FemaleWaterClocksMain : BasePage
    {
        /// <summary>
        /// Set only once and never cleared, so each page instance shows the change alert at most
        /// one time.
        /// </summary>
        private bool _alreadyCalled;

        public FemaleWaterClocksMain()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.FemaleWaterClocksOverviewData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            FemaleWaterClocksListView.ItemSelected += OnItemSelected;

            App.FemaleWaterClocksOverviewData.HeadingText = AppResources.Clocks_FemaleWaterClocks_Overview_TitleText;
            BindingContext = App.FemaleWaterClocksOverviewData;
        }

        private void FemaleWaterClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
            // The check and the set both run on the main thread, so several changes arriving close
            // together still produce a single alert.
            Device.BeginInvokeOnMainThread(() => {
                if (_alreadyCalled == false)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        private async void AlertMessage()
        {
            string messageString = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", messageString, AppResources.GenericPopup_OkButtonText);
            // Runs only after the user has closed the alert.
            await Navigation.PopToRootAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.FemaleWaterClocksOverviewData.ClockDataChanged -= FemaleWaterClocksOverviewData_ClockDataChanged;
            // Started on a pool task and not awaited, so the page goes on disappearing without
            // waiting for it to finish.
            Task.Run(async () => await App.FemaleWaterClocksOverviewData.Unsubscribe()).ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.FemaleWaterClocksOverviewData.ClockDataChanged += FemaleWaterClocksOverviewData_ClockDataChanged;
            Task.Run(async () => await App.FemaleWaterClocksOverviewData.Subscribe()).ConfigureAwait(false);
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A null selection, as when the row is deselected below, fails this type test and
            // returns without navigating.
            if (!(e.SelectedItem is FemaleWaterClockOverviewDataItem item))
                return;
            App.FemaleWaterClockDetailsData.ClockIndex = (ushort)item.Index;
            // Each opened clock starts on feed day 0, and both indexes are set before SetAddresses
            // is called and before the details page is built.
            App.FemaleWaterClockDetailsData.FeedDayIndex = 0;
            App.FemaleWaterClockDetailsData.SetAddresses();
            await Navigation.PushAsync(new FemaleWaterClockDetails());

            // Manually deselect item.
            FemaleWaterClocksListView.SelectedItem = null;
        }
    }
}
