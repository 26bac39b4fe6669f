/*
 * Shows and edits the details of one feed winch clock in CT3 mode, bound to the shared
 * App.FeedWinchDetailsData model. The constructor starts the model subscription and attaches the
 * handlers for the events entry, the clock data and the curve picker. OnDisappearing detaches
 * those handlers and unsubscribes. A new number of events or a new curve goes to the current
 * house. It can go to all houses instead when the gateway's mobile server is new enough and the
 * user picks that. A data change from the model shows one alert and leaves the page, and time
 * labels open the shared ClocksTimeEditor popover.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using Steema.TeeChart;
using Xamarin.Forms.Internals;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Resx;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedWinchDetails : BasePage
    {
        ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Set on the first ClockDataChanged, so the alert and the navigation happen at most once
        /// for this page.
        /// </summary>
        private bool _alreadyCalled;
        public FeedWinchDetails()
        {
            // The subscription starts on the thread pool without waiting, before the page's
            // controls are created.
            Task.Run(App.FeedWinchDetailsData.Subscribe).ConfigureAwait(false);

            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.FeedWinchDetailsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // Picker index 0 means the curve is off, and indexes 1 to 4 match curves 1 to 4; the
            // curve handler compares these indexes against CurveNumber.
            CurvePicker.Items.Add(AppResources.Clocks_BaseCurveOffText);
            CurvePicker.Items.Add("1");
            CurvePicker.Items.Add("2");
            CurvePicker.Items.Add("3");
            CurvePicker.Items.Add("4");

            // The heading adds one to the zero-based ClockIndex, so index 2 reads as clock 3.
            App.FeedWinchDetailsData.HeadingText = AppResources.Clocks_FeedWinchClocks_ClockDetailsTitle + " " + (App.FeedWinchDetailsData.ClockIndex + 1).ToString();

            BindingContext = App.FeedWinchDetailsData;
            // The chart's starting height, kept so the graph can be hidden and later shown again
            // at this size.
            App.FeedWinchDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.FeedWinchDetailsData.GraphShowing = true;

            // These are the same three handlers that OnDisappearing removes.
            EventsEntry.Unfocused += EventsEntry_Unfocused;
            App.FeedWinchDetailsData.ClockDataChanged += FeedWinchDetails_ClockDataChanged;
            CurvePicker.SelectedIndexChanged += CurvePicker_OnSelectedIndexChanged;

        }

        private void FeedWinchDetails_ClockDataChanged(object sender, EventArgs e)
        {
            // Moves the work to the main thread, because the alert and the navigation must run
            // there.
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

            // If ct2 mode
            if (App.FeedWinchDetailsData.IsCT2)
            {
                // In CT2 mode this CT3 page no longer applies, so only this page is popped after
                // the alert.
                alertMessage = AppResources.Clocks_CT3ToCT2AlertMessageText;
                await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
            }

            // If the gateway is no longer connected anymore display the following message. 
            else
            {
                // Otherwise the whole stack is popped back to the root, and the message names the
                // current house.
                alertMessage = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
                await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopToRootAsync();
            }

        }

        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // Stays disabled until the animation finishes, so taps cannot stack overlapping
            // animations.
            ShowGraphButton.IsEnabled = false;

            App.FeedWinchDetailsData.GraphShowing = !App.FeedWinchDetailsData.GraphShowing;

            if (App.FeedWinchDetailsData.GraphShowing == true)
            {
                // Grows the chart from 0 to GraphHeight over 250 ms, at about 16 ms per frame.
                Animation animation = new Animation(h => ClockChartView.HeightRequest = h,
                    0.0d, App.FeedWinchDetailsData.GraphHeight, Easing.CubicIn);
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
                // Saves the height before shrinking, so the next show grows back to it.
                App.FeedWinchDetailsData.GraphHeight = ClockChartView.HeightRequest;
                Animation animation = new Animation(h => ClockChartView.HeightRequest = h,
                    App.FeedWinchDetailsData.GraphHeight, 0.0d, Easing.CubicOut);
                ClockChartView.Animate("HideGraph", animation, 16, 250, null,
                    (v, c) =>
                    {
                        ClockChartView.IsVisible = false;
                        ShowGraphButton.IsEnabled = true;
                        ShowGraphButton.Text = "Show Graph";
                    });
            }
        }

        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Null or empty text is skipped; text that is not a valid number is read as zero and
            // refused below.
            if (string.IsNullOrEmpty(EventsEntry.Text))
            {
                return;
            }

            uint tempValue;
            // Example: with MaxNbrOfEvents 10, "5" goes on to the send choice, while "0", "12" or
            // "abc" skip straight to clearing the entry.
            uint.TryParse(EventsEntry.Text, out tempValue);
            if ((tempValue <= App.FeedWinchDetailsData.MaxNbrOfEvents) && (tempValue != 0))
            {
                var sendTo = "";

                // Try because it will be unavailble earlier than revision 316 and the first change to current house works
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        // Returns the text of the tapped button; Cancel or any other text matches
                        // no case below, so nothing is sent.
                        sendTo = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        sendTo = "Current House";
                    }
                }
                catch
                {
                    // Any exception while reading the version or showing the sheet also sends to
                    // the current house.
                    sendTo = "Current House";
                }

                switch (sendTo)
                {
                    case "Current House":
                        App.FeedWinchDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.FeedWinchDetailsData.NbrOfEvents.SendData(false);
                        break;
                    case "All Houses":
                        // Sets the same value as the current-house case; only the argument to
                        // SendData differs, true here and false above.
                        App.FeedWinchDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.FeedWinchDetailsData.NbrOfEvents.SendData(true);
                        break;
                }
            }
            // The entry is cleared in every case, whether the value was sent, cancelled or
            // refused.
            EventsEntry.Text = "";
        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removes all three handlers added in the constructor, then stops the model
            // subscription that the constructor started.
            EventsEntry.Unfocused -= EventsEntry_Unfocused;
            App.FeedWinchDetailsData.ClockDataChanged -= FeedWinchDetails_ClockDataChanged;
            CurvePicker.SelectedIndexChanged -= CurvePicker_OnSelectedIndexChanged;
            Task.Run(App.FeedWinchDetailsData.Unsubscribe).ConfigureAwait(false);
        }

        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            // Time edits are ignored while the clock is not enabled.
            if (!App.FeedWinchDetailsData.IsEnabled) { return; }
            Label tempSender = (Label)sender;
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12;
            // Unlike the other tap handlers, this one takes the row from the binding context of
            // the label's third ancestor, not from the label itself.
            FeedWinchDetailsDataItem tempBindingContext = (FeedWinchDetailsDataItem)((Element)tempSender.Parent.Parent.Parent).BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24Hour) { format = UnitConverter.TimeFormat.Clock24; }

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOnAtText,
                 tempSender.Text, "TimeOnAt", format, tempBindingContext.TimeOnAt, false);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            if (!App.FeedWinchDetailsData.IsEnabled) { return; }
            Label tempSender = (Label)sender;
            // Off-at uses the formats with seconds, 12-hour or 24-hour by the clock type setting.
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12WithSeconds;
            FeedWinchDetailsDataItem tempBindingContext = (FeedWinchDetailsDataItem)tempSender.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24Hour) { format = UnitConverter.TimeFormat.Clock24WithSeconds; }

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOffAtText,
                 tempSender.Text, "TimeOffAt", format, tempBindingContext.TimeOffAt, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            Label tempSender = (Label)sender;
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.HoursMinutesSeconds;
            // Run-for uses hours, minutes and seconds whatever the clock type, and it is not
            // blocked when the clock is disabled.
            FeedWinchDetailsDataItem tempBindingContext = (FeedWinchDetailsDataItem)tempSender.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText,
                 tempSender.Text, "TimeRunFor", format, tempBindingContext.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection stops rows from staying highlighted and lets the same row be
            // picked again.
            FeedWinchListView.SelectedItem = null;
        }

        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // On UWP, Completed removes focus, so EventsEntry_Unfocused runs and handles the
            // value.
            if (Device.RuntimePlatform == Device.UWP)
            {
                EventsEntry.Unfocus();
            }
        }

        private async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts when the curve is active and Off is picked, or when the picked index differs
            // from the stored CurveNumber; example: with CurveNumber 2, index 3 prompts and index
            // 2 does nothing.
            if ((App.FeedWinchDetailsData.CurveActive == true && App.FeedWinchDetailsData.CurvePickerIndex == 0) || (App.FeedWinchDetailsData.CurvePickerIndex != (long)App.FeedWinchDetailsData.CurveNumber.GetValue()))
            {
                var sendTo = "";

                // Try because it will be unavailble earlier than revision 316 and the first change to current house works
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        sendTo = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        sendTo = "Current House";
                    }
                }
                catch
                {
                    sendTo = "Current House";
                }

                switch (sendTo)
                {
                    case "Current House":
                        await App.FeedWinchDetailsData.CurvePickerIndexChanged(false);
                        break;
                    case "All Houses":
                        await App.FeedWinchDetailsData.CurvePickerIndexChanged(true);
                        break;
                    default:
                        // Cancel or an unknown choice puts the picker back on the stored
                        // CurveNumber, which works as an index because index n shows curve n.
                        CurvePicker.SelectedIndex = (int)App.FeedWinchDetailsData.CurveNumber.GetValue();
                        break;
                }
            }
        }
    }
}
