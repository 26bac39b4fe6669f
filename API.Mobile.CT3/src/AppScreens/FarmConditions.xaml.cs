/*
 * Shows farm conditions per gateway in a carousel, with the houses of the selected gateway listed
 * in a collection view beneath it. On appearing, the page binds to the shared
 * App.FarmConditionsData, hooks its GatewayListPopulated event and starts a subscription on a
 * background task; on disappearing, it undoes both. Tapping a house entry switches the current
 * house through App.GatewayModel and, if that succeeds, replaces the application's main page.
 */
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.FarmConditions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.AppScreens
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FarmConditions : OverviewBasePage
	{
        /// <summary>
        /// Set only by the gateway constructor; the parameterless constructor leaves it null.
        /// </summary>
        Gateway _gateway;
		public FarmConditions()
		{
			InitializeComponent();
            // Assigned after InitializeComponent because the named XAML element exists only once
            // the markup is loaded.
            HouseSelectorView = HouseSelector;
			Title = "Farm Conditions";
		}

        public FarmConditions(Gateway gateway)
        {
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            _gateway = gateway;
            Title = "Farm Conditions";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BindingContext = App.FarmConditionsData;
            // Each appearance adds one handler, so it must be removed in OnDisappearing or
            // repeated visits would run GatewayListPopulated several times.
            App.FarmConditionsData.GatewayListPopulated += GatewayListPopulated;
            // Subscribe runs on the thread pool and is not awaited, so the page shows before the
            // data arrives.
            Task.Run(App.FarmConditionsData.Subscribe).ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            // Detached before unsubscribing so that a late population event no longer reaches this
            // page.
            App.FarmConditionsData.GatewayListPopulated -= GatewayListPopulated;
            base.OnDisappearing();
            Task.Run(App.FarmConditionsData.Unsubscribe).ConfigureAwait(false);
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                if(sender is Button button)
                {
                    if(button.BindingContext is FarmConditionsEntry farmConditionsEntry)
                    {
                        // The list is hidden behind the activity indicator while the house switch
                        // is awaited; if the switch returns false, the list is shown again.
                        MainLayout.IsVisible = false;
                        IndicatorLayout.IsVisible = true;
                        // When this returns true, a new MainPage becomes the application root and
                        // this page is dropped.
                        if (await App.GatewayModel.ChangeCurrentHouse(farmConditionsEntry.House, new List<BaseModel>()))
                        {
                            MainPage mainPage = new MainPage();
                            Application.Current.MainPage = mainPage;
                        }
                        else
                        {
                            IndicatorLayout.IsVisible = false;
                            MainLayout.IsVisible = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception from the house switch restores the list and reports the message.
                IndicatorLayout.IsVisible = false;
                MainLayout.IsVisible = true;
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }

        private void FarmConditionsCarouselView_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            if (sender is CarouselView carouselView)
            {
                if(carouselView.CurrentItem is GatewayConditionsData gatewayConditionsData)
                {
                    // Keeps the house list in step with whichever gateway the carousel currently
                    // shows.
                    HouseCollectionView.ItemsSource = gatewayConditionsData.HouseEntries;
                }
            }
        }

        private void GatewayListPopulated()
        {
           
            // Guards Entries[0]; with no gateways, the house list keeps its previous source.
            if (App.FarmConditionsData.Entries.Count > 0)
            {
                // The event can fire off the UI thread, since Subscribe runs via Task.Run, so the
                // ItemsSource change is marshalled to the main thread.
                Device.BeginInvokeOnMainThread(new System.Action(()=> {
                    HouseCollectionView.ItemsSource = App.FarmConditionsData.Entries[0].HouseEntries;
                }));
            }
        }

        public void SetCurrentGateway(Gateway gateway)
        {
            // First throws if no entry holds this gateway; the object casts make the match a
            // reference comparison, bypassing any overloaded == operator.
            FarmConditionsCarouselView.ScrollTo(App.FarmConditionsData.Entries.First(g => (object)g.Gateway == (object)gateway));
        }
    }
}
