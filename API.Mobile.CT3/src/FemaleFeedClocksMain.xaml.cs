/*
 * Shows the list of female feed clocks for the current house and opens a details page for the
 * tapped clock. The page binds to the shared App.FemaleFeedClocksOverviewData model. OnAppearing
 * hooks its ClockDataChanged event and starts Subscribe in the background, and OnDisappearing
 * reverses both. When clock data changes, a one-time alert is shown on the main thread and the app
 * pops back to the root page. Selecting an item copies its index into either the CT2 or the
 * standard details model, chosen by IsCT2, before pushing the matching details page.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
	public partial class FemaleFeedClocksMain : BasePage
	{
		/// <summary>
		/// Set on the first data change handled, so repeated change events raise only one alert for
		/// the life of this page instance.
		/// </summary>
		private bool _alreadyCalled;

		public FemaleFeedClocksMain()
		{
			InitializeComponent();

			HouseSelector.BaseDataModels.Add(App.FemaleFeedClocksOverviewData);
			HouseSelectorView = HouseSelector;

			DisconnectedView = DisconnectView;

			FemaleFeedClocksListView.ItemSelected += OnItemSelected;

			App.FemaleFeedClocksOverviewData.HeadingText = AppResources.Clocks_FemaleFeedClocks_Overview_TitleText;
			BindingContext = App.FemaleFeedClocksOverviewData;
		}

		private void FemaleFeedClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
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

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			App.FemaleFeedClocksOverviewData.ClockDataChanged -= FemaleFeedClocksOverviewData_ClockDataChanged;
			Task.Run(App.FemaleFeedClocksOverviewData.Unsubscribe).ConfigureAwait(false);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			App.FemaleFeedClocksOverviewData.ClockDataChanged += FemaleFeedClocksOverviewData_ClockDataChanged;
			Task.Run(App.FemaleFeedClocksOverviewData.Subscribe).ConfigureAwait(false);
		}

		private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (!(e.SelectedItem is FemaleFeedClockOverviewDataItem item))
			{
				return;
			}

			if (App.FemaleFeedClocksOverviewData.IsCT2)
			{
				App.FemaleFeedClockDetailsCT2Data.ClockIndex = (ushort) item.Index;
				App.FemaleFeedClockDetailsCT2Data.SeparateFeedSchedules = App.FemaleFeedClocksOverviewData.CT2SeparateFeedSchedules;
				App.FemaleFeedClockDetailsCT2Data.SetAddresses();
				await Navigation.PushAsync(new FemaleFeedClockCT2Details());
			}
			else
			{
				App.FemaleFeedClockDetailsData.ClockIndex = (ushort) item.Index;
				App.FemaleFeedClockDetailsData.SetAddresses();
				await Navigation.PushAsync(new FemaleFeedClockDetails());
			}

			// Clearing the selection lets the same row be tapped again; the null selection this
			// raises fails the type check above and is ignored.
			FemaleFeedClocksListView.SelectedItem = null;
		}
	}
}
