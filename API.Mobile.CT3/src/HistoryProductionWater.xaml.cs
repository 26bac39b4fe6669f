/*
 * A Xamarin.Forms page shows the current house's water production history, either as a list or as
 * a bar chart, and is driven by the shared App.HistoryProductionWaterData model. The carousel
 * picks the view. Index 0 subscribes the model to day data and index 1 to week data, and both show
 * the list. Index 2 subscribes to day data and shows the chart. Model events are wired in the
 * constructor, rewired in OnAppearing and removed in OnDisappearing, which also unsubscribes the
 * model; IsActive records which of the two ran last. Each collection change rebuilds the meter
 * picker and the list, and redraws the chart when it is visible or the house is standard. Two
 * converters turn a connection or selection flag into a colour.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using Valroza.CT3.UI.Application;
using API.Mobile.CT3.Model.History;
using System.Collections.Specialized;
using Xamarin.Forms.Internals;
using System.Runtime.CompilerServices;

using Color = Xamarin.Forms.Color;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryProductionWater : BasePage
    {
        #region Constructor
        /// <summary>
        /// Tells SetPicker whether it has already built the picker once; OnAppearing clears it, so
        /// the next rebuild goes through the first-time branch.
        /// </summary>
        bool _pickerSetup = false;
        /// <summary>
        /// True after AddEventChanges and false after RemoveEventChanges. The constructor leaves it
        /// true, so the first OnAppearing does not start a second day subscription; after
        /// OnDisappearing it is false, so the next OnAppearing subscribes again.
        /// </summary>
        private bool IsActive { get; set; }

        /// <summary>
        /// InitializeComponent must run before any XAML element such as HouseSelector,
        /// DisconnectView or CarouselProduction is touched. The day subscription is started just
        /// before it and is not awaited.
        /// </summary>
        public HistoryProductionWater()
        {
            App.HistoryProductionWaterData.SubscribeToDayDataElements().ConfigureAwait(false);
            InitializeComponent();
            HouseSelector.BaseDataModels.Add(App.HistoryProductionWaterData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            App.HistoryProductionWaterData.UpdateCarouselItems();
            App.HistoryProductionWaterData.HeadingText = Resx.AppResources.History_Production_Water_Title;
            BindingContext = App.HistoryProductionWaterData;

            #region Building actions for the UI elements
            App.HistoryProductionWaterData.CollectionChanged += new NotifyCollectionChangedEventHandler(HistoryProductionData_GeneralListViewCollectionChanged);
            // The loading started above may have finished before the handler was attached: show what it brought.
            HistoryProductionData_GeneralListViewCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            App.HistoryProductionWaterData.CurrentHistoryProductionInvalid += new HistoryProductionDataBase.CurrentHistoryProductionInvalidEvent(CurrentHistoryProductionIsInvalid);
            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
            GeneralHeaderGrid.BindingContext = App.HistoryProductionWaterData;
            // Handlers are attached before the carousel gets its items.
            CarouselProduction.ItemsSource = App.HistoryProductionWaterData.CarouselItems;

            #region Build chart view
            // The list is the starting view; the chart becomes visible only when the carousel
            // reaches index 2.
            HistoryProductionWaterChartView.IsVisible = false;
            InitializeChart();
            #endregion
            #endregion
            // Marks the page active, so the OnAppearing that follows construction skips the extra
            // day subscription.
            AddEventChanges();
            App.HistoryProductionWaterData.HouseDataChanged += new BaseModel.HouseDataChangedEvent(HouseChanged);
        }

        /// <summary>
        /// Chooses what to do from the carousel item shown when the house changes. Index 1 on a
        /// standard house resubscribes to day data and returns to position 0. Index 2 on a CT2
        /// house returns to position 0. Any other non-zero index updates the carousel items in
        /// place. Index 0 replaces the items and points the carousel at them again.
        /// </summary>
        private async void HouseChanged(object sender, EventArgs e)
        {
            var selectedCarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            //Building if the house selected is standard or ct2, because of the data is sent in 6 minutes resolution.
            if (selectedCarouselItem.Index == 1 && App.HistoryProductionWaterData.IsStandard)
            {
                // ConfigureAwait(false) lets the continuation run off the UI thread, so the
                // carousel is moved through BeginInvokeOnMainThread.
                await App.HistoryProductionWaterData.SubscribeToDayDataElements().ConfigureAwait(false);
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The flag is set before Position changes, so the PositionChanged handler that
                    // follows replaces the carousel items once it lands on index 0.
                    _resetPosition = true;
                    CarouselProduction.Position = 0;
                });
            }
            else if (selectedCarouselItem.Index == 2 && App.HistoryProductionWaterData.IsCT2)
            {
                // Same reset as above, without resubscribing first.
                _resetPosition = true;
                CarouselProduction.Position = 0;
            }
            else if (selectedCarouselItem.Index != 0)
            {
                App.HistoryProductionWaterData.UpdateCarouselItems();
                _resetPosition = false;
            }
            else
            {
                App.HistoryProductionWaterData.ReplaceCarouselItems();

                // ItemsSource is assigned again so the carousel shows CarouselItems as they stand
                // after the replacement.
                Device.BeginInvokeOnMainThread(() => { CarouselProduction.ItemsSource = App.HistoryProductionWaterData.CarouselItems; });

                _resetPosition = false;
            }
        }
        /// <summary>
        /// Each handler is removed before it is added. Delegate equality compares target and
        /// method, and removing an unattached delegate does nothing, so after the constructor or
        /// repeated appearances every handler is attached exactly once.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // A page shown again after disappearing takes up the day data that OnDisappearing left.
            if (!IsActive)
            {
                App.HistoryProductionWaterData.SubscribeToDayDataElements().ConfigureAwait(false);
            }
            AddEventChanges();
            App.HistoryProductionWaterData.CollectionChanged -= new NotifyCollectionChangedEventHandler(HistoryProductionData_GeneralListViewCollectionChanged);
            App.HistoryProductionWaterData.CollectionChanged += new NotifyCollectionChangedEventHandler(HistoryProductionData_GeneralListViewCollectionChanged);
            App.HistoryProductionWaterData.CurrentHistoryProductionInvalid -= new HistoryProductionDataBase.CurrentHistoryProductionInvalidEvent(CurrentHistoryProductionIsInvalid);
            App.HistoryProductionWaterData.CurrentHistoryProductionInvalid += new HistoryProductionDataBase.CurrentHistoryProductionInvalidEvent(CurrentHistoryProductionIsInvalid);
            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
            App.HistoryProductionWaterData.HouseDataChanged -= new BaseModel.HouseDataChangedEvent(HouseChanged);
            App.HistoryProductionWaterData.HouseDataChanged += new BaseModel.HouseDataChangedEvent(HouseChanged);

            // Makes the next collection change rebuild the picker through the first-time branch of
            // SetPicker.
            _pickerSetup = false;
        }
        /// <summary>
        /// Unsubscribes the model without awaiting it and detaches the four handlers, so the shared
        /// model no longer calls into this page while it is hidden. RemoveEventChanges then clears
        /// IsActive, so the next OnAppearing subscribes to day data again.
        /// </summary>
        protected override void OnDisappearing()
        {
            App.HistoryProductionWaterData.UnsubscribeAndLeave().ConfigureAwait(false);

            App.HistoryProductionWaterData.CollectionChanged -= new NotifyCollectionChangedEventHandler(HistoryProductionData_GeneralListViewCollectionChanged);
            App.HistoryProductionWaterData.CurrentHistoryProductionInvalid -= new HistoryProductionDataBase.CurrentHistoryProductionInvalidEvent(CurrentHistoryProductionIsInvalid);
            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
            App.HistoryProductionWaterData.HouseDataChanged -= new BaseModel.HouseDataChangedEvent(HouseChanged);

            base.OnDisappearing();
            RemoveEventChanges();
        }

        /// <summary>
        /// Set once the alert has been queued. Nothing in this page clears it, so each page
        /// instance shows the alert at most once.
        /// </summary>
        private bool _alreadyCalled = false;
        /// <summary>
        /// HouseChanged sets this when it sends the carousel back to index 0. While it is set,
        /// PositionChanged ignores any other index; at index 0 it replaces the items and clears the
        /// flag.
        /// </summary>
        private bool _resetPosition = false;
        /// <summary>
        /// The event may arrive on any thread. The flag is checked and set on the main thread, so
        /// invalid events queued there after the first one find it already true.
        /// </summary>
        private void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_alreadyCalled == false)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }
        /// <summary>
        /// The message is the resource text followed directly by the house's full name. Once the
        /// user dismisses it, the page navigates back to the root.
        /// </summary>
        private async void AlertMessage()
        {
            string msg = Resx.AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;

            await DisplayAlert(Resx.AppResources.General_Alert, msg, Resx.AppResources.GenericPopup_OkButtonText);

            await Navigation.PopToRootAsync();
        }
        #endregion
        #region ListView event
        /// <summary>
        /// Clears every selection at once, so rows never stay selected. Setting SelectedItem to
        /// null raises this event again, and the null check ends that nested call.
        /// </summary>
        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (HistoryProductionListView.SelectedItem != null)
            {
                HistoryProductionListView.SelectedItem = null;
            }
        }
        #endregion

        #region Carrousel Event
        /// <summary>
        /// Maps the carousel index to a data subscription and a view: 0 is the day list, 1 the week
        /// list and 2 the day chart. The subscription is awaited before the views are switched.
        /// </summary>
        private async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            var selectedCarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            //Building if the house selected is standard or ct2, because of the data is sent in 6 minutes resolution.
            if (_resetPosition)
            {
                // While a reset is pending, positions passed on the way back to 0 are ignored, so
                // they subscribe to nothing.
                if (selectedCarouselItem.Index != 0)
                    return;

                App.HistoryProductionWaterData.ReplaceCarouselItems();
                CarouselProduction.ItemsSource = App.HistoryProductionWaterData.CarouselItems;
                _resetPosition = false;
            }

            if (selectedCarouselItem.Index == 0)
            {
                await App.HistoryProductionWaterData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionWaterChartView.IsVisible = false;
            }
            else if (selectedCarouselItem.Index == 1)
            {
                await App.HistoryProductionWaterData.SubscribeToWeekDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionWaterChartView.IsVisible = false;
            }
            else if (selectedCarouselItem.Index == 2)
            {
                await App.HistoryProductionWaterData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = false;
                HistoryProductionListView.IsVisible = false;
                HistoryProductionWaterChartView.IsVisible = true;
                // The day data may already be there (no new collection change comes): draw it.
                HistoryProductionWaterChanged();
                // The chart takes 80% of the page height, for example 640 on an 800-high page.
                // Invalidate then redraws it with the new series and size.
                HistoryProductionWaterChartView.HeightRequest = Height * 0.8;
                HistoryProductionWaterChartView.Chart.Invalidate();
            }
        }
        #endregion
        #region Picker
        /// <summary>
        /// SelectedIndex is -1 when no item is selected, for example after the items are cleared.
        /// Returning early keeps -1 from reaching the uint cast, where it would become 4294967295.
        /// </summary>
        private async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ItemPicker.SelectedIndex == -1)
            {
                return;
            }

            // The zero-based picker index is passed as the history index, so the item labelled 01
            // is index 0.
            await App.HistoryProductionWaterData.ChangeHistoryIndex((uint)ItemPicker.SelectedIndex);
        }
        /// <summary>
        /// The first call builds the items and attaches the handler. Later calls detach the handler
        /// while rebuilding, so clearing the items and reselecting the model's own HistoryIndex
        /// does not call ChangeHistoryIndex back.
        /// </summary>
        private void SetPicker()
        {            
            if (!_pickerSetup)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryProductionWaterData.NumberOfWaterMeters, (int)App.HistoryProductionWaterData.HistoryIndex, Resx.AppResources.History_Production_Water_Graph_WaterText);
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;
                SetupPicker(App.HistoryProductionWaterData.NumberOfWaterMeters, (int)App.HistoryProductionWaterData.HistoryIndex, Resx.AppResources.History_Production_Water_Graph_WaterText);
                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
        }
        /// <summary>
        /// Items are numbered from 1 with two digits. With text T and 3 meters the items are "T
        /// 01", "T 02" and "T 03", and a selectedIndex of 1 picks "T 02". A count of zero or less
        /// leaves the list empty.
        /// </summary>
        private void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
        {
            ItemPicker.Items.Clear();
            for (int i = 1; i <= numberOfItems; i++)
            {
                ItemPicker.Items.Add(pickerResourceText + " " + i.ToString("00"));
            }
            ItemPicker.SelectedIndex = selectedIndex;
        }
        #endregion

        #region HistoryProductionData.GeneralListViewCollectionChanged event
        /// <summary>
        /// The event may be raised on any thread, so all UI work is posted to the main thread. The
        /// picker and list are rebuilt on every change; the chart is redrawn only when it is
        /// visible or the model reports a standard house.
        /// </summary>
        private void HistoryProductionData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SetPicker();
                    HistoryProductionListView.ItemsSource = App.HistoryProductionWaterData.SortedDataItems;

                    if (HistoryProductionWaterChartView.IsVisible || App.HistoryProductionWaterData.IsStandard)
                    {
                        HistoryProductionWaterChanged();
                    }
                });
            }
            catch
            {
                //hack to avoid exceptions when object already disposed
            }
        }
        #endregion

        #region Private Elements       
        /// <summary>
        /// The same Bar object that is stored in WaterSeries.
        /// </summary>
        private Bar _waterChartStyle;
        /// <summary>
        /// Filled by WaterChartModel_GetAxesChartRect.
        /// </summary>
        private Rectangle axisRect;
        /// <summary>
        /// Raises OnPropertyChanged only when a different series is assigned.
        /// </summary>
        private Series WaterSeries
        {
            get
            {
                return _waterSeries;
            }
            set
            {
                if (object.Equals(value, _waterSeries))
                    return;

                _waterSeries = value;
                OnPropertyChanged(nameof(WaterSeries));
            }
        }
        private Series _waterSeries;
        #endregion

        #region GraphSetup
        /// <summary>
        /// The chart object is created first because every setter below writes to
        /// HistoryProductionWaterChartView.Chart; the series is added last.
        /// </summary>
        private void InitializeChart()
        {
            //Create chart and set your properties, we will use a bar chart 
            HistoryProductionWaterChartView.Chart = new Chart();
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
        }
        /// <summary>
        /// A single blue bar series without marks. X values are kept in ascending order.
        /// </summary>
        private void SetChartSeriesProperties()
        {
            _waterChartStyle = new Bar()
            {
                Color = System.Drawing.Color.Blue,
                SideMargins = false,
                Marks = { Visible = false },
                ColorEach = false
            };

            WaterSeries = _waterChartStyle;
            HistoryProductionWaterChartView.Chart.Series.Add(WaterSeries);
            WaterSeries.Title = "Water";
            WaterSeries.XValues.Order = ValueListOrder.Ascending;
            WaterSeries.XValues.Sort();
        }
        /// <summary>
        /// On iOS the walls and panel are opaque white. On other platforms the panel takes
        /// DefinedColors.PanelArea without a gradient. On both, bevels and the header are removed,
        /// and zoom and panning are turned off so touches do not move the chart.
        /// </summary>
        private void SetChartPanelProperties()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                HistoryProductionWaterChartView.Chart.Walls.Back.Color = System.Drawing.Color.White;
                HistoryProductionWaterChartView.Chart.Walls.Bottom.Color = System.Drawing.Color.White;
                HistoryProductionWaterChartView.Chart.Walls.Left.Color = System.Drawing.Color.White;
                HistoryProductionWaterChartView.Chart.Walls.Right.Color = System.Drawing.Color.White;
                HistoryProductionWaterChartView.Chart.Walls.Back.Transparent = false;
                HistoryProductionWaterChartView.Chart.Walls.Bottom.Transparent = false;
                HistoryProductionWaterChartView.Chart.Walls.Left.Transparent = false;
                HistoryProductionWaterChartView.Chart.Walls.Right.Transparent = false;
                HistoryProductionWaterChartView.Chart.Panel.Color = System.Drawing.Color.White;
                HistoryProductionWaterChartView.Chart.Panel.Transparent = false;
            }
            else
            {
                HistoryProductionWaterChartView.Chart.Panel.Transparent = false;
                HistoryProductionWaterChartView.Chart.Panel.Transparency = 100;
                HistoryProductionWaterChartView.Chart.Panel.Color = DefinedColors.PanelArea;
                HistoryProductionWaterChartView.Chart.Panel.Gradient.Visible = false;
            }
            HistoryProductionWaterChartView.Chart.Panel.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            HistoryProductionWaterChartView.Chart.Panel.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;
            HistoryProductionWaterChartView.Chart.Header.Visible = false;
            HistoryProductionWaterChartView.Chart.Zoom.Allow = false;
            HistoryProductionWaterChartView.Chart.Panning.Allow = ScrollModes.None;
        }
        private void SetChartLegendProperties()
        {
            var legendSymbol = new LegendSymbol(HistoryProductionWaterChartView.Chart.Legend) { Continous = true, Width = 50 };
            HistoryProductionWaterChartView.Chart.Legend.Visible = false;
            // The walls and the aspect are both set to 2D, so the bars are drawn flat.
            HistoryProductionWaterChartView.Chart.Walls.View3D = false;
            HistoryProductionWaterChartView.Chart.Aspect.View3D = false;
            HistoryProductionWaterChartView.Chart.Aspect.Orthogonal = false;
        }
        /// <summary>
        /// Labels use a 16-point font and titles the bold variant. The left title adds the current
        /// volume unit in brackets. Both axes show whole-number labels in steps of 1.
        /// </summary>
        private void SetChartAxesProperties()
        {
            var normalFont = new Steema.TeeChart.Drawing.ChartFont() { Size = 16, Bold = false, Color = Color.Black };
            var boldFont = new Steema.TeeChart.Drawing.ChartFont() { Size = 16, Bold = true, Color = Color.Black };

            var bottomTitle = new AxisTitle() { Caption = Resx.AppResources.History_Production_DayText, Alignment = TextAlignment.End, Font = boldFont };
            var leftTitle = new AxisTitle() { Caption = Resx.AppResources.History_Production_Water_TabName + " (" + UnitConverter.CurrentVolumeUnitText + ")", Alignment = TextAlignment.Start, Angle = 90, Font = boldFont };

            var bottomAxis = HistoryProductionWaterChartView.Chart.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;
            bottomAxis.Labels.ValueFormat = "0";
            bottomAxis.Labels.Font = normalFont;
            bottomAxis.Increment = 1;
            bottomAxis.Title = bottomTitle;

            var leftAxis = HistoryProductionWaterChartView.Chart.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            leftAxis.Labels.ValueFormat = "0";
            leftAxis.Labels.Font = normalFont;
            leftAxis.Increment = 1;
            leftAxis.Title = leftTitle;
            leftAxis.FixedLabelSize = true;

        }
        /// <summary>
        /// Rebuilds the series from SortedDataItems. Null items and items whose DayNumber is
        /// int.MinValue are skipped, and at most the first 14 are drawn, in reverse order, so the
        /// first item is added last. Transparent zero bars with empty labels then fill from
        /// hCList.Count up to 14 inclusive. With 10 valid items that gives 10 real bars and 5
        /// padding bars; with 14 it gives 14 and 1; with 20 it gives 14 real bars and no padding.
        /// </summary>
        private void HistoryProductionWaterChanged()
        {
            WaterSeries.Clear();

            List<HistoryProductionDataItemBase> hCList = new List<HistoryProductionDataItemBase>();
            foreach (var item in App.HistoryProductionWaterData.SortedDataItems)
            {
                if (item != null && item.DayNumber != int.MinValue)
                {
                    hCList.Add(item);
                }                
            }
            int number = hCList.Count;
            if(hCList.Count > 14)
            {
                number = 14;
            }
            for (int i = number - 1; i >= 0; i--)
            {
                var item = hCList[i];
                WaterSeries.Add(item.TotalValue, item.DayNumber.ToString());

            }
            for (int i = hCList.Count; i <= 14; i++)
            {
                WaterSeries.Add(0, "", System.Drawing.Color.Transparent);
            }
        }
        #endregion

        #region EventChanges
        /// <summary>
        /// Only toggles IsActive; OnAppearing reads it to decide whether to resubscribe.
        /// </summary>
        private void AddEventChanges()
        {
            IsActive = true;
        }
        private void RemoveEventChanges()
        {
            IsActive = false;
        }
        #endregion

        #region WaterChartViewActions
        /// <summary>
        /// Keeps the latest axes rectangle the chart reports.
        /// </summary>
        public void WaterChartModel_GetAxesChartRect(object sender, Steema.TeeChart.GetAxesChartRectEventArgs e)
        {
            axisRect = e.AxesChartRect;
        }
        #endregion
    }
    #region ConverterSelectedToColor
    /// <summary>
    /// Turns a House or a bool into green for connected and red for not connected, logging the
    /// branch taken. Any other value is cast to bool, which throws for null or a value of another
    /// type.
    /// </summary>
    public class ConnectionToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var house = value as House;
            if (house != null)
            {
                Logging.LogMsg("IS a house");
                if (house.IsConnected)
                {
                    Logging.LogMsg("IS Connected");
                    return Color.Green;
                }
                else
                {
                    Logging.LogMsg("IS NOT Connected");
                    return Color.Red;
                }                
            }

            Logging.LogMsg("IS NOT a house");
            var isConnected = (bool)value;
            if (isConnected)
            {
                Logging.LogMsg("IS Connected");
                return Color.Green;
            }
            else
            {
                Logging.LogMsg("IS NOT Connected");
                return Color.Red;
            }
        }

        /// <summary>
        /// Only one-way bindings are supported; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// Turns a bool into green when true and transparent when false; the value must be a bool, or
    /// the cast throws.
    /// </summary>
    public class SelectedToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isSelected = (bool)value;
            if (isSelected)
            {
                return Color.Green;
            }
            else
            {
                return Color.Transparent;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
    #endregion
}
