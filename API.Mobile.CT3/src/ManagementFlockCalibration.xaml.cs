/*
 * Code-behind for a zero-calibration page that binds to App.ManagementFlockCalibrationData and
 * starts its Subscribe once, in the constructor. Two button handlers set the model's scale-1 or
 * scale-2 calibrate flag. A count-change handler shows a one-time alert when no bird scales exist,
 * then leaves this page and the page below it.
 */
using System;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Management;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public partial class ManagementFlockCalibration : BasePage
    {
        /// <summary>
        /// Guards the alert so it is shown at most once per page instance.
        /// </summary>
        private bool _alreadyCalled;

        public ManagementFlockCalibration()
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.ManagementFlockCalibrationData.Subscribe().ConfigureAwait(false);

            App.ManagementFlockCalibrationData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Flock_ZeroCalibration_Title;
            BindingContext = App.ManagementFlockCalibrationData;
            // Detached after the no-scales alert and whenever the page disappears; attached again
            // when the page appears.
            App.ManagementFlockCalibrationData.NumberOfChanged += NumberOfBirdScalesChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Removing before adding keeps exactly one attachment, since the constructor already
            // attached the handler before the first appearance; removing a handler that is not
            // attached does nothing.
            App.ManagementFlockCalibrationData.NumberOfChanged -= NumberOfBirdScalesChanged;
            App.ManagementFlockCalibrationData.NumberOfChanged += NumberOfBirdScalesChanged;
        }

        protected override void OnDisappearing()
        {
            App.ManagementFlockCalibrationData.NumberOfChanged -= NumberOfBirdScalesChanged;
            base.OnDisappearing();
        }

        private void CalibrateScale1OnClick(object sender, EventArgs e)
        {
            // Only sets the model flag; any calibration work follows from the model.
            App.ManagementFlockCalibrationData.Scale1Calibrate = true;
        }

        private void NumberOfBirdScalesChanged(object sender, EventArgs e)
        {
            if (App.ManagementFlockCalibrationData.NumberOfScales != 0 || _alreadyCalled)
                return;

            _alreadyCalled = true;
            // The alert is raised on the main thread because the event may come from elsewhere.
            Device.BeginInvokeOnMainThread(() =>
            {
                AlertMessage();
            });
        }

        private async void AlertMessage()
        {
            var alertMessage =
                "There are no bird scales installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", alertMessage, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
            App.ManagementFlockCalibrationData.NumberOfChanged -= NumberOfBirdScalesChanged;
            // Assumes at least two pages on the stack. Example: stack [root, menu, calibration]
            // becomes [root, calibration], then the pop below leaves [root].
            Navigation.RemovePage(Navigation.NavigationStack[1]);
            await Navigation.PopAsync();
        }

        private void CalibrateScale2OnClick(object sender, EventArgs e)
        {
            App.ManagementFlockCalibrationData.Scale2Calibrate = true;
        }
    }
}
