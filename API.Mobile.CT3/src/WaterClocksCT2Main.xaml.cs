/*
 * Shows the CT2 water clocks overview and opens WaterClockCT2Details for the tapped clock. List
 * selection is hooked once in the constructor. The data-changed event and the model's subscription
 * follow OnAppearing and OnDisappearing. A data-changed event shows one alert and then returns to
 * the root page.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterClocksCT2Main : BasePage
    {
        private bool _alreadyCalled;

        public WaterClocksCT2Main()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.WaterClocksOverviewCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // This is hooked here rather than in OnAppearing, so the handler stays attached for
            // the whole life of this page instance.
            WaterClocksListView.ItemSelected += OnItemSelected;
            App.WaterClocksOverviewCT2Data.HeadingText = API.Mobile.CT3.Resx.AppResources.Clocks_WaterClocks_Overview_TitleText;
            BindingContext = App.WaterClocksOverviewCT2Data;
        }

        private void WaterClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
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
            string msg = API.Mobile.CT3.Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", msg, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.WaterClocksOverviewCT2Data.ClockDataChanged -= WaterClocksOverviewData_ClockDataChanged;
            Task.Run(App.WaterClocksOverviewCT2Data.Unsubscribe).ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.WaterClocksOverviewCT2Data.ClockDataChanged += WaterClocksOverviewData_ClockDataChanged;
            Task.Run(App.WaterClocksOverviewCT2Data.Subscribe).ConfigureAwait(false);
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as WaterClockOverviewCT2DataItem;
            // A null item also arrives when the selection is cleared below.
            if (item == null)
                return;

            App.WaterClockDetailsCT2Data.ClockIndex = (ushort)item.Index;
            // These are set before the details page is built because its constructor subscribes
            // and reads ClockIndex for the heading, so index 0 is titled as clock 1. FeedDayIndex
            // 0 matches that page's starting carousel position of 0.
            App.WaterClockDetailsCT2Data.FeedDayIndex = 0;
            App.WaterClockDetailsCT2Data.SetAddresses();

            await Navigation.PushAsync(new WaterClockCT2Details());

            //recycled cells, don't want a random two items selected
            WaterClocksListView.SelectedItem = null;
        }
    }
}
