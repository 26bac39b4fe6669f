/*
 * Code-behind for a feed clock detail page bound to the shared App.FeedClockDetailsData model. It
 * lets the user edit the number of events, the curve and each row's on, off and run-for times, and
 * collapse or expand a chart. The constructor subscribes the model, fills the curve picker and
 * attaches handlers. OnDisappearing detaches the handlers and unsubscribes, and OnAppearing
 * attaches them again only after such a detach. Event and curve edits can go to the current house
 * or to all houses through the model, and a ClockDataChanged event shows one alert and navigates
 * away.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedClockDetails : BasePage
    {
        /// <summary>
        /// Holds the popover model of the time editor being shown; each tap on a time label
        /// replaces it.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Set on the first ClockDataChanged and never cleared in this class, so a page instance
        /// shows at most one alert even if the event fires several times before navigation
        /// completes.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// True from OnDisappearing until the next OnAppearing. It keeps the first OnAppearing from
        /// attaching handlers again after the constructor has already attached them.
        /// </summary>
        private bool _detached;

        //---------------------------------------------------------------------
        public FeedClockDetails()
        {
            // Subscribe runs on a thread-pool task that is not awaited, so page setup continues
            // while the subscription is still in progress.
            Task.Run( () => App.FeedClockDetailsData.Subscribe()).ConfigureAwait(false);
            InitializeComponent();

            this.HouseSelector.BaseDataModels.Add(App.FeedClockDetailsData);
            this.HouseSelectorView = this.HouseSelector;

            this.DisconnectedView = DisconnectView;

            // Index 0 is the localized off entry and indexes 1 to 4 are the curve numbers, so a
            // picker index equals the curve it selects. CurvePicker_OnSelectedIndexChanged relies
            // on this when it compares against CurveNumber and when it restores SelectedIndex.
            CurvePicker.Items.Add(API.Mobile.CT3.Resx.AppResources.Clocks_BaseCurveOffText);
            CurvePicker.Items.Add("1");
            CurvePicker.Items.Add("2");
            CurvePicker.Items.Add("3");
            CurvePicker.Items.Add("4");

            App.FeedClockDetailsData.HeadingText = API.Mobile.CT3.Resx.AppResources.Clocks_FeedClocks_ClockDetailsTitle;
            BindingContext = App.FeedClockDetailsData;
            // The graph starts expanded, and the chart's requested height is stored as the target
            // that ShowGraph_Clicked animates back to.
            App.FeedClockDetailsData.GraphShowing = true;
            App.FeedClockDetailsData.GraphHeight = this.ClockChartView.HeightRequest;

            EventsEntry.Unfocused += EventsEntry_Unfocused;
            // Every handler attached here is detached in OnDisappearing. These handlers are
            // attached again in OnAppearing if the page reappears.
            App.FeedClockDetailsData.ClockDataChanged += FeedClockDetails_ClockDataChanged;
            CurvePicker.SelectedIndexChanged += this.CurvePicker_OnSelectedIndexChanged;
        }

        //-------------------------------------------------------------------------
        private void FeedClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            // DisplayAlert and navigation touch the UI, so the work is queued on the main thread.
            // The flag is tested and set inside the queued action, so several queued events still
            // produce only one alert.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!this._alreadyCalled)
                {
                    this._alreadyCalled = true;
                    this.AlertMessage();
                }
            });
        }

        //-------------------------------------------------------------------------
        private async void AlertMessage()
        {
            string mess = null;
            // For a CT2 controller only this page is popped. Otherwise the alert names the current
            // house and the whole navigation stack is popped to root.
            if (App.FeedClockDetailsData.IsCT2)
            {
                mess = API.Mobile.CT3.Resx.AppResources.Clocks_CT3ToCT2AlertMessageText;
                await this.DisplayAlert("Alert", mess, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
                await this.Navigation.PopAsync();
            }
            else
            {
                mess = API.Mobile.CT3.Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
                await this.DisplayAlert("Alert", mess, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
                await this.Navigation.PopToRootAsync();
            }
        }
        //---------------------------------------------------------------------
        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            this.ShowGraphButton.IsEnabled = false;
            // The flag is toggled first and the branch then reads the new state, so true means the
            // chart is growing from zero height.
            App.FeedClockDetailsData.GraphShowing = !App.FeedClockDetailsData.GraphShowing;
            if (App.FeedClockDetailsData.GraphShowing)
            {
                this.ClockChartView.IsVisible = true;
                // Animates HeightRequest from 0 to the saved height over 250 ms in 16 ms steps.
                // IsVisible is set beforehand so the growth can be seen.
                var animation = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FeedClockDetailsData.GraphHeight, Easing.CubicIn);
                this.ClockChartView.Animate("ShowGraph", animation, 16, 250);
                this.ShowGraphButton.Text = "Hide Graph";
            }
            else
            {
                // The current height is saved before collapsing so the next expand restores it.
                // IsVisible is cleared only in the finished callback, so the shrink stays on
                // screen until it ends.
                App.FeedClockDetailsData.GraphHeight = this.ClockChartView.HeightRequest;
                var animation = new Animation(h => ClockChartView.HeightRequest = h, App.FeedClockDetailsData.GraphHeight, 0, Easing.CubicOut);
                this.ClockChartView.Animate("HideGraph", animation, 16, 250, null, (v, c) => ClockChartView.IsVisible = false);
                this.ShowGraphButton.Text = "Show Graph";
            }
            this.ShowGraphButton.IsEnabled = true;
        }

        //---------------------------------------------------------------------
        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Empty text sends nothing. Text that fails the uint parse, such as letters or a minus
            // sign, clears the entry. A parsed value is sent only within 1 to MaxNbrOfEvents; with
            // a maximum of 10, 0 and 11 are dropped and 5 is sent. Every path that reaches the end
            // clears the entry.
            if ( string.IsNullOrEmpty(this.EventsEntry.Text) )
            {
                return;
            }
            if (!uint.TryParse(this.EventsEntry.Text, out var tempValue))
            {
                this.EventsEntry.Text = "";
                return;
            }
            if (tempValue <= App.FeedClockDetailsData.MaxNbrOfEvents && tempValue != 0)
            {
                string results = "";
                try
                {
                    Version testver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (testver.Major >= 3 && testver.Revision > 316)
                    {
                        results = await this.DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
                    }
                    else
                    {
                        results = "Current House";
                    }
                }
                catch
                {
                    results = "Current House";
                }

                // Cancel returns a string that matches neither case, so nothing is sent, but the
                // entry is still cleared below.
                switch (results)
                    {
                        case "Current House":
                            // The value is set on the model before SendData, whose argument is
                            // false here and true for the all-houses case.
                            App.FeedClockDetailsData.NbrOfEvents.SetValue(tempValue);
                            await App.FeedClockDetailsData.NbrOfEvents.SendData(false);
                            break;
                        case "All Houses":
                            App.FeedClockDetailsData.NbrOfEvents.SetValue(tempValue);
                            await App.FeedClockDetailsData.NbrOfEvents.SendData(true);
                            break;
                    }
            }
            this.EventsEntry.Text = "";
        }
        //---------------------------------------------------------------------
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Skipped on the first appearance, because the constructor has already attached the
            // handlers and subscribed. Attaching them again would run each handler twice per
            // event.
            if (this._detached)
            {
                this._detached = false;
                EventsEntry.Unfocused += EventsEntry_Unfocused;
                App.FeedClockDetailsData.ClockDataChanged += FeedClockDetails_ClockDataChanged;
                CurvePicker.SelectedIndexChanged += this.CurvePicker_OnSelectedIndexChanged;
                Task.Run( () => App.FeedClockDetailsData.Subscribe()).ConfigureAwait(false);
            }
        }

        //---------------------------------------------------------------------
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            this._detached = true;

            EventsEntry.Unfocused -= EventsEntry_Unfocused;
            App.FeedClockDetailsData.ClockDataChanged -= FeedClockDetails_ClockDataChanged;
            CurvePicker.SelectedIndexChanged -= this.CurvePicker_OnSelectedIndexChanged;
            // Unsubscribe is started without being awaited, the same way Subscribe is started in
            // the constructor and in OnAppearing.
            Task.Run( () => App.FeedClockDetailsData.Unsubscribe()).ConfigureAwait(false);
        }

        /// <summary>
        /// Each time label opens the shared ClocksTimeEditor with a new popover model. That model
        /// holds a header, the label's current text, the name of the edited field, a time format
        /// and the row's current value. The on-at editor uses a format without seconds and passes
        /// false last, while the off-at and run-for editors use formats with seconds and pass true.
        /// </summary>
        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock12;
            // The label's BindingContext is the row item of the clock list, and the cast assumes
            // that.
            var cbindingContext = ((FeedClockDetailsDataItem)label.BindingContext);

            // The 12-hour format is the default; only the global 24-hour clock setting switches
            // it.
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24;
            }

            this._popoverBindingContext = new ClocksPopoverViewModel(API.Mobile.CT3.Resx.AppResources.Clocks_BaseHeaderOnAtText,
                                                                     label.Text,
                                                                     "TimeOnAt",
                                                                     timeFormat,
                                                                     cbindingContext.TimeOnAt,
                                                                     false);

            this.ClocksTimeEditor.BindingContext = this._popoverBindingContext;
            this.ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;
            FeedClockDetailsDataItem cbindingContext = ((FeedClockDetailsDataItem)label.BindingContext);

            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;
            }

            this._popoverBindingContext = new ClocksPopoverViewModel(API.Mobile.CT3.Resx.AppResources.Clocks_BaseHeaderOffAtText,
                                                                     label.Text,
                                                                     "TimeOffAt",
                                                                     timeFormat,
                                                                     cbindingContext.TimeOffAt,
                                                                     true);

            this.ClocksTimeEditor.BindingContext = this._popoverBindingContext;
            this.ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection is cleared at once so rows do not stay highlighted.
            this.FeedClocksListView.SelectedItem = null;
        }

        private void OnRunForLabelTapped(object sender , EventArgs e)
        {
            Label label = (Label)sender;
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            FeedClockDetailsDataItem cbindingContext = ((FeedClockDetailsDataItem)label.BindingContext);

            this._popoverBindingContext = new ClocksPopoverViewModel(API.Mobile.CT3.Resx.AppResources.Clocks_BaseHeaderRunForText,
                                                                     label.Text,
                                                                     "TimeRunFor",
                                                                     timeFormat,
                                                                     cbindingContext.TimeRunFor,
                                                                     true);

            this.ClocksTimeEditor.BindingContext = this._popoverBindingContext;
            this.ClocksTimeEditor.IsVisible = true;
        }

        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // On UWP, Completed removes focus itself, which raises Unfocused and so runs the
            // validation and send logic in EventsEntry_Unfocused.
            if(Device.RuntimePlatform == "UWP")
            {
                this.EventsEntry.Unfocus();
            }
        }

        private async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts when the picker index differs from the stored curve number, or when off (index
            // 0) is picked while a curve is active. For example, with stored curve 2, picking 3
            // gives 3 != 2, so the change is offered.
            if ( (App.FeedClockDetailsData.CurveActive && App.FeedClockDetailsData.CurvePickerIndex == 0)
                 || App.FeedClockDetailsData.CurvePickerIndex != App.FeedClockDetailsData.CurveNumber.GetValue())
            {
                string results = "";
                try
                {
                    Version testver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (testver.Major >= 3 && testver.Revision > 316)
                    {
                        results = await this.DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
                    }
                    else
                    {
                        results = "Current House";
                    }
                }
                catch
                {
                    results = "Current House";
                }

                switch (results)
                {
                    case "Current House":
                        await App.FeedClockDetailsData.CurvePickerIndexChanged(false);
                        break;
                    case "All Houses":
                        await App.FeedClockDetailsData.CurvePickerIndexChanged(true);
                        break;
                    default:
                        // Cancel or any other result puts the picker back to the stored curve
                        // number, using the mapping where the index equals the curve number.
                        this.CurvePicker.SelectedIndex = (int)App.FeedClockDetailsData.CurveNumber.GetValue();
                        break;
                }
            }
        }
    }
}
