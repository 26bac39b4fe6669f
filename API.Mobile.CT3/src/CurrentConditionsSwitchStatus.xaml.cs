/*
 * Shows the shared switch status data held by App.CurrentConditionsSwitchStatusData as a read-only
 * list page. The constructor subscribes that data object, registers it with the house selector and
 * binds the page and its list to it. OnDisappearing unsubscribes and sets _unsubscribed, so the
 * next OnAppearing subscribes again before starting a 1500 ms progress bar whose timer callback
 * rebinds the list and hides the bar.
 */
namespace API.Mobile.CT3
{
    using System;
    using API.Mobile.CT3.Model;
    using API.Mobile.CT3.Resx;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class CurrentConditionsSwitchStatus : BasePage
    {
        /// <summary>
        /// True from OnDisappearing until the next OnAppearing. It keeps the first appearance from
        /// repeating the subscription the constructor already made.
        /// </summary>
        private bool _unsubscribed;

        #region Constructor

        public CurrentConditionsSwitchStatus()
        {
            App.CurrentConditionsSwitchStatusData.Subscribe().ConfigureAwait(false);
            this.InitializeComponent();
            this.HouseSelector.BaseDataModels.Add((BaseModel)App.CurrentConditionsSwitchStatusData);
            this.HouseSelectorView = this.HouseSelector;
            this.DisconnectedView = this.DisconnectView;

            App.CurrentConditionsSwitchStatusData.HeadingText = AppResources.CurrentConditions_MainScreenTitle;
            this.BindingContext = App.CurrentConditionsSwitchStatusData;
            this.switchStatusList.ItemsSource = App.CurrentConditionsSwitchStatusData.SwitchStatusData;
        }

        /// <summary>
        /// Runs a 1500 ms progress animation and a one-shot timer of the same length that rebinds
        /// the list and hides the bar when it finishes.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (this._unsubscribed)
            {
                this._unsubscribed = false;
                App.CurrentConditionsSwitchStatusData.Subscribe().ConfigureAwait(false);
            }
            var interval = TimeSpan.FromMilliseconds(1500);
            this.ShowProgress();
            Device.StartTimer(interval, this.StopTimer);
        }

        private bool StopTimer()
        {
            // Assigns the collection again after the wait so the list shows the data present at
            // that moment; returning false stops Device.StartTimer from repeating the callback.
            this.switchStatusList.ItemsSource = App.CurrentConditionsSwitchStatusData.SwitchStatusData;
            this.InitProgressBar.IsVisible = false;
            return false;
        }

        private async void ShowProgress()
        {
            await this.InitProgressBar.ProgressTo(1, 1500, Easing.CubicOut);
        }

        #endregion

        #region Methods

        protected override void OnDisappearing()
        {
            // Each unsubscribe here sets the flag, so OnAppearing pairs it with exactly one new
            // subscribe.
            App.CurrentConditionsSwitchStatusData.Unsubscribe().ConfigureAwait(false);
            this._unsubscribed = true;
            base.OnDisappearing();
        }

        /// <summary>
        /// Clears the selection at once so rows act as read-only status, not selectable items.
        /// </summary>
        protected void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            this.switchStatusList.SelectedItem = null;
        }

        #endregion
    }
}
