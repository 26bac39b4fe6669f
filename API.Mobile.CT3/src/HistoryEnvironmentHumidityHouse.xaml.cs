/*
 * Shows the humidity history for a house from the shared App.HistoryEnvironmentHumidityHouseData
 * model. Views are bound once in the constructor. The model is subscribed and its
 * CollectionChanged handler attached while the page is visible, and both are undone when it
 * disappears.
 */
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryEnvironmentHumidityHouse : BasePage
	{
		public HistoryEnvironmentHumidityHouse()
		{
			InitializeComponent();
			// Adds this page's model to the house selector's BaseDataModels.
			HouseSelector.BaseDataModels.Add(App.HistoryEnvironmentHumidityHouseData);
			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;

			// The main history page stores the tapped item in SelectedHistoryEnvironmentItem
			// before it constructs this page, so the title can be read here.
			HistoryEnvironmentTitle.Text = App.HistoryEnvironmentHumidityHouseData.SelectedHistoryEnvironmentItem.TitleResourceText;
			GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentHumidityHouseData;
			HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentHumidityHouseData.SortedDataItems;
			App.HistoryEnvironmentHumidityHouseData.HeadingText = Resx.AppResources.History_Environment_HumidityHouse_Title;
			BindingContext = App.HistoryEnvironmentHumidityHouseData;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			App.HistoryEnvironmentHumidityHouseData.Subscribe();
			App.HistoryEnvironmentHumidityHouseData.CollectionChanged += HistoryEnvironmentDataChanged;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			App.HistoryEnvironmentHumidityHouseData.Unsubscribe();
			App.HistoryEnvironmentHumidityHouseData.CollectionChanged -= HistoryEnvironmentDataChanged;
		}

		private void HistoryEnvironmentDataChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				// ItemsSource is reassigned on the main thread so the list shows the model's
				// current sorted items.
				HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentHumidityHouseData.SortedDataItems;
			});
		}
	}
}
