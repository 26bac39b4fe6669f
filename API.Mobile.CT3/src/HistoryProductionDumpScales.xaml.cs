/*
 * Shows dump scale production history through a carousel that switches between a day list, a week
 * list and a bar chart of day totals, all fed by the shared App.HistoryProductionDumpScalesData
 * model. The constructor starts the day-data subscription, binds the page to the model and wires
 * model and carousel events. Collection changes rebuild the picker, the list and, when needed, the
 * chart on the main thread. Carousel position changes pick day or week data and toggle which view
 * is visible, while house changes send the carousel back to its first item. OnAppearing
 * re-attaches the handlers and OnDisappearing unsubscribes from the model and detaches them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    /// <summary>
    /// Creates screen for DumpScales history production data
    /// </summary>
    public partial class HistoryProductionDumpScales : BasePage
    {
        #region Global Variables

        /// <summary>
        /// False until SetPicker first fills the picker; OnAppearing clears it again, so the next
        /// collection change rebuilds the picker.
        /// </summary>
        private bool _pickerSetup;
        /// <summary>
        /// The same Bar object is also held in DumpScalesSeries; it is kept so the bar styling
        /// stays reachable.
        /// </summary>
        private Bar _DumpScalesChartStyle;
        /// <summary>
        /// Last axes rectangle reported by the chart's GetAxesChartRect event; it is only written
        /// while that handler is attached.
        /// </summary>
        private Rectangle axisRect;
        private Series _DumpScalesSeries;
        /// <summary>
        /// Set when HouseChanged moves the carousel back to position 0;
        /// CarouselProduction_PositionChanged then replaces the carousel items once index 0 is
        /// reached and clears it.
        /// </summary>
        private bool _resetPosition;
        /// <summary>
        /// Only ever set to true here, so the invalid-history alert is shown at most once for each
        /// page instance.
        /// </summary>
        private bool _alreadyCalled;

        /// <summary>
        /// True between AddEventChanges and RemoveEventChanges.
        /// </summary>
        private bool IsActive { get; set; }
        #endregion

        #region Constructor Method
        /// <summary>
        /// Class constructor
        /// </summary>
        public HistoryProductionDumpScales ()
        {
            // Not awaited, so the constructor goes on while day data loads.
            App.HistoryProductionDumpScalesData.SubscribeToDayDataElements().ConfigureAwait(false);
    
            InitializeComponent();

            // Set the Global variables to restore previous selected House
            HouseSelector.BaseDataModels.Add(App.HistoryProductionDumpScalesData);
            // Hands the house selector and the disconnect view to the base page.
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            // Fix binding problem from HistoryProductionDumpScalesData. 
            App.HistoryProductionDumpScalesData.UpdateCarouselItems();
            // Heading shown through the model-bound header.
            App.HistoryProductionDumpScalesData.HeadingText = AppResources.History_Production_DumpScales_Title;

            // The page binds to the shared model, and so does GeneralHeaderGrid below.
            BindingContext = App.HistoryProductionDumpScalesData;
          
            App.HistoryProductionDumpScalesData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
            // The loading started above may have finished before the handler was attached: show what it brought.
            HistoryProductionData_GeneralListViewCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            App.HistoryProductionDumpScalesData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
            // The carousel position decides whether day or week data is subscribed and which view
            // is shown.
            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;

            GeneralHeaderGrid.BindingContext = App.HistoryProductionDumpScalesData;

            // After ReplaceCarouselItems the page assigns this property again, so the carousel
            // follows the model's current collection.
            CarouselProduction.ItemsSource = App.HistoryProductionDumpScalesData.CarouselItems;
            // The chart stays hidden until the carousel reaches the item with index 2.
            HistoryProductionDumpScalesChartView.IsVisible = false;

            // The chart must exist before AddEventChanges attaches its GetAxesChartRect handler.
            InitializeChart();
            AddEventChanges();

            App.HistoryProductionDumpScalesData.HouseDataChanged += HouseChanged;
        }
        #endregion

        /// <summary>
        /// Chooses from the current carousel item's index and the model flags. Week item (1) on a
        /// standard house resubscribes to day data and sends the carousel to 0. Chart item (2) on a
        /// CT2 house sends it to 0. Any other non-zero index updates the items in place. Index 0
        /// replaces the items and reassigns the source.
        /// </summary>
        private async void HouseChanged(object sender, EventArgs e)
        {
            var currentCarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            if (currentCarouselItem.Index == 1 && App.HistoryProductionDumpScalesData.IsStandard)
            {
                // ConfigureAwait(false) lets the continuation run off the UI thread, so the
                // carousel change is posted to the main thread.
                await App.HistoryProductionDumpScalesData.SubscribeToDayDataElements().ConfigureAwait(false);
                Device.BeginInvokeOnMainThread(delegate
                {
                    // The flag is set before Position changes so the PositionChanged handler sees
                    // it.
                    _resetPosition = true;
                    CarouselProduction.Position = 0;
                });
            }
            else if (currentCarouselItem.Index == 2 && App.HistoryProductionDumpScalesData.IsCT2)
            {
                // Unlike the branch above, this runs on the thread that raised HouseDataChanged.
                _resetPosition = true;
                CarouselProduction.Position = 0;
            }
            else if (currentCarouselItem.Index != 0)
            {
                App.HistoryProductionDumpScalesData.UpdateCarouselItems();
                _resetPosition = false;
            }
            else
            {
                App.HistoryProductionDumpScalesData.ReplaceCarouselItems();

                Device.BeginInvokeOnMainThread(delegate
                {
                    CarouselProduction.ItemsSource = App.HistoryProductionDumpScalesData.CarouselItems;
                });
                _resetPosition = false;
            }
        }

        private bool Callback()
        {
            return true;
        }

        /// <summary>
        /// Called when the page is about to show;
        /// - resets the flag so the picker is set up again
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            _pickerSetup = false;

            // Removing before adding leaves exactly one subscription, whether or not
            // OnDisappearing detached the handler beforehand; the constructor has already attached
            // it before the first appearance.
            App.HistoryProductionDumpScalesData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
            App.HistoryProductionDumpScalesData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;
            App.HistoryProductionDumpScalesData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionDumpScalesData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionDumpScalesData.HouseDataChanged -= HouseChanged;
            App.HistoryProductionDumpScalesData.HouseDataChanged += HouseChanged;
            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
            RemoveEventChanges();
            AddEventChanges();
        }

        /// <summary>
        /// The event may come from any thread, so both the flag check and the alert run on the main
        /// thread.
        /// </summary>
        private void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(delegate
            {
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }
            });
        }

        /// <summary>
        /// Names the current house in the alert, then returns to the root page after the user
        /// closes it.
        /// </summary>
        private async void AlertMessage()
        {
            string message  = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert(AppResources.General_Alert, message, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Clearing the selection keeps rows from staying highlighted, and the same row can be
        /// tapped again.
        /// </summary>
        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (HistoryProductionListView.SelectedItem != null)
            {
                HistoryProductionListView.SelectedItem = null;
            }
        }

        #region Screen Layout

        private async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            var currentCarouselItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;
            // While a reset is pending, position events for items other than index 0 are ignored.
            // At index 0 the items are replaced once, and the code then falls through to the index
            // 0 branch.
            if (_resetPosition)
            {
                if (currentCarouselItem.Index != 0)
                    return;

                App.HistoryProductionDumpScalesData.ReplaceCarouselItems();

                CarouselProduction.ItemsSource = App.HistoryProductionDumpScalesData.CarouselItems;
                _resetPosition = false;
            }

            if (currentCarouselItem.Index == 0)
            {
                // ConfigureAwait(true) keeps the visibility changes below on the UI thread.
                await App.HistoryProductionDumpScalesData.SubscribeToDayDataElements().ConfigureAwait(true);

                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionDumpScalesChartView.IsVisible = false;
            }
            else if (currentCarouselItem.Index == 1)
            {
                // The week item shows the same list and header, filled with week data.
                await App.HistoryProductionDumpScalesData.SubscribeToWeekDataElements().ConfigureAwait(true);

                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionDumpScalesChartView.IsVisible = false;
            }
            else if (currentCarouselItem.Index == 2)
            {
                // The chart item draws from day data, with the list and header hidden.
                await App.HistoryProductionDumpScalesData.SubscribeToDayDataElements().ConfigureAwait(true);

                GeneralHeaderGrid.IsVisible = false;
                HistoryProductionListView.IsVisible = false;
                HistoryProductionDumpScalesChartView.IsVisible = true;
                // The day data may already be there (no new collection change comes): draw it.
                HistoryProductionDumpScalesChanged();

                // Chart height is 80% of the page height, for example 600 gives 480.
                HistoryProductionDumpScalesChartView.HeightRequest = Height * 0.8;
                HistoryProductionDumpScalesChartView.Chart.Invalidate();
            }
        }

        private async void Picker_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The index is -1 when the picker has no selection, for example right after
            // Items.Clear.
            if (ItemPicker.SelectedIndex == -1) return;
            
            // The zero-based picker index is used directly as the model's history index.
            await App.HistoryProductionDumpScalesData.ChangeHistoryIndex((uint)ItemPicker.SelectedIndex);
        }

        /// <summary>
        /// In the rebuild branch the handler is detached first, so setting SelectedIndex inside
        /// SetupPicker does not call ChangeHistoryIndex. The first branch attaches the handler only
        /// after setup, which has the same effect.
        /// </summary>
        private void SetPicker()
        {
            if (!_pickerSetup)
            {
                _pickerSetup = true;
                SetupPicker(App.HistoryProductionDumpScalesData.NumberOfDumpScales, (int)App.HistoryProductionDumpScalesData.HistoryIndex, AppResources.History_Production_DumpScales_ItemText);

                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
            else
            {
                ItemPicker.SelectedIndexChanged -= Picker_SelectedIndexChanged;//Remove event changes

                SetupPicker(App.HistoryProductionDumpScalesData.NumberOfDumpScales, (int)App.HistoryProductionDumpScalesData.HistoryIndex, AppResources.History_Production_DumpScales_ItemText);

                ItemPicker.SelectedIndexChanged += Picker_SelectedIndexChanged;
            }
        }

        /// <summary>
        /// Labels are numbered from 1 with two digits. For example, 3 scales give "text 01", "text
        /// 02" and "text 03", and a selectedIndex of 0 selects "text 01".
        /// </summary>
        private void SetupPicker(int numberOfItems, int selectedIndex, string pickerResourceText)
        {
            ItemPicker.Items.Clear();
            for (int i = 1; i <= numberOfItems; i++)
            {
                ItemPicker.Items.Add($"{pickerResourceText} {i:00}");
            }
            ItemPicker.SelectedIndex = selectedIndex;
        }
        #endregion

        /// <summary>
        /// Called when the page is about to hide;
        /// - unsubscribes from current history
        /// </summary>
        protected override void OnDisappearing()
        {
            // Not awaited, so the page finishes disappearing while the model unsubscribes.
            App.HistoryProductionDumpScalesData.UnsubscribeAndLeave().ConfigureAwait(false);
            App.HistoryProductionDumpScalesData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid; 

            App.HistoryProductionDumpScalesData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;

            App.HistoryProductionDumpScalesData.HouseDataChanged -= HouseChanged;

            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
            base.OnDisappearing();
            RemoveEventChanges();
        }

        /// <summary>
        /// Called when the history data has changed;
        /// - updates the data items in the list view
        /// - resets the view position
        /// - sets the picker selected index
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event args</param>
        private void HistoryProductionData_GeneralListViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(delegate
                {
                    SetPicker();

                    // The list is refreshed on every change; the chart is redrawn only when it is
                    // visible or the house is standard.
                    HistoryProductionListView.ItemsSource = App.HistoryProductionDumpScalesData.SortedDataItems;
                    if (HistoryProductionDumpScalesChartView.IsVisible || App.HistoryProductionDumpScalesData.IsStandard)
                    {
                        HistoryProductionDumpScalesChanged();
                    }
                });
            }
            catch { }
        }

        #region Cartesian Chart
        /// <summary>
        /// Raises OnPropertyChanged only when a different series is assigned.
        /// </summary>
        private Series DumpScalesSeries
        {
            get { return _DumpScalesSeries; }
            set
            {
                if (Equals(value, _DumpScalesSeries)) return;
                _DumpScalesSeries = value;
                OnPropertyChanged(nameof(DumpScalesSeries));
            }
        }

        private void InitializeChart()
        {
            // A new Chart is created before the panel, legend, axes and series setup methods,
            // which all work on it.
            HistoryProductionDumpScalesChartView.Chart = new Chart();
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
        }

        private void SetChartSeriesProperties()
        {
            // Single-colour bars with no side margins and no value marks.
            _DumpScalesChartStyle = new Bar
            {
                Color = Color.Blue,
                SideMargins = false,
                Marks =
                {
                    Visible = false
                },
                ColorEach = false,

            };
            DumpScalesSeries = _DumpScalesChartStyle;
            HistoryProductionDumpScalesChartView.Chart.Series.Add(DumpScalesSeries);
            DumpScalesSeries.Title = "DumpScales";
            // X values are kept in ascending order.
            DumpScalesSeries.XValues.Order = ValueListOrder.Ascending;
            DumpScalesSeries.XValues.Sort();
        }

        private void SetChartPanelProperties()
        {
            // On iOS the walls and panel are opaque white; on other platforms the panel takes the
            // application's PanelArea colour without a gradient.
            if (Device.RuntimePlatform == Device.iOS)
            {
                HistoryProductionDumpScalesChartView.Chart.Walls.Back.Color = Color.White;
                HistoryProductionDumpScalesChartView.Chart.Walls.Bottom.Color = Color.White;
                HistoryProductionDumpScalesChartView.Chart.Walls.Left.Color = Color.White;
                HistoryProductionDumpScalesChartView.Chart.Walls.Right.Color = Color.White;
                HistoryProductionDumpScalesChartView.Chart.Walls.Back.Transparent = false;
                HistoryProductionDumpScalesChartView.Chart.Walls.Bottom.Transparent = false;
                HistoryProductionDumpScalesChartView.Chart.Walls.Left.Transparent = false;
                HistoryProductionDumpScalesChartView.Chart.Walls.Right.Transparent = false;

                HistoryProductionDumpScalesChartView.Chart.Panel.Color = Color.White;
                HistoryProductionDumpScalesChartView.Chart.Panel.Transparent = false;
            }
            else
            {
                HistoryProductionDumpScalesChartView.Chart.Panel.Transparent = false;
                HistoryProductionDumpScalesChartView.Chart.Panel.Transparency = 100;
                HistoryProductionDumpScalesChartView.Chart.Panel.Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea;
                HistoryProductionDumpScalesChartView.Chart.Panel.Gradient.Visible = false;
            }

            HistoryProductionDumpScalesChartView.Chart.Panel.BevelInner = BevelStyles.None;
            HistoryProductionDumpScalesChartView.Chart.Panel.BevelOuter = BevelStyles.None;

            HistoryProductionDumpScalesChartView.Chart.Header.Visible = false;

            // Zoom and panning are off, so the chart is fixed.
            HistoryProductionDumpScalesChartView.Chart.Zoom.Allow = false;
            HistoryProductionDumpScalesChartView.Chart.Panning.Allow = ScrollModes.None;
        }

        private void SetChartLegendProperties()
        {
            LegendSymbol legendSymbol = new LegendSymbol(HistoryProductionDumpScalesChartView.Chart.Legend)
            {
                Continous = true,
                Width = 50,
            };

            // The legend is hidden and walls and aspect are set to 2D, giving a flat bar chart.
            HistoryProductionDumpScalesChartView.Chart.Legend.Visible = false;

            HistoryProductionDumpScalesChartView.Chart.Walls.View3D = false;
            HistoryProductionDumpScalesChartView.Chart.Aspect.View3D = false;
            HistoryProductionDumpScalesChartView.Chart.Aspect.Orthogonal = false;
        }

        private void SetChartAxesProperties()
        {
            ChartFont axesLabelsChartFont = new ChartFont { Size = 16, Bold = false, Color = Color.Black };
            ChartFont axesTitleChartFont = new ChartFont { Size = 16, Bold = true, Color = Color.Black };

            AxisTitle chartAxisXTitle = new AxisTitle() { Caption = AppResources.History_Production_DayText, Alignment = TextAlignment.End, Font = axesTitleChartFont, };
            // The Y title adds the current volume unit in brackets.
            AxisTitle chartAxisYTitle = new AxisTitle() { Caption = AppResources.History_Production_DumpScales_TabName + " (" + UnitConverter.CurrentVolumeUnitText + ")", Alignment = TextAlignment.Start, Angle = 90, Font = axesTitleChartFont, };

            Axis xAxis = HistoryProductionDumpScalesChartView.Chart.Axes.Bottom;
            xAxis.Visible = true;
            xAxis.Automatic = true;
            xAxis.AutomaticMaximum = true;
            xAxis.AutomaticMinimum = true;
            // Labels use whole numbers with a step of 1 on both axes.
            xAxis.Labels.ValueFormat = "0";
            xAxis.Labels.Font = axesLabelsChartFont;
            xAxis.Increment = 1;
            xAxis.Title = chartAxisXTitle;

            Axis leftAxis = HistoryProductionDumpScalesChartView.Chart.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            leftAxis.Labels.ValueFormat = "0";
            leftAxis.Labels.Font = axesLabelsChartFont;
            leftAxis.Increment = 1;
            leftAxis.Title = chartAxisYTitle;
            leftAxis.FixedLabelSize = true;
        }

        /// <summary>
        /// Clears the series and keeps only non-null items whose DayNumber is not int.MinValue. It
        /// then adds the first 14 items at most, from index loopTill-1 down to 0, so bars appear in
        /// reverse list order. It pads with transparent zero bars counted from sortedList.Count up
        /// to 14. Traces: 5 items give 5 bars plus 10 padding bars, 14 items give 14 plus 1, and 20
        /// items give 14 with no padding.
        /// </summary>
        private void HistoryProductionDumpScalesChanged()
        {
            DumpScalesSeries.Clear();

            List<HistoryProductionDataItemBase> sortedList = new List<HistoryProductionDataItemBase>();
            foreach (var data in App.HistoryProductionDumpScalesData.SortedDataItems)
            {
                if (data != null && data.DayNumber != int.MinValue)
                {
                    sortedList.Add(data);
                }
            }

            int loopTill = sortedList.Count;

            if (sortedList.Count > 14)
            {
                loopTill = 14;
            }

            for (int i = loopTill - 1; i >= 0; i--)
            {
                var data = sortedList[i];
                // Each bar's label is its day number.
                DumpScalesSeries.Add(data.TotalValue, $"{data.DayNumber:0}");
            }
            for (int i = sortedList.Count; i <= 14; i++)
            {
                // Blank, transparent bars keep the bar width steady when there are few days.
                DumpScalesSeries.Add(0, "", Color.Transparent);
            }
        }
        #endregion

        #region EventType

        /// <summary>
        /// Paired with RemoveEventChanges; OnAppearing calls both in turn so that only one handler
        /// stays attached.
        /// </summary>
        private void AddEventChanges()
        {
            HistoryProductionDumpScalesChartView.Chart.GetAxesChartRect += DumpScalesChartModel_GetAxesChartRect;
            IsActive = true;
        }
        private void RemoveEventChanges()
        {
            HistoryProductionDumpScalesChartView.Chart.GetAxesChartRect -= DumpScalesChartModel_GetAxesChartRect;
            IsActive = false;
        }

        /// <summary>
        /// Stores the rectangle of the chart's axes area each time the chart reports it.
        /// </summary>
        public void DumpScalesChartModel_GetAxesChartRect(object sender, GetAxesChartRectEventArgs e)
        {
            this.axisRect = e.AxesChartRect;
        }
        #endregion

    }
}
