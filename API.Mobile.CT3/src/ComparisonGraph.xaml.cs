/*
 * Shows water day-log readings as a blue line over time. The page builds the chart and its series
 * itself, then hands both to the shared comparison-graph model. When the selected house becomes a
 * CT2, it alerts the user and leaves the page. The constructor builds the chart before
 * InitializeComponent, then wires the model and attaches the day-log and house-change handlers.
 * OnDisappearing detaches them and unsubscribes, and OnAppearing reattaches them only after such a
 * pause, so no handler is attached twice. On each collection change the model clears the series on
 * the main thread and the page refills it.
 */
using System;
using API.Mobile.CT3.Resx;
using Color=Xamarin.Forms.Color;

using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Xamarin.Essentials;
using Xamarin.Forms;
using Device=Xamarin.Forms.Device;
using Newtonsoft.Json.Bson;
using API.Mobile.CT3.Model;


using API.Mobile.CT3.Model.Management;
using API.Mobile.CT3.App_Screens.Controls;

namespace API.Mobile.CT3
{
    public partial class ComparisonGraph : BasePage
    {
        /// <summary>
        /// Created by SetChartPanelProperties. The legend, axes and series setup methods and the
        /// comparison-graph model all work on this same instance.
        /// </summary>
        private Steema.TeeChart.Chart _tChart1;
        /// <summary>
        /// The only series on the chart. The model receives it as WaterSeries, and
        /// ManagementWaterDaylogData_CollectionChanged fills it.
        /// </summary>
        private Steema.TeeChart.Styles.Series _waterSeries;
#pragma warning disable 169
        private string leftAxisLabel;
#pragma warning restore 169
        /// <summary>
        /// Set when the CT2 alert is queued. Nothing in this class resets it, so one page instance
        /// shows the alert at most once.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// True between OnDisappearing and the next OnAppearing. On the first appearance it is
        /// false, because the constructor has already attached the handlers, so OnAppearing skips
        /// reattaching them.
        /// </summary>
        private bool _paused;
        

        public ComparisonGraph()
        {
            // SetChartPanelProperties must run first, because it creates _tChart1, which the
            // legend, axes and series methods dereference.
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
            leftAxisLabel = UnitConverter.CurrentVolumeUnitText;
            // TeeChartView, HouseSelector and DisconnectView come from the XAML, so they can only
            // be used after InitializeComponent.
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            TeeChartView.Chart = _tChart1;
            Title = AppResources.Management_Water_ComparisonGraph_Title;
            // The page's chart and series are the model's, which clears and redraws them.
            App.ManagementComparisonGraphData.ComparisonGraphModel = _tChart1;
            App.ManagementComparisonGraphData.WaterSeries = _waterSeries;
            // The chart asks the model's handler for its axes rectangle whenever that event is
            // raised.
            _tChart1.GetAxesChartRect += App.ManagementComparisonGraphData.ComparisonGraphChartModel_GetAxesChartRect;
            BindingContext = App.ManagementComparisonGraphData;
            App.ManagementWaterDaylogData.CollectionChanged += ManagementWaterDaylogData_CollectionChanged;
            // The returned task is not awaited, so the constructor carries on while the
            // subscription is still completing.
            App.ManagementWaterDaylogData.Subscribe().ConfigureAwait(false);
            // These handlers are removed in OnDisappearing and added again in OnAppearing when the
            // page is shown again.
            App.GatewayModel.HouseChanged += GatewayModel_HouseChanged;
        }

        private void GatewayModel_HouseChanged(object sender, HouseChangedEventArgs e)
        {
            // The alert only fires when the new house is a CT2. _alreadyCalled keeps further
            // change events from stacking alerts and pops while the first one is still open.
            if (e.NewHouse.Type == HouseType.CT2 && !_alreadyCalled)
            {
                // DisplayAlert and PopAsync act on the UI, so the flag and the alert are queued
                // together onto the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    _alreadyCalled = true;
                    AlertMessage();
                });

            }
        }

        /// <summary>
        /// Waits for the user to tap OK before popping the page. Being async void, it passes no
        /// exception back to the event handler that started it.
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
            // Runs on every appearance, including the first. The handlers below are reattached
            // only after an OnDisappearing.
            App.ManagementComparisonGraphData.AddEventChanges();
            if (_paused)
            {
                _paused = false;
                App.ManagementWaterDaylogData.CollectionChanged += ManagementWaterDaylogData_CollectionChanged;
                App.ManagementWaterDaylogData.Subscribe().ConfigureAwait(false);
                App.GatewayModel.HouseChanged += GatewayModel_HouseChanged;
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Marks the page as paused, so the next OnAppearing reattaches exactly what is removed
            // below.
            _paused = true;
            App.GatewayModel.HouseChanged -= GatewayModel_HouseChanged;
            // Pairs with AddEventChanges in OnAppearing.
            App.ManagementComparisonGraphData.RemoveEventChanges();
            App.ManagementWaterDaylogData.CollectionChanged -= ManagementWaterDaylogData_CollectionChanged;
            App.ManagementWaterDaylogData.Unsubscribe().ConfigureAwait(false);
        }

        // The model clears the series; the day log's valid entries are then added oldest first.
        private void ManagementWaterDaylogData_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Collection events can come from any thread. The clear, refill and redraw are queued
            // together onto the main thread, where the chart view lives.
            Device.BeginInvokeOnMainThread(() =>
            {
                App.ManagementComparisonGraphData.ComparisonGraphChanged();
                var entries = App.ManagementWaterDaylogData.WaterDaylogData;
                // Walks the list backwards, so entries [C, B, A] at indices 0, 1 and 2 are added
                // as A, B, C. Null entries and entries with IsValid false are skipped, and an
                // empty list leaves the series empty.
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    if (entries[i] != null && entries[i].IsValid)
                    {
                        // X is the entry's ActualTime, read as a date because XValues.DateTime is
                        // set. Y is its Value.
                        _waterSeries.Add(entries[i].ActualTime, entries[i].Value);
                    }
                }
                // Requests a redraw so the refilled series is shown.
                _tChart1.Invalidate();
            });
        }

        private void SetChartSeriesProperties()
        {

            // A blue line of width 2 with no point marks. ColorEach false keeps every point in the
            // series colour.
            var line = new Line();
            line.Color = Color.Blue;
            line.Marks.Visible = false;
            line.ColorEach = false;
            line.XValues.DateTime = true;
            line.LinePen.Width = 2;
            _waterSeries = line;
            // The series is added to the chart before its axes are set: values go on the left axis
            // and times on the bottom axis.
            _tChart1.Series.Add(_waterSeries);
            _waterSeries.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Left;
            _waterSeries.HorizAxis = Steema.TeeChart.Styles.HorizontalAxis.Bottom;

        }
        private void SetChartPanelProperties()
        {
            _tChart1 = new Steema.TeeChart.Chart { Panel = { Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea, BevelInner = BevelStyles.None, BevelOuter = BevelStyles.None } };

            // iOS gets white, opaque walls and a white, opaque panel. Other platforms keep the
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
            _tChart1.Panel.Gradient.Visible = false;
            _tChart1.Panel.BevelInner = BevelStyles.None;
            _tChart1.Panel.BevelOuter = BevelStyles.None;
            _tChart1.Header.Visible = false;
            _tChart1.Zoom.Allow = false;

            _tChart1.Walls.View3D = false;
            _tChart1.Aspect.View3D = false;
            _tChart1.Aspect.Orthogonal = false;
            // Runs after the platform branch, so the back wall ends up transparent on iOS as well,
            // replacing the earlier Transparent = false.
            _tChart1.Walls.Back.Transparent = true;
        }
        private void SetChartLegendProperties()
        {
            _tChart1.Legend.Visible = false;
        }
        private void SetChartAxesProperties()
        {
            var axisFont = new ChartFont { Size = 16, Bold = false };
            axisFont.Color = Color.Black;
            
            var axisTitleFont = new ChartFont { Size = 16.0, Bold = true };
            axisTitleFont.Color = Color.Black;
            
            // Despite its name, yaxis holds the bottom axis, which carries the series' date X
            // values. Its range follows the data automatically.
            var yaxis = _tChart1.Axes.Bottom;
            yaxis.Visible = true;
            yaxis.Automatic = true;
            yaxis.AutomaticMaximum = true;
            yaxis.AutomaticMinimum = true;

            // Despite its name, xaxis holds the left axis, which carries the values.
            var xaxis = _tChart1.Axes.Left;

            xaxis.Visible = true;
            xaxis.Automatic = true;
            // Labels show one decimal place, so 12.34 reads as 12.3. Increment 1 keeps labels at
            // least one unit apart.
            xaxis.Labels.ValueFormat = "0.0";
            xaxis.Increment = 1;
            xaxis.Title.Visible = false;
            // An offset of 2 at both ends keeps the lowest and highest points off the edge of the
            // plot.
            xaxis.MinimumOffset = 2;
            xaxis.MaximumOffset = 2;
        }
    }
}
