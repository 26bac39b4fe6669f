/*
 * Page listing every gateway of the shared App.GatewayModel, where the user can add a house to a
 * gateway or remove one from it. The constructor sets the shared heading before building the XAML.
 * Afterwards it hands its selector and disconnect views to the base page and binds the list to the
 * model's gateway list.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
  public partial class HouseManagement : BasePage
  {
    double _width;
    double _height;
    public HouseManagement()
    {
      App.GatewayModel.HeadingText = "House Management";
      InitializeComponent();
      HouseSelectorView = HouseSelector;
      DisconnectedView = DisconnectView;
      BindingContext = App.GatewayModel;
      HouseManagementLV.ItemsSource = App.GatewayModel.GatewayList;
    }

    void OnItemTapped(object sender, ItemTappedEventArgs e)
    {
      // Clearing the selection after each tap leaves no row shown as selected.
      HouseManagementLV.SelectedItem = null;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
      base.OnSizeAllocated(width, height);
    }

    void OnAddButtonClicked(Object sender, EventArgs e)
    {
      Button button = sender as Button;
      // The Add button's BindingContext is its row's Gateway, and the add view is told which
      // gateway it serves before it is shown.
      AddHouseView.CurrentGateway = button.BindingContext as Gateway;
      AddHouseView.IsVisible = true;
    }

    void OnRemoveButtonClicked(Object sender, EventArgs e)
    {
      // Each Remove button's BindingContext is its row's House; its own gateway removes it.
      House house = (sender as Button).BindingContext as House;
      house.Gateway.RemoveHouse(house);
    }
  }
}
