/*
 * Shows the list of male feed clocks from the shared App.MaleFeedClocksOverviewData model and
 * opens a clock's details page when a row is selected. On each appearance the page starts
 * Subscribe on a background task without awaiting it and attaches a ClockDataChanged handler.
 * OnDisappearing detaches that handler and starts Unsubscribe the same way, so the two always come
 * in pairs. The first ClockDataChanged raised while attached shows an alert naming the current
 * house, then pops to the navigation root. Selecting a row writes the clock index into either the
 * CT2 or the standard details model, chosen by IsCT2, before pushing the matching details page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MaleFeedClocksMain
    {
        /// <summary>
        /// Set on the first ClockDataChanged and never cleared here, so each page instance shows
        /// the alert at most once.
        /// </summary>
        private bool _alreadyCalled;
        public MaleFeedClocksMain()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.MaleFeedClocksOverviewData);

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            
            MaleFeedClocksListView.ItemSelected += OnItemSelected;
            
            App.MaleFeedClocksOverviewData.HeadingText = AppResources.Clocks_MaleFeedClocks_Overview_TitleText;

            BindingContext = App.MaleFeedClocksOverviewData;
        }

        private void MaleFeedClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
            // The flag check and the alert both run on the main thread, so several events raised
            // close together still produce a single alert.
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
            string message = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            App.MaleFeedClocksOverviewData.ClockDataChanged -= MaleFeedClocksOverviewData_ClockDataChanged;
            Task.Run(App.MaleFeedClocksOverviewData.Unsubscribe).ConfigureAwait(false);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Task.Run(App.MaleFeedClocksOverviewData.Subscribe).ConfigureAwait(false);
            App.MaleFeedClocksOverviewData.ClockDataChanged += MaleFeedClocksOverviewData_ClockDataChanged;
        }
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises ItemSelected again with null, and this
            // pattern check turns that into an early return.
            if (!(e.SelectedItem is MaleFeedClockOverviewDataItem selectedItem))
                return;

            if (App.MaleFeedClocksOverviewData.IsCT2)
            {
                // The CT2 details model gets the index and the separate-schedules flag before
                // SetAddresses is called and before its page is built.
                App.MaleFeedClockDetailsCT2Data.ClockIndex = (UInt16)selectedItem.Index;

                App.MaleFeedClockDetailsCT2Data.SeparateFeedSchedules = App.MaleFeedClocksOverviewData.CT2SeparateFeedSchedules;
                App.MaleFeedClockDetailsCT2Data.SetAddresses();

                await Navigation.PushAsync(new MaleFeedClockCT2Details());
            }
            else
            {
                App.MaleFeedClockDetailsData.ClockIndex = (UInt16)selectedItem.Index;

                App.MaleFeedClockDetailsData.SetAddresses();

                await Navigation.PushAsync(new MaleFeedClockDetails());
            }

            // Cleared after the awaited push, so the same row can be tapped again later.
            MaleFeedClocksListView.SelectedItem = null;
        }
    }
}
