/*
 * Shows a history list for the egg room sensors and a picker that chooses which temperature
 * sensor's history is shown, both filled from the shared App.HistoryEnvironmentEggRoomSensorsData
 * model. The constructor subscribes the model and hooks its events. OnAppearing binds the views.
 * Each CollectionChanged event rebinds the list and rebuilds the picker on the UI thread. A picker
 * selection goes back to the model through ChangeSensorIndex. A HouseDataChanged event shows one
 * alert and returns to the root page. OnDisappearing unsubscribes the model and detaches every
 * handler except the CollectionChanged one that OnAppearing restores.
 */
using API.Mobile.CT3.Model;
using System;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistoryEnvironmentEggRoomSensors : BasePage
	{
		/// <summary>
		/// Set on the first HouseDataChanged and never cleared, so this page instance shows the
		/// alert and pops at most once.
		/// </summary>
		private bool _alreadyCalled;
		/// <summary>
		/// False until the first data change builds the picker, which is when InitializePicker
		/// first attaches the selection handler.
		/// </summary>
		private bool _pickerSetup;

		public HistoryEnvironmentEggRoomSensors()
		{
			// The model is subscribed here, once per page instance, while OnDisappearing
			// unsubscribes it each time the page goes.
			App.HistoryEnvironmentEggRoomSensorsData.Subscribe();

			InitializeComponent();
			HouseSelectorView = HouseSelector;
			DisconnectedView = DisconnectView;
			App.HistoryEnvironmentEggRoomSensorsData.CollectionChanged += HistoryEnvironmentDataChanged;
            App.HistoryEnvironmentEggRoomSensorsData.HouseDataChanged += HistoryEnvironmentEggRoomSensorsData_HouseDataChanged;
        }

        private void HistoryEnvironmentEggRoomSensorsData_HouseDataChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_alreadyCalled == false)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        private async void AlertMessage()
        {
            string message = $"{Resx.AppResources.History_Environment_AlertMessage}{App.GatewayModel.CurrentHouse.FullHouseName}";
            await DisplayAlert(Resx.AppResources.General_Alert,
                message,
                Resx.AppResources.GenericPopup_OkButtonText);

            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Both branches rebuild the items with the selection handler detached. Clearing and
        /// reselecting therefore never calls ChangeSensorIndex, which would send the model's own
        /// index back to it.
        /// </summary>
        private void InitializePicker()
        {
            if (_pickerSetup == false)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryEnvironmentEggRoomSensorsData.NumberOfTempSensors, App.HistoryEnvironmentEggRoomSensorsData.SensorIndex);
                SensorPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                // Detaching first keeps exactly one handler attached. If OnDisappearing already
                // removed it, this removal does nothing.
                SensorPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
                SetupPicker(App.HistoryEnvironmentEggRoomSensorsData.NumberOfTempSensors, App.HistoryEnvironmentEggRoomSensorsData.SensorIndex);
                SensorPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
        }

        private void SetupPicker(int numberOfSensors, int selectedIndex)
        {
            try
            {
                SensorPicker.Items.Clear();
                // The labels are one-based and two-digit. For 3 sensors the items are "Sensor 01",
                // "Sensor 02" and "Sensor 03", at indexes 0 to 2. For 0 sensors the picker stays
                // empty.
                for (int i = 1; i <= numberOfSensors; i++)
                {
                    SensorPicker.Items.Add($"Sensor {i:00}");
                }
                SensorPicker.SelectedIndex = selectedIndex;
            }
            catch (Exception e)
            {

            }
        }

        private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the items leaves no selection and reports index -1, so there is no sensor
            // to send.
            if (SensorPicker.SelectedIndex == -1)
            {
                return;
            }
            await App.HistoryEnvironmentEggRoomSensorsData.ChangeSensorIndex(SensorPicker.SelectedIndex);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding leaves a single handler, whether the constructor or an
            // earlier OnAppearing attached it.
            App.HistoryEnvironmentEggRoomSensorsData.CollectionChanged -= HistoryEnvironmentDataChanged;
            App.HistoryEnvironmentEggRoomSensorsData.CollectionChanged += HistoryEnvironmentDataChanged;

            // SelectedHistoryEnvironmentItem is set by the main history page just before it pushes
            // this page.
            HistoryEnvironmentTitle.Text = App.HistoryEnvironmentEggRoomSensorsData.SelectedHistoryEnvironmentItem.TitleResourceText;
            GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentEggRoomSensorsData;
            HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentEggRoomSensorsData.SortedDataItems;
            App.HistoryEnvironmentEggRoomSensorsData.HeadingText = Resx.AppResources.History_Environment_EggRoomSensors_Title;
            BindingContext = App.HistoryEnvironmentEggRoomSensorsData;
        }

        /// <summary>
        /// CollectionChanged is detached here and reattached in OnAppearing, so list and picker
        /// refreshes stop once the page has gone.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            App.HistoryEnvironmentEggRoomSensorsData.Unsubscribe();
            App.HistoryEnvironmentEggRoomSensorsData.CollectionChanged -= HistoryEnvironmentDataChanged;
            SensorPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
            App.HistoryEnvironmentEggRoomSensorsData.HouseDataChanged -= HistoryEnvironmentEggRoomSensorsData_HouseDataChanged;
        }

        private void HistoryEnvironmentDataChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// UI controls are touched only inside this call, so they run on the main thread
			// whichever thread raised the event.
			Device.BeginInvokeOnMainThread(() =>
			{
				HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentEggRoomSensorsData.SortedDataItems;
				// The picker is built only once data has arrived, because the sensor count and
				// index come from the model.
				InitializePicker();
			});
		}
	}
}
