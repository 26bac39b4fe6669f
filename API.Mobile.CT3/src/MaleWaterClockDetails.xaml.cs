/*
 * Edits one male water clock through the shared App.MaleWaterClockDetailsData model. Houses on a
 * standard program get a curve picker, and a two-tab carousel switches between feed-day and
 * non-feed-day schedules. An entry sets the number of events, and tapping time labels opens the
 * ClocksTimeEditor popover. The constructor starts Subscribe and attaches the ClockDataChanged
 * handler; OnDisappearing detaches it and starts Unsubscribe, and OnAppearing restores both only
 * after a disappearance, so the handler is never attached twice. Curve and event-count changes can
 * go to the current house or to all houses, and that choice is offered only when the gateway's
 * mobile server version passes a check.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class MaleWaterClockDetails
    {
        /// <summary>
        /// Last carousel position handled by FeedDayView_OnItemChanged; it starts at 0, matching
        /// the FeedDayIndex of 0 that the overview page sets before pushing this page.
        /// </summary>
        private Int32 _currentPosition;
        /// <summary>
        /// Rebuilt on every time-label tap and handed to ClocksTimeEditor as its binding context.
        /// </summary>
        private ClocksPopoverViewModel _popoverBindingContext;

        /// <summary>
        /// Null until OnAppearing fills it, and set back to null in OnDisappearing.
        /// </summary>
        private ObservableCollection<MaleWaterClocksCarouselViewItem> CarouselItems { get; set; }
        
        /// <summary>
        /// Set on the first ClockDataChanged and never reset here, so each page instance alerts at
        /// most once.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// Tells OnAppearing that OnDisappearing released the subscription and handler and they
        /// must be restored; false on first appearance because the constructor already set both up.
        /// </summary>
        private bool _disappeared;
        public MaleWaterClockDetails()
        {
            // Started before the UI is built and not awaited, so the subscription runs alongside
            // InitializeComponent.
            Task.Run(App.MaleWaterClockDetailsData.Subscribe).ConfigureAwait(false);
            
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.MaleWaterClockDetailsData);

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            
            #region Standard Curve
            
            // Picker index maps straight to curve number: 0 is the off entry and 1 to 4 are the
            // curves. That is why CurvePicker_OnSelectedIndexChanged can compare CurvePickerIndex
            // with CurveNumber.
            if (ProgramType.CurrentHouse.IsStandard)
            {
                CurvePicker.IsVisible = true;
                CurveLabel.IsVisible = true;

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
            
            
            #endregion

            // CarouselItems has not been assigned yet here; OnAppearing supplies the two tab
            // items.
            ScreenCarouselView.ItemsSource = CarouselItems;
            
            // ClockIndex is zero-based, so index 0 is shown as clock 1.
            App.MaleWaterClockDetailsData.HeadingText = AppResources.Clocks_MaleWaterClocks_ClockDetailsTitle + " " + (App.MaleWaterClockDetailsData.ClockIndex + 1);

            BindingContext = App.MaleWaterClockDetailsData;

            // Records the chart's requested height as the full height that ShowGraph_Clicked
            // animates back to.
            App.MaleWaterClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.MaleWaterClockDetailsData.GraphShowing = true;

            CurvePicker.SelectedIndexChanged += CurvePicker_OnSelectedIndexChanged;
            EventsEntry.Unfocused += EventsEntry_Unfocused;

            App.MaleWaterClockDetailsData.ClockDataChanged += MaleWaterClockDetails_ClockDataChanged;

        }

        /// <summary>
        /// The handler is attached in the constructor, detached in OnDisappearing and attached
        /// again in OnAppearing when the page is shown again.
        /// </summary>
        private void MaleWaterClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
            // The flag check and DisplayAlert run in order on the UI thread, so several events
            // arriving together still produce one alert.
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
            string message = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Skipped on first appearance, because the constructor already subscribed and attached
            // the handler and doing it again here would add the handler twice.
            if (_disappeared)
            {
                _disappeared = false;
                Task.Run(App.MaleWaterClockDetailsData.Subscribe).ConfigureAwait(false);
                App.MaleWaterClockDetailsData.ClockDataChanged += MaleWaterClockDetails_ClockDataChanged;
            }

            // Rebuilt on each appearance because OnDisappearing clears and drops the collection.
            // Id 1 is the feed-day tab and Id 2 the non-feed-day tab, and their two icons are
            // swapped so each tab marks itself as the active one.
            CarouselItems = new ObservableCollection<MaleWaterClocksCarouselViewItem>
            {
                new MaleWaterClocksCarouselViewItem
                {
                    Id = 1,
                    TabTitleResourceText = AppResources.Clocks_BaseFeedDayText,
                    TabImage1 = "activeicon.png",
                    TabImage2 = "inactiveicon.png"
                },
                new MaleWaterClocksCarouselViewItem
                {
                    Id = 2,
                    TabTitleResourceText = AppResources.Clocks_BaseNonFeedDayText,
                    TabImage1 = "inactiveicon.png",
                    TabImage2 = "activeicon.png"
                }

            };

            ScreenCarouselView.ItemsSource = CarouselItems;
        }

        private void ShowGraph_Clicked(object sender, EventArgs e)
        {
            // Stays disabled until the animation's finished callback, so a second tap cannot start
            // an overlapping animation or flip GraphShowing mid-run.
            ShowGraphButton.IsEnabled = false;

            App.MaleWaterClockDetailsData.GraphShowing = !App.MaleWaterClockDetailsData.GraphShowing;
            
            Animation animation;

            if (App.MaleWaterClockDetailsData.GraphShowing)
            {
                // Grows from 0 to the stored height over 250 ms in 16 ms steps; the view is made
                // visible first so the growth can be seen.
                animation = new Animation(h => ClockChartView.HeightRequest = h, 0, App.MaleWaterClockDetailsData.GraphHeight, Easing.CubicIn);
                ClockChartView.IsVisible = true;
                ClockChartView.Animate("ShowGraph", animation, 16, 250, null, (v, c) =>
                {
                    ShowGraphButton.Text = "Hide Graph";
                    ShowGraphButton.IsEnabled = true;
                });
            }
            else
            {
                // The current height is saved before collapsing so the next show restores it, and
                // the view is hidden only once it reaches 0.
                App.MaleWaterClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                animation = new Animation(h => ClockChartView.HeightRequest = h, App.MaleWaterClockDetailsData.GraphHeight, 0, Easing.CubicOut);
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
            if (string.IsNullOrEmpty(EventsEntry.Text))
                return;

            // Non-numeric, negative or overflowing text parses as 0 and is dropped below; the empty
            // case is handled above.
            uint.TryParse(EventsEntry.Text, out uint tempValue);

            // Only values from 1 through MaxNbrOfEvents are sent. For example, with a maximum of
            // 8, "5" is sent while "0" or "9" is dropped, and the entry is cleared either way.
            if (tempValue <= App.MaleWaterClockDetailsData.MaxNbrOfEvents && tempValue != 0)
            {
                string actionSheetResult = "";
                try
                {
                    // A missing gateway, server or version falls back to new Version(), whose
                    // Major of 0 fails the check below.
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version();
                    
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        actionSheetResult = await DisplayActionSheet("Send Change To:", "Cancel", "",
                            "Current House", "All Houses");
                    }
                    else
                    {
                        actionSheetResult = "Current House";
                    }
                }
                catch
                {
                    // Any exception while reading the version or showing the sheet falls back to
                    // sending to the current house.
                    actionSheetResult = "Current House";
                }

                // Cancel, or any other result, matches no case, so nothing is sent and the entry
                // is still cleared below.
                switch (actionSheetResult)
                {
                    case "Current House":
                        // The value is set before SendData is awaited; passing true to SendData in
                        // the next case targets all houses.
                        App.MaleWaterClockDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.MaleWaterClockDetailsData.NbrOfEvents.SendData();
                        break;
                    case "All Houses":
                        App.MaleWaterClockDetailsData.NbrOfEvents.SetValue(tempValue);
                        await App.MaleWaterClockDetailsData.NbrOfEvents.SendData(true);
                        break;
                }
            }
            EventsEntry.Text = "";
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Read by OnAppearing to restore the subscription and the handler.
            _disappeared = true;

            App.MaleWaterClockDetailsData.ClockDataChanged -= MaleWaterClockDetails_ClockDataChanged;
            Task.Run(App.MaleWaterClockDetailsData.Unsubscribe).ConfigureAwait(false);

            // The collection is cleared and dropped here; OnAppearing creates a fresh one.
            CarouselItems.Clear();
            CarouselItems = null;
        }
        // Event Handling
        #region +++ TIME EDITOR VIEW STUFF +++
        
        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            // Taps are ignored while the clock data reports IsEnabled as false.
            if (App.MaleWaterClockDetailsData.IsEnabled == false)
                return;

            var labelSender = (Label) sender;
            var titleText = labelSender.Text;
            var headerText = AppResources.Clocks_BaseHeaderOnAtText;


            // On-at times are edited without seconds, and the 24-hour variant is used when
            // UnitConverter's clock type is Clock24.
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;

            // The item context is read from three parents above the label, whereas the other tap
            // handlers read it from the label itself.
            var bindingContext = (MaleWaterClockDetailsDataItem) labelSender.Parent.Parent.Parent.BindingContext;
            var time = bindingContext.TimeOnAt;

            // "TimeOnAt" names the item field being edited.
            _popoverBindingContext =
                new ClocksPopoverViewModel(headerText, titleText, "TimeOnAt", timeFormat, time, false);
            
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;

        }
        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            if (App.MaleWaterClockDetailsData.IsEnabled == false)
                return;
            
            var labelSender = (Label) sender;
            string titleText = labelSender.Text;
            string headerText = AppResources.Clocks_BaseHeaderOffAtText;

            // Off-at times include seconds, in 12- or 24-hour form to match the current clock
            // type.
            var timeFormat = UnitConverter.TimeFormat.Clock12WithSeconds;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24WithSeconds;
            
            var bindingContext = (MaleWaterClockDetailsDataItem) labelSender.BindingContext;
            var time = bindingContext.TimeOffAt;

            _popoverBindingContext =
                new ClocksPopoverViewModel(headerText, titleText, "TimeOffAt", timeFormat, time);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }
        private void OnRunForLabelTapped(object sender, EventArgs e)
        {
            var labelSender = (Label) sender;
            var titleText = labelSender.Text;
           
            var headerText = AppResources.Clocks_BaseHeaderRunForText;

            // Run-for is a duration, so it uses hours, minutes and seconds whatever the clock
            // type.
            var timeFormat = UnitConverter.TimeFormat.HoursMinutesSeconds;
            

            var bindingContext = (MaleWaterClockDetailsDataItem) labelSender.BindingContext;
            var time = bindingContext.TimeRunFor;

            _popoverBindingContext =
                new ClocksPopoverViewModel(headerText, titleText, "TimeRunFor", timeFormat, time);
            
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true; 
        }
        #endregion
        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection keeps rows unhighlighted; nothing else on this page reacts to
            // selection.
            MaleWaterClockListView.SelectedItem = null;
        }
        private async void FeedDayView_OnItemChanged(object sender, PositionChangedEventArgs e)
        {
            // Position 0 is the feed-day tab and 1 the non-feed-day tab; an unchanged position
            // needs no reload.
            if (ScreenCarouselView.Position == _currentPosition) 
                return;

            _currentPosition = ScreenCarouselView.Position;
            
            // The position is passed on as the feed-day picker index, and then any typed event
            // count is cleared.
            await App.MaleWaterClockDetailsData.SetFeedDayPickerIndex ((ushort)_currentPosition);
            EventsEntry.Text = "";
        }
        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // On UWP, completing the entry removes focus explicitly, so EventsEntry_Unfocused runs
            // and sends the value.
            if (Device.RuntimePlatform == "UWP")
                EventsEntry.Unfocus();
        }
        private async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when the picker already shows the stored curve, except when the curve is
            // active and the off entry is picked. With CurveActive true, index 0 and CurveNumber
            // 0, the change still goes through; with CurveActive false, index 2 and CurveNumber 2,
            // it returns.
            if ((!App.MaleWaterClockDetailsData.CurveActive || App.MaleWaterClockDetailsData.CurvePickerIndex != 0) && App.MaleWaterClockDetailsData.CurvePickerIndex == (Int64)(UInt64)App.MaleWaterClockDetailsData.CurveNumber.GetValue()) 
                return;

            string actionSheetResult = "";
            try
            {
                // This is the same version gate as the events entry: the choice between the
                // current house and all houses is offered only on major version 3 or higher with a
                // revision above 316.
                var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version();
                    
                if (version.Major >= 3 && version.Revision > 316)
                {
                    actionSheetResult = await DisplayActionSheet("Send Change To:", "Cancel", "",
                        "Current House", "All Houses");
                }
                else
                {
                    actionSheetResult = "Current House";
                }
            }
            catch
            {
                actionSheetResult = "Current House";
            }

            switch (actionSheetResult)
            {
                case "Current House":
                    // false sends to the current house only; true in the next case sends to all
                    // houses.
                    await App.MaleWaterClockDetailsData.CurvePickerIndexChanged(false);
                    break;
                case "All Houses":
                    await App.MaleWaterClockDetailsData.CurvePickerIndexChanged(true);
                    break;
                default:
                    // On cancel the picker is set back to the stored curve number, which works
                    // because picker index and curve number match.
                    CurvePicker.SelectedIndex = (int)App.MaleWaterClockDetailsData.CurveNumber.GetValue();
                    break;
            }

        }
    }
}
