/*
 * Runs the page for the selected house's tunnel airspeed settings, bound to the table data of the
 * app-wide airspeed model. A switch turns airspeed in tunnel on or off. On newer servers the
 * change can be sent to the current house or to all houses. Three tappable cells open one shared
 * numeric editor popover, with bounds computed from the model. The two speed cells open it only
 * while airspeed in tunnel is on, and the minimum fan count cell only while it is off. When the
 * model's InstalledChanged event reports tunnel not installed, the page alerts once and pops
 * itself.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationSettingsAirSpeedTunFans : BasePage
    {
        public VentilationSettingsAirSpeedTunFans()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.VentilationSettingsAirspeedAndMinTunFansData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.VentilationSettingsAirspeedAndMinTunFansData.VentilationSettingsAirspeedAndMinTunFansTableData.HeadingText = AppResources.VentilationSettings_AirspeedAndTunnel_Title;
            // The page binds to the table data object, not the model itself; its
            // EnableStartTunFans flag is what the switch handler compares against.
            BindingContext = App.VentilationSettingsAirspeedAndMinTunFansData.VentilationSettingsAirspeedAndMinTunFansTableData;

            // OnAppearing removes and re-adds these same handlers, so even the first appearance
            // leaves exactly one of each attached.
            App.VentilationSettingsAirspeedAndMinTunFansData.InstalledChanged += VentilationSettingsAirspeedAndMinTunFansData_InstalledChanged;
            FansOffAboveViewCell.Tapped += FansOffAboveViewCell_Tapped;
            FansOnBelowViewCell.Tapped += FansOnBelowViewCell_Tapped;
            MinNumOfTunFansViewCell.Tapped += MinNumOfTunFansViewCell_Tapped;
        }

        /// <summary>
        /// Set the first time the not-installed alert fires and never cleared, so the alert and
        /// page pop happen at most once per page instance, however often InstalledChanged is
        /// raised.
        /// </summary>
        bool _alreadyCalled = false;

        private void VentilationSettingsAirspeedAndMinTunFansData_InstalledChanged(object sender, EventArgs e)
        {
            // The check and the alert are posted to the main thread, so DisplayAlert and
            // navigation are started from there.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (!App.VentilationSettingsAirspeedAndMinTunFansData.TunnelInstalled && !_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        async void AlertMessage()
        {
            string text = $"There are no Tunnel Mode Temp. installed for the selected house: {App.GatewayModel.CurrentHouse.FullHouseName}";
            await DisplayAlert("Alert", text, AppResources.GenericPopup_OkButtonText);
            // The page is popped only after the user dismisses the alert.
            await Navigation.PopAsync();
        }

        private async void AirspeedControlOnChanged(object sender, EventArgs e)
        {
            // Returns without prompting or sending when the model value already equals the table
            // data's EnableStartTunFans; every branch below either sets both to the same value or
            // leaves both unchanged.
            if (App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.GetValue() == App.VentilationSettingsAirspeedAndMinTunFansData.VentilationSettingsAirspeedAndMinTunFansTableData.EnableStartTunFans)
            {
                return; //Switch was not toggled
            }

            // When airspeed is not installed nothing is sent; the else branch forces the model
            // value, the table flag and the switch to off.
            if (App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInstalled)
            {
                string selection = string.Empty;
                try
                {
                    Version version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if ((version.Major >= 3) && (version.Revision > 316))
                    {
                        // Cancel, or any result other than the two house labels, reaches the
                        // default branch and reverts the switch.
                        selection = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        selection = "Current House";
                    }
                }
                catch
                {
                    // Any exception while reading the version or showing the sheet also falls back
                    // to the current house.
                    selection = "Current House";
                }

                switch (selection)
                {
                    case "Current House":
                        // The model is set from the switch before sending, and the table flag is
                        // updated only after SendData completes; SendData gets false here and true
                        // for All Houses.
                        App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.SetValue(AirspeedControlSwitch.On);
                        await App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.SendData(false);
                        App.VentilationSettingsAirspeedAndMinTunFansData.VentilationSettingsAirspeedAndMinTunFansTableData.EnableStartTunFans = AirspeedControlSwitch.On;
                        break;
                    case "All Houses":
                        App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.SetValue(AirspeedControlSwitch.On);
                        await App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.SendData(true);
                        App.VentilationSettingsAirspeedAndMinTunFansData.VentilationSettingsAirspeedAndMinTunFansTableData.EnableStartTunFans = AirspeedControlSwitch.On;
                        break;
                    default: //Cancel
                        // Restores the switch to the model's value and leaves the model and table
                        // flag untouched.
                        AirspeedControlSwitch.On = App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.GetValue();
                        break;
                }
            }
            else
            {
                App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.SetValue(false);
                App.VentilationSettingsAirspeedAndMinTunFansData.VentilationSettingsAirspeedAndMinTunFansTableData.EnableStartTunFans = false;
                AirspeedControlSwitch.On = false;
            }
        }

        private void FansOffAboveViewCell_Tapped(object sender, EventArgs e)
        {
            if (App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.GetValue())
            {
                var model = App.VentilationSettingsAirspeedAndMinTunFansData;
                // The lower bound is the larger of the converted 1327 floor and FansOnBelow plus
                // the converted 305 gap, so Off Above stays at least that gap above On Below; the
                // upper bound is the converted 5080.
                var min = Math.Max(
                    UnitConverter.ConvertSpeedToUI(1327),
                    model.FansOnBelow + UnitConverter.ConvertSpeedToUI(305));
                var max = UnitConverter.ConvertSpeedToUI(5080);

                var fansOffAboveViewModel = new SingleNumericEditPopoverViewModel<double>($"{AppResources.VentilationSettings_AirspeedAndTunnel_StartTurningFansOffAbove}", model.FansOffAbove, "FansOffAbove", min, max);


                // All three cells share this one editor; its BindingContext is replaced on each
                // tap before it is shown.
                SingleNumericEditor.BindingContext = fansOffAboveViewModel;
                SingleNumericEditor.IsVisible = true;
            }
        }

        private void FansOnBelowViewCell_Tapped(object sender, EventArgs e)
        {
            if (App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.GetValue())
            {
                var model = App.VentilationSettingsAirspeedAndMinTunFansData;
                var min = UnitConverter.ConvertSpeedToUI(1022);
                // Mirrors the Off Above bounds: the upper limit is the smaller of the converted
                // 1175 cap and FansOffAbove minus the converted 305 gap.
                var max = Math.Min(
                    UnitConverter.ConvertSpeedToUI(1175),
                    model.FansOffAbove - UnitConverter.ConvertSpeedToUI(305));

                var fansOnBelowViewModel = new SingleNumericEditPopoverViewModel<double>($"{AppResources.VentilationSettings_AirspeedAndTunnel_StartTurningFansOnBelow}", model.FansOnBelow, "FansOnBelow", min, max);

                SingleNumericEditor.BindingContext = fansOnBelowViewModel;
                SingleNumericEditor.IsVisible = true;
            }
        }

        private void MinNumOfTunFansViewCell_Tapped(object sender, EventArgs e)
        {
            // This is the opposite gate to the two speed cells: the minimum tunnel fan count is
            // editable only while airspeed in tunnel is off, limited to 2 through 16.
            if (!App.VentilationSettingsAirspeedAndMinTunFansData.AirspeedInTunnel.GetValue())
            {
                var model = App.VentilationSettingsAirspeedAndMinTunFansData;

                var minNumTunnelFansViewModel = new SingleNumericEditPopoverViewModel<uint>($"{AppResources.VentilationSettings_AirspeedAndTunnel_MinimumNumberOfTunnelFans}", model.MinimumTunnelFans, "MinimumTunnelFans", 2, 16);


                SingleNumericEditor.BindingContext = minNumTunnelFansViewModel;
                SingleNumericEditor.IsVisible = true;
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The model subscribes for live data each time the page appears. Handlers removed in
            // OnDisappearing are attached again here, once each.
            App.VentilationSettingsAirspeedAndMinTunFansData.InstalledChanged -= VentilationSettingsAirspeedAndMinTunFansData_InstalledChanged;
            App.VentilationSettingsAirspeedAndMinTunFansData.InstalledChanged += VentilationSettingsAirspeedAndMinTunFansData_InstalledChanged;
            FansOffAboveViewCell.Tapped -= FansOffAboveViewCell_Tapped;
            FansOffAboveViewCell.Tapped += FansOffAboveViewCell_Tapped;
            FansOnBelowViewCell.Tapped -= FansOnBelowViewCell_Tapped;
            FansOnBelowViewCell.Tapped += FansOnBelowViewCell_Tapped;
            MinNumOfTunFansViewCell.Tapped -= MinNumOfTunFansViewCell_Tapped;
            MinNumOfTunFansViewCell.Tapped += MinNumOfTunFansViewCell_Tapped;
            await App.VentilationSettingsAirspeedAndMinTunFansData.Subscribe().ConfigureAwait(false);
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaching here stops the app-wide model from calling into this page while it is
            // hidden.
            App.VentilationSettingsAirspeedAndMinTunFansData.InstalledChanged -= VentilationSettingsAirspeedAndMinTunFansData_InstalledChanged;
            FansOffAboveViewCell.Tapped -= FansOffAboveViewCell_Tapped;
            FansOnBelowViewCell.Tapped -= FansOnBelowViewCell_Tapped;
            MinNumOfTunFansViewCell.Tapped -= MinNumOfTunFansViewCell_Tapped;
            await App.VentilationSettingsAirspeedAndMinTunFansData.Unsubscribe().ConfigureAwait(false);
        }
    }
}
