/*
 * Runs the details page for one spare clock, bound to the shared App.SpareClockDetailsCT2Data
 * model. The constructor starts the model's subscription, wires the house selector and disconnect
 * views, and fills in the heading and graph height. It also hooks the clock-change and
 * events-entry handlers, and OnDisappearing unhooks the change handler and unsubscribes. Each
 * tapped time label opens the shared ClocksTimeEditor popover with a new ClocksPopoverViewModel.
 * The graph button animates the chart's height, and a clock-data change shows one alert and then
 * leaves the page.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace API.Mobile.CT3
{
    public partial class SpareClockCT2Details : BasePage
    {
        /// <summary>
        /// Replaced on every label tap; holds the view model last handed to ClocksTimeEditor.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Set by the first ClockDataChanged and never reset, so one page instance shows at most
        /// one alert and navigates away once.
        /// </summary>
        bool _alreadyCalled;

        public SpareClockCT2Details()
        {
            // The subscription runs on the thread pool and is not awaited, so the page is built
            // and bound before any data may have arrived.
            Task.Run(App.SpareClockDetailsCT2Data.Subscribe).ConfigureAwait(false);
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.SpareClockDetailsCT2Data);
            HouseSelectorView = HouseSelector;            
            DisconnectedView = DisconnectView;
            // Example: ClockIndex 0 gives the localized title followed by 1.
            App.SpareClockDetailsCT2Data.HeadingText = $"{Resx.AppResources.Clocks_SpareClocks_ClockDetails_Title} {App.SpareClockDetailsCT2Data.ClockIndex + 1}";
            // Stores the height set in XAML as the full height that ShowGraph_Clicked grows the
            // chart back to.
            App.SpareClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
            App.SpareClockDetailsCT2Data.GraphShowing = true;

            EventsEntry.Unfocused += EventsEntry_Unfocused;

            App.SpareClockDetailsCT2Data.ClockDataChanged += SpareClockDetails_ClockDataChanged;


            BindingContext = App.SpareClockDetailsCT2Data;

        }

        /// <summary>
        /// The work is queued onto the main thread, where DisplayAlert and navigation run; the flag
        /// is tested there, so a burst of events still leads to one alert.
        /// </summary>
        private void SpareClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            //Throw popup this clock is actually a CT3 and then go back
            Device.BeginInvokeOnMainThread(() =>
            {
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
            // If the model now reports a CT3 clock, only this page is popped; otherwise the
            // message names the current house and the stack is popped to the root page.
            if (App.SpareClockDetailsCT2Data.IsCT3)
            {
                alertMessageText = Resx.AppResources.Clocks_CT2ToCT3AlertMessageText;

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
            // Stays disabled until the animation's finished callback, so a second tap cannot start
            // a clashing animation.
            ShowGraphButton.IsEnabled = false;
            App.SpareClockDetailsCT2Data.GraphShowing = !App.SpareClockDetailsCT2Data.GraphShowing;
            if (App.SpareClockDetailsCT2Data.GraphShowing)
            {
                // Grows the height from 0 to the stored GraphHeight over 250 ms; the view is made
                // visible before the commit so the growth is seen.
                Animation animation = new Animation(v => ClockChartView.HeightRequest = v, 0, App.SpareClockDetailsCT2Data.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                animation.Commit(ClockChartView, "ShowGraph", length: 250, finished: (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // Saves the current height before shrinking, so the next show returns to it; the
                // view is hidden only after it reaches 0.
                App.SpareClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
                Animation animation = new Animation(v => ClockChartView.HeightRequest = v, App.SpareClockDetailsCT2Data.GraphHeight, 0, Easing.CubicOut);
                animation.Commit(ClockChartView, "HideGraph", length: 250, finished: (v, c) =>
                {
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                }); ;
            }
        }



        /// <summary>
        /// An empty entry leaves the value as it is. Text that is not a whole number, or is
        /// negative, clears the entry.
        /// </summary>
        private void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (EventsEntry.Text == string.Empty)
                return;

            if (!uint.TryParse(EventsEntry.Text, out var tempValue))
            {
                EventsEntry.Text = "";
                return;
            }


            // Zero and values above MaxNbrOfEvents are also rejected. With a maximum of 10, "5" is
            // set and sent, while "12" clears the entry.
            if (tempValue <= App.SpareClockDetailsCT2Data.MaxNbrOfEvents && tempValue != 0)
            {
                App.SpareClockDetailsCT2Data.NbrOfEvents.SetValue(tempValue);
                // Not awaited; false is the value SpareClockDetails passes when the change goes to
                // the current house only.
                App.SpareClockDetailsCT2Data.NbrOfEvents.SendData(false);
            }
            else
                EventsEntry.Text = "";
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Mirrors the constructor: the change handler is detached first, then an unawaited
            // unsubscribe is started.
            App.SpareClockDetailsCT2Data.ClockDataChanged -= SpareClockDetails_ClockDataChanged;

            Task.Run(App.SpareClockDetailsCT2Data.Unsubscribe).ConfigureAwait(false);
        }

        private void OnTimeStartLabelTapped(object sender, EventArgs e)
        {
            if (App.SpareClockDetailsCT2Data.IsEnabled is false)
                return;

            var label = (Label)sender;
            // 12-hour editing is the default and switches to 24-hour when the user's clock type is
            // 24-hour.
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            // The tapped label sits three levels below the element whose BindingContext is the row
            // item, so changing that nesting in XAML breaks this cast.
            var dataItem = (SpareClockDetailsCT2DataItem)label.Parent.Parent.Parent.BindingContext;


            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseStartText, label.Text, "TimeStart", timeFormat, dataItem.TimeStart);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            if (App.SpareClockDetailsCT2Data.IsEnabled is false)
                return;

            var label = (Label)sender;
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            var dataItem = (SpareClockDetailsCT2DataItem)label.Parent.Parent.Parent.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderOnAtText, label.Text, "TimeOnAt", timeFormat, dataItem.TimeOnAt);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            if (App.SpareClockDetailsCT2Data.IsEnabled is false)
                return;

            var label = (Label)sender;

            var timeFormat = UnitConverter.TimeFormat.Clock12;
            // Unlike the start and on-at labels, this label carries the row item as its own
            // BindingContext.
            var dataItem = (SpareClockDetailsCT2DataItem)label.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;

            _popoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Clocks_BaseHeaderOffAtText, label.Text, "TimeOffAt", timeFormat, dataItem.TimeOffAt);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            // There is no IsEnabled check here, so run-for can be edited whatever the model's
            // enabled state.
            var label = (Label)sender;

            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            var dataItem = (SpareClockDetailsCT2DataItem)label.BindingContext;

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
        /// Calling Unfocus on UWP routes the Completed key through EventsEntry_Unfocused, so the
        /// value is still validated and sent.
        /// </summary>
        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // The Unfocus event does not fire on uwp - https://forums.xamarin.com/discussion/12385/unfocus-event-on-uwp
            if (Device.RuntimePlatform == "UWP")
                EventsEntry.Unfocus();
        }
    }
}
