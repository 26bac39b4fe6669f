/*
 * Provides the page for editing drinker-pressure alarm settings, all held in the shared
 * App.AlarmsPDSData model, which serves as both the page's binding context and the house
 * selector's data model. On appearing, the page starts a subscription on a background task and
 * attaches the model's change event and five cell tap handlers. On disappearing, it detaches the
 * same set and unsubscribes, so these handlers run only while the page is shown. Each tap builds a
 * popover view model from the model's current value and shows one of three editors. The two switch
 * handlers send a changed value to the current house or all houses, or else put the switch back.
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
    public partial class AlarmsPDSSettings : BasePage
    {
        /// <summary>
        /// Shared by both delay-time taps; each tap replaces it with a new view model, so it holds
        /// only the latest one.
        /// </summary>
        private ClocksPopoverViewModel _timePopoverBindingContext;
        /// <summary>
        /// Set only by the light-clock tap, where it pairs the From and To clocks.
        /// </summary>
        private DoubleTimePopoverViewModel _doubleTimePopoverBindingContext;

        public AlarmsPDSSettings() : base()
        {
            InitializeComponent();

            // Gives the house selector the same model instance the page binds to.
            HouseSelector.BaseDataModels.Add(App.AlarmsPDSData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // The heading is set on the shared model, not on the page, so anything else bound to
            // App.AlarmsPDSData sees it too.
            App.AlarmsPDSData.HeadingText = AppResources.Alarms_PDSSettings_TitleText;

            BindingContext = App.AlarmsPDSData;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The subscription is started without awaiting, so OnAppearing returns before it
            // finishes and any exception it throws is not observed here.
            Task.Run(App.AlarmsPDSData.Subscribe).ConfigureAwait(false);

            // UpdateViews may therefore run while the subscription task is still going; it
            // marshals to the main thread for that reason.
            App.AlarmsPDSData.AlarmsDataChanged += UpdateViews;

            // Every handler attached here has a matching removal in OnDisappearing; dropping one
            // would make it run twice after the page appears a second time.
            DisablePressureAlarmLightClockViewCell.Tapped += DisablePressureAlarmLightClockOnViewCell_Tapped;
            MaxDrinkerPressureDelayTimeViewCell.Tapped += MaxDrinkerPressureDelayTimeViewCell_Tapped;
            MinDrinkerPressureDelayTimeViewCell.Tapped += MinDrinkerPressureDelayTimeOnViewCell_Tapped;
            MaxDrinkerPressureAlarmSettingViewCell.Tapped += MaxDrinkerPressureAlarmSettingViewCell_Tapped;
            MinDrinkerPressureAlarmSettingViewCell.Tapped += MinDrinkerPressureAlarmSettingViewCell_Tapped;
        }




        protected override void OnDisappearing()
        {
            // Detached before unsubscribing, so no view updates run for a page that is leaving.
            App.AlarmsPDSData.AlarmsDataChanged -= UpdateViews;
            Task.Run(App.AlarmsPDSData.Unsubscribe).ConfigureAwait(false);

            DisablePressureAlarmLightClockViewCell.Tapped -= DisablePressureAlarmLightClockOnViewCell_Tapped;
            MaxDrinkerPressureDelayTimeViewCell.Tapped -= MaxDrinkerPressureDelayTimeViewCell_Tapped;
            MinDrinkerPressureDelayTimeViewCell.Tapped -= MinDrinkerPressureDelayTimeOnViewCell_Tapped;
            MaxDrinkerPressureAlarmSettingViewCell.Tapped -= MaxDrinkerPressureAlarmSettingViewCell_Tapped;
            MinDrinkerPressureAlarmSettingViewCell.Tapped -= MinDrinkerPressureAlarmSettingViewCell_Tapped;

            base.OnDisappearing();
        }


        /// <summary>
        /// The four max/min stacks follow the main alarm switch; the From/To stacks also need the
        /// light-clock switch off. Example: main on, light clock on gives max/min shown and From/To
        /// hidden.
        /// </summary>
        private void UpdateViews(object sender, EventArgs e)
        {
            // Wrapped on the main thread so the event can be raised from any thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                MaxDrinkerPressureAlarmSettingStack.IsVisible = DrinkerPressureAlarmSwitch.IsToggled;
                MaxDrinkerPressureDelayTimeStack.IsVisible = DrinkerPressureAlarmSwitch.IsToggled;

                MinDrinkerPressureAlarmSettingStack.IsVisible = DrinkerPressureAlarmSwitch.IsToggled;
                MinDrinkerPressureDelayTimeStack.IsVisible = DrinkerPressureAlarmSwitch.IsToggled;

                DisablePressureAlarmFromStack.IsVisible = (DrinkerPressureAlarmSwitch.IsToggled &&
                                                           !DisablePressureAlarmWithLightClockSwitch.IsToggled);

                DisablePressureAlarmToStack.IsVisible = (DrinkerPressureAlarmSwitch.IsToggled &&
                                                         !DisablePressureAlarmWithLightClockSwitch.IsToggled);
            });
        }


        /// <summary>
        /// Gated on the From stack, so the tap does nothing while that stack is hidden by the alarm
        /// or light-clock switch.
        /// </summary>
        private void DisablePressureAlarmLightClockOnViewCell_Tapped(object sender, EventArgs e)
        {
            if (DisablePressureAlarmFromStack.IsVisible)
            {
                var viewCell = (ViewCell) sender;
                // The cast requires the cell's binding context to be AlarmsPDSData; any other type
                // throws InvalidCastException.
                var alarmsDataModel = (AlarmsPDSData) viewCell.BindingContext;

                // Hour12 selects Clock12; every other clock type keeps Clock24.
                var format = UnitConverter.TimeFormat.Clock24;
                if (UnitConverter.CurrentClockType == ClockType.Hour12)
                    format = UnitConverter.TimeFormat.Clock12;

                // Each clock receives the current text and value plus the name of the model
                // property it edits.
                var fromPopoverViewModel = new ClocksPopoverViewModel("From",
                                                                   alarmsDataModel.WaterPressureAlarmFromText,
                                                                   nameof(AlarmsPDSData.WaterPressureAlarmFrom),
                                                                   format,
                                                                   alarmsDataModel.WaterPressureAlarmFrom);

                var toPopoverViewModel = new ClocksPopoverViewModel(AppResources.Alarms_PDSSettings_To,
                                                                 alarmsDataModel.WaterPressureAlarmToText,
                                                                 nameof(AlarmsPDSData.WaterPressureAlarmTo),
                                                                 format,
                                                                 alarmsDataModel.WaterPressureAlarmTo);

                // Both clocks share the format chosen above.
                _doubleTimePopoverBindingContext = new DoubleTimePopoverViewModel("Disable Pressure Alarm", fromPopoverViewModel, toPopoverViewModel);
                ClocksDoubleTimeEditor.BindingContext = _doubleTimePopoverBindingContext;
                ClocksDoubleTimeEditor.IsVisible = true;
            }
        }
        /// <summary>
        /// Unlike the From/To clocks, delay times always use the HoursMinutes format, whatever the
        /// clock type.
        /// </summary>
        private void MaxDrinkerPressureDelayTimeViewCell_Tapped(object sender, EventArgs e)
        {
            if (MaxDrinkerPressureDelayTimeStack.IsVisible)
            {
                var viewCell = (ViewCell) sender;
                var alarmsDataModel = (AlarmsPDSData) viewCell.BindingContext;

                _timePopoverBindingContext = new ClocksPopoverViewModel(AppResources.Alarms_PDSSettings_MaxDrinkerPressure,
                                                                        alarmsDataModel.WaterPressureMaxPressureDelayText,
                                                                        nameof(AlarmsPDSData.WaterPressureMaxPressureDelay),
                                                                        UnitConverter.TimeFormat.HoursMinutes,
                                                                        alarmsDataModel.WaterPressureMaxPressureDelay);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }
        /// <summary>
        /// Mirrors the max-delay handler but reads and names the min-delay property.
        /// </summary>
        private void MinDrinkerPressureDelayTimeOnViewCell_Tapped(object sender, EventArgs e)
        {
            if (MinDrinkerPressureDelayTimeStack.IsVisible)
            {
                var viewCell = (ViewCell) sender;
                var alarmsDataModel = (AlarmsPDSData) viewCell.BindingContext;

                _timePopoverBindingContext = new ClocksPopoverViewModel(AppResources.Alarms_PDSSettings_MinDrinkerPressure,
                                                                        alarmsDataModel.WaterPressureMinPressureDelayText,
                                                                        nameof(AlarmsPDSData.WaterPressureMinPressureDelay),
                                                                        UnitConverter.TimeFormat.HoursMinutes,
                                                                        alarmsDataModel.WaterPressureMinPressureDelay);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }
        /// <summary>
        /// The editor range is 0 to 2000. The view model is kept only as the editor's binding
        /// context, not in a field.
        /// </summary>
        private void MaxDrinkerPressureAlarmSettingViewCell_Tapped(object sender, EventArgs e)
        {
            if (MaxDrinkerPressureAlarmSettingStack.IsVisible)
            {
                var viewCell = (ViewCell) sender;
                var alarmsDataModel = (AlarmsPDSData) viewCell.BindingContext;

                var popoverViewModel =
                    new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_PDSSettings_MaxDrinkerPressure,
                                                                  alarmsDataModel.WaterPressureMaxPressure,
                                                                  nameof(AlarmsPDSData.WaterPressureMaxPressure), 0,
                                                                  2000);
                SingleNumericEditor.BindingContext = popoverViewModel;
                SingleNumericEditor.IsVisible = true;
            }
        }

        /// <summary>
        /// Uses the same 0 to 2000 bounds as the max setting; nothing here compares min against
        /// max.
        /// </summary>
        private void MinDrinkerPressureAlarmSettingViewCell_Tapped(object sender, EventArgs e)
        {
            if (MinDrinkerPressureAlarmSettingStack.IsVisible)
            {
                var viewCell = (ViewCell) sender;
                var alarmsDataModel = (AlarmsPDSData)viewCell.BindingContext;

                var popoverViewModel =
                    new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_PDSSettings_MinDrinkerPressure,
                                                                  alarmsDataModel.WaterPressureMinPressure,
                                                                  nameof(AlarmsPDSData.WaterPressureMinPressure), 0,
                                                                  2000);
                SingleNumericEditor.BindingContext = popoverViewModel;
                SingleNumericEditor.IsVisible = true;
            }
        }

        /// <summary>
        /// Acts only when the stored value differs from the UI value. When the default branch below
        /// resets the switch, Toggled fires again and this check decides whether anything more
        /// happens. As an async void handler, exceptions from SendData are not caught by the try.
        /// </summary>
        async void DrinkerPressureAlarmSwitch_OnChanged(object sender, ToggledEventArgs e)
        {
            if (App.AlarmsPDSData.WaterPressureAlarmEnabled.GetValue() != App.AlarmsPDSData.WaterPressureAlarmEnabledUI)
            {
                string sendResult = "";
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                        sendResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    else
                        sendResult = "Current House";
                }
                catch
                {
                    // Any failure reading the version or showing the sheet falls back to sending
                    // to the current house.
                    sendResult = "Current House";
                }


                // Any other result, including Cancel, reaches the default branch and sends
                // nothing.
                switch(sendResult)
                {
                    case "Current House":
                        {
                            // The value is set on the model before it is sent, so SendData carries
                            // the switch's new state.
                            App.AlarmsPDSData.WaterPressureAlarmEnabled.SetValue(DrinkerPressureAlarmSwitch.IsToggled);
                            await App.AlarmsPDSData.WaterPressureAlarmEnabled.SendData();
                        }
                        break;
                    case "All Houses":
                        {
                            App.AlarmsPDSData.WaterPressureAlarmEnabled.SetValue(DrinkerPressureAlarmSwitch.IsToggled);
                            // The true argument is the only difference from the current-house
                            // branch.
                            await App.AlarmsPDSData.WaterPressureAlarmEnabled.SendData(true);
                        }
                        break;
                    default:
                        // Puts the switch back to the stored value, which raises Toggled once
                        // more.
                        DrinkerPressureAlarmSwitch.IsToggled = App.AlarmsPDSData.WaterPressureAlarmEnabled.GetValue();
                        break;
                }
            }
        }
        /// <summary>
        /// Follows the same compare, prompt, send-or-restore steps as the alarm switch, but for the
        /// light-clock disable setting.
        /// </summary>
        async void DisablePressureAlarmWithLightClockSwitch_OnChanged(object sender, ToggledEventArgs e)
        {
            if (App.AlarmsPDSData.WaterPressureAlarmLightDisable.GetValue() != App.AlarmsPDSData.WaterPressureAlarmLightDisableUI)
            {
                string sendResult = "";
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    // Uses the same version rule as the alarm switch, so both prompts appear under
                    // identical conditions.
                    if (version.Major >= 3 && version.Revision > 316)
                        sendResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    else
                        sendResult = "Current House";
                }
                catch
                {
                    sendResult = "Current House";
                }


                switch (sendResult)
                {
                    case "Current House":
                        {
                            App.AlarmsPDSData.WaterPressureAlarmLightDisable.SetValue(DisablePressureAlarmWithLightClockSwitch.IsToggled);
                            await App.AlarmsPDSData.WaterPressureAlarmLightDisable.SendData();
                        }
                        break;
                    case "All Houses":
                        {
                            App.AlarmsPDSData.WaterPressureAlarmLightDisable.SetValue(DisablePressureAlarmWithLightClockSwitch.IsToggled);
                            await App.AlarmsPDSData.WaterPressureAlarmLightDisable.SendData(true);
                        }
                        break;
                    default:
                        // Restores the light-clock switch from the stored value when the change is
                        // cancelled.
                        DisablePressureAlarmWithLightClockSwitch.IsToggled = App.AlarmsPDSData.WaterPressureAlarmLightDisable.GetValue();
                        break;
                }
            }
        }
    }
}
