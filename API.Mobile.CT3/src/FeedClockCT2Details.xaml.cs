/*
 * Code-behind for a page that shows and edits one feed clock's details, all bound to the shared
 * App.FeedClockDetailsCT2Data model. The constructor subscribes the model and wires handlers.
 * OnDisappearing detaches them and unsubscribes, and OnAppearing reattaches them only after such a
 * detach. Tapping a time label opens the ClocksTimeEditor popover with a view model built from
 * that row's item. Day labels toggle between "X" and " " and set the matching Week1/Week2 flag.
 * The current day's week-1 label is recolored after a week-1 tap or a schedule change. A clock
 * data change shows one alert and then navigates back.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;

namespace API.Mobile.CT3
{
	public partial class FeedClockCT2Details : BasePage
	{
		/// <summary>
		/// The popover model from the most recent time-label tap; each tap replaces it and assigns
		/// it to ClocksTimeEditor.
		/// </summary>
		ClocksPopoverViewModel _popoverBindingContext;
		/// <summary>
		/// Set by the first ClockDataChanged and never cleared here, so the alert and the
		/// navigation run at most once per page instance.
		/// </summary>
		bool _alreadyCalled;
		/// <summary>
		/// True between OnDisappearing and the next OnAppearing; while it is false, OnAppearing
		/// skips re-wiring, because the constructor has already attached the handlers.
		/// </summary>
		bool _detached;

		public FeedClockCT2Details()
        {
			// Subscribe runs on a background task and is not awaited, so construction continues
			// before the subscription completes.
			Task.Run(() => App.FeedClockDetailsCT2Data.Subscribe()).ConfigureAwait(false);
			InitializeComponent();
			// Registers the model with the house selector control so that control can work with
			// it.
			HouseSelector.BaseDataModels.Add(App.FeedClockDetailsCT2Data);
			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;
			App.FeedClockDetailsCT2Data.HeadingText = AppResources.Clocks_FeedClocks_ClockDetailsTitle;
			BindingContext = App.FeedClockDetailsCT2Data;
			// Saves the chart's initial requested height as the target for the show animation;
			// GraphShowing starts true because the chart starts visible.
			App.FeedClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
			App.FeedClockDetailsCT2Data.GraphShowing = true;
			CurveSwitch.Toggled += CurveSwitch_Toggled;
			EventsEntry.Unfocused += EventsEntry_Unfocused;
			// These handlers are attached here; OnDisappearing detaches them and OnAppearing reattaches them.
			App.FeedClockDetailsCT2Data.ClockDataChanged += FeedClockDetails_ClockDataChanged;
			App.FeedClockDetailsCT2Data.ScheduleChanged += FeedClockDetails_ScheduleChanged;
		}

        private void CurveSwitch_Toggled(object sender, ToggledEventArgs e)
        {
			// Copies the switch state straight into the model whenever it is toggled.
			App.FeedClockDetailsCT2Data.CurveActive = CurveSwitch.IsToggled;
		}

        private void FeedClockDetails_ClockDataChanged(object sender, EventArgs e)
        {
			// The model event may be raised off the UI thread. The flag is read and set inside the
			// main-thread callback, so if several callbacks are queued, only the first one shows
			// the alert.
			Device.BeginInvokeOnMainThread((Action)(() =>
			{
				if (!this._alreadyCalled)
				{
					this._alreadyCalled = true;
					AlertMessage();
				}
			}));
		}

        /// <summary>
        /// Chooses the message and the navigation target. When IsCT3 is true, it shows the
        /// CT2-to-CT3 message and pops one page. Otherwise it appends the current house's full name
        /// to the message and pops to the root. Navigation starts only after the user dismisses the
        /// alert.
        /// </summary>
        private async void AlertMessage()
        {
			string content = null;
			if (App.FeedClockDetailsCT2Data.IsCT3)
			{
				content = AppResources.Clocks_CT2ToCT3AlertMessageText;
				await DisplayAlert("Alert", content, AppResources.GenericPopup_OkButtonText);
				await Navigation.PopAsync();
			}
			else
			{
				content = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
				await DisplayAlert("Alert", content, AppResources.GenericPopup_OkButtonText);
				await Navigation.PopToRootAsync();
			}
		}

        /// <summary>
        /// The button stays disabled until the animation's completion callback runs, so a second
        /// tap can't start an overlapping animation. GraphShowing is flipped first, and the branch
        /// animates toward the new state.
        /// </summary>
        private void ShowGraph_Clicked(object sender, EventArgs e)
		{
			ShowGraphButton.IsEnabled = false;
			App.FeedClockDetailsCT2Data.GraphShowing = !App.FeedClockDetailsCT2Data.GraphShowing;

			if (App.FeedClockDetailsCT2Data.GraphShowing)
            {
				// Grows HeightRequest from 0 to the saved GraphHeight over 250 ms at 16 ms per
				// frame. IsVisible is set before the animation starts so the growth can be seen.
				Animation animate = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FeedClockDetailsCT2Data.GraphHeight, Easing.CubicIn);
				ClockChartView.IsVisible = true;
				ClockChartView.Animate("ShowGraph", animate, 16, 250, null, (v, c) =>
				{
					ShowGraphButton.Text = "Hide Graph";
					ShowGraphButton.IsEnabled = true;
				});
			}
            else
            {
				// Saves the current height before collapsing so the next show restores it. For
				// example, a chart 300 high animates 300→0 on hide and 0→300 on show. IsVisible
				// turns false only when the collapse finishes.
				App.FeedClockDetailsCT2Data.GraphHeight = ClockChartView.HeightRequest;
				Animation animate = new Animation(h => ClockChartView.HeightRequest = h, App.FeedClockDetailsCT2Data.GraphHeight, 0, Easing.CubicOut);
				ClockChartView.Animate("HideGraph", animate, 16, 250, null, (v, c) =>
				{
					ClockChartView.IsVisible = false;
					ShowGraphButton.IsEnabled = true;
					ShowGraphButton.Text = "Show Graph";
				});
			}
		}

        /// <summary>
        /// Checks the typed event count when the entry loses focus. Empty text is left alone. Text
        /// that fails uint parsing (including negative numbers), zero, or a value above
        /// MaxNbrOfEvents clears the entry and sends nothing. With a maximum of 10, "5" is stored
        /// and sent, while "0" or "12" is cleared.
        /// </summary>
        void EventsEntry_Unfocused(object sender, FocusEventArgs e)
        {
			if (EventsEntry.Text == string.Empty)
				return;

			uint nbrOfEvents;
			if (!uint.TryParse(EventsEntry.Text, out nbrOfEvents) || nbrOfEvents > App.FeedClockDetailsCT2Data.MaxNbrOfEvents || nbrOfEvents == 0)
			{
				EventsEntry.Text = "";
				return;
			}
			// The value is set on the model before SendData runs, so the send uses the newly
			// parsed count.
			App.FeedClockDetailsCT2Data.NbrOfEvents.SetValue(nbrOfEvents);
			App.FeedClockDetailsCT2Data.NbrOfEvents.SendData(false);
		}

		/// <summary>
		/// The first appearance returns early because the constructor already attached the
		/// handlers. After a disappearance, it reattaches them and subscribes again, so each
		/// handler stays attached once.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (!_detached)
				return;
			_detached = false;
			CurveSwitch.Toggled += CurveSwitch_Toggled;
			EventsEntry.Unfocused += EventsEntry_Unfocused;
			App.FeedClockDetailsCT2Data.ClockDataChanged += FeedClockDetails_ClockDataChanged;
			App.FeedClockDetailsCT2Data.ScheduleChanged += FeedClockDetails_ScheduleChanged;
			Task.Run(() => App.FeedClockDetailsCT2Data.Subscribe()).ConfigureAwait(false);
		}

		/// <summary>
		/// Detaching while hidden stops model events from reaching this page. Unsubscribe runs on a
		/// background task and is not awaited.
		/// </summary>
		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			_detached = true;
			CurveSwitch.Toggled -= CurveSwitch_Toggled;
			EventsEntry.Unfocused -= EventsEntry_Unfocused;
			App.FeedClockDetailsCT2Data.ClockDataChanged -= FeedClockDetails_ClockDataChanged;
			App.FeedClockDetailsCT2Data.ScheduleChanged -= FeedClockDetails_ScheduleChanged;
			Task.Run(() => App.FeedClockDetailsCT2Data.Unsubscribe()).ConfigureAwait(false);
        }

		/// <summary>
		/// Taps are ignored while the model's IsEnabled is false. The row item is the
		/// BindingContext of the StackLayout three parents above the label, so changing the XAML
		/// nesting breaks this cast. The format is 12-hour unless the current clock type is
		/// 24-hour.
		/// </summary>
		private void OnTimeStartLabelTapped(object sender, EventArgs e)
		{
			if (!App.FeedClockDetailsCT2Data.IsEnabled)
				return;
			Label _clickedLabel = (Label)sender;
			UnitConverter.TimeFormat _format = UnitConverter.TimeFormat.Clock12;

			FeedClockDetailsCT2DataItem _bc = (FeedClockDetailsCT2DataItem)((StackLayout)_clickedLabel.Parent.Parent.Parent).BindingContext;
			if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
			{
				_format = UnitConverter.TimeFormat.Clock24;
			}
			// Passes the header, the label's current text, the name "TimeStart", the chosen
			// format, the item's current value and false.
			_popoverBindingContext = new ClocksPopoverViewModel(
				AppResources.Clocks_BaseStartText,
				_clickedLabel.Text,
				"TimeStart",
				_format,
				_bc.TimeStart,
				false);
			// Only binds and shows the editor; applying the edited value happens outside this
			// method.
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		/// <summary>
		/// Same lookup and format choice as OnTimeStartLabelTapped, but with the on-at header, the
		/// name "TimeOnAt" and the item's TimeOnAt.
		/// </summary>
		private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
		{
			if (!App.FeedClockDetailsCT2Data.IsEnabled)
				return;
			Label _clickedLabel = (Label)sender;
			UnitConverter.TimeFormat _format = UnitConverter.TimeFormat.Clock12;

			FeedClockDetailsCT2DataItem _bc = (FeedClockDetailsCT2DataItem)((StackLayout)_clickedLabel.Parent.Parent.Parent).BindingContext;
			if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
			{
				_format = UnitConverter.TimeFormat.Clock24;
			}
			_popoverBindingContext = new ClocksPopoverViewModel(
				AppResources.Clocks_BaseHeaderOnAtText,
				_clickedLabel.Text,
				"TimeOnAt",
				_format,
				_bc.TimeOnAt,
				false);
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		/// <summary>
		/// Unlike the start and on-at handlers, this one takes the row item directly from the
		/// label's own BindingContext instead of walking up the parents.
		/// </summary>
		private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
		{
			if (!App.FeedClockDetailsCT2Data.IsEnabled)
				return;
			Label _clickedLabel = (Label)sender;
			UnitConverter.TimeFormat _format = UnitConverter.TimeFormat.Clock12;

			FeedClockDetailsCT2DataItem _bc = (FeedClockDetailsCT2DataItem)_clickedLabel.BindingContext;
			if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Clock24)
			{
				_format = UnitConverter.TimeFormat.Clock24;
			}
			_popoverBindingContext = new ClocksPopoverViewModel(
				AppResources.Clocks_BaseHeaderOffAtText,
				_clickedLabel.Text,
				"TimeOffAt",
				_format,
				_bc.TimeOffAt,
				false);
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		/// <summary>
		/// Always uses the hours-minutes-seconds format whatever the clock type, and passes true as
		/// the last argument, unlike the time-of-day editors.
		/// </summary>
		private void OnRunForLabelTapped(object sender, EventArgs e)
		{
			Label _clickedLabel = (Label)sender;
			UnitConverter.TimeFormat _format = UnitConverter.TimeFormat.HoursMinutesSeconds;
			FeedClockDetailsCT2DataItem _bc = (FeedClockDetailsCT2DataItem)_clickedLabel.BindingContext;
			_popoverBindingContext = new ClocksPopoverViewModel(
				AppResources.Clocks_BaseHeaderRunForText,
				_clickedLabel.Text,
				"TimeRunFor",
				_format,
				_bc.TimeRunFor,
				true);
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		/// <summary>
		/// Colors only the week-1 label for today: green when its text is "X", red otherwise. Other
		/// days' labels and week-2 labels are not touched.
		/// </summary>
		void HighlightCurDay()
		{
			switch (App.FeedClockDetailsCT2Data.CurrentDayOfWeek)
			{
				case DayOfWeek.Sunday:
					if(Sunday1.Text == "X")
						Sunday1.BackgroundColor = Color.Green;
					else
						Sunday1.BackgroundColor = Color.Red;
					break;
				case DayOfWeek.Monday:
					if (Monday1.Text == "X")
						Monday1.BackgroundColor = Color.Green;
					else
						Monday1.BackgroundColor = Color.Red;
					break;
				case DayOfWeek.Tuesday:
					if (Tuesday1.Text == "X")
						Tuesday1.BackgroundColor = Color.Green;
					else
						Tuesday1.BackgroundColor = Color.Red;
					break;
				case DayOfWeek.Wednesday:
					if (Wednesday1.Text == "X")
						Wednesday1.BackgroundColor = Color.Green;
					else
						Wednesday1.BackgroundColor = Color.Red;
					break;
				case DayOfWeek.Thursday:
					if (Thursday1.Text == "X")
						Thursday1.BackgroundColor = Color.Green;
					else
						Thursday1.BackgroundColor = Color.Red;
					break;
				case DayOfWeek.Friday:
					if (Friday1.Text == "X")
						Friday1.BackgroundColor = Color.Green;
					else
						Friday1.BackgroundColor = Color.Red;
					break;
				case DayOfWeek.Saturday:
					if (Saturday1.Text == "X")
						Saturday1.BackgroundColor = Color.Green;
					else
						Saturday1.BackgroundColor = Color.Red;
					break;
			}
		}

		private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection right away keeps rows from staying highlighted. That
			// assignment re-enters this handler, which just sets null again.
			FeedClockListView.SelectedItem = null;
		}

        private void EventsEntry_OnCompleted(object sender, EventArgs e)
        {
            // Only on UWP, completing the entry removes focus explicitly, which triggers
            // EventsEntry_Unfocused and its validation.
            if (Device.RuntimePlatform == "UWP")
            {
                EventsEntry.Unfocus();
            }
        }

		/// <summary>
		/// The label's visible text decides the toggle: "X" becomes " " and the flag becomes false,
		/// anything else becomes "X" and true. The value first read into _val is always
		/// overwritten. The highlight is refreshed only when Sunday is today. The other week-1
		/// handlers follow the same pattern for their own day.
		/// </summary>
		private void Sunday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Sunday;
			if (Sunday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Sunday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Sunday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Sunday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Sunday)
			{
				HighlightCurDay();
			}
		}

		private void Monday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Monday;
			if (Monday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Monday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Monday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Monday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Monday)
			{
				HighlightCurDay();
			}
		}

		private void Tueday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Tuesday;
			if (Tuesday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Tuesday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Tuesday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Tuesday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Tuesday)
			{
				HighlightCurDay();
			}
		}

		private void Wednesday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Wednesday;
			if (Wednesday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Wednesday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Wednesday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Wednesday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Wednesday)
			{
				HighlightCurDay();
			}
		}

		private void Thursday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Thursday;
			if (Thursday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Thursday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Thursday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Thursday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Thursday)
			{
				HighlightCurDay();
			}
		}

		private void Friday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Friday;
			if (Friday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Friday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Friday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Friday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Friday)
			{
				HighlightCurDay();
			}
		}

		private void Saturday1Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week1Saturday;
			if (Saturday1.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Saturday1 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Saturday1 = "X";
			}
			App.FeedClockDetailsCT2Data.Week1Saturday = _val;

			if (App.FeedClockDetailsCT2Data.CurrentDayOfWeek == DayOfWeek.Saturday)
			{
				HighlightCurDay();
			}
		}

		/// <summary>
		/// Week-2 handlers toggle text and flag the same way as week 1 but never refresh the
		/// highlight, because HighlightCurDay only colors week-1 labels.
		/// </summary>
		private void Sunday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Sunday;
			if (Sunday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Sunday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Sunday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Sunday = _val;
		}

		private void Monday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Monday;
			if (Monday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Monday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Monday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Monday = _val;
		}

		private void Tuesday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Tuesday;
			if (Tuesday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Tuesday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Tuesday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Tuesday = _val;
		}

		private void Wednesday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Wednesday;
			if (Wednesday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Wednesday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Wednesday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Wednesday = _val;
		}

		private void Thursday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Thursday;
			if (Thursday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Thursday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Thursday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Thursday = _val;
		}

		private void Friday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Friday;
			if (Friday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Friday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Friday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Friday = _val;
		}

		private void Saturday2Tapped(object sender, EventArgs e)
		{
			bool _val = App.FeedClockDetailsCT2Data.Week2Saturday;
			if (Saturday2.Text == "X")
			{
				_val = false;
				App.FeedClockDetailsCT2Data.Saturday2 = " ";
			}
			else
			{
				_val = true;
				App.FeedClockDetailsCT2Data.Saturday2 = "X";
			}
			App.FeedClockDetailsCT2Data.Week2Saturday = _val;
		}

        /// <summary>
        /// Schedule changes may arrive off the UI thread, so the current-day colors are recomputed
        /// on the main thread.
        /// </summary>
        private void FeedClockDetails_ScheduleChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread((Action)(() =>
            {
				HighlightCurDay();
			}));
        }
    }
}
