/*
 * Shows the CT2 fill clock overview for the current house and opens FillClockCT2Details for the
 * row the user taps. The page binds to the shared App.FillClocksOverviewCT2Data. It adds its
 * change handler and starts Subscribe on every appearance and removes both on every disappearance.
 * The first ClockDataChanged while the page is shown raises an alert naming the current house and
 * then returns to the root page.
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
    public partial class FillClocksCT2Main : BasePage
    {
        /// <summary>
        /// Set only once and never cleared, so each page instance shows the change alert at most
        /// one time.
        /// </summary>
        private bool _alreadyCalled;

        public FillClocksCT2Main()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.FillClocksOverviewCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            CT2FillClocksListView.ItemSelected += OnItemSelected;

            App.FillClocksOverviewCT2Data.HeadingText = AppResources.Clocks_FillClocks_Overview_TitleText;
            BindingContext = App.FillClocksOverviewCT2Data;
        }

        private void FeederFillClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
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
            await Navigation.PopToRootAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.FillClocksOverviewCT2Data.ClockDataChanged += FeederFillClocksOverviewData_ClockDataChanged;
            // Started on a pool task and not awaited, so the page does not wait for it to finish.
            Task.Run(async () => await App.FillClocksOverviewCT2Data.Subscribe()).ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.FillClocksOverviewCT2Data.ClockDataChanged -= FeederFillClocksOverviewData_ClockDataChanged;
            Task.Run(async () => await App.FillClocksOverviewCT2Data.Unsubscribe()).ConfigureAwait(false);
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A null selection, as when the row is deselected below, fails this type test and
            // returns without navigating.
            if (!(e.SelectedItem is FillClockOverviewCT2DataItem item))
                return;

            App.FillClockDetailsCT2Data.ClockIndex = (ushort)item.Index;
            // The overview's SeparateSexes setting is copied so the details data matches it, and
            // both fields are set before SetAddresses is called and before the details page is
            // built.
            App.FillClockDetailsCT2Data.SeparateSexes = App.FillClocksOverviewCT2Data.SeparateSexes;
            App.FillClockDetailsCT2Data.SetAddresses();
            await Navigation.PushAsync(new FillClockCT2Details());

            // Manually deselect item.
            CT2FillClocksListView.SelectedItem = null;
        }
    }
}
