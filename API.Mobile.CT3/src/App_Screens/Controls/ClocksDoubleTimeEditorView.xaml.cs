/*
 * Edits two clock times side by side in a popover and writes them back. A
 * DoubleTimePopoverViewModel supplies two ClocksPopoverViewModel instances, which become the
 * binding contexts of TimeGrid1 and TimeGrid2. As the user types, the TextChanged handlers check
 * each hours, minutes and seconds entry and set that view model's Valid, Zero and Max flags.
 * OkButton and SendToAllButton both copy non-empty entries into the view models, converting
 * 12-hour input to 24-hour hours when the AM/PM picker is visible. They then recalculate SysTime,
 * send it through each view model's Data and hide the view; they differ only in the flag passed to
 * SendData.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
	public partial class ClocksDoubleTimeEditorView : ContentView
	{
		public ClocksDoubleTimeEditorView()
		{
			InitializeComponent();

			// Picker index 0 is AM and index 1 is PM, and the OK and send handlers rely on this
			// order when they convert hours.
			AmpmPicker1.Items.Add("AM");
			AmpmPicker1.Items.Add("PM");

			AmpmPicker2.Items.Add("AM");
			AmpmPicker2.Items.Add("PM");

			// Force the background to transparent so we get a modal
			BackgroundColor = Color.Transparent;

			// On iOS and UWP the entry and picker text is set to black; other platforms keep the
			// colours set in XAML.
			if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.UWP)
			{
				HoursEntry1.TextColor = Color.Black;
				MinutesEntry1.TextColor = Color.Black;
				SecondsEntry1.TextColor = Color.Black;
				AmpmPicker1.TextColor = Color.Black;
				HoursEntry2.TextColor = Color.Black;
				MinutesEntry2.TextColor = Color.Black;
				SecondsEntry2.TextColor = Color.Black;
				AmpmPicker2.TextColor = Color.Black;
			}
		}

		protected override void OnBindingContextChanged()
		{
			// Any binding context that is not a DoubleTimePopoverViewModel returns here, so the
			// grids keep their old contexts and the base call at the end is skipped.
			if (!(BindingContext is DoubleTimePopoverViewModel viewModel))
				return;

			TimeGrid1.BindingContext = viewModel.ViewModel1;
			TimeGrid2.BindingContext = viewModel.ViewModel2;

			// The entries are cleared for each new context, so an empty entry means the view
			// model's current value is kept when OK is pressed.
			HoursEntry1.Text = "";
			MinutesEntry1.Text = "";
			SecondsEntry1.Text = "";
			HoursEntry2.Text = "";
			MinutesEntry2.Text = "";
			SecondsEntry2.Text = "";

			var version = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
			if (version != null)
			{
				// SendToAllButton shows only when the mobile server's major version is at least 3
				// and its revision is above 316. For example, major 3 with revision 317 shows it,
				// while revision 316, or major 2 with any revision, hides it. A null version also
				// hides it.
				if (version.Major >= 3 && version.Revision > 316)
				{
					SendToAllButton.IsVisible = true;
				}
				else
				{
					SendToAllButton.IsVisible = false;
				}
			}
			else
			{
				SendToAllButton.IsVisible = false;
			}

			base.OnBindingContextChanged();
		}

		private void OkButton_Clicked(object sender, EventArgs e)
		{
			// Both grid contexts must be ClocksPopoverViewModel; if either is not, nothing is
			// written and the view stays open.
			if (!(TimeGrid1.BindingContext is ClocksPopoverViewModel viewModel1))
				return;

			if (!(TimeGrid2.BindingContext is ClocksPopoverViewModel viewModel2))
				return;

			// Only update the entries that are valid (ok, and cancel don't get applied)
			if (!string.IsNullOrEmpty(HoursEntry1.Text))
			{
				// When the picker is visible, 12 AM becomes hour 0, and 1 to 11 PM gain 12 (3 PM
				// becomes 15). 12 PM, any other AM hour, and any value typed while the picker is
				// hidden are stored as typed.
				if (viewModel1.AmpmPickerVisible && viewModel1.AmpmPickerIndex == 0 &&
				    Convert.ToInt32(HoursEntry1.Text) == 12)
				{
					viewModel1.Hours = 0;
				}
				else if (viewModel1.AmpmPickerVisible && viewModel1.AmpmPickerIndex == 1 &&
				         Convert.ToInt32(HoursEntry1.Text) < 12)
				{
					viewModel1.Hours = Convert.ToInt32(HoursEntry1.Text) + 12;
				}
				else
				{
					viewModel1.Hours = Convert.ToInt32(HoursEntry1.Text);
				}
			}

			// An empty minutes or seconds entry keeps the view model's existing value, as for
			// hours, and seconds are read only while SecondsVisible is true.
			if (!string.IsNullOrEmpty(MinutesEntry1.Text))
			{
				viewModel1.Minutes = Convert.ToInt32(MinutesEntry1.Text);
			}

			if (viewModel1.SecondsVisible)
			{
				if (!string.IsNullOrEmpty(SecondsEntry1.Text))
				{
					viewModel1.Seconds = Convert.ToInt32(SecondsEntry1.Text);
				}
			}

			// Recalculate the value based on the new Hours/Minutes/Seconds
			viewModel1.CalculateSysTime();

			// Set the register on the radio and send it
			var binding1 = viewModel1.Data;
			// CalculateSysTime has to run before SysTime is read here, so that the sent value
			// reflects the new fields. With no Data object, the view model is still updated but
			// nothing is sent.
			if (binding1 != null)
			{
				// Update the data
				binding1.SetValue(viewModel1.SysTime);

				// Send the data
				binding1.SendData(false);
			}

			// Only update the entries that are valid (ok, and cancel don't get applied)
			if (!string.IsNullOrEmpty(HoursEntry2.Text))
			{
				// The second clock goes through the same steps on its own, so the first clock's
				// value has already been sent even if this one has no Data.
				if (viewModel2.AmpmPickerVisible && viewModel2.AmpmPickerIndex == 0 &&
				    Convert.ToInt32(HoursEntry2.Text) == 12)
				{
					viewModel2.Hours = 0;
				}
				else if (viewModel2.AmpmPickerVisible && viewModel2.AmpmPickerIndex == 1 &&
				         Convert.ToInt32(HoursEntry2.Text) < 12)
				{
					viewModel2.Hours = Convert.ToInt32(HoursEntry2.Text) + 12;
				}
				else
				{
					viewModel2.Hours = Convert.ToInt32(HoursEntry2.Text);
				}
			}

			if (!string.IsNullOrEmpty(MinutesEntry2.Text))
			{
				viewModel2.Minutes = Convert.ToInt32(MinutesEntry2.Text);
			}

			if (viewModel2.SecondsVisible)
			{
				if (!string.IsNullOrEmpty(SecondsEntry2.Text))
				{
					viewModel2.Seconds = Convert.ToInt32(SecondsEntry2.Text);
				}
			}

			// Recalculate the value based on the new Hours/Minutes/Seconds
			viewModel2.CalculateSysTime();

			// Set the register on the radio and send it
			var binding2 = viewModel2.Data;
			if (binding2 != null)
			{
				// Update the data
				binding2.SetValue(viewModel2.SysTime);

				// Send the data
				binding2.SendData(false);
			}
			// The popover is dismissed by hiding itself.
			IsVisible = false;
		}

		/// <summary>
		/// Repeats the OK sequence step for step, except that SendData gets true instead of false
		/// for both clocks.
		/// </summary>
		private void SendToAllButton_Clicked(object sender, EventArgs e)
		{
			if (!(TimeGrid1.BindingContext is ClocksPopoverViewModel viewModel1))
				return;

			if (!(TimeGrid2.BindingContext is ClocksPopoverViewModel viewModel2))
				return;

			// Only update the entries that are valid (ok, and cancel don't get applied)
			if (!string.IsNullOrEmpty(HoursEntry1.Text))
			{
				if (viewModel1.AmpmPickerVisible && viewModel1.AmpmPickerIndex == 0 &&
				    Convert.ToInt32(HoursEntry1.Text) == 12)
				{
					viewModel1.Hours = 0;
				}
				else if (viewModel1.AmpmPickerVisible && viewModel1.AmpmPickerIndex == 1 &&
				         Convert.ToInt32(HoursEntry1.Text) < 12)
				{
					viewModel1.Hours = Convert.ToInt32(HoursEntry1.Text) + 12;
				}
				else
				{
					viewModel1.Hours = Convert.ToInt32(HoursEntry1.Text);
				}
			}

			if (!string.IsNullOrEmpty(MinutesEntry1.Text))
			{
				viewModel1.Minutes = Convert.ToInt32(MinutesEntry1.Text);
			}

			if (viewModel1.SecondsVisible)
			{
				if (!string.IsNullOrEmpty(SecondsEntry1.Text))
				{
					viewModel1.Seconds = Convert.ToInt32(SecondsEntry1.Text);
				}
			}

			// Recalculate the value based on the new Hours/Minutes/Seconds
			viewModel1.CalculateSysTime();

			// Set the register on the radio and send it
			var binding1 = viewModel1.Data;
			if (binding1 != null)
			{
				// Update the data
				binding1.SetValue(viewModel1.SysTime);

				// Send the data
				binding1.SendData(true);
			}

			// Only update the entries that are valid (ok, and cancel don't get applied)
			if (!string.IsNullOrEmpty(HoursEntry2.Text))
			{
				if (viewModel2.AmpmPickerVisible && viewModel2.AmpmPickerIndex == 0 &&
				    Convert.ToInt32(HoursEntry2.Text) == 12)
				{
					viewModel2.Hours = 0;
				}
				else if (viewModel2.AmpmPickerVisible && viewModel2.AmpmPickerIndex == 1 &&
				         Convert.ToInt32(HoursEntry2.Text) < 12)
				{
					viewModel2.Hours = Convert.ToInt32(HoursEntry2.Text) + 12;
				}
				else
				{
					viewModel2.Hours = Convert.ToInt32(HoursEntry2.Text);
				}
			}

			if (!string.IsNullOrEmpty(MinutesEntry2.Text))
			{
				viewModel2.Minutes = Convert.ToInt32(MinutesEntry2.Text);
			}

			if (viewModel2.SecondsVisible)
			{
				if (!string.IsNullOrEmpty(SecondsEntry2.Text))
				{
					viewModel2.Seconds = Convert.ToInt32(SecondsEntry2.Text);
				}
			}

			// Recalculate the value based on the new Hours/Minutes/Seconds
			viewModel2.CalculateSysTime();

			// Set the register on the radio and send it
			var binding2 = viewModel2.Data;
			if (binding2 != null)
			{
				// Update the data
				binding2.SetValue(viewModel2.SysTime);

				// Send the data
				binding2.SendData(true);
			}
			IsVisible = false;
		}

		/// <summary>
		/// Nothing is copied into the view models, so they keep their earlier values; the typed
		/// text stays in the entries.
		/// </summary>
		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			IsVisible = false;
		}

		private void SecondsEntry1_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!(TimeGrid1.BindingContext is ClocksPopoverViewModel viewModel))
				return;

			// An empty entry counts as valid, and SecondsZero mirrors the stored Seconds, because
			// OK would keep that stored value.
			if (string.IsNullOrEmpty(SecondsEntry1.Text))
			{
				viewModel.SecondsValid = true;
				viewModel.SecondsZero = viewModel.Seconds == 0;
				return;
			}

			// The pattern accepts only one or two digits, so "7" and "07" pass while "-1", "123"
			// or " 5" fail. The range check below runs only on text that has passed this pattern.
			viewModel.SecondsValid = Regex.Match(SecondsEntry1.Text, "^([0-9]{1,2})$").Captures.Count > 0;
			if (!viewModel.SecondsValid)
				return;

			var value = Convert.ToInt32(SecondsEntry1.Text);
			// For example, "60" matches the pattern but fails the 0 to 59 range, so SecondsValid
			// is false and SecondsZero is false.
			viewModel.SecondsValid = value >= 0 && value <= 59;
			viewModel.SecondsZero = value == 0;
		}

		/// <summary>
		/// Minutes follow the same rules as seconds: empty is valid, one or two digits are allowed,
		/// and the range is 0 to 59.
		/// </summary>
		private void MinutesEntry1_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!(TimeGrid1.BindingContext is ClocksPopoverViewModel viewModel))
				return;

			if (string.IsNullOrEmpty(MinutesEntry1.Text))
			{
				viewModel.MinutesValid = true;
				viewModel.MinutesZero = viewModel.Minutes == 0;
				return;
			}

			viewModel.MinutesValid = Regex.Match(MinutesEntry1.Text, "^([0-9]{1,2})$").Captures.Count > 0;
			if (!viewModel.MinutesValid)
				return;

			var value = Convert.ToInt32(MinutesEntry1.Text);
			viewModel.MinutesValid = value >= 0 && value <= 59;
			viewModel.MinutesZero = value == 0;
		}

		private void HoursEntry1_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!(TimeGrid1.BindingContext is ClocksPopoverViewModel viewModel))
				return;

			if (string.IsNullOrEmpty(HoursEntry1.Text))
			{
				// An empty hours entry is valid, and HoursMax then reflects whether the stored
				// Hours is 24.
				viewModel.HoursMax = (viewModel.Hours == 24);
				viewModel.HoursValid = true;
				return;
			}

			viewModel.HoursValid = Regex.Match(HoursEntry1.Text, "^([0-9]{1,2})$").Captures.Count > 0;
			if (!viewModel.HoursValid)
				return;

			// With the AM/PM picker shown, valid hours are 1 to 12 and 0 is rejected. HoursMax is
			// cleared because 24 is never accepted in this mode.
			if (viewModel.AmpmPickerVisible)
			{
				var value = Convert.ToInt32(HoursEntry1.Text);
				viewModel.HoursValid = value > 0 && value <= 12;
				viewModel.HoursMax = false;
			}
			else
			{
				var value = Convert.ToInt32(HoursEntry1.Text);
				// In 24-hour mode, 24 is accepted as a special maximum that sets HoursMax.
				// Otherwise 0 to 23 is valid, so "25" matches the pattern but is flagged invalid.
				if (value == 24)
				{
					viewModel.HoursMax = true;
					viewModel.HoursValid = true;
					return;
				}

				viewModel.HoursValid = value >= 0 && value <= 23;
				viewModel.HoursMax = false;
			}
		}

		/// <summary>
		/// The second clock's handlers mirror the first clock's, but they read the entries ending
		/// in 2 and TimeGrid2's view model.
		/// </summary>
		private void SecondsEntry2_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!(TimeGrid2.BindingContext is ClocksPopoverViewModel viewModel))
				return;

			if (string.IsNullOrEmpty(SecondsEntry2.Text))
			{
				viewModel.SecondsValid = true;
				viewModel.SecondsZero = viewModel.Seconds == 0;
				return;
			}

			viewModel.SecondsValid = Regex.Match(SecondsEntry2.Text, "^([0-9]{1,2})$").Captures.Count > 0;
			if (!viewModel.SecondsValid)
				return;

			var value = Convert.ToInt32(SecondsEntry2.Text);
			viewModel.SecondsValid = value >= 0 && value <= 59;
			viewModel.SecondsZero = value == 0;
		}

		private void MinutesEntry2_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!(TimeGrid2.BindingContext is ClocksPopoverViewModel viewModel))
				return;

			if (string.IsNullOrEmpty(MinutesEntry2.Text))
			{
				viewModel.MinutesValid = true;
				viewModel.MinutesZero = viewModel.Minutes == 0;
				return;
			}

			viewModel.MinutesValid = Regex.Match(MinutesEntry2.Text, "^([0-9]{1,2})$").Captures.Count > 0;
			if (!viewModel.MinutesValid)
				return;

			var value = Convert.ToInt32(MinutesEntry2.Text);
			viewModel.MinutesValid = value >= 0 && value <= 59;
			viewModel.MinutesZero = value == 0;
		}

		private void HoursEntry2_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (!(TimeGrid2.BindingContext is ClocksPopoverViewModel viewModel))
				return;

			if (string.IsNullOrEmpty(HoursEntry2.Text))
			{
				viewModel.HoursMax = (viewModel.Hours == 24);
				viewModel.HoursValid = true;
				return;
			}

			viewModel.HoursValid = Regex.Match(HoursEntry2.Text, "^([0-9]{1,2})$").Captures.Count > 0;
			if (!viewModel.HoursValid)
				return;

			if (viewModel.AmpmPickerVisible)
			{
				var value = Convert.ToInt32(HoursEntry2.Text);
				viewModel.HoursValid = value > 0 && value <= 12;
				viewModel.HoursMax = false;
			}
			else
			{
				var value = Convert.ToInt32(HoursEntry2.Text);
				if (value == 24)
				{
					viewModel.HoursMax = true;
					viewModel.HoursValid = true;
					return;
				}

				viewModel.HoursValid = value >= 0 && value <= 23;
				viewModel.HoursMax = false;
			}
		}

		private void Entry_OnFocused(object sender, FocusEventArgs e)
		{
			// On UWP only, a focused entry turns black and an unfocused one turns white; other
			// platforms return at once.
			if (Device.RuntimePlatform != Device.UWP)
				return;

			var entry = (Entry)sender;
			if (entry != null)
				entry.TextColor = Color.Black;
		}

		private void Entry_OnUnfocused(object sender, FocusEventArgs e)
		{
			if (Device.RuntimePlatform != Device.UWP)
				return;

			var entry = (Entry)sender;
			if (entry != null)
				entry.TextColor = Color.White;
		}
	}
}
