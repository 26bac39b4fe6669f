/*
 * Shows a water flow alarm curve as a chart made of a low and a high limit band and two marker
 * lines, and lets the user change the curve's active flag and day number. The constructor
 * subscribes the shared App.CurvesWaterflowAlarmData model, binds the page to it, builds the chart
 * and starts a one-second timer. Event handlers only set the _seriesChanged and
 * _markerSeriesChanged flags; Callback reads those flags on each tick, reloads the matching series
 * from the model and redraws. OnDisappearing sets _disposed so the next tick ends the timer, and
 * OnAppearing starts a new timer with both flags set. Switch and day changes are written to the
 * model and sent for the current house or, after a server version check, optionally for all
 * houses.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public partial class CurvesWaterflowAlarm : BasePage
    {
        /// <summary>
        /// Set while the page is hidden; when Callback sees it, it returns false, which ends the
        /// Device timer.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Set only by the tick that ended the timer, so OnAppearing starts a new timer only when
        /// none is running and never runs two side by side.
        /// </summary>
        private bool _timerStopped = false;
        /// <summary>
        /// Stays true until a tick finds at least one point in either limit series; while it is
        /// true, every tick reloads all four series.
        /// </summary>
        private bool _firstTimeCalled = true;
        /// <summary>
        /// Both change flags are set by event handlers and read and cleared by Callback.
        /// </summary>
        private bool _seriesChanged = false;
        private bool _markerSeriesChanged = false;
        /// <summary>
        /// These Line instances are replaced in SetChartSeriesProperties; only the replacements are
        /// added to the chart.
        /// </summary>
        private Series _lowSeries = new Line();
        private Series _highSeries = new Line();
        private Series _markerSeries = new Line();
        private Series _markerSeries2 = new Line();
        private CurvesWaterflowAlarmEntry _currentItem = null;
        private Chart _tChart1;

        public CurvesWaterflowAlarm()
        {
            // Subscribe is started without being awaited, so the page is built before any data
            // arrives; the timer keeps polling until data appears.
            App.CurvesWaterflowAlarmData.Subscribe().ConfigureAwait(false);

            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.CurvesWaterflowAlarmData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            BPNumberLabel.Text = "";
            CurveActiveLabel.Text = AppResources.Curves_WaterFlowAlarm_CurveActiveText;
            BPDayLabel.Text = AppResources.Curves_WaterFlowAlarm_WaterFlowDayText;
            BPHighTextLabel.Text = AppResources.Curves_WaterFlowAlarm_WaterFlowHighText;
            BPLowTextLabel.Text = AppResources.Curves_WaterFlowAlarm_WaterFlowLowText;

            LowText.Text = AppResources.Curves_WaterFlowAlarm_WaterFlowLowText;
            HighText.Text = AppResources.Curves_WaterFlowAlarm_WaterFlowHighText;
            DayText.Text = AppResources.Curves_WaterFlowAlarm_WaterFlowDayText;
            App.CurvesWaterflowAlarmData.HeadingText = AppResources.Curves_WaterFlowAlarm_Title;

            BindingContext = App.CurvesWaterflowAlarmData;

            // These clear the initial Line instances, which SetChartSeriesProperties then
            // replaces.
            _lowSeries.Clear();
            _highSeries.Clear();
            _markerSeries.Clear();
            _markerSeries2.Clear();
            // SetChartPanelProperties creates _tChart1, so it must run before the other three
            // setup methods, which all configure that chart.
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();

            TeeChartView.Chart = _tChart1;
            TeeChartView.HeightRequest = 200;

            // Callback keeps the timer running by returning true and stops it by returning false.
            Device.StartTimer(TimeSpan.FromMilliseconds(1000), Callback);
        }

        protected override void OnAppearing()
        {
            // Handlers are attached here and detached in OnDisappearing, so they are active only
            // while the page is shown.
            waterflowAlarmEntriesList.PropertyChanged += CurvesSeriesData_Changed;
            SetDayEntry.PropertyChanged += CurvesMarkerData_Changed;
            waterflowAlarmEntriesList.ItemSelected += OnListSelection;
            SetDayEntry.Completed += SetDayEntry_Completed;
            SetCurveActiveSwitch.Toggled += SetActiveOnChanged;
            _disposed = false;
            // A hidden page that reappears before the next tick keeps its running timer. Otherwise
            // both flags are set so the first new tick reloads the limits and the markers.
            if (_timerStopped)
            {
                _timerStopped = false;
                _seriesChanged = true;
                _markerSeriesChanged = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(1000), Callback);
            }
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            waterflowAlarmEntriesList.PropertyChanged -= CurvesSeriesData_Changed;
            SetDayEntry.PropertyChanged -= CurvesMarkerData_Changed;
            waterflowAlarmEntriesList.ItemSelected -= OnListSelection;
            SetDayEntry.Completed -= SetDayEntry_Completed;
            SetCurveActiveSwitch.Toggled -= SetActiveOnChanged;
            // Unsubscribe is started without being awaited.
            App.CurvesWaterflowAlarmData.Unsubscribe().ConfigureAwait(false);

            // Stops the chart timer on its next tick. OnAppearing adds the handlers again, resets
            // this flag and restarts the timer if it has stopped.
            _disposed = true;
            base.OnDisappearing();
        }

        private async void SetActiveOnChanged(object sender, ToggledEventArgs e)
        {
            // Acts only when the switch differs from the stored value, which also skips the
            // Toggled event raised when the default branch puts the switch back.
            if (App.CurvesWaterflowAlarmData.CurveActive.GetValue() != App.CurvesWaterflowAlarmData.CurveActiveUI)
            {
                string option;
                try
                {
                    if ((App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0)) is Version version &&
                        version.Major >= 3 &&
                        version.Revision > 316)
                    {
                        // The result is the text of the tapped button; Cancel or any other result
                        // goes to the default branch.
                        option = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        option = "Current House";
                    }
                }
                catch
                {
                    option = "Current House";
                }
                switch (option)
                {
                    case "Current House":
                        App.CurvesWaterflowAlarmData.CurveActive.SetValue(SetCurveActiveSwitch.IsToggled);
                        // The SendData argument is false for the current house and true for all
                        // houses.
                        await App.CurvesWaterflowAlarmData.CurveActive.SendData(false);
                        break;
                    case "All Houses":
                        App.CurvesWaterflowAlarmData.CurveActive.SetValue(SetCurveActiveSwitch.IsToggled);
                        await App.CurvesWaterflowAlarmData.CurveActive.SendData(true);
                        break;
                    default:
                        // Puts the switch back to the stored value when nothing was sent.
                        SetCurveActiveSwitch.IsToggled = App.CurvesWaterflowAlarmData.CurveActive.GetValue();
                        break;
                }
            }
        }

        private async void SetDayEntry_Completed(object sender, EventArgs e)
        {
            // Empty or non-numeric text leaves the entry as it is and sends nothing.
            if (string.IsNullOrEmpty(SetDayEntry.Text))
            {
                return;
            }
            if (!int.TryParse(SetDayEntry.Text, out int dayNumber))
            {
                return;
            }
            string option;
            try
            {
                if ((App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0)) is Version version &&
                    version.Major >= 3 &&
                    version.Revision > 316)
                {
                    option = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                }
                else
                {
                    option = "Current House";
                }
            }
            catch
            {
                option = "Current House";
            }
            // This switch has no default branch, so Cancel sends nothing but still clears the
            // entry and flags the markers.
            switch (option)
            {
                case "Current House":
                    // Text that is not a whole number in Int32 range was rejected above.
                    App.CurvesWaterflowAlarmData.DayNumber.SetValue(dayNumber);
                    await App.CurvesWaterflowAlarmData.DayNumber.SendData(false);
                    break;
                case "All Houses":
                    App.CurvesWaterflowAlarmData.DayNumber.SetValue(dayNumber);
                    await App.CurvesWaterflowAlarmData.DayNumber.SendData(true);
                    break;
            }
            SetDayEntry.Text = "";
            // The next tick redraws the day marker from DayNumber.
            _markerSeriesChanged = true;
        }

        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Setting SelectedItem to null at the end raises ItemSelected again; this check
            // ignores that second call.
            if (waterflowAlarmEntriesList.SelectedItem != null)
            {
                // The selected item must be a CurvesWaterflowAlarmEntry, or this cast throws.
                _currentItem = (CurvesWaterflowAlarmEntry)e.SelectedItem;
                Editor.Data = _currentItem;
                Editor.IsVisible = true;
                // The next tick reloads both limit series from the model.
                _seriesChanged = true;
            }
            waterflowAlarmEntriesList.SelectedItem = null;
        }

        private void SetChartPanelProperties()
        {
            _tChart1 = new Chart();
            // On iOS the walls and panel are plain opaque white; on other platforms the panel uses
            // the PanelArea colour and has no gradient.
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
        }

        private void SetChartLegendProperties()
        {
            LegendSymbol symbol = new LegendSymbol(_tChart1.Legend)
            {
                Continous = true,
                Width = 50
            };
            _tChart1.Legend.Alignment = LegendAlignments.Left;
            _tChart1.Legend.MaxNumRows = 1;
            _tChart1.Legend.Brush.Color = Color.Transparent;
            _tChart1.Legend.Font.Color = Color.Black;
            _tChart1.Legend.LegendStyle = LegendStyles.Auto;
            _tChart1.Legend.Symbol = symbol;
            _tChart1.Legend.Visible = true;
            _tChart1.Legend.ResizeChart = true;
            _tChart1.Legend.Shadow.Visible = false;
            _tChart1.Legend.Pen.Visible = false;
            _tChart1.Legend.Transparent = true;
            // With CustomPosition on, the Top and Left values below place the legend at fixed
            // offsets inside the chart.
            _tChart1.Legend.CustomPosition = true;
            _tChart1.Legend.Top = 20;
            _tChart1.Legend.Left = 50;
            _tChart1.Legend.Font.Bold = true;
            _tChart1.Walls.View3D = false;
            _tChart1.Legend.Bevel.Inner = BevelStyles.None;
            _tChart1.Legend.Bevel.Outer = BevelStyles.None;
            _tChart1.Aspect.View3D = false;
            _tChart1.Aspect.Orthogonal = false;
        }

        private void SetChartAxesProperties()
        {
            ChartFont chartFont = new ChartFont
            {
                Color = Color.Black,
                Size = 16,
                Bold = false
            };
            Axis bottomAxis = _tChart1.Axes.Bottom;
            bottomAxis.Visible = true;
            // Turning off automatic scaling on the bottom axis means its minimum and maximum come
            // only from the first timer tick that finds data.
            bottomAxis.Automatic = false;
            bottomAxis.Labels.Font = chartFont;
            Axis leftAxis = _tChart1.Axes.Left;
            leftAxis.Visible = true;
            // The left axis always starts at 0, and only its maximum follows the data.
            leftAxis.Automatic = false;
            leftAxis.AutomaticMinimum = false;
            leftAxis.AutomaticMaximum = true;
            leftAxis.Minimum = 0;
            leftAxis.Labels.Font = chartFont;
        }

        private void SetChartSeriesProperties()
        {
            // The low series is a transparent area, so nothing is drawn below the low curve.
            _lowSeries = new Area();
            _tChart1.Series.Add(_lowSeries);
            _lowSeries.Title = "";
            _lowSeries.ShowInLegend = false;
            _lowSeries.Color = Color.Transparent;

            // The high area is stacked on the series before it, so its green fill is drawn on top
            // of the low values, not from zero.
            _highSeries = new Area() { Stacked = CustomStack.Stack };
            _tChart1.Series.Add(_highSeries);
            _highSeries.Color = Color.Green;
            _highSeries.Title = "";

            // This red series draws the vertical day marker and has no legend entry.
            Line markerLine = new Line();
            markerLine.LinePen.Width = 6;
            _markerSeries = markerLine;
            _tChart1.Series.Add(_markerSeries);
            _markerSeries.ShowInLegend = false;
            _markerSeries.Color = Color.Red;

            // This yellow series draws the horizontal flow rate line and, unlike the red marker,
            // keeps its legend entry.
            Line markerLine2 = new Line();
            markerLine2.LinePen.Width = 6;
            _markerSeries2 = markerLine2;
            _tChart1.Series.Add(_markerSeries2);
            _markerSeries2.Color = Color.Yellow;
        }

        private bool Callback()
        {
            if (_disposed)
            {
                _timerStopped = true;
                return false;
            }

            var shouldRefreshChart = false;

            // Until data has arrived, each tick loads both limit series and both markers and fixes
            // the bottom axis range. Later ticks only redraw the parts flagged as changed, and only
            // those, and the tick that first finds data, trigger an Invalidate.
            if (_firstTimeCalled)
            {
                _highSeries.Clear();
                _highSeries.AssignValues(App.CurvesWaterflowAlarmData.HighSeries);
                _lowSeries.Clear();
                _lowSeries.AssignValues(App.CurvesWaterflowAlarmData.LowSeries);
                // The bottom axis is not automatic, so its range is taken once from the data. For
                // example, low points on days 0 to 49 and high points on days 1 to 56 give an axis
                // from 0 to 56. Data loaded after the first data has arrived does not widen it.
                _tChart1.Axes.Bottom.Minimum = Math.Min(_lowSeries.MinXValue(), _highSeries.MinXValue());
                _tChart1.Axes.Bottom.Maximum = Math.Max(_lowSeries.MaxXValue(), _highSeries.MaxXValue());
                _markerSeries.Clear();
                // Draws a vertical line at the day number. For day 21, the points are (21, top of
                // the left axis) and (21, 0).
                _markerSeries.Add(App.CurvesWaterflowAlarmData.DayNumber.GetValue(), _tChart1.Axes.Left.MaxYValue);
                _markerSeries.Add(App.CurvesWaterflowAlarmData.DayNumber.GetValue(), 0);
                _markerSeries2.Clear();
                // Draws a horizontal line at UnitWaterFlowRate, from x = 0 to the bottom axis
                // MaxXValue.
                _markerSeries2.Add(0, App.CurvesWaterflowAlarmData.UnitWaterFlowRate);
                _markerSeries2.Add(_tChart1.Axes.Bottom.MaxXValue, App.CurvesWaterflowAlarmData.UnitWaterFlowRate);
                // While both limit series are empty, _firstTimeCalled stays true and nothing is
                // invalidated, so the next tick tries again.
                if (_lowSeries.Count > 0 || _highSeries.Count > 0)
                {
                    _firstTimeCalled = false;
                    shouldRefreshChart = true;
                }
            }
            else
            {
                // The markers are rebuilt before the limit series within a tick, so they use axis
                // values from before any reload in that same tick.
                if (_markerSeriesChanged)
                {
                    _markerSeries.Clear();
                    _markerSeries.Add(App.CurvesWaterflowAlarmData.DayNumber.GetValue(), _tChart1.Axes.Left.MaxYValue);
                    _markerSeries.Add(App.CurvesWaterflowAlarmData.DayNumber.GetValue(), 0);
                    _markerSeries2.Clear();
                    _markerSeries2.Add(0, App.CurvesWaterflowAlarmData.UnitWaterFlowRate);
                    _markerSeries2.Add(_tChart1.Axes.Bottom.MaxXValue, App.CurvesWaterflowAlarmData.UnitWaterFlowRate);
                    shouldRefreshChart = true;
                    _markerSeriesChanged = false;
                }
                if (_seriesChanged)
                {
                    _highSeries.Clear();
                    _highSeries.AssignValues(App.CurvesWaterflowAlarmData.HighSeries);
                    _lowSeries.Clear();
                    _lowSeries.AssignValues(App.CurvesWaterflowAlarmData.LowSeries);
                    shouldRefreshChart = true;
                    _seriesChanged = false;
                }
            }
            if (!shouldRefreshChart)
            {
                return true;
            }

            // Any exception from Invalidate is caught, so the tick still returns true and the
            // timer keeps running.
            try
            {
                _tChart1.Invalidate();
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Any property change on the list sets this flag, not only changes to its data.
        /// </summary>
        private void CurvesSeriesData_Changed(object sender, EventArgs e)
        {
            _seriesChanged = true;
        }

        /// <summary>
        /// Any property change on the day entry, including typing, sets this flag.
        /// </summary>
        private void CurvesMarkerData_Changed(object sender, EventArgs e)
        {
            _markerSeriesChanged = true;
        }
    }
}
