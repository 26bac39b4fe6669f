/*
 * Code-behind for a page bound to App.ManagementFlockInfoData that opens the flock setup and
 * deliver pages as modals. It subscribes the model and attaches the count-change handler when it
 * appears, and detaches and unsubscribes when it disappears. When the number of bird scales is
 * zero it alerts once, then removes the page below it and pops itself.
 */
using System;

using API.Mobile.CT3.Model.Management;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.App_Screens;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
    public partial class ManagementFlockInfo : BasePage
    {
        /// <summary>
        /// Guards the alert so it is shown at most once per page instance.
        /// </summary>
        private bool _alreadyCalled;

        public ManagementFlockInfo()
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.ManagementFlockInfoData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Flock_Info_Title;
            BindingContext = App.ManagementFlockInfoData;
            // Also re-attached in OnAppearing after a removal, so the handler is attached once
            // however often the page appears.
            App.ManagementFlockInfoData.NumberOfChanged += NumberOfBirdScalesChanged;
            SetupButton.Clicked += SetupButton_Clicked;
            DeliverButton.Clicked += DeliverButton_Clicked;
        }

        private void NumberOfBirdScalesChanged(object sender, EventArgs e)
        {
            // The count and flag are checked inside the main-thread call, so both are read and set
            // only on that thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (App.ManagementFlockInfoData.NumberOfBirdScales != 0 || _alreadyCalled)
                    return;

                _alreadyCalled = true;
                AlertMessage();
            });
        }


        private async void AlertMessage()
        {
            var alertMessage =
                "There are no bird scales installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", alertMessage, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
            App.ManagementFlockInfoData.NumberOfChanged -= NumberOfBirdScalesChanged;
            // Assumes at least two pages on the stack. Example: [root, menu, info] becomes [root,
            // info], and the pop then leaves [root].
            Navigation.RemovePage(Navigation.NavigationStack[1]);
            await Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            App.ManagementFlockInfoData.NumberOfChanged -= NumberOfBirdScalesChanged;
            App.ManagementFlockInfoData.NumberOfChanged += NumberOfBirdScalesChanged;
            // Started without awaiting; OnAppearing does not wait for the subscription to finish.
            App.ManagementFlockInfoData.Subscribe().ConfigureAwait(false);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            App.ManagementFlockInfoData.NumberOfChanged -= NumberOfBirdScalesChanged;
            App.ManagementFlockInfoData.Unsubscribe().ConfigureAwait(false);
            base.OnDisappearing();
        }

        private async void SetupButton_Clicked(object sender, EventArgs e)
        {
            // Each press builds a new modal page; the modal closes itself.
            await Navigation.PushModalAsync(new ManagementFlockSetup());
        }

        private async void DeliverButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new ManagementFlockDeliver());
        }
    }
}
