/*
 * Shows and edits run-for clock curves held in the shared App.CurvesRunForClockData model. The
 * constructor starts the model subscription, hands the house selector and disconnect views to the
 * base page, sets the label texts, and makes the model the binding context. OnAppearing fills the
 * curve and bendpoint pickers and attaches handlers, and OnDisappearing detaches them; picker
 * changes write the chosen indices into the model. The day and events entries are parsed when they
 * lose focus, a target of current house or all houses is chosen, and the value goes out through
 * SetValue then SendData. Tapping a time label opens the shared ClocksTimeEditor popover, bound to
 * a new ClocksPopoverViewModel for that bendpoint field.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class CurvesRunForClock : BasePage
    {
        /// <summary>
        ///     Set true to indicate the behavior of the next OnDisappearing
        ///     Needed because modal push does not trigger OnDisappearing
        /// </summary>
        private bool _modalPush = false;

        /// <summary>
        ///     Reference to the clock control
        /// </summary>
        private ClockChart _onoffChart;

        /// <summary>
        /// Replaced on every time-label tap; holds the view model behind the currently opened
        /// ClocksTimeEditor.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;

        /// <summary>
        ///     Interface supports 4 different curves.  Each curve consists of a
        ///     bendpoint(s) list.  Only a single bendpoint can be edited at any time.
        /// </summary>
        private const int _MaxNumberCurves = 4;

        /// <summary>
        /// Gives the bendpoint picker ten entries, labelled 1 to 10 at indices 0 to 9, and sets the
        /// chart split spacing.
        /// </summary>
        private const int _MaxNumberBendPoints = 10;

        public CurvesRunForClock()
        {
            // The subscribe task is started but not awaited, so the page is built before the
            // subscription finishes.
            App.CurvesRunForClockData.Subscribe().ConfigureAwait(false);
            InitializeComponent();
            // Registers the shared model with the selector and stores both views in the page's
            // HouseSelectorView and DisconnectedView members.
            HouseSelector.BaseDataModels.Add(App.CurvesRunForClockData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            ActiveFromDayText.Text = AppResources.Curves_FeedClock_ActiveFromDayText;
            EventsText.Text = AppResources.Curves_FeedClock_EventsText;
            OnAtLabel.Text = AppResources.Curves_FeedClock_TimeOnAtHeaderText;
            OffAtLabel.Text = AppResources.Curves_FeedClock_TimeOffAtHeaderText;
            RunForLabel.Text = AppResources.Curves_FeedClock_TimeRunForHeaderText;
            // The heading is set on the shared model just before that model becomes the page's
            // binding context.
            App.CurvesRunForClockData.HeadingText = AppResources.Curves_FeedClock_TitleText;
            BindingContext = App.CurvesRunForClockData;
        }

        /// <summary>
        ///     Setup the picker, subscribe to events, setup the bendpoint list
        /// </summary>
        protected override void OnAppearing()
        {
            // OnAppearing runs on every return to the page, so the picker items are added only
            // while the picker is still empty.
            if (CurveSelection.Items.Count == 0)
            {
                // Produces labels "<curve text> 1" to "<curve text> 4", so picker index 0 stands
                // for curve 1.
                for (int i = 1; i <= _MaxNumberCurves; i++)
                {
                    CurveSelection.Items.Add(AppResources.Curves_FeedClock_CurveText + " " + i);
                }
            }

            // Each appearance resets the view to the first curve and first bendpoint; a picker
            // raises SelectedIndexChanged only when the index actually changes.
            CurveSelection.SelectedIndex = 0;

            if (BendpointSelection.Items.Count == 0)
            {
                for (int i = 1; i <= _MaxNumberBendPoints; i++)
                {
                    BendpointSelection.Items.Add(AppResources.Curves_FeedClock_BendPointText + " " + i);
                }
            }

            BendpointSelection.SelectedIndex = 0;

            // Attached here and removed in OnDisappearing, so each visible period holds exactly
            // one subscription and handlers do not pile up across returns.
            App.CurvesRunForClockData.CurveDataChanged +=
                CurvesRunForClockData_CurveDataChanged;
            CurveSelection.SelectedIndex = 0;
            BendpointSelection.SelectedIndex = 0;
            runForCurveList.ItemSelected += OnListSelection;
            base.OnAppearing();
        }

        /// <summary>
        /// Raised by the model; when it reports IsCT2 the user is alerted and the page is popped.
        /// The sender must be a BaseModel or the cast throws.
        /// </summary>
        private async void CurvesRunForClockData_CurveDataChanged(object sender, EventArgs e)
        {
            var model = (BaseModel) sender;
            if (model.IsCT2)
            {
                var message = AppResources.Clocks_CT3ToCT2AlertMessageText;
                await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
            }
        }


        /// <summary>
        ///     Unsubscribe
        /// </summary>
        protected override void OnDisappearing()
        {
            // Handlers below are detached in either case; only the model unsubscribe depends on
            // the flag.
            if (!_modalPush)
            {
                App.CurvesRunForClockData.Unsubscribe().ConfigureAwait(false);
            }

            App.CurvesRunForClockData.CurveDataChanged -=
                CurvesRunForClockData_CurveDataChanged;
            runForCurveList.ItemSelected -= OnListSelection;
            base.OnDisappearing();
        }

        /// <summary>
        /// The picker index, 0 to 3 for curves 1 to 4, is passed unchanged to the model, including
        /// -1 when nothing is selected.
        /// </summary>
        private void CurveSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            App.CurvesRunForClockData.SelectedCurve = CurveSelection.SelectedIndex;
        }

        private void BendpointSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            App.CurvesRunForClockData.SelectedBendpoint = BendpointSelection.SelectedIndex;
        }

        /// <summary>
        /// Clearing the selection leaves no row highlighted and lets the same row be tapped again;
        /// the resulting null selection sets null again, so it does not repeat.
        /// </summary>
        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            runForCurveList.SelectedItem = null;
        }


        /// <summary>
        ///     Initialize the clock control
        /// </summary>
        private void CreateClockChartControl()
        {
            // Built with the bendpoint count as split spacing and showing only the on/off series.
            _onoffChart = new ClockChart();
            _onoffChart.SplitViewSpacing = _MaxNumberBendPoints;
            _onoffChart.ViewSeries = ClockChart.SeriesView.onoffSeriesOnly;
        }


        /// <summary>
        ///     Set day to start the curve
        /// </summary>
        private async void SetDayEntry_OnUnfocused(object sender, FocusEventArgs e)
        {
            // Empty text sends nothing and leaves the entry as is.
            if (string.IsNullOrEmpty(SetDayEntry.Text))
            {
                return;
            }

            if (!int.TryParse(SetDayEntry.Text, out int dayValue))
            {
                SetDayEntry.Text = "";
                return;
            }


            string response = "";
            try
            {
                var gatewayVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ??
                                     new System.Version(0, 0, 0, 0);
                if (gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                {
                    // The sheet returns the text of the pressed button; "Cancel" falls to the
                    // default case, so nothing is sent but the entry is still cleared.
                    response = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                }
                else
                {
                    response = "Current House";
                }
            }
            catch
            {
                // Any failure while reading the version or showing the sheet falls back to sending
                // to the current house.
                response = "Current House";
            }


            switch (response)
            {
                case "Current House":
                    // The text was parsed above; non-integer text clears the entry and returns.
                    App.CurvesRunForClockData.Day.SetValue(dayValue);
                    // The SendData flag picks the target: false for the current house, true for
                    // all houses.
                    await App.CurvesRunForClockData.Day.SendData(false);

                    break;

                case "All Houses":
                    App.CurvesRunForClockData.Day.SetValue(dayValue);
                    await App.CurvesRunForClockData.Day.SendData(true);
                    break;
                default:
                    break;
            }

            // Reached after every path that got past parsing, whether or not anything was sent.
            SetDayEntry.Text = "";
        }

        private void SetDayEntry_OnCompleted(object sender, EventArgs e)
        {
            // On UWP, completing the entry drops focus explicitly, which raises Unfocused and so
            // runs the send logic.
            if (Device.RuntimePlatform == Device.UWP)
            {
                SetDayEntry.Unfocus();
            }
        }

        private async void SetEventsEntry_OnUnfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(SetEventsEntry.Text))
            {
                return;
            }

            if (!int.TryParse(SetEventsEntry.Text, out int tempValue))
            {
                SetEventsEntry.Text = "";
                return;
            }
            // Only nonzero values not above MaxNbrOfEvents are sent; with a maximum of 6, entering
            // 3 prompts and sends, while 7 or 0 just clear the entry.
            if (tempValue <= App.CurvesRunForClockData.MaxNbrOfEvents)
            {
                if (tempValue != 0)
                {
                    string response = "";
                    try
                    {
                        var gatewayVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ??
                                             new System.Version(0, 0, 0, 0);
                        if (gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                        {
                            response = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House",
                                "All Houses");
                        }
                        else
                        {
                            response = "Current House";
                        }
                    }
                    catch
                    {
                        response = "Current House";
                    }


                    switch (response)
                    {
                        case "Current House":
                            App.CurvesRunForClockData.NumberOfEvents.SetValue(tempValue);
                            await App.CurvesRunForClockData.NumberOfEvents.SendData(false);
                            break;

                        case "All Houses":
                            App.CurvesRunForClockData.NumberOfEvents.SetValue(tempValue);
                            await App.CurvesRunForClockData.NumberOfEvents.SendData(true);
                            break;

                        default:
                            break;
                    }
                }
            }

            // Cleared whether the value was sent, rejected by the range check, or cancelled.
            SetEventsEntry.Text = "";
        }

        /// <summary>
        /// Same UWP handling as the day entry, routing completion through
        /// SetEventsEntry_OnUnfocused.
        /// </summary>
        private void SetEventsEntry_OnCompleted(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                SetEventsEntry.Unfocus();
            }
        }

        /// <summary>
        /// The tapped label's BindingContext must be a CurvesRunForClockBendPointEventEntry or the
        /// cast throws; the on-at time is edited without seconds, in 12- or 24-hour form by the
        /// current clock type.
        /// </summary>
        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            var label = (Label) sender;
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            var bendPoint = (CurvesRunForClockBendPointEventEntry) label.BindingContext;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24Hour)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24;
            }

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Curves_FeedClock_TimeOnAtHeaderText,
                label.Text, "TimeOnAt", timeFormat, bendPoint.TimeOnAt, false);
            // The one ClocksTimeEditor is shared by all three time fields; it is rebound to the
            // new view model and shown.
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            var label = (Label) sender;
            // Off-at times are edited with seconds, switching to the 24-hour seconds format under
            // a 24-hour clock.
            var timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;
            var bendPoint = (CurvesRunForClockBendPointEventEntry) label.BindingContext;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24Hour)
            {
                timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;
            }

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Curves_FeedClock_TimeOffAtHeaderText,
                label.Text, "TimeOffAt", timeFormat, bendPoint.TimeOffAt, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            var label = (Label) sender;
            // Run-for is a duration, so it always uses hours, minutes and seconds whatever the
            // clock type.
            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            var bendPoint = (CurvesRunForClockBendPointEventEntry) label.BindingContext;
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Curves_FeedClock_TimeRunForHeaderText,
                label.Text, "TimeRunFor", timeFormat, bendPoint.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }
    }
}
