/*
 * Code-behind for a page that binds to the shared App.ManagementFeedData model and shows a
 * three-tab carousel whose position chooses the data index (0 Total, 1 Male, 2 Female) through
 * ChangeBaseIndex. The page hooks the model's count event and starts Subscribe when it appears,
 * and unhooks it and starts Unsubscribe when it disappears. If every feed input count reaches
 * zero, it alerts once and pops itself. A period typed into an entry is stored in the model when
 * the entry loses focus.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Management;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    
    public partial class ManagementFeed : BasePage
    {
        /// <summary>
        /// Set once when all three counts are zero and never cleared here, so the alert appears at
        /// most once per page instance.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// Last carousel position passed to ChangeBaseIndex; it starts at 0 to match the
        /// ChangeBaseIndex(0) call in the constructor.
        /// </summary>
        private int _currentPosition;

        /// <summary>
        /// Each item marks only its own tab image active, so the item at position N shows tab N+1
        /// as selected.
        /// </summary>
        private ObservableCollection<ManagementCarouselItem> CarouselItems { get; set; }

        public ManagementFeed()
        {
            InitializeComponent();

            // The house selector is given the same shared model this page binds to.
            HouseSelector.BaseDataModels.Add(App.ManagementFeedData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.ManagementFeedData.HeadingText = API.Mobile.CT3.Resx.AppResources.Management_Feed_Title;
            BindingContext = App.ManagementFeedData;
            PreviousConsumedPeriodEntry.Unfocused += PreviousConsumedPeriodEntry_Unfocused;
            CarouselItems = new ObservableCollection<ManagementCarouselItem>
            {
                new ManagementCarouselItem("Total")
                {
                    TabImage1 = "activeicon.png", TabImage2 = "inactiveicon.png", TabImage3 = "inactiveicon.png"
                },
                new ManagementCarouselItem("Male")
                {
                    TabImage1 = "inactiveicon.png", TabImage2 = "activeicon.png", TabImage3 = "inactiveicon.png"
                },
                new ManagementCarouselItem("Female")
                {
                    TabImage1 = "inactiveicon.png", TabImage2 = "inactiveicon.png", TabImage3 = "activeicon.png"
                }
            };
            CarouselCategories.ItemsSource = CarouselItems;
            // Position is set before the handlers are attached, so no handler runs for it; the
            // data index is set to 0 directly below instead.
            CarouselCategories.Position = 0;
            CarouselCategories.PositionChanged += CarouselCategories_PositionChanged;
            CarouselCategories.PropertyChanged += CarouselCategories_PropertyChanged;
            // The task is started and not awaited, so the constructor returns before the index
            // change completes.
            App.ManagementFeedData.ChangeBaseIndex(0).ConfigureAwait(false);
        }

        private void PreviousConsumedPeriodEntry_Unfocused(object sender, EventArgs e)
        {
            // Blank text leaves the stored period unchanged.
            if (string.IsNullOrWhiteSpace(PreviousConsumedPeriodEntry.Text))
                return;

            // Non-numeric, negative or over-range text is ignored and the stored value is kept.
            if (!uint.TryParse(PreviousConsumedPeriodEntry.Text, out var period))
                return;
            App.ManagementFeedData.PreviousConsumedPeriod = period;

            // On every platform but UWP the entry is cleared after a value is accepted; on UWP the
            // typed text stays shown.
            if (Device.RuntimePlatform != "UWP")
                PreviousConsumedPeriodEntry.Text = "";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.ManagementFeedData.NumberOfChanged += NumberOfDumpScalesChanged;
            App.ManagementFeedData.Subscribe().ConfigureAwait(false);
        }

        private void NumberOfDumpScalesChanged(object sender, EventArgs e)
        {
            // Example: counts 0, 0, 0 with the flag false show the alert; any nonzero count, or an
            // alert already shown, returns.
            if (App.ManagementFeedData.NumberOfDumpScales != 0 ||
                App.ManagementFeedData.NumberOfMechanicalScales != 0 ||
                App.ManagementFeedData.NumberOfLoadCells != 0 ||
                _alreadyCalled)
                return;

            // The count event may arrive off the UI thread; the flag is set at once and the alert
            // is shown on the main thread.
            _alreadyCalled = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                AlertMessage();
            });
        }

        private async void AlertMessage()
        {
            var alertMessage =
                "There are no feed inputs installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", alertMessage, API.Mobile.CT3.Resx.AppResources.GenericPopup_OkButtonText);
            // The page pops itself only after the user dismisses the alert.
            await Navigation.PopAsync();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.ManagementFeedData.NumberOfChanged -= NumberOfDumpScalesChanged;
            App.ManagementFeedData.Unsubscribe().ConfigureAwait(false);
        }

        private async void CarouselCategories_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // A PositionChanged that reports the position already in use does not trigger
            // ChangeBaseIndex again. Example: swiping from 0 to 2 stores 2 and calls
            // ChangeBaseIndex(2).
            if (CarouselCategories.Position == _currentPosition)
                return;

            _currentPosition = CarouselCategories.Position;

            await App.ManagementFeedData.ChangeBaseIndex(_currentPosition);
        }

        private void CarouselCategories_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of IsVisible to false resets the carousel.
            if (e.PropertyName != "IsVisible" || CarouselCategories.IsVisible)
                return;

            CarouselCategories.Position = 0;
            // Resetting the stored position means the next swipe away from 0 is compared against
            // 0.
            _currentPosition = 0;
        }
    }
}
