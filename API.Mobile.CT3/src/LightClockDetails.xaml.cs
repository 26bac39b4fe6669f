/*
 * Shows and edits one light clock through the shared App.LightClockDetailsData model. The
 * constructor starts a live-update subscription, fills the pickers, sets the heading and hooks the
 * event handlers, and OnDisappearing unhooks them and unsubscribes. Changes to the event count, a
 * relay switch or the curve picker can ask whether to send to the current house or to all houses,
 * then write the value into the model and send it. Tapping a time or dimmer label opens a popover
 * editor by giving it a new binding context and making it visible. A ClockDataChanged event shows
 * one alert and returns to the root page.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public partial class LightClockDetails : BasePage
    {
        /// <summary>
        /// Holds the view model for the time popover; each time-label tap replaces it.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Makes sure the alert and the pop to root run once, even when several ClockDataChanged
        /// events arrive; this page sets it and never clears it.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// Subscribe is started on the thread pool and not awaited, so it can run before or during
        /// InitializeComponent.
        /// </summary>
        public LightClockDetails()
        {
            // Subscribe for star / stop live updates
            System.Threading.Tasks.Task.Run(App.LightClockDetailsData.Subscribe).ConfigureAwait(false);
            // Handles Setting up binding context for this and children views.
            InitializeComponent();
            // The house selector gets the details model, and the selector and disconnect views are
            // handed to BasePage through its properties.
            HouseSelector.BaseDataModels.Add(App.LightClockDetailsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // Set Pickers Item
            CurvePicker.Items.Add(Resx.AppResources.Clocks_BaseCurveOffText);
            CurvePicker.Items.Add("1");
            CurvePicker.Items.Add("2");
            CurvePicker.Items.Add("3");
            CurvePicker.Items.Add("4");
            // The item order is both days, feed day, then non-feed day.
            RunOnDayPicker.Items.Add("Both");
            RunOnDayPicker.Items.Add(Resx.AppResources.Clocks_BaseFeedDayText);
            RunOnDayPicker.Items.Add(Resx.AppResources.Clocks_BaseNonFeedDayText);
            // ClockIndex is zero-based, so the heading number is one more; ClockIndex 0 gives a
            // title ending in " 1".
            App.LightClockDetailsData.HeadingText = Resx.AppResources.Clocks_LightClocks_ClockDetailsTitle + " " +
                                                    (App.LightClockDetailsData.ClockIndex + 1);
            BindingContext = App.LightClockDetailsData;
            // Saves the chart's starting height so the first show animation grows back to it, and
            // marks the chart as showing because it starts visible.
            App.LightClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.LightClockDetailsData.GraphShowing = true;
            // Hook up events 
            EventsEntry.Unfocused += EventsEntry_Unfocused;
            // These three handlers are removed again in OnDisappearing.
            App.LightClockDetailsData.ClockDataChanged += LightClockDetails_ClockDataChanged;
            CurvePicker.SelectedIndexChanged += CurvePicker_OnSelectedIndexChanged;
        }

        /// <summary>
        /// The event may come from a background thread, so the flag check and the alert run on the
        /// main thread.
        /// </summary>
        private void LightClockDetails_ClockDataChanged(object sender, System.EventArgs e)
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

        /// <summary>
        /// The message is the alert text followed by the current house name; after OK the stack
        /// pops to root, which leaves this page.
        /// </summary>
        private async void AlertMessage()
        {
            var message = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// The button stays disabled until the animation's finished callback, so quick taps cannot
        /// start overlapping show and hide animations.
        /// </summary>
        private void ShowGraph_Clicked(object sender, System.EventArgs e)
        {
            ShowGraphButton.IsEnabled = false;
            // Change state
            App.LightClockDetailsData.GraphShowing = !App.LightClockDetailsData.GraphShowing;
            if (App.LightClockDetailsData.GraphShowing)
            {
                // Change to show
                var animateGraph =
                    new Animation(v => ClockChartView.HeightRequest = v, 0, App.LightClockDetailsData.GraphHeight,
                        Easing.CubicIn);
                // The chart is made visible before the animation starts, and its height grows from
                // 0 to the saved GraphHeight over 250 ms in 16 ms frames.
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", animateGraph, 16, 250, finished: (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Change to Hide
                App.LightClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                // The current height is saved before hiding, so the next show returns to this
                // height.
                var animateGraph =
                    new Animation(v => ClockChartView.HeightRequest = v, App.LightClockDetailsData.GraphHeight, 0, Easing.CubicOut);
                ClockChartView.Animate("HideGraph", animateGraph, 16, 250, finished: (v, c) =>
                {
                    // The chart is hidden only after its height has reached 0.
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                });
            }
        }

        /// <summary>
        /// Only a count from 1 up to MaxNbrOfEvents is set and sent; with a maximum of 24, "5" is
        /// sent, while "30" and "0" are dropped. The entry is cleared afterward in every case
        /// except empty text.
        /// </summary>
        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(EventsEntry.Text))
                return;
            // Text that is not a number, is negative or is too large is read as 0, so it is
            // dropped by the check below.
            if (!uint.TryParse(EventsEntry.Text, out var tempValue))
                tempValue = 0;
            if (tempValue <= App.LightClockDetailsData.MaxNbrOfEvents && tempValue != 0)
            {
                string action;
                try
                {
                    var version = (App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new System.Version(0, 0, 0, 0));
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House",
                            "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    // Any exception while getting the version or showing the sheet falls back to
                    // sending to the current house.
                    action = "Current House";
                }
                // Cancel, or any other result, matches no case, so nothing is sent, but the entry
                // is still cleared below.
                switch (action)
                {
                    case "Current House":
                        App.LightClockDetailsData.NbrOfEvents.SetValue(tempValue);
                        // The boolean given to SendData follows the chosen target: false for the
                        // current house, true for all houses.
                        await App.LightClockDetailsData.NbrOfEvents.SendData(false);
                        break;
                    case "All Houses":
                        App.LightClockDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.LightClockDetailsData.NbrOfEvents.SendData(true);
                        break;
                }
            }

            EventsEntry.Text = "";
        }

        protected override void OnDisappearing()
        {
            // Reverses the constructor: it unhooks the handlers and then starts Unsubscribe in the
            // background without awaiting it.
            base.OnDisappearing();
            EventsEntry.Unfocused -= EventsEntry_Unfocused;
            App.LightClockDetailsData.ClockDataChanged -= LightClockDetails_ClockDataChanged;
            CurvePicker.SelectedIndexChanged -= CurvePicker_OnSelectedIndexChanged;
            System.Threading.Tasks.Task.Run(App.LightClockDetailsData.Unsubscribe).ConfigureAwait(false);
        }

        private void OnTimeStartLabelTapped(object sender, System.EventArgs e)
        {
            // Taps are ignored while the clock is disabled, and also when the row has no binding
            // context.
            if (!App.LightClockDetailsData.IsEnabled)
                return;
            var s = (Label) sender;
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            var context = (LightClockDetailsDataItem) s.BindingContext;
            if (context == null)
                return;
            // The default is 12-hour, and a CurrentClockType of 0 switches the editor to 24-hour
            // format.
            if (UnitConverter.CurrentClockType == 0)
                timeFormat = UnitConverter.TimeFormat.Clock24;
            // The popover gets the header text, the label's shown text, the property name
            // "TimeStart", the format and the item's current value.
            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_LightClocks_ClockDetailsHeaderTimeText, s.Text, "TimeStart", timeFormat,
                context.TimeStart, false);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeRiseSetLabelTapped(object sender, System.EventArgs e)
        {
            if (!App.LightClockDetailsData.IsEnabled)
                return;
            var s = (Label) sender;
            // Rise/set times always use 24-hour format, whatever the clock type, and this handler
            // does not check the context for null.
            var timeFormat = UnitConverter.TimeFormat.Clock24;
            var context = (LightClockDetailsDataItem) s.BindingContext;
            _popoverBindingContext = new ClocksPopoverViewModel("Time R/S", s.Text, "TimeRiseSet", timeFormat, context.TimeRiseSet,
                false);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnDimmerPercentageLabelTapped(object sender, System.EventArgs e)
        {
            if (!App.LightClockDetailsData.IsEnabled)
                return;
            var context = (LightClockDetailsDataItem) ((Label) sender).BindingContext;
            // The dimmer editor edits DimmerPercentage within a range of 0 to 100.
            var value = new SingleNumericEditPopoverViewModel<uint>(Resx.AppResources.Clocks_LightClocks_ClockDetailsHeaderDimPercText,
                context.DimmerPercentage, "DimmerPercentage", 0, 100,
                0,
                false);
            SingleNumericEditor.BindingContext = value;
            SingleNumericEditor.IsVisible = true;
        }

        private void EventsEntry_OnCompleted(object sender, System.EventArgs e)
        {
            // On UWP, completing the entry removes focus, so the Unfocused handler sends the
            // value.
            if (Device.RuntimePlatform == "UWP")
                EventsEntry.Unfocus();
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clears the selection so rows do not stay highlighted, since this list is edited
            // through its controls.
            LightClockListView.SelectedItem = null;
        }

        private async void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            var s = (Switch) sender;
            var context = (LightClockDetailsDataItem) s.BindingContext;

            if (context != null && context.RelayOnOff.GetValue() != context.RelayOnOffUI)
            {
                string action;
                try
                {
                    var version = (App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new System.Version(0, 0, 0, 0));
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House",
                            "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        context.RelayOnOff.SetValue(s.IsToggled);
                        await context.RelayOnOff.SendData(false);
                        break;
                    case "All Houses":
                        context.RelayOnOff.SetValue(s.IsToggled);
                        await context.RelayOnOff.SendData(true);
                        break;
                    default:
                        // On cancel, the switch is reset to the stored relay value and nothing is
                        // sent.
                        s.IsToggled = context.RelayOnOff.GetValue();
                        return;
                }
            }
        }

        private async void CurvePicker_OnSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The && binds tighter, so a prompt appears when Off (index 0) is picked while a curve
            // is active, or whenever the index differs from CurveNumber; with CurveNumber 2,
            // picking 3 prompts and picking 2 does not.
            if (App.LightClockDetailsData.CurveActive && App.LightClockDetailsData.CurvePickerIndex == 0 ||
                App.LightClockDetailsData.CurvePickerIndex != (long) App.LightClockDetailsData.CurveNumber.GetValue())
            {
                string action;
                try
                {
                    var version = (App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new System.Version(0, 0, 0, 0));
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House",
                            "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        await App.LightClockDetailsData.CurvePickerIndexChanged(false);
                        break;
                    case "All Houses":
                        await App.LightClockDetailsData.CurvePickerIndexChanged(true);
                        break;
                    default:
                        // On cancel, the picker goes back to the index that matches the stored
                        // curve number.
                        CurvePicker.SelectedIndex = (int) App.LightClockDetailsData.CurveNumber.GetValue();
                        break;
                }
            }
        }
    }
}
