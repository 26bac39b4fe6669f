/*
 * Runs the details page for one PDS flush clock. It binds the page to the shared
 * App.PDSFlushClockDetailsData object and lets the user toggle the chart, open time and output
 * editors for a tapped row, change the number of events, and toggle the days of two weekly
 * schedules. Each numeric edit is written locally first and then sent either to the current house
 * only or to all houses. Which of the two is used depends on a gateway server version check and an
 * action sheet. The page subscribes to clock data changes in the constructor, drops the
 * subscription in OnDisappearing and restores it in OnAppearing. The first change event shows an
 * alert and pops back to the root page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using API.Mobile.CT3.Model.Clocks;

namespace API.Mobile.CT3
{
	public partial class PDSFlushClockDetails : BasePage
	{
	#region Constructor
		/// <summary>
		/// Prepares the shared data object before any control is created: it loads the addresses,
		/// then starts the day-selector subscription on the thread pool without waiting for it, so
		/// the page is built while the subscription is still running.
		/// </summary>
		public PDSFlushClockDetails()
		{
			// Get all addresses from the clock output list
			App.PDSFlushClockDetailsData.SetAddresses();

			// Subscribe to changes for day of the week selectors
            Task.Run( App.PDSFlushClockDetailsData.Subscribe ).ConfigureAwait( false );
			
			// Must run before the following lines, because HouseSelector, DisconnectView,
			// CurvePicker and ClockChartView are the named XAML elements it creates; before this
			// call they are null.
			InitializeComponent();

			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;

			// The order fixes the indexes: 0 is No and 1 is Yes, and
			// UseCurvePicker_SelectedIndexChanged reads the item text by that index.
			CurvePicker.Items.Add( Resx.AppResources.No );
			CurvePicker.Items.Add( Resx.AppResources.Yes );

			App.PDSFlushClockDetailsData.HeadingText = Resx.AppResources.Clocks_PDSFlushClocks_ClockDetails_Title;
			// The binding context is the App-wide object, not one owned by this page, so values
			// set on it here stay there after the page is gone.
			BindingContext = App.PDSFlushClockDetailsData;

			App.PDSFlushClockDetailsData.GraphShowing = true;
			// The first reveal target is the height the XAML requested. For example, a
			// HeightRequest of 200 makes the first hide animate from 200 to 0, and the next show
			// from 0 back to 200.
			App.PDSFlushClockDetailsData.GraphHeight = ClockChartView.HeightRequest;

            // The handler is added in the constructor, removed in OnDisappearing and added again
            // in OnAppearing when the page is shown again. Any new subscription point must keep
            // these calls paired.
            App.PDSFlushClockDetailsData.ClockDataChanged += PDSFlushClockClockDetails_ClockDataChanged;
        }
	#endregion
	#region Private Variables

	// Variables that apply to the UI
	public bool SettingsShowing { get; set; } = true;
	#endregion
	#region Methods
	/// <summary>
	/// Can be raised while another thread is running, so the work is posted to the main thread,
	/// where the UI calls in AlertMessage are allowed.
	/// </summary>
	private void PDSFlushClockClockDetails_ClockDataChanged( object sender, EventArgs e )
	{
		// The flag is checked and set on the main thread, so a burst of change events queues up
		// there and only the first one shows the alert. The flag is never cleared, so later events
		// on this page instance do nothing.
		Device.BeginInvokeOnMainThread( () => { if( !_alreadyCalled ) { _alreadyCalled = true; AlertMessage(); } } );
	}

	/// <summary>
	/// Tells the user the clock data changed for the current house, with the resource text followed
	/// directly by the house's full name, then waits for OK before leaving the page.
	/// </summary>
	private async void AlertMessage()
	{
		string AlertMessage = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
		await DisplayAlert( "Alert", AlertMessage, Resx.AppResources.GenericPopup_OkButtonText );
		// Leaving the page triggers OnDisappearing, which removes the change handler and
		// unsubscribes.
		await Navigation.PopToRootAsync();
		return;
	}

	/// <summary>
	/// Runs on the first showing and on every return to the page. Only a return after
	/// OnDisappearing resubscribes, because the constructor has already subscribed for the first
	/// showing.
	/// </summary>
	protected override void OnAppearing()
	{
		// Call the base OnAppearing as we want to fire any base class events
		base.OnAppearing();

		// Recolors today's week-1 label from the current data, which may have changed while the
		// page was hidden.
		HighlightCurDay();

		// What OnDisappearing removed is restored when the page is shown again.
		if ( _disappeared )
		{
			// Cleared first so that a second OnAppearing without an OnDisappearing in between
			// cannot add the handler twice.
			_disappeared = false;
			Task.Run( App.PDSFlushClockDetailsData.Subscribe ).ConfigureAwait( false );
			App.PDSFlushClockDetailsData.ClockDataChanged += PDSFlushClockClockDetails_ClockDataChanged;
		}
	}

	/// <summary>
	/// Mirrors OnAppearing: the flag, the handler removal and the background unsubscribe are undone
	/// there, so both sides must stay in step.
	/// </summary>
	protected override void OnDisappearing()
	{
		// Call the base OnDisappearing as we want to fire any base class events
		base.OnDisappearing();

		_disappeared = true;

        // Removing the handler while the page is hidden means a change event then neither alerts
        // nor navigates from an off-screen page.
        App.PDSFlushClockDetailsData.ClockDataChanged -= PDSFlushClockClockDetails_ClockDataChanged;

        // Runs on the thread pool without waiting, so the page finishes disappearing while the
        // unsubscribe is still in progress.
        Task.Run( App.PDSFlushClockDetailsData.Unsubscribe ).ConfigureAwait( false );
	}
	#endregion
	#region Properties General
	public double SettingsHeight { get; set; }
	public double WeekPickerHeight { get; set; }
	#endregion
	#region Events Graph
	/// <summary>
	/// Toggles GraphShowing first and then animates toward the new state. The label on
	/// ShowGraphButton is set to match, because the flag alone does not change the UI.
	/// </summary>
	private void ShowGraph_Clicked( object sender, EventArgs e )
		{
		// Set showing
		App.PDSFlushClockDetailsData.GraphShowing = !App.PDSFlushClockDetailsData.GraphShowing;

		// Is the graph being shown?
		if ( App.PDSFlushClockDetailsData.GraphShowing )
			{
			// Yes, reveal the graph
			ClockChartView.IsVisible = true;

			// Grows HeightRequest from 0 to the saved height over 250 ms, one step every 16 ms.
			// The chart is made visible before the animation starts so the growth can be seen.
			Animation ShowGraphAnimation = new Animation(
				( h ) => ClockChartView.HeightRequest = h,
				0,
				App.PDSFlushClockDetailsData.GraphHeight,
				Easing.CubicIn );

			// Animate
			ClockChartView.Animate( "ShowGraph", ShowGraphAnimation,
				16, 250 );

			// Set the button text to hide
			ShowGraphButton.Text = "Hide Graph";
			}
		else
			{
			// Save the current height
			App.PDSFlushClockDetailsData.GraphHeight = ClockChartView.HeightRequest;

			// The current height is saved before it is animated to 0, so the next reveal returns
			// to that height. The finish callback hides the chart only once it has shrunk to 0.
			Animation HideGraphAnimation = new Animation(
				( h ) => ClockChartView.HeightRequest = h,
				App.PDSFlushClockDetailsData.GraphHeight,
				0,
				Easing.CubicOut );

			// Animate
			ClockChartView.Animate( "HideGraph", HideGraphAnimation,
				16, 250, null,
				( v, c ) => ClockChartView.IsVisible = false );

			// Set the button text to show
			ShowGraphButton.Text = "Show Graph";
			}
		}
	#endregion
	#region Event Handlers
	/// <summary>
	/// Uses the tapped label's row item as the source of TimeOnAt, builds a popover model around
	/// it, and shows ClocksTimeEditor. The editor then works on that model through its binding
	/// context.
	/// </summary>
	private void OnTimeOnAtLabelTapped( object sender, EventArgs e )
	{
		// Convert tapped object to a label
		Label label = ( Label ) sender;
		// Twelve-hour format is the default and is replaced only when the converter's current
		// clock type is 24-hour.
		UnitConverter.TimeFormat timeConversion = UnitConverter.TimeFormat.Clock12;

		// Convert binding context
		PDSFlushClockDetailsDataItem pDSFlushClockDetailsDataItem = ( PDSFlushClockDetailsDataItem ) label.BindingContext;

		if ( UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24 )
		{
			//clock24 displays time differently
			timeConversion = UnitConverter.TimeFormat.Clock24;
		}
		// Setup the control
		_popoverBindingContext = new ClocksPopoverViewModel( header: Resx.AppResources.Clocks_BaseHeaderOnAtText,
			currentValue: label.Text, property: "TimeOnAt", timeFormat: timeConversion, clockTime: pDSFlushClockDetailsDataItem.TimeOnAt, runTime: false );

		// The model is also kept in _popoverBindingContext, so a reference to it stays on the page
		// while the editor is open.
		ClocksTimeEditor.BindingContext = _popoverBindingContext;
		ClocksTimeEditor.IsVisible = true;
	}
	private void OnTimeOffAtLabelTapped( object sender, EventArgs e )
	{
	}


	/// <summary>
	/// Run time is always edited as hours, minutes and seconds whatever clock type is set, and
	/// runTime true marks the popover as a duration rather than a time of day.
	/// </summary>
	private void OnRunForLabelTapped( object sender, EventArgs e )
	{
		// Convert tapped object to a label
		Label label = ( Label ) sender;
		UnitConverter.TimeFormat timeConversion = UnitConverter.TimeFormat.HoursMinutesSeconds;

		// Convert binding context
		PDSFlushClockDetailsDataItem pDSFlushClockDetailsDataItem = ( PDSFlushClockDetailsDataItem ) label.BindingContext;
		
		// Setup the control
		_popoverBindingContext = new ClocksPopoverViewModel( header: Resx.AppResources.Clocks_BaseHeaderRunStationText,
			currentValue: label.Text, property: "TimeRunFor", timeFormat: timeConversion, clockTime: pDSFlushClockDetailsDataItem.TimeRunFor, runTime: true );

		ClocksTimeEditor.BindingContext = _popoverBindingContext;
		ClocksTimeEditor.IsVisible = true;
	}
	private void OnRunForTotalLabelTapped( object sender, EventArgs e )
	{
	}


	// On Outputs Enabled
	private void OnOutputsEnabledLabelTapped( object sender, EventArgs e )
		{
		// Convert tapped object to a label
		Label label = (Label)sender;

		// Convert binding context
		PDSFlushClockDetailsDataItem pDSFlushClockDetailsDataItem = (PDSFlushClockDetailsDataItem)label.BindingContext;

		// Setup view model
		_outputSelectionBindingContext = new OutputSelectionViewModel( "Outputs Enabled", pDSFlushClockDetailsDataItem );

		// Opens the output editor on a new model for the tapped row's item, replacing any model
		// left from an earlier tap.
		OutputSelectionEditor.BindingContext = _outputSelectionBindingContext;
		OutputSelectionEditor.IsVisible = true;
		}


	/// <summary>
	/// Only writes the selected item's text to the log; the choice is not stored on the data object
	/// here.
	/// </summary>
	private void UseCurvePicker_SelectedIndexChanged( object sender, EventArgs args )
	{
		Picker DropDown = sender as Picker;

		// SelectedIndex 0 logs the No text and 1 logs the Yes text, in the order they were added
		// in the constructor.
		Logging.LogMsg( DropDown.Items[ DropDown.SelectedIndex ] );
	}


	// Button controls
	private async void EventsEntry_OnUnfocused( object sender, FocusEventArgs e )
	{
		// Test for empty input
		if ( string.IsNullOrEmpty( EventsEntry.Text ) )
			return;

		// Convert to unsigned
		uint.TryParse( EventsEntry.Text, out uint tempValue );
		
		// Within limits of an unint?
		if ( ( tempValue <= App.PDSFlushClockDetailsData.MaxNbrOfEvents ) && ( tempValue != 0 ) )
		{
			// Reaching this point needs text that parses to a value from 1 to MaxNbrOfEvents.
			// TryParse leaves 0 when it fails, as with "abc" or "-5", so such text is rejected by
			// the non-zero test and only cleared.
			string action;

			try
			{
				Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

				if ((version.Major >= 3) && (version.Revision > 316))
				{
					// More than one house?
					action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
				}
				else
				{
					action = "Current House";
				}
			}
			catch
			{
				// Any exception while reading the version or showing the sheet is treated the same
				// as an old server: the change goes to the current house.
				action = "Current House";
			}

			// Cancel, or any other text returned by the sheet, matches no case, so nothing is
			// written or sent, although the entry is still cleared below.
			switch (action)
			{
				case "Current House":
					// Write locally
					App.PDSFlushClockDetailsData.NbrOfEvents.SetValue(tempValue);
					// Only send to the app and not the controller
					await App.PDSFlushClockDetailsData.NbrOfEvents.SendData(false);
					break;

				// Same local write as the current-house case; only the argument passed to SendData
				// differs.
				case "All Houses":
					// Write locally
					App.PDSFlushClockDetailsData.NbrOfEvents.SetValue(tempValue);
					// Send to app and controller
					await App.PDSFlushClockDetailsData.NbrOfEvents.SendData(true);
					break;
			}
		}

			// Clear the entry
			EventsEntry.Text = "";
	}


	// Use keyboard to enter Nbr Of Events
	private void EventsEntry_OnCompleted( object sender, EventArgs e )
	{
		// On UWP the keyboard's completion does not end editing by itself here, so focus is
		// dropped explicitly to run the check-and-send path in EventsEntry_OnUnfocused.
		if ( Device.RuntimePlatform == Device.UWP )
			EventsEntry.Unfocus();
	}


	/// <summary>
	/// Each week-1 day handler follows the same steps. The label's "X" decides whether to clear or
	/// set the day's bit in Week1Days, the bound text is flipped, the target is chosen, and the
	/// mask is handed to UpdateDataActionWeek1Days.
	/// </summary>
	private async void Sunday1Tapped(object sender, EventArgs e)
	{
        // Reads the stored week-1 mask. Bit 0 is Sunday and so on up to bit 6, Saturday.
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Sunday1.Text == "X")
        {
            // Example: with a mask of 5 (Sunday and Tuesday), tapping a checked Sunday gives 5 &
            // ~1 = 4.
            curWeekValue &= ~(1 << 0);
            App.PDSFlushClockDetailsData.Sunday1 = " ";
        }
        else
        {
            // Example: a mask of 4 becomes 4 | 1 = 5.
            curWeekValue |= (1 << 0);
            App.PDSFlushClockDetailsData.Sunday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

        // Not awaited, so the handler goes on to recolor while the send is still running.
        UpdateDataActionWeek1Days(action, curWeekValue);

		// Only today's label is colored, so the highlight is refreshed just when the toggled day
		// is today.
		if( DateTime.Today.DayOfWeek == DayOfWeek.Sunday )
			HighlightCurDay();
    }

	
    private async void Monday1Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Monday1.Text == "X")
        {
            // Monday is bit 1 (value 2): a mask of 3 becomes 1 here.
            curWeekValue &= ~(1 << 1);
            App.PDSFlushClockDetailsData.Monday1 = " ";
        }
        else
        {
            // A mask of 1 becomes 3 here.
            curWeekValue |= (1 << 1);
            App.PDSFlushClockDetailsData.Monday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

        UpdateDataActionWeek1Days(action, curWeekValue);

		if( DateTime.Today.DayOfWeek == DayOfWeek.Monday )
			HighlightCurDay();
    }

	
    private async void Tueday1Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Tuesday1.Text == "X")
        {
            // Tuesday is bit 2 (value 4).
            curWeekValue &= ~(1 << 2);
            App.PDSFlushClockDetailsData.Tuesday1 = " ";
        }
        else
        {
            curWeekValue |= (1 << 2);
            App.PDSFlushClockDetailsData.Tuesday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}
		
        UpdateDataActionWeek1Days(action, curWeekValue);

		if( DateTime.Today.DayOfWeek == DayOfWeek.Tuesday )
			HighlightCurDay();
    }

	
    private async void Wednesday1Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Wednesday1.Text == "X")
        {
            // Wednesday is bit 3 (value 8).
            curWeekValue &= ~(1 << 3);
            App.PDSFlushClockDetailsData.Wednesday1 = " ";
        }
        else
        {
            curWeekValue |= (1 << 3);
            App.PDSFlushClockDetailsData.Wednesday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}
		
        UpdateDataActionWeek1Days(action, curWeekValue);

		if( DateTime.Today.DayOfWeek == DayOfWeek.Wednesday )
			HighlightCurDay();
    }

	
    private async void Thursday1Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Thursday1.Text == "X")
        {
            // Thursday is bit 4 (value 16).
            curWeekValue &= ~(1 << 4);
            App.PDSFlushClockDetailsData.Thursday1 = " ";
        }
        else
        {
            curWeekValue |= (1 << 4);
            App.PDSFlushClockDetailsData.Thursday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}
		
        UpdateDataActionWeek1Days(action, curWeekValue);

		if( DateTime.Today.DayOfWeek == DayOfWeek.Thursday )
			HighlightCurDay();
    }

	
    private async void Friday1Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Friday1.Text == "X")
        {
            // Friday is bit 5 (value 32).
            curWeekValue &= ~(1 << 5);
            App.PDSFlushClockDetailsData.Friday1 = " ";
        }
        else
        {
            curWeekValue |= (1 << 5);
            App.PDSFlushClockDetailsData.Friday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}
		
        UpdateDataActionWeek1Days(action, curWeekValue);

		if( DateTime.Today.DayOfWeek == DayOfWeek.Friday )
			HighlightCurDay();
    }

	
    private async void Saturday1Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week1Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Saturday1.Text == "X")
        {
            // Saturday is bit 6 (value 64). With every day set the mask is 127.
            curWeekValue &= ~(1 << 6);
            App.PDSFlushClockDetailsData.Saturday1 = " ";
        }
        else
        {
            curWeekValue |= (1 << 6);
            App.PDSFlushClockDetailsData.Saturday1 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}
		
        UpdateDataActionWeek1Days(action, curWeekValue);

		if( DateTime.Today.DayOfWeek == DayOfWeek.Saturday )
			HighlightCurDay();
   }


	/// <summary>
	/// Works like the week-1 handlers but on Week2Days and the day labels ending in 2, using the
	/// same bit for each day. It never recolors, because HighlightCurDay colors only week-1 labels.
	/// </summary>
	private async void Sunday2Tapped(object sender, EventArgs e)
	{
		int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

		if ( Sunday2.Text == "X" )
		{
			curWeekValue &= ~( 1 << 0 );
			App.PDSFlushClockDetailsData.Sunday2 = " ";
		}
		else
			{
			curWeekValue |= ( 1 << 0 );
			App.PDSFlushClockDetailsData.Sunday2 = "X";
			}

		string action;

		try
			{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version( 0, 0, 0, 0 );

			if ( ( version.Major >= 3 ) && ( version.Revision > 316 ) )
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			else
				action = "Current House";
			}
		catch
		{
			action = "Current House";
		}

		// Not awaited, so this handler returns before the mask has been written or sent.
		UpdateDataActionWeek2Days(action, curWeekValue);
	}


    private async void Monday2Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Monday2.Text == "X")
        {
            // Same bit layout as week 1: Monday is bit 1 (value 2).
            curWeekValue &= ~(1 << 1);
            App.PDSFlushClockDetailsData.Monday2 = " ";
        }
        else
        {
            curWeekValue |= (1 << 1);
            App.PDSFlushClockDetailsData.Monday2 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

		UpdateDataActionWeek2Days(action, curWeekValue);
    }

	
    private async void Tuesday2Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Tuesday2.Text == "X")
        {
            // Tuesday is bit 2 (value 4).
            curWeekValue &= ~(1 << 2);
            App.PDSFlushClockDetailsData.Tuesday2 = " ";
        }
        else
        {
            curWeekValue |= (1 << 2);
            App.PDSFlushClockDetailsData.Tuesday2 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

		UpdateDataActionWeek2Days(action, curWeekValue);
    }

	
    private async void Wednesday2Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Wednesday2.Text == "X")
        {
            // Wednesday is bit 3 (value 8).
            curWeekValue &= ~(1 << 3);
            App.PDSFlushClockDetailsData.Wednesday2 = " ";
        }
        else
        {
            curWeekValue |= (1 << 3);
            App.PDSFlushClockDetailsData.Wednesday2 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

		UpdateDataActionWeek2Days(action, curWeekValue);
    }

	
    private async void Thursday2Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Thursday2.Text == "X")
        {
            // Thursday is bit 4 (value 16).
            curWeekValue &= ~(1 << 4);
            App.PDSFlushClockDetailsData.Thursday2 = " ";
        }
        else
        {
            curWeekValue |= (1 << 4);
            App.PDSFlushClockDetailsData.Thursday2 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

		UpdateDataActionWeek2Days(action, curWeekValue);
    }

	
    private async void Friday2Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Friday2.Text == "X")
        {
            // Friday is bit 5 (value 32).
            curWeekValue &= ~(1 << 5);
            App.PDSFlushClockDetailsData.Friday2 = " ";
        }
        else
        {
            curWeekValue |= (1 << 5);
            App.PDSFlushClockDetailsData.Friday2 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

		UpdateDataActionWeek2Days(action, curWeekValue);
    }

	
    private async void Saturday2Tapped(object sender, EventArgs e)
    {
        int curWeekValue = App.PDSFlushClockDetailsData.Week2Days.ToInt32(CultureInfo.InvariantCulture.NumberFormat);

        if (Saturday2.Text == "X")
        {
            // Saturday is bit 6 (value 64).
            curWeekValue &= ~(1 << 6);
            App.PDSFlushClockDetailsData.Saturday2 = " ";
        }
        else
        {
            curWeekValue |= (1 << 6);
            App.PDSFlushClockDetailsData.Saturday2 = "X";
        }

		string action;

		try
		{
			Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

			if ((version.Major >= 3) && (version.Revision > 316))
			{
				// More than one house?
				action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
			}
			else
			{
				action = "Current House";
			}
		}
		catch
		{
			action = "Current House";
		}

		UpdateDataActionWeek2Days(action, curWeekValue);
	}


	/// <summary>
	/// Writes the week-2 mask locally and then sends it, with false for the current house and true
	/// for all houses. Any other action, such as Cancel, writes nothing.
	/// </summary>
	private async void UpdateDataActionWeek2Days( string action, int curWeekValue )
		{
		switch ( action )
		{
		case "Current House":
			// Write the local one first
			App.PDSFlushClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
			// Send data to app only
			await App.PDSFlushClockDetailsData.Week2Days.SendData( false );
			break;
		
		case "All Houses":
			// Write the local one first
			App.PDSFlushClockDetailsData.Week2Days.SetValue( Convert.ToUInt32( curWeekValue ) );
			// Send data to all houses
			await App.PDSFlushClockDetailsData.Week2Days.SendData( true );
			break;
			}
		}


	/// <summary>
	/// Same as UpdateDataActionWeek2Days but for Week1Days. As an async void method it cannot be
	/// awaited, so callers continue as soon as it reaches its first await.
	/// </summary>
	private async void UpdateDataActionWeek1Days( string action, int curWeekValue )
	{
		switch ( action )
		{
		case "Current House":
			// Write the local one first
			App.PDSFlushClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
			// Send data to app only
			await App.PDSFlushClockDetailsData.Week1Days.SendData( false );
			break;
		
		case "All Houses":
			// Write the local one first
			App.PDSFlushClockDetailsData.Week1Days.SetValue( Convert.ToUInt32( curWeekValue ) );
			// Send data to all houses
			await App.PDSFlushClockDetailsData.Week1Days.SendData( true );
			break;
		}
	}


	/// <summary>
	/// Colors only today's week-1 label: green when its text is "X" and red otherwise. The other
	/// labels keep whatever background they already have.
	/// </summary>
	private void HighlightCurDay()
		{
		// Get the day of the week
		DateTime dt = DateTime.Today;

		// Every DayOfWeek value has a case, so one label is always updated.
		switch( dt.DayOfWeek )
			{
			case DayOfWeek.Sunday:
				Sunday1.BackgroundColor = App.PDSFlushClockDetailsData.Sunday1 == "X" ? Color.Green : Color.Red;
				break;

			case DayOfWeek.Monday:
				Monday1.BackgroundColor = App.PDSFlushClockDetailsData.Monday1 == "X" ? Color.Green : Color.Red;
				break;

			case DayOfWeek.Tuesday:
				Tuesday1.BackgroundColor = App.PDSFlushClockDetailsData.Tuesday1 == "X" ? Color.Green : Color.Red;
				break;

			case DayOfWeek.Wednesday:
				Wednesday1.BackgroundColor = App.PDSFlushClockDetailsData.Wednesday1 == "X" ? Color.Green : Color.Red;
				break;

			case DayOfWeek.Thursday:
				Thursday1.BackgroundColor = App.PDSFlushClockDetailsData.Thursday1 == "X" ? Color.Green : Color.Red;
				break;

			case DayOfWeek.Friday:
				Friday1.BackgroundColor = App.PDSFlushClockDetailsData.Friday1 == "X" ? Color.Green : Color.Red;
				break;

			case DayOfWeek.Saturday:
				Saturday1.BackgroundColor = App.PDSFlushClockDetailsData.Saturday1 == "X" ? Color.Green : Color.Red;
				break;
			};
		}
	#endregion
	#region Private Variables
	/// <summary>
	/// Keeps the model given to ClocksTimeEditor by the last time-label tap. Each tap replaces it.
	/// </summary>
	ClocksPopoverViewModel _popoverBindingContext;
	/// <summary>
	/// Keeps the model given to OutputSelectionEditor by the last outputs tap.
	/// </summary>
	OutputSelectionViewModel _outputSelectionBindingContext;

	/// <summary>
	/// Set once by the first change event and never cleared, so at most one alert and one
	/// navigation happen per page instance.
	/// </summary>
	private bool _alreadyCalled = false;
	/// <summary>
	/// Marks that OnDisappearing has run, so the next OnAppearing subscribes again and the
	/// constructor's subscription is not added twice.
	/// </summary>
	private bool _disappeared = false;
	#endregion
	}
}
