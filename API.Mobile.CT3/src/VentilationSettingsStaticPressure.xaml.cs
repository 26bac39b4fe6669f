/*
 * Edits ten static-pressure ventilation settings kept on the shared
 * App.VentilationSettingsStaticPressureData object, whose nested table data is the page's binding
 * context. Each entry handles its own Unfocused event: it parses the typed text, decides whether
 * the change goes to the current house or all houses, stores it with SetValue and then awaits
 * SendData on the matching setting item. OnAppearing subscribes the data object and listens for
 * NumberOfChanged, and OnDisappearing undoes both, so the two are expected in pairs. When
 * NumberOfChanged reports a static-pressure count of zero, the page shows one alert and then pops
 * itself off the navigation stack.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace API.Mobile.CT3
{
public partial class VentilationSettingsStaticPressure : BasePage
    {
        /// <summary>
        /// Set the first time the zero-count alert is raised and never cleared in this class, so
        /// one page instance shows that alert at most once even if NumberOfChanged fires with a
        /// count of zero again.
        /// </summary>
        bool _alreadyCalled;
        /// <summary>
        /// Builds the page, hands the XAML selector and disconnect views to HouseSelectorView and
        /// DisconnectedView, binds the table data and attaches the ten Unfocused handlers.
        /// </summary>
        public VentilationSettingsStaticPressure()
        {
            // Must run first: it creates the named XAML controls that every following line reads
            // or changes.
            InitializeComponent();

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // Registers the shared static-pressure data object in the selector's BaseDataModels
            // list; this is the same object every handler below writes to.
            HouseSelectorView.BaseDataModels.Add(App.VentilationSettingsStaticPressureData);

            // Outside UWP the ten entries get a fixed width of 60 and are emptied after each edit
            // (see the end of each handler); on UWP the XAML width and the typed text are kept.
            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerFirstHighControlLimitValue.WidthRequest = 60;
                PowerFirstLowControlLimitValue.WidthRequest = 60;
                PowerSecondHighControlLimitValue.WidthRequest = 60;
                PowerSecondLowControlLimitValue.WidthRequest = 60;
                PowerAtticHighControlLimitValue.WidthRequest = 60;
                PowerAtticLowControlLimitValue.WidthRequest = 60;
                TunnelHighControlLimitValue.WidthRequest = 60;
                TunnelLowControlLimitValue.WidthRequest = 60;
                TunnelWindDelayValue.WidthRequest = 60;
                FanStartupTimeValue.WidthRequest = 60;

            }

            // Sets the localized title on the table data, which bindings read because the next
            // line makes that object the page's binding context.
            App.VentilationSettingsStaticPressureData.VentilationSettingsStaticPressureTableData.HeadingText = Resx.AppResources.VentilationSettings_StaticPressure_Title;
            // The context is the nested table data, not the data object itself, so XAML bindings
            // resolve against VentilationSettingsStaticPressureTableData while the handlers write
            // through the setting items on the parent object.
            this.BindingContext = App.VentilationSettingsStaticPressureData.VentilationSettingsStaticPressureTableData;

            // These ten attachments pair with the remove-then-add in OnAppearing, which keeps one
            // handler per entry once the page appears.
            TunnelWindDelayValue.Unfocused += TunnelWindDelayValue_Unfocused;
            FanStartupTimeValue.Unfocused += FanStartupTimeValue_Unfocused;
            TunnelLowControlLimitValue.Unfocused += TunnelLowControlLimitValue_Unfocused;
            TunnelHighControlLimitValue.Unfocused += TunnelHighControlLimitValue_Unfocused;
            PowerAtticLowControlLimitValue.Unfocused += PowerAtticLowControlLimitValue_Unfocused;
            PowerAtticHighControlLimitValue.Unfocused += PowerAtticHighControlLimitValue_Unfocused;
            PowerSecondLowControlLimitValue.Unfocused += PowerSecondLowControlLimitValue_Unfocused;
            PowerSecondHighControlLimitValue.Unfocused += PowerSecondHighControlLimitValue_Unfocused;
            PowerFirstLowControlLimitValue.Unfocused += PowerFirstLowControlLimitValue_Unfocused;
            PowerFirstHighControlLimitValue.Unfocused += PowerFirstHighControlLimitValue_Unfocused;


        }

        /// <summary>
        /// Handles the first-stage power high limit. Empty text returns at once. Text that
        /// double.TryParse (current culture) rejects skips sending but still clears the field
        /// outside UWP. A parsed value goes to HighPowerFirst through SetValue and is then sent
        /// with SendData, which takes no value of its own. Example: typing 0.12 gives result 0.12;
        /// on an older gateway it is sent straight to the current house, on a newer one the user
        /// first picks the target.
        /// </summary>
        private async void PowerFirstHighControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(PowerFirstHighControlLimitValue.Text))
            {
                return;
            }

            // Only a successful parse reaches the version check and the send; text such as "abc"
            // falls through to the clearing step below.
            if (double.TryParse(PowerFirstHighControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                // The try covers only reading the gateway version and showing the action sheet;
                // any exception there falls back to Current House, so the value is still sent. The
                // SetValue and SendData calls below are outside it.
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0,0,0,0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        // DisplayActionSheet returns the text of the tapped button; only "Current
                        // House" and "All Houses" match a case below, so tapping Cancel or
                        // dismissing the sheet sends nothing.
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }


                // Both cases call SetValue first so the item holds the new value when SendData
                // runs; they differ only in passing true to SendData for All Houses. Any other
                // result, including null, matches no case and leaves the setting untouched.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.HighPowerFirst.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighPowerFirst.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.HighPowerFirst.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighPowerFirst.SendData(true);
                        break;
                }
            }

            // Outside UWP the entry is emptied after every non-empty edit, whether or not the text
            // parsed or was sent, so the next edit starts from a blank field.
            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerFirstHighControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Same flow as the first-stage high handler, applied to LowPowerFirst: parse as double,
        /// choose the target houses, SetValue, then await SendData.
        /// </summary>
        private async void PowerFirstLowControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(PowerFirstLowControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(PowerFirstLowControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }

                // Cancel or a dismissed sheet matches neither case, so LowPowerFirst keeps its
                // previous value.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.LowPowerFirst.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowPowerFirst.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.LowPowerFirst.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowPowerFirst.SendData(true);
                        break;
                }
            }

            // Clearing happens after the awaited send, so the typed text stays visible until
            // SendData completes.
            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerFirstLowControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Second-stage power high limit, written to HighPowerSecond with the same parse, version
        /// gate and send order as the other double-valued entries.
        /// </summary>
        private async void PowerSecondHighControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(PowerSecondHighControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(PowerSecondHighControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }

                // SetValue before SendData in both cases; SendData(true) is the All Houses path.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.HighPowerSecond.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighPowerSecond.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.HighPowerSecond.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighPowerSecond.SendData(true);
                        break;
                }

            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerSecondHighControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Second-stage power low limit, written to LowPowerSecond; empty text returns without
        /// clearing, unparsable text is only cleared.
        /// </summary>
        private async void PowerSecondLowControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(PowerSecondLowControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(PowerSecondLowControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }


                // Only the two named buttons send; any other action sheet result leaves
                // LowPowerSecond unchanged.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.LowPowerSecond.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowPowerSecond.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.LowPowerSecond.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowPowerSecond.SendData(true);
                        break;
                }

            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerSecondLowControlLimitValue.Text = "";

            }

        }

        /// <summary>
        /// Attic power high limit, written to HighPowerAttic through the same parse, target choice,
        /// SetValue and SendData sequence.
        /// </summary>
        private async void PowerAtticHighControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(PowerAtticHighControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(PowerAtticHighControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    // Any exception while reading the version or showing the sheet is caught above
                    // and treated as Current House.
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }


                // The All Houses branch differs from Current House only by the true argument to
                // SendData.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.HighPowerAttic.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighPowerAttic.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.HighPowerAttic.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighPowerAttic.SendData(true);
                        break;
                }

            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerAtticHighControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Attic power low limit, written to LowPowerAttic; like the other limits it accepts any
        /// value double.TryParse accepts, including negatives.
        /// </summary>
        private async void PowerAtticLowControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(PowerAtticLowControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(PowerAtticLowControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }


                // No case for Cancel, so a cancelled choice sends nothing while the field is still
                // cleared outside UWP.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.LowPowerAttic.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowPowerAttic.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.LowPowerAttic.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowPowerAttic.SendData(true);
                        break;
                }

            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                PowerAtticLowControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Tunnel high limit, written to HighTunnel with the same double parse and send flow.
        /// </summary>
        private async void TunnelHighControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(TunnelHighControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(TunnelHighControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }


                // SetValue runs before SendData so the tunnel item holds the new value when it is
                // sent.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.HighTunnel.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighTunnel.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.HighTunnel.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.HighTunnel.SendData(true);
                        break;
                }
            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                TunnelHighControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Tunnel low limit, written to LowTunnel with the same double parse and send flow.
        /// </summary>
        private async void TunnelLowControlLimitValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(TunnelLowControlLimitValue.Text))
            {
                return;
            }

            if (double.TryParse(TunnelLowControlLimitValue.Text, out double result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }

                // Either case updates LowTunnel and sends it; an unmatched result skips both
                // steps.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.LowTunnel.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowTunnel.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.LowTunnel.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.LowTunnel.SendData(true);
                        break;
                }

            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                TunnelLowControlLimitValue.Text = "";

            }
        }

        /// <summary>
        /// Tunnel wind delay, written to WindDelay; unlike the limit entries this one parses as an
        /// unsigned whole number.
        /// </summary>
        private async void TunnelWindDelayValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(TunnelWindDelayValue.Text))
            {
                return;
            }

            // uint.TryParse rejects "-1", "2.5" and anything above 4294967295, so such text sends
            // nothing and is only cleared outside UWP. Example: "30" gives 30 and continues to the
            // target choice.
            if (uint.TryParse(TunnelWindDelayValue.Text, out uint result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }


                // SetValue receives a uint here, where the limit handlers pass a double.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.WindDelay.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.WindDelay.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.WindDelay.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.WindDelay.SendData(true);
                        break;
                }
            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                TunnelWindDelayValue.Text = "";

            }
        }

        /// <summary>
        /// Fan startup time, written to FanStartupTime; parsed as an unsigned whole number like the
        /// wind delay.
        /// </summary>
        private async void FanStartupTimeValue_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(FanStartupTimeValue.Text))
            {
                return;
            }

            // Same uint rules as the wind delay: for example "15" is sent as 15, while "15.0" or
            // "-15" is rejected.
            if (uint.TryParse(FanStartupTimeValue.Text, out uint result))
            {
                string actionResult = "";
                try
                {
                    var parsedVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (parsedVersion.Major >= 3 && parsedVersion.Revision > 316)
                    {
                        actionResult = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        // if its not a compatable version just assume it is Current house
                        actionResult = "Current House";
                    }
                }
                catch
                {
                    // If we cant tell th version, just assume that its the Current house
                    actionResult = "Current House";
                }

                // Cancel or a dismissed sheet matches no case, so FanStartupTime is neither
                // changed nor sent.
                switch (actionResult)
                {
                    case "Current House":
                        App.VentilationSettingsStaticPressureData.FanStartupTime.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.FanStartupTime.SendData();
                        break;
                    case "All Houses":
                        App.VentilationSettingsStaticPressureData.FanStartupTime.SetValue(result);
                        await App.VentilationSettingsStaticPressureData.FanStartupTime.SendData(true);
                        break;
                }
            }

            if (Device.RuntimePlatform != Device.UWP)
            {
                FanStartupTimeValue.Text = "";

            }
        }

        /// <summary>
        /// Runs whenever the data object raises NumberOfChanged while the page is attached to it;
        /// the check is queued on the main thread, where the alert and navigation happen. Example:
        /// a count of 3 does nothing; the first count of 0 sets the flag and starts AlertMessage,
        /// and a later 0 is ignored.
        /// </summary>
        private void VentilationSettingsStaticPressureData_NumberOfChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {
                if (App.VentilationSettingsStaticPressureData.NumberOfStaticPressure == 0 && !_alreadyCalled)
                {
                    // The flag is set before AlertMessage starts, because AlertMessage is async
                    // void and returns to this lambda at its first await; a second zero
                    // notification arriving while the alert is open is then ignored.
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        /// <summary>
        /// Shows the no-sensor alert naming the current house, waits for OK, then pops this page.
        /// Being async void, its caller continues immediately and does not observe its exceptions.
        /// </summary>
        private async void AlertMessage()
        {
            var message = "There are no Static Pressure sensors installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            // Popping happens only after the alert is dismissed, since both calls are awaited in
            // order.
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Starts listening to the data object each time the page appears; paired with
        /// OnDisappearing so that repeated appearances do not stack subscriptions or handlers.
        /// </summary>
        protected override void OnAppearing()
        {
            // The task from Subscribe is not awaited, so OnAppearing continues without waiting for
            // the subscription to finish.
            App.VentilationSettingsStaticPressureData.Subscribe().ConfigureAwait(false);
            // Added once per appearance and removed in OnDisappearing, so count changes are
            // handled only between the two.
            App.VentilationSettingsStaticPressureData.NumberOfChanged += VentilationSettingsStaticPressureData_NumberOfChanged;

            // The Unfocused handlers are removed first so they are attached once, whether this is
            // the first appearance or a later one after OnDisappearing removed them.
            TunnelWindDelayValue.Unfocused -= TunnelWindDelayValue_Unfocused;
            TunnelWindDelayValue.Unfocused += TunnelWindDelayValue_Unfocused;
            FanStartupTimeValue.Unfocused -= FanStartupTimeValue_Unfocused;
            FanStartupTimeValue.Unfocused += FanStartupTimeValue_Unfocused;
            TunnelLowControlLimitValue.Unfocused -= TunnelLowControlLimitValue_Unfocused;
            TunnelLowControlLimitValue.Unfocused += TunnelLowControlLimitValue_Unfocused;
            TunnelHighControlLimitValue.Unfocused -= TunnelHighControlLimitValue_Unfocused;
            TunnelHighControlLimitValue.Unfocused += TunnelHighControlLimitValue_Unfocused;
            PowerAtticLowControlLimitValue.Unfocused -= PowerAtticLowControlLimitValue_Unfocused;
            PowerAtticLowControlLimitValue.Unfocused += PowerAtticLowControlLimitValue_Unfocused;
            PowerAtticHighControlLimitValue.Unfocused -= PowerAtticHighControlLimitValue_Unfocused;
            PowerAtticHighControlLimitValue.Unfocused += PowerAtticHighControlLimitValue_Unfocused;
            PowerSecondLowControlLimitValue.Unfocused -= PowerSecondLowControlLimitValue_Unfocused;
            PowerSecondLowControlLimitValue.Unfocused += PowerSecondLowControlLimitValue_Unfocused;
            PowerSecondHighControlLimitValue.Unfocused -= PowerSecondHighControlLimitValue_Unfocused;
            PowerSecondHighControlLimitValue.Unfocused += PowerSecondHighControlLimitValue_Unfocused;
            PowerFirstLowControlLimitValue.Unfocused -= PowerFirstLowControlLimitValue_Unfocused;
            PowerFirstLowControlLimitValue.Unfocused += PowerFirstLowControlLimitValue_Unfocused;
            PowerFirstHighControlLimitValue.Unfocused -= PowerFirstHighControlLimitValue_Unfocused;
            PowerFirstHighControlLimitValue.Unfocused += PowerFirstHighControlLimitValue_Unfocused;

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Unsubscribe is started without waiting for it; the returned task is discarded.
            App.VentilationSettingsStaticPressureData.Unsubscribe().ConfigureAwait(false);
            // With this handler removed, a zero count reported while the page is hidden raises no
            // alert.
            App.VentilationSettingsStaticPressureData.NumberOfChanged -= VentilationSettingsStaticPressureData_NumberOfChanged;

            // The Unfocused handlers are attached in the constructor and again in OnAppearing, so
            // this removal lasts only while the page is hidden.
            TunnelWindDelayValue.Unfocused -= TunnelWindDelayValue_Unfocused;
            FanStartupTimeValue.Unfocused -= FanStartupTimeValue_Unfocused;
            TunnelLowControlLimitValue.Unfocused -= TunnelLowControlLimitValue_Unfocused;
            TunnelHighControlLimitValue.Unfocused -= TunnelHighControlLimitValue_Unfocused;
            PowerAtticLowControlLimitValue.Unfocused -= PowerAtticLowControlLimitValue_Unfocused;
            PowerAtticHighControlLimitValue.Unfocused -= PowerAtticHighControlLimitValue_Unfocused;
            PowerSecondLowControlLimitValue.Unfocused -= PowerSecondLowControlLimitValue_Unfocused;
            PowerSecondHighControlLimitValue.Unfocused -= PowerSecondHighControlLimitValue_Unfocused;
            PowerFirstLowControlLimitValue.Unfocused -= PowerFirstLowControlLimitValue_Unfocused;
            PowerFirstHighControlLimitValue.Unfocused -= PowerFirstHighControlLimitValue_Unfocused;

            base.OnDisappearing();
        }
        }
    }
