/*
 * Shows the flock standard table for the current house as a list bound to
 * App.ManagementFlockStandardData, where each row's day/week and standard values are typed into
 * entries that write to the row item on focus loss. The list source is attached once, about a
 * second after construction, by a one-shot timer. When the model reports no bird scales for the
 * house, one alert is shown and the page leaves the navigation stack. The subscription and the
 * scale-count handler are released when the page disappears.
 */
using API.Mobile.CT3.App_Screens.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

// ReSharper disable RedundantBaseConstructorCall

namespace API.Mobile.CT3
{
	public partial class ManagementFlockStandard 
	{
		#region Private Member Variables
		/// <summary>
		/// Keeps the no-bird-scales alert to one showing per page instance, even when the count
		/// event fires repeatedly.
		/// </summary>
		private bool _alreadyCalled;
		#endregion

		#region Constructor
		public ManagementFlockStandard ()
		{
			InitializeComponent ();

			HouseSelectorView = HouseSelector;
			this.DisconnectedView = DisconnectView;

			App.ManagementFlockStandardData.Subscribe ().ConfigureAwait (false);

			var durationPickerCooldown = System.TimeSpan.FromMilliseconds (1000);

			this.DayWeekPicker.Items.Add (API.Mobile.CT3.Resx.AppResources.Management_Flock_Standard_DayText);
			this.DayWeekPicker.Items.Add (API.Mobile.CT3.Resx.AppResources.Management_Flock_Standard_WeekText);

			App.ManagementFlockStandardData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Flock_Standard_Title;

			this.BindingContext = App.ManagementFlockStandardData;
			App.ManagementFlockStandardData.NumberOfChanged += NumberOfBirdScalesChanged;

			Device.StartTimer (durationPickerCooldown, Callback);
		}

		private void NumberOfBirdScalesChanged (object sender, System.EventArgs e)
		{
			Device.BeginInvokeOnMainThread (() =>
			{
				if ((App.ManagementFlockStandardData.NumberOfBirdScales != 0) || _alreadyCalled)
				{
					return;
				}

				_alreadyCalled = true;
				AlertMessage ();
			});
		}

		private async void AlertMessage ()
		{
			string message = "There are no bird scales installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
			await DisplayAlert ("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);

			// Removes the page at position 1 of the stack before popping, so the pop does not
			// return to that page.
			this.Navigation.RemovePage (this.Navigation.NavigationStack[1]);
			await this.Navigation.PopAsync ();
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Returning false stops Device.StartTimer after this single run, so the source is set and
		/// the handler attached only once.
		/// </summary>
		private bool Callback ()
		{
			this.ManagementFlockStandardListView.ItemsSource = App.ManagementFlockStandardData.FlockStandardDataItems;
			this.ManagementFlockStandardListView.ItemSelected += ManagementFlockStandardListView_ItemSelected;
			return false;
		}
		private void ManagementFlockStandardListView_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection keeps rows from staying highlighted; the resulting null
			// selection reaches this handler again and only sets null once more.
			ManagementFlockStandardListView.SelectedItem = null;
		}
		protected override void OnDisappearing ()
		{
			App.ManagementFlockStandardData.Unsubscribe ().ConfigureAwait (false);
			App.ManagementFlockStandardData.NumberOfChanged -= NumberOfBirdScalesChanged;
			base.OnDisappearing ();
		}

		#endregion

		private void DayWeekEntry_Unfocused (object sender, System.EventArgs e)
		{
			Entry tempEntry = (Entry)sender;
			// The row item is taken from the binding context three parents above the entry, so the
			// cell layout in the XAML must keep that depth.
			Model.Management.FlockStandardDataItem tempBindingContext = (Model.Management.FlockStandardDataItem)(tempEntry.Parent.Parent.Parent.BindingContext);

			if (!string.IsNullOrEmpty (tempEntry.Text))
			{
				tempBindingContext.EnteredDayWeekValue = tempEntry.Text;
				tempEntry.Text = "";
			}
		}

		private void StandardEntry_Unfocused (object sender, System.EventArgs e)
		{
			Entry tempEntry = (Entry)sender;
			Model.Management.FlockStandardDataItem tempBindingContext = (Model.Management.FlockStandardDataItem)(tempEntry.Parent.Parent.Parent.BindingContext);

			// Unlike the day/week entry, empty text is passed to the item as well.
			tempBindingContext.EnteredStandardValue = tempEntry.Text;
			tempEntry.Text = "";
		}
	}
}
