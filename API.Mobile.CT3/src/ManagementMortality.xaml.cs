/*
 * Shows mortality figures for the selected house in a carousel, one slide per carousel position,
 * and lets the user edit counts and mark the data as agreed. All state lives in the shared
 * App.ManagementMortalityData model. The page subscribes the model to position 0 on creation and
 * resubscribes it whenever the carousel moves. It rebuilds the carousel items when house data
 * changes. Each entry's Unfocused handler parses the typed text and writes it into the
 * MortalityData record at the current carousel position. If mortality is reported as not
 * installed, an alert is shown once and the page pops itself.
 */
using API.Mobile.CT3.Model.Management;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{

    public partial class ManagementMortality : BasePage
    {
        #region Private / Protected Fields

       
        /// <summary>
        /// Last carousel position that was handled, so repeated PositionChanged events for the same
        /// slide are ignored.
        /// </summary>
        private int _currentPosition = 0;
        /// <summary>
        /// Ensures the "not installed" alert and page pop happen at most once per page instance.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// Set while the carousel is being forced back to slide 0 after separate sexes became
        /// unavailable. PositionChanged then skips intermediate slides until slide 0 is reached.
        /// </summary>
        private bool _resetPosition = false;

        #endregion

        #region Public Methods

        // Init Method
        public ManagementMortality()
        {
            InitializeComponent();

            // The subscription task is not awaited, so the constructor continues and binds to
            // MortalityData[0] before it finishes.
            App.ManagementMortalityData.ChangeBaseSubscribe(0);
            App.ManagementMortalityData.Subscribe().ConfigureAwait(false);
            HouseSelector.BaseDataModels.Add(App.ManagementMortalityData);

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.ManagementMortalityData.UpdateCarouselItems();
            // The items are built before Position is set and before handlers are attached, so this
            // initial setup does not run CarouselMortality_PositionChanged.
            CarouselMortality.ItemsSource = App.ManagementMortalityData.CarouselItems;
            CarouselMortality.Position = 0;

            CarouselMortality.PositionChanged += CarouselMortality_PositionChanged;
            AgreeButton.Clicked += AgreeButton_Clicked;
            PickedUpCulledEntry.Unfocused += PickedUpCulledEntry_Unfocused;
            InitialHousedEntry.Unfocused += InitialHousedEntry_Unfocused;
            PartialTakenOutEntry.Unfocused += PartialTakenOutEntry_Unfocused;
            PickedUpDeadEntry.Unfocused += PickedUpDeadEntry_Unfocused;

            App.ManagementMortalityData.MortalityInstalledChanged += MortalityInstalledChanged;
            App.ManagementMortalityData.HouseDataChanged += ManagementMortalityData_HouseDataChanged;
            // MortalityData must already hold an entry for index 0 here and for every carousel
            // position used by the handlers below.
            BindingContext = App.ManagementMortalityData.MortalityData[0];
        }

        #endregion

        #region Private Methods

        private void PickedUpDeadEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Empty text leaves the stored value and the entry untouched.
            if (string.IsNullOrEmpty(PickedUpDeadEntry.Text))
                return;

            // Rejecting "." and parsing as uint drops decimals and negatives: "12" stores 12,
            // while "1.5" or "-3" store nothing. In every non-empty case the entry is then
            // cleared.
            if (!PickedUpDeadEntry.Text.Contains(".") && uint.TryParse(PickedUpDeadEntry.Text, out uint pickedUpDead))
            {
                App.ManagementMortalityData.MortalityData[CarouselMortality.Position].PickedUpDead = pickedUpDead;
            }

            PickedUpDeadEntry.Text = "";
        }

        private void MortalityInstalledChanged(object sender, EventArgs e)
        {
            // Returns when mortality is installed or the alert was already triggered, so repeated
            // change events cannot stack alerts.
            if (App.ManagementMortalityData.MortalityInstalled || _alreadyCalled)
                return;

            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is set on the main thread before the alert is awaited, so later
                // invocations see it.
                _alreadyCalled = true;
                AlertMessage();
                return;
            });

        }

        private void ManagementMortalityData_HouseDataChanged(object sender, EventArgs e)
        {
            var i = CarouselMortality.CurrentItem as Model.Management.ManagementMortality.MortalityCarouselItem;

            // Without separate sexes only the first slide remains valid. From a later slide, the
            // page moves back to slide 0 and defers rebuilding the items to PositionChanged via
            // _resetPosition.
            if (App.ManagementMortalityData.SeperateSexesInstalled == false && i.CarouselPosition > 0)
            {
                App.ManagementMortalityData.ChangeBaseSubscribe(0);
                CarouselMortality.Position = 0;

                _resetPosition = true;
                return;
            }          

            // On slide 0, or when separate sexes are installed, the items are rebuilt immediately
            // and no deferred reset is needed.
            App.ManagementMortalityData.UpdateCarouselItems();
            CarouselMortality.ItemsSource = App.ManagementMortalityData.CarouselItems;
            _resetPosition = false;
        }

        private async void AlertMessage()
        {
            string message = "Mortality Management is not installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await this.DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            // Leaves the page once the user dismisses the alert.
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Same parsing rules as PickedUpDeadEntry_Unfocused, writing PartialTakenOut at the
        /// current position.
        /// </summary>
        private void PartialTakenOutEntry_Unfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(PartialTakenOutEntry.Text))
                return;

            if (!PartialTakenOutEntry.Text.Contains(".") && uint.TryParse(PartialTakenOutEntry.Text, out uint partialTakenOut))
            {
                App.ManagementMortalityData.MortalityData[CarouselMortality.Position].PartialTakenOut = partialTakenOut;
            }

            PartialTakenOutEntry.Text = "";
        }

        /// <summary>
        /// Same parsing rules, writing InitialHoused at the current position.
        /// </summary>
        private void InitialHousedEntry_Unfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(InitialHousedEntry.Text))
                return;

            if (!InitialHousedEntry.Text.Contains(".") && uint.TryParse(InitialHousedEntry.Text, out uint initialHoused))
            {
                App.ManagementMortalityData.MortalityData[CarouselMortality.Position].InitialHoused = initialHoused;
            }

            InitialHousedEntry.Text = "";
        }
        /// <summary>
        /// Same parsing rules, writing PickedUpCulled at the current position.
        /// </summary>
        private void PickedUpCulledEntry_Unfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(PickedUpCulledEntry.Text))
                return;

            if (!PickedUpCulledEntry.Text.Contains(".") && uint.TryParse(PickedUpCulledEntry.Text, out uint pickedUpCulled))
            {
                App.ManagementMortalityData.MortalityData[CarouselMortality.Position].PickedUpCulled = pickedUpCulled;
            }

            PickedUpCulledEntry.Text = "";
        }

        private void AgreeButton_Clicked(object sender, EventArgs e)
        {
            // Marks only the record for the slide currently shown.
            App.ManagementMortalityData.MortalityData[CarouselMortality.Position].Agreed = true;
        }

        private void CarouselMortality_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            if (CarouselMortality.Position == _currentPosition)
                return;

            var i = CarouselMortality.CurrentItem as Model.Management.ManagementMortality.MortalityCarouselItem;


            // During a forced reset, slides other than position 0 are skipped without updating
            // _currentPosition, so the next event is evaluated again. On reaching slide 0 the
            // items are rebuilt and the reset ends.
            if (_resetPosition)
            {      
                if (i.CarouselPosition != 0)
                    return;

                App.ManagementMortalityData.UpdateCarouselItems();
                CarouselMortality.ItemsSource = App.ManagementMortalityData.CarouselItems;
                _resetPosition = false;
            }

            // Resubscribes the model to the new position before rebinding the grid to that
            // position's record.
            App.ManagementMortalityData.ChangeBaseSubscribe(CarouselMortality.Position);
              
            MortalityDataGrid.BindingContext = App.ManagementMortalityData.MortalityData[CarouselMortality.Position];
            _currentPosition = CarouselMortality.Position;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaches the model events and unsubscribes without awaiting the task.
            App.ManagementMortalityData.MortalityInstalledChanged -= MortalityInstalledChanged;
            App.ManagementMortalityData.HouseDataChanged -= ManagementMortalityData_HouseDataChanged;

            App.ManagementMortalityData.Unsubscribe().ConfigureAwait(false);
        }

        #endregion
    }
}
