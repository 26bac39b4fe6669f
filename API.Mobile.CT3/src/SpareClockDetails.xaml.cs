/*
 * Runs the details page for one spare clock, bound to App.SpareClockDetailsData, with an events
 * entry and a curve picker. The constructor subscribes the model, fills the picker, sets the
 * heading, binding and graph height, and hooks the clock-change and entry handlers. OnDisappearing
 * detaches the change handler and unsubscribes. Both send paths read the mobile server version:
 * when it is new enough, the user picks the target from an action sheet. Otherwise, or on any
 * exception, the change goes to the current house. A clock-data change shows one alert and then
 * leaves the page.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class SpareClockDetails : BasePage
    {
        private ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Set by the first ClockDataChanged and never reset, so this page instance alerts and
        /// navigates at most once.
        /// </summary>
        private bool _alreadyCalled;

        public SpareClockDetails()
        {
            // Subscribe is called on the constructor's thread and not awaited, so only its
            // synchronous part runs before InitializeComponent.
            App.SpareClockDetailsData.Subscribe().ConfigureAwait(false);
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.SpareClockDetailsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // Set up curve picker, needs to happen here to get Settings.Resx, which needs to update on language change
            CurvePicker.Items.Add(Resx.AppResources.Clocks_BaseCurveOffText);
            // Index 0 is the off text and indices 1 to 4 match curve numbers 1 to 4.
            // CurvePicker_OnSelectedIndexChanged relies on this order when it compares the index
            // with CurveNumber.
            CurvePicker.Items.Add("1");
            CurvePicker.Items.Add("2");
            CurvePicker.Items.Add("3");
            CurvePicker.Items.Add("4");
            // Example: ClockIndex 2 gives the localized title followed by 3.
            App.SpareClockDetailsData.HeadingText = $"{Resx.AppResources.Clocks_SpareClocks_ClockDetails_Title} {App.SpareClockDetailsData.ClockIndex + 1}";
            BindingContext = App.SpareClockDetailsData;
            // The XAML height becomes the full graph height that the show animation grows back to.
            App.SpareClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.SpareClockDetailsData.GraphShowing = true;
            EventsEntry.Unfocused += EventsEntry_Unfocused;
            App.SpareClockDetailsData.ClockDataChanged += SpareClockDetails_ClockDataChanged;
        }

        private void SpareClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            //Throw popup this clock is actually a CT2 and then go back
            Device.BeginInvokeOnMainThread(() =>
            {
                // Checked on the main thread, so repeated change events collapse into a single
                // alert.
                if (_alreadyCalled is false)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }

            });

        }

        private async void AlertMessage()
        {
            string alertMessageText = null;
            // If the model now reports a CT2 clock, only this page is popped; any other change
            // shows the current house name and pops to the root page.
            if (App.SpareClockDetailsData.IsCT2)
            {
                alertMessageText = Resx.AppResources.Clocks_CT3ToCT2AlertMessageText;

                await DisplayAlert("Alert", alertMessageText, Resx.AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
            }
            else
            {
                alertMessageText = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;

                await DisplayAlert("Alert", alertMessageText, Resx.AppResources.GenericPopup_OkButtonText);
                await Navigation.PopToRootAsync();
            }


        }

        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled for the 250 ms animation and is re-enabled in the finished
            // callback, so taps cannot overlap.
            ShowGraphButton.IsEnabled = false;
            App.SpareClockDetailsData.GraphShowing = !App.SpareClockDetailsData.GraphShowing;
            if (App.SpareClockDetailsData.GraphShowing)
            {
                var animation = new Animation(v => ClockChartView.HeightRequest = v, 0, App.SpareClockDetailsData.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                animation.Commit(ClockChartView, "ShowGraph", length: 250, finished: (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Saves the current height before shrinking to 0, so the next show returns to the
                // same size.
                App.SpareClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                var animation = new Animation(v => ClockChartView.HeightRequest = v, App.SpareClockDetailsData.GraphHeight, 0, Easing.CubicOut);
                animation.Commit(ClockChartView, "HideGraph", length: 250, finished: (v, c) =>
                {
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                }); ;
            }
        }



        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Empty or null text leaves both the entry and the value untouched.
            if (string.IsNullOrEmpty(EventsEntry.Text))
                return;

            // The parse result is not checked: unparsable text leaves tempValue at 0. That fails
            // the test below, so such text is cleared like an out-of-range value.
            uint.TryParse(EventsEntry.Text, out var tempValue);


            // Example: with a maximum of 10, "5" goes on to the send choice, while "0" or "12"
            // skip straight to clearing the entry.
            if (tempValue <= App.SpareClockDetailsData.MaxNbrOfEvents && tempValue != 0)
            {
                string key = "";
                try
                {
                    System.Version linkedMes = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ??
                                      new System.Version(0, 0, 0, 0);
                    if (linkedMes.Major >= 3 && linkedMes.Revision > 316)
                        key = await DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
                    else
                        key = "Current House";
                }
                catch
                {
                    key = "Current House";
                }

                // Cancel, or any reply other than the two options, matches no case, so nothing is
                // sent. true sends to all houses and false to the current one only.
                switch (key)
                {
                    case "Current House":
                        App.SpareClockDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.SpareClockDetailsData.NbrOfEvents.SendData(false);
                        break;
                    case "All Houses":
                        App.SpareClockDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.SpareClockDetailsData.NbrOfEvents.SendData(true);
                        break;
                }
            }

            // Reached on every path past the empty check, including after a send, so the entry
            // never keeps the typed number.
            EventsEntry.Text = "";
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Undoes the constructor's hook before the model is unsubscribed.
            App.SpareClockDetailsData.ClockDataChanged -= SpareClockDetails_ClockDataChanged;

            Task.Run(App.SpareClockDetailsData.Unsubscribe).ConfigureAwait(false);
        }

        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            if (App.SpareClockDetailsData.IsEnabled is false)
                return;

            var label = (Label)sender;
            // 12-hour editing is the default and switches to 24-hour when the user's clock type is
            // 24-hour.
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            // The label sits three levels below the element whose BindingContext is the row item,
            // so the cast depends on the XAML nesting.
            var dataItem = (SpareClockDetailsDataItem)label.Parent.Parent.Parent.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderOnAtText, label.Text, "TimeOnAt", timeFormat, dataItem.TimeOnAt);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            if (App.SpareClockDetailsData.IsEnabled is false)
                return;
            var label = (Label)sender;
            // Off-at uses the with-seconds formats and passes true, as run-for does; on-at uses
            // the plain 12- or 24-hour formats.
            var timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;
            // This label carries the row item directly as its BindingContext.
            var dataItem = (SpareClockDetailsDataItem)label.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderOffAtText, label.Text, "TimeOffAt", timeFormat, dataItem.TimeOffAt, true);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            // There is no IsEnabled check here, so run-for opens whatever the model's enabled
            // state.
            var label = (Label)sender;

            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            var dataItem = (SpareClockDetailsDataItem)label.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderRunForText, label.Text, "TimeRunFor", timeFormat, dataItem.TimeRunFor, true);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clears the selection so a tapped row does not stay highlighted.
            SpareClockListView.SelectedItem = null;
        }

        /// <summary>
        /// On UWP, Completed forces Unfocus so the events value still goes through
        /// EventsEntry_Unfocused.
        /// </summary>
        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // The Unfocus event does not fire on uwp - https://forums.xamarin.com/discussion/12385/unfocus-event-on-uwp
            if (Device.RuntimePlatform == "UWP")
                EventsEntry.Unfocus();
        }

        private async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // && binds before ||. The handler goes on when the picker is at 0 (off) while a curve
            // is active, or when the index differs from CurveNumber. Example: index 2 with
            // CurveNumber 2 does nothing, and index 0 with CurveActive and CurveNumber 0 still
            // goes on.
            if (App.SpareClockDetailsData.CurveActive && App.SpareClockDetailsData.CurvePickerIndex == 0 ||
                App.SpareClockDetailsData.CurvePickerIndex != (long)(ulong)App.SpareClockDetailsData.CurveNumber.GetValue())
            {
                string key = "";
                try
                {
                    System.Version linkedMes = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ??
                                      new System.Version(0, 0, 0, 0);
                    // Same version rule as the events entry: only a major part of at least 3 and a
                    // revision above 316 offers the all-houses choice.
                    if (linkedMes.Major >= 3 && linkedMes.Revision > 316)
                        key = await DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
                    else
                        key = "Current House";
                }
                catch
                {
                    // Any failure while reading the version or showing the sheet falls back to
                    // sending to the current house.
                    key = "Current House";
                }

                switch (key)
                {
                    case "Current House":
                        await App.SpareClockDetailsData.CurvePickerIndexChanged(false);
                        break;
                    case "All Houses":
                        await App.SpareClockDetailsData.CurvePickerIndexChanged(true);
                        break;
                    default:
                        // Cancel or any unmatched reply puts the picker back on the stored
                        // CurveNumber, using the item order set in the constructor.
                        CurvePicker.SelectedIndex = (int)App.SpareClockDetailsData.CurveNumber.GetValue();
                        break;
                }
            }
        }
    }
}
