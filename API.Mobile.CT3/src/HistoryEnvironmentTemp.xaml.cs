/*
 * Shows temperature-sensor history for one sensor at a time, picked from a list, with the page
 * bound to the shared App.HistoryEnvironmentTempSensorsData object. The constructor starts the
 * data subscription and attaches the collection-changed handler, which stays attached for the
 * page's lifetime. OnDisappearing only stops the subscription, and OnAppearing starts it again if
 * it was stopped. The title, header, list and binding context are set on each appearance. The
 * picker is first built only when the data's collection changes.
 */
#region

using System;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.AppScreens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Resx;

#endregion

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryEnvironmentTemp : BasePage
    {
        /// <summary>
        /// Stays false until the first collection change, so the picker has no items before that.
        /// </summary>
        private bool _pickerSetup;

        /// <summary>
        /// True after the page has left the screen and dropped its data subscription.
        /// </summary>
        private bool _unsubscribed;

        public HistoryEnvironmentTemp()
        {
            App.HistoryEnvironmentTempSensorsData.Subscribe().ConfigureAwait(false);
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.HistoryEnvironmentTempSensorsData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.HistoryEnvironmentTempSensorsData.CollectionChanged += HistoryEnvironmentDataChanged;
        }

        /// <summary>
        /// The handler is detached while SetupPicker clears and refills the items and sets the
        /// index. This way a rebuild does not send the stored index back to ChangeSensorIndex.
        /// </summary>
        private void InitializePicker()
        {
            if (!_pickerSetup)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryEnvironmentTempSensorsData.NumberOfTempSensors, App.HistoryEnvironmentTempSensorsData.SensorIndex);
                SensorPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                SensorPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
                SetupPicker(App.HistoryEnvironmentTempSensorsData.NumberOfTempSensors, App.HistoryEnvironmentTempSensorsData.SensorIndex);
                SensorPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }

        }

        private void SetupPicker(int numberOfSensors, int selectedIndex)
        {
            try
            {
                SensorPicker.Items.Clear();
                for (var i = 1; i <= numberOfSensors; i++)
                {
                    // Labels run up from Sensor 01 with two digits; for example, 4 sensors give
                    // Sensor 01 to Sensor 04.
                    SensorPicker.Items.Add("Sensor " + i.ToString("00"));
                }

                // The index is zero-based, so SensorIndex 2 selects Sensor 03.
                SensorPicker.SelectedIndex = selectedIndex;
            }
            catch (Exception)
            {
            }
        }

        private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SensorPicker.SelectedIndex == -1)
            {
                return;
            }
            // This is awaited inside an async void handler, so the picker event returns at the
            // first incomplete await while the change goes on.
            await App.HistoryEnvironmentTempSensorsData.ChangeSensorIndex(SensorPicker.SelectedIndex);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The constructor already subscribed, so a new subscription is needed only when the
            // page returns after OnDisappearing.
            if (_unsubscribed)
            {
                _unsubscribed = false;
                App.HistoryEnvironmentTempSensorsData.Subscribe().ConfigureAwait(false);
            }
            // Set on every appearance rather than once, so the title follows whichever history
            // item is selected in the shared data object.
            HistoryEnvironmentTitle.Text = App.HistoryEnvironmentTempSensorsData.SelectedHistoryEnvironmentItem
                .TitleResourceText;

            GeneralHeaderGrid.BindingContext = App.HistoryEnvironmentTempSensorsData;
            HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentTempSensorsData.SortedDataItems;

     
            App.HistoryEnvironmentTempSensorsData.HeadingText = AppResources.History_Environment_Sensors_Title;
            BindingContext = App.HistoryEnvironmentTempSensorsData;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.HistoryEnvironmentTempSensorsData.Unsubscribe().ConfigureAwait(false);
            _unsubscribed = true;
        }



        private void HistoryEnvironmentDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HistoryEnvironmentListView.ItemsSource = App.HistoryEnvironmentTempSensorsData.SortedDataItems;
                InitializePicker();
            });
        }
    }
}
