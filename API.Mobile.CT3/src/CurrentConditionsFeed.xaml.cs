/*
 * Shows today's feed readings for the selected house as a carousel of feed sensor categories above
 * a list of the sensors in the chosen category, all read from the shared
 * App.CurrentConditionsTodaysFeedData model. The constructor binds the page and its house selector
 * to that model. OnAppearing attaches the handlers and then subscribes, so model notifications
 * flow in: CarouselDataHasChanged fills the carousel, while CollectionChanged and carousel
 * PositionChanged both run UpdateValues to refresh the list. OnDisappearing detaches the same
 * handlers and unsubscribes, and FeedIsNotEnabled leads to an alert and a return to the root page.
 */
namespace API.Mobile.CT3
{
    using API.Mobile.CT3.App_Screens.Controls;
    using API.Mobile.CT3.Model;

    using Resx;

    using Xamarin.Essentials;

    /// <summary>
    /// Interaction logic for CurrentConditionsFeed.xaml.
    /// </summary>
    public partial class CurrentConditionsFeed : BasePage
	{
        /// <summary>
        /// Holds the Index of the carousel item last read by UpdateValues, cast to int so the
        /// switch can compare it with FeedSensorType values.
        /// </summary>
        private int selectedCarouselItemIndex;

        /// <summary>
        /// Only ever set to true, so the feed-not-enabled alert shows at most once for this page
        /// instance, however many notifications arrive.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// Copied once from the model at construction, so later changes to the model's value are
        /// not seen here.
        /// </summary>
        public string TotalAmountResourceText { get; set; }

        public CurrentConditionsFeed()
        {
            this.InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.CurrentConditionsTodaysFeedData);
            this.HouseSelectorView = HouseSelector;
            this.DisconnectedView = DisconnectView;

            this.TotalAmountResourceText = App.CurrentConditionsTodaysFeedData.TotalAmountResourceText;

            App.CurrentConditionsTodaysFeedData.HeadingText = AppResources.CurrentConditions_TodaysFeedTitle;
            this.BindingContext = App.CurrentConditionsTodaysFeedData;
        }

        /// <summary>
        /// This event is fired if the Feed Control isn't supported in the house. Goes to previous screen to
        /// allow the user to pick another house. The [_alreadyCalled] flag is necessary to
        /// prevent the AlertMessage being called multiple times. 
        /// </summary>
        /// <param name="sender"> The sender that hit the event. </param>
        /// <param name="e"> Args passed in with the event. </param>
        private void NoFeedSystemInstalledNotification(object sender, System.EventArgs e)
        {
            // Notifications can arrive off the UI thread, so both the flag check and the alert run
            // on the main thread, which also keeps the check and set from interleaving.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                if (!this._alreadyCalled)
                {
                    this._alreadyCalled = true;
                    this.AlertMessage();
                }
            });
        }

        /// <summary>
        /// Displays an alert to the user and then returns to the root page. 
        /// </summary>
        private async void AlertMessage()
        {
            var message = AppResources.CurrentConditionsFeed_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;

            await this.DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            // Unsubscribing before leaving stops further updates for a house without a feed
            // system; OnDisappearing will then also run its own detach and unsubscribe.
            await App.CurrentConditionsTodaysFeedData.Unsubscribe();
            await this.Navigation.PopToRootAsync();
        }

        private void CurrentConditionsTodaysFeedData_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.UpdateValues();
        }

        /// <summary>
        /// The handlers are attached before Subscribe so that notifications raised by the
        /// subscription are not missed.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.CurrentConditionsTodaysFeedData.FeedIsNotEnabled += this.NoFeedSystemInstalledNotification;
            App.CurrentConditionsTodaysFeedData.CarouselDataHasChanged += this.CarouselDataChanged;
            App.CurrentConditionsTodaysFeedData.CollectionChanged += this.CurrentConditionsTodaysFeedData_CollectionChanged;
            this.CarouselFeed.PositionChanged += this.CarouselFeed_ItemChanged;

            App.CurrentConditionsTodaysFeedData.Subscribe().ConfigureAwait(false);
            // Subscription starts the data model updated cascade. No need to do an update here.
        }

        /// <summary>
        /// Mirrors OnAppearing handler for handler, so repeated appear and disappear cycles never
        /// stack duplicate handlers on the shared model.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.CurrentConditionsTodaysFeedData.FeedIsNotEnabled -= this.NoFeedSystemInstalledNotification;
            App.CurrentConditionsTodaysFeedData.CarouselDataHasChanged -= this.CarouselDataChanged;
            App.CurrentConditionsTodaysFeedData.CollectionChanged -= this.CurrentConditionsTodaysFeedData_CollectionChanged;
            this.CarouselFeed.PositionChanged -= this.CarouselFeed_ItemChanged;

            App.CurrentConditionsTodaysFeedData.Unsubscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// This event is fired when the carousel data changes. Sets the carousel items on the main thread
        /// when there are any.
        /// </summary>
        /// <param name="sender"> The sender of the event. </param>
        /// <param name="e"> Args we get with the event. </param>
        private void CarouselDataChanged(object sender, System.EventArgs e)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                // An empty item list is ignored, so the carousel keeps its previous items rather
                // than being cleared.
                if (App.CurrentConditionsTodaysFeedData.FeedCarouselItems.Count > 0)
                {
                    this.CarouselFeed.ItemsSource = App.CurrentConditionsTodaysFeedData.FeedCarouselItems;
                }
            });
        }

        /// <summary>
        /// Update the values on the screen
        /// </summary>
        private void UpdateValues()
        {
            // Stays 0 and nothing is changed when the carousel has no items.
            int currentItemIndex = 0;

            if (App.CurrentConditionsTodaysFeedData.FeedCarouselItems.Count > 0)
            {
                currentItemIndex = this.CarouselFeed.Position;
                // Guards against a carousel position beyond the current item count, which can
                // happen when the items shrink before the carousel catches up; in that case the
                // list is left unchanged.
                if (currentItemIndex < App.CurrentConditionsTodaysFeedData.FeedCarouselItems.Count)
                {
                    // The category comes from the item's Index rather than its position. For
                    // example, with the carousel at position 1, the Index of the second item
                    // decides which sensor list is shown.
                    this.selectedCarouselItemIndex = (int)App.CurrentConditionsTodaysFeedData.FeedCarouselItems[currentItemIndex].Index;

                    // Each case swaps the list's binding context and items source and sets the
                    // matching total, all on the main thread because this method can be called
                    // from model notifications.
                    switch (this.selectedCarouselItemIndex)
                    {
                        case (int)FeedSensorType.MechScale:
                            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                            {
                                App.CurrentConditionsTodaysFeedData.TotalAmountIsVisible = true;
                                App.CurrentConditionsTodaysFeedData.TotalAmount = App.CurrentConditionsTodaysFeedData.MechScaleAmountTotal;
                                this.FeedListView.BindingContext = App.CurrentConditionsTodaysFeedData.MechScaleSensors;
                                this.FeedListView.ItemsSource = App.CurrentConditionsTodaysFeedData.MechScaleSensors;
                            });
                            break;
                        case (int)FeedSensorType.LoadCell:
                            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                            {
                                App.CurrentConditionsTodaysFeedData.TotalAmountIsVisible = true;
                                App.CurrentConditionsTodaysFeedData.TotalAmount = App.CurrentConditionsTodaysFeedData.LoadCellAmountTotal;
                                this.FeedListView.BindingContext = App.CurrentConditionsTodaysFeedData.LoadCellSensors;
                                this.FeedListView.ItemsSource = App.CurrentConditionsTodaysFeedData.LoadCellSensors;
                            });
                            break;
                        case (int)FeedSensorType.LoadCellReadout:
                            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                            {
                                // Readout sensors have no running total, so the total is hidden
                                // and TotalAmount keeps whatever value it last had.
                                App.CurrentConditionsTodaysFeedData.TotalAmountIsVisible = false;
                                this.FeedListView.BindingContext = App.CurrentConditionsTodaysFeedData.LoadCellReadoutSensors;
                                this.FeedListView.ItemsSource = App.CurrentConditionsTodaysFeedData.LoadCellReadoutSensors;
                            });
                            break;
                        case (int)FeedSensorType.DumpScale:
                            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                            {
                                App.CurrentConditionsTodaysFeedData.TotalAmountIsVisible = true;
                                App.CurrentConditionsTodaysFeedData.TotalAmount = App.CurrentConditionsTodaysFeedData.DumpScaleAmountTotal;
                                this.FeedListView.BindingContext = App.CurrentConditionsTodaysFeedData.DumpScaleSensors;
                                this.FeedListView.ItemsSource = App.CurrentConditionsTodaysFeedData.DumpScaleSensors;
                            });
                            break;
                        // An Index that matches no known sensor type leaves the list and total as
                        // they were.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Swiping the carousel re-runs the same refresh used for data changes, using the new
        /// position.
        /// </summary>
        private void CarouselFeed_ItemChanged(object sender, Xamarin.Forms.PositionChangedEventArgs e)
        {
            this.UpdateValues();
        } 
    }
}
