/*
 * Shows the feed-and-water relationship view for the selected house, with a three-slide carousel
 * for total, male and female. Slide index i is passed to
 * App.ManagementRelationsData.ChangeBaseIndex(i). The shared model is subscribed in OnAppearing
 * and unsubscribed in OnDisappearing. The NumberOfChanged handler is attached and detached at the
 * same points. When the model reports missing scales or water meters, a single alert names what is
 * missing and the page pops itself.
 */
using API.Mobile.CT3.Model.Management;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class ManagementRelationships : BasePage
    {
        /// <summary>
        /// Three tabs; each item's active icon marks its own index, so the icon row shows which
        /// slide is current.
        /// </summary>
        ObservableCollection<ManagementCarouselItem> CarouselItems { get; set; }

        private bool _alreadyCalled;
        private int _currentPosition;

        public ManagementRelationships()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.ManagementRelationsData);

            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.ManagementRelationsData.HeadingText = Resx.AppResources.Management_RelationShipsTitle;

            BindingContext = App.ManagementRelationsData;
            EstWeightEntry.Completed += EstWeightEntry_Completed;

            CarouselItems = new ObservableCollection<ManagementCarouselItem>
            {
                new ManagementCarouselItem("Total") { TabImage1 = "activeicon.png", TabImage2 = "inactiveicon.png", TabImage3 = "inactiveicon.png" },
                new ManagementCarouselItem("Male") { TabImage1 = "inactiveicon.png", TabImage2 = "activeicon.png", TabImage3 = "inactiveicon.png" },
                new ManagementCarouselItem("Female") { TabImage1 = "inactiveicon.png", TabImage2 = "inactiveicon.png", TabImage3 = "activeicon.png" }
            };

            CarouselCategories.ItemsSource = CarouselItems;
            CarouselCategories.Position = 0;
            CarouselCategories.PositionChanged += CarouselCategories_PositionChanged;
            CarouselCategories.PropertyChanged += CarouselCategories_PropertyChanged;
            // Not awaited; the page starts on the total slide with index 0.
            App.ManagementRelationsData.ChangeBaseIndex(0).ConfigureAwait(false);
        }

        private void NumberOfChanged(object sender, EventArgs e)
        {
            // && binds tighter than ||, so this returns when at least one scale type and a water
            // meter are present, or when the alert has already run. Example: dump 0, mechanical 2,
            // load cells 0, water 1 returns. Any water count of 0 falls through to the alert.
            if(((App.ManagementRelationsData.NbrOfDumpScales != 0) || (App.ManagementRelationsData.NbrOfMechanicalScales != 0) || (App.ManagementRelationsData.NbrOfLoadCells != 0)) &&
                (App.ManagementRelationsData.NbrOfWaterMeters != 0) || _alreadyCalled)
                return;            

            Device.BeginInvokeOnMainThread(() =>
            {
                _alreadyCalled = true;
                AlertMessage();
                return;
            });
        }

        private async void AlertMessage()
        {
            string message = "";

            // Reached only when there are no water meters or all three scale counts are zero.
            // Either way, one of these three branches sets the message.
            if(App.ManagementRelationsData.NbrOfDumpScales == 0 && App.ManagementRelationsData.NbrOfWaterMeters == 0)
            {
                message = "There are no dump scales and water meters installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            }
            else if (App.ManagementRelationsData.NbrOfDumpScales == 0)
            {
                message = "There are no dump scales installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            }
            else if(App.ManagementRelationsData.NbrOfWaterMeters == 0)
            {
                message = "There are no water meters installed for the selected house: " + App.GatewayModel.CurrentHouse.FullHouseName;
            }

            await this.DisplayAlert("Alert", message, Resx.AppResources.GenericPopup_OkButtonText);
            await Navigation.PopAsync();
        }

        private void EstWeightEntry_Completed(object sender, EventArgs e)
        {
            // Text is cleared only after a successful parse, so unparsable input stays visible for
            // correction.
            if(EstWeightEntry.Text != "")
            {
              
                // Parses with the current culture's number format.
                if (double.TryParse(EstWeightEntry.Text, out double estWeight))
                {
                    App.ManagementRelationsData.EstimatedWeight = estWeight;
                    EstWeightEntry.Text = "";
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.ManagementRelationsData.NumberOfChanged += NumberOfChanged;
            App.ManagementRelationsData.Subscribe().ConfigureAwait(false);
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.ManagementRelationsData.NumberOfChanged -= NumberOfChanged;
            App.ManagementRelationsData.Unsubscribe().ConfigureAwait(false);
        }

        private async void CarouselCategories_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // Ignores events that do not change the slide, avoiding redundant ChangeBaseIndex
            // calls.
            if (CarouselCategories.Position == _currentPosition)
                return;

            _currentPosition = CarouselCategories.Position;
            await App.ManagementRelationsData.ChangeBaseIndex(_currentPosition);

        }

        private void CarouselCategories_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the carousel is hidden, it is moved back to the first slide and
            // _currentPosition is kept in step, so the next real change away from 0 is recognised.
            if(e.PropertyName == "IsVisible")
            {
                if(CarouselCategories.IsVisible == false)
                {
                    CarouselCategories.Position = 0;
                    _currentPosition = 0;
                }
            }
        }
    }
}
