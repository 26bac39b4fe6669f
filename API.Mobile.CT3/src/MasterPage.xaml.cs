/*
 * Builds the side menu: a fixed list of entries is bound to the list view declared in the page's
 * XAML. Each entry pairs a display title and an icon file name with the page type it stands for.
 * The ListView property hands that same control to code outside the class, so that code can reach
 * its items and selection.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Resx;
using API.Mobile.CT3.AppScreens;
using API.Mobile.CT3.App_Screens;

namespace API.Mobile.CT3
{
    public partial class MasterPage : ContentPage
    {

        public ListView ListView => listView;

        public MasterPage()
        {
            // Must run first, because it creates listView, which the ListView property returns and
            // the last line fills.
            InitializeComponent();

            // The menu shows entries in the order they are added, so moving these blocks reorders
            // the menu.
            var masterPageItems = new List<MasterPageItem>();
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_AlarmsText,
                IconSource = "alarm_orange.png",
                TargetType = typeof(Alarms)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_CurrentConditionsText,
                IconSource = "currentconditions.png",
                TargetType = typeof(CurrentConditions)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_OutputTemperaturesText,
                IconSource = "outputs_temperatures.png",
                TargetType = typeof(OutputsAndTemperaturesPage)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_VentilationSettingsText,
                IconSource = "ventilation_settings.png",
                TargetType = typeof(VentilationSettingsMainPage)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_CurvesText,
                IconSource = "curves.png",
                TargetType = typeof(CurvesMain)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_ManagementText,
                IconSource = "calculatorwithchicken.png",
                TargetType = typeof(ManagementMain)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_ClocksText,
                IconSource = "plainclock.png",
                TargetType = typeof(ClocksMain)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_ProgramsText,
                IconSource = "programs.png",
                TargetType = typeof(Programs)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = AppResources.UserLevels_UserAdmin_Admin_HistoryText,
                IconSource = "history.png",
                TargetType = typeof(HistoryMain)
            });
            // From here on, titles are literal strings rather than AppResources entries, so they
            // are not translated. This entry and the next reuse the current-conditions icon.
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Farm Conditions",
                IconSource = "currentconditions.png",
                TargetType = typeof(FarmConditions)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Manage Houses",
                IconSource = "currentconditions.png",
                TargetType = typeof(HouseManagement)
            });
            // The logout entry only targets the login screen type; nothing in this constructor
            // clears any session or user state.
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Logout",
                IconSource = "userlevel.png",
                TargetType = typeof(LoginScreen)
            });


            // A plain List raises no change notifications, so every entry must be added before
            // this assignment; anything added to the list afterwards would not appear in the menu.
            ListView.ItemsSource = masterPageItems;       
        }

    }
}
