/*
 * Shows and edits the details of one feed winch clock in CT2 mode, with the shared
 * App.FeedWinchDetailsCT2Data model as the binding context for the whole page. The constructor
 * starts the model's subscription, and OnDisappearing stops it. OnAppearing starts it again only
 * after the page has disappeared, and the ClockDataChanged handler is attached and detached
 * alongside it. A data change shows one alert and then leaves the page. Time labels open the
 * shared ClocksTimeEditor popover with a new view model, and the events entry checks and sends its
 * value when focus leaves it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Resx;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedWinchCT2Details : BasePage
    {
        /// <summary>
        /// Set on the first ClockDataChanged, so the alert and the navigation run at most once for
        /// this page instance, even when several changes arrive before the page is gone.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// True between OnDisappearing and the next OnAppearing; it keeps the first OnAppearing
        /// from subscribing a second time on top of the constructor's subscription.
        /// </summary>
        private bool _hasDisappeared;
        ClocksPopoverViewModel _popoverBindingContext;

        public FeedWinchCT2Details()
        {
            // Starts the model subscription on the thread pool without waiting for it, so the page
            // is built while it runs.
            Task.Run(App.FeedWinchDetailsCT2Data.Subscribe).ConfigureAwait(false);

            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.FeedWinchDetailsCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // ClockIndex is zero based, so index 0 is shown as clock 1.
            App.FeedWinchDetailsCT2Data.HeadingText = AppResources.Clocks_FeedWinchClocks_ClockDetailsTitle + " " + (App.FeedWinchDetailsCT2Data.ClockIndex + 1).ToString();
            BindingContext = App.FeedWinchDetailsCT2Data;
            // Records the chart's starting height as the size to grow back to when the graph is
            // shown again.
            App.FeedWinchDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
            App.FeedWinchDetailsCT2Data.GraphShowing = true;

            App.FeedWinchDetailsCT2Data.ClockDataChanged += FeedWinchDetails_ClockDataChanged;

            EventsEntry.Unfocused += EventsEntry_Unfocused;
        }
        
        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // Stays disabled until the animation's finished callback runs, so a second tap cannot
            // start an overlapping animation.
            ShowGraphButton.IsEnabled = false;

            App.FeedWinchDetailsCT2Data.GraphShowing = !App.FeedWinchDetailsCT2Data.GraphShowing;

            if (App.FeedWinchDetailsCT2Data.GraphShowing == true)
            {
                // Grows HeightRequest from 0 to the stored GraphHeight over 250 ms, updated about
                // every 16 ms; the chart is made visible first so the growth can be seen.
                Animation animation = new Animation(h => ClockChartView.HeightRequest = h,
                    0.0d, App.FeedWinchDetailsCT2Data.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", animation, 16, 250, null,
                    (v, c) =>
                    {
                        ShowGraphButton.Text = "Hide Graph";
                        ShowGraphButton.IsEnabled = true;
                    });
            }
            else
            {
                // Stores the current height before shrinking, so the next show restores the same
                // size.
                App.FeedWinchDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
                Animation animation = new Animation(h => ClockChartView.HeightRequest = h,
                    App.FeedWinchDetailsCT2Data.GraphHeight, 0.0d, Easing.CubicOut);
                ClockChartView.Animate("HideGraph", animation, 16, 250, null,
                    (v, c) =>
                    {
                        ClockChartView.IsVisible = false;
                        ShowGraphButton.IsEnabled = true;
                        ShowGraphButton.Text = "Show Graph";
                    });
            }
        }

        private void FeedWinchDetails_ClockDataChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, and the alert and the navigation must run
            // on the main thread.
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
            string alertMessage = null;

            //make sure that this clock isn't in ct3 mode
            if (App.FeedWinchDetailsCT2Data.IsCT3)
            {
                // The clock has switched to CT3 mode, so only this page is popped after the alert.
                alertMessage = AppResources.Clocks_CT2ToCT3AlertMessageText;
                await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
            }

            // If the gateway is no longer connected anymore display the following message. 
            else
            {
                // Any other change appends the current house name to the message and pops the
                // whole navigation stack back to the root page.
                alertMessage = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
                await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopToRootAsync();
            }
        }

        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Only an empty string is skipped here; a null or non-numeric text gives zero and
            // is refused below.
            if (EventsEntry.Text == string.Empty)
            {
                return;
            }

            // Example: with MaxNbrOfEvents 10, "5" is set, sent with SendData(false) and left in
            // the entry, while "12" or "0" clears the entry without sending anything.
            uint.TryParse(EventsEntry.Text, out uint tempValue);
            if ((tempValue <= App.FeedWinchDetailsCT2Data.MaxNbrOfEvents) && (tempValue != 0))
            {
                App.FeedWinchDetailsCT2Data.NbrOfEvents.SetValue(tempValue);
                await App.FeedWinchDetailsCT2Data.NbrOfEvents.SendData(false);
            }
            else
            {
                EventsEntry.Text = "";
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_hasDisappeared)
            {
                _hasDisappeared = false;
                Task.Run(App.FeedWinchDetailsCT2Data.Subscribe).ConfigureAwait(false);
                // Puts back the handler that OnDisappearing removed.
                App.FeedWinchDetailsCT2Data.ClockDataChanged += FeedWinchDetails_ClockDataChanged;
            }
        }

        protected override void OnDisappearing()
        {
            _hasDisappeared = true;

            // The handler is detached before unsubscribing, so changes raised while the page is
            // hidden do not trigger the alert.
            App.FeedWinchDetailsCT2Data.ClockDataChanged -= FeedWinchDetails_ClockDataChanged;

            base.OnDisappearing();

            Task.Run(App.FeedWinchDetailsCT2Data.Unsubscribe).ConfigureAwait(false);
        }

        private void OnTimeStartLabelTapped(object sender, EventArgs e)
        {
            Label tempSender = (Label)sender;
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12;
            FeedWinchDetailsCT2DataItem tempBindingContext = (FeedWinchDetailsCT2DataItem)tempSender.BindingContext;

            // The 24-hour setting switches the editor to the 24-hour format; otherwise it keeps
            // the 12-hour one.
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24Hour) { format = UnitConverter.TimeFormat.Clock24; }

            // The popover gets the header, the label's current text, the name of the property to
            // edit, the format and the row's current TimeStart; the row comes from the tapped
            // label's own binding context.
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseStartText,
                 tempSender.Text, "TimeStart", format, tempBindingContext.TimeStart, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            Label tempSender = (Label)sender;
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.HoursMinutesSeconds;
            FeedWinchDetailsCT2DataItem tempBindingContext = (FeedWinchDetailsCT2DataItem)tempSender.BindingContext;

            // Run-for durations always use hours, minutes and seconds, whatever the clock type.
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText,
                 tempSender.Text, "TimeRunFor", format, tempBindingContext.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection keeps rows from staying highlighted and lets the same row be
            // selected again.
            FeedWinchClockListView.SelectedItem = null;
        }

        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // Only on UWP does Completed take focus away, which then runs EventsEntry_Unfocused to
            // check and send the value.
            if (Device.RuntimePlatform == Device.UWP)
            {
                EventsEntry.Unfocus();
            }
        }
    }
}
