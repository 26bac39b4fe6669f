/*
 * Drives the generator test settings screen: it fills the labels and the day picker from
 * resources, then binds everything to the shared App.AlarmsGeneratorData model. While the page is
 * showing, it listens for that model's data-change event and starts a subscription on a background
 * task. Both are undone when the page disappears. Tapping a row opens a time or numeric popover
 * seeded from the model's current value and limits. The day picker and the test switch compare the
 * stored value with the on-screen value, ask where to send a change, then write and send it or
 * restore the stored value.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Alarms;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class AlarmsGenerator : BasePage
    {
        /// <summary>
        /// Holds the view model of the time popover; a new one replaces it on every tap of the
        /// time-of-day row.
        /// </summary>
        private ClocksPopoverViewModel _timePopoverBindingContext;

        public AlarmsGenerator()
        {
            InitializeComponent();

            // Registers the generator data model with the house selector, so that selector works
            // against this screen's data.
            HouseSelector.BaseDataModels.Add(App.AlarmsGeneratorData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            AlarmsGeneratorTableSection.Title = AppResources.Alarms_Settings_GeneratorButtonText;
            TestEnabledLabel.Text = AppResources.Alarms_GeneratorSettings_TestEnabledText;
            TestDayOfWeekLabel.Text = AppResources.Alarms_GeneratorSettings_TestDayOfWeekText;
            TestTimeOfDayLabel.Text = AppResources.Alarms_GeneratorSettings_TestTimeOfDayText;
            TestStartDelayLabel.Text = AppResources.Alarms_GeneratorSettings_TestAlarmDelayText;
            TestDurationLabel.Text = AppResources.Alarms_GeneratorSettings_TestDurationText;

            // Item order matters: the picker's index is stored and sent as the day value, so
            // Sunday is 0 and Saturday is 6.
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_SundayText);
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_MondayText);
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_TuesdayText);
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_WednesdayText);
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_ThursdayText);
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_FridayText);
            TestDayOfWeekPicker.Items.Add(AppResources.Alarms_GeneratorSettings_SaturdayText);
            
            // The heading is set before BindingContext is assigned, so the binding shows the
            // localized title right away.
            App.AlarmsGeneratorData.HeadingText = AppResources.Alarms_GeneratorSettings_Title;
            BindingContext = App.AlarmsGeneratorData;
        }

        #region Lifecycle Methods
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // These handlers are attached here and removed in OnDisappearing. The model lives on
            // App beyond this page, so attaching twice would run each handler twice.
            App.AlarmsGeneratorData.AlarmsDataChanged += UpdateViews;
            TestTimeOfDayViewCell.Tapped += TestTimeOfDayViewCellTapped;
            TestStartDelayViewCell.Tapped += TestStartDelayViewCellTapped;
            TestDurationViewCell.Tapped += TestDurationViewCellTapped;
            
            // The subscription runs on a thread-pool task, and OnAppearing returns without waiting
            // for it.
            Task.Run(App.AlarmsGeneratorData.Subscribe).ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.AlarmsGeneratorData.AlarmsDataChanged -= UpdateViews;
            TestTimeOfDayViewCell.Tapped -= TestTimeOfDayViewCellTapped;
            TestStartDelayViewCell.Tapped -= TestStartDelayViewCellTapped;
            TestDurationViewCell.Tapped -= TestDurationViewCellTapped;
            
            Task.Run(App.AlarmsGeneratorData.Unsubscribe).ConfigureAwait(false);
        }
        #endregion

        #region Event Handling Methods
        
        private void UpdateViews(object sender, EventArgs e)
        {
            // The visibility changes are queued on the UI thread, because Xamarin.Forms views must
            // be changed there.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The enabled row's visibility follows GeneratorInstalled, while the four detail
                // rows follow DisplayTestDetails.
                var isTestEnabled = App.AlarmsGeneratorData.GeneratorInstalled;
                var displayTestDetails = App.AlarmsGeneratorData.DisplayTestDetails;

                TestEnabledStack.IsVisible = isTestEnabled;

                TestDayOfWeekStack.IsVisible = displayTestDetails;
                TestTimeOfDayStack.IsVisible = displayTestDetails;
                TestStartDelayStack.IsVisible = displayTestDetails;
                TestDurationStack.IsVisible = displayTestDetails;
            });
        }

        private void TestTimeOfDayViewCellTapped(object sender, EventArgs e)
        {
            var viewModel = (AlarmsGeneratorData)BindingContext;
            
            // Defaults to a 12-hour clock and switches to 24-hour only when the app's clock type
            // is Clock24.
            var timeFormat = UnitConverter.TimeFormat.Clock12;
            if (UnitConverter.CurrentClockType == UnitConverter.ClockFormat.Clock24)
                timeFormat = UnitConverter.TimeFormat.Clock24;
            
            // Seeds the popover with the text now shown and the model's current TestTimeOfDay,
            // under the key "TestTimeOfDay".
            _timePopoverBindingContext = new ClocksPopoverViewModel(AppResources.Alarms_GeneratorSettings_TestTimeOfDayText,
                TestTimeOfDayValue.Text, "TestTimeOfDay", timeFormat, viewModel.TestTimeOfDay);
            ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }

        private void TestStartDelayViewCellTapped(object sender, EventArgs e)
        {
            var viewModel = (AlarmsGeneratorData)BindingContext;

            // The delay and duration rows share one SingleNumericEditor; only its BindingContext
            // differs. Each edit is bounded by the model's min and max values.
            var vmodel = new SingleNumericEditPopoverViewModel<uint>(AppResources.Alarms_GeneratorSettings_TestAlarmDelayText, viewModel.StartOfTestAlarmDelay, "StartOfTestAlarmDelay", viewModel.MinStartOfTestAlarmDelay, viewModel.MaxStartOfTestAlarmDelay);
            SingleNumericEditor.BindingContext = vmodel;
            SingleNumericEditor.IsVisible = true;
        }

        private void TestDurationViewCellTapped(object sender, EventArgs e)
        {
            var viewModel = (AlarmsGeneratorData)BindingContext;

            var vmodel = new SingleNumericEditPopoverViewModel<uint>(AppResources.Alarms_GeneratorSettings_TestDurationText, viewModel.ExpectedTestDuration, "ExpectedTestDuration", viewModel.MinTestDuration, viewModel.MaxTestDuration);
            SingleNumericEditor.BindingContext = vmodel;
            SingleNumericEditor.IsVisible = true;
        }


        private async void TestDayOfWeekPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var datamodel = App.AlarmsGeneratorData;
            // Acts only when the stored day differs from the UI value, so a selection that already
            // matches the stored value sends nothing.
            if (datamodel.TestDayOfWeek.GetValue() != datamodel.TestDayOfWeekUI)
            {
                var action = "";
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                        action = await DisplayActionSheet("Send Change To:", "Cancel", null, "Current House","All Houses").ConfigureAwait(true);
                    else
                        action = "Current House";
                }
                catch
                {
                    // Any exception while checking the version or prompting falls back to sending
                    // to the current house.
                    action = "Current House";
                };


                switch (action)
                {
                    case "Current House":
                        datamodel.TestDayOfWeek.SetValue(TestDayOfWeekPicker.SelectedIndex);
                        // SendData(false) targets the current house only; SendData(true) targets
                        // all houses.
                        await datamodel.TestDayOfWeek.SendData(false);
                        break;
                    case "All Houses":
                        datamodel.TestDayOfWeek.SetValue(TestDayOfWeekPicker.SelectedIndex);
                        await datamodel.TestDayOfWeek.SendData(true);
                        break;
                    // Covers Cancel and any other result that names neither target.
                    default:
                        /*  bug: When hitting cancel on the prompt, the switch on the screen is changed visually to 'not set'.
                         *  fix: When cancel is hit, revert back to the current value.
                         */
                        TestDayOfWeekPicker.SelectedIndex = datamodel.TestDayOfWeek.GetValue();
                        break;
                }
            }
        }

        private async void TestEnabledSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            var datamodel = App.AlarmsGeneratorData;
            // Same flow as the day picker: act only when the stored flag differs from the UI flag,
            // then prompt, send or revert.
            if(datamodel.GeneratorTestEnabled.GetValue() != datamodel.GeneratorTestEnabledUI)
            {
                var action = "";
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                        action = await DisplayActionSheet("Send Change To:", "Cancel", null, "Current House", "All Houses").ConfigureAwait(true);
                    else
                        action = "Current House";
                }
                catch
                {
                    action = "Current House";
                };


                switch (action)
                {
                    case "Current House":
                        // The switch's toggled state is copied into the model before sending, so
                        // SendData sends the new value.
                        datamodel.GeneratorTestEnabled.SetValue(TestEnabledSwitch.IsToggled);
                        await datamodel.GeneratorTestEnabled.SendData(false);
                        break;
                    case "All Houses":
                        datamodel.GeneratorTestEnabled.SetValue(TestEnabledSwitch.IsToggled);
                        await datamodel.GeneratorTestEnabled.SendData(true);
                        break;
                    // Setting IsToggled back to the stored value can raise Toggled again. The
                    // guard at the top then compares the stored and UI values again.
                    default:
                        /*  bug: When hitting cancel on the prompt, the switch on the screen is changed visually to 'not set'.
                         *  fix: When cancel is hit, revert back to the current value.
                         */
                        TestEnabledSwitch.IsToggled = datamodel.GeneratorTestEnabled.GetValue();
                        break;
                }
            }
        }

        #endregion
    }
}
