/*
 * Shows a page listing run-time categories from the shared App.RunTimesMenuData, which serves as
 * binding context and list source and is added to the house selector. The page subscribes that
 * data while visible and unsubscribes when hidden. Choosing an entry sets its run-time type, then
 * a 20 ms timer polls until a list is ready, shows it in the details view and clears the
 * selection.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.CurrentConditions;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RunTimesMenu : BasePage
    {
        public RunTimesMenuData data = null;

        /// <summary>
        /// Placeholder so curItem is never null before the first selection.
        /// </summary>
        RunTimesMenuViewModel curItem = new RunTimesMenuViewModel("", 0, "", RunTimeTypes.Unknown);

        public RunTimesMenu()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add((BaseModel)App.RunTimesMenuData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            
            RunTimesMenuDataLV.ItemSelected += OnSelection;

            App.RunTimesMenuData.HeadingText = AppResources.CurrentConditions_RunTimes_MainScreen_Title;

            BindingContext = App.RunTimesMenuData;

            RunTimesMenuDataLV.ItemsSource = App.RunTimesMenuData.RunTimesData;
        }

        protected override void OnAppearing()
        {
            // Not awaited, so the page appears without waiting for the subscription.
            App.RunTimesMenuData.Subscribe().ConfigureAwait(false);

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            App.RunTimesMenuData.Unsubscribe().ConfigureAwait(false);

            base.OnDisappearing();
        }

        private void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem in GetRunTimeEntries raises this event again with null, which
            // this check ignores.
            if (e.SelectedItem != null)
            {
                curItem = (RunTimesMenuViewModel)e.SelectedItem;
                App.RunTimesMenuData.SetRunTimeType(curItem.RunTimeType);

                // The timer calls GetRunTimeEntries again each time it returns true.
                Device.StartTimer(new TimeSpan(0, 0, 0, 0, 20), GetRunTimeEntries);
            }
        }

        bool GetRunTimeEntries()
        {
            if (App.RunTimesMenuData.GetRunTimeListNumber() == true)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    RuntimeDetailsView.RuntimeView.ItemsSource = App.RunTimesMenuData.GetRunTimeList();
                    RuntimeDetailsView.IsVisible = true;
                });

                // Deselecting lets the same entry be chosen again.
                RunTimesMenuDataLV.SelectedItem = null;

                // False stops the timer; true keeps polling.
                return false;
            }

            return true;
        }
    }
}
