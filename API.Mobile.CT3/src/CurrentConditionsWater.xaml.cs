/*
 * Lists digital input sensors from today's water data source and offers a button that opens the
 * water management page. The constructor only binds headings, text and the list source. The
 * subscription and the CollectionChanged handler are added on every appearance and removed on
 * every disappearance. Each collection change reassigns the list source on the main thread.
 */
namespace API.Mobile.CT3
{
    using Valroza.CT3.UI.Application;
    using API.Mobile.CT3.Resx;
    using System;
    using System.Collections.Specialized;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class CurrentConditionsWater : BasePage
    {
        #region Constructor

        public CurrentConditionsWater()
        {
            this.InitializeComponent();
            this.HouseSelector.BaseDataModels.Add(App.CurrentConditionsTodaysWaterData);
            this.HouseSelectorView = this.HouseSelector;
            this.DisconnectedView = this.DisconnectView;
            App.CurrentConditionsTodaysWaterData.HeadingText = AppResources.CurrentConditions_TodaysWaterTitle;
            this.BindingContext = App.CurrentConditionsTodaysWaterData;
            // Copied once here, so later changes on the source do not reach this property.
            this.TotalAmountResourceText = App.CurrentConditionsTodaysWaterData.TotalAmountResourceText;
            this.GoToManagementButton.Text = AppResources.CurrentConditions_TodaysWaterGoToManagementText;
            this.WaterFeedListView.ItemsSource = App.CurrentConditionsTodaysWaterData.DigInputSensors;
        }

        #endregion

        #region Properties

        public string TotalAmountResourceText { get; set; }

        #endregion

        #region Methods

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the removal in OnDisappearing, so exactly one handler is attached while
            // the page is visible.
            App.CurrentConditionsTodaysWaterData.CollectionChanged += this.CurrentConditionsTodaysWaterData_CollectionChanged;
            App.CurrentConditionsTodaysWaterData.Subscribe().ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            App.CurrentConditionsTodaysWaterData.CollectionChanged -= this.CurrentConditionsTodaysWaterData_CollectionChanged;
            App.CurrentConditionsTodaysWaterData.Unsubscribe().ConfigureAwait(false);
            base.OnDisappearing();
        }

        private void CurrentConditionsTodaysWaterData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // ItemsSource is assigned on the main thread because the list is a UI element,
            // whatever thread raised the event.
            Device.BeginInvokeOnMainThread(() =>
            {
                this.WaterFeedListView.ItemsSource = App.CurrentConditionsTodaysWaterData.DigInputSensors;
            });
        }

        private async void GoToManagement_Clicked(object sender, EventArgs e)
        {
            // Creates a new ManagementWater through its parameterless constructor on each click
            // and pushes it onto the navigation stack.
            await this.Navigation.PushAsync((Page)Activator.CreateInstance(typeof(ManagementWater)));
        }

        #endregion
    }
}
