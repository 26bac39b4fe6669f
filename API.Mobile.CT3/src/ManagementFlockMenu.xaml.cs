/*
 * Code-behind for the flock menu page, which lists the shared model's menu items and opens the
 * page type named by the selected item.
 */
using System;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Management;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class ManagementFlockMenu : BasePage
    {
        public ManagementFlockMenu()
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.ManagementFlockMainData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Flock_Title;
            BindingContext = App.ManagementFlockMainData;
            // The list shows the model's item collection itself, so changes to that collection
            // show up in the list.
            ManagementFlockMainListView.ItemsSource = App.ManagementFlockMainData.ManagementFlockMenuItems;
            ManagementFlockMainListView.ItemSelected += ManagementFlockMainListView_ItemSelected;
        }

        private async void ManagementFlockMainListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises ItemSelected again with null; the type check
            // returns at once for that call.
            if (!(e.SelectedItem is ManagementCellItem item))
                return;

            // Create instance of next page and push it onto stack
            // Reset the 'ManagementFlockMainListView'
            await Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
            // Clearing the selection lets the same item be chosen again when the user returns to
            // this page.
            ManagementFlockMainListView.SelectedItem = null;
        }
    }
}
