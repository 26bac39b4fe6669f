/*
 * Shows scale readout items in a carousel bound to a shared data source. The constructor
 * subscribes and starts a one-shot 500 ms timer, and that timer binds the carousel and hooks the
 * source's events. OnDisappearing unhooks and unsubscribes, and OnAppearing restores both only
 * after a disappearance. When the source reports that no bird scales are installed, the page shows
 * one alert and then pops itself.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Collections.Specialized;
    using System.Threading.Tasks;
    using API.Mobile.CT3.Resx;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class CurrentConditionsScaleReadOut : BasePage
    {
        #region Fields

        /// <summary>
        /// Never reset, so the alert appears at most once for the life of this page instance.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// Set when the page disappears, so the subscription and handlers are restored on return.
        /// </summary>
        private bool _disappeared;

        #endregion

        #region Constructor

        public CurrentConditionsScaleReadOut()
        {
            App.CurrentConditionsScaleReadOutData.Subscribe().ConfigureAwait(false);
            var interval = new TimeSpan(0, 0, 0, 0, 500);
            this.InitializeComponent();
            this.HouseSelector.BaseDataModels.Add(App.CurrentConditionsScaleReadOutData);
            this.HouseSelectorView = this.HouseSelector;
            this.DisconnectedView = this.DisconnectView;
            // StopTimer returns false, so it runs once, 500 ms after construction.
            Device.StartTimer(interval, this.StopTimer);

            App.CurrentConditionsScaleReadOutData.HeadingText = AppResources.CurrentConditions_MainScreen_BirdScaleReadout;
            this.BindingContext = App.CurrentConditionsScaleReadOutData;
        }

        #endregion

        #region Methods

        private bool StopTimer()
        {
            // The first binding and the event hookup happen here rather than in the constructor,
            // and OnAppearing deliberately skips them on the first appearance.
            this.CarouselScaleReadOut.ItemsSource = App.CurrentConditionsScaleReadOutData.CarouselDataItems;
            App.CurrentConditionsScaleReadOutData.CollectionChanged += this.CurrentConditionsScaleReadOutData_CollectionChanged;
            App.CurrentConditionsScaleReadOutData.BirdScalesNotInstalled += this.CurrentConditionsScaleReadOutData_BirdScalesNotInstalled;
            return false;
        }

        protected override void OnDisappearing()
        {
            App.CurrentConditionsScaleReadOutData.Unsubscribe().ConfigureAwait(false);
            App.CurrentConditionsScaleReadOutData.CollectionChanged -= this.CurrentConditionsScaleReadOutData_CollectionChanged;
            App.CurrentConditionsScaleReadOutData.BirdScalesNotInstalled -= this.CurrentConditionsScaleReadOutData_BirdScalesNotInstalled;
            this._disappeared = true;
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Skipped on the first appearance because StopTimer does the first hookup; doing both
            // would attach each handler twice.
            if (this._disappeared)
            {
                this._disappeared = false;
                App.CurrentConditionsScaleReadOutData.Subscribe().ConfigureAwait(false);
                App.CurrentConditionsScaleReadOutData.CollectionChanged += this.CurrentConditionsScaleReadOutData_CollectionChanged;
                App.CurrentConditionsScaleReadOutData.BirdScalesNotInstalled += this.CurrentConditionsScaleReadOutData_BirdScalesNotInstalled;
            }

            // For example, a page height of 600 gives a carousel height of 480.
            this.CarouselScaleReadOut.HeightRequest = this.Height * 0.8;
        }

        private void CurrentConditionsScaleReadOutData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.CarouselScaleReadOut.ItemsSource = App.CurrentConditionsScaleReadOutData.CarouselDataItems;
        }

        private void CurrentConditionsScaleReadOutData_BirdScalesNotInstalled(object sender, EventArgs e)
        {
            // The check and the set of _alreadyCalled both run on the main thread, so repeated
            // raises still produce a single alert.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (this._alreadyCalled)
                {
                    return;
                }

                this._alreadyCalled = true;
                this.AlertMessage();
            });
        }

        /// <summary>
        /// The page pops only after the user dismisses the alert.
        /// </summary>
        private async void AlertMessage()
        {
            var message = "There are no bird scales installed for the selected house: ";
            await DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
            await this.Navigation.PopAsync();
        }

        #endregion
    }
}
