/*
 * Tracks feed inventory per bin for the current house on a page bound to
 * App.ManagementInventoryData. House data changes rebuild a bin picker whose selection writes the
 * model's BinIndex, and count changes trigger a single alert that closes the page when the house
 * has no feed inputs or no bins. The delivered amount and the agree button write straight into the
 * model. Handlers are detached, together with the subscription, when the page disappears.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Resx;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	public partial class ManagementInventory : BasePage
	{
		#region Private Member Variables
		private bool _pickerSetup;
		/// <summary>
		/// Shared by both alert paths so at most one alert is in flight; AlertMessage releases it
		/// when neither condition holds by the time it runs.
		/// </summary>
		private bool _alreadyCalled;
		#endregion

		#region Constructor
		public ManagementInventory ()
		{
			InitializeComponent ();

			HouseSelector.BaseDataModels.Add (App.ManagementInventoryData);
			HouseSelectorView = HouseSelector;
			this.DisconnectedView = DisconnectView;

			App.ManagementInventoryData.HeadingText = AppResources.Management_InventoryTitle;
			this.BindingContext = App.ManagementInventoryData;
			App.ManagementInventoryData.BinIndex = 0;
			App.ManagementInventoryData.NumberOfChanged += NumberOfDumpScalesChanged;
			App.ManagementInventoryData.HouseDataChanged += ManagementInventoryData_HouseDataChanged;
			// Subscribed after the handlers are attached, so counts that arrive before the call
			// returns still reach the picker.
			App.ManagementInventoryData.Subscribe ().ConfigureAwait (false);

			DeliveredEntry.Completed += DeliveredEntry_Completed;
			AgreedButton.Clicked += AgreedButton_Clicked;
		}

		private void AgreedButton_Clicked (object sender, System.EventArgs e)
		{
			App.ManagementInventoryData.Agreed = true;
		}

		private void DeliveredEntry_Completed (object sender, System.EventArgs e)
		{
			// Empty, decimal and negative text is left in the box and not converted.
			if (string.IsNullOrEmpty (DeliveredEntry.Text) || (DeliveredEntry.Text.Contains (".") || (DeliveredEntry.Text.Contains ("-"))))
			{
				return;
			}

			App.ManagementInventoryData.Delivered = System.Convert.ToUInt32 (DeliveredEntry.Text);
			DeliveredEntry.Text = "";
		}
		#endregion

		private void NumberOfDumpScalesChanged (object sender, System.EventArgs e)
		{
			if ((App.ManagementInventoryData.NumberOfDumpScales != 0)
			    || (App.ManagementInventoryData.NumberOfMechanicalScales != 0)
			    || (App.ManagementInventoryData.NumberOfLoadCells != 0) 
			    || _alreadyCalled)
			{
				return;
			}

			// The flag is checked again on the main thread because several count events can be
			// queued before the first one sets it.
			Device.BeginInvokeOnMainThread (() =>
			{
				if (_alreadyCalled)
				{
					return;
				}
				_alreadyCalled = true;
				AlertMessage ();
			});
		}

		private async void AlertMessage ()
		{
			string message;
			// Feed inputs are checked before bins, so a house missing both shows only the
			// feed-input message.
			if ((App.ManagementInventoryData.NumberOfDumpScales == 0) && (App.ManagementInventoryData.NumberOfMechanicalScales == 0) && (App.ManagementInventoryData.NumberOfLoadCells == 0))
			{
				message = "There are no feed inputs installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
			}
			else if (App.ManagementInventoryData.NumberOfBins == 0)
			{
				message = "There are no inventory bins installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
			}
			else
			{
				// No count is zero by the time this runs, so the flag is released and a later
				// change may alert again.
				_alreadyCalled = false;
				return;
			}

			await DisplayAlert ("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
			await this.Navigation.PopAsync ();
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
		}
		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();

			App.ManagementInventoryData.NumberOfChanged -= NumberOfDumpScalesChanged;
			App.ManagementInventoryData.HouseDataChanged -= ManagementInventoryData_HouseDataChanged;
			App.ManagementInventoryData.Unsubscribe ().ConfigureAwait (false);
		}

		private void ManagementInventoryData_HouseDataChanged (object sender, System.EventArgs e)
		{
			Device.BeginInvokeOnMainThread (() =>
			{
				var numberOfBins = App.ManagementInventoryData.NumberOfBins;

				if (numberOfBins == 0)
				{
					if (!_alreadyCalled)
					{
						_alreadyCalled = true;
						AlertMessage ();
					}
					return;
				}

				// Rebuilds the picker only when the bin count changed; for example 4 bins with 4
				// picker items leaves the selection alone.
				if (numberOfBins != this.ItemPicker.Items.Count)
				{
					SetPicker ();
				}
			});
		}

		#region Picker Handling
		private void Picker_SelectedIndexChanged (object sender, System.EventArgs e)
		{
			if (this.ItemPicker.SelectedIndex == -1)
			{
				return;
			}

			App.ManagementInventoryData.BinIndex = this.ItemPicker.SelectedIndex;
		}

		private void SetPicker ()
		{
			if (!_pickerSetup)
			{
				_pickerSetup = true;

				SetupPicker (App.ManagementInventoryData.NumberOfBins, App.ManagementInventoryData.BinIndex,
					"Bin");

				this.ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
			}
			else
			{
				// Detached while the items are rebuilt so clearing and reselecting do not write
				// BinIndex back to the model.
				this.ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
				SetupPicker (App.ManagementInventoryData.NumberOfBins, App.ManagementInventoryData.BinIndex,
					"Bin");

				this.ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
			}

		}

		private void SetupPicker (int numberOfItems, int selectedIndex, string pickerResourceText)
		{
			ItemPicker.Items.Clear ();

			for (int i = 1; i <= numberOfItems; i++)
			{
				// Labels are numbered from 1 with two digits: 3 bins give Bin 01, Bin 02 and Bin
				// 03.
				ItemPicker.Items.Add (pickerResourceText + " " + i.ToString ("00"));
			}
		   
			// An index past the end, such as 5 with 3 bins, falls back to the first bin and the
			// model is reset to match.
			if (selectedIndex >= numberOfItems)
			{
				this.ItemPicker.SelectedIndex = 0;
				App.ManagementInventoryData.BinIndex = 0;
			}
			else
			{
				ItemPicker.SelectedIndex = selectedIndex;
			}

			
		}
		#endregion
	}
}
