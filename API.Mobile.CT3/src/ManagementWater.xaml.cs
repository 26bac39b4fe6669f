/*
 * Shows the water-management data held in the shared App.ManagementWaterData model and lets the
 * user switch between three categories with a carousel. Each carousel move passes its position to
 * ChangeBaseIndex, and the page starts on position 0 from the constructor. OnAppearing subscribes
 * to the model and OnDisappearing unsubscribes, attaching and detaching the meter-count handler in
 * the same pairs. If the model reports zero water meters, the page shows one alert and then pops
 * itself. It also asks for confirmation before storing a new consumption period, and it rearranges
 * its buttons for landscape or portrait.
 */
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Management;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManagementWater : BasePage
    {
        /// <summary>
        /// One item per category, in the order Total, Male, Female, so carousel position 0, 1 and 2
        /// maps to those categories; each item marks only its own tab image as active.
        /// </summary>
        private ObservableCollection<ManagementCarouselItem> CarouselItems { get; set; }

        /// <summary>
        /// Set once the no-meters alert has been queued; nothing on this page clears it, so the
        /// alert and the pop run at most once per page instance.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// Last position passed to ChangeBaseIndex; it starts at 0 to match the constructor's
        /// ChangeBaseIndex(0) call.
        /// </summary>
        private int _currentPosition;

        public ManagementWater()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.ManagementWaterData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.ManagementWaterData.HeadingText = AppResources.Management_Water_Title;

            BindingContext = App.ManagementWaterData;

            // Attached here rather than in OnAppearing, so it stays attached for the page's whole
            // lifetime.
            PreviousConsumedPeriodEntry.Unfocused += WaterPreviousConsumedPeriodEntry_Unfocused;

            CarouselItems = new ObservableCollection<ManagementCarouselItem>
            {
                new ManagementCarouselItem("Total")
                {
                    TabImage1="activeicon.png",
                    TabImage2="inactiveicon.png",
                    TabImage3="inactiveicon.png",
                },
                new ManagementCarouselItem("Male")
                {
                    TabImage1="inactiveicon.png",
                    TabImage2="activeicon.png",
                    TabImage3="inactiveicon.png",
                },
                new ManagementCarouselItem("Female")
                {
                    TabImage1="inactiveicon.png",
                    TabImage2="inactiveicon.png",
                    TabImage3="activeicon.png",
                }

            };

            CarouselCategories.ItemsSource = CarouselItems;

            // Set before the handlers are attached, so this assignment cannot trigger a
            // ChangeBaseIndex call.
            CarouselCategories.Position = 0;
            CarouselCategories.PositionChanged += CarouselCategories_PositionChanged;

            CarouselCategories.PropertyChanged += CarouselCategories_PropertyChanged;

            // Not awaited because a constructor cannot await; loading for the Total category
            // starts in the background.
            App.ManagementWaterData.ChangeBaseIndex(0).ConfigureAwait(false);
        }

        private void NumberOfWaterMetersChanged(object sender, EventArgs e)
        {
            // Only a count of exactly zero leads to the alert; any other count is ignored.
            if (App.ManagementWaterData.NbrOfWaterMeters != 0)
                return;
            if (_alreadyCalled)
                return;

            // The alert and navigation are UI work, so they are posted to the main thread, because
            // this handler's calling thread is not controlled here.
            Device.BeginInvokeOnMainThread(() =>
            {
                _alreadyCalled = true;
                AlertMessage();
            });
           
        }

        async void AlertMessage()
        {
            var details = $"There are no Water Meters installed for the selected house: {App.GatewayModel.CurrentHouse.FullHouseName}";

            await DisplayAlert("Alert", details, AppResources.GenericPopup_OkButtonText);

            // Runs only after the user dismisses the alert, and returns to the previous page.
            await Navigation.PopAsync();
        }

        async void WaterPreviousConsumedPeriodEntry_Unfocused(object sender, EventArgs e)
        {
            // Empty or non-numeric text, including negative numbers or values beyond the uint
            // range, is dropped without any message.
            if (string.IsNullOrEmpty(PreviousConsumedPeriodEntry.Text))
                return;
            if (!uint.TryParse(PreviousConsumedPeriodEntry.Text, out var value))
                return;
            // Only a Yes answer stores the value; on No the model keeps its current period.
            if (await DisplayAlert("Warning!", "Changing the consumption period will delete all current cumulative data.  Are you sure?",
                AppResources.Yes, AppResources.No))
            {
                App.ManagementWaterData.PreviousConsumedPeriod = value;
            }
            // The entry is cleared on every platform except UWP, whether or not the change was
            // confirmed.
            if (Device.RuntimePlatform != Device.UWP)
                PreviousConsumedPeriodEntry.Text = "";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.ManagementWaterData.NumberOfChanged += NumberOfWaterMetersChanged;
            App.ManagementWaterData.Subscribe().ConfigureAwait(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            App.ManagementWaterData.NumberOfChanged -= NumberOfWaterMetersChanged;
            App.ManagementWaterData.Unsubscribe().ConfigureAwait(false);
        }

        /// <summary>
        /// Last allocated size; both start at 0, so the first real allocation always builds a
        /// layout.
        /// </summary>
        private double _width;
        private double _height;
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height); //must be called

            // The grid is rebuilt only when the size has actually changed, because OnSizeAllocated
            // can be called repeatedly with the same size.
            if (Math.Abs(width - _width) > double.Epsilon ||
                Math.Abs(height - _height) > double.Epsilon)
            {
                _width = width;
                _height = height;
                if (width > height)
                {
                    // Rows are reset to 0 first because the grid is about to have only one row.
                    Grid.SetRow(ShowIncrementTableButton, 0);
                    Grid.SetRow(ShowIncrementGraphButton, 0);
                    ButtonGrid.RowDefinitions =
                                new RowDefinitionCollection
                                {
                                                    new RowDefinition {Height = GridLength.Auto},
                                };

                    ButtonGrid.ColumnDefinitions =
                     new ColumnDefinitionCollection
                     {
                                        new ColumnDefinition { Width = GridLength.Star },
                                        new ColumnDefinition { Width = GridLength.Star },
                                        new ColumnDefinition { Width = GridLength.Star }
                     };
                    // With three equal star columns, the two buttons take columns 1 and 2.
                    Grid.SetColumn(ShowIncrementTableButton, 1);
                    Grid.SetColumn(ShowIncrementGraphButton, 2);

                }
                else
                {
                    // Portrait mirrors landscape: one star column, three auto rows, and the
                    // buttons in rows 1 and 2.
                    Grid.SetColumn(ShowIncrementTableButton, 0);
                    Grid.SetColumn(ShowIncrementGraphButton, 0);
                    ButtonGrid.ColumnDefinitions =
                                new ColumnDefinitionCollection
                                {
                                                    new ColumnDefinition { Width = GridLength.Star }
                                };
                    ButtonGrid.RowDefinitions =
                     new RowDefinitionCollection
                     {
                                        new RowDefinition { Height = GridLength.Auto },
                                        new RowDefinition { Height = GridLength.Auto },
                                        new RowDefinition { Height = GridLength.Auto }
                     };

                    Grid.SetRow(ShowIncrementTableButton, 1);
                    Grid.SetRow(ShowIncrementGraphButton, 2);
                }
            }
        }

        private async void CarouselCategories_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // Skips events that report the position already loaded, so the same category is not
            // fetched twice in a row.
            if (CarouselCategories.Position == _currentPosition)
                return;
            _currentPosition = CarouselCategories.Position;
            await App.ManagementWaterData.ChangeBaseIndex(_currentPosition);
        }

        private void CarouselCategories_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // When the carousel is hidden, both the view and the tracked position go back to 0, so
            // the carousel starts on Total the next time it shows.
            if (e.PropertyName == "IsVisible" && !CarouselCategories.IsVisible)
            {
                CarouselCategories.Position = 0;
                _currentPosition = 0;
            }
        }

        async void IncrementTable_Clicked(object sender, EventArgs e)
        {
            // Each click creates and pushes a new page instance.
            await Navigation.PushAsync((Page)Activator.CreateInstance(typeof(ManagementWaterIncrementTable)));
        }

        async void CumulativeH2O_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync((Page)Activator.CreateInstance(typeof(CumulativeH2OGraph)));
        }

        async void IncrementGraph_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync((Page)Activator.CreateInstance(typeof(IncrementGraph)));
        }

        async void ComparisonGraph_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync((Page)Activator.CreateInstance(typeof(ComparisonGraph)));
        }
    }
}
