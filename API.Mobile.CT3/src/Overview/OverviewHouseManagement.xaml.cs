using System;

using Xamarin.Forms;

using API.Mobile.CT3.Model;

namespace API.Mobile.CT3.Overview
{
    /// <summary>
    /// House management in farm-overview mode: the sibling of HouseManagement on an
    /// OverviewBasePage. It lists every gateway with its houses, adds a house to a gateway through
    /// the AddHouseView overlay and removes one.
    /// </summary>
    public partial class OverviewHouseManagement : OverviewBasePage
    {
        public OverviewHouseManagement()
        {
            // The heading is set before InitializeComponent, which binds TitleLabel to it.
            App.GatewayModel.HeadingText = "House Management";
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            Title = "House Management";
            BindingContext = App.GatewayModel;
            HouseManagementLV.ItemsSource = App.GatewayModel.GatewayList;
        }

        private void OnAddButtonClicked(object sender, EventArgs e)
        {
            // The Add button sits in a gateway's group header, so its BindingContext is that
            // Gateway.
            AddHouseView.CurrentGateway = (sender as Button).BindingContext as Gateway;
            AddHouseView.IsVisible = true;
        }

        private void OnRemoveButtonClicked(object sender, EventArgs e)
        {
            // Each Remove button's BindingContext is its row's House; its own gateway removes it.
            House house = (sender as Button).BindingContext as House;
            house.Gateway.RemoveHouse(house);
        }
    }
}
