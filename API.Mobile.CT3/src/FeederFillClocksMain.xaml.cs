/*
 * Shows the feeder fill clock overview list, using the shared App.FeederFillClocksOverviewData
 * model as its binding context. The model's subscription and its ClockDataChanged handler are
 * active only between OnAppearing and OnDisappearing. Selecting a row writes that clock's index
 * into App.FeederFillClockDetailsData and then opens FeederFillClockDetails, which reads the index
 * in its constructor.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3 {
   [XamlCompilation(XamlCompilationOptions.Compile)]
   public partial class FeederFillClocksMain : BasePage {
      public FeederFillClocksMain() {
         InitializeComponent();

         HouseSelector.BaseDataModels.Add(App.FeederFillClocksOverviewData);
         HouseSelectorView = HouseSelector;
         DisconnectedView = DisconnectView;
       
         FeederFillClocksListView.ItemSelected += OnItemSelected;
         App.FeederFillClocksOverviewData.HeadingText = AppResources.Clocks_FeederFillClocks_Overview_TitleText;
         BindingContext = App.FeederFillClocksOverviewData;
      }

      /// <summary>
      /// Never reset, so only the first data change seen by this page instance shows the alert.
      /// </summary>
      bool _alreadyCalled;

      void FeederFillClocksOverviewData_ClockDataChanged(object sender, EventArgs e)
      {
          Device.BeginInvokeOnMainThread(() =>
          {
              if (!_alreadyCalled)
              {
                  _alreadyCalled = true;
                  AlertMessage();
              }
          });
      }

      async void AlertMessage()
      {
          string alertMessage = AppResources.Clocks_AllertMessageText + App.GatewayModel.CurrentHouse.FullHouseName;
          await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
          // After the alert is dismissed, returns to the root page.
          await Navigation.PopToRootAsync();
      }

      protected override void OnAppearing() {
         base.OnAppearing();
         App.FeederFillClocksOverviewData.ClockDataChanged += FeederFillClocksOverviewData_ClockDataChanged;
         Task.Run(App.FeederFillClocksOverviewData.Subscribe).ConfigureAwait(false);
        
      }

      protected override void OnDisappearing() {
         base.OnDisappearing();
         App.FeederFillClocksOverviewData.ClockDataChanged -= FeederFillClocksOverviewData_ClockDataChanged;
         Task.Run(App.FeederFillClocksOverviewData.Unsubscribe).ConfigureAwait(false);
      }


        void ResetAllPreset_Clicked(object sender, EventArgs e)
        {
            // Sets the flag on the details model, not on the overview model.
            App.FeederFillClockDetailsData.ResetAllPresets = true;
        }



      async void OnItemSelected(object sender, SelectedItemChangedEventArgs e) {
         var item = e.SelectedItem as FeederFillClockOverviewDataItem;
         // Also handles the null selection raised when SelectedItem is cleared at the end of this
         // method.
         if (item == null)
            return;
         // ClockIndex and the addresses must be set before the details page is built, because its
         // constructor reads ClockIndex for the heading and starts the subscription.
         App.FeederFillClockDetailsData.ClockIndex = (ushort)item.Index;
         App.FeederFillClockDetailsData.SetAddresses();
         await Navigation.PushAsync(new FeederFillClockDetails());
         // Clearing the selection after returning lets the same row be chosen again.
         FeederFillClocksListView.SelectedItem = null;
      }

    }
}
