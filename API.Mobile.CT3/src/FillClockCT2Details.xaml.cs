/*
 * Shows one fill clock's details from App.FillClockDetailsCT2Data, with a graph that can be
 * collapsed, entry boxes for the event count and the preset amount, and labels that open a time
 * editor popover. The constructor subscribes and adds the handlers. OnDisappearing removes them
 * and unsubscribes, and OnAppearing adds them back only after that has happened, as tracked by
 * _handlersRemoved, so they are never doubled. The first ClockDataChanged while the page is shown
 * raises an alert naming the current house and then returns to the root page. The heading depends
 * on PresetIndex, which is read once while the page is built.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FillClockCT2Details : BasePage
    {
        /// <summary>
        /// Holds the view model of the time editor popover opened last, and each label tap replaces
        /// it.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Set only once and never cleared, so each page instance shows the change alert at most
        /// one time.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// True after OnDisappearing has removed the handlers and the subscription.
        /// </summary>
        private bool _handlersRemoved;

        public FillClockCT2Details()
        {
            // Subscribing starts in the constructor and again in OnAppearing after the page has
            // disappeared, while unsubscribing is in OnDisappearing.
            Task.Run(async () => await App.FillClockDetailsCT2Data.Subscribe()).ConfigureAwait(false);
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.FillClockDetailsCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // PresetIndex 0 gives the female title, 1 gives the male title, and any other value
            // gives the general title. Because it is read only here, a later change does not
            // retitle a page that is already open.
            App.FillClockDetailsCT2Data.HeadingText = App.FillClockDetailsCT2Data.PresetIndex switch
            {
                0 => AppResources.Clocks_FillClocks_ClockDetailsTitle_Female,
                1 => AppResources.Clocks_FillClocks_ClockDetailsTitle_Male,
                _ => AppResources.Clocks_FillClocks_ClockDetailsTitle,
            };
            BindingContext = App.FillClockDetailsCT2Data;

            // The chart's requested height from the layout is kept as the full height that the
            // show animation grows back to.
            App.FillClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
            App.FillClockDetailsCT2Data.GraphShowing = true;

            EventsEntry.Unfocused += EventsEntry_Unfocused;
            PresetEntry.Unfocused += PresetEntry_Unfocused;
            // Added in the constructor, removed in OnDisappearing and added again in OnAppearing,
            // so the alert can fire only while this page is shown.
            App.FillClockDetailsCT2Data.ClockDataChanged += FillClockDetails_ClockDataChanged;
        }

        private void FillClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            // The check and the set both run on the main thread, so several changes arriving close
            // together still produce a single alert.
            Device.BeginInvokeOnMainThread(() => {
                if (_alreadyCalled == false)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        private async void AlertMessage()
        {
            string messageString = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", messageString, AppResources.GenericPopup_OkButtonText);
            // Runs only after the user has closed the alert.
            await Navigation.PopToRootAsync();
        }

        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // Disabled until the animation's finish callback runs, so a second tap cannot start an
            // overlapping animation.
            ShowGraphButton.IsEnabled = false;

            // Toggle graph visibility.
            App.FillClockDetailsCT2Data.GraphShowing = !App.FillClockDetailsCT2Data.GraphShowing;

            if (App.FillClockDetailsCT2Data.GraphShowing)
            {
                // Animate from hidden to shown.
                Animation animation = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FillClockDetailsCT2Data.GraphHeight, Easing.CubicIn);
                // Made visible before the animation starts, so the growth from zero height can be
                // seen.
                ClockChartView.IsVisible = true;
                // Steps every 16 ms over 250 ms in total.
                ClockChartView.Animate("ShowGraph", animation, 16, 250, null, (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Animate from shown to hidden.
                App.FillClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
                // The current height was saved just above, so the next show returns to it, and
                // this animation shrinks the chart from there to zero.
                Animation animation = new Animation(h => ClockChartView.HeightRequest = h, App.FillClockDetailsCT2Data.GraphHeight, 0, Easing.CubicOut);

                ClockChartView.Animate("HideGraph", animation, 16, 250, null, (v, c) =>
                {
                    // Hidden only once the chart has shrunk to zero.
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                });
            }
        }

        private void ResetPreset_Clicked(object sender, EventArgs e)
        {
            App.FillClockDetailsCT2Data.ResetPreset = true;
        }

        private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // An empty box is left as it is and nothing is sent.
            if (EventsEntry.Text == string.Empty)
                return;

            // Text that is not a whole non-negative number clears the box and sends nothing.
            if (!uint.TryParse(EventsEntry.Text, out uint eventsAmount))
            {
                EventsEntry.Text = "";
                return;
            }
            // Only values from 1 to MaxNbrOfEvents inclusive are sent. With a maximum of 10, "10"
            // is sent while "0" or "11" clears the box.
            if (eventsAmount > App.FillClockDetailsCT2Data.MaxNbrOfEvents || eventsAmount == 0)
            {
                EventsEntry.Text = "";
                return;
            }

            // The value is set before SendData is awaited, which sends it with the argument false.
            App.FillClockDetailsCT2Data.NbrOfEvents.SetValue(eventsAmount);
            await App.FillClockDetailsCT2Data.NbrOfEvents.SendData(false);
        }

        private void PresetEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // An empty box stores nothing. A null Text is not equal to the empty string, so it
            // fails TryParse below and the box is set to empty.
            if (PresetEntry.Text == string.Empty)
                return;

            // Text that is not a whole non-negative number clears the box and stores nothing.
            if (!uint.TryParse(PresetEntry.Text, out uint presetAmount))
            {
                PresetEntry.Text = "";
                return;
            }
            // Zero is stored like any other number, and only after that is the box cleared.
            App.FillClockDetailsCT2Data.PresetAmount = presetAmount;
            if (presetAmount == 0)
            {
                PresetEntry.Text = "";
                return;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // False on the first appearance, because the constructor has already subscribed and
            // added the handlers, and adding them again would make each event run twice.
            if (_handlersRemoved)
            {
                _handlersRemoved = false;
                Task.Run(async () => await App.FillClockDetailsCT2Data.Subscribe()).ConfigureAwait(false);
                EventsEntry.Unfocused += EventsEntry_Unfocused;
                PresetEntry.Unfocused += PresetEntry_Unfocused;
                App.FillClockDetailsCT2Data.ClockDataChanged += FillClockDetails_ClockDataChanged;
            }
        }

        protected override void OnDisappearing()
        {
            // The handlers are removed so that focus changes and clock data changes do nothing
            // while the page is hidden.
            _handlersRemoved = true;
            EventsEntry.Unfocused -= EventsEntry_Unfocused;
            PresetEntry.Unfocused -= PresetEntry_Unfocused;
            App.FillClockDetailsCT2Data.ClockDataChanged -= FillClockDetails_ClockDataChanged;
            base.OnDisappearing();

            // Started on a pool task and not awaited.
            Task.Run(async () => await App.FillClockDetailsCT2Data.Unsubscribe()).ConfigureAwait(false);
        }

        private void OnTimeStartLabelTapped(object sender, EventArgs e)
        {
            // The sender must be a Label bound to a FillClockDetailsCT2DataItem, or one of the
            // casts here throws.
            Label timeLabel = (Label)sender;
            // Uses 12-hour format unless the converter is set to 24-hour clocks.
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
                format = UnitConverter.TimeFormat.Clock24;

            FillClockDetailsCT2DataItem dataItem = (FillClockDetailsCT2DataItem)timeLabel.BindingContext;
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseStartText, timeLabel.Text, "TimeStart", format, dataItem.TimeStart, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            // The editor opens by becoming visible, bound to the new popover view model.
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            Label timeLabel = (Label)sender;
            // Run times always use hours, minutes and seconds, whatever the clock type.
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.HoursMinutesSeconds;

            FillClockDetailsCT2DataItem dataItem = (FillClockDetailsCT2DataItem)timeLabel.BindingContext;
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText, timeLabel.Text, "TimeRunFor", format, dataItem.TimeRunFor, true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Manually deselect item.
            FeederFillClockListView.SelectedItem = null;
        }

        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // On UWP only, completing the entry removes its focus, which raises Unfocused so the
            // same validation runs.
            if (Device.RuntimePlatform == "UWP")
                EventsEntry.Unfocus();
        }

        private void PresetEntry_OnCompleted(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP")
                PresetEntry.Unfocus();
        }
    }
}
