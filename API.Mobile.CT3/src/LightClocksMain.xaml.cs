/*
 * Lists all light clocks from App.LightClocksOverviewData and opens the details page for the clock
 * the user picks. OnAppearing hooks the model events and starts a background subscription, and
 * OnDisappearing reverses both. A collection change rebinds the list on the main thread, and a
 * ClockDataChanged event shows a single alert and pops to root. Selecting a row sets the details
 * model's clock index and addresses before the details page is pushed.
 */
using System;
using API.Mobile.CT3.Model.Clocks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class LightClocksMain : BasePage
    {
        /// <summary>
        /// Makes sure only the first ClockDataChanged event shows the alert; nothing in this page
        /// clears it.
        /// </summary>
        bool _alreadyCalled;

        public LightClocksMain()
        {
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.LightClocksOverviewData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.LightClocksOverviewData.HeadingText = Resx.AppResources.Clocks_LightClocks_Overview_TitleText;
            BindingContext = App.LightClocksOverviewData;
            // Binds the list once here; the CollectionChanged handler rebinds it later.
            LightClocksListView.ItemsSource = App.LightClocksOverviewData.ClocksDataItems;
        }

        private void LightClocksOverviewData_CollectionChanged(object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Model events may be raised off the UI thread, so ItemsSource is reassigned on the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                LightClocksListView.ItemsSource = App.LightClocksOverviewData.ClocksDataItems;
            });
        }

        private void LightClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
        {
			Device.BeginInvokeOnMainThread(() =>
			{
                        if (!_alreadyCalled)
                        {
                            _alreadyCalled = true;
                            AlertMessage();
                        }
			});
        }

        private async void AlertMessage()
        {
            string message = Resx.AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        protected override void OnDisappearing()
        {
            App.LightClocksOverviewData.CollectionChanged -= LightClocksOverviewData_CollectionChanged;
            App.LightClocksOverviewData.ClockDataChanged -= LightClocksOverviewData_ClockDataChanged;
            base.OnDisappearing();
            System.Threading.Tasks.Task.Run(App.LightClocksOverviewData.Unsubscribe).ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            // Handlers are attached on each appearance and removed on each disappearance, so they
            // are active only while the page is shown.
            App.LightClocksOverviewData.CollectionChanged += LightClocksOverviewData_CollectionChanged;
            App.LightClocksOverviewData.ClockDataChanged += LightClocksOverviewData_ClockDataChanged;
            base.OnAppearing();
            System.Threading.Tasks.Task.Run(App.LightClocksOverviewData.Subscribe).ConfigureAwait(false);
        }

        async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is LightClockOverviewDataItem selectedItem)
            {
                //update Selected clock index
                App.LightClockDetailsData.ClockIndex = (ushort) selectedItem.Index;
                // SetAddresses is called after ClockIndex is set, and a new LightClockDetails is
                // created for each selection.
                App.LightClockDetailsData.SetAddresses();
                await Navigation.PushAsync((Page) Activator.CreateInstance(typeof(LightClockDetails)));
            }

            // Clearing the selection raises ItemSelected again with null, which fails the pattern
            // check, so only this line runs.
            LightClocksListView.SelectedItem = null;
        }
    }
}
