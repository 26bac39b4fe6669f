/*
 * Lists the environment history categories and opens the matching detail page when one is tapped.
 * Handlers are attached and the model subscribed in OnAppearing, and all of them are undone in
 * OnDisappearing, so they stay paired. The tapped item is handed to a detail page through that
 * page's App data model, not through its constructor.
 */
using API.Mobile.CT3.Model.History;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryEnvironmentMain : BasePage
	{
		public HistoryEnvironmentMain()
		{
			InitializeComponent();
			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;

			HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentMainData.ListViewItems;
			App.HistoryEnvironmentMainData.HeadingText = Resx.AppResources.History_Environment_Title;
			BindingContext = App.HistoryEnvironmentMainData;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			App.HistoryEnvironmentMainData.CollectionChanged += HistoryEnvironmentData_CollectionChanged;
			HistoryEnvironmentListView.ItemSelected += OnItemSelected;
			App.HistoryEnvironmentMainData.Subscribe();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			App.HistoryEnvironmentMainData.CollectionChanged -= HistoryEnvironmentData_CollectionChanged;
			HistoryEnvironmentListView.ItemSelected -= OnItemSelected;
			App.HistoryEnvironmentMainData.Unsubscribe();
		}

		private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Anything that is not a HistoryEnvironmentListViewItem is ignored, including the null
			// that comes from clearing the selection below.
			if (!(e.SelectedItem is HistoryEnvironmentListViewItem item))
			{
				return;
			}

			// Index picks the detail page, from 0 (mode temperature) to 8 (NH3 sensor). Each
			// branch stores the item in the matching model before creating the page, because the
			// detail constructors read SelectedHistoryEnvironmentItem for their title. An index
			// outside 0 to 8 pushes nothing.
			if (item.Index == 0)
			{
				App.HistoryEnvironmentModeTempData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentModeTemp());
			}
			else if (item.Index == 1)
			{
				App.HistoryEnvironmentTempSensorsData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentTemp());
			}
			else if (item.Index == 2)
			{
				App.HistoryEnvironmentAuxSensorsData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentAuxSensor());
			}
			else if (item.Index == 3)
			{
				App.HistoryEnvironmentHumidityHouseData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentHumidityHouse());
			}
			else if (item.Index == 4)
			{
				App.HistoryEnvironmentRunTimesHeatZonesData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentRunTimesHeat());
			}
			else if (item.Index == 5)
			{
				App.HistoryEnvironmentEggRoomSensorsData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentEggRoomSensors());
			}
			else if (item.Index == 6)
			{
				App.HistoryEnvironmentEggRoomRhData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentEggRoomRh());
			}
			else if (item.Index == 7)
			{
				App.HistoryEnvironmentCO2SensorData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentCO2Sensor());
			}
			else if (item.Index == 8)
			{
				App.HistoryEnvironmentNH3SensorData.SelectedHistoryEnvironmentItem = item;
				await Navigation.PushAsync(new HistoryEnvironmentNH3Sensor());
			}

			// Clearing the selection lets the same row be tapped again. It raises ItemSelected
			// with a null item, which the type check above returns from.
			HistoryEnvironmentListView.SelectedItem = null;
		}

		private void HistoryEnvironmentData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				// The list is rebound on the main thread to the model's current ListViewItems.
				HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentMainData.ListViewItems;
			});
		}
	}
}
