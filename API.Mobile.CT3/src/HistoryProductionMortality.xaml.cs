/*
 * Shows a house's mortality history as a carousel of three views: a day list (index 0), a week
 * list (index 1) and a bar chart of day data (index 2). All state lives in the shared
 * App.HistoryProductionMortalityData object. The constructor subscribes to it, and OnDisappearing
 * unsubscribes and detaches the handlers. Collection changes from that object refill the list and
 * redraw the chart on the main thread, and the carousel position decides which data set is
 * subscribed and which view is visible. A house change or an invalid-data event moves the carousel
 * back to the day view or leaves the page.
 */
using API.Mobile.CT3.Resx;
using Valroza.CT3.UI.Application;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.App_Screens.Controls;
using Math = System.Math;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryProductionMortality : BasePage
    {
        #region Variables

        /// <summary>
        /// Last axes rectangle reported by the chart through
        /// HistoryProductionMortalityChartViewChart_GetAxesChartRect.
        /// </summary>
        private Rectangle axisRect;
        private Series _houseSeries;
        private Series _maleSeries;
        private Series _femaleSeries;
        /// <summary>
        /// Set when a house change has to send the carousel back to the day view.
        /// CarouselProduction_PositionChanged ignores positions until index 0 is reached, then
        /// rebuilds the carousel items and clears it.
        /// </summary>
        private bool _resetPosition;
        /// <summary>
        /// Guards the invalid-data alert so it is shown at most once per page instance; nothing
        /// here resets it.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// Last width and height handled by OnSizeAllocated, so repeated calls with the same size
        /// are skipped.
        /// </summary>
        private double _width;
        private double _height;
        #endregion

        private bool IsActive { get; set; }

        public HistoryProductionMortality()
        {
            // The day subscription is started without waiting; its results arrive later through
            // CollectionChanged.
            _ = App.HistoryProductionMortalityData.SubscribeToDayDataElements();
            InitializeComponent();

            // Registers the shared data model with the house selector, which is then exposed to
            // the base page together with the disconnected view.
            HouseSelector.BaseDataModels.Add(App.HistoryProductionMortalityData);
            this.HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            // Carousel items are built before they are assigned as ItemsSource further down.
            App.HistoryProductionMortalityData.UpdateCarouselItems();
            App.HistoryProductionMortalityData.HeadingText = AppResources.History_Production_Mortality_Title;
            BindingContext = App.HistoryProductionMortalityData;

            App.HistoryProductionMortalityData.CollectionChanged += HistoryProductionData_GeneralListViewCollectionChanged;
            // The loading started above may have finished before the handler was attached: show what it brought.
            HistoryProductionData_GeneralListViewCollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            App.HistoryProductionMortalityData.CurrentHistoryProductionInvalid += CurrentHistoryProductionIsInvalid;

            CarouselProduction.PositionChanged += CarouselProduction_PositionChanged;
            GeneralHeaderGrid.BindingContext = App.HistoryProductionMortalityData;
            CarouselProduction.ItemsSource = App.HistoryProductionMortalityData.CarouselItems;
            // The chart starts hidden because the carousel opens on the day list; position 2 makes
            // it visible.
            HistoryProductionMortalityChartView.IsVisible = false;

            // The chart and its three series must exist before HistoryProductionMortalityChanged
            // runs, because that method clears and fills them.
            InitializeChart();
            AddEventChanges();

            App.HistoryProductionMortalityData.HouseDataChanged += HouseChanged;
        }

        private async void HouseChanged(object sender, EventArgs e)
        {
            HistoryProductionCarouselItem currentItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            // On the week view with standard data, the day subscription is renewed and the
            // carousel is sent to position 0. Position is set through the main thread because
            // ConfigureAwait(false) can resume this method on another thread.
            if (currentItem.Index == 1 && App.HistoryProductionMortalityData.IsStandard)
            {
                await App.HistoryProductionMortalityData.SubscribeToDayDataElements().ConfigureAwait(false);
                _resetPosition = true;
                Device.BeginInvokeOnMainThread(() => { CarouselProduction.Position = 0; });
            }
            else if (currentItem.Index == 2 && App.HistoryProductionMortalityData.IsCT2)
            {
                _resetPosition = true;
                CarouselProduction.Position = 0;
            }
            else if (currentItem.Index != 0)
            {
                // On any other non-zero view the items are only updated in place, so no reset to
                // the day view is pending.
                App.HistoryProductionMortalityData.UpdateCarouselItems();
                _resetPosition = false;
            }
            else 
            {
                // Already on the day view, the items are replaced and rebound directly instead of
                // waiting for a position change.
                App.HistoryProductionMortalityData.ReplaceCarouselItems();
                Device.BeginInvokeOnMainThread(() => {
                    CarouselProduction.ItemsSource = App.HistoryProductionMortalityData.CarouselItems;
                });
                _resetPosition = false;
            }
        }

        private bool Callback()
        {
            return true;
        }

        /// <summary>
        /// The check and the flag both run on the main thread, so several invalid events queued
        /// together still produce one alert.
        /// </summary>
        private void CurrentHistoryProductionIsInvalid(object sender, EventArgs e)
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

        private async void AlertMessage()
        {
            // The house name is appended directly to the resource text. Once the user closes the
            // alert, the page stack is popped to the root page.
            string ResultMessage = AppResources.History_Production_AlertMessage + App.GatewayModel.CurrentHouse.FullHouseName;
            await DisplayAlert(AppResources.General_Alert, ResultMessage, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopToRootAsync();
        }

        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clears the selection so no row stays highlighted. The null check matters because
            // setting SelectedItem to null raises this event again, and that second call then does
            // nothing.
            if (HistoryProductionListView.SelectedItem != null)
                HistoryProductionListView.SelectedItem = null;
        }

        private async void CarouselProduction_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            HistoryProductionCarouselItem currentItem = CarouselProduction.CurrentItem as HistoryProductionCarouselItem;

            // While a reset is pending, positions passed on the way to index 0 are ignored. When
            // index 0 arrives, the items are rebuilt, and the code falls through to the normal
            // day-view handling below.
            if (_resetPosition)
            {
                if(currentItem.Index != 0)
                    return;

                App.HistoryProductionMortalityData.ReplaceCarouselItems();
                CarouselProduction.ItemsSource = App.HistoryProductionMortalityData.CarouselItems;
                _resetPosition = false;
            }

            if (currentItem.Index == 0)
            {
                await App.HistoryProductionMortalityData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionMortalityChartView.IsVisible = false;
            }
            else if (currentItem.Index == 1)
            {
                // The week view (index 1) subscribes to week data, while both the day list and the
                // chart use day data.
                await App.HistoryProductionMortalityData.SubscribeToWeekDataElements();
                GeneralHeaderGrid.IsVisible = true;
                HistoryProductionListView.IsVisible = true;
                HistoryProductionMortalityChartView.IsVisible = false;
            }
            else if(currentItem.Index == 2)
            {
                await App.HistoryProductionMortalityData.SubscribeToDayDataElements();
                GeneralHeaderGrid.IsVisible = false;
                HistoryProductionListView.IsVisible = false;
                HistoryProductionMortalityChartView.IsVisible = true;
                // The day data may already be there (no new collection change comes): draw it.
                HistoryProductionMortalityChanged();
                // The chart takes 80% of the page height, for example 480 for a page 600 high.
                HistoryProductionMortalityChartView.HeightRequest = Height * 0.8;
                HistoryProductionMortalityChartView.Chart.Invalidate();
            }
        }

        protected override void OnDisappearing()
		{
            // The unsubscribe task is not awaited, so the page leaves while it is still running.
            App.HistoryProductionMortalityData.UnsubscribeAndLeave().ConfigureAwait(false);
            // The handlers are detached because the data object is shared by the app and would
            // otherwise keep calling into this page after it is gone.
            App.HistoryProductionMortalityData.CollectionChanged -= HistoryProductionData_GeneralListViewCollectionChanged;
            App.HistoryProductionMortalityData.CurrentHistoryProductionInvalid -= CurrentHistoryProductionIsInvalid;
            App.HistoryProductionMortalityData.HouseDataChanged -= HouseChanged;
            CarouselProduction.PositionChanged -= CarouselProduction_PositionChanged;
            base.OnDisappearing();
            RemoveEventChanges();
        }

        void HistoryProductionData_GeneralListViewCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The try only covers queuing the work. Exceptions thrown inside the lambda happen
            // later on the main thread and are not caught here.
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    HistoryProductionListView.ItemsSource = App.HistoryProductionMortalityData.SortedDataItems;

                    // The chart is redrawn only while it is shown or when the data is standard;
                    // otherwise position 2 redraws it on arrival.
                    if (HistoryProductionMortalityChartView.IsVisible || App.HistoryProductionMortalityData.IsStandard)
                    {
                        HistoryProductionMortalityChanged();
                    }
                });
            }
            catch
            {
            }
        }

        #region bindable properties

        public Series HouseSeries
        {
            get { return _houseSeries; }
            set
            {
                // Setting the same series again raises no PropertyChanged.
                if (Equals(value, _houseSeries))
                    return;
                _houseSeries = value;
                OnPropertyChanged(nameof(HouseSeries));
            }
        }

        public Series MaleSeries
        {
            get { return _maleSeries; }
            set
            {
                if (Equals(value, _maleSeries))
                    return;
                _maleSeries = value;
                OnPropertyChanged(nameof(MaleSeries));
            }
        }

        public Series FemaleSeries
        {
            get { return _femaleSeries; }
            set
            {
                if (Equals(value, _femaleSeries))
                    return;
                _femaleSeries = value;
                OnPropertyChanged(nameof(FemaleSeries));
            }
        }
        #endregion

        void InitializeChart()
        {
            // A fresh chart replaces the view's chart. Panel, legend, axes and then series are
            // configured on it.
            HistoryProductionMortalityChartView.Chart = new Chart();           
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();         
            SetChartSeriesProperties();
        }

        void SetChartSeriesProperties()
        {
            // Three bar series are added in the order female (red), male (blue), house (dark
            // blue). Their titles become the legend entries, and X values are kept in ascending
            // order.
            HistoryProductionMortalityChartView.Chart.Series.Add(FemaleSeries = new Bar
            {
                Color = Color.Red,
                SideMargins = false,
                ColorEach = false,
                Marks =
                {
                    Visible = false,
                },                                
            });
            FemaleSeries.Title = AppResources.History_Production_Mortality_FemaleText;
            FemaleSeries.XValues.Order = ValueListOrder.Ascending;
            FemaleSeries.XValues.Sort();

            HistoryProductionMortalityChartView.Chart.Series.Add(MaleSeries = new Bar
            {
                Color = Color.Blue,
                SideMargins = false,
                ColorEach = false,
                Marks =
                {
                    Visible = false,
                },             
            });
            MaleSeries.Title = AppResources.History_Production_Mortality_MaleText;
            MaleSeries.XValues.Order = ValueListOrder.Ascending;
            MaleSeries.XValues.Sort();

            HistoryProductionMortalityChartView.Chart.Series.Add(HouseSeries = new Bar
            {
                Color = Color.FromRgb(0, 0, 139),
                SideMargins = false,
                ColorEach = false,
                Marks =
                {
                    Visible = false,
                },
            });
            HouseSeries.Title = AppResources.History_Production_Mortality_HouseText;            
            HouseSeries.XValues.Order = ValueListOrder.Ascending;
            HouseSeries.XValues.Sort();
        }

        void SetChartPanelProperties()
        {
            // On iOS the walls and panel are made opaque white. Other platforms get an opaque
            // panel in the app panel colour with its gradient turned off.
            if(Device.RuntimePlatform == Device.iOS)
            {
                HistoryProductionMortalityChartView.Chart.Walls.Back.Color = Color.White;
                HistoryProductionMortalityChartView.Chart.Walls.Bottom.Color = Color.White;
                HistoryProductionMortalityChartView.Chart.Walls.Left.Color = Color.White;
                HistoryProductionMortalityChartView.Chart.Walls.Right.Color = Color.White;

                HistoryProductionMortalityChartView.Chart.Walls.Back.Transparent = false;
                HistoryProductionMortalityChartView.Chart.Walls.Bottom.Transparent = false;
                HistoryProductionMortalityChartView.Chart.Walls.Left.Transparent = false;
                HistoryProductionMortalityChartView.Chart.Walls.Right.Transparent = false;

                HistoryProductionMortalityChartView.Chart.Panel.Color = Color.White;
                HistoryProductionMortalityChartView.Chart.Panel.Transparent = false;
            }
            else
            {
                HistoryProductionMortalityChartView.Chart.Panel.Transparent = false;
                HistoryProductionMortalityChartView.Chart.Panel.Transparency = 100;
                HistoryProductionMortalityChartView.Chart.Panel.Color = DefinedColors.PanelArea;
                HistoryProductionMortalityChartView.Chart.Panel.Gradient.Visible = false;
            }

            HistoryProductionMortalityChartView.Chart.Panel.BevelInner = BevelStyles.None;
            HistoryProductionMortalityChartView.Chart.Panel.BevelOuter = BevelStyles.None;
            HistoryProductionMortalityChartView.Chart.Header.Visible = false;
            // Zoom and panning are disabled, so the chart shows a fixed view.
            HistoryProductionMortalityChartView.Chart.Zoom.Allow = false;
            HistoryProductionMortalityChartView.Chart.Panning.Allow = ScrollModes.None;
        }

        void SetChartLegendProperties()
        {
            // The legend lists one entry per series at the bottom, in at most five rows, each with
            // a continuous 50-wide symbol.
            LegendSymbol legendSymbol = new LegendSymbol(HistoryProductionMortalityChartView.Chart.Legend)
            {
                Continous = true,
                Width = 50
            };

            HistoryProductionMortalityChartView.Chart.Legend.Alignment = LegendAlignments.Bottom;
            HistoryProductionMortalityChartView.Chart.Legend.MaxNumRows = 5;
            HistoryProductionMortalityChartView.Chart.Legend.Brush.Color = Color.Transparent;
            HistoryProductionMortalityChartView.Chart.Legend.Font.Color = Color.Black;
            HistoryProductionMortalityChartView.Chart.Legend.LegendStyle = LegendStyles.Series;
            HistoryProductionMortalityChartView.Chart.Legend.Symbol = legendSymbol;
            HistoryProductionMortalityChartView.Chart.Legend.Visible = true;
            HistoryProductionMortalityChartView.Chart.Legend.ResizeChart = true;
            HistoryProductionMortalityChartView.Chart.Legend.Shadow.Visible = false;
            HistoryProductionMortalityChartView.Chart.Legend.Pen.Visible = false;
            HistoryProductionMortalityChartView.Chart.Legend.Transparent = true;
            HistoryProductionMortalityChartView.Chart.Legend.AutoSize = true;

            HistoryProductionMortalityChartView.Chart.Walls.View3D = false;

            HistoryProductionMortalityChartView.Chart.Legend.Bevel.Inner = BevelStyles.None;
            HistoryProductionMortalityChartView.Chart.Legend.Bevel.Outer = BevelStyles.None;
            HistoryProductionMortalityChartView.Chart.Aspect.View3D = false;
            HistoryProductionMortalityChartView.Chart.Aspect.Orthogonal = false;
        }

        void SetChartAxesProperties()
        {
            ChartFont LabelFont = new ChartFont
            {
                Size = 16,
                Bold = false,
                Color = Color.Black
            };

            ChartFont GlobalFont = new ChartFont
            {
                Size = 16,
                Bold = true,
                Color = Color.Black
            };

            Axis bottomAxis = HistoryProductionMortalityChartView.Chart.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;
            // Axis labels are whole numbers in steps of 1, which suits day numbers on the bottom
            // axis and death counts on the left.
            bottomAxis.Labels.ValueFormat = "0";
            bottomAxis.Labels.Font = LabelFont;
            bottomAxis.Increment = 1;

            Axis leftAxis = HistoryProductionMortalityChartView.Chart.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            leftAxis.Labels.ValueFormat = "0";
            leftAxis.Labels.Font = LabelFont;
            leftAxis.Increment = 1;
            leftAxis.FixedLabelSize = true;
        }        

        void HistoryProductionMortalityChanged()
        {
            // All three series are cleared first, so each call redraws from scratch rather than
            // appending.
            HouseSeries.Clear();
            FemaleSeries.Clear();
            MaleSeries.Clear();

            List<HistoryProductionMortalityDataItem> parameter = new List<HistoryProductionMortalityDataItem>();
            foreach (HistoryProductionMortalityDataItem item in App.HistoryProductionMortalityData.SortedDataItems)
            {
                // Null items and items whose DayNumber is int.MinValue are left out of the chart.
                if (item != null && item.DayNumber != int.MinValue)
                {
                    parameter.Add(item);
                }
            }

            // At most the first 14 valid items are drawn.
            int counter = parameter.Count;
            if (parameter.Count > 14)
            {
                counter = 14;
            }
            // Points are added from the last of those items back to the first, so the chart order
            // is the reverse of SortedDataItems. Each bar is labelled with its day number.
            for (int i = counter - 1; i >= 0; i--)
            {
                HistoryProductionMortalityDataItem temp = parameter[i];
                HouseSeries.Add(temp.Total, temp.DayNumber.ToString());
                MaleSeries.Add(temp.Male, temp.DayNumber.ToString());
                FemaleSeries.Add(temp.Female, temp.DayNumber.ToString());
            }
            // Short lists are padded with transparent zero bars. For example, 10 items add 5 empty
            // slots (i = 10 to 14), giving 15 slots in all, and 14 items add 1. With 15 or more
            // items no padding is added and 14 bars are shown.
            for (int i = parameter.Count; i <= 14; i++)
            {
                HouseSeries.Add(0, "", Color.Transparent);
                FemaleSeries.Add(0, "", Color.Transparent);
                MaleSeries.Add(0, "", Color.Transparent);                
            }

            // Without separate sexes only the house total is shown; with them, male and female
            // replace the total.
            if(!App.HistoryProductionMortalityData.SeparateSexesInstalled)
            {
                MaleSeries.Visible = false;
                FemaleSeries.Visible = false;
                HouseSeries.Visible = true;
            }
            else
            {
                MaleSeries.Visible = true;
                FemaleSeries.Visible = true;
                HouseSeries.Visible = false;
            }
        }

        void AddEventChanges()
        {
            // Marks the page as active from construction until OnDisappearing calls
            // RemoveEventChanges.
            IsActive = true;
        }

        void RemoveEventChanges()
        {
            IsActive = false;
        }

        public void HistoryProductionMortalityChartViewChart_GetAxesChartRect(object sender, GetAxesChartRectEventArgs e)
        {
            axisRect = e.AxesChartRect;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The orientation layout below is applied only when separate sexes are installed.
            if(!App.HistoryProductionMortalityData.SeparateSexesInstalled)
                return;

            // The layout is recalculated only when the size really changed; an unchanged size
            // returns early.
            if (Math.Abs(width - _width) > double.Epsilon || Math.Abs(height - _height) > double.Epsilon)
            {
                _width = width;
                _height = height;
            }
            else
            {
                return;
            }

            // Landscape means width greater than height. For example, 800 by 400 gives landscape
            // and star-sized columns, while 400 by 800 gives auto-sized columns.
            App.HistoryProductionMortalityData.InLandscape = width > height;
            App.HistoryProductionMortalityData.ColumnWidth = App.HistoryProductionMortalityData.InLandscape ? GridLength.Star : GridLength.Auto;

            // Each row item carries its own copy of the flags, so each one is updated along with
            // the shared data object.
            foreach (HistoryProductionMortalityDataItem mortalityDataItem in App.HistoryProductionMortalityData.SortedDataItems)
            {
                mortalityDataItem.InLandscape = width > height;
                mortalityDataItem.ColumnWidth = mortalityDataItem.InLandscape ? GridLength.Star : GridLength.Auto;
            }
        }
    }
}
