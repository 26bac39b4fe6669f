/*
 * Edits a flock's setup day, setup date, flock number and initial weight in a modal page bound to
 * the shared App.ManagementFlockSetupData model. Each entry writes only to a Temp property, clears
 * itself, then raises a property update so the bound display shows the pending value. Agree copies
 * the four Temp values to the real properties before closing, while Cancel closes without copying.
 * The model is subscribed when the page is built and unsubscribed when it disappears.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Management;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable RedundantBaseConstructorCall

namespace API.Mobile.CT3
{
	public partial class ManagementFlockSetup
	{
		#region Private Member Variables
		/// <summary>
		/// Set by Cancel and Agree before they close the page, so OnDisappearing knows a modal pop
		/// is already under way and does not start a second one.
		/// </summary>
		private bool _popped;
		#endregion

		#region Constructor
		public ManagementFlockSetup ()
		{
			InitializeComponent ();

			// Started without awaiting, so the constructor goes on before the subscription
			// finishes.
			App.ManagementFlockSetupData.Subscribe ().ConfigureAwait (false);

			HouseSelectorView = HouseSelector;
			this.DisconnectedView = DisconnectView;

			App.ManagementFlockSetupData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Flock_Setup_Title;
			this.BindingContext = App.ManagementFlockSetupData;

			this.SetupDatePicker.MaximumDate = new DateTime(2100, 1, 1);
			this.SetupDatePicker.MinimumDate = new DateTime(1984, 1, 1);
		}
		#endregion

		private void FlockNumberEntry_Completed (object sender, EventArgs e)
		{
			if (FlockNumberEntry.Text == "")
			{
				return;
			}

			// Text with a decimal point is dropped without converting, but the entry is still
			// cleared. Other non-numeric text is dropped the same way.
			if (!FlockNumberEntry.Text.Contains (".") && uint.TryParse (FlockNumberEntry.Text, out uint flockNumber))
			{
				App.ManagementFlockSetupData.TempFlockNumber = flockNumber;
			}
			FlockNumberEntry.Text = "";
			App.ManagementFlockSetupData.UpdateProperty (nameof (App.ManagementFlockSetupData.TempFlockNumber));
		}
		private void SetupDayEntry_Completed (object sender, EventArgs e)
		{
			if (SetupDayEntry.Text == "")
			{
				return;
			}

			// Text with a decimal point is dropped, as in the flock number entry, and the box is
			// cleared either way.
			if (!SetupDayEntry.Text.Contains ("."))
			{
				App.ManagementFlockSetupData.TempSetupDay = Convert.ToInt32 (SetupDayEntry.Text);
			}
			SetupDayEntry.Text = "";
			App.ManagementFlockSetupData.UpdateProperty (nameof(App.ManagementFlockSetupData.TempSetupDay));
		}
		private void SetupDatePicker_DateSelected (object sender, DateChangedEventArgs e)
		{
			App.ManagementFlockSetupData.TempSetupDate = this.SetupDatePicker.Date;
			App.ManagementFlockSetupData.UpdateProperty (nameof (App.ManagementFlockSetupData.TempSetupDate));
		}
		private void InitialWeightEntry_Completed (object sender, EventArgs e)
		{
			if (InitialWeightEntry.Text == "")
			{
				return;
			}

			if (double.TryParse (InitialWeightEntry.Text, out double initialWeight))
			{
				App.ManagementFlockSetupData.TempInitialWeight = initialWeight;
			}
			InitialWeightEntry.Text = "";
			App.ManagementFlockSetupData.UpdateProperty ("");
		}
		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();

			// Reached when the page leaves without Cancel or Agree having run, so the page still
			// takes itself off the modal stack.
			if (!_popped)
			{
				this.Navigation.PopModalAsync ();
			}
			App.ManagementFlockSetupData.Unsubscribe ().ConfigureAwait (false);
		}
		private async void CancelButton_Clicked(object sender, EventArgs e)
		{
			_popped = true;
			await this.Navigation.PopModalAsync ();
		}
		private async void AgreeButton_Clicked(object sender, EventArgs e)
		{
			// Commits the pending values; until this runs, every edit on the page touches only the
			// Temp properties.
			App.ManagementFlockSetupData.SetupDate = App.ManagementFlockSetupData.TempSetupDate;
			App.ManagementFlockSetupData.SetupDay = App.ManagementFlockSetupData.TempSetupDay;
			App.ManagementFlockSetupData.FlockNumber = App.ManagementFlockSetupData.TempFlockNumber;
			App.ManagementFlockSetupData.InitialWeight = App.ManagementFlockSetupData.TempInitialWeight;

			_popped = true;
			await this.Navigation.PopModalAsync ();
		}

		private void InitialWeightEntry_Unfocused (object sender, FocusEventArgs e)
		{
			// Leaving the field commits the same way pressing return does. If Completed already
			// ran, it cleared the text, so this second call sees an empty string and returns at
			// once.
			InitialWeightEntry_Completed (sender, e);
		}

		private void SetupDatePicker_Unfocused (object sender, FocusEventArgs e)
		{
			
		}

		private void FlockNumberEntry_Unfocused (object sender, FocusEventArgs e)
		{
			FlockNumberEntry_Completed (sender, e);
		}

		private void SetupDayEntry_Unfocused (object sender, FocusEventArgs e)
		{
			SetupDayEntry_Completed (sender, e);
		}
	}
}
