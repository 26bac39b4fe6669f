/*
 * Shows the minimum ventilation timer curve as a chart and lets the user switch the curve on or
 * off and set the timer day. Everything reads from and writes to the shared
 * App.CurvesMinimumVentilationTimerData model. The model's change events only raise flags, and a
 * timer callback started in the constructor checks those flags every 3 seconds and rebuilds the
 * affected series. Changes the user makes are sent to the current house, or to all houses when the
 * gateway version allows it and the user picks that option. When the page disappears it
 * unsubscribes and sets _disposed, which ends the timer loop.
 */
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Resx;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace API.Mobile.CT3
{
    public partial class CurvesMinVentilation : BasePage
    {
        /// <summary>
        /// True until the first timer tick, which loads both area series, sets the bottom axis
        /// range and draws the marker; later ticks only rebuild what a flag marks as changed.
        /// </summary>
        private bool _firstTimeCalled = true;
        private Steema.TeeChart.Styles.Series _onSeries = new Steema.TeeChart.Styles.Area();
        private Steema.TeeChart.Styles.Series _offSeries = new Steema.TeeChart.Styles.Area();
        private Steema.TeeChart.Styles.Series _markerSeries = new Steema.TeeChart.Styles.Line();

        /// <summary>
        /// Set by CurvesSeriesData_Changed and cleared by Callback once the on/off series have been
        /// reloaded.
        /// </summary>
        private bool _seriesChanged;
        /// <summary>
        /// Set by the marker event and after a timer day is entered, and cleared by Callback once
        /// the marker line has been redrawn.
        /// </summary>
        private bool _markerSeriesChanged;
        /// <summary>
        /// Once true, Callback returns false, which stops the repeating Device.StartTimer loop.
        /// </summary>
        private bool _disposed;
        private Chart _tChart1;

        public CurvesMinVentilation()
        {
            InitializeComponent();

            // SetChartPanelProperties must run first because it creates _tChart1, and the later
            // setup methods use it.
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();

            this.TeeChartView.Chart = _tChart1;
            TeeChartView.HeightRequest = 200;

            // The returned task is not awaited, so the constructor carries on while the
            // subscription is still in progress.
            App.CurvesMinimumVentilationTimerData.Subscribe().ConfigureAwait(false);

            this.HouseSelector.BaseDataModels.Add(App.CurvesMinimumVentilationTimerData);
            this.HouseSelectorView = this.HouseSelector;

            this.DisconnectedView = DisconnectView;

            BPNumberLabel.Text = "";
            CurveActiveLabel.Text = AppResources.Curves_MinimumVentilationTimer_CurveActiveText;
            BPDayLabel.Text = AppResources.Curves_MinimumVentilationTimer_TimerDayText;
            BPOnTextLabel.Text = AppResources.Curves_MinimumVentilationTimer_TimerOnText;
            BPOffTextLabel.Text = AppResources.Curves_MinimumVentilationTimer_TimerOffText;


            OnText.Text = AppResources.Curves_MinimumVentilationTimer_TimerOnText;
            OffText.Text = AppResources.Curves_MinimumVentilationTimer_TimerOffText;
            DayText.Text = AppResources.Curves_MinimumVentilationTimer_TimerDayText;
            SetDayEntry.Completed += SetDayEntry_Completed;
            SetDayEntry.Unfocused += SetDayEntry_Unfocused;

            this.SetTimerActiveSwitch.Toggled += SetActiveOnChanged;


            App.CurvesMinimumVentilationTimerData.HeadingText = AppResources.Curves_MinimumVentilationTimer_Title;
            this.BindingContext = App.CurvesMinimumVentilationTimerData;

            // decoupled callback to instead regular – and thus less demanding – intervals
            Device.StartTimer(TimeSpan.FromMilliseconds(3000), Callback);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handlers are attached only while the page is visible, and they only set flags,
            // so the chart work happens on the next timer tick.
            App.CurvesMinimumVentilationTimerData.CurveDataChanged += CurvesSeriesData_Changed;
            App.CurvesMinimumVentilationTimerData.MarkerDataChanged += CurvesMarkerData_Changed; ;
        }

        protected override void OnDisappearing()
        {

            App.CurvesMinimumVentilationTimerData.CurveDataChanged -= CurvesSeriesData_Changed;
            App.CurvesMinimumVentilationTimerData.MarkerDataChanged -= CurvesMarkerData_Changed; ;
            // The task is not awaited; the flag set next stops Callback on its next tick.
            App.CurvesMinimumVentilationTimerData.Unsubscribe().ConfigureAwait(false);
            this._disposed = true;
            base.OnDisappearing();
        }

        /// <summary>
        /// The Toggled event also fires when code sets IsToggled, as in the default branch below;
        /// the guard lets it act only when the model's stored value differs from CurveActiveUI.
        /// </summary>
        private async void SetActiveOnChanged(object sender, ToggledEventArgs e)
        {
            if (App.CurvesMinimumVentilationTimerData.CurveActive.GetValue() != App.CurvesMinimumVentilationTimerData.CurveActiveUI)
            {
                string sendMode = "";
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                    {
                        // Returns the text of the chosen button; choosing "Cancel" or dismissing
                        // the sheet ends in the default branch.
                        sendMode = await DisplayActionSheet("Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" });
                    }
                    else
                    {
                        sendMode = "Current House";
                    }

                }
                catch
                {
                    // Any exception while reading the version or showing the prompt falls back to
                    // sending to the current house.
                    sendMode = "Current House";
                }

                switch (sendMode)
                {
                    case "Current House":
                        App.CurvesMinimumVentilationTimerData.CurveActive.SetValue(this.SetTimerActiveSwitch.IsToggled);
                        await App.CurvesMinimumVentilationTimerData.CurveActive.SendData();
                        break;
                    case "All Houses":
                        App.CurvesMinimumVentilationTimerData.CurveActive.SetValue(this.SetTimerActiveSwitch.IsToggled);
                        // The only difference from the current-house branch is passing true to
                        // SendData.
                        await App.CurvesMinimumVentilationTimerData.CurveActive.SendData(true);
                        break;
                    default:
                        // On cancel the switch is set back to the stored model value, so the
                        // screen again matches what the device holds.
                        this.SetTimerActiveSwitch.IsToggled = App.CurvesMinimumVentilationTimerData.CurveActive.GetValue();
                        break;
                }
            }
        }

        /// <summary>
        /// On UWP, pressing Enter does not leave the entry on its own, so Unfocus is forced to
        /// raise SetDayEntry_Unfocused, which does the send.
        /// </summary>
        private void SetDayEntry_Completed(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.UWP)
            {
                SetDayEntry.Unfocus();
            }
        }

        private async void SetDayEntry_Unfocused(object sender, EventArgs e)
        {
            // Empty or non-numeric text such as "12a" returns here without a prompt and leaves the
            // entry text unchanged.
            if (string.IsNullOrEmpty(SetDayEntry.Text))
                return;

            if (!int.TryParse(SetDayEntry.Text, out var timerDay))
                return;

            string sendMode = "";
            try
            {
                var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                if (version.Major >= 3 && version.Revision > 316)
                {
                    sendMode = await DisplayActionSheet("Send Change To:", "Cancel", "", new[] { "Current House", "All Houses" });
                }
                else
                {
                    sendMode = "Current House";
                }

            }
            catch
            {
                sendMode = "Current House";
            }

            // With no default branch, cancelling sends nothing, but the entry is still cleared and
            // the marker flag is still set below.
            switch (sendMode)
            {
                case "Current House":
                    // The day was parsed before the prompt, so only a whole number in Int32
                    // range reaches this point.
                    App.CurvesMinimumVentilationTimerData.TimerDay.SetValue(timerDay);
                    await App.CurvesMinimumVentilationTimerData.TimerDay.SendData();
                    break;
                case "All Houses":
                    App.CurvesMinimumVentilationTimerData.TimerDay.SetValue(timerDay);
                    await App.CurvesMinimumVentilationTimerData.TimerDay.SendData(true);
                    break;

               
            }

            SetDayEntry.Text = "";
            // The marker is redrawn on the next tick from TimerDay, so after a send it shows
            // whatever value the model then holds.
            _markerSeriesChanged = true;
        }

        /// <summary>
        /// Binds the editor to the tapped row and shows it. Clearing SelectedItem lets the same row
        /// be tapped again, and any exception, such as a failed cast, is swallowed.
        /// </summary>
        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                if (setMinVentTimerList.SelectedItem != null)
                {
                    CurvesMinVentEditor.BindingContext = (CurvesMinimumVentilationTimerEntry)setMinVentTimerList.SelectedItem;
                    setMinVentTimerList.SelectedItem = null;
                    CurvesMinVentEditor.IsVisible = true;
                }
            }
            catch
            {
            }
        }

        private void SetChartPanelProperties()
        {
            // Creates the chart instance that every other setup method and Callback use.
            _tChart1 = new Chart();

            if (Device.RuntimePlatform == Device.iOS)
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

            _tChart1.Panel.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            _tChart1.Panel.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;

            // chart title
            _tChart1.Header.Visible = false;
            _tChart1.Zoom.Allow = false;

            // Runs after both platform branches, so the back wall is opaque on every platform.
            _tChart1.Walls.Back.Transparent = false;
        }

        private void SetChartLegendProperties()
        {
            // A continuous symbol 75 wide draws each legend entry as a bar in the series colour.
            LegendSymbol ls = new LegendSymbol(_tChart1.Legend);
            ls.Continous = true;
            ls.Width = 75;
            // position and style
            _tChart1.Legend.Alignment = LegendAlignments.Top;
            _tChart1.Legend.MaxNumRows = 1;
            _tChart1.Legend.Brush.Color = Color.Transparent;
            _tChart1.Legend.Font.Color = Color.Black; // This is for text color
            _tChart1.Legend.LegendStyle = LegendStyles.Series;
            _tChart1.Legend.Symbol = ls;
            _tChart1.Legend.Visible = true;
            _tChart1.Legend.ResizeChart = true;
            _tChart1.Legend.Shadow.Visible = false;
            _tChart1.Legend.Pen.Visible = false;
            _tChart1.Legend.Transparent = true;
            // With CustomPosition set, Top and Left place the legend at fixed offsets of 20 and 50
            // instead of using the alignment.
            _tChart1.Legend.CustomPosition = true;
            _tChart1.Legend.Top = 20;
            _tChart1.Legend.Left = 50;
            _tChart1.Legend.Font.Bold = true;

            // disable 3D
            _tChart1.Walls.View3D = false;
            _tChart1.Legend.Bevel.Inner = Steema.TeeChart.Drawing.BevelStyles.None;
            _tChart1.Legend.Bevel.Outer = Steema.TeeChart.Drawing.BevelStyles.None;



            _tChart1.Aspect.View3D = false;
            _tChart1.Aspect.Orthogonal = false;
        }

        private void SetChartAxesProperties()
        {
            var calibriFont = new Steema.TeeChart.Drawing.ChartFont { Size = 16, Bold = false, Color = Color.Black };

            var axis = _tChart1.Axes.Bottom;
            axis.Visible = true;
            // The bottom axis is not scaled automatically; its range is set once, in the first
            // Callback, from the series X values.
            axis.Automatic = false;
            axis.Labels.Font = calibriFont;

            var axis2 = _tChart1.Axes.Left;
            axis2.Visible = true;
            axis2.Automatic = false;
            // The left axis always starts at 0 and extends its top to fit the data, and the marker
            // line uses that top.
            axis2.AutomaticMinimum = false;
            axis2.AutomaticMaximum = true;
            axis2.Minimum = 0;
            axis2.Labels.Font = calibriFont; ;
        }

        private void SetChartSeriesProperties()
        {
            // Replaces the instances created by the field initializers; series are added on, off,
            // then marker, which sets their drawing order.
            _onSeries = new Steema.TeeChart.Styles.Area();
            _tChart1.Series.Add(_onSeries);
            _onSeries.Title = "";
            _onSeries.Legend.Text = AppResources.Curves_MinimumVentilationTimer_TimerOnText;
            _onSeries.Color = Color.FromHex("FF0000CD");
            
            // Overlap draws the off area over the on area instead of adding it on top of it.
            _offSeries = new Steema.TeeChart.Styles.Area() { Stacked = Steema.TeeChart.Styles.CustomStack.Overlap };
            _tChart1.Series.Add(_offSeries);
            _offSeries.Color = Color.FromHex("FFADD8E6");
            _offSeries.Legend.Text = AppResources.Curves_MinimumVentilationTimer_TimerOffText;
            _offSeries.Title = "";

            // The marker is a two-point vertical line and is kept out of the legend.
            _markerSeries = new Steema.TeeChart.Styles.Line() { LinePen = { Width = 2 } };
            _tChart1.Series.Add(_markerSeries);
            _markerSeries.ShowInLegend = false;
            _markerSeries.Color = Color.Red;

        }

        /// <summary>
        /// Timer body: returning true schedules the next tick and false ends the loop. The chart is
        /// invalidated only when something was rebuilt.
        /// </summary>
        private bool Callback()
        {
            if (_disposed)
                return false;

            var redrawChart = false;

            if (_firstTimeCalled)
            {
                _onSeries.Clear();
                _onSeries.AssignValues(App.CurvesMinimumVentilationTimerData.OnSeries);
                _offSeries.Clear();
                _offSeries.AssignValues(App.CurvesMinimumVentilationTimerData.OffSeries);
                // For example, on X values from 1 to 40 and off X values from 5 to 56 give a
                // bottom axis from 1 to 56. This happens only here, so later series reloads do not
                // rescale the axis.
                _tChart1.Axes.Bottom.Minimum = Math.Min(_onSeries.MinXValue(), _offSeries.MinXValue());
                _tChart1.Axes.Bottom.Maximum = Math.Max(_onSeries.MaxXValue(), _offSeries.MaxXValue());

                // The top of marker should be the same as the Left's axis Maximum, So:
                _markerSeries.Clear();
                // Draws a vertical line at x = TimerDay from the left axis's highest Y value down
                // to 0; with day 21 and a top of 30, the points are (21,30) and (21,0).
                _markerSeries.Add(App.CurvesMinimumVentilationTimerData.TimerDay.GetValue(),
                    _tChart1.Axes.Left.MaxYValue);
                _markerSeries.Add(App.CurvesMinimumVentilationTimerData.TimerDay.GetValue(), 0);

                _firstTimeCalled = false;
                redrawChart = true;
            }
            else
            {
                if (_markerSeriesChanged)
                {
                    _markerSeries.Clear();
                    _markerSeries.Add(App.CurvesMinimumVentilationTimerData.TimerDay.GetValue(),
                        _tChart1.Axes.Left.MaxYValue);
                    _markerSeries.Add(App.CurvesMinimumVentilationTimerData.TimerDay.GetValue(), 0);
                    redrawChart = true;
                    _markerSeriesChanged = false;

                }

                if (_seriesChanged)
                {
                    _onSeries.Clear();
                    _onSeries.AssignValues(App.CurvesMinimumVentilationTimerData.OnSeries);
                    _offSeries.Clear();
                    _offSeries.AssignValues(App.CurvesMinimumVentilationTimerData.OffSeries);
                    redrawChart = true;
                    _seriesChanged = false;
                }
            }

            // Invalidate the related chart only if one or more series are changed

            if (!redrawChart)
                return true;

            // Asks the chart to repaint with the rebuilt series.
            this.TeeChartView.Chart.Invalidate();

            redrawChart = false;

            // decoupled callback to instead regular – and thus less demanding – intervals
            return true;
        }

        /// <summary>
        /// Raised by the model when the curve data changes; only sets the flag so the rebuild
        /// happens on the timer tick.
        /// </summary>
        private void CurvesSeriesData_Changed(object sender, EventArgs e)
        {
            _seriesChanged = true;
        }

        /// <summary>
        /// Raised by the model when the marker data changes; the next tick redraws the line at the
        /// current TimerDay.
        /// </summary>
        private void CurvesMarkerData_Changed(object sender, EventArgs e)
        {
            _markerSeriesChanged = true;
        }

    }
}
