/*
 * Runs the detail page for one feeder fill clock and uses the shared
 * App.FeederFillClockDetailsData model as its binding context. The constructor starts the model's
 * subscription, fills the preset picker and hooks the entry and data-change events; OnDisappearing
 * removes those hooks and unsubscribes. The entry and picker handlers check the input and, on
 * newer mobile servers, ask whether to send to the current house or to all houses before calling
 * the model. Tapping a time label opens the ClocksTimeEditor popover with a new view model, and
 * the first ClockDataChanged event shows an alert and returns to the root page.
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
    public partial class FeederFillClockDetails : BasePage
    {
        /// <summary>
        /// Holds the popover view model for the most recent time-label tap; each tap replaces it.
        /// </summary>
        ClocksPopoverViewModel _popoverBindingContext;


        public FeederFillClockDetails()
        {
            // The subscription is started on a worker thread and is not awaited, so the page is
            // built while it is still running.
            Task.Run(App.FeederFillClockDetailsData.Subscribe).ConfigureAwait(false);

            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.FeederFillClockDetailsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;


            // Index 0 is the "No" text and index 1 is the "Yes" text; PresetPicker_IndexChanged
            // compares against the "Yes" text.
            PresetPicker.Items.Add(AppResources.Clocks_BaseNoText);
            PresetPicker.Items.Add(AppResources.Clocks_BaseYesText);

            // ClockIndex counts from zero, so ClockIndex 2 shows a heading ending in " 3".
            App.FeederFillClockDetailsData.HeadingText = AppResources.Clocks_FeederFillClocks_ClockDetailsTitle + " " + (App.FeederFillClockDetailsData.ClockIndex + 1);
            BindingContext = App.FeederFillClockDetailsData;
            // Stores the chart height from the XAML so the first show animation in
            // ShowGraph_Clicked has a target height.
            App.FeederFillClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.FeederFillClockDetailsData.GraphShowing = true;
            EventsEntry.Unfocused += EventsEntry_Unfocused;
            PresetEntry.Unfocused += PresetEntry_Unfocused;

            App.FeederFillClockDetailsData.ClockDataChanged += FeederFillClockDetails_ClockDataChanged;
        }


        /// <summary>
        /// Set once the alert is queued, so further ClockDataChanged events on this page instance
        /// never show a second alert.
        /// </summary>
        bool _alreadyCalled;

        void FeederFillClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, so the check and the alert run on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        async void AlertMessage()
        {
            string alertMessage = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;

            await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
            // Leaves the page after the user dismisses the alert, because the clock data shown
            // here has changed underneath it.
            await Navigation.PopToRootAsync();
        }


        void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled until the animation's finished callback runs, so a second
            // tap cannot start an overlapping animation.
            ShowGraphButton.IsEnabled = false;
            App.FeederFillClockDetailsData.GraphShowing = !App.FeederFillClockDetailsData.GraphShowing;
            if (App.FeederFillClockDetailsData.GraphShowing)
            {
                // Grows the chart from 0 to the stored height over 250 ms at 16 ms steps;
                // IsVisible is set first so the growth can be seen.
                var graphOpenAnimation = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FeederFillClockDetailsData.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", graphOpenAnimation, 16, 250, null, (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Saves the current height before shrinking, so the next show restores this height
                // and not 0.
                App.FeederFillClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                var graphCloseAnimation = new Animation(h => ClockChartView.HeightRequest = h, App.FeederFillClockDetailsData.GraphHeight, 0, Easing.CubicOut);
                ClockChartView.Animate("HideGraph", graphCloseAnimation, 16, 250, null, (v, c) =>
                {
                    // The chart is hidden only after it reaches height 0, so it collapses smoothly
                    // instead of vanishing at once.
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";

                });
            }
        }

        void ResetPreset_Clicked(object sender, EventArgs e)
        {
            App.FeederFillClockDetailsData.ResetPreset = true;

        }



        async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // An empty entry sends nothing and leaves the entry as it is.
            if (string.IsNullOrEmpty(EventsEntry.Text))
            {
                return;
            }
            // Text that is not a non-negative whole number within UInt32 range clears the entry
            // and sends nothing.
            if (!uint.TryParse(EventsEntry.Text, out var tempValue))
            {
                EventsEntry.Text = "";
                return;
            }

            // The accepted range is 1 to MaxNbrOfEvents. For example, with a maximum of 10, "0"
            // and "12" clear the entry, while "5" goes on to be sent.
            if (tempValue > App.FeederFillClockDetailsData.MaxNbrOfEvents ||  tempValue == 0)
            {
                EventsEntry.Text = "";
                return;
            }

            string action = "";
            try
            {
                Version modileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                if (modileServerVersion.Major >= 3 && modileServerVersion.Revision > 316)
                {
                    action = await DisplayActionSheet("Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" });
                }
                else
                {
                    action = "Current House";
                }
            }
            catch
            {
                // If showing the action sheet throws, the change falls back to the current house.
                action = "Current House";
            }
            // "Cancel", or any other result, matches neither case, so nothing is sent, but the
            // entry is still cleared below.
            switch (action)
            {
                case "Current House":
                    // The bool passed to SendData is false for the current house and true for all
                    // houses, matching the action-sheet choices.
                    App.FeederFillClockDetailsData.NbrOfEvents.SetValue(tempValue);
                    await App.FeederFillClockDetailsData.NbrOfEvents.SendData(false);
                    break;
                case "All Houses":
                    App.FeederFillClockDetailsData.NbrOfEvents.SetValue(tempValue);
                    await App.FeederFillClockDetailsData.NbrOfEvents.SendData(true);
                    break;
            }

            EventsEntry.Text = "";
        }

        void PresetPicker_IndexChanged(object sender, EventArgs e)
        {
            App.FeederFillClockDetailsData.SetPresetEnabled(string.Equals(PresetPicker.SelectedItem.ToString(), AppResources.Clocks_BaseYesText));
        }

        void PresetEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // A null Text gets past this check, but TryParse then fails on null and the method
            // returns.
            if (PresetEntry.Text == string.Empty)
            {
                return;
            }
            // Unlike the events entry, text that is not a valid number stays in the entry and is
            // not stored.
            if (!uint.TryParse(PresetEntry.Text, out var tempValue))
            {
                return;
            }
            App.FeederFillClockDetailsData.PresetAmount = tempValue;
            // A value of zero is stored in PresetAmount, and then the entry is cleared.
            if (tempValue == 0)
            {
                PresetEntry.Text = "";
            }

        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is attached only while the page is visible, so index changes made during
            // construction do not call SetPresetEnabled.
            PresetPicker.SelectedIndexChanged += PresetPicker_IndexChanged;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            PresetPicker.SelectedIndexChanged -= PresetPicker_IndexChanged;
            // This handler was attached in the constructor, not in OnAppearing.
            App.FeederFillClockDetailsData.ClockDataChanged -= FeederFillClockDetails_ClockDataChanged;
            Task.Run(App.FeederFillClockDetailsData.Unsubscribe).ConfigureAwait(false);
        }

        void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            if (!App.FeederFillClockDetailsData.IsEnabled)
            {
                return;
            }


            // Taps are ignored while the clock is not enabled.
            var label = (Label)sender;
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            // Reaches the data item through three parent levels of the label, so this depends on
            // how the XAML nests the label; the other tap handlers read label.BindingContext
            // directly.
            var parent = (FeederFillClockDetailsDataItem)label.Parent.Parent.Parent.BindingContext;
            if (UnitConverter.CurrentClockType == ClockType.Clock24)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24;
            }
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOnAtText, label.Text, "TimeOnAt", timeFormat, parent.TimeOnAt, false);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            if (!App.FeederFillClockDetailsData.IsEnabled)
            {
                return;
            }
            var label = (Label)sender;
            // The off-at time is edited with seconds, while the on-at time is edited without them;
            // the 24-hour format replaces this default when that clock type is set.
            var timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;
            var parent = (FeederFillClockDetailsDataItem)label.BindingContext;
            if (UnitConverter.CurrentClockType == ClockType.Clock24)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;
            }
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOffAtText, label.Text, "TimeOffAt", timeFormat, parent.TimeOffAt, true);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        void OnRunForLabelTapped(object sender, EventArgs e)
        {
            var label = (Label)sender;
            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            var parent = (FeederFillClockDetailsDataItem)label.BindingContext;
            // The property name string and the item's current TimeRunFor value tell the popover
            // which value it is editing.
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText, label.Text, "TimeRunFor", timeFormat, parent.TimeRunFor, true);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            // Clearing the selection stops rows from staying highlighted; it also raises
            // ItemSelected again with null.
            FeederFillClockListView.SelectedItem = null;
        }

        void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // On UWP only, pressing Enter removes focus, which runs the Unfocused handler that
            // checks and sends the value.
            if (Device.RuntimePlatform == "UWP")
            {
                EventsEntry.Unfocus();
            }

        }

        void PresetEntry_OnCompleted(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                PresetEntry.Unfocus();
            }

        }

        /// <summary>
        /// Uses the same current-house or all-houses choice and version check as
        /// EventsEntry_Unfocused, then passes the result as a bool to CurvePickerIndexChanged.
        /// </summary>
        async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // && binds tighter than ||: this runs when the curve is active with index 0, or
            // whenever the picked index differs from the stored curve number.
            if (App.FeederFillClockDetailsData.CurveActive && App.FeederFillClockDetailsData.CurvePickerIndex == 0 || App.FeederFillClockDetailsData.CurvePickerIndex != App.FeederFillClockDetailsData.CurveNumber.GetValue())
            {
                string action = "";
                try
                {
                    Version modileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (modileServerVersion.Major >= 3 && modileServerVersion.Revision > 316)
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" });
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
                        await App.FeederFillClockDetailsData.CurvePickerIndexChanged(false);
                        break;
                    case "All Houses":
                        await App.FeederFillClockDetailsData.CurvePickerIndexChanged(true);
                        break;
                }
            }
        }
    }
}
