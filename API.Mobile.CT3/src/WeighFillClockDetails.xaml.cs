/*
 * Shows and edits one weigh-fill clock, bound to the shared App.WeighFillClockDetailsData model,
 * which the overview page points at a clock index before pushing this page. The constructor starts
 * the model's subscription and hooks its ClockDataChanged event. OnDisappearing unhooks the event
 * and unsubscribes, and OnAppearing hooks it again and resubscribes only after that unsubscribe
 * task has finished. Entry fields check and push event counts and preset amounts to the model,
 * tapped time labels open the shared time editor popover, and a button animates the chart in and
 * out.
 */
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using Steema.TeeChart.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class WeighFillClockDetails : BasePage
    {
        /// <summary>
        /// Holds the view model of whichever time editor is open, replaced on each label tap.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;

        /// <summary>
        /// Set on the first ClockDataChanged and never cleared in this class, so the alert and pop
        /// to root happen at most once per page instance.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// Non-null only between OnDisappearing and the next OnAppearing, so OnAppearing can tell a
        /// return to the page from the first appearance.
        /// </summary>
        private System.Threading.Tasks.Task _unsubscribeTask;

        // Constructor
        public WeighFillClockDetails()
        {
            // Runs in the background and is not awaited, so the page builds while the subscription
            // is still being set up.
            _ = System.Threading.Tasks.Task.Run(App.WeighFillClockDetailsData.Subscribe).ConfigureAwait(false);

            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.WeighFillClockDetailsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            PresetPicker.Items.Add(AppResources.Clocks_BaseNoText);
            PresetPicker.Items.Add(AppResources.Clocks_BaseYesText);

            // The index is zero-based, so clock index 0 shows as title plus " 1".
            App.WeighFillClockDetailsData.HeadingText = AppResources.Clocks_WeighFillClocks_ClockDetailsTitle + " " + (App.WeighFillClockDetailsData.ClockIndex + 1);

            BindingContext = App.WeighFillClockDetailsData;

            // Saves the chart's initial height, so the show animation has a target height to grow
            // back to.
            App.WeighFillClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.WeighFillClockDetailsData.GraphShowing = true;

            EventsEntry.Unfocused += EventsEntry_Unfocused;
            PresetEntry.Unfocused += PresetEntry_Unfocused;

            // Subscribed here in the constructor, removed in OnDisappearing and added again in
            // OnAppearing when the page reappears.
            App.WeighFillClockDetailsData.ClockDataChanged += WeighFillClockDetails_ClockDataChanged;
        }

        private void WeighFillClockDetails_ClockDataChanged(object sender, System.EventArgs e)
        {
            // The event may be raised off the UI thread, and the check of the flag runs on the
            // main thread, so two quick events still give only one alert.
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
            // Reads the current house name, so the message names the house whose clock data
            // changed.
            string message = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        // Event triggered when the Show/Hide Graph button is clicked.
        private void ShowGraph_Clicked(object sender, System.EventArgs e)
        {
            // The button stays disabled until the 250 ms animation's finish callback, so a second
            // tap cannot start a competing animation.
            ShowGraphButton.IsEnabled = false;
            App.WeighFillClockDetailsData.GraphShowing = !App.WeighFillClockDetailsData.GraphShowing;

            if (App.WeighFillClockDetailsData.GraphShowing)
            {
                Animation animation = new Animation((d) => ClockChartView.HeightRequest = d, 0, App.WeighFillClockDetailsData.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", animation, 16, 250, null, (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Stores the current height before shrinking to 0, so the next show restores it: a
                // height of 200 animates 200 to 0 now and 0 to 200 later.
                App.WeighFillClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                Animation animation = new Animation((d) => ClockChartView.HeightRequest = d, App.WeighFillClockDetailsData.GraphHeight, 0, Easing.CubicOut);
                ClockChartView.Animate("HideGraph", animation, 16, 250, null, (v, c) =>
                {
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                });
            }
        }

        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrEmpty(EventsEntry.Text))
            {
                // Non-numeric, negative or values above uint.MaxValue are read as 0, so they are
                // dropped by the check below.
                if (!uint.TryParse(EventsEntry.Text, out uint tempValue))
                    tempValue = 0;

                // Accepts 1 through MaxNbrOfEvents; for example, with a maximum of 10, "5" is
                // sent, while "0", "11" or "abc" send nothing.
                if ((tempValue <= App.WeighFillClockDetailsData.MaxNbrOfEvents) && (tempValue != 0))
                {
                    string result = "";
                    try
                    {
                        // added this in for backwards compatibility.  If the mobile server revision is 316 or lower, then assume apply to just the current house.
                        System.Version minVer = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new System.Version(0, 0, 0, 0);
                        if (minVer.Major < 3 || minVer.Revision <= 316) result = "Current House";
                        else result = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");                        
                    }
                    catch { result = "Current House"; }
                    // Any other result, such as Cancel, the empty button or a dismissed sheet,
                    // matches no case and sends nothing.
                    switch(result)
                    {
                        case "Current House":
                            App.WeighFillClockDetailsData.NbrOfEvents.SetValue(tempValue);
                            // The flag passed to SendData is false for the current house and true
                            // for all houses.
                            await App.WeighFillClockDetailsData.NbrOfEvents.SendData(false);
                            break;
                        case "All Houses":
                            App.WeighFillClockDetailsData.NbrOfEvents.SetValue(tempValue);
                            await App.WeighFillClockDetailsData.NbrOfEvents.SendData(true);
                            break;
                    }
                }

                // Cleared whether or not a value was sent, so the entry is empty again after every
                // edit that had text.
                EventsEntry.Text = "";
            }
        }

        private void PresetEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (PresetEntry.Text != string.Empty)
            {
                uint RawValue = 0;
                // Text that is not a whole number returns early and leaves the preset and the text
                // as they are; null text skips the parse and stores 0.
                if (PresetEntry.Text != null && !uint.TryParse(PresetEntry.Text, out RawValue)) return;
                App.WeighFillClockDetailsData.PresetAmount = RawValue;
                // "25" stores 25 and keeps the text, while "0" stores 0 and clears the entry.
                if (RawValue == 0)
                {
                    PresetEntry.Text = "";
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Skipped on the first appearance, because the constructor has already subscribed and
            // hooked the event.
            if (_unsubscribeTask != null)
            {
                App.WeighFillClockDetailsData.ClockDataChanged += WeighFillClockDetails_ClockDataChanged;
                // ContinueWith makes the new Subscribe start only after the Unsubscribe from
                // OnDisappearing has finished, whatever that task's outcome.
                _ = _unsubscribeTask.ContinueWith(t => App.WeighFillClockDetailsData.Subscribe());
                _unsubscribeTask = null;
            }
        }

        // Event triggered when the view is unloaded
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.WeighFillClockDetailsData.ClockDataChanged -= WeighFillClockDetails_ClockDataChanged;
            // The task is kept so that OnAppearing can put the next Subscribe after it.
            _unsubscribeTask = System.Threading.Tasks.Task.Run(App.WeighFillClockDetailsData.Unsubscribe);
        }

        private void OnTimeOnAtLabelTapped(object sender, System.EventArgs e)
        {
            // When the model is not enabled the tap is ignored and no editor opens.
            if (App.WeighFillClockDetailsData.IsEnabled)
            {
                Label label = (Label)sender;
                UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock12;

                // The row item is taken from the third parent up of the tapped label, not from the
                // label's own binding context as the other two handlers do.
                WeighFillClockDetailsDataItem item = (WeighFillClockDetailsDataItem)label.Parent.Parent.Parent.BindingContext;

                // Starts from the 12-hour format and switches to 24-hour only when that clock type
                // is set; on-at times have no seconds, unlike off-at.
                if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24) timeFormat = UnitConverter.TimeFormat.Clock24;

                _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOnAtText, label.Text, "TimeOnAt", timeFormat, item.TimeOnAt, false);
                ClocksTimeEditor.BindingContext = _popoverBindingContext;

                ClocksTimeEditor.IsVisible = true;
            }
        }

        private void OnTimeOffAtLabelTapped(object sender, System.EventArgs e)
        {
            if (App.WeighFillClockDetailsData.IsEnabled)
            {
                Label label = (Label)sender;
                UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;

                WeighFillClockDetailsDataItem item = (WeighFillClockDetailsDataItem)label.BindingContext;

                if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24) timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;

                // Passes "TimeOffAt" and the item's current off time, so the popover edits that
                // field of this row.
                _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOffAtText, label.Text, "TimeOffAt", timeFormat, item.TimeOffAt, true);
                ClocksTimeEditor.BindingContext = _popoverBindingContext;

                ClocksTimeEditor.IsVisible = true;
            }
        }

        private void OnRunForLabelTapped(object sender, System.EventArgs e)
        {
            Label label = (Label)sender;
            // Run-for uses a duration format in hours, minutes and seconds, and unlike the two
            // time handlers it opens the editor whether or not the model is enabled.
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;

            WeighFillClockDetailsDataItem item = (WeighFillClockDetailsDataItem)label.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText, label.Text, "TimeRunFor", timeFormat, item.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;

            ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection lets the same row be tapped again.
            WeighFillClockListView.SelectedItem = null; // unselects the item
        }

        private void EventsEntry_OnCompleted(object sender, System.EventArgs e)
        {
            // on windows phone, after the "OK" is clicked, the keyboard stays up. I want to bring down the keyboard.
            if (Device.RuntimePlatform == "UWP")
            {
                EventsEntry.Unfocus(); 
            }
        }

        private void PresetEntry_OnCompleted(object sender, System.EventArgs e)
        {
            // on windows phone, after the "OK" is clicked, the keyboard stays up. I want to bring down the keyboard.
            if (Device.RuntimePlatform == "UWP")
            {
                PresetEntry.Unfocus();
            }
        }
    }
}
