/*
 * Code-behind for a page that shows and edits one male feed clock held in the shared
 * App.MaleFeedClockDetailsData object, which is both the binding context and the target of every
 * edit. The constructor starts that object's subscription, fills the curve picker and attaches
 * handlers; OnDisappearing detaches them and starts the unsubscription. Edits to the events count,
 * the week 1 and week 2 day bitmasks and the curve all follow one pattern: if the mobile server
 * version allows it, an action sheet asks whether to send to the current house or all houses, then
 * the change goes out with false for the current house or true for all houses. Time labels open a
 * shared editor popover, and a clock data change shows one alert and navigates away.
 */
using System;
using System.Threading.Tasks;

using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;

using Xamarin.Forms;

using UnitConverter = API.Mobile.CT3.UnitConverter;


namespace API.Mobile.CT3
{
    public partial class MaleFeedClockDetails : BasePage
    {
        /// <summary>
        /// Last view model handed to ClocksTimeEditor; each time-label tap replaces it with a new
        /// one for the tapped field.
        /// </summary>
        private      ClocksPopoverViewModel _popoverBindingContext;
        /// <summary>
        /// Set by the first ClockDataChanged that is handled and never cleared, so one page
        /// instance shows the alert and navigates away only once, even if the event fires
        /// repeatedly.
        /// </summary>
        private bool  _alreadyCalled = false;

        /// <summary>
        /// Prepares the page around the shared App.MaleFeedClockDetailsData object, which stays the
        /// binding context and is what every handler below reads and writes.
        /// </summary>
        public MaleFeedClockDetails()
        {
            // Subscribe is started through Task.Run and not awaited, so the constructor goes on
            // building the UI while it runs; OnDisappearing starts the matching Unsubscribe the
            // same way.
            Task.Run( App.MaleFeedClockDetailsData.Subscribe ).ConfigureAwait( false );
            InitializeComponent();

            //Add house selector information
            HouseSelector.BaseDataModels.Add( App.MaleFeedClockDetailsData );
            // Hands these XAML views to properties inherited from BasePage.
            HouseSelectorView = HouseSelector;
            DisconnectedView  = DisconnectView;

            // Curves are only available for standard programs
            if( ProgramType.CurrentHouse.IsStandard )
            {
                // Item order makes the picker index equal the curve number: index 0 is the off
                // entry and indices 1 to 4 are curves 1 to 4. CurvePicker_OnSelectedIndexChanged
                // relies on this when it compares CurvePickerIndex with CurveNumber and when it
                // resets SelectedIndex to CurveNumber.
                CurvePicker.Items.Add( AppResources.Clocks_BaseCurveOffText );
                CurvePicker.Items.Add( "1" );
                CurvePicker.Items.Add( "2" );
                CurvePicker.Items.Add( "3" );
                CurvePicker.Items.Add( "4" );
            }
            else
            {
                // For non-standard programs the picker gets no items and both it and its label are
                // hidden.
                CurvePicker.IsVisible = false;
                CurveLabel.IsVisible  = false;
            }

            //page functionality setup
            App.MaleFeedClockDetailsData.HeadingText = AppResources.Clocks_MaleFeedClocks_ClockDetailsTitle + " " + ( App.MaleFeedClockDetailsData.ClockIndex + 1 );
            // The heading set just above adds 1 to ClockIndex, so index 0 shows a title ending in
            // 1.
            BindingContext                           = App.MaleFeedClockDetailsData;
            // The chart's initial requested height becomes the height restored by
            // ShowGraph_Clicked. GraphShowing starts true, so the first click collapses the chart.
            App.MaleFeedClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
            App.MaleFeedClockDetailsData.GraphShowing = true;

            //buttons and events
            EventsEntry.Unfocused += EventsEntry_Unfocused;

            CurvePicker.SelectedIndexChanged += CurvePicker_OnSelectedIndexChanged;

            // The shared data object keeps references to these handlers until OnDisappearing
            // removes them, so each += here has a matching -= there.
            App.MaleFeedClockDetailsData.ClockDataChanged += MaleFeedClockDetails_ClockDataChanged;
            App.MaleFeedClockDetailsData.ScheduleChanged  += MaleFeedClockDetails_ScheduleChanged;
        }

        /// <summary>
        /// The work is moved to the main thread because it shows an alert and navigates. The flag
        /// is tested and set inside that callback, so every check runs on the main thread and a
        /// burst of events produces a single alert.
        /// </summary>
        private void MaleFeedClockDetails_ClockDataChanged( object sender, EventArgs e )
        {
            Device.BeginInvokeOnMainThread( () =>
                                            {
                                                if( !_alreadyCalled )
                                                {
                                                    _alreadyCalled = true;
                                                    AlertMessage();
                                                }
                                            } );
        }

        /// <summary>
        /// IsCT2 picks the message and the navigation target. A CT-2 clock pops only this page; any
        /// other clock pops back to the root page. Being async void, the caller does not wait for
        /// the alert to close.
        /// </summary>
        private async void AlertMessage()
        {
            string alertMessage = null;
            // Check if Clock is CT-2 or Enhanced to display correct house selector alert text
            if( App.MaleFeedClockDetailsData.IsCT2 )
            {
                alertMessage = AppResources.Clocks_CT3ToCT2AlertMessageText;
                await DisplayAlert( "Alert", alertMessage, AppResources.GenericPopup_OkButtonText );
                // Return to previous screen
                await Navigation.PopAsync();
            }
            else
            {
                // The resource text is followed directly by the current house's full name, with no
                // separator added here.
                alertMessage = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
                await DisplayAlert( "Alert", alertMessage, AppResources.GenericPopup_OkButtonText );
                //Return to Main Last Selected Screen
                await Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Toggles the chart with a height animation that runs 250 ms at a 16 ms frame rate. The
        /// button stays disabled until the animation's finished callback runs, so a second tap
        /// cannot start an opposing animation partway through.
        /// </summary>
        private void ShowGraph_Clicked( object sender, EventArgs e )
        {
            ShowGraphButton.IsEnabled = false;

            App.MaleFeedClockDetailsData.GraphShowing = !App.MaleFeedClockDetailsData.GraphShowing;

            if( App.MaleFeedClockDetailsData.GraphShowing )
            {
                // Grows from 0 to the saved GraphHeight. IsVisible is set before the animation
                // starts, so the growth can be seen from the first frame.
                Animation animation = new Animation( h => ClockChartView.HeightRequest = h, 0, App.MaleFeedClockDetailsData.GraphHeight, Easing.CubicIn );
                ClockChartView.IsVisible = true;
                ClockChartView.Animate( "ShowGraph", animation, 16, 250, null,
                                        ( v, c ) =>
                                        {
                                            ShowGraphButton.Text      = "Hide Graph";
                                            ShowGraphButton.IsEnabled = true;
                                        } );
            }
            else
            {
                // The current height is saved before collapsing, so the next show grows back to
                // this height. Visibility is turned off only after the height has reached 0.
                App.MaleFeedClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
                Animation animation = new Animation( h => ClockChartView.HeightRequest = h, App.MaleFeedClockDetailsData.GraphHeight, 0, Easing.CubicOut );
                ClockChartView.Animate( "HideGraph", animation, 16, 250, null,
                                        ( v, c ) =>
                                        {
                                            ClockChartView.IsVisible  = false;
                                            ShowGraphButton.IsEnabled = true;
                                            ShowGraphButton.Text      = "Show Graph";
                                        } );
            }
        }


        /// <summary>
        /// Validates and sends the event count when the entry loses focus. Empty text is left
        /// alone. A value from 1 to MaxNbrOfEvents is offered for sending. Anything else is
        /// dropped: with a maximum of 10, both 0 and 12 are discarded. Every path past the empty
        /// check ends with the entry cleared.
        /// </summary>
        private async void EventsEntry_Unfocused( object sender, FocusEventArgs e )
        {
            if( string.IsNullOrEmpty( EventsEntry.Text ) )
            {
                return;
            }

            // Text that is not a whole number in the uint range is dropped and the entry is
            // cleared.
            uint tempValue;
            if( !uint.TryParse( EventsEntry.Text, out tempValue ) )
            {
                EventsEntry.Text = "";
                return;
            }
            // The upper bound is inclusive: with MaxNbrOfEvents 10, a value of 10 is sent and 11
            // is not.
            if( tempValue <= App.MaleFeedClockDetailsData.MaxNbrOfEvents && tempValue != 0 )
            {
                string sendToName = "";
                try
                {
                    // A missing gateway, server or parsed version falls back to 0.0.0.0. That
                    // fails the test below, so the change goes to the current house without
                    // asking.
                    var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                    // Major and Revision are tested separately. A version with Major 3 and
                    // Revision 317 offers the choice; one with Revision 316 does not.
                    if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                    {
                        // The sheet returns the text of the button picked. Cancel returns
                        // "Cancel", which matches no case below, so nothing is sent.
                        sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                    }
                    else
                    {
                        sendToName = "Current House";
                    }
                }
                catch
                {
                    // Any exception while reading the version or showing the sheet falls back to
                    // sending to the current house only.
                    sendToName = "Current House";
                }

                switch( sendToName )
                {
                    case "Current House":
                        // SetValue stores the new count and SendData sends it. The argument is
                        // false for this house and true for all houses.
                        App.MaleFeedClockDetailsData.NbrOfEvents.SetValue( tempValue );
                        await App.MaleFeedClockDetailsData.NbrOfEvents.SendData( false );
                        break;
                    case "All Houses":
                        App.MaleFeedClockDetailsData.NbrOfEvents.SetValue( tempValue );
                        await App.MaleFeedClockDetailsData.NbrOfEvents.SendData( true );
                        break;
                }
            }
            EventsEntry.Text = "";
        }

        /// <summary>
        /// Detaches every handler attached in the constructor, because the shared data object
        /// outlives this page. It then starts Unsubscribe through Task.Run without waiting for it.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            EventsEntry.Unfocused -= EventsEntry_Unfocused;
            CurvePicker.SelectedIndexChanged -= CurvePicker_OnSelectedIndexChanged;
            App.MaleFeedClockDetailsData.ClockDataChanged -= MaleFeedClockDetails_ClockDataChanged;
            App.MaleFeedClockDetailsData.ScheduleChanged  -= MaleFeedClockDetails_ScheduleChanged;
            
            Task.Run( App.MaleFeedClockDetailsData.Unsubscribe ).ConfigureAwait( false );
        }

        /////////time select tap
        private void OnTimeOnAtLabelTapped( object sender, EventArgs e )
        {
            // While the clock is not enabled, taps on this label do nothing.
            if( !App.MaleFeedClockDetailsData.IsEnabled )
            {
                return;
            }

            var                        l             = (Label)sender;
            var                        format        = UnitConverter.TimeFormat.Clock12;
            // The row item is taken from the label's third ancestor, so this cast depends on how
            // the label is nested in the XAML template. The off-at and run-for handlers read the
            // label's own BindingContext instead.
            MaleFeedClockDetailsDataItem clockDataItem = (MaleFeedClockDetailsDataItem)l.Parent.Parent.Parent.BindingContext;
            // The popover format follows the app clock type: 24-hour when HOURS24 is set,
            // otherwise 12-hour. On-at times never include seconds.
            if( UnitConverter.CurrentClockType == UnitConverter.ClockType.HOURS24 )
            {
                format = UnitConverter.TimeFormat.Clock24;
            }
            // Opens the shared editor for this row. It is given the header, the label's current
            // text, the field name "TimeOnAt", the chosen format, the item's TimeOnAt and false.
            _popoverBindingContext = new ClocksPopoverViewModel( AppResources.Clocks_BaseHeaderOnAtText, l.Text, "TimeOnAt", format, clockDataItem.TimeOnAt, false );
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible      = true;
        }

        private void OnTimeOffAtLabelTapped( object sender, EventArgs e )
        {
            if( !App.MaleFeedClockDetailsData.IsEnabled )
            {
                return;
            }

            var                          l             = (Label)sender;
            // Off-at times use the with-seconds formats. The same clock type check chooses between
            // 12-hour and 24-hour.
            var                          format        = UnitConverter.TimeFormat.Clock12WithSeconds;
            MaleFeedClockDetailsDataItem clockDataItem = (MaleFeedClockDetailsDataItem)l.BindingContext;
            if( UnitConverter.CurrentClockType == UnitConverter.ClockType.HOURS24 )
            {
                format = UnitConverter.TimeFormat.Clock24WithSeconds;
            }
            // Same popover as on-at, but it gets the "TimeOffAt" field name, the item's TimeOffAt
            // and true as the last argument.
            _popoverBindingContext = new ClocksPopoverViewModel( AppResources.Clocks_BaseHeaderOffAtText, l.Text, "TimeOffAt", format, clockDataItem.TimeOffAt, true );
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible      = true;
        }

        private void OnRunForLabelTapped( object sender, EventArgs e )
        {
            var                          l             = (Label)sender;
            // Run-for is a duration, so it always uses hours-minutes-seconds, whatever the
            // 12/24-hour setting.
            var                          format        = UnitConverter.TimeFormat.HoursMinutesSeconds;
            MaleFeedClockDetailsDataItem clockDataItem = (MaleFeedClockDetailsDataItem)l.BindingContext;
            _popoverBindingContext = new ClocksPopoverViewModel( AppResources.Clocks_BaseHeaderRunForText, l.Text, "TimeRunFor", format, clockDataItem.TimeRunFor, true );
            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible      = true;
        }


        /// <summary>
        /// Colours only today's week 1 day label: green when that day's flag is "X", red otherwise.
        /// Week 2 labels and the labels of other days are not touched.
        /// </summary>
        private void HighlightCurDay()
        {
            var today = DateTime.Today;
            switch( today.DayOfWeek )
            {
                case DayOfWeek.Sunday:
                    Sunday1.BackgroundColor = App.MaleFeedClockDetailsData.Sunday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Monday:
                    Monday1.BackgroundColor = App.MaleFeedClockDetailsData.Monday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Tuesday:
                    Tuesday1.BackgroundColor = App.MaleFeedClockDetailsData.Tuesday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Wednesday:
                    Wednesday1.BackgroundColor = App.MaleFeedClockDetailsData.Wednesday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Thursday:
                    Thursday1.BackgroundColor = App.MaleFeedClockDetailsData.Thursday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Friday:
                    Friday1.BackgroundColor = App.MaleFeedClockDetailsData.Friday1 == "X" ? Color.Green : Color.Red;
                    break;
                case DayOfWeek.Saturday:
                    Saturday1.BackgroundColor = App.MaleFeedClockDetailsData.Saturday1 == "X" ? Color.Green : Color.Red;
                    break;
            }
        }


        /// <summary>
        /// Clears the selection at once, so list rows are not left highlighted after a tap.
        /// </summary>
        private void OnItemSelected( object sender, SelectedItemChangedEventArgs e )
        {
            MaleFeedClockListView.SelectedItem = null;
        }

        private void EventsEntry_OnCompleted( object sender, EventArgs e )
        {
            // On UWP, Completed is turned into an explicit Unfocus. That raises Unfocused, so
            // EventsEntry_Unfocused runs to validate and send the value.
            if( Device.RuntimePlatform == "UWP" )
            {
                EventsEntry.Unfocus();
            }
        }

        /// <summary>
        ///     Sets the value of the Week 1 days the male feeder clock runs on
        ///     The sum of values are passed back to the CT-3/Server using DTMF
        /// </summary>
        private async void Sunday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Sunday1.Text == "X" )
            {
                // Week1Days holds one bit per day: Sunday 1, Monday 2, Tuesday 4, Wednesday 8,
                // Thursday 16, Friday 32, Saturday 64. Clearing Sunday turns a mask of 5 (Sunday
                // and Tuesday) into 4.
                curWeekValue                    &= ~1;
                // The checkbox text is updated before the send choice and is put back if the
                // choice is cancelled, so the screen matches the stored value.
                App.MaleFeedClockDetailsData.Sunday1 = " ";
            }
            else
            {
                // Setting Sunday turns a mask of 4 into 5. The new mask exists only in this local
                // until a send target is chosen.
                curWeekValue                    |= 1;
                App.MaleFeedClockDetailsData.Sunday1 = "X";
            }

            // Same version gate and send choice as the events entry. The sheet appears only when
            // Major is at least 3 and Revision is above 316. Otherwise, or on any exception, the
            // change goes to the current house.
            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    // The whole recomputed mask is set and sent, not just the one day. False
                    // limits it to the current house.
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    // True sends the same mask to all houses.
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    // Cancel: the mask is not sent and the checkbox text is rebuilt from the bit
                    // just changed. If the bit is now 0, the day was being unchecked, so "X" is
                    // put back.
                    App.MaleFeedClockDetailsData.Sunday1 = ( curWeekValue & 1 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Sunday )
            {
                // Today's colour depends on the flag just changed, so it is refreshed only when
                // the tapped day is today.
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Same flow as Sunday1Tapped, for Monday with bit value 2. Checking Monday turns a mask of
        /// 1 into 3.
        /// </summary>
        private async void Monday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Monday1.Text == "X" )
            {
                curWeekValue &= ~2;
                App.MaleFeedClockDetailsData.Monday1 =  " ";
            }
            else
            {
                curWeekValue |=  2;
                App.MaleFeedClockDetailsData.Monday1 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    // On cancel, Monday's checkbox text is rebuilt from bit 2 of the unsent mask.
                    App.MaleFeedClockDetailsData.Monday1 = ( curWeekValue & 2 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Monday )
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Tuesday, bit value 4. Otherwise identical to the other week 1 handlers, including the
        /// refresh of today's colour.
        /// </summary>
        private async void Tueday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Tuesday1.Text == "X" )
            {
                curWeekValue &= ~4;
                App.MaleFeedClockDetailsData.Tuesday1 =  " ";
            }
            else
            {
                curWeekValue |=  4;
                App.MaleFeedClockDetailsData.Tuesday1 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    // On cancel, Tuesday's text is rebuilt from bit 4.
                    App.MaleFeedClockDetailsData.Tuesday1 = ( curWeekValue & 4 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Tuesday )
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Wednesday, bit value 8. Checking it turns a mask of 7 into 15.
        /// </summary>
        private async void Wednesday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Wednesday1.Text == "X" )
            {
                curWeekValue &= ~8;
                App.MaleFeedClockDetailsData.Wednesday1 =  " ";
            }
            else
            {
                curWeekValue |=  8;
                App.MaleFeedClockDetailsData.Wednesday1 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Wednesday1 = ( curWeekValue & 8 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Wednesday )
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Thursday, bit value 16. Unchecking it turns a mask of 31 into 15.
        /// </summary>
        private async void Thursday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Thursday1.Text == "X" )
            {
                curWeekValue &= ~16;
                App.MaleFeedClockDetailsData.Thursday1 =  " ";
            }
            else
            {
                curWeekValue |=  16;
                App.MaleFeedClockDetailsData.Thursday1 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Thursday1 = ( curWeekValue & 16 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Thursday )
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Friday, bit value 32. Checking it on an empty mask of 0 gives 32.
        /// </summary>
        private async void Friday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Friday1.Text == "X" )
            {
                curWeekValue &= ~32;
                App.MaleFeedClockDetailsData.Friday1 =  " ";
            }
            else
            {
                curWeekValue |=  32;
                App.MaleFeedClockDetailsData.Friday1 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Friday1 = ( curWeekValue & 32 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Friday )
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        /// Saturday, bit value 64, the highest week day bit. With every day checked, the week 1
        /// mask is 127.
        /// </summary>
        private async void Saturday1Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 1)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week1Days );

            // calculate value based on selection / state
            if( Saturday1.Text == "X" )
            {
                curWeekValue &= ~64;
                App.MaleFeedClockDetailsData.Saturday1 =  " ";
            }
            else
            {
                curWeekValue |=  64;
                App.MaleFeedClockDetailsData.Saturday1 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week1Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Saturday1 = ( curWeekValue & 64 ) == 0 ? "X" : " ";
                    break;
            }

            // Do highlighting
            if( System.DateTime.Today.DayOfWeek == DayOfWeek.Saturday )
            {
                HighlightCurDay();
            }
        }

        /// <summary>
        ///     Sets the value of the Week 2 days the male feeder clock runs on
        ///     The sum of values are passed back to the CT-3/Server using DTMF
        /// </summary>
        private async void Sunday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Sunday2.Text == "X" )
            {
                // Week 2 uses the same bit per day as week 1 but is read from, stored in and sent
                // through Week2Days. These handlers do not refresh the highlight, which covers
                // week 1 only. Unchecking Sunday turns a mask of 1 into 0.
                curWeekValue &= ~1;
                App.MaleFeedClockDetailsData.Sunday2 = " ";
            }
            else
            {
                // Checking Sunday turns a mask of 126 into 127.
                curWeekValue |= 1;
                App.MaleFeedClockDetailsData.Sunday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    // Sets and sends the whole week 2 mask, for the current house only.
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    // On cancel, Sunday2's text is rebuilt from bit 1 of the unsent mask.
                    App.MaleFeedClockDetailsData.Sunday2 = ( curWeekValue & 1 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// Monday of week 2, bit value 2, with the same flow as Sunday2Tapped.
        /// </summary>
        private async void Monday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Monday2.Text == "X" )
            {
                curWeekValue &= ~2;
                App.MaleFeedClockDetailsData.Monday2 = " ";
            }
            else
            {
                curWeekValue |= 2;
                App.MaleFeedClockDetailsData.Monday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Monday2 = ( curWeekValue & 2 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// Tuesday of week 2, bit value 4.
        /// </summary>
        private async void Tuesday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Tuesday2.Text == "X" )
            {
                curWeekValue &= ~4;
                App.MaleFeedClockDetailsData.Tuesday2 = " ";
            }
            else
            {
                curWeekValue |= 4;
                App.MaleFeedClockDetailsData.Tuesday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Tuesday2 = ( curWeekValue & 4 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// Wednesday of week 2, bit value 8.
        /// </summary>
        private async void Wednesday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Wednesday2.Text == "X" )
            {
                curWeekValue &= ~8;
                App.MaleFeedClockDetailsData.Wednesday2 = " ";
            }
            else
            {
                curWeekValue |= 8;
                App.MaleFeedClockDetailsData.Wednesday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Wednesday2 = ( curWeekValue & 8 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// Thursday of week 2, bit value 16.
        /// </summary>
        private async void Thursday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Thursday2.Text == "X" )
            {
                curWeekValue &= ~16;
                App.MaleFeedClockDetailsData.Thursday2 = " ";
            }
            else
            {
                curWeekValue |= 16;
                App.MaleFeedClockDetailsData.Thursday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Thursday2 = ( curWeekValue & 16 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// Friday of week 2, bit value 32.
        /// </summary>
        private async void Friday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Friday2.Text == "X" )
            {
                curWeekValue &= ~32;
                App.MaleFeedClockDetailsData.Friday2 = " ";
            }
            else
            {
                curWeekValue |= 32;
                App.MaleFeedClockDetailsData.Friday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Friday2 = ( curWeekValue & 32 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// Saturday of week 2, bit value 64.
        /// </summary>
        private async void Saturday2Tapped( object sender, EventArgs e )
        {
            // (Get current DTMF Value of Week 2)        
            int curWeekValue = Convert.ToInt32( App.MaleFeedClockDetailsData.Week2Days );

            // calculate value based on selection / state
            if( Saturday2.Text == "X" )
            {
                curWeekValue &= ~64;
                App.MaleFeedClockDetailsData.Saturday2 = " ";
            }
            else
            {
                curWeekValue |= 64;
                App.MaleFeedClockDetailsData.Saturday2 = "X";
            }

            string sendToName = "";
            try
            {
                var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                {
                    sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                }
                else
                {
                    sendToName = "Current House";
                }
            }
            catch
            {
                sendToName = "Current House";
            }

            switch( sendToName )
            {
                case "Current House":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( false );
                    break;
                case "All Houses":
                    App.MaleFeedClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
                    await App.MaleFeedClockDetailsData.Week2Days.SendData( true );
                    break;
                default:
                    App.MaleFeedClockDetailsData.Saturday2 = ( curWeekValue & 64 ) == 0 ? "X" : " ";
                    break;
            }
        }

        /// <summary>
        /// A schedule change can alter today's week 1 flag, so the highlight is recomputed on the
        /// main thread, where label colours are set.
        /// </summary>
        private void MaleFeedClockDetails_ScheduleChanged( object sender, EventArgs e )
        {
            Device.BeginInvokeOnMainThread( HighlightCurDay );
        }

        /// <summary>
        /// Offers a curve change for sending when the picked index differs from the stored curve
        /// number, or when an active curve is set to the off entry.
        /// </summary>
        private async void CurvePicker_OnSelectedIndexChanged( object sender, EventArgs e )
        {
            // && binds tighter than ||. With CurveNumber 2, picking 3 passes because 3 != 2, and
            // picking 0 passes because 0 != 2, whatever CurveActive is. Picking 2 passes only if
            // CurveActive is true and the index is 0, which it is not, so nothing happens.
            if( App.MaleFeedClockDetailsData.CurveActive && App.MaleFeedClockDetailsData.CurvePickerIndex == 0 ||
                App.MaleFeedClockDetailsData.CurvePickerIndex != (long)App.MaleFeedClockDetailsData.CurveNumber.GetValue() )
            {
                string sendToName = "";
                try
                {
                    // Same version gate as the other editors. A missing version or any exception
                    // falls back to the current house.
                    var mobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );
                    if( mobileServerVersion.Major >= 3 && mobileServerVersion.Revision > 316 )
                    {
                        sendToName = await DisplayActionSheet( "Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" } );
                    }
                    else
                    {
                        sendToName = "Current House";
                    }
                }
                catch
                {
                    sendToName = "Current House";
                }

                switch( sendToName )
                {
                    case "Current House":
                        // The change is handed to CurvePickerIndexChanged, with false for this
                        // house and true for all houses.
                        await App.MaleFeedClockDetailsData.CurvePickerIndexChanged( false );
                        break;
                    case "All Houses":
                        await App.MaleFeedClockDetailsData.CurvePickerIndexChanged( true );
                        break;
                    default:
                        // Cancel sets the picker back to the stored curve number, which works
                        // because item indices equal curve numbers. If the index actually changes,
                        // this raises SelectedIndexChanged again, and the test at the top of this
                        // handler then decides whether to prompt.
                        CurvePicker.SelectedIndex = (int)App.MaleFeedClockDetailsData.CurveNumber.GetValue();
                        break;
                }
            }
        }
    }
}
