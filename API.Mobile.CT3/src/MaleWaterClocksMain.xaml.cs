/*
 * Shows the list of male water clocks from the shared App.MaleWaterClocksOverviewData model and
 * opens the details page for the selected clock. Each appearance starts Subscribe on an unawaited
 * background task and attaches a ClockDataChanged handler, and OnDisappearing undoes both. The
 * first change event while attached shows an alert naming the current house and then pops to the
 * navigation root. A selection sets the clock index and resets the feed-day index on the shared
 * details model before the details page is pushed.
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
    public partial class MaleWaterClocksMain
    {
        /// <summary>
        /// Set on the first ClockDataChanged and never cleared here, so each page instance shows
        /// the alert at most once.
        /// </summary>
        private bool _alreadyCalled;
        public MaleWaterClocksMain()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.MaleWaterClocksOverviewData);

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            
            MaleWaterClocksListView.ItemSelected += OnItemSelected;
            
            App.MaleWaterClocksOverviewData.HeadingText = AppResources.Clocks_MaleWaterClocks_Overview_TitleText;

            BindingContext = App.MaleWaterClocksOverviewData;
        }

        private void MaleWaterClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
            // The check-and-set and the alert run on the main thread, so events raised close
            // together still yield one alert.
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

            App.MaleWaterClocksOverviewData.ClockDataChanged -= MaleWaterClocksOverviewData_ClockDataChanged;
            Task.Run(App.MaleWaterClocksOverviewData.Unsubscribe).ConfigureAwait(false);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Task.Run(App.MaleWaterClocksOverviewData.Subscribe).ConfigureAwait(false);
            App.MaleWaterClocksOverviewData.ClockDataChanged += MaleWaterClocksOverviewData_ClockDataChanged;
        }
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises ItemSelected again with null, and this check
            // returns early on it.
            if (!(e.SelectedItem is MaleWaterClockOverviewDataItem selectedItem))
                return;

            App.MaleWaterClockDetailsData.ClockIndex = (UInt16)selectedItem.Index;
            // Resets the details model to the feed-day tab, matching the carousel's starting
            // position of 0 on a newly created details page.
            App.MaleWaterClockDetailsData.FeedDayIndex = 0;
            App.MaleWaterClockDetailsData.SetAddresses();
            
            await Navigation.PushAsync(new MaleWaterClockDetails());

            // Cleared after the awaited push, so the same row can be tapped again later.
            MaleWaterClocksListView.SelectedItem = null;
            
        }
    }
}
