/*
 * Flyout shell that routes menu choices and the back button between screens. A menu pick either
 * logs out, jumps to an overview page on newer servers, or swaps the detail page. Logging out
 * tears down the shared gateway model before showing a login screen. Back presses close the
 * flyout, send sub-pages back to the current-conditions page, and from that page go to the
 * overview on newer servers. Both routes use the same version test on the current gateway's mobile
 * server.
 */
using API.Mobile.CT3.App_Screens;
using API.Mobile.CT3.AppScreens;
using API.Mobile.CT3.Model;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
  public partial class MainPage : FlyoutPage
  {
    int ToolbarItemCount;
    int CurrentItemIndex;

    public MainPage()
    {
      InitializeComponent();

      flyoutPage.ListView.ItemSelected += OnItemSelected;
      IsPresentedChanged += MainPage_IsPresentedChanged;

      // On UWP the flyout toggle gets its own icon.
      if (Device.RuntimePlatform == "UWP")
      {
        IconImageSource = "swap.png";
      }
    }

    private void MainPage_IsPresentedChanged(object sender, EventArgs e)
    {
    }

    private bool NotificationsCallback()
    {
      Notify();
      return true;
    }

    private void Notify()
    {
    }

    async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      MasterPageItem item = e.SelectedItem as MasterPageItem;
      if (item == null)
        return;
      // The order matters: the app's list-change listener is detached and the reconnect timer
      // stopped first. Only then are all gateways disconnected and the current house cleared.
      // After a one-second pause the root page becomes a navigation page holding the login screen,
      // prefilled with the default IP address.
      if (item.TargetType == typeof(LoginScreen))
      {
        Logging.LogMsg("Create Login Screen");
        LoginScreen screen = new LoginScreen();
        Logging.LogMsg("De-register Listener");
        App.GatewayModel.GatewayListChanged -= ((App)App.Current).GatewayModel_GatewayListChanged;
        Logging.LogMsg("Set IP Address");

        screen.IPAddress1.Text = ((App)App.Current).DefaultIPAddress;
        Logging.LogMsg("Stop Timer From Running");
        App.GatewayModel.ReconnectTimerRunning = false;
        Logging.LogMsg("Disconnect all gateways");
        App.GatewayModel.DisconnectAll();
        Logging.LogMsg("Set current house to null");
        App.GatewayModel.CurrentHouse = null;
        Logging.LogMsg("Wait for 1 second");
        await Task.Delay(1000);
        Logging.LogMsg("Set main page");
        App.Current.MainPage = new NavigationPage(screen);
      }

      else if (item.TargetType == typeof(FarmConditions))
      {
        Version version = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;

        var houses = App.GatewayModel.CurrentGateway.Houses.Values;

        if (version != null && version.Major >= 3 && version.Revision > 316)
        {
          int countCT2s = houses.Where((h) => { return h.Type == HouseType.CT2; }).Count();

          if (countCT2s == 0)
          {
            OverviewMainPage main = new OverviewMainPage();
            App.Current.MainPage = main;
            flyoutPage.ListView.SelectedItem = null;
          }
        }
      }
      else
      {
        SetDetailPage(item.TargetType);
      }
    }

    public void SetDetailPage(Type targetType)
    {
      if (targetType == null)
        return;

      // A new page is created through its parameterless constructor only when its type differs
      // from the one shown, so picking the current page again keeps its state.
      if ((Detail as NavigationPage).CurrentPage.GetType() != targetType)
      {
        Detail = new NavigationPage((Page)Activator.CreateInstance(targetType));
      }

      // Clearing the selection lets the same item be chosen again later, and the flyout closes.
      flyoutPage.ListView.SelectedItem = null;
      IsPresented = false;
    }

    protected override bool OnBackButtonPressed()
    {

      // Returning true marks the press as handled, so on platforms other than UWP an open flyout
      // is only closed.
      if (IsPresented && Device.RuntimePlatform != "UWP")
      {
        IsPresented = false;
        return true;
      }

      // Every path below still calls the base handler; its result is negated except when the shown
      // page is not one of those listed.
      if (Detail.GetType() == typeof(NavigationPage))
      {
        NavigationPage navigationPage = (NavigationPage) Detail;
        if (navigationPage.CurrentPage.GetType() == typeof(CurrentConditions))
        {
          // Going back from current conditions on newer servers leaves this shell for the overview
          // page and clears the current house.
          Version version = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;

          if (version != null && version.Major >= 3 && version.Revision > 316)
          {
            OverviewMainPage main = new OverviewMainPage();
            App.Current.MainPage = main;
            App.GatewayModel.CurrentHouse = null;
          }

          return !base.OnBackButtonPressed();
        }
        else if (navigationPage.CurrentPage.GetType() == typeof(OutputsAndTemperaturesPage) ||
                 navigationPage.CurrentPage.GetType() == typeof(Alarms) ||
                 navigationPage.CurrentPage.GetType() == typeof(VentilationSettingsMainPage) ||
                 navigationPage.CurrentPage.GetType() == typeof(ManagementMain) ||
                 navigationPage.CurrentPage.GetType() == typeof(CurvesMain) ||
                 navigationPage.CurrentPage.GetType() == typeof(HouseManagement) ||
                 navigationPage.CurrentPage.GetType() == typeof(HistoryMain) ||
                 navigationPage.CurrentPage.GetType() == typeof(ClocksMain) ||
                 navigationPage.CurrentPage.GetType() == typeof(Programs))
        {
          // These sub-pages go back to current conditions instead of popping the navigation stack.
          SetDetailPage(typeof(CurrentConditions));
          return !base.OnBackButtonPressed();
        }

        return base.OnBackButtonPressed();
      }

      return !base.OnBackButtonPressed();
    }
  }
}
