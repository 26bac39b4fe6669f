/*
 * Edits one CT2 water clock through the shared App.WaterClockDetailsCT2Data model, which should
 * already hold the clock index and addresses when the page is constructed. A carousel switches
 * between feed-day and non-feed-day schedules. Tapping a row's start or run-for label opens a
 * shared time-editor popover, and an entry sets the number of events. The constructor subscribes
 * and hooks the data-changed event, and OnDisappearing undoes both. The graph collapses and
 * expands with an animation whose full height is kept in the model.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterClockCT2Details : BasePage
    {
        private ObservableCollection<WaterClocksCarouselViewItem> CarouselItems { get; set; }

        /// <summary>
        /// Last carousel position passed to the model; it starts at 0, the first tab.
        /// </summary>
        private int _currentPosition;
        private ClocksPopoverViewModel _popoverBindingContext;
        private bool _alreadyCalled;

        public WaterClockCT2Details()
        {
            Task.Run(App.WaterClockDetailsCT2Data.Subscribe).ConfigureAwait(false);
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.WaterClockDetailsCT2Data);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            ScreenCarouselView.ItemsSource = CarouselItems;
            // ClockIndex is zero-based, so index 2 is titled as clock 3.
            App.WaterClockDetailsCT2Data.HeadingText = AppResources.Clocks_WaterClocks_ClockDetailsTitle + " " + (App.WaterClockDetailsCT2Data.ClockIndex + 1);
            BindingContext = App.WaterClockDetailsCT2Data;
            // The XAML height request is saved as the graph's full height, and the graph starts
            // out shown.
            App.WaterClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
            App.WaterClockDetailsCT2Data.GraphShowing = true;
            EventsEntry.Unfocused += EventsEntry_Unfocused;
            App.WaterClockDetailsCT2Data.ClockDataChanged += WaterClockDetails_ClockDataChanged;
        }
        private void WaterClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_alreadyCalled == false) //if the CT3 gets disconnected, we would get an infinite loop of popups
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }
        private async void AlertMessage()
        {
            //indicate that we got kicked offline
            string msg = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", msg, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The two tabs are rebuilt each time the page appears because OnDisappearing clears
            // and drops the collection; the two items list the same icon names in opposite order.
            CarouselItems = new ObservableCollection<WaterClocksCarouselViewItem>
            {
                new WaterClocksCarouselViewItem {Id = 1, TabTitleResourceText = AppResources.Clocks_BaseFeedDayText, TabImage1 = "activeicon.png", TabImage2 = "inactiveicon.png"},
                new WaterClocksCarouselViewItem {Id = 2, TabTitleResourceText = AppResources.Clocks_BaseNonFeedDayText, TabImage1 = "inactiveicon.png", TabImage2 = "activeicon.png"},
            };
            ScreenCarouselView.ItemsSource = CarouselItems;
        }

        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // The button stays disabled until the animation finishes, so a second tap cannot start
            // an overlapping animation or flip GraphShowing midway.
            ShowGraphButton.IsEnabled = false;
            App.WaterClockDetailsCT2Data.GraphShowing = !App.WaterClockDetailsCT2Data.GraphShowing;

            if (App.WaterClockDetailsCT2Data.GraphShowing)
            {
                var startAnimation = new Animation(h => ClockChartView.HeightRequest = h, 0, App.WaterClockDetailsCT2Data.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", startAnimation, finished: (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // The current height is saved before collapsing so the next show grows back to it:
                // a height of 200 animates from 200 to 0 now and from 0 to 200 later.
                App.WaterClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;

                var stopAnimation = new Animation(h => ClockChartView.HeightRequest = h, App.WaterClockDetailsCT2Data.GraphHeight, 0, Easing.CubicOut);
                ClockChartView.Animate("HideGraph", stopAnimation, finished: (v, c) =>
                {
                    ClockChartView.IsVisible = false;
                    ShowGraphButton.IsEnabled = true;
                    ShowGraphButton.Text = "Show Graph";
                });
            }
        }

        private void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // An empty entry is left as it is and nothing is sent.
            if (EventsEntry.Text == string.Empty) return;

            // Only values from 1 to MaxNbrOfEvents are sent; with a maximum of 10, "5" is sent,
            // while "0", "12", "-1" or "abc" clear the entry.
            if (!uint.TryParse(EventsEntry.Text, out var val) || val > App.WaterClockDetailsCT2Data.MaxNbrOfEvents || val == 0)
            {
                EventsEntry.Text = "";
            }
            else
            {
                App.WaterClockDetailsCT2Data.NbrOfEvents.SetValue(val);
                App.WaterClockDetailsCT2Data.NbrOfEvents.SendData();
            }

        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.WaterClockDetailsCT2Data.ClockDataChanged -= WaterClockDetails_ClockDataChanged;
            Task.Run(App.WaterClockDetailsCT2Data.Unsubscribe).ConfigureAwait(false);
            CarouselItems.Clear();
            CarouselItems = null;
        }

        private void OnTimeStartLabelTapped(object sender, EventArgs e)
        {
            // Start times cannot be edited while the clock is disabled.
            if (App.WaterClockDetailsCT2Data.IsEnabled == false) return;
            var labelSender = (Label)sender;
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            // The row item is the binding context three parents up, so this cast depends on how
            // the label is nested in the XAML row.
            var itemData = (WaterClockDetailsCT2DataItem)labelSender.Parent.Parent.Parent.BindingContext;

            // The 12-hour format is the default, and the editor switches to 24-hour only when the
            // app's clock format is HH24.
            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.HH24)
                timeFormat = UnitConverter.TimeFormat.Clock24;
            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseStartText, labelSender.Text,
                "TimeStart", timeFormat, itemData.TimeStart);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            var labelSender = (Label)sender;
            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            // Unlike the start label, this label's own binding context is the row item.
            var itemData = (WaterClockDetailsCT2DataItem)labelSender.BindingContext;

            _popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText, labelSender.Text,
                "TimeRunFor", timeFormat, itemData.TimeRunFor,true);
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            //recycled cells, don't want a random two items selected
            WaterClockListView.SelectedItem = null;
        }

        private async void FeedDayView_OnItemChanged(object sender, PositionChangedEventArgs e)
        {
            // Position events for the tab already shown are ignored, so the model is re-pointed
            // only when the feed day actually changes.
            if (ScreenCarouselView.Position == _currentPosition) return;

            _currentPosition = ScreenCarouselView.Position;
            await App.WaterClockDetailsCT2Data.SetFeedDayPickerIndex((ushort) _currentPosition).ConfigureAwait(false);
            // The await above uses ConfigureAwait(false), so the entry is cleared back on the UI
            // thread; this drops any count typed for the previous feed day.
            Device.BeginInvokeOnMainThread(() => EventsEntry.Text = "");
        }

        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            //anonymous function bug workaround for UWP
            if (Device.RuntimePlatform == Device.UWP)
            {
                // Unfocus raises Unfocused, which runs the validation and send in
                // EventsEntry_Unfocused.
                EventsEntry.Unfocus();
            }
        }
    }
}
