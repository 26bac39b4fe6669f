namespace API.Mobile.CT3
{
    using System.Collections.Specialized;

    using API.Mobile.CT3.App_Screens.Controls;
    using Resx;

    using Xamarin.Forms;

    /// <summary>
    /// Implements the code behind the XAML for displaying current conditions bird weight data.
    /// </summary>
    public partial class CurrentConditionsBirdWeight : BasePage
    {
        private bool _alreadyCalled = false;

        private bool _hasDisappeared = false;

        public CurrentConditionsBirdWeight()
        {
            // Subscribing starts in the constructor; OnAppearing subscribes again only when
            // returning to the page after OnDisappearing has unsubscribed.
            App.CurrentConditionsBirdWeightData.Subscribe().ConfigureAwait(false);

            // The bindings are deferred by 500 ms through the timer in StopTimer rather than set
            // here.
            var oLazyInitializationTime = new System.TimeSpan(0, 0, 0, 0, 500);

            this.InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.CurrentConditionsBirdWeightData);
            this.HouseSelectorView = HouseSelector;
            this.DisconnectedView = DisconnectView;
            // StopTimer returns false, so the timer fires exactly once.
            Device.StartTimer(oLazyInitializationTime, this.StopTimer);

            //register gateway data using
            App.CurrentConditionsBirdWeightData.HeadingText = AppResources.CurrentConditions_BirdData_MainScreen_Title;
        }

        /// <summary>
        /// Called to stop the timer and create the bindings necessary for the OnSelected to move forward. 
        /// </summary>
        private bool StopTimer()
        {
            // The carousel source and the event handlers are attached only when the timer fires.
            // An event raised in the first 500 ms reaches no handler on this page.
            this.BindingContext = App.CurrentConditionsBirdWeightData;
            CarouselBirdWeight.ItemsSource = App.CurrentConditionsBirdWeightData.CarouselDataItems;
            App.CurrentConditionsBirdWeightData.CollectionChanged += new NotifyCollectionChangedEventHandler(this.CurrentConditionsBirdWeightData_CollectionChanged);
            App.CurrentConditionsBirdWeightData.BirdScalesNotInstalled += new System.EventHandler(this.CurrentConditionsBirdWeightData_BirdScalesNotInstalled);
            // Returning false stops the Device timer from repeating.
            return false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (this._hasDisappeared)
            {
                this._hasDisappeared = false;
                App.CurrentConditionsBirdWeightData.Subscribe().ConfigureAwait(false);
                App.CurrentConditionsBirdWeightData.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.CurrentConditionsBirdWeightData_CollectionChanged);
                App.CurrentConditionsBirdWeightData.CollectionChanged += new NotifyCollectionChangedEventHandler(this.CurrentConditionsBirdWeightData_CollectionChanged);
                App.CurrentConditionsBirdWeightData.BirdScalesNotInstalled -= new System.EventHandler(this.CurrentConditionsBirdWeightData_BirdScalesNotInstalled);
                App.CurrentConditionsBirdWeightData.BirdScalesNotInstalled += new System.EventHandler(this.CurrentConditionsBirdWeightData_BirdScalesNotInstalled);
            }

            // This should fix when the indicator hides the screen.
            this.CarouselBirdWeight.HeightRequest = this.Height * 0.8;
        }

        protected override void OnDisappearing()
        {
            this._hasDisappeared = true;
            App.CurrentConditionsBirdWeightData.Unsubscribe().ConfigureAwait(false);
            // Removing a new delegate built from the same method detaches the earlier handler,
            // because delegates compare equal by target and method.
            App.CurrentConditionsBirdWeightData.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.CurrentConditionsBirdWeightData_CollectionChanged);
            App.CurrentConditionsBirdWeightData.BirdScalesNotInstalled -= new System.EventHandler(this.CurrentConditionsBirdWeightData_BirdScalesNotInstalled);
            base.OnDisappearing();
        }

        /// <summary>
        /// Event handler to deal with when the collection changes. 
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The arguments associated with the event. </param>
        private void CurrentConditionsBirdWeightData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CarouselBirdWeight.ItemsSource = App.CurrentConditionsBirdWeightData.CarouselDataItems;
        }

        /// <summary>
        /// Event handler to be called if the bird scales are not installed for the selected house.
        /// </summary>
        /// <param name="sender"> The sender. </param>
        /// <param name="e"> The event arguments. </param>
        private void CurrentConditionsBirdWeightData_BirdScalesNotInstalled(object sender, System.EventArgs e)
        {
            // The model may raise this event off the UI thread, so the alert is marshalled to the
            // main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is only touched on the main thread, so repeated events produce a single
                // alert, and it is never reset for the life of the page.
                if (!this._alreadyCalled)
                {
                    this._alreadyCalled = true;
                    this.AlertMessage();
                }
            });
        }

        /// <summary>
        /// Displays an alert to the user. 
        /// </summary>
        private async void AlertMessage()
        {
            // Either part being null yields an empty house name instead of an exception.
            var alertString = "There are no bird scales installed for the selected house: " + App.GatewayModel?.CurrentHouse?.FullHouseName;

            await this.DisplayAlert("Alert", alertString, AppResources.GenericPopup_OkButtonText);

            // After the alert is dismissed, the page pops back one level so the user can pick
            // another house.
            await this.Navigation.PopAsync();
        }
    }
}
