using System;
using API.Mobile.CT3.Model.History;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryBirds : BasePage
    {
        private double _width;
        private double _height;
        private bool _resubscribe;

        /// <summary>
        /// Page showing bird counts by day or week for the selected house, bound to the shared
        /// App.HistoryBirdsData model.
        /// </summary>
        public HistoryBirds()
        {
            // start subscribing to events for this page
            App.HistoryBirdsData.Subscribe().ConfigureAwait(false);
            // Initialize the page controls
            InitializeComponent();
            // need this set here so the scan timeout controls the commands that update home data
            HouseSelectorView = HouseSelector;
            // need this set here so the HeadingInfoView and update commands can set visibility base on connection state change
            DisconnectedView = DisconnectView;

            // Set the day(s) picker data
            DayWeekPicker.Items.Add(Resx.AppResources.History_Birds_Day_DayNumberText);
            DayWeekPicker.Items.Add(Resx.AppResources.History_Birds_Week_WeekNumberText);

            // set the title text for the historical report
            App.HistoryBirdsData.HeadingText = Resx.AppResources.History_Birds_Title;

            // Subscribed here, removed in OnDisappearing and added again in OnAppearing.
            App.HistoryBirdsData.CollectionChanged += HistoryBirdsData_CollectionChanged;
            BindingContext = App.HistoryBirdsData;
        }

        // update the binding to our collection
        private void HistoryBirdsData_CollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Events whose sender is not an ObservableCollection of HistoryBirdsDataItem are
            // ignored, so neither the model nor the list is replaced.
            if (!(sender
                  is System.Collections.ObjectModel.ObservableCollection<
                      HistoryBirdsDataItem> eventCollection))
                return;

            // update our collection of the biometrics with the new data that will be displayed.
            App.HistoryBirdsData.HistoryBirdsDataItems = eventCollection;

            // Update the page ListView
            Device.BeginInvokeOnMainThread(() =>
            {
                // ItemsSource must be set on the main thread because the event can arrive from a
                // background update.
                HistoryBirdsListView.ItemsSource = eventCollection;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (_resubscribe)
            {
                _resubscribe = false;
                App.HistoryBirdsData.Subscribe().ConfigureAwait(false);
                App.HistoryBirdsData.CollectionChanged += HistoryBirdsData_CollectionChanged;
            }

            // set the picker index to the default day 
            DayWeekPicker.SelectedIndex = 0;

            // update that the picker index has been changed and then display the data
            App.HistoryBirdsData.PickerIndexChanged(0);
            // Hooked after the index is set to 0, so that assignment does not fire the handler.
            // Each appearance adds another subscription, and OnDisappearing never removes it, so
            // repeat visits call PickerIndexChanged more than once.
            DayWeekPicker.SelectedIndexChanged += DayWeekPickerSelectedIndexChanged;
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only react when the size really changes, since layout passes can repeat the same
            // size.
            if (Math.Abs(width - _width) > double.Epsilon ||
                Math.Abs(height - _height) > double.Epsilon)
            {
                _width = width;
                _height = height;
                // Landscape means wider than tall; a square size counts as portrait.
                App.HistoryBirdsData.InLandscape = width > height;
                foreach (var historyBirdsItem in App.HistoryBirdsData.HistoryBirdsDataItems)
                    historyBirdsItem.InLandscape = width > height;
            }
        }

        protected override void OnDisappearing()
        {
            // stop subscribing to events for this page
            App.HistoryBirdsData.Unsubscribe().ConfigureAwait(false);
            App.HistoryBirdsData.CollectionChanged -= HistoryBirdsData_CollectionChanged;
            _resubscribe = true;
            base.OnDisappearing();
        }

        private void DayWeekPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means no selection, which happens while the picker is reset.
            if (DayWeekPicker.SelectedIndex == -1)
                return;

            // update our HistoryBirdsData that the picker index has been changed
            App.HistoryBirdsData.PickerIndexChanged(DayWeekPicker.SelectedIndex);
        }

        private void HistoryBirdsListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // de-select the item from the list
            if (HistoryBirdsListView.SelectedItem != null)
                HistoryBirdsListView.SelectedItem = null;
        }
    }
}
