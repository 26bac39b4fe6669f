/*
 * Drives a page for viewing and editing one clock's schedule, with every control bound to the
 * shared App.MaleFeedClockDetailsCT2Data model rather than to state of its own. The constructor
 * starts the model's Subscribe in the background, binds the page and hooks the model's
 * ClockDataChanged and ScheduleChanged events, and OnDisappearing unhooks them and starts
 * Unsubscribe. Day-cell taps flip the model's "X"/" " display strings and boolean flags together,
 * and the events entry is checked before being sent. A ClockDataChanged event shows one alert and
 * leaves the page. A ScheduleChanged event recolours the current day's cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;


namespace API.Mobile.CT3
{
	public partial class MaleFeedClockCT2Details : BasePage
    {
        /// <summary>
        /// Ensures the data-changed alert and the navigation after it happen once per page
        /// instance; nothing resets it.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// Holds the popover view model built by the last time-label tap; each tap replaces it.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;

        public MaleFeedClockCT2Details()
        {
            // The task is discarded, so the constructor goes on building the UI while Subscribe
            // runs on the thread pool.
            _ = Task.Run(App.MaleFeedClockDetailsCT2Data.Subscribe).ConfigureAwait(false);

            // Must run before the named XAML controls below (HouseSelector, ClockChartView,
            // EventsEntry) are touched, since they are created here.
            InitializeComponent();

            // Registers the model with the house selector and hands the selector and disconnect
            // views to BasePage through its properties.
            HouseSelector.BaseDataModels.Add(App.MaleFeedClockDetailsCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // ClockIndex is zero-based, so index 0 is shown as the title followed by " 1".
            App.MaleFeedClockDetailsCT2Data.HeadingText = Resx.AppResources.Clocks_MaleFeedClocks_ClockDetailsTitle + " " + (App.MaleFeedClockDetailsCT2Data.ClockIndex + 1).ToString();

            BindingContext = App.MaleFeedClockDetailsCT2Data;

            // The XAML height becomes the full height that the show animation grows to, and
            // GraphShowing starts true because the chart is visible when the page opens.
            App.MaleFeedClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
            App.MaleFeedClockDetailsCT2Data.GraphShowing = true;

            // The model is app-wide and outlives the page, so these handlers must be removed in
            // OnDisappearing or the model keeps this page referenced and calls into it.
            App.MaleFeedClockDetailsCT2Data.ClockDataChanged += MaleFeedClockDetails_ClockDataChanged;
            App.MaleFeedClockDetailsCT2Data.ScheduleChanged += MaleFeedClockDetails_ScheduleChanged;

            EventsEntry.Unfocused += EventsEntry_Unfocused;
        }

        /// <summary>
        /// Toggles the chart's visibility with a 250 ms height animation. The button stays disabled
        /// until the animation's finished callback, so a second tap cannot start an overlapping
        /// animation.
        /// </summary>
        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            ShowGraphButton.IsEnabled = false;
            App.MaleFeedClockDetailsCT2Data.GraphShowing = !App.MaleFeedClockDetailsCT2Data.GraphShowing;

            if (App.MaleFeedClockDetailsCT2Data.GraphShowing)
            {
                // Grows HeightRequest from 0 to the saved GraphHeight; IsVisible is set before the
                // animation starts so the growth is seen.
                var animation = new Animation((h) => ClockChartView.HeightRequest = h, 0, App.MaleFeedClockDetailsCT2Data.GraphHeight,
                    Easing.CubicIn, null);

                ClockChartView.IsVisible = true;

                // Runs at a 16 ms frame rate for 250 ms; the button text and enabled state change
                // only when it finishes.
                ClockChartView.Animate("ShowGraph", animation, 16, 250u, null, (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Saves the current height before collapsing, so the next show grows back to it:
                // at 200 the hide runs 200→0 and the next show runs 0→200.
                App.MaleFeedClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;

                var animation = new Animation((h) => ClockChartView.HeightRequest = h, App.MaleFeedClockDetailsCT2Data.GraphHeight, 0,
                    Easing.CubicOut, null);

                ClockChartView.Animate("HideGraph", animation, 16, 250u, null, (v, c) =>
                {
                    // The chart is hidden only once its height has reached 0, so the collapse
                    // stays visible.
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;

                    ShowGraphButton.Text = "Show Graph";
                });
            }
        }

        /// <summary>
        /// Marshals to the main thread because the alert and navigation are UI work and the event
        /// may come from a background thread.
        /// </summary>
        private void MaleFeedClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            //we want to make sure any alert message happens on the main thread.  Some of our models may be updated on background threads
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is read and set on the main thread, so when several change events queue
                // up only the first shows an alert.
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        /// <summary>
        /// async void because it is fired from a callback. If the model reports IsCT3, shows the
        /// CT3 message and pops one page. Otherwise it appends the current house's full name to the
        /// generic message and pops to the root. Navigation waits until the alert is dismissed.
        /// </summary>
        private async void AlertMessage()
        {
            string message = null;

            if (App.MaleFeedClockDetailsCT2Data.IsCT3)
            {
                message = Resx.AppResources.Clocks_CT2ToCT3AlertMessageText;  

                await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);

                await Navigation.PopAsync();
            }
            else
            {
                message = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            
                await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);

                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Validates the typed event count when the entry loses focus. An empty string leaves it
        /// alone. Null, non-numeric, negative, zero or above MaxNbrOfEvents text is cleared without
        /// sending. With a maximum of 10, "12" and "0" are cleared and "5" is stored and sent.
        /// </summary>
        private void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (EventsEntry.Text == String.Empty)
            {
                return;
            }

            uint valueEntered;

            if (!uint.TryParse(EventsEntry.Text, out valueEntered) || valueEntered > App.MaleFeedClockDetailsCT2Data.MaxNbrOfEvents || valueEntered == 0)
            {
                EventsEntry.Text = "";
                return;
            }

            // The value is stored on NbrOfEvents before SendData is called, so the send uses the
            // new value.
            App.MaleFeedClockDetailsCT2Data.NbrOfEvents.SetValue(valueEntered);
            App.MaleFeedClockDetailsCT2Data.NbrOfEvents.SendData(false);
        }

        /// <summary>
        /// Handlers are removed first, so no change event can reach the page while it is leaving.
        /// Unsubscribe is started in the background and not awaited.
        /// </summary>
        protected override void OnDisappearing()
        {
            App.MaleFeedClockDetailsCT2Data.ClockDataChanged -= MaleFeedClockDetails_ClockDataChanged;
            App.MaleFeedClockDetailsCT2Data.ScheduleChanged -= MaleFeedClockDetails_ScheduleChanged;

            base.OnDisappearing();

            _ = Task.Run(App.MaleFeedClockDetailsCT2Data.Unsubscribe).ConfigureAwait(false);
        }

        /// <summary>
        /// The tapped label's BindingContext is its row item, whose TimeStart seeds the editor. The
        /// 12- or 24-hour format follows UnitConverter.CurrentClockType, and "TimeStart" names the
        /// field being edited.
        /// </summary>
        private void OnTimeStartLabelTapped(object sender, EventArgs e)
        {
            Label textLabel = (Label)sender;
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock12;
            MaleFeedClockDetailsCT2DataItem item = (MaleFeedClockDetailsCT2DataItem)textLabel.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.kClock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;

            // Assigning a new binding context and making the editor visible is what opens the
            // shared time-editor popover.
            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseStartText, textLabel.Text, "TimeStart", timeFormat, item.TimeStart, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Same popover flow as the start-time tap, but always in hours/minutes/seconds and for the
        /// item's TimeRunFor.
        /// </summary>
        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            Label textLabel = (Label)sender;
            UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            MaleFeedClockDetailsCT2DataItem item = (MaleFeedClockDetailsCT2DataItem)textLabel.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderRunForText, textLabel.Text, "TimeRunFor", timeFormat, item.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Colours only the week-1 cell for CurrentDayOfWeek: green when its display string is "X",
        /// red otherwise. Other week-1 cells and all week-2 cells are left as they are.
        /// </summary>
        private void HighlightCurDay()
        {
            switch (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek)
            {
                case DayOfWeek.Sunday:
                    Sunday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Sunday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Monday:
                    Monday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Monday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Tuesday:
                    Tuesday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Tuesday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Wednesday:
                    Wednesday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Wednesday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Thursday:
                    Thursday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Thursday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Friday:
                    Friday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Friday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Saturday:
                    Saturday1.BackgroundColor = App.MaleFeedClockDetailsCT2Data.Saturday1 == "X" ? Color.Green : Color.Red;
                    break;
            }

        }

        /// <summary>
        /// Clears the selection straight away, so a tapped row does not stay highlighted.
        /// </summary>
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            MaleFeedClockListView.SelectedItem = null;
        }

        /// <summary>
        /// On UWP, pressing Enter unfocuses the entry, which raises Unfocused and runs the
        /// validate-and-send path; other platforms rely on their own focus loss.
        /// </summary>
        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                EventsEntry.Unfocus();
            }
        }

        /// <summary>
        /// Toggles Sunday of week 1. The new state comes from the label's shown text, not from
        /// Week1Sunday, because both branches overwrite the value read first. "X" becomes " " and
        /// false, anything else becomes "X" and true.
        /// </summary>
        private void Sunday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Sunday;

            if (Sunday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Sunday1 = " ";
            } else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Sunday1 = "X";
            }

            // The display string and the flag are set together, so the cell text and the schedule
            // state stay in step.
            App.MaleFeedClockDetailsCT2Data.Week1Sunday = value;

            // Recolours only when the toggled cell is today's, since HighlightCurDay only paints
            // the current day.
            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Sunday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle as Sunday1Tapped, for Monday of week 1, recolouring when today is Monday.
        /// </summary>
        private void Monday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Monday;

            if (Monday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Monday1 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Monday1 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week1Monday = value;

            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Monday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Tuesday of week 1.
        /// </summary>
        private void Tueday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Tuesday;

            if (Tuesday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Tuesday1 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Tuesday1 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week1Tuesday = value;

            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Tuesday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Wednesday of week 1.
        /// </summary>
        private void Wednesday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Wednesday;

            if (Wednesday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Wednesday1 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Wednesday1 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week1Wednesday = value;

            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Wednesday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Thursday of week 1.
        /// </summary>
        private void Thursday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Thursday;

            if (Thursday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Thursday1 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Thursday1 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week1Thursday = value;

            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Thursday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Friday of week 1.
        /// </summary>
        private void Friday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Friday;

            if (Friday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Friday1 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Friday1 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week1Friday = value;

            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Friday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Saturday of week 1.
        /// </summary>
        private void Saturday1Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week1Saturday;

            if (Saturday1.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Saturday1 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Saturday1 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week1Saturday = value;

            if (App.MaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Saturday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Week-2 toggles follow the same text-driven flip but never recolour, because
        /// HighlightCurDay paints only week-1 cells.
        /// </summary>
        private void Sunday2Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week2Sunday;

            if (Sunday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Sunday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Sunday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Sunday = value;
        }

        /// <summary>
        /// Same week-2 toggle for Monday.
        /// </summary>
        private void Monday2Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week2Monday;

            if (Monday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Monday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Monday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Monday = value;
        }

        /// <summary>
        /// Same week-2 toggle for Tuesday.
        /// </summary>
        private void Tuesday2Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week2Tuesday;

            if (Tuesday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Tuesday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Tuesday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Tuesday = value;
        }

        /// <summary>
        /// Same week-2 toggle for Wednesday.
        /// </summary>
        private void Wednesday2Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week2Wednesday; 

            if (Wednesday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Wednesday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Wednesday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Wednesday = value;
        }

        /// <summary>
        /// Same week-2 toggle for Thursday.
        /// </summary>
        private void Thursday2Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week2Thursday;

            if (Thursday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Thursday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Thursday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Thursday = value;
        }

        /// <summary>
        /// Same week-2 toggle for Friday.
        /// </summary>
        private void Friday2Tapped(object sender, EventArgs e)
        {
            bool value = App.MaleFeedClockDetailsCT2Data.Week2Friday;

            if (Friday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Friday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Friday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Friday = value;
        }

        /// <summary>
        /// Same week-2 toggle for Saturday.
        /// </summary>
        private void Saturday2Tapped(object sender, EventArgs e)
        {

            bool value = App.MaleFeedClockDetailsCT2Data.Week2Saturday;

            if (Saturday2.Text == "X")
            {
                value = false;
                App.MaleFeedClockDetailsCT2Data.Saturday2 = " ";
            }
            else
            {
                value = true;
                App.MaleFeedClockDetailsCT2Data.Saturday2 = "X";
            }

            App.MaleFeedClockDetailsCT2Data.Week2Saturday = value;
        }

        /// <summary>
        /// The event can come from the model off the UI thread, so the recolouring is queued on the
        /// main thread, where BackgroundColor can be set.
        /// </summary>
        private void MaleFeedClockDetails_ScheduleChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(HighlightCurDay);
        }
    }
}
