/*
 * Drives a detail page for one feed clock. The constructor subscribes the shared
 * App.FemaleFeedClockDetailsData model, binds the page to it and hooks its ClockDataChanged and
 * ScheduleChanged events; OnDisappearing unhooks them before unsubscribing. User edits flow from
 * the page into that model: day taps toggle one bit of the Week1Days or Week2Days mask, and the
 * events entry and curve picker validate their input. Each change is sent with SendData or
 * CurvePickerIndexChanged, whose flag picks the current house (false) or all houses (true). Time
 * labels open a shared ClocksTimeEditor popover, week-1 edits and schedule events recolor today's
 * week-1 cell, and a clock-data change shows one alert and leaves the page.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class FemaleFeedClockDetails : BasePage
    {
        /// <summary>
        /// Set on the first ClockDataChanged so that later raises on the same page instance show no
        /// further alert and start no second navigation.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// Holds the view model most recently given to ClocksTimeEditor; each time-label tap
        /// replaces it with a new one.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;

        /// <summary>
        /// Order matters here: the house-selector registration and the graph height read need the
        /// controls created by InitializeComponent, and the model and picker handlers are hooked
        /// last, after BindingContext is set.
        /// </summary>
        public FemaleFeedClockDetails()
        {
            // Subscribe runs on a thread-pool task that is not awaited, so the page builds while
            // the subscription proceeds in the background.
            Task.Run(() => App.FemaleFeedClockDetailsData.Subscribe()).ConfigureAwait(false);
            InitializeComponent();
            // Registers the model with the house selector, then hands the selector and the
            // disconnect view to the BasePage members that hold them.
            HouseSelector.BaseDataModels.Add(App.FemaleFeedClockDetailsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // Only standard houses get curve choices. Index 0 is the off text and indexes 1 to 4
            // stand for curves 1 to 4, which CurvePicker_OnSelectedIndexChanged compares with
            // CurveNumber. Other houses hide the picker and its label.
            if (ProgramType.CurrentHouse.IsStandard)
            {
                CurvePicker.Items.Add(AppResources.Clocks_BaseCurveOffText);
                CurvePicker.Items.Add("1");
                CurvePicker.Items.Add("2");
                CurvePicker.Items.Add("3");
                CurvePicker.Items.Add("4");
            }
            else
            {
                CurvePicker.IsVisible = false;
                CurveLabel.IsVisible = false;
            }
            // ClockIndex is zero-based, so clock index 2 shows the title followed by 3.
            App.FemaleFeedClockDetailsData.HeadingText = $"{AppResources.Clocks_FemaleFeedClocks_ClockDetailsTitle} {(App.FemaleFeedClockDetailsData.ClockIndex + 1)}";
            BindingContext = App.FemaleFeedClockDetailsData;
            // Captures the XAML height as the size the show animation grows back to; GraphShowing
            // starts true, so the first button press hides the graph.
            App.FemaleFeedClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.FemaleFeedClockDetailsData.GraphShowing = true;
            App.FemaleFeedClockDetailsData.ClockDataChanged += FemaleFeedClockDetails_ClockDataChanged;
            App.FemaleFeedClockDetailsData.ScheduleChanged += FemaleFeedClockDetails_ScheduleChanged;
            CurvePicker.SelectedIndexChanged += CurvePicker_OnSelectedIndexChanged;
            EventsEntry.Unfocused += EventsEntry_Unfocused;
        }

        /// <summary>
        /// Toggles the chart with a 250 ms height animation at 16 ms per frame. The button stays
        /// disabled until the animation's finish callback re-enables it, so a second press cannot
        /// start an overlapping animation or flip GraphShowing mid-run.
        /// </summary>
        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            ShowGraphButton.IsEnabled = false;
            App.FemaleFeedClockDetailsData.GraphShowing = !App.FemaleFeedClockDetailsData.GraphShowing;

            if (App.FemaleFeedClockDetailsData.GraphShowing)
            {
                // Grows HeightRequest from 0 to the stored GraphHeight; the view is made visible
                // first so the growth can be seen.
                var animation = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FemaleFeedClockDetailsData.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;

                ClockChartView.Animate("ShowGraph", animation, 16, 250, null, (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });

            }
            else
            {
                // Stores the current height before shrinking to 0, so the next show restores the
                // same size even if layout changed it.
                App.FemaleFeedClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                var animation = new Animation(h => ClockChartView.HeightRequest = h, App.FemaleFeedClockDetailsData.GraphHeight, 0, Easing.CubicOut);

                ClockChartView.Animate("HideGraph", animation, 16, 250, null, (v, c) =>
                {
                    // The chart is hidden only after its height reaches 0, so the collapse stays
                    // visible.
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                });
            }
        }

        /// <summary>
        /// Marshals to the main thread, where DisplayAlert and navigation must run. Testing and
        /// setting the flag there, on a single thread, means two raises cannot both pass the check.
        /// </summary>
        private void FemaleFeedClockDetails_ClockDataChanged(object sender, EventArgs e)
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
        /// Tells the user the clock data changed, then leaves. For a CT2 clock it pops only this
        /// page; otherwise it appends the current house's full name to the message and returns to
        /// the navigation root. Navigation waits until the alert is dismissed.
        /// </summary>
        private async void AlertMessage()
        {
            string alertMessage = null;

            if (App.FemaleFeedClockDetailsData.IsCT2)
            {
                alertMessage = AppResources.Clocks_CT3ToCT2AlertMessageText;

                await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
            }
            else
            {
                alertMessage = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;

                await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Validates and sends the event count when the entry loses focus. Empty text is ignored.
        /// Text that is not an unsigned integer, such as "-1" or "abc", or a value outside 1 to
        /// MaxNbrOfEvents, is cleared without sending. With MaxNbrOfEvents 6, "0" and "7" are
        /// cleared and "4" is sent.
        /// </summary>
        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (String.IsNullOrEmpty(EventsEntry.Text))
            {
                return;
            }

            if (!uint.TryParse(EventsEntry.Text, out var tempValue))
            {
                EventsEntry.Text = "";
                return;
            }

            if (tempValue > App.FemaleFeedClockDetailsData.MaxNbrOfEvents || tempValue == 0)
            {
                EventsEntry.Text = "";
                return;
            }

            string sendOption = "";
            try
            {
                var vers = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                if (vers.Major >= 3 && vers.Revision > 316)
                {
                    sendOption = await DisplayActionSheet("Send Change To:", "Cancel", "",
                        new string[] { "Current House", "All Houses" });
                }
                else
                {
                    sendOption = "Current House";
                }
            }
            catch
            {
                sendOption = "Current House";
            }

            // Cancel or a dismissed sheet returns neither option and lands in default, so nothing
            // is set or sent; the entry is still cleared below.
            switch (sendOption)
            {
                case "Current House":
                    // SetValue stores the value on the model and SendData pushes it, with false
                    // meaning the current house and true all houses.
                    App.FemaleFeedClockDetailsData.NbrOfEvents.SetValue(tempValue);
                    await App.FemaleFeedClockDetailsData.NbrOfEvents.SendData(false);
                    break;
                case "All Houses":
                    App.FemaleFeedClockDetailsData.NbrOfEvents.SetValue(tempValue);
                    await App.FemaleFeedClockDetailsData.NbrOfEvents.SendData(true);
                    break;
                default:
                    break;
            }

            // The entry is cleared on every path that gets this far, so it only ever holds new
            // input.
            EventsEntry.Text = "";
            return;
        }

        /// <summary>
        /// Unhooks the model and picker handlers before unsubscribing, so events raised during
        /// teardown do not reach this page; the unsubscribe runs on a thread-pool task that is not
        /// awaited.
        /// </summary>
        protected override void OnDisappearing()
        {
            App.FemaleFeedClockDetailsData.ClockDataChanged -= FemaleFeedClockDetails_ClockDataChanged;
            App.FemaleFeedClockDetailsData.ScheduleChanged -= FemaleFeedClockDetails_ScheduleChanged;
            CurvePicker.SelectedIndexChanged -= CurvePicker_OnSelectedIndexChanged;
            base.OnDisappearing();
            Task.Run(() => App.FemaleFeedClockDetailsData.Unsubscribe()).ConfigureAwait(false);
        }

        /// <summary>
        /// Opens the time editor for a row's on time and does nothing while the clock is disabled.
        /// The format follows the app's clock type without seconds, and the popover is built with
        /// shouldShowAlertMessage false.
        /// </summary>
        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            if (!App.FemaleFeedClockDetailsData.IsEnabled)
            {
                return;
            }

            var tappedLabel = (Label)sender;

            var timeFormat = UnitConverter.TimeFormat.Clock12;

            // The row item is read from the BindingContext three parents above the label, so this
            // cast depends on how the label is nested in the list item template; changing that
            // layout breaks it.
            var viewData =
                (FemaleFeedClockDetailsDataItem)tappedLabel.Parent.Parent.Parent.BindingContext;

            if (UnitConverter.CurrentClockType == ClockType.Clock24Hr)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24;
            }

            // The string names the row property the editor targets; the label text and the row's
            // current value seed it.
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOnAtText, tappedLabel.Text, "TimeOnAt", timeFormat, viewData.TimeOnAt, shouldShowAlertMessage: false);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Works like the on-time tap, but the format includes seconds, the row item comes from the
        /// label's own BindingContext, and the popover keeps its default alert setting.
        /// </summary>
        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            if (!App.FemaleFeedClockDetailsData.IsEnabled)
            {
                return;
            }

            var tappedLabel = (Label)sender;

            var timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;

            var viewData =
                (FemaleFeedClockDetailsDataItem)tappedLabel.BindingContext;

            if (UnitConverter.CurrentClockType == ClockType.Clock24Hr)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;
            }

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOffAtText, tappedLabel.Text, "TimeOffAt", timeFormat, viewData.TimeOffAt);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Opens the editor for a row's run-for duration. Unlike the two time taps, it does not
        /// check IsEnabled and always uses hours-minutes-seconds, whatever the clock type.
        /// </summary>
        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            var tappedLabel = (Label)sender;

            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;

            var viewData =
                (FemaleFeedClockDetailsDataItem)tappedLabel.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText, tappedLabel.Text, "TimeRunFor", timeFormat, viewData.TimeRunFor);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Colors today's week-1 cell green when its model field is "X" and red otherwise. Only
        /// today's cell is recolored, and week-2 cells are never touched.
        /// </summary>
        private void HighlightCurDay()
        {
            DateTime curDate = DateTime.Today;

            switch (curDate.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    Sunday1.BackgroundColor = App.FemaleFeedClockDetailsData.Sunday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
                case DayOfWeek.Monday:
                    Monday1.BackgroundColor = App.FemaleFeedClockDetailsData.Monday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
                case DayOfWeek.Tuesday:
                    Tuesday1.BackgroundColor = App.FemaleFeedClockDetailsData.Tuesday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
                case DayOfWeek.Wednesday:
                    Wednesday1.BackgroundColor = App.FemaleFeedClockDetailsData.Wednesday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
                case DayOfWeek.Thursday:
                    Thursday1.BackgroundColor = App.FemaleFeedClockDetailsData.Thursday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
                case DayOfWeek.Friday:
                    Friday1.BackgroundColor = App.FemaleFeedClockDetailsData.Friday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
                case DayOfWeek.Saturday:
                    Saturday1.BackgroundColor = App.FemaleFeedClockDetailsData.Saturday1 == "X"
                        ? Color.Green
                        : Color.Red;
                    break;
            }
        }

        /// <summary>
        /// Clearing the selection right away keeps rows from staying highlighted and lets the same
        /// row be selected again.
        /// </summary>
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            FemaleFeedClockListView.SelectedItem = null;
        }

        /// <summary>
        /// On UWP, Completed drops focus explicitly, which raises Unfocused and so runs the
        /// validation and send path in EventsEntry_Unfocused.
        /// </summary>
        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                EventsEntry.Unfocus();
            }
        }

        #region Event Handlers

        /// <summary>
        /// Each day handler toggles one bit of the week mask: Sunday 1, Monday 2, Tuesday 4,
        /// Wednesday 8, Thursday 16, Friday 32, Saturday 64. The bit and the cell's "X" or " " text
        /// flip together, based on the cell's current text. With Week1Days 5 (Sunday and Tuesday),
        /// tapping Sunday clears bit 1 to give 4, while tapping Monday sets bit 2 to give 7.
        /// </summary>
        private async void Sunday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue = Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Sunday1.Text == "X")
            {
                // The model's day field is updated now, before the user picks where to send the
                // change.
                curWeekValue &= ~1;
                App.FemaleFeedClockDetailsData.Sunday1 = " ";
            }
            else
            {
                curWeekValue |= 1;
                App.FemaleFeedClockDetailsData.Sunday1 = "X";
            }

            // The sheet has no cancel button. Any result other than the two options sends nothing,
            // while the model's day field keeps the new mark.
            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    // The mask is sent as unsigned; SendData(false) targets the current house and
                    // SendData(true) all houses.
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            // The highlight needs refreshing only when the tapped day is today, since
            // HighlightCurDay colors today's cell alone.
            if (DateTime.Today.DayOfWeek == DayOfWeek.Sunday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, using bit 2 of Week1Days and the Monday1 field.
        /// </summary>
        private async void Monday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue = Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Monday1.Text == "X")
            {
                curWeekValue &= ~2;
                App.FemaleFeedClockDetailsData.Monday1 = " ";
            }
            else
            {
                curWeekValue |= 2;
                App.FemaleFeedClockDetailsData.Monday1 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Monday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, using bit 4 of Week1Days and the Tuesday1 field.
        /// </summary>
        private async void Tueday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue = Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Tuesday1.Text == "X")
            {
                curWeekValue &= ~4;
                App.FemaleFeedClockDetailsData.Tuesday1 = " ";
            }
            else
            {
                curWeekValue |= 4;
                App.FemaleFeedClockDetailsData.Tuesday1 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Tuesday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, using bit 8 of Week1Days and the Wednesday1 field.
        /// </summary>
        private async void Wednesday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue = Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Wednesday1.Text == "X")
            {
                curWeekValue &= ~8;
                App.FemaleFeedClockDetailsData.Wednesday1 = " ";
            }
            else
            {
                curWeekValue |= 8;
                App.FemaleFeedClockDetailsData.Wednesday1 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Wednesday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, using bit 16 of Week1Days and the Thursday1 field.
        /// </summary>
        private async void Thursday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue = Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Thursday1.Text == "X")
            {
                curWeekValue &= ~16;
                App.FemaleFeedClockDetailsData.Thursday1 = " ";
            }
            else
            {
                curWeekValue |= 16;
                App.FemaleFeedClockDetailsData.Thursday1 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Thursday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, using bit 32 of Week1Days and the Friday1 field.
        /// </summary>
        private async void Friday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
                    Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Friday1.Text == "X")
            {
                curWeekValue &= ~32;
                App.FemaleFeedClockDetailsData.Friday1 = " ";
            }
            else
            {
                curWeekValue |= 32;
                App.FemaleFeedClockDetailsData.Friday1 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Friday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, using bit 64 of Week1Days and the Saturday1 field.
        /// </summary>
        private async void Saturday1Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
                Convert.ToInt32(App.FemaleFeedClockDetailsData.Week1Days);

            if (Saturday1.Text == "X")
            {
                curWeekValue &= ~64;
                App.FemaleFeedClockDetailsData.Saturday1 = " ";
            }
            else
            {
                curWeekValue |= 64;
                App.FemaleFeedClockDetailsData.Saturday1 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week1Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week1Days.SendData(true);
                    break;
            }

            if (DateTime.Today.DayOfWeek == DayOfWeek.Saturday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Week-2 handlers apply the same bits to Week2Days and the Sunday2 to Saturday2 fields.
        /// They skip the highlight refresh because HighlightCurDay reads week-1 cells only.
        /// </summary>
        private async void Sunday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
                Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Sunday2.Text == "X")
            {
                curWeekValue &= ~1;
                App.FemaleFeedClockDetailsData.Sunday2 = " ";
            }
            else
            {
                curWeekValue |= 1;
                App.FemaleFeedClockDetailsData.Sunday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        /// <summary>
        /// Bit 2 of Week2Days; for example, a mask of 1 becomes 3 when Monday is set.
        /// </summary>
        private async void Monday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
               Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Monday2.Text == "X")
            {
                curWeekValue &= ~2;
                App.FemaleFeedClockDetailsData.Monday2 = " ";
            }
            else
            {
                curWeekValue |= 2;
                App.FemaleFeedClockDetailsData.Monday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        /// <summary>
        /// Bit 4 of Week2Days, toggled with the Tuesday2 field.
        /// </summary>
        private async void Tuesday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
                Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Tuesday2.Text == "X")
            {
                curWeekValue &= ~4;
                App.FemaleFeedClockDetailsData.Tuesday2 = " ";
            }
            else
            {
                curWeekValue |= 4;
                App.FemaleFeedClockDetailsData.Tuesday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        /// <summary>
        /// Bit 8 of Week2Days, toggled with the Wednesday2 field.
        /// </summary>
        private async void Wednesday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue = Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Wednesday2.Text == "X")
            {
                curWeekValue &= ~8;
                App.FemaleFeedClockDetailsData.Wednesday2 = " ";
            }
            else
            {
                curWeekValue |= 8;
                App.FemaleFeedClockDetailsData.Wednesday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        /// <summary>
        /// Bit 16 of Week2Days, toggled with the Thursday2 field.
        /// </summary>
        private async void Thursday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
                Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Thursday2.Text == "X")
            {
                curWeekValue &= ~16;
                App.FemaleFeedClockDetailsData.Thursday2 = " ";
            }
            else
            {
                curWeekValue |= 16;
                App.FemaleFeedClockDetailsData.Thursday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        /// <summary>
        /// Bit 32 of Week2Days, toggled with the Friday2 field.
        /// </summary>
        private async void Friday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
                Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Friday2.Text == "X")
            {
                curWeekValue &= ~32;
                App.FemaleFeedClockDetailsData.Friday2 = " ";
            }
            else
            {
                curWeekValue |= 32;
                App.FemaleFeedClockDetailsData.Friday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        /// <summary>
        /// Bit 64 of Week2Days; for example, a mask of 127 (every day) becomes 63 when Saturday is
        /// cleared.
        /// </summary>
        private async void Saturday2Tapped(object sender, EventArgs e)
        {
            var curWeekValue =
               Convert.ToInt32(App.FemaleFeedClockDetailsData.Week2Days);

            if (Saturday2.Text == "X")
            {
                curWeekValue &= ~64;
                App.FemaleFeedClockDetailsData.Saturday2 = " ";
            }
            else
            {
                curWeekValue |= 64;
                App.FemaleFeedClockDetailsData.Saturday2 = "X";
            }

            switch (await DisplayActionSheet("Send Change To:", "", "",
                new string[] { "Current House", "All Houses" }))
            {
                case "Current House":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(false);
                    break;

                case "All Houses":
                    App.FemaleFeedClockDetailsData.Week2Days.SetValue(Convert.ToUInt32(curWeekValue));
                    await App.FemaleFeedClockDetailsData.Week2Days.SendData(true);
                    break;
            }
        }

        #endregion Event Handlers

        #region Helper Methods

        /// <summary>
        /// Handled on the main thread because HighlightCurDay sets control colors.
        /// </summary>
        private void FemaleFeedClockDetails_ScheduleChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(HighlightCurDay);
        }

        /// <summary>
        /// Sends a curve change when the model's CurvePickerIndex differs from the stored
        /// CurveNumber, or when a curve is active and the off entry (index 0) is chosen; &amp;&amp;
        /// binds tighter than ||. For example, CurveNumber 2 with index 3 sends, while index 2 with
        /// no active curve does nothing.
        /// </summary>
        private async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            if (App.FemaleFeedClockDetailsData.CurveActive && App.FemaleFeedClockDetailsData.CurvePickerIndex == 0
                || App.FemaleFeedClockDetailsData.CurvePickerIndex != (long)App.FemaleFeedClockDetailsData.CurveNumber.GetValue())
            {
                string sendOption = "";
                try
                {
                    // Uses the same version gate and fallback as the events entry: major 3 or more
                    // with a revision above 316 gets the choice, anything else goes to the current
                    // house.
                    var vers = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (vers.Major >= 3 && vers.Revision > 316)
                    {
                        sendOption = await DisplayActionSheet("Send Change To:", "Cancel", "",
                            new string[] { "Current House", "All Houses" });
                    }
                    else
                    {
                        sendOption = "Current House";
                    }
                }
                catch
                {
                    sendOption = "Current House";
                }

                switch (sendOption)
                {
                    case "Current House":
                        // CurvePickerIndexChanged performs the send; a true flag targets all
                        // houses.
                        await App.FemaleFeedClockDetailsData.CurvePickerIndexChanged(false);
                        break;
                    case "All Houses":
                        await App.FemaleFeedClockDetailsData.CurvePickerIndexChanged(true);
                        break;
                    default:
                        // On cancel or dismissal the picker is set back to the stored CurveNumber,
                        // so its selection matches the model again.
                        CurvePicker.SelectedIndex = (int)App.FemaleFeedClockDetailsData.CurveNumber.GetValue();
                        break;
                }
            }
        }

        #endregion Helper Methods
    }
}
