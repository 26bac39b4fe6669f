/*
 * Lists the management menu for the current house from App.ManagementMainMenuData and opens the
 * page behind each entry. The model is subscribed each time the page appears and unsubscribed when
 * it disappears, so it is subscribed only while this menu is showing, including after returning
 * from a pushed page.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Management;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	public partial class ManagementMain
	{
		#region Constructor
		public ManagementMain ()
		{
			InitializeComponent ();
			HouseSelector.BaseDataModels.Add (App.ManagementMainMenuData);
			HouseSelectorView = HouseSelector;
			this.DisconnectedView = DisconnectView;

			ManagementMainListView.ItemSelected += OnItemSelected;

			App.ManagementMainMenuData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_MainScreenTitle;
			this.BindingContext = App.ManagementMainMenuData;
			ManagementMainListView.ItemsSource = App.ManagementMainMenuData.ManagementDataItems;
		}
		#endregion
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			App.ManagementMainMenuData.Subscribe ().ConfigureAwait (false);
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			App.ManagementMainMenuData.Unsubscribe ().ConfigureAwait (false);
		}

		async void OnItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing SelectedItem below raises this handler again with null, which this check
			// turns away.
			if (!(e.SelectedItem is ManagementCellItem tempItem))
			{
				return;
			}

			// Entry 7 asks for confirmation instead of navigating, and the yes or no answer goes
			// to the model's Agreed flag.
			if (tempItem.Index == 7)
			{
				var agreed = await this.DisplayAlert ("Warning!", "All Management data will be lost. Continue?",
					API.Mobile.CT3.Resx.AppResources.Yes, API.Mobile.CT3.Resx.AppResources.No);

				App.ManagementMainMenuData.Agreed = agreed;
				ManagementMainListView.SelectedItem = null;
			}
			else
			{
				// TargetType must be a Page with a parameterless constructor, since Activator
				// creates it and the result is cast.
				await this.Navigation.PushAsync ((Page)Activator.CreateInstance (tempItem.TargetType));
				ManagementMainListView.SelectedItem = null;
			}
		}
	}
}
