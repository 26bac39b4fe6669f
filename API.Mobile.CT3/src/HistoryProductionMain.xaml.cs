/*
 * Lists the production history categories for the selected house and opens the matching detail
 * page when a row is tapped. The shared App.HistoryProductionMainData model feeds the list and is
 * registered with the house selector. The model is subscribed in OnAppearing and unsubscribed in
 * OnDisappearing, neither call awaited, and its CollectionChanged event rebinds the list on the
 * main thread. The tapped item's Index chooses which page is pushed.
 */
using System.Collections.Specialized;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    /// <summary>
    /// HistoryProductionMain
    /// </summary>
    public partial class HistoryProductionMain : BasePage
    {
        public HistoryProductionMain()
        {
            InitializeComponent();
            // Adds this page's model to the house selector's data models before the selector is
            // handed to the base page.
            HouseSelector.BaseDataModels.Add(App.HistoryProductionMainData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            
            App.HistoryProductionMainData.HeadingText = AppResources.History_Production_Title;
            BindingContext = App.HistoryProductionMainData;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.HistoryProductionMainData.Subscribe().ConfigureAwait(false);
            // The collection and selection handlers attached here are removed in OnDisappearing,
            // so each appearance attaches them once.
            App.HistoryProductionMainData.CollectionChanged += HistoryProductionMainData_GeneralListViewCollectionChanged;
            
            HistoryProductionListView.ItemsSource = App.HistoryProductionMainData.ListViewItems;
            HistoryProductionListView.ItemSelected += OnItemSelected;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            HistoryProductionListView.ItemSelected -= OnItemSelected;
            App.HistoryProductionMainData.CollectionChanged -= HistoryProductionMainData_GeneralListViewCollectionChanged;
            App.HistoryProductionMainData.Unsubscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Every Index from 0 to 10 except 1 has a detail page; the tapped item is stored on that
        /// page's data model before the page is pushed. Index 1 or any other value pushes nothing
        /// and only clears the selection.
        /// </summary>
        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Ignores selections that are not HistoryProductionListViewItem, including the null
            // raised when the selection is cleared below.
            if (!(e.SelectedItem is HistoryProductionListViewItem item))
            {
                return;
            }

            if (item.Index is 0)
            {
                App.HistoryProductionWaterData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionWater());
            }
            if (item.Index is 2)
            {
                App.HistoryProductionMortalityData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionMortality());
            }
            if (item.Index is 3)
            {
                App.HistoryProductionFeederFillData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionFeederFill());
            }
            if (item.Index is 4)
            {
                App.HistoryProductionMechanicalScalesData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionMechanicalScales());
            }
            if (item.Index is 5)
            {
                App.HistoryProductionLoadCellsData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionLoadCells());
            }
            if (item.Index is 6)
            {
                App.HistoryProductionDumpScalesData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionDumpScales());
            }
            if (item.Index is 7)
            {
                App.HistoryProductionAuxiliaryData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionAuxiliary());
            }
            if (item.Index is 8)
            {
                App.HistoryProductionFeedLineData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionFeedLines());
            }
            if (item.Index is 9)
            {
                App.HistoryProductionEggProductionData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionEggProduction());
            }
            if (item.Index is 10)
            {
                App.HistoryProductionGeneratorData.SelectedHistoryProductionItem = item;
                await Navigation.PushAsync(new HistoryProductionGenerator());
            }

            // Clearing the selection lets the same row be tapped again after returning; the
            // resulting null selection is ignored by the type check above.
            HistoryProductionListView.SelectedItem = null;
        }
        private void HistoryProductionMainData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // ItemsSource is reassigned on the main thread; the try covers only the scheduling
                // call, not the lambda that runs later.
                Device.BeginInvokeOnMainThread(() =>
                {
                    HistoryProductionListView.ItemsSource = App.HistoryProductionMainData.ListViewItems;
                });
            }
            catch
            {
                //ignored
            }
        }
    }
}
