/*
 * Plots the shared water day-log data as a blue line against time on a chart the page builds
 * itself. When the day-log model reports a house change, the page shows an alert and pops back.
 * The constructor starts the subscription, builds and binds the chart, attaches the collection
 * handler and draws once from the data already loaded. OnDisappearing unsubscribes and detaches
 * the handlers, and OnAppearing reverses that only after such a pause. Every redraw goes through
 * DaylogDataChanged, which rebuilds the series from the whole list rather than applying the single
 * change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Management;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Color=Xamarin.Forms.Color;
using Point=Xamarin.Forms.Point;
using Steema.TeeChart.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device=Xamarin.Forms.Device;
using Steema.TeeChart.Tools;
using API.Mobile.CT3.Model;


namespace API.Mobile.CT3
{
    public partial class CumulativeH2OGraph : BasePage
    {
        

        /// <summary>
        /// Created in SetChartPanelProperties, which must run before the other chart setup methods.
        /// </summary>
        private Steema.TeeChart.Chart _tChart1;
        private Steema.TeeChart.Styles.Series _waterSeries;
        /// <summary>
        /// Set when the alert is first queued. Nothing in this class resets it, so one page
        /// instance shows the alert at most once.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// True between OnDisappearing and the next OnAppearing. The constructor attaches the
        /// handlers for the first appearance, so OnAppearing reattaches them only after a pause.
        /// </summary>
        private bool _paused;

        public CumulativeH2OGraph()
        {
            // Not awaited, so InitializeComponent and the chart setup run while the subscription
            // is still in progress.
            App.ManagementWaterDaylogData.Subscribe().ConfigureAwait(false);
            InitializeComponent();
            // Registers the day-log model with the XAML house selector, which exists only after
            // InitializeComponent.
            HouseSelector.BaseDataModels.Add(App.ManagementWaterDaylogData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            
            SetChartSeriesProperties();
            TeeChartView.Chart = _tChart1;

            // HeadingText is set on the shared model, and the page reads it through its binding
            // context.
            App.ManagementWaterDaylogData.HeadingText = AppResources.Management_Water_Graph_Title;

            BindingContext = App.ManagementWaterDaylogData;
            
            // These handlers are detached in OnDisappearing and reattached in OnAppearing when
            // the page is shown again.
            App.ManagementWaterDaylogData.CollectionChanged += ManagementWaterDaylogData_CollectionChanged;
            // The loading started above may have finished before the handler was attached: show what it brought.
            DaylogDataChanged();
            App.ManagementWaterDaylogData.HouseDataChanged += HouseChanged;
            
        }

        /// <summary>
        /// Every HouseDataChanged event leads here, and the event data is not inspected.
        /// </summary>
        private void HouseChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The check and the set both run in actions queued onto the main thread, one after
                // another. So any event queued after the first finds the flag already set.
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }

            });
        }

        /// <summary>
        /// Pops the page only after OK is tapped. Being async void, it passes no exception back to
        /// HouseChanged.
        /// </summary>
        private async void AlertMessage()
        {
            string alertMessage = "You have switched from a CT3 to a CT2. You will be taken back to Water Management.";

            await DisplayAlert("Alert", alertMessage, AppResources.GenericPopup_OkButtonText);
            await Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_paused)
            {
                _paused = false;
                App.ManagementWaterDaylogData.CollectionChanged += ManagementWaterDaylogData_CollectionChanged;
                App.ManagementWaterDaylogData.HouseDataChanged += HouseChanged;
                // The handlers are attached before the subscription restarts, so collection
                // changes it causes reach this page.
                App.ManagementWaterDaylogData.Subscribe().ConfigureAwait(false);
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _paused = true;
            // Unsubscribe is not awaited, and the handlers are detached straight after while it
            // may still be running.
            App.ManagementWaterDaylogData.Unsubscribe().ConfigureAwait(false);
            App.ManagementWaterDaylogData.CollectionChanged -= ManagementWaterDaylogData_CollectionChanged;
            App.ManagementWaterDaylogData.HouseDataChanged -= HouseChanged;
        }

        private void ManagementWaterDaylogData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // The catch covers only queuing the call. An exception thrown inside
                // DaylogDataChanged happens later on the main thread and is not caught here.
                Device.BeginInvokeOnMainThread(DaylogDataChanged);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds the whole series: it clears it, keeps non-null entries whose IsValid is true,
        /// then adds them from last to first. With valid items [A, B, C] the series receives C, B,
        /// A. With none it stays empty and the chart redraws blank. The constructor calls it
        /// directly, and collection changes queue it onto the main thread.
        /// </summary>
        private void DaylogDataChanged()
        {
            _waterSeries.Clear();
     
            var validItems = new List<ManagementDayLogEntry>();
            foreach (var i in App.ManagementWaterDaylogData.WaterDaylogData)
            {
                if (i != null && i.IsValid)
                {
                    validItems.Add(i);
                }
            }

            for (int i = validItems.Count - 1; i >= 0; i--)
            {
                var currentItem = validItems[i];
                // X is the entry's ActualTime, read as a date because XValues.DateTime is set. Y
                // is its Value.
                _waterSeries.Add(currentItem.ActualTime, currentItem.Value);
            }

            // Requests a redraw so the rebuilt series is shown.
            _tChart1.Invalidate();
        }


        private void SetChartSeriesProperties()
        {

            // A blue line of width 2 with no point marks, and one colour for all points.
            var line = new Line();
            line.Color = Color.Blue;
            line.Marks.Visible = false;
            line.ColorEach = false;
            line.XValues.DateTime = true;
            line.LinePen.Width = 2;
            _waterSeries = line;
            _tChart1.Series.Add(_waterSeries);
            // Values go on the left axis and times on the bottom axis.
            _waterSeries.VertAxis = VerticalAxis.Left;
            _waterSeries.HorizAxis = HorizontalAxis.Bottom;

        }
        private void SetChartPanelProperties()
        {
            _tChart1 = new Steema.TeeChart.Chart { Panel = { Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea, BevelInner = BevelStyles.None, BevelOuter = BevelStyles.None } };

            // iOS gets white, opaque walls and a white, opaque panel. Other platforms use the
            // defined panel colour.
            if (Device.RuntimePlatform == "iOS")
            {
                _tChart1.Walls.Back.Color = Color.White;
                _tChart1.Walls.Bottom.Color = Color.White;
                _tChart1.Walls.Left.Color = Color.White;
                _tChart1.Walls.Right.Color = Color.White;
                _tChart1.Walls.Back.Transparent = false;
                _tChart1.Walls.Bottom.Transparent = false;
                _tChart1.Walls.Left.Transparent = false;
                _tChart1.Walls.Right.Transparent = false;
                _tChart1.Panel.Color = Color.White;
                _tChart1.Panel.Transparent = false;
            }
            else
            {
                _tChart1.Panel.Transparent = false;
                _tChart1.Panel.Transparency = 100;
                _tChart1.Panel.Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea;
                _tChart1.Panel.Gradient.Visible = false;
            }
            _tChart1.Panel.BevelInner = BevelStyles.None;
            _tChart1.Panel.BevelOuter = BevelStyles.None;
            _tChart1.Header.Visible = false;
            _tChart1.Zoom.Allow = false;

            _tChart1.Walls.View3D = false;
            _tChart1.Aspect.View3D = false;
            _tChart1.Aspect.Orthogonal = false;
        }
        private void SetChartLegendProperties()
        {
            _tChart1.Legend.Visible = false;
        }
        private void SetChartAxesProperties()
        {
             //NOTE: Time axis
            var bottomAxis = _tChart1.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;
            
            // Time labels step six hours, a value Utils.GetDateTimeStep converts for the axis.
            bottomAxis.Increment = Utils.GetDateTimeStep(DateTimeSteps.SixHours);

            bottomAxis.Labels.ExactDateTime = true;
            // The clock setting picks the label form: a quarter past two in the afternoon shows as
            // 14:15 in 24-hour mode and as 02:15 PM otherwise.
            bottomAxis.Labels.DateTimeFormat = ((ClockType)UnitConverter.CurrentClockType == ClockType.TwentyFourHour) ? "H:mm"
                : "hh:mm tt";
            bottomAxis.Labels.Separation = 0;
            bottomAxis.LabelsOnAxis = true;
            bottomAxis.FixedLabelSize = true;

            var leftAxis = _tChart1.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            // Value labels show one decimal place, so 12.34 reads as 12.3.
            leftAxis.Labels.ValueFormat = "0.0";
            leftAxis.Increment = 1;
            leftAxis.Title.Visible = false;
            // An offset of 2 at both ends keeps the lowest and highest points off the edge of the
            // plot.
            leftAxis.MinimumOffset = 2;
            leftAxis.MaximumOffset = 2;
            leftAxis.FixedLabelSize = false;

            // Only the left value axis and the bottom time axis are shown.
            _tChart1.Axes.Right.Visible = false;
        }
    }
}
