/*
 * Shows mechanical-scales production history whose carousel switches between a day list, a week
 * list and a bar chart of day data, all read from the shared
 * App.HistoryProductionMechanicalScalesData model. The constructor binds the page to that model,
 * builds the TeeChart and subscribes to model and carousel events. OnDisappearing removes those
 * subscriptions and OnAppearing restores them when IsActive shows they were removed. Collection
 * changes are moved to the main thread, where they rebuild the scale picker, rebind the list and
 * redraw a visible chart. An invalid-history event shows one alert and returns to the root page.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Valroza.CT3.UI.Application;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class HistoryProductionMechanicalScales : BasePage
    {
        /// <summary>
        /// False until SetPicker first fills the picker; OnAppearing sets it back to false, so the
        /// next SetPicker takes its first-time branch again.
        /// </summary>
        private bool _pickerSetup = false;
        /// <summary>
        /// True while the axes-rect handler is attached (AddEventChanges sets it,
        /// RemoveEventChanges clears it); OnAppearing reads it to tell whether OnDisappearing
        /// removed the subscriptions.
        /// </summary>
        private bool IsActive { get; set; }    
        public HistoryProductionMechanicalScales()
        {
            InitializeComponent();
            // Registers the shared model with the house selector.
            HouseSelector.BaseDataModels.Add(App.HistoryProductionMechanicalScalesData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
           
            // Carousel items must exist before they are given to CarouselProduction as its
            // ItemsSource further down.
            App.HistoryProductionMechanicalScalesData.UpdateCarouselItems();
         
            App.HistoryProductionMechanicalScalesData.HeadingText = AppResources.History_Production_MechanicalScales_Title;
            // The page and GeneralHeaderGrid both bind to the same shared model instance, so
            // values shown in the header and the list come from one object.
            BindingContext = App.HistoryProductionMechanicalScalesData;
            // These subscriptions are removed in OnDisappearing and added again in OnAppearing
            // when a page instance reappears after disappearing.
            App.HistoryProductionMechanicalScalesData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionMechanicalScalesData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
            CarouselProduction.PositionChanged +=CarouselProduction_PositionChanged;
            GeneralHeaderGrid.BindingContext = App.HistoryProductionMechanicalScalesData;

            CarouselProduction.ItemsSource = App.HistoryProductionMechanicalScalesData.CarouselItems;
            // The chart is hidden at start; only carousel index 2 shows it, and the header and
            // list are hidden then.
            HistoryProductionMechanicalScalesChartView.IsVisible = false;

            // The chart must be built before AddEventChanges, which hooks an event on
            // HistoryProductionMechanicalScalesChartView.Chart.
            InitializeChart();
            // Sets IsActive to true, so the first OnAppearing does not subscribe a second time to
            // the events just added here.
            AddEventChanges();
            App.HistoryProductionMechanicalScalesData.HouseDataChanged += HouseChanged;
        }
        /// <summary>
        /// Reacts to a house switch according to the carousel item in view and the model's
        /// IsStandard and IsCT2 flags.
        /// </summary>
        private async void HouseChanged(object sender, EventArgs e)
        {
            HistoryProductionCarouselItem selectedItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            // On index 1 with a standard house, day data is requested and the carousel is sent
            // back to 0; _resetPosition makes PositionChanged ignore positions until index 0 is
            // reached.
            if (selectedItem.Index == 1 && App.HistoryProductionMechanicalScalesData.IsStandard)
            {
                await App.HistoryProductionMechanicalScalesData.SubscribeToDayDataElements().ConfigureAwait(false);
                // Position to 0 until we know if the gateway is available
                _resetPosition = true;
                // After ConfigureAwait(false) the continuation may run off the UI thread, so the
                // position change is posted to the main thread.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => CarouselProduction.Position = 0);
            }
            else if (selectedItem.Index == 2 && App.HistoryProductionMechanicalScalesData.IsCT2)
            {
                // On index 2 with a CT2 house, the carousel is sent to 0 with no subscription
                // first; PositionChanged then rebuilds the items once it lands there.
                _resetPosition = true;
                CarouselProduction.Position = 0;
            }
            else if (selectedItem.Index != 0u)
            {
                // Any other nonzero index keeps its position and only refreshes the carousel items
                // in place.
                App.HistoryProductionMechanicalScalesData.UpdateCarouselItems();
                _resetPosition = false;
            }
            else
            {
                // New Gateway not yet received, so this is temporary data until we get a response from the gateway.
                App.HistoryProductionMechanicalScalesData.ReplaceCarouselItems();
                // ReplaceCarouselItems gives the model a new collection, so ItemsSource is
                // reassigned to show it.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => CarouselProduction.ItemsSource = App.HistoryProductionMechanicalScalesData.CarouselItems);
                _resetPosition = false;
            }
        }
        /// <summary>
        /// Set when a house change sends the carousel back to 0; cleared once PositionChanged has
        /// replaced the items at index 0 or when no reset is needed.
        /// </summary>
        private bool _resetPosition = false;
        /// <summary>
        /// Makes the invalid-history alert show at most once per page instance; nothing shown here
        /// sets it back to false.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// Returns true on every call.
        /// </summary>
        private bool Callback()
        {            
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // When IsActive is false, OnDisappearing has detached the handlers, so they are
            // attached again here; on the first appearance the constructor already did this and
            // IsActive is true.
            if (!IsActive)
            {
                App.HistoryProductionMechanicalScalesData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
                App.HistoryProductionMechanicalScalesData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
                CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
                App.HistoryProductionMechanicalScalesData.HouseDataChanged += HouseChanged;
                AddEventChanges();
            }
            // Requests day data on each appearance; the returned task is not awaited, so
            // OnAppearing continues at once.
            App.HistoryProductionMechanicalScalesData.SubscribeToDayDataElements().ConfigureAwait(false);
            _pickerSetup = false;
        }

        private void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
        {         
            // The flag is read and set on the main thread only, so repeated events queue up there
            // and just the first of them shows the alert.
            Device.BeginInvokeOnMainThread(() =>
            {
                if(!_alreadyCalled)
                { 
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }
        private async void AlertMessage()
        { 
            // The alert text is the resource message with the current house's full name appended
            // directly after it.
            var message = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert(AppResources.General_Alert, message, AppResources.GenericPopup_OkButtonText);

            // Runs only after the user dismisses the alert, then leaves the page for the
            // navigation root.
            await Navigation.PopToRootAsync();
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clears the selection so rows don't stay highlighted; setting null raises this event
            // again, and the null check stops it there.
            if (HistoryProductionListView.SelectedItem != null)
            {
                HistoryProductionListView.SelectedItem = null;
            }
        }
        private async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            HistoryProductionCarouselItem selectedItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            // After a house change forced a reset, positions other than 0 passed through on the
            // way are ignored; only at index 0 are the items replaced and the flag cleared.
            if (_resetPosition )
            {
                // Don't change any below until we know how to handle the situation. 
                if (selectedItem.Index != 0u)
                {
                    return;
                }
                App.HistoryProductionMechanicalScalesData.ReplaceCarouselItems();
                // Reassigning ItemsSource is needed because ReplaceCarouselItems gives the model a
                // new collection.
                CarouselProduction.ItemsSource = App.HistoryProductionMechanicalScalesData.CarouselItems;
                _resetPosition = false;
            }

            if (selectedItem.Index == 0u)
            {                
                // Index 0 shows the day list: day data is subscribed and the header and list are
                // shown while the chart is hidden.
                await App.HistoryProductionMechanicalScalesData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionMechanicalScalesChartView.IsVisible = false;
            }
            else if (selectedItem.Index == 1u)
            {
                // Index 1 shows the same list layout, filled from week data instead.
                await App.HistoryProductionMechanicalScalesData.SubscribeToWeekDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionMechanicalScalesChartView.IsVisible = false;
            }
            else if (selectedItem.Index == 2u)
            {
                // Index 2 charts the day data: header and list are hidden and the chart takes
                // their place.
                await App.HistoryProductionMechanicalScalesData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = false;
                HistoryProductionListView.IsVisible = false;
                HistoryProductionMechanicalScalesChartView.IsVisible = true;
                // The day data may already be there (no new collection change comes): draw it.
                HistoryProductionMechanicalScalesChanged();
                // The chart height follows the page height, e.g. a page 600 units tall gives a
                // 480-unit chart.
                HistoryProductionMechanicalScalesChartView.HeightRequest = Height * 0.8;
                HistoryProductionMechanicalScalesChartView.Chart.Invalidate();
            }
        }
        private async void Picker_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // SelectedIndex is -1 while the picker is cleared or empty; no history index is sent
            // then.
            if (ItemPicker.SelectedIndex == -1)
            {
                return;
            }          
            // The zero-based picker index maps straight to the model's history index: the item
            // ending "01" sends 0.
            await App.HistoryProductionMechanicalScalesData.ChangeHistoryIndex((uint)ItemPicker.SelectedIndex);
        }

        private void SetPicker()
        {
            if (!_pickerSetup)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryProductionMechanicalScalesData.NumberOfMechanicalScales,
                            (int)App.HistoryProductionMechanicalScalesData.HistoryIndex,
                            AppResources.History_Production_MechanicalScales_ItemText);
                // The handler is attached only after SetupPicker has set SelectedIndex, so filling
                // the picker does not call ChangeHistoryIndex.
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                // Detaching first keeps the Clear and SelectedIndex assignment in SetupPicker from
                // sending ChangeHistoryIndex back to the model while it is rebuilt.
                ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
                SetupPicker(App.HistoryProductionMechanicalScalesData.NumberOfMechanicalScales,
                            (int)App.HistoryProductionMechanicalScalesData.HistoryIndex,
                            AppResources.History_Production_MechanicalScales_ItemText);
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Fills the picker with one entry per scale, numbered from 1 with two digits: three items
        /// give text " 01", " 02" and " 03", and selects the entry at the zero-based selectedIndex.
        /// </summary>
        private void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
        {       
            ItemPicker.Items.Clear();
            for (var i = 1; i <= numberOfItems; i++)
            {
                ItemPicker.Items.Add(pickerResourceText + " " + i.ToString("00"));
            }
            ItemPicker.SelectedIndex = selectedIndex;
        }

        protected override void OnDisappearing()
        {
            // UnsubscribeAndLeave is started without being awaited, so the page goes on removing
            // its handlers at once.
            App.HistoryProductionMechanicalScalesData.UnsubscribeAndLeave().ConfigureAwait(false);
            App.HistoryProductionMechanicalScalesData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionMechanicalScalesData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
            App.HistoryProductionMechanicalScalesData.HouseDataChanged -= HouseChanged;      

            base.OnDisappearing();
            // Detaches the axes-rect handler and sets IsActive to false, so the next OnAppearing
            // subscribes again.
            RemoveEventChanges();
        }

        private void HistoryProductionData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // The model may raise this event off the UI thread, so all control updates are
                // posted to the main thread; the catch wraps only the posting call.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // Rebuilds the picker on each collection change, since the scale count or
                    // history index may have changed with the data.
                    SetPicker();   
                    HistoryProductionListView.ItemsSource = App.HistoryProductionMechanicalScalesData.SortedDataItems;
                    if(HistoryProductionMechanicalScalesChartView.IsVisible)
                    {
                        // The chart is redrawn only while it is shown; PositionChanged draws it
                        // when index 2 comes into view.
                        HistoryProductionMechanicalScalesChanged();
                    }            
                });
            }
            catch { }
        }
        /// <summary>
        /// The bar series holding the chart data; the setter raises OnPropertyChanged only when a
        /// different series is assigned.
        /// </summary>
        private Series MechanicalScalesSeries
        {
            get => _MechanicalScalesSeries;

            set
            {
                if (Equals(value, _MechanicalScalesSeries))
                {
                    return;
                }

                _MechanicalScalesSeries = value;

                OnPropertyChanged(nameof(MechanicalScalesSeries));
            }
        }

        private Bar _MechanicalScalesChartStyle;
        /// <summary>
        /// Holds the last axes rectangle reported by the chart, written in
        /// MechanicalScalesChartModel_GetAxesChartRect.
        /// </summary>
        private Rectangle axisRect = new Rectangle();
        private Series _MechanicalScalesSeries;
        /// <summary>
        /// The chart is replaced by a new Chart instance, then panel, legend, axes and series are
        /// set up on it in that order.
        /// </summary>
        private void InitializeChart()
        {     
            HistoryProductionMechanicalScalesChartView.Chart = new Steema.TeeChart.Chart();
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
        }

        private void SetChartSeriesProperties()
        {
            // A single blue bar series with labels off; ColorEach false keeps one color, but
            // padding points added in HistoryProductionMechanicalScalesChanged carry their own
            // transparent color.
            _MechanicalScalesChartStyle = new Bar()
            {
                Color = System.Drawing.Color.Blue,
                SideMargins = false,
                Marks = { Visible = false },
                ColorEach = false
            };
            MechanicalScalesSeries = _MechanicalScalesChartStyle;

            HistoryProductionMechanicalScalesChartView.Chart.Series.Add(MechanicalScalesSeries);
            MechanicalScalesSeries.Title = "MechanicalScales";

            // X values are kept in ascending order, so the bars are placed by their X value.
            MechanicalScalesSeries.XValues.Order = ValueListOrder.Ascending;
            MechanicalScalesSeries.XValues.Sort();
        }

        private void SetChartPanelProperties()
        {            
            // On iOS the walls and panel are painted opaque white; other platforms use the
            // DefinedColors.PanelArea panel color with the gradient turned off.
            if(Device.RuntimePlatform == Device.iOS)
            {
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Back.Color = System.Drawing.Color.White;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Bottom.Color = System.Drawing.Color.White;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Left.Color = System.Drawing.Color.White;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Right.Color = System.Drawing.Color.White;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Back.Transparent = false;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Bottom.Transparent = false;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Left.Transparent = false;
                HistoryProductionMechanicalScalesChartView.Chart.Walls.Right.Transparent = false;
                HistoryProductionMechanicalScalesChartView.Chart.Panel.Color = System.Drawing.Color.White;
                HistoryProductionMechanicalScalesChartView.Chart.Panel.Transparent = false;
            }
            else
            {
                HistoryProductionMechanicalScalesChartView.Chart.Panel.Transparent = false;
                HistoryProductionMechanicalScalesChartView.Chart.Panel.Transparency = 100;
                HistoryProductionMechanicalScalesChartView.Chart.Panel.Color = DefinedColors.PanelArea;
                HistoryProductionMechanicalScalesChartView.Chart.Panel.Gradient.Visible = false;
            }
            HistoryProductionMechanicalScalesChartView.Chart.Panel.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            HistoryProductionMechanicalScalesChartView.Chart.Panel.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;
            HistoryProductionMechanicalScalesChartView.Chart.Header.Visible = false;

            // Zoom and panning are both turned off.
            HistoryProductionMechanicalScalesChartView.Chart.Zoom.Allow = false;
            HistoryProductionMechanicalScalesChartView.Chart.Panning.Allow = ScrollModes.None;
        }

        private void SetChartLegendProperties()
        {
            // The legend is hidden below, so this legend symbol setup does not show while Visible
            // stays false.
            new LegendSymbol(HistoryProductionMechanicalScalesChartView.Chart.Legend)
            {
                Continous = true,
                Width = 50
            };
            HistoryProductionMechanicalScalesChartView.Chart.Legend.Visible = false;
            // 3D is off for both walls and aspect, so the bars draw flat.
            HistoryProductionMechanicalScalesChartView.Chart.Walls.View3D = false;
            HistoryProductionMechanicalScalesChartView.Chart.Aspect.View3D = false;
            HistoryProductionMechanicalScalesChartView.Chart.Aspect.Orthogonal = false;          
        }

        private void SetChartAxesProperties()
        {
            var Font = new Steema.TeeChart.Drawing.ChartFont
            {
                Size = 16,
                Bold = false,
                Color = System.Drawing.Color.Black
            };

            var BoldFont = new Steema.TeeChart.Drawing.ChartFont
            {
                Size = 16,
                Bold = true,
                Color = System.Drawing.Color.Black
            };

            var bottomTitle = new Steema.TeeChart.AxisTitle()
            {
                Caption = AppResources.History_Production_DayText,
                Alignment = TextAlignment.Center,
                Font = BoldFont
            };
            // The left axis title carries the current volume unit from UnitConverter in
            // parentheses; it is read once when the chart is built.
            var leftTitle = new Steema.TeeChart.AxisTitle()
            {
                Caption = AppResources.History_Production_MechanicalScales_TabName + " (" + UnitConverter.CurrentVolumeUnitText + ")",
                Alignment = TextAlignment.Start,
                Angle = 90,
                Font = BoldFont
            };

            var bottomAxis = HistoryProductionMechanicalScalesChartView.Chart.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;
            // Both axes label whole numbers ("0" format) with a step of 1.
            bottomAxis.Labels.ValueFormat = "0";
            bottomAxis.Labels.Font = Font;
            bottomAxis.Increment = 1d;
            bottomAxis.Title = bottomTitle;

            var leftAxis = HistoryProductionMechanicalScalesChartView.Chart.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            leftAxis.Labels.ValueFormat = "0";
            leftAxis.Labels.Font = Font;
            leftAxis.Increment = 1d;
            leftAxis.Title = leftTitle;
            leftAxis.FixedLabelSize = false;
        }

        /// <summary>
        /// Rebuilds the bar series from SortedDataItems: null items and items whose DayNumber is
        /// int.MinValue are dropped and the first 14 that remain are charted.
        /// </summary>
        private void HistoryProductionMechanicalScalesChanged()
        {
            MechanicalScalesSeries.Clear();
            var data = new List<HistoryProductionDataItemBase>();

            foreach (var item in App.HistoryProductionMechanicalScalesData.SortedDataItems)
            {
                if (item != null && item.DayNumber != int.MinValue)
                {
                    data.Add(item);
                }
            }

            var length = data.Count;
            if (data.Count > 14)
            {
                length = 14;
            }

            // The items are added backwards, so the first sorted item is the last bar; with 20
            // items, data[13] through data[0] are added, and each bar is labelled with its day
            // number.
            for (var i = length - 1; i >= 0; i--)
            {
                var item = data[i];
                MechanicalScalesSeries.Add(item.TotalValue, item.DayNumber.ToString());
            }
            // Padding counts from data.Count up to 14 inclusive: 10 items add 5 transparent zero
            // bars (15 in all), 14 items add 1, and 15 or more add none.
            for (var i = data.Count; i <= 14; i++)
            {
                MechanicalScalesSeries.Add(0, "", Xamarin.Forms.Color.Transparent);
            }

        }

        private void AddEventChanges()
        {
            // AddEventChanges and RemoveEventChanges must stay paired, as IsActive records which
            // of them ran last.
            HistoryProductionMechanicalScalesChartView.Chart.GetAxesChartRect += MechanicalScalesChartModel_GetAxesChartRect;
            IsActive = true;
        }

        private void RemoveEventChanges()
        {
            HistoryProductionMechanicalScalesChartView.Chart.GetAxesChartRect -= MechanicalScalesChartModel_GetAxesChartRect;
            IsActive = false;
        }

        /// <summary>
        /// Stores the rectangle the chart reports for its axes area each time it raises
        /// GetAxesChartRect.
        /// </summary>
        public void MechanicalScalesChartModel_GetAxesChartRect(object sender, GetAxesChartRectEventArgs e)
        {
            axisRect = e.AxesChartRect;
        }
    }
}
