/*
 * Shows heat-zone run-time history for one zone at a time, chosen in a picker, with the page bound
 * to the shared App.HistoryEnvironmentRunTimesHeatZonesData object. The data subscription starts
 * in the constructor and stops in OnDisappearing. OnAppearing starts it again only if it was
 * stopped, which the _unsubscribed flag tracks. When the data's collection changes, the list is
 * pointed again at the sorted items and the picker is rebuilt from the current zone count and
 * sensor index. A user's pick goes to ChangeSensorIndex, while the picker's own rebuilds are kept
 * from echoing back into it.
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
    public partial class HistoryEnvironmentRunTimesHeat : BasePage
    {
        /// <summary>
        /// False until the first picker build, which is the only build that attaches the selection
        /// handler without detaching it first.
        /// </summary>
        private bool _pickerSetup;

        /// <summary>
        /// True after the page has left the screen and dropped its data subscription.
        /// </summary>
        private bool _unsubscribed;

        public HistoryEnvironmentRunTimesHeat()
        {
            App.HistoryEnvironmentRunTimesHeatZonesData.Subscribe().ConfigureAwait(false);
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.HistoryEnvironmentRunTimesHeatZonesData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            HistoryEnvironmentTitle.Text = App.HistoryEnvironmentRunTimesHeatZonesData.SelectedHistoryEnvironmentItem.TitleResourceText;
            HeatZoneHeaderGrid.BindingContext = App.HistoryEnvironmentRunTimesHeatZonesData;


            App.HistoryEnvironmentRunTimesHeatZonesData.HeadingText =
                AppResources.History_Environment_HeatRunTimes_Title;
            BindingContext = App.HistoryEnvironmentRunTimesHeatZonesData;

            InitializePicker();
        }

        /// <summary>
        /// The handler is detached around SetupPicker, so Items.Clear and the SelectedIndex
        /// assignment do not reach ChangeSensorIndex. A rebuild only shows the stored index and
        /// does not request it again.
        /// </summary>
        private void InitializePicker()
        {
            if (!_pickerSetup)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryEnvironmentRunTimesHeatZonesData.NumberOfHeatZones, App.HistoryEnvironmentRunTimesHeatZonesData.SensorIndex);
                HeatZonePicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                HeatZonePicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
                SetupPicker(App.HistoryEnvironmentRunTimesHeatZonesData.NumberOfHeatZones, App.HistoryEnvironmentRunTimesHeatZonesData.SensorIndex);
                HeatZonePicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }

        }

        private void SetupPicker(int numberOfSensors, int selectedIndex)
        {
            try
            {
                HeatZonePicker.Items.Clear();
                // Labels are numbered from 1 with two digits; for example, 3 zones give items
                // ending 01, 02 and 03, and 0 zones leave the picker empty.
                for (var i = 1; i <= numberOfSensors; i++)
                {
                    HeatZonePicker.Items.Add(AppResources.History_Environment_HeatRunTimes_ItemText + " " +  i.ToString("00"));
                }

                // The picker index is zero-based while the labels start at 1, so SensorIndex 0
                // selects the item ending 01.
                HeatZonePicker.SelectedIndex = selectedIndex;
            }
            catch (Exception)
            {
            }
        }

        private void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means no item is selected, as after the item list is cleared, so there is no zone
            // to request.
            if (HeatZonePicker.SelectedIndex == -1)
            {
                return;
            }
            // Not awaited, so the handler returns before the zone change completes.
            App.HistoryEnvironmentRunTimesHeatZonesData.ChangeSensorIndex(HeatZonePicker.SelectedIndex).ConfigureAwait(false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The constructor already subscribed, so a new subscription is needed only when the
            // page returns after OnDisappearing.
            if (_unsubscribed)
            {
                _unsubscribed = false;
                App.HistoryEnvironmentRunTimesHeatZonesData.Subscribe().ConfigureAwait(false);
            }
            HistoryEnvironmentHeatZonesListView.ItemsSource =
                App.HistoryEnvironmentRunTimesHeatZonesData.SortedDataItems;
            App.HistoryEnvironmentRunTimesHeatZonesData.CollectionChanged += HistoryEnvironmentDataChanged;
            // Removing the handler before adding it keeps a single handler in two cases: after
            // OnDisappearing detached it, and on the first appearance, when InitializePicker has
            // already attached one.
            HeatZonePicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
            HeatZonePicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
           
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.HistoryEnvironmentRunTimesHeatZonesData.CollectionChanged -= HistoryEnvironmentDataChanged;
            App.HistoryEnvironmentRunTimesHeatZonesData.Unsubscribe().ConfigureAwait(false);
            _unsubscribed = true;
            HeatZonePicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
        }



        private void HistoryEnvironmentDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                HistoryEnvironmentHeatZonesListView.ItemsSource =
                    App.HistoryEnvironmentRunTimesHeatZonesData.SortedDataItems;
                // Rebuilding the picker here lets the zone count and the selection follow the
                // refreshed data.
                InitializePicker();
            });
        }
    }
}
