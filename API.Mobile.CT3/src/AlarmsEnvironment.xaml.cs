/*
 * Lets the user view and edit environment alarm settings stored in the shared
 * App.AlarmsEnvironmentData model. While the page is shown, it subscribes to that model and
 * listens to its OnNumberOfChanged event, which shows or hides rows according to the equipment
 * installed. Each tap handler reads the model from the tapped ViewCell's binding context and
 * builds a view model for one of three shared overlays: a numeric editor, a sensor selector or a
 * time editor. Most tap handlers first return if their row is hidden. The airspeed switch handler
 * asks whether to send the change to the current house or to all houses, and puts the switch back
 * if the user picks neither.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Alarms;
using API.Mobile.CT3.Resx;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class AlarmsEnvironment : BasePage
    {
        /// <summary>
        /// Set only by OnMaxNH3DelayTapped and replaced on each tap, so it always holds the view
        /// model last given to ClocksTimeEditor.
        /// </summary>
        private ClocksPopoverViewModel _timePopoverBindingContext;
        /// <summary>
        /// The three sensors-monitored handlers share this field and the one SensorSelectionEditor,
        /// so it holds whichever selection was opened last.
        /// </summary>
        private SensorSelectionViewModel _sensorSelectionBindingContext;

        /// <summary>
        /// Registers the shared model with the house selector before binding to it, so the selector
        /// and the page both work against the same App.AlarmsEnvironmentData instance.
        /// </summary>
        public AlarmsEnvironment()
        {
            InitializeComponent();

            // create a datamodel set, we want to watch status as well as the settings
            HouseSelector.BaseDataModels.Add(App.AlarmsEnvironmentData);
            // Hands the XAML-named house selector and disconnect views to the page-level
            // HouseSelectorView and DisconnectedView members.
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // HeadingText lives on the shared model rather than on the page, so it is written here
            // every time a page instance is built.
            App.AlarmsEnvironmentData.HeadingText = AppResources.Alarms_EnvironmentSettings_TitleText;
            // ViewCells inherit this binding context, which is why every tap handler can cast
            // ViewCell.BindingContext to AlarmsEnvironmentData.
            BindingContext = App.AlarmsEnvironmentData;

            // Hard copy in the "special" texts to avoid additional spot calculations
            MaxNH3MaxLabel.Text = AppResources.Alarms_EnvironmentSettings_MaxNH3ValueText;
            MaxNH3DelayLabel.Text = AppResources.Alarms_EnvironmentSettings_MaxNH3DelayText;
            MaxNH3MaxTableSection.Title = AppResources.Alarms_EnvironmentSettings_MaxNH3Text;
        }

        protected override void OnAppearing()
        {
            // Subscribe is started on a thread-pool task and is not awaited, so the page appears
            // without waiting for it, and any exception it throws is not observed here.
            base.OnAppearing();

            _ = Task.Run(() => App.AlarmsEnvironmentData.Subscribe()).ConfigureAwait(false);

            // The handler is attached on every appearance and removed in OnDisappearing. Without
            // the removal, repeated visits would attach UpdateViews more than once, and the shared
            // model would keep a reference to a hidden page.
            App.AlarmsEnvironmentData.OnNumberOfChanged += UpdateViews;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The handler is removed before Unsubscribe is started, so changes that arrive while
            // unsubscribing no longer update this page.
            App.AlarmsEnvironmentData.OnNumberOfChanged -= UpdateViews;

            // send an updated Unsubscribe list
            _ = Task.Run(() => App.AlarmsEnvironmentData.Unsubscribe()).ConfigureAwait(false);
        }

        /// <summary>
        /// The event can be raised off the UI thread, so all view changes are marshalled to the
        /// main thread. Hiding a row also disables its tap handler, because those handlers return
        /// early when IsVisible is false.
        /// </summary>
        private void UpdateViews(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                //visibilty based on equipment installed at gateway
                NaturalMaxRelToSetTempStack.IsVisible = App.AlarmsEnvironmentData.NaturalInstalled;
                NaturalMinRelToSetTempStack.IsVisible = App.AlarmsEnvironmentData.NaturalInstalled;
                NaturalSensorsMonitoredStack.IsVisible = App.AlarmsEnvironmentData.NaturalInstalled;

                TunnelMaxRelToSetTempStack.IsVisible = App.AlarmsEnvironmentData.TunnelInstalled;
                TunnelMinRelToSetTempStack.IsVisible = App.AlarmsEnvironmentData.TunnelInstalled;
                TunnelSensorsMonitoredStack.IsVisible = App.AlarmsEnvironmentData.TunnelInstalled;

                StackPressureHighStack.IsVisible = App.AlarmsEnvironmentData.SPInstalled;
                StackPressureLowStack.IsVisible = App.AlarmsEnvironmentData.SPInstalled;
                // The switch is disabled rather than hidden, so its current state stays visible
                // when no airspeed equipment is installed.
                AirspeedControlSwitch.IsEnabled = App.AlarmsEnvironmentData.AirspeedInstalled;
                AirSpeedMinInTunnelStack.IsVisible = App.AlarmsEnvironmentData.AirspeedInstalled;
                AirSpeedMinInFullTunnelStack.IsVisible = App.AlarmsEnvironmentData.AirspeedInstalled;

                SpareTempMaxStack.IsVisible = App.AlarmsEnvironmentData.SpareTempInstalled;
                SpareTempMinStack.IsVisible = App.AlarmsEnvironmentData.SpareTempInstalled;


                // Both NH3 rows follow the one NH3SensorInstalled flag; their label texts were set
                // once in the constructor.
                MaxNH3DelayStack.IsVisible = App.AlarmsEnvironmentData.NH3SensorInstalled;
                MaxNH3MaxStack.IsVisible = App.AlarmsEnvironmentData.NH3SensorInstalled;
            });
        }


        /// <summary>
        /// Unlike the natural and tunnel handlers, the power handlers have no visibility check, so
        /// these rows always respond to taps. The editor gets the title, the current value, the
        /// name of the model property being edited, and the lower and upper limits from the model.
        /// </summary>
        private void OnPowerMaxRelToSetTempTapped(object sender, EventArgs e)
        {
            // Throws InvalidCastException if the sender is not a ViewCell or its context is not
            // AlarmsEnvironmentData.
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MaxTempRelToSTText, context.MaxRelTempAlarmPower, "MaxRelTempAlarmPower", context.MaxTempRelToSetTempMin, context.MaxTempRelToSetTempMax, 1, fieldIsNeg: false);

            // The binding context is set before the editor is made visible, so it never shows the
            // values of the previously edited field.
            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnPowerMinRelToSetTempTapped(object sender, EventArgs e)
        {
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // The minimum variant uses the MinTempRelToSetTemp limits and passes fieldIsNeg true,
            // while the maximum variant passes false.
            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MinTempRelToSTText, context.MinRelTempAlarmPower, "MinRelTempAlarmPower", context.MinTempRelToSetTempMin, context.MinTempRelToSetTempMax, 1, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnPowerSensorsMonitoredTapped(object sender, EventArgs e)
        {
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // Passes the whole model together with a property name and the sensor list, instead of
            // a single value, so the selector works on the model object itself.
            _sensorSelectionBindingContext = new SensorSelectionViewModel(AppResources.Alarms_EnvironmentSettings_SensorsMonitoredText,
                context,
                "SensorSelectionPower",
                context.AvailableSensors);

            SensorSelectionEditor.BindingContext = _sensorSelectionBindingContext;
            SensorSelectionEditor.IsVisible = true;
        }

        private void OnNaturalMaxRelToSetTempTapped(object sender, EventArgs e)
        {
            // Ignores taps on a row that UpdateViews has hidden because natural ventilation is not
            // installed.
            if (!NaturalMaxRelToSetTempStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MaxTempRelToSTText, context.MaxRelTempAlarmNatural, "MaxRelTempAlarmNatural", context.MaxTempRelToSetTempMin, context.MaxTempRelToSetTempMax, 1, fieldIsNeg: false);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnNaturalMinRelToSetTempTapped(object sender, EventArgs e)
        {
            if (!NaturalMinRelToSetTempStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MinTempRelToSTText, context.MinRelTempAlarmNatural, "MinRelTempAlarmNatural", context.MinTempRelToSetTempMin, context.MinTempRelToSetTempMax, 1, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnNaturalSensorsMonitoredTapped(object sender, EventArgs e)
        {
            if (!NaturalSensorsMonitoredStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            _sensorSelectionBindingContext = new SensorSelectionViewModel(AppResources.Alarms_EnvironmentSettings_SensorsMonitoredText,
                context,
                "SensorSelectionNatural",
                context.AvailableSensors);

            SensorSelectionEditor.BindingContext = _sensorSelectionBindingContext;
            SensorSelectionEditor.IsVisible = true;
        }

        private void OnTunnelMaxRelToSetTempTapped(object sender, EventArgs e)
        {
            if (!TunnelMaxRelToSetTempStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MaxTempRelToSTText, context.MaxRelTempAlarmTunnel, "MaxRelTempAlarmTunnel", context.MaxTempRelToSetTempMin, context.MaxTempRelToSetTempMax, 1, fieldIsNeg: false);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnTunnelMinRelToSetTempTapped(object sender, EventArgs e)
        {
            if (!TunnelMinRelToSetTempStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MinTempRelToSTText, context.MinRelTempAlarmTunnel, "MinRelTempAlarmTunnel", context.MinTempRelToSetTempMin, context.MinTempRelToSetTempMax, 1, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnTunnelSensorsMonitoredTapped(object sender, EventArgs e)
        {
            if (!TunnelSensorsMonitoredStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            _sensorSelectionBindingContext = new SensorSelectionViewModel(AppResources.Alarms_EnvironmentSettings_SensorsMonitoredText,
                context,
                "SensorSelectionTunnel",
                context.AvailableSensors);

            SensorSelectionEditor.BindingContext = _sensorSelectionBindingContext;
            SensorSelectionEditor.IsVisible = true;
        }

        private void OnHighStaticPressureTapped(object sender, EventArgs e)
        {
            if (!StackPressureHighStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // The pressure limits are cast so that both limits match the double type argument of
            // the editor; high and low pressure share the same limit pair.
            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_HighText, context.HighStaticPressure, "HighStaticPressure", (double)context.PressureAlarmMin, (double)context.PressureAlarmMax, 2, fieldIsNeg: false);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnLowStaticPressureTapped(object sender, EventArgs e)
        {
            if (!StackPressureLowStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_LowText, context.LowStaticPressure, "LowStaticPressure", (double)context.PressureAlarmMin, (double)context.PressureAlarmMax, 2, fieldIsNeg: false);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private async void AirspeedEnableOnChanged(object sender, ToggledEventArgs e)
        {
            // Runs only when the model's stored value differs from the UI-side value, so a toggle
            // that leaves the two equal does nothing.
            if (App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabled.GetValue() != App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabledUI)
            {
                string result = "";
                try
                {
                    // this feature was implemented in 3.316, only gateways after that respect it, until the gateway is updated we need CTouch to pevent multi casting
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        // DisplayActionSheet returns the text of the chosen button. Cancel, or any
                        // result other than the two house labels, reaches the default branch
                        // below.
                        result = await DisplayActionSheet("Send Change To:", "Cancel", "", new string[] { "Current House", "All Houses" });
                    }
                    else
                    {
                        result = "Current House";
                    }
                }
                catch
                {
                    // Any exception from the version lookup or the action sheet falls back to
                    // sending the change to the current house.
                    result = "Current House";
                }

                // The cases must match the action sheet's button labels exactly, including case,
                // or the change is reverted.
                switch (result)
                {
                    case "Current House":
                        // SetValue comes before SendData so that the value sent is the switch's
                        // new state; the two cases differ only in sendToAll.
                        App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabled.SetValue(AirspeedControlSwitch.On);
                        await App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabled.SendData(sendToAll: false);
                        break;
                    case "All Houses":
                        App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabled.SetValue(AirspeedControlSwitch.On);
                        await App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabled.SendData(sendToAll: true);
                        break;
                    default:
                        // Restores the switch from the stored model value, so the UI no longer
                        // shows a change that was never sent.
                        AirspeedControlSwitch.On = App.AlarmsEnvironmentData.MinAirspeedInTunnelEnabled.GetValue();
                        break;
                }
            }
        }


        private void OnMinAirspeedInTunnelTapped(object sender, EventArgs e)
        {
            if (!AirSpeedMinInTunnelStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // Both airspeed editors use the same AirspeedMin and AirspeedMax limits and pass
            // fieldIsNeg true.
            var popOverContext = new SingleNumericEditPopoverViewModel<double>(
                AppResources.Alarms_EnvironmentSettings_MinInTunnelText,
                context.MinAirspeedInTunnel,
                "MinAirspeedInTunnel",
                context.AirspeedMin,
                context.AirspeedMax,
                2, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnMinAirspeedInFullTunnelTapped(object sender, EventArgs e)
        {
            if (!AirSpeedMinInFullTunnelStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // Same as OnMinAirspeedInTunnelTapped, but it edits MinAirspeedInFullTunnel and uses
            // its own title.
            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MinInFullTunnelText, context.MinAirspeedInFullTunnel, "MinAirspeedInFullTunnel", context.AirspeedMin, context.AirspeedMax, 2, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnSpareTempMaxTapped(object sender, EventArgs e)
        {
            if (!SpareTempMaxStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // The maximum and minimum spare temperature editors share the MinValueSpareTemp and
            // MaxValueSpareTemp limits and both pass fieldIsNeg true.
            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MaxTempRelToSTText, context.MaxAbsSpareTemp, "MaxAbsSpareTemp", context.MinValueSpareTemp, context.MaxValueSpareTemp, 2, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnSpareTempMinTapped(object sender, EventArgs e)
        {
            if (!SpareTempMinStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // Differs from OnSpareTempMaxTapped only in its title, its value and the property name
            // MinAbsSpareTemp.
            var popOverContext = new SingleNumericEditPopoverViewModel<double>(AppResources.Alarms_EnvironmentSettings_MinTempRelToSTText, context.MinAbsSpareTemp, "MinAbsSpareTemp", context.MinValueSpareTemp, context.MaxValueSpareTemp, 2, fieldIsNeg: true);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        private void OnMaxNH3MaxValueTapped(object sender, EventArgs e)
        {
            if (!MaxNH3MaxStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // Uses a uint editor whose limits of 0 and 100 are fixed in code rather than read from
            // the model, unlike every other numeric editor on this page.
            var popOverContext = new SingleNumericEditPopoverViewModel<uint>(
                AppResources.Alarms_EnvironmentSettings_MaxNH3ValueText,
                context.MaxNH3MaxValue,
                "MaxNH3MaxValue",
                (uint)0,
                (uint)100,
                0,
                fieldIsNeg: false);

            SingleNumericEditor.BindingContext = popOverContext;
            SingleNumericEditor.IsVisible = true;
        }

        // use Special Time Editor - copied from ventcontrols MaxDelayTimes
        private void OnMaxNH3DelayTapped(object sender, EventArgs e)
        {
            if (!MaxNH3DelayStack.IsVisible)
            {
                return;
            }
            var context = (AlarmsEnvironmentData)((ViewCell)sender).BindingContext;

            // Opens the separate ClocksTimeEditor rather than the numeric editor. It passes both
            // the preformatted delay text and the raw delay value, displayed in minutes and
            // seconds.
            _timePopoverBindingContext = new ClocksPopoverViewModel(
                AppResources.Alarms_EnvironmentSettings_MaxNH3DelayText,
                context.MaxNH3DelayText,
                "MaxNH3DelayValue",
                UnitConverter.TimeFormat.MinutesSeconds,
                context.MaxNH3DelayValue,
                fieldIsNeg: true);

            // As with the other editors, the binding context is assigned before the overlay is
            // made visible.
            ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }
    }
}
