/*
 * Runs the page for the selected house's cool output settings, bound to the table data of the
 * app-wide cool model. Tapping a cell opens one of two shared popovers. The numeric editor handles
 * the do-not-go-below limit and the RH cutoff. The double time editor handles the allowed cool
 * window, formatted to the user's 12 or 24 hour clock. When the model reports zero cool outputs
 * through NumberOfChanged, the page alerts once and pops itself. Live data is subscribed on
 * appearing and unsubscribed on disappearing.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.VentilationSettings;
using API.Mobile.CT3.Resx;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationSettingsCool : BasePage
    {
        public VentilationSettingsCool()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.VentilationSettingsCoolData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.VentilationSettingsCoolData.VentilationSettingsCoolTableData.HeadingText = AppResources.VentilationSettings_Cool_Title;
            BindingContext = App.VentilationSettingsCoolData.VentilationSettingsCoolTableData;
            App.VentilationSettingsCoolData.NumberOfChanged += CheckNumberOfCool;

            DoNotAllowCoolToGoBelowViewCell.Tapped += DoNotAllowCoolToGoBelowViewCell_Tapped;
            AllowCoolFromToViewCell.Tapped += AllowCoolFromToViewCell_Tapped;
            CoolOutputsDisabledAboveRHViewCell.Tapped += CoolOutputsDisabledAboveRHViewCell_Tapped;

            lblCoolOutputsDisabledAboveRH.Text = AppResources.VentilationSettings_Cool_CoolOutputsDisabledAboveRH;
            lblCoolOutputsDisabledAboveRHBlocked.Text = AppResources.VentilationSettings_Cool_BlockedByRH;
            lblAllowCoolFrom.Text = AppResources.VentilationSettings_Cool_AllowCoolFrom;
            lblDoNotAllowCoolToGoBelow.Text = AppResources.VentilationSettings_Cool_DoNotAllowCoolToGoBelow;


        }


        /// <summary>
        /// Never cleared, so the no-cool-outputs alert and page pop run at most once per page
        /// instance.
        /// </summary>
        bool _alreadyCalled = false;

        private void CheckNumberOfCool(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Only a count of exactly zero triggers the alert. The check runs on the main
                // thread, so the alert is started from there.
                if (App.VentilationSettingsCoolData.NumberOfCool == 0 && !_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        protected override void OnAppearing()
        {
            // The subscribe task is started but not awaited, so base.OnAppearing runs without
            // waiting for it; Unsubscribe in OnDisappearing is handled the same way.
            App.VentilationSettingsCoolData.Subscribe().ConfigureAwait(false);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.VentilationSettingsCoolData.Unsubscribe().ConfigureAwait(false);
            // NumberOfChanged is attached in the constructor and detached here.
            App.VentilationSettingsCoolData.NumberOfChanged -= CheckNumberOfCool;

        }

        async void AlertMessage()
        {
            string text = $"There are no cool outputs installed for the selected house: {App.GatewayModel.CurrentHouse.FullHouseName}";
            await DisplayAlert("Alert", text, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopAsync();
        }

        private void CoolOutputsDisabledAboveRHViewCell_Tapped(object sender, EventArgs e)
        {
            // The RH cutoff editor opens only when RH is installed, with a range of 0 to 100.
            if (App.VentilationSettingsCoolData.RHInstalled)
            {
                var model = App.VentilationSettingsCoolData;

                var coolOutputsDisabledAboveRHViewModel = new SingleNumericEditPopoverViewModel<uint>($"{AppResources.VentilationSettings_Cool_CoolOutputsDisabledAboveRH}", model.CoolOutputsDisabledAboveRH, "CoolOutputsDisabledAboveRH", 0, 100);


                SingleNumericEditor.BindingContext = coolOutputsDisabledAboveRHViewModel;
                SingleNumericEditor.IsVisible = true;
            }
        }

        private void AllowCoolFromToViewCell_Tapped(object sender, EventArgs e)
        {
            // Expects the tapped cell's BindingContext to be a VentilationSettingsCoolViewModel;
            // any other type makes this cast throw.
            var cellData = (VentilationSettingsCoolViewModel)((ViewCell)sender).BindingContext;
            var model = App.VentilationSettingsCoolData;

            var format = UnitConverter.TimeFormat.Clock24;

            // The 24 hour format is the default, and only Hour12 switches to the 12 hour format.
            if (UnitConverter.CurrentClockType == ClockType.Hour12)
            {
                format = UnitConverter.TimeFormat.Clock12;
            }

            // Each clock gets the cell data's time, the model's value and the name of the property
            // it edits.
            var clockModelOne = new ClocksPopoverViewModel("From", cellData.AllowCoolFrom, "AllowCoolFrom", format, model.AllowCoolFrom);
            var clockModelTwo = new ClocksPopoverViewModel($"{AppResources.VentilationSettings_Cool_To}", cellData.AllowCoolTo, "AllowCoolTo", format, model.AllowCoolTo);

            // Stored in _doubleTimePopoverBindingContext and set as the editor's BindingContext
            // before the editor is made visible.
            _doubleTimePopoverBindingContext = new DoubleTimePopoverViewModel("Allow Cool", clockModelOne, clockModelTwo);

            ClocksDoubleTimeEditor.BindingContext = _doubleTimePopoverBindingContext;
            ClocksDoubleTimeEditor.IsVisible = true;
        }

        private DoubleTimePopoverViewModel _doubleTimePopoverBindingContext;

        private void DoNotAllowCoolToGoBelowViewCell_Tapped(object sender, EventArgs e)
        {
            var model = App.VentilationSettingsCoolData;

            // Unlike the RH cell, this editor opens without an installed check and is limited to
            // 32 through 120.
            var doNotAllowCoolToGoBelowViewModel = new SingleNumericEditPopoverViewModel<double>($"{AppResources.VentilationSettings_Cool_DoNotAllowCoolToGoBelow}", model.DoNotAllowCoolToGoBelow, "DoNotAllowCoolToGoBelow", 32, 120);


            SingleNumericEditor.BindingContext = doNotAllowCoolToGoBelowViewModel;
            SingleNumericEditor.IsVisible = true;
        }

    }
}
