/*
 * Edits one female water clock: its event count, its base curve, and the on-at, off-at and run-for
 * times of each event, with a carousel switching between feed-day and non-feed-day schedules. The
 * page binds to the shared App.FemaleWaterClockDetailsData model, whose ClockIndex must already be
 * set when the page is constructed because the heading is built from it. The constructor starts
 * Subscribe in the background and attaches the entry, picker and data-change handlers, and
 * OnDisappearing detaches them and starts Unsubscribe. Count and curve changes can go to the
 * current house or to all houses when the gateway's server version allows it. Tapping a time label
 * opens a shared popover editor.
 */
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
	public partial class FemaleWaterClockDetails : BasePage
	{
		/// <summary>
		/// Rebuilt in every OnAppearing and cleared in OnDisappearing; it is still null while the
		/// constructor runs, so the carousel gets its items only once the page appears.
		/// </summary>
		private ObservableCollection<FemaleWaterClocksCarouselViewItem> CarouselItems { get; set; }
		/// <summary>
		/// Last carousel position sent to the model; it starts at 0, the feed-day tab, so a
		/// position event for 0 is ignored until the tab has changed.
		/// </summary>
		private int _currentPosition;
		private ClocksPopoverViewModel _popoverBindingContext;
		/// <summary>
		/// Set on the first data change handled, so later change events raise no further alerts
		/// while this page instance lives.
		/// </summary>
		private bool _alreadyCalled;

		public FemaleWaterClockDetails()
		{
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed. Consider applying the 'await' operator to the result of the call.
			Task.Run(App.FemaleWaterClockDetailsData.Subscribe).ConfigureAwait(false);
#pragma warning restore CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed. Consider applying the 'await' operator to the result of the call.

			InitializeComponent();

			HouseSelector.BaseDataModels.Add(App.FemaleWaterClockDetailsData);
			HouseSelectorView = HouseSelector;

			DisconnectedView = DisconnectView;

			// Only standard houses show the curve picker. Index 0 is the off entry and indices 1
			// to 4 are curves 1 to 4, which is why the curve number is used directly as the picker
			// index further down.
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
			ScreenCarouselView.ItemsSource = CarouselItems;

			// The clock number is shown one-based; for example, a ClockIndex of 2 gives a heading
			// ending in "3".
			App.FemaleWaterClockDetailsData.HeadingText = AppResources.Clocks_FemaleWaterClocks_ClockDetailsTitle + " " + (App.FemaleWaterClockDetailsData.ClockIndex + 1).ToString();
            BindingContext = App.FemaleWaterClockDetailsData;
			// Keeps the chart's requested height as the full height that the show animation grows
			// back to.
			App.FemaleWaterClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
			App.FemaleWaterClockDetailsData.GraphShowing = true;

			EventsEntry.Unfocused += EventsEntry_Unfocused;
			CurvePicker.SelectedIndexChanged += CurvePicker_OnSelectedIndexChanged;
			App.FemaleWaterClockDetailsData.ClockDataChanged += FemaleWaterClockDetails_ClockDataChanged;
		}

		private void FemaleWaterClockDetails_ClockDataChanged(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (_alreadyCalled) return;
				_alreadyCalled = true;
				AlertMessage();
			});
		}

		private async void AlertMessage()
		{
			var message = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
			await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
			await Navigation.PopToRootAsync();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			CarouselItems = new ObservableCollection<FemaleWaterClocksCarouselViewItem>
			{
                new FemaleWaterClocksCarouselViewItem { Id = 1, TabTitleResourceText = AppResources.Clocks_BaseFeedDayText, TabImage1 = "activeicon.png", TabImage2 = "inactiveicon.png"},
				new FemaleWaterClocksCarouselViewItem { Id = 2, TabTitleResourceText = AppResources.Clocks_BaseNonFeedDayText, TabImage1 = "inactiveicon.png", TabImage2 = "activeicon.png"}
			};

			ScreenCarouselView.ItemsSource = CarouselItems;
		}

		private void ShowGraph_Clicked(object sender, EventArgs e)
		{
			ShowGraphButton.IsEnabled = false;
			App.FemaleWaterClockDetailsData.GraphShowing = !App.FemaleWaterClockDetailsData.GraphShowing;

			if (App.FemaleWaterClockDetailsData.GraphShowing)
			{
				// Grows HeightRequest from 0 to the stored height over 250 ms in 16 ms steps. The
				// button stays disabled until the finish callback runs, so a second tap cannot
				// start an overlapping animation.
				var anim = new Animation(h => ClockChartView.HeightRequest = h, 0, App.FemaleWaterClockDetailsData.GraphHeight, Easing.CubicIn);
				ClockChartView.IsVisible = true;
				ClockChartView.Animate("ShowGraph", anim, 16, 250, null, (v,c) =>
						{
							ShowGraphButton.Text = "Hide Graph";
							ShowGraphButton.IsEnabled = true;
						}
					);
			}
			else
			{
				// Saves the current height as the target for the next show, then shrinks to 0. The
				// chart is hidden only once the animation has finished.
				App.FemaleWaterClockDetailsData.GraphHeight = ClockChartView.HeightRequest;
				var anim = new Animation(h => ClockChartView.HeightRequest = h, App.FemaleWaterClockDetailsData.GraphHeight, 0, Easing.CubicOut);
				ClockChartView.Animate("HideGraph", anim, 16, 250, null, (v,c) => 
						{
							ClockChartView.IsVisible = false;
							ShowGraphButton.IsEnabled = true;
							ShowGraphButton.Text = "Show Graph";
						}
					);
			}
		}

		private async void EventsEntry_Unfocused(object sender, FocusEventArgs e)
		{
			// Empty text means nothing was typed, so leaving the entry does nothing.
			if (string.IsNullOrEmpty(EventsEntry.Text)) return;

			// Non-numeric, negative or overly large text clears the entry and nothing is sent.
			if (!uint.TryParse(EventsEntry.Text, out var tempValue))
			{
				EventsEntry.Text = "";
				return;
			}
			// Valid counts run from 1 to MaxNbrOfEvents; with a maximum of 8, for example, "9" or
			// "0" clears the entry without sending anything.
			if (tempValue > App.FemaleWaterClockDetailsData.MaxNbrOfEvents || tempValue == 0)
			{
				EventsEntry.Text = "";
				return;
			}
			string sendTo = "";
			try
			{
				Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
				if(ver.Major >= 3 && ver.Revision > 316)
				{
					sendTo = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
				}
				else
				{
					sendTo = "Current House";
				}
			}
			catch
			{
				sendTo = "Current House";
			}

			// Cancel or any other result from the sheet matches no case, so nothing is sent; the
			// entry is cleared either way.
			switch (sendTo)
			{
				case "Current House":
					App.FemaleWaterClockDetailsData.NbrOfEvents.SetValue(tempValue);
					await App.FemaleWaterClockDetailsData.NbrOfEvents.SendData();
					break;
				case "All Houses":
					App.FemaleWaterClockDetailsData.NbrOfEvents.SetValue(tempValue);
					await App.FemaleWaterClockDetailsData.NbrOfEvents.SendData(true);
					break;
				default:
					break;
			}

			EventsEntry.Text = "";
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			EventsEntry.Unfocused -= EventsEntry_Unfocused;
			CurvePicker.SelectedIndexChanged -= CurvePicker_OnSelectedIndexChanged;
			App.FemaleWaterClockDetailsData.ClockDataChanged -= FemaleWaterClockDetails_ClockDataChanged;
			Task.Run(App.FemaleWaterClockDetailsData.Unsubscribe).ConfigureAwait(false);
			// CarouselItems is null after this, and OnAppearing creates it again before it is
			// used.
			CarouselItems.Clear();
			CarouselItems = null;
		}

		private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
		{
			if (!App.FemaleWaterClockDetailsData.IsEnabled) return;
			var label = (Label) sender;
			var format = UnitConverter.TimeFormat.Clock12;
			// The on-at label's item comes from the binding context three parents up, while the
			// off-at and run-for handlers read the label's own binding context.
			var item = (FemaleWaterClockDetailsDataItem) label.Parent.Parent.Parent.BindingContext;
			if (UnitConverter.CurrentClockType == ClockType.Clock24) format = UnitConverter.TimeFormat.Clock24;
			// The popover receives a header, the label's current text, the name of the item
			// property it edits, a 12- or 24-hour format chosen from the current clock type, and
			// the item's current value. The off-at and run-for popovers pass an extra true and use
			// formats with seconds.
			_popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOnAtText, label.Text, "TimeOnAt", format, item.TimeOnAt);
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
		{
			if (!App.FemaleWaterClockDetailsData.IsEnabled) return;
			var label = (Label) sender;
			var format = UnitConverter.TimeFormat.Clock12WithSeconds;
			var item = ((FemaleWaterClockDetailsDataItem)label.BindingContext);
			if (UnitConverter.CurrentClockType == ClockType.Clock24) format = UnitConverter.TimeFormat.Clock24WithSeconds;
			_popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderOffAtText, label.Text, "TimeOffAt", format, item.TimeOffAt, true);
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		private void OnRunForLabelTapped(object sender, EventArgs e)
		{
			// Opens the editor without checking IsEnabled, using an hours-minutes-seconds format.
			var label = (Label) sender;
			var format = UnitConverter.TimeFormat.HoursMinutesSeconds;
			var item = (FemaleWaterClockDetailsDataItem) label.BindingContext;
			_popoverBindingContext = new ClocksPopoverViewModel(AppResources.Clocks_BaseHeaderRunForText, label.Text, "TimeRunFor", format, item.TimeRunFor, true);
			ClocksTimeEditor.BindingContext = _popoverBindingContext;
			ClocksTimeEditor.IsVisible = true;
		}

		private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Selection is cleared at once; rows are edited through their tappable labels, not by
			// selecting them.
			FemaleWaterClockListView.SelectedItem = null;
		}

		private async void FeedDayView_OnItemChanged(object sender, PositionChangedEventArgs e)
		{
			// Position events for the tab already loaded are ignored, so the model is only asked
			// to switch on a real tab change.
			if (ScreenCarouselView.Position == _currentPosition) return;
			_currentPosition = ScreenCarouselView.Position;
			// The continuation stays on the UI thread so the entry can be cleared safely.
			await App.FemaleWaterClockDetailsData.SetFeedDayPickerIndex((ushort)_currentPosition);
			// Drops any count still typed for the previous day type.
			EventsEntry.Text = "";
		}

		private void EventsEntry_OnCompleted(object sender, EventArgs e)
		{
			// On UWP, completing the entry unfocuses it explicitly, so the Unfocused handler
			// validates and sends the value.
			if (Device.RuntimePlatform == "UWP")
			{
				EventsEntry.Unfocus();
			}
		}

		private async void CurvePicker_OnSelectedIndexChanged(object sender, EventArgs e)
		{
			// A change is sent when the picker index differs from the device's curve number, or
			// when the picker is on 0 (off) while a curve is still active. For example, curve 2
			// with picker index 2 sends nothing.
			if ((App.FemaleWaterClockDetailsData.CurveActive && App.FemaleWaterClockDetailsData.CurvePickerIndex == 0) || App.FemaleWaterClockDetailsData.CurvePickerIndex != (int)App.FemaleWaterClockDetailsData.CurveNumber.GetValue())
			{
				string sendTo = "";
				try
				{
					Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0,0,0,0);
					if (ver.Major >= 3 && ver.Revision > 316)
					{
						sendTo = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
					}
					else
					{
						sendTo = "Current House";
					}
				}
				catch
				{
					sendTo = "Current House";
				}

				switch (sendTo)
				{
					case "Current House":
						await App.FemaleWaterClockDetailsData.CurvePickerIndexChanged(false);
						break;
					case "All Houses":
						await App.FemaleWaterClockDetailsData.CurvePickerIndexChanged(true);
						break;
					default:
						// Cancel puts the picker back on the device's current curve number.
						CurvePicker.SelectedIndex = (int)App.FemaleWaterClockDetailsData.CurveNumber.GetValue();
						break;
				} 
			}
		}
	}
}
