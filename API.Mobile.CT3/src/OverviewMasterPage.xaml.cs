/*
 * Side menu page that fills its XAML list view with three fixed entries, each pairing a title and
 * an icon with a page type. It exposes that list view so a containing page can react when an entry
 * is selected.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class OverviewMasterPage : ContentPage
    {
        public ListView ListView { get { return listView; } }

        public OverviewMasterPage()
        {
            InitializeComponent();

            var masterPageItems = new List<MasterPageItem>
            {
                // Default Pages
                new MasterPageItem
                {
                    Title = "Farm Conditions",
                    IconSource = "houselist.png",
                    TargetType = typeof(AppScreens.FarmConditions)
                },
                new MasterPageItem
                {
                    Title = "Manage Houses",
                    IconSource = "houselist.png",
                    TargetType = typeof(Overview.OverviewHouseManagement)
                },
                new MasterPageItem
                {
                    Title = "Logout",
                    IconSource = "userlevel.png",
                    TargetType = typeof(App_Screens.LoginScreen)
                }
            };

            // The items are assigned after InitializeComponent, which creates listView; assigning
            // them earlier would hit a null field.
            listView.ItemsSource = masterPageItems;
        }
    }
}
