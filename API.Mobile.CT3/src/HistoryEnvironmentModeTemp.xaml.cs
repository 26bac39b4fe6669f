/*
 * Shows the mode and temperature history from the shared App.HistoryEnvironmentModeTempData model.
 * The list and headers are bound once at construction. The model is subscribed and
 * CollectionChanged handled only between OnAppearing and OnDisappearing, and each change rebinds
 * the list on the UI thread.
 */
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryEnvironmentModeTemp : BasePage
	{
		public HistoryEnvironmentModeTemp()
		{
			InitializeComponent();
			// Adds this page's model to the house selector's BaseDataModels.
			HouseSelector.BaseDataModels.Add(App.HistoryEnvironmentModeTempData);
			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;

			// This relies on the main history page setting SelectedHistoryEnvironmentItem for
			// index 0 before constructing the page.
			HistoryEnvironmentTitle.Text = App.HistoryEnvironmentModeTempData.SelectedHistoryEnvironmentItem.TitleResourceText;
			GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentModeTempData;
			HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentModeTempData.SortedDataItems;
			App.HistoryEnvironmentModeTempData.HeadingText = Resx.AppResources.History_Environment_ModeTemperature_Title;
			BindingContext = App.HistoryEnvironmentModeTempData;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			App.HistoryEnvironmentModeTempData.Subscribe();
			App.HistoryEnvironmentModeTempData.CollectionChanged += HistoryEnvironmentDataChanged;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			App.HistoryEnvironmentModeTempData.Unsubscribe();
			App.HistoryEnvironmentModeTempData.CollectionChanged -= HistoryEnvironmentDataChanged;
		}

		private void HistoryEnvironmentDataChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentModeTempData.SortedDataItems;
			});
		}
	}
}
