/*
 * Flyout shell whose menu list decides which page fills the Detail area, each time wrapped in a
 * fresh NavigationPage. Choosing the login item ends the gateway session: it unsubscribes the
 * App's list-change handler, stops reconnection, disconnects every gateway, clears the current
 * house, waits one second, and makes a login screen the new main page. SetDetailPage is public so
 * other views can switch the detail page. Back presses close an open flyout first, and they are
 * handled per detail page type.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

using API.Mobile.CT3.App_Screens;

using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public partial class OverviewMainPage : FlyoutPage
    {
        public OverviewMainPage()
        {
            InitializeComponent();

            // Menu taps arrive here; SetDetailPage resets the selection afterwards so the same
            // item can be chosen again.
            flyoutPage.ListView.ItemSelected += OnItemSelected;
            this.IsPresentedChanged += MainPage_IsPresentedChanged;

            // Only on UWP does the flyout get the swap.png icon.
            if (Device.RuntimePlatform == "UWP")
            {
                this.Flyout.IconImageSource = "swap.png";
            }
        }

        private void MainPage_IsPresentedChanged(object sender, EventArgs e)
        {
            Debug.WriteLine(this.IsPresented);
        }

        private bool NotificationsCallback()
        {
            Notify();

            return true;
        }

        /// <summary>
        /// Notify the user of something.
        /// </summary>
        private void Notify()
        {            
        }

        private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The selection reset in SetDetailPage raises ItemSelected again with a null item,
            // which this check turns into an early return.
            MasterPageItem item = e.SelectedItem as MasterPageItem;

            if (item == null)
            {
                return;
            }

            if (item.TargetType == typeof(LoginScreen))
            {
                // Get rid of settings
                Logging.LogMsg("Create Login Screen");
                var screen = new LoginScreen();

                // Deregister event listener
                Logging.LogMsg("Deregister Listener");
                App.GatewayModel.GatewayListChanged -= ((App)Xamarin.Forms.Application.Current).GatewayModel_GatewayListChanged;

                Logging.LogMsg("Set IP Address");
                // The new login screen's first address field is prefilled with the App's
                // DefaultIPAddress.
                screen.IPAddress1.Text = ((App)Xamarin.Forms.Application.Current).DefaultIPAddress;

                // Stop timer from running
                Logging.LogMsg("Stop Timer From Running");
                App.GatewayModel.ReconnectTimerRunning = false;

                // Disconnect all gateways
                Logging.LogMsg("Disconnect all gateways");
                App.GatewayModel.DisconnectAll();

                // Reset current house to null
                Logging.LogMsg("Set current house to null");
                App.GatewayModel.CurrentHouse = null;

                // Wait for everything to disconnect
                Logging.LogMsg("Wait for 1 second");
                // The code waits a fixed second and does not await the disconnects before the page
                // is swapped.
                await Task.Delay(1000);

                // Set main page
                Logging.LogMsg("Set main page");
                Xamarin.Forms.Application.Current.MainPage = new NavigationPage(screen);
            }
            else
            {
                SetDetailPage(item.TargetType);
            }
        }

        public void SetDetailPage(Type targetType)
        {
            if (targetType == null)
            {
                return;
            }
            else if ((((NavigationPage)Detail).CurrentPage).GetType() != targetType)
            {
                // A new page is created only when its type differs from the current one, so
                // choosing the page already shown keeps it and its navigation stack.
                Detail = new NavigationPage((Page)Activator.CreateInstance(targetType));
            }

            flyoutPage.ListView.SelectedItem = null;
            // Closes the flyout after every menu navigation.
            IsPresented = false;
        }

        //Handle back button presses to show hamburger
        protected override bool OnBackButtonPressed()
        {
            // Outside UWP, a back press while the flyout is open only closes it and is reported as
            // handled.
            if (IsPresented && Device.RuntimePlatform != "UWP")
            {
                IsPresented = false;
                return true;
            }
            else if (Detail.GetType() == typeof(NavigationPage))
            {
                var currentPage = (NavigationPage)Detail;

                if (currentPage.CurrentPage.GetType() == typeof(AppScreens.FarmConditions))
                {
                    // On FarmConditions the base result is inverted before it is returned; in
                    // Xamarin.Forms, returning true means the press is handled and the default
                    // back action is skipped.
                    return !base.OnBackButtonPressed();
                }
                else if (currentPage.CurrentPage.GetType() == typeof(Overview.OverviewHouseManagement))
                {
                    // From OverviewHouseManagement, back swaps the detail page to FarmConditions
                    // instead of popping anything.
                    SetDetailPage(typeof(AppScreens.FarmConditions));
                    return !base.OnBackButtonPressed();

                }
                else
                {
                    {
                        // Every other detail page returns the base result unchanged.
                        return base.OnBackButtonPressed();
                    }
                }
            }
            else
            {
                //Doesn't close program
                return !base.OnBackButtonPressed();
            }
        }
    }
}
