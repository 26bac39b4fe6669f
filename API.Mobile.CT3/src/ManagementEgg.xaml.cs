/*
 * Shows egg-management data for the current house, one carousel entry per position, all read from
 * and written to the shared App.ManagementEggData model. The carousel position drives both
 * ChangeBaseSubscribe and which EggData entry the grid binds to, and the three entry boxes write
 * parsed counts into that same entry. A house change either snaps the carousel back to position 0
 * or rebuilds the items at once. `_resetPosition` carries the first case over to PositionChanged.
 * Model events and the subscription are dropped on disappearing and restored on the next
 * appearing.
 */
using API.Mobile.CT3.Model.Management;
using System;
using System.Linq;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public partial class ManagementEgg : BasePage
    {
        /// <summary>
        /// Position last applied to the subscription and grid binding. It starts at 0 to match the
        /// constructor's binding to EggData[0].
        /// </summary>
        private int _currentPosition;
        /// <summary>
        /// Once set, the not-installed alert is never scheduled again by this page instance.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// Set when a house change snapped the carousel back. PositionChanged then waits for the
        /// item whose CarouselPosition is 0 before rebuilding the items.
        /// </summary>
        private bool _resetPosition;
        /// <summary>
        /// Only true between OnDisappearing and the next OnAppearing. Handlers attached in the
        /// constructor are therefore not added twice on the first appearance.
        /// </summary>
        private bool _detached;
        public ManagementEgg()
        {
            InitializeComponent();
            App.ManagementEggData.ChangeBaseSubscribe(0);
            // The returned task is not awaited, so construction carries on at once.
            App.ManagementEggData.Subscribe().ConfigureAwait(false);

            HouseSelector.BaseDataModels.Add(App.ManagementEggData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.ManagementEggData.UpdateCarouselItems();
            CarouselEgg.ItemsSource = App.ManagementEggData.CarouselItems;
            CarouselEgg.Position = 0;

            CarouselEgg.PositionChanged += CarouselEgg_PositionChanged;
            AgreeButton.Clicked += AgreeButton_Clicked;

            CollectedCulledEntry.Unfocused += CollectedCulledEntry_Unfocused;
            CollectedDoubleYolkEntry.Unfocused += CollectedDoubleYolkEntry_Unfocused;
            CollectedHatchingEntry.Unfocused += CollectedHatchingEntry_Unfocused;

            App.ManagementEggData.EggManagementInstalledChanged += EggManagementInstalledChanged;
            App.ManagementEggData.HouseDataChanged += ManagementEggData_HouseDataChanged;

            BindingContext = App.ManagementEggData.EggData[0];
        }

        private void EggManagementInstalledChanged(object sender, EventArgs e)
        {
            if (App.ManagementEggData.EggManagementInstalled || _alreadyCalled)
                return;

            _alreadyCalled = true;
            Device.BeginInvokeOnMainThread(() =>
            {
                // The flag is set before the main-thread callback is queued, so later events
                // stop at the check above.
                AlertMessage();
            });
        }

        private void ManagementEggData_HouseDataChanged(object sender, EventArgs e)
        {
            //It resets to the first position if it's a CT2 unless is already in the first position
            Model.Management.ManagementEgg.EggCarousellItem item = CarouselEgg.CurrentItem as Model.Management.ManagementEgg.EggCarousellItem;
            // For CT2 away from the first item, this only moves back to 0 and defers the item
            // rebuild to PositionChanged. Otherwise items are rebuilt in place.
            if (App.ManagementEggData.IsCT2 && item.CarouselPosition > 0)
            {
                App.ManagementEggData.ChangeBaseSubscribe(0);
                CarouselEgg.Position = 0;
                _resetPosition = true;
            } 
            else
            {
                App.ManagementEggData.UpdateCarouselItems();
                CarouselEgg.ItemsSource = App.ManagementEggData.CarouselItems;
                _resetPosition = false;
            }
        }

        private async void AlertMessage()
        {
            string msg = "Egg Management is not installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert("Alert", msg, AppResources.GenericPopup_OkButtonText);
            // The pop waits for the alert to be dismissed, so the page closes only after the user
            // taps OK.
            await base.Navigation.PopAsync();
        }

        private void CollectedCulledEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if(!string.IsNullOrEmpty(CollectedCulledEntry.Text))
            {
                // Text containing a dot is discarded without storing anything, though the box is
                // still cleared. Other non-numeric or negative text is discarded the same way.
                if(!(CollectedCulledEntry.Text.Contains(".")) && uint.TryParse(CollectedCulledEntry.Text, out uint culled))
                    App.ManagementEggData.EggData[CarouselEgg.Position].CollectedCulled = culled;
                
                CollectedCulledEntry.Text = "";
            }
        }

        private void CollectedHatchingEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrEmpty(CollectedHatchingEntry.Text))
            {
                // This follows the culled entry's rule. For example, "12" stores 12 at the current
                // position, while "1.5" or "-3" stores nothing.
                if (!(CollectedHatchingEntry.Text.Contains(".")) && uint.TryParse(CollectedHatchingEntry.Text, out uint hatching))
                    App.ManagementEggData.EggData[CarouselEgg.Position].CollectedHatching = hatching;

                CollectedHatchingEntry.Text = "";
            }
        }

        private void CollectedDoubleYolkEntry_Unfocused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrEmpty(CollectedDoubleYolkEntry.Text))
            {
                if (!(CollectedDoubleYolkEntry.Text.Contains(".")) && uint.TryParse(CollectedDoubleYolkEntry.Text, out uint doubleYolk))
                    App.ManagementEggData.EggData[CarouselEgg.Position].CollectedDoubleYolk = doubleYolk;

                CollectedDoubleYolkEntry.Text = "";
            }
        }

        private void AgreeButton_Clicked(object sender, EventArgs e)
        {
            // Only the entry at the carousel's current position is marked agreed.
            App.ManagementEggData.EggData[CarouselEgg.Position].Agreed = true;
        }

        private void CarouselEgg_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            if(CarouselEgg.Position != _currentPosition)
            {
                Model.Management.ManagementEgg.EggCarousellItem item = CarouselEgg.CurrentItem as Model.Management.ManagementEgg.EggCarousellItem;
                if(_resetPosition)
                {
                    // While a reset is pending, positions passed on the way back are skipped
                    // without updating `_currentPosition`. From position 2, a later event at 0
                    // still differs from 2 and gets through.
                    if (item.CarouselPosition != 0)
                        return;

                    App.ManagementEggData.UpdateCarouselItems();
                    CarouselEgg.ItemsSource = App.ManagementEggData.CarouselItems;
                    _resetPosition = false;
                }

                // The subscription base moves first. Then the grid is rebound and the position
                // recorded, so the next event with the same position is ignored.
                App.ManagementEggData.ChangeBaseSubscribe(CarouselEgg.Position);
                EggDataGrid.BindingContext = App.ManagementEggData.EggData[CarouselEgg.Position];
                _currentPosition = CarouselEgg.Position;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_detached)
            {
                App.ManagementEggData.EggManagementInstalledChanged += EggManagementInstalledChanged;
                App.ManagementEggData.HouseDataChanged += ManagementEggData_HouseDataChanged;
                // Restores the subscription dropped in OnDisappearing, again without awaiting it.
                App.ManagementEggData.Subscribe().ConfigureAwait(false);
                _detached = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaching keeps the shared model from calling this page while it is hidden.
            App.ManagementEggData.EggManagementInstalledChanged -= EggManagementInstalledChanged;
            App.ManagementEggData.HouseDataChanged -= ManagementEggData_HouseDataChanged;
            App.ManagementEggData.Unsubscribe().ConfigureAwait(false);
            _detached = true;
        }
    }
}
