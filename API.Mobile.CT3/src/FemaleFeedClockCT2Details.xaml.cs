/*
 * Shows and edits one feed clock's details on a Xamarin.Forms page, using the app-wide
 * App.FemaleFeedClockDetailsCT2Data model as its binding context. The constructor starts the
 * model's subscription and attaches its ClockDataChanged and ScheduleChanged handlers.
 * OnDisappearing removes them and OnAppearing restores them, with _detached tracking which state
 * the page is in. Tapping a day cell toggles an "X"/" " display string and a matching boolean for
 * week 1 or week 2, and today's week-1 cell is recolored. The event-count entry is validated and
 * sent when it loses focus, time labels open a popover editor, and the first ClockDataChanged
 * shows an alert and navigates away.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;
using Steema.TeeChart.Styles;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class FemaleFeedClockCT2Details : BasePage
    {
        /// <summary>
        /// Set the first time ClockDataChanged is handled and never reset, so a page instance shows
        /// at most one alert and navigates away at most once, however often the event fires.
        /// </summary>
        bool _alreadyCalled = false;
        /// <summary>
        /// False after construction because the constructor already subscribed and attached
        /// handlers; OnAppearing only re-subscribes when OnDisappearing has set this, which
        /// prevents attaching the handlers twice on the first appearance.
        /// </summary>
        bool _detached = false;
        /// <summary>
        /// Holds the view model of the time editor popover; each time-label tap replaces it with
        /// one bound to the tapped row's value.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;

        public FemaleFeedClockCT2Details()
        {
            // Started on the thread pool and not awaited, so the constructor carries on building
            // the UI while the subscription runs.
            Task.Run(App.FemaleFeedClockDetailsCT2Data.Subscribe).ConfigureAwait(false);

            // Must run before the lines below, because HouseSelector, DisconnectView,
            // ClockChartView and EventsEntry are only created by the XAML load.
            InitializeComponent();

            // Registers the shared model with the house selector and hands both views to the base
            // page properties.
            HouseSelector.BaseDataModels.Add(App.FemaleFeedClockDetailsCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // ClockIndex is zero-based and shown one-based, so ClockIndex 0 gives the title
            // followed by " 1".
            App.FemaleFeedClockDetailsCT2Data.HeadingText = Resx.AppResources.Clocks_FemaleFeedClocks_ClockDetailsTitle + " " + (App.FemaleFeedClockDetailsCT2Data.ClockIndex + 1).ToString();
            BindingContext = App.FemaleFeedClockDetailsCT2Data;

            // The show animation later grows the chart back to this stored height, so it must be
            // captured before any hide shrinks the chart to 0.
            App.FemaleFeedClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest; //Needed for the ShowGraph button animation
            //Graph showing is set true to make the HideGraph animation go the correct way on the first button tap
            App.FemaleFeedClockDetailsCT2Data.GraphShowing = true;

            // These handlers are removed in OnDisappearing; the model outlives the page, so
            // handlers left attached would keep reacting for a page that is no longer shown.
            App.FemaleFeedClockDetailsCT2Data.ClockDataChanged += FemaleFeedClockDetails_ClockDataChanged;
            App.FemaleFeedClockDetailsCT2Data.ScheduleChanged += FemaleFeedClockDetails_ScheduleChanged;

            // Attached once for the page's lifetime; unlike the model events, it is not detached
            // on disappearing.
            EventsEntry.Unfocused += EventsEntry_Unfocused;
        }

        //method to show or hide the chart view.  I made my own animation because the TeeChart chart is a heavy thing and slows Xamarins built in animations!
        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // Stays disabled until the animation's finished callback re-enables it, so a second
            // tap cannot start the opposite animation while one is running.
            ShowGraphButton.IsEnabled = false;

            // The flag is flipped first and its new value picks the direction; since the
            // constructor set it true, the first tap makes it false and hides the chart.
            App.FemaleFeedClockDetailsCT2Data.GraphShowing = !App.FemaleFeedClockDetailsCT2Data.GraphShowing;

            if (App.FemaleFeedClockDetailsCT2Data.GraphShowing)
            {
                // Grows HeightRequest from 0 to the saved height with a 16 ms rate over 250 ms,
                // which is roughly 15 steps.
                Animation showAnim = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FemaleFeedClockDetailsCT2Data.GraphHeight, Easing.CubicIn);
                // Made visible before the growth starts so the expansion is seen rather than
                // appearing at the end.
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", showAnim, 16, 250, null, (v, c) => { ShowGraphButton.Text = "Hide Graph"; ShowGraphButton.IsEnabled = true; });
            }
            else
            {
                // Saves the current height before shrinking; for example, a chart 300 tall hides
                // to 0 and the next show grows it back to 300.
                App.FemaleFeedClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
                Animation hideAnim = new Animation(h => ClockChartView.HeightRequest = h, App.FemaleFeedClockDetailsCT2Data.GraphHeight, 0, Easing.CubicOut);
                // Visibility is turned off only in the finished callback, after the height has
                // reached 0, so the shrink stays visible.
                ClockChartView.Animate("HideGraph", hideAnim, 16, 250, null, (v, c) => { ClockChartView.IsVisible = false; ShowGraphButton.IsEnabled = true; ShowGraphButton.Text = "Show Graph"; });
            }
        }

        /// <summary>
        /// The event may be raised off the UI thread; the flag check and the alert both run on the
        /// main thread, so repeated raises are handled one after another and only the first passes
        /// the guard.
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
        /// For a clock reported as CT3, shows a CT2-to-CT3 message and pops just this page;
        /// otherwise it appends the current house's full name to the message and pops back to the
        /// root page. Each alert is awaited before navigating.
        /// </summary>
        private async void AlertMessage()
        {
            string message = null;
            if(App.FemaleFeedClockDetailsCT2Data.IsCT3)
            {
                message = Resx.AppResources.Clocks_CT2ToCT3AlertMessageText;
                await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
            } else
            {
                message = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
                await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Empty text is ignored; non-numeric text, 0, or a count above MaxNbrOfEvents clears the
        /// field without sending. With a maximum of 10, "12" and "-1" are cleared, while "5" is
        /// stored and sent.
        /// </summary>
        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (EventsEntry.Text == String.Empty) 
            {
                return;
            }
            uint MaxNbrOfEvents = App.FemaleFeedClockDetailsCT2Data.MaxNbrOfEvents;
            
            // A null Text passes the empty check above but fails TryParse here, so it is cleared
            // rather than sent.
            if (!uint.TryParse(EventsEntry.Text, out uint Number) || Number > MaxNbrOfEvents || Number == 0)
            {
                EventsEntry.Text = "";
            }
            else
            {
                // The value is stored on the model first, and then the awaited SendData transmits
                // it.
                App.FemaleFeedClockDetailsCT2Data.NbrOfEvents.SetValue(Number);
                await App.FemaleFeedClockDetailsCT2Data.NbrOfEvents.SendData(false);
            }            
        }        

        /// <summary>
        /// Detaches the handlers before unsubscribing on the thread pool, then marks the page
        /// detached so OnAppearing knows to restore both.
        /// </summary>
        protected override void OnDisappearing()
        {
            App.FemaleFeedClockDetailsCT2Data.ClockDataChanged -= FemaleFeedClockDetails_ClockDataChanged;
            App.FemaleFeedClockDetailsCT2Data.ScheduleChanged -= FemaleFeedClockDetails_ScheduleChanged;

            base.OnDisappearing();

            Task.Run(App.FemaleFeedClockDetailsCT2Data.Unsubscribe).ConfigureAwait(false);
            _detached = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // On a return to this page, the subscription and handlers that OnDisappearing removed
            // are restored.
            if (_detached)
            {
                // The flag is cleared before re-subscribing, so a later OnAppearing without an
                // intervening OnDisappearing does not attach the handlers twice.
                _detached = false;
                Task.Run(App.FemaleFeedClockDetailsCT2Data.Subscribe).ConfigureAwait(false);
                App.FemaleFeedClockDetailsCT2Data.ClockDataChanged += FemaleFeedClockDetails_ClockDataChanged;
                App.FemaleFeedClockDetailsCT2Data.ScheduleChanged += FemaleFeedClockDetails_ScheduleChanged;
            }
        }

        /// <summary>
        /// Opens the popover for a row's start time. The tapped label's BindingContext must be a
        /// FemaleFeedClockDetailsCT2DataItem, or the cast throws. The popover uses 24-hour format
        /// when the clock type is Military and 12-hour format otherwise, and nameof passes the
        /// property it edits.
        /// </summary>
        void OnTimeStartLabelTapped(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12;
            FemaleFeedClockDetailsCT2DataItem viewModelData = (FemaleFeedClockDetailsCT2DataItem)label.BindingContext;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Military)
            {
                format = UnitConverter.TimeFormat.Clock24;
            }

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseStartText, label.Text, nameof(FemaleFeedClockDetailsCT2DataItem.TimeStart), format, viewModelData.TimeStart, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Same as the start-time tap, but for the run duration, which always uses
        /// hours-minutes-seconds regardless of the clock type.
        /// </summary>
        void OnRunForLabelTapped(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.HoursMinutesSeconds;
            FemaleFeedClockDetailsCT2DataItem viewModelData = (FemaleFeedClockDetailsCT2DataItem)label.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderRunForText, label.Text, nameof(FemaleFeedClockDetailsCT2DataItem.TimeRunFor), format, viewModelData.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// Recolors only the week-1 cell for the model's current day: green when its string is "X"
        /// and red otherwise. Other cells, including every week-2 cell, are left unchanged. The
        /// default branch covers values outside the seven DayOfWeek members.
        /// </summary>
        void HighlightCurDay()
        {
            switch (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek)
            {
                case DayOfWeek.Sunday:
                    Sunday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Sunday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Monday:
                    Monday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Monday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Tuesday:
                    Tuesday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Tuesday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Wednesday:
                    Wednesday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Wednesday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Thursday:
                    Thursday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Thursday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Friday:
                    Friday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Friday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Saturday:
                    Saturday1.BackgroundColor = App.FemaleFeedClockDetailsCT2Data.Saturday1 == "X" ? Color.Green : Color.Red;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Clears the selection so no row stays highlighted and the same row can be tapped again;
        /// the resulting null selection just sets null again.
        /// </summary>
        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            FemaleFeedClockListView.SelectedItem = null;
        }

        /// <summary>
        /// On UWP only, completing the entry removes its focus, which raises Unfocused and so runs
        /// the validation and send in EventsEntry_Unfocused.
        /// </summary>
        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
            {
                EventsEntry.Unfocus();
            }
        }

        /// <summary>
        /// The label's current text decides the direction, not the model flag: "X" becomes " " with
        /// Week1Sunday false, and anything else becomes "X" with Week1Sunday true. The flag read
        /// into the local is overwritten in both branches.
        /// </summary>
        private void Sunday1Tapped(object sender, EventArgs e)
        {
            bool Week1Sunday = App.FemaleFeedClockDetailsCT2Data.Week1Sunday;
            if (Sunday1.Text == "X")
            {
                Week1Sunday = false;
                App.FemaleFeedClockDetailsCT2Data.Sunday1 = " ";
            } else
            {
                Week1Sunday = true;
                App.FemaleFeedClockDetailsCT2Data.Sunday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Sunday = Week1Sunday;

            // Today's cell is recolored only when today is Sunday, because HighlightCurDay touches
            // nothing but today's cell.
            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Sunday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle as Sunday1Tapped, for Monday of week 1, with a recolor when today is Monday.
        /// </summary>
        private void Monday1Tapped(object sender, EventArgs e)
        {
            bool Week1Monday = App.FemaleFeedClockDetailsCT2Data.Week1Monday;
            if (Monday1.Text == "X")
            {
                Week1Monday = false;
                App.FemaleFeedClockDetailsCT2Data.Monday1 = " ";
            }
            else
            {
                Week1Monday = true;
                App.FemaleFeedClockDetailsCT2Data.Monday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Monday = Week1Monday;

            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Monday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Tuesday of week 1; the recolor applies when today is Tuesday.
        /// </summary>
        private void Tueday1Tapped(object sender, EventArgs e)
        {
            bool Week1Tuesday = App.FemaleFeedClockDetailsCT2Data.Week1Tuesday;
            if (Tuesday1.Text == "X")
            {
                Week1Tuesday = false;
                App.FemaleFeedClockDetailsCT2Data.Tuesday1 = " ";
            }
            else
            {
                Week1Tuesday = true;
                App.FemaleFeedClockDetailsCT2Data.Tuesday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Tuesday = Week1Tuesday;

            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Tuesday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Wednesday of week 1, recoloring when today is Wednesday.
        /// </summary>
        private void Wednesday1Tapped(object sender, EventArgs e)
        {
            bool Week1Wednesday = App.FemaleFeedClockDetailsCT2Data.Week1Wednesday;
            if (Wednesday1.Text == "X")
            {
                Week1Wednesday = false;
                App.FemaleFeedClockDetailsCT2Data.Wednesday1 = " ";
            }
            else
            {
                Week1Wednesday = true;
                App.FemaleFeedClockDetailsCT2Data.Wednesday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Wednesday = Week1Wednesday;

            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Wednesday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Thursday of week 1, recoloring when today is Thursday.
        /// </summary>
        private void Thursday1Tapped(object sender, EventArgs e)
        {
            bool Week1Thursday = App.FemaleFeedClockDetailsCT2Data.Week1Thursday;
            if (Thursday1.Text == "X")
            {
                Week1Thursday = false;
                App.FemaleFeedClockDetailsCT2Data.Thursday1 = " ";
            }
            else
            {
                Week1Thursday = true;
                App.FemaleFeedClockDetailsCT2Data.Thursday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Thursday = Week1Thursday;

            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Thursday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Friday of week 1, recoloring when today is Friday.
        /// </summary>
        private void Friday1Tapped(object sender, EventArgs e)
        {
            bool Week1Friday = App.FemaleFeedClockDetailsCT2Data.Week1Friday;
            if (Friday1.Text == "X")
            {
                Week1Friday = false;
                App.FemaleFeedClockDetailsCT2Data.Friday1 = " ";
            }
            else
            {
                Week1Friday = true;
                App.FemaleFeedClockDetailsCT2Data.Friday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Friday = Week1Friday;

            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Friday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same toggle for Saturday of week 1, recoloring when today is Saturday.
        /// </summary>
        private void Saturday1Tapped(object sender, EventArgs e)
        {
            bool Week1Saturday = App.FemaleFeedClockDetailsCT2Data.Week1Saturday;
            if (Saturday1.Text == "X")
            {
                Week1Saturday = false;
                App.FemaleFeedClockDetailsCT2Data.Saturday1 = " ";
            }
            else
            {
                Week1Saturday = true;
                App.FemaleFeedClockDetailsCT2Data.Saturday1= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week1Saturday = Week1Saturday;

            if (App.FemaleFeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Saturday)
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Week-2 toggles work like the week-1 ones but never call HighlightCurDay, since only
        /// week-1 cells show today's color.
        /// </summary>
        private void Sunday2Tapped(object sender, EventArgs e)
        {
            bool Week2Sunday = App.FemaleFeedClockDetailsCT2Data.Week2Sunday;
            if (Sunday2.Text == "X")
            {
                Week2Sunday = false;
                App.FemaleFeedClockDetailsCT2Data.Sunday2 = " ";
            }
            else
            {
                Week2Sunday = true;
                App.FemaleFeedClockDetailsCT2Data.Sunday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Sunday = Week2Sunday;
        }

        /// <summary>
        /// Toggles Monday of week 2 between "X" and " " and sets Week2Monday to match.
        /// </summary>
        private void Monday2Tapped(object sender, EventArgs e)
        {
            bool Week2Monday = App.FemaleFeedClockDetailsCT2Data.Week2Monday;
            if (Monday2.Text == "X")
            {
                Week2Monday = false;
                App.FemaleFeedClockDetailsCT2Data.Monday2 = " ";
            }
            else
            {
                Week2Monday = true;
                App.FemaleFeedClockDetailsCT2Data.Monday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Monday = Week2Monday;
        }

        /// <summary>
        /// Toggles Tuesday of week 2 and sets Week2Tuesday to match.
        /// </summary>
        private void Tuesday2Tapped(object sender, EventArgs e)
        {
            bool Week2Tuesday = App.FemaleFeedClockDetailsCT2Data.Week2Tuesday;
            if (Tuesday2.Text == "X")
            {
                Week2Tuesday = false;
                App.FemaleFeedClockDetailsCT2Data.Tuesday2 = " ";
            }
            else
            {
                Week2Tuesday = true;
                App.FemaleFeedClockDetailsCT2Data.Tuesday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Tuesday = Week2Tuesday;
        }

        /// <summary>
        /// Toggles Wednesday of week 2 and sets Week2Wednesday to match.
        /// </summary>
        private void Wednesday2Tapped(object sender, EventArgs e)
        {
            bool Week2Wednesday = App.FemaleFeedClockDetailsCT2Data.Week2Wednesday;
            if (Wednesday2.Text == "X")
            {
                Week2Wednesday = false;
                App.FemaleFeedClockDetailsCT2Data.Wednesday2 = " ";
            }
            else
            {
                Week2Wednesday = true;
                App.FemaleFeedClockDetailsCT2Data.Wednesday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Wednesday = Week2Wednesday;
        }

        /// <summary>
        /// Toggles Thursday of week 2 and sets Week2Thursday to match.
        /// </summary>
        private void Thursday2Tapped(object sender, EventArgs e)
        {
            bool Week2Thursday = App.FemaleFeedClockDetailsCT2Data.Week2Thursday;
            if (Thursday2.Text == "X")
            {
                Week2Thursday = false;
                App.FemaleFeedClockDetailsCT2Data.Thursday2 = " ";
            }
            else
            {
                Week2Thursday = true;
                App.FemaleFeedClockDetailsCT2Data.Thursday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Thursday = Week2Thursday;
        }

        /// <summary>
        /// Toggles Friday of week 2 and sets Week2Friday to match.
        /// </summary>
        private void Friday2Tapped(object sender, EventArgs e)
        {
            bool Week2Friday = App.FemaleFeedClockDetailsCT2Data.Week2Friday;
            if (Friday2.Text == "X")
            {
                Week2Friday = false;
                App.FemaleFeedClockDetailsCT2Data.Friday2 = " ";
            }
            else
            {
                Week2Friday = true;
                App.FemaleFeedClockDetailsCT2Data.Friday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Friday = Week2Friday;
        }

        /// <summary>
        /// Toggles Saturday of week 2 and sets Week2Saturday to match.
        /// </summary>
        private void Saturday2Tapped(object sender, EventArgs e)
        {
            bool Week2Saturday = App.FemaleFeedClockDetailsCT2Data.Week2Saturday;
            if (Saturday2.Text == "X")
            {
                Week2Saturday = false;
                App.FemaleFeedClockDetailsCT2Data.Saturday2 = " ";
            }
            else
            {
                Week2Saturday = true;
                App.FemaleFeedClockDetailsCT2Data.Saturday2= "X";
            }
            App.FemaleFeedClockDetailsCT2Data.Week2Saturday = Week2Saturday;
        }

        /// <summary>
        /// The schedule event may be raised off the UI thread, so the recolor is queued on the main
        /// thread, where cell colors can be changed.
        /// </summary>
        private void FemaleFeedClockDetails_ScheduleChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(HighlightCurDay);
        }

    }
}
