/*
 * Shows the spare clocks overview for the current house and opens a details page for the tapped
 * clock. The page binds to the shared App.SpareClocksOverviewData model. OnAppearing starts the
 * model's subscription on a background task and hooks list selection and the data-changed event,
 * and OnDisappearing unhooks both before unsubscribing. A data-changed event shows one alert and
 * then pops the navigation stack to the root page.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpareClocksMain : BasePage
    {
        /// <summary>
        /// Set by the first alert and not reset by this page, so one page instance shows at most
        /// one alert.
        /// </summary>
        private bool _alreadyCalled;

        public SpareClocksMain()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.SpareClocksOverviewData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.SpareClocksOverviewData.HeadingText = AppResources.Clocks_SpareClocks_Overview_TitleText;
            BindingContext = App.SpareClocksOverviewData;
        }

        private void SpareClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, so the flag is checked and set only on
            // the UI thread, where the alert must run anyway.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_alreadyCalled == false) //if the CT3 gets disconnected, we would get an infinite loop of popups
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }
        private async void AlertMessage()
        {
            //indicate that we got kicked offline
            string msg = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", msg, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        protected override void OnDisappearing()
        {
            SpareClocksListView.ItemSelected -= OnItemSelected;
            App.SpareClocksOverviewData.ClockDataChanged -= SpareClocksOverviewData_ClockDataChanged;
            base.OnDisappearing();
            Task.Run(App.SpareClocksOverviewData.Unsubscribe).ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Task.Run(App.SpareClocksOverviewData.Subscribe).ConfigureAwait(false);
            SpareClocksListView.ItemSelected += OnItemSelected;
            App.SpareClocksOverviewData.ClockDataChanged += SpareClocksOverviewData_ClockDataChanged;
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as SpareClockOverviewDataItem;

            // Clearing SelectedItem at the end raises ItemSelected again with null, which returns
            // here.
            if (item == null)
                return;
            // The two kinds of details page use separate shared models, so the matching model gets
            // the clock index and its addresses before its page is created.
            if (App.SpareClocksOverviewData.IsCT2)
            {
                App.SpareClockDetailsCT2Data.ClockIndex = (ushort)item.Index;
                App.SpareClockDetailsCT2Data.SetAddresses();
                await Navigation.PushAsync(new SpareClockCT2Details());
            }
            else
            {
                App.SpareClockDetailsData.ClockIndex = (ushort)item.Index;
                App.SpareClockDetailsData.SetAddresses();
                await Navigation.PushAsync(new SpareClockDetails());
            }
            //recycled cells, don't want a random two items selected
            SpareClocksListView.SelectedItem = null;
        }
    }
}
