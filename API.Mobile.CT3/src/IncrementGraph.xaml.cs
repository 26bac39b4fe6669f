/*
 * Plots the shared water increment data as a blue line over time, with time labels that carry the
 * month and day. When the increment model reports a house change, the page shows an alert and pops
 * back. The constructor starts the range subscription, builds and binds the chart, attaches the
 * collection handler and draws once from whatever has already loaded. OnDisappearing unsubscribes
 * and detaches the handlers, and OnAppearing reverses that only after such a pause. Each change
 * rebuilds the series from the whole list in IncrementDataChanged on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

using Newtonsoft.Json.Bson;

using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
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


namespace API.Mobile.CT3
{
    public partial class IncrementGraph : BasePage
    {

        /// <summary>
        /// Created in SetChartPanelProperties, before the legend, axes and series methods use it.
        /// </summary>
        private Steema.TeeChart.Chart _tChart1;
        private Steema.TeeChart.Styles.Series _waterSeries;
        /// <summary>
        /// Set when the alert is first queued. Nothing in this class resets it, so one page
        /// instance shows the alert at most once.
        /// </summary>
        private bool _alreadyCalled;
        /// <summary>
        /// True between OnDisappearing and the next OnAppearing. This lets OnAppearing skip
        /// reattaching on the first appearance, when the constructor has already done it.
        /// </summary>
        private bool _paused;

        public IncrementGraph()
        {
            // Not awaited, so the page is built while the range subscription is still in progress.
            App.ManagementWaterIncrementData.SubscribeRanges().ConfigureAwait(false);
            InitializeComponent();
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
            TeeChartView.Chart = _tChart1;

            // The heading goes on the shared increment model, which the page then binds to.
            App.ManagementWaterIncrementData.HeadingText = AppResources.Management_Water_IncrementGraph_Title;

            BindingContext = App.ManagementWaterIncrementData;

            // These handlers are detached in OnDisappearing and reattached in OnAppearing when
            // the page is shown again.
            App.ManagementWaterIncrementData.CollectionChanged += ManagementWaterIncrementData_CollectionChanged;
            // The loading started above may have finished before the handler was attached: show what it brought.
            IncrementDataChanged();
            App.ManagementWaterIncrementData.HouseDataChanged += HouseChanged;
        }
        /// <summary>
        /// Reacts to any HouseDataChanged event without looking at its data.
        /// </summary>
        private void HouseChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The check and the set both happen in actions run one at a time on the main
                // thread. So events queued after the first find the flag already set.
                if (!_alreadyCalled)
                {
                    _alreadyCalled = true;
                    AlertMessage();
                }

            });
        }

        /// <summary>
        /// Pops the page only after OK is tapped. Being async void, it passes no failure back to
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
                // Restarts the range subscription that OnDisappearing stopped.
                App.ManagementWaterIncrementData.SubscribeRanges().ConfigureAwait(false);
                App.ManagementWaterIncrementData.CollectionChanged += ManagementWaterIncrementData_CollectionChanged;
                App.ManagementWaterIncrementData.HouseDataChanged += HouseChanged;
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _paused = true;
            // Stops the range subscription without awaiting it, then detaches the handlers.
            App.ManagementWaterIncrementData.UnsubscribeRanges().ConfigureAwait(false);
            App.ManagementWaterIncrementData.CollectionChanged -= ManagementWaterIncrementData_CollectionChanged;
            App.ManagementWaterIncrementData.HouseDataChanged -= HouseChanged;
        }
        private void ManagementWaterIncrementData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                // The catch covers only queuing the call. An exception inside IncrementDataChanged
                // is raised later on the main thread.
                Device.BeginInvokeOnMainThread(IncrementDataChanged);
            }
            catch
            {

            }


        }
        /// <summary>
        /// Clears the series, keeps non-null entries with Time greater than zero, and adds them
        /// from last to first. For kept entries [A, B, C] the series gets C, B, A. An entry with
        /// Time 0 is dropped, and an empty list leaves an empty, redrawn chart. The constructor
        /// also calls it directly.
        /// </summary>
        private void IncrementDataChanged()
        {

            _waterSeries.Clear();
            var validItems = new List<ManagementIncrementEntry>();
            foreach (var i in App.ManagementWaterIncrementData.WaterIncrementData)
            {
                if (i != null && i.Time > 0)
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
            var bottomAxis = _tChart1.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;

            // Time labels step fifteen minutes, a value Utils.GetDateTimeStep converts for the
            // axis.
            bottomAxis.Increment = Utils.GetDateTimeStep(DateTimeSteps.FifteenMinutes);

            bottomAxis.Labels.ExactDateTime = true;
            // Labels show month/day followed by the time. The time is in 24-hour form, or 12-hour
            // form with AM/PM, depending on the clock setting.
            bottomAxis.Labels.DateTimeFormat = (UnitConverter.CurrentClockType == ClockType.TwentyFourHour) ? "M/d H:mm"
                : "M/d hh:mm tt";
            bottomAxis.Labels.Separation = 0;
            bottomAxis.LabelsOnAxis = true;
            bottomAxis.FixedLabelSize = true;

            // Despite its name, xaxis holds the left, value axis. Its labels show one decimal
            // place, at least 1 apart, with an offset of 2 at each end.
            var xaxis = _tChart1.Axes.Left;

            xaxis.Visible = true;
            xaxis.Automatic = true;
            xaxis.Labels.ValueFormat = "0.0";
            xaxis.Increment = 1;
            xaxis.Title.Visible = false;
            xaxis.MinimumOffset = 2;
            xaxis.MaximumOffset = 2;
            xaxis.FixedLabelSize = true;
            // Only the left value axis and the bottom time axis are shown.
            _tChart1.Axes.Right.Visible = false;
        }



    }
}
