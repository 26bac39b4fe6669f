using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryEnvironmentAuxSensor : BasePage
    {
        private bool _pickerSetup;

        /// <summary>
        /// Page listing readings for one auxiliary sensor, with a picker to switch sensors.
        /// </summary>
        public HistoryEnvironmentAuxSensor()
        {
            InitializeComponent();

            // attach the models to the selector
            HouseSelector.BaseDataModels.Add(App.HistoryEnvironmentAuxSensorsData);

            // need this set here so the scan timeout controls the commands that update home data
            HouseSelectorView = HouseSelector;
            // need this set here so the HeadingInfoView and update commands can set visibility base on connection state change
            DisconnectedView = DisconnectView;

            // update the title for the historic type
            HistoryEnvironmentTitle.Text = App.HistoryEnvironmentAuxSensorsData.SelectedHistoryEnvironmentItem
                .TitleResourceText;

            // set up our binding context
            GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentAuxSensorsData;
            // Title for page
            App.HistoryEnvironmentAuxSensorsData.HeadingText = Resx.AppResources.History_Environment_AuxSensors_Title;

            BindingContext = App.HistoryEnvironmentAuxSensorsData;
        }

        private void SetPicker()
        {
            // The first call only marks the picker as set up; later calls unhook the handler so
            // refilling the items does not trigger a sensor change.
            if (!_pickerSetup)
                _pickerSetup = true;
            else
                SensorPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;

            SetupPicker(App.HistoryEnvironmentAuxSensorsData.NumberOfAuxSensors,
                App.HistoryEnvironmentAuxSensorsData.SensorIndex);
            SensorPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
        }

        private void SetupPicker(int numberOfSensors, int selectedIndex)
        {
            try
            {
                SensorPicker.Items.Clear();
                // Picker entries are 1-based and padded to two digits, for example "Sensor 03",
                // while the selected index stays 0-based.
                for (var i = 1; i <= numberOfSensors; i++) SensorPicker.Items.Add($"Sensor {i:00}");

                // Exceptions are swallowed, so an index that is out of range for the sensor count
                // leaves the picker without a valid selection instead of crashing the page.
                SensorPicker.SelectedIndex = selectedIndex;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// async void because it is an event handler; exceptions from ChangeSensorIndex are not
        /// observed by the caller.
        /// </summary>
        private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the items sets the index to -1 and fires this event while the handler is
            // still attached on the first setup.
            if (SensorPicker.SelectedIndex == -1)
                return;

            // update the data for the selected sensor
            await App.HistoryEnvironmentAuxSensorsData.ChangeSensorIndex(SensorPicker.SelectedIndex);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // add for working with the data and the listview
            App.HistoryEnvironmentAuxSensorsData.CollectionChanged += HistoryEnvironmentDataChanged;

            // start subscribing to events for this page
            App.HistoryEnvironmentAuxSensorsData.Subscribe().ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            App.HistoryEnvironmentAuxSensorsData.CollectionChanged -= HistoryEnvironmentDataChanged;

            // only unhook the SensorPicker if it has been set up
            if (_pickerSetup)
                SensorPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;

            // stop subscribing to events for this page
            App.HistoryEnvironmentAuxSensorsData.Unsubscribe().ConfigureAwait(false);
        }

        private void HistoryEnvironmentDataChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Update the page ListView
            Device.BeginInvokeOnMainThread(() =>
            {
                HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentAuxSensorsData.SortedDataItems;
                // The picker is rebuilt on every data change so the item count follows
                // NumberOfAuxSensors.
                SetPicker();
            });
        }
    }
}
