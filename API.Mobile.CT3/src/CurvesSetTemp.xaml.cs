/*
 * Shows a set-temperature curve as a TeeChart line chart with a vertical marker at the
 * set-temperature day, and lets the user edit curve points, the day and an active switch. The
 * constructor builds the chart, starts the shared model's subscription, binds the page to that
 * model and starts a timer that runs Callback every 3 seconds. Event handlers wired in OnAppearing
 * only raise the _temperatureChanged and _markerChanged flags. Each timer tick reads those flags,
 * rebuilds the affected series and reassigns the chart to the view. OnDisappearing sets _disposed
 * so the timer stops, and detaches the handlers.
 */
using System;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Resx;
using Device = Xamarin.Forms.Device;
using Color = Xamarin.Forms.Color;
using System.Threading.Tasks;
using Valroza.CT3.UI.Application;

namespace API.Mobile.CT3
{
    public partial class CurvesSetTemp : BasePage
    {
        /// <summary>
        /// Set in OnDisappearing; the next Callback tick returns false, which ends the Device
        /// timer.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Makes the first Callback tick load both series and fit the bottom axis, whatever the
        /// change flags say.
        /// </summary>
        private bool _firstTimeCalled = true;
        /// <summary>
        /// Change flags set by UI handlers and cleared by Callback once it has redrawn the matching
        /// series.
        /// </summary>
        private bool _temperatureChanged = false;
        private bool _markerChanged = false;

        private Chart _tChart1;
        /// <summary>
        /// These initial Line instances are replaced in SetChartSeriesProperties by lines attached
        /// to _tChart1.
        /// </summary>
        private Series _temperatureSeries = new Line();
        private Series _markerSeries = new Line();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:API.Mobile.CT3.CurvesSetTemp"/> class.
        /// </summary>
        public CurvesSetTemp()
        {
            InitializeComponent();
            // These must run before the chart is assigned to TeeChartView, since
            // SetChartPanelProperties creates _tChart1.
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
            
            // Assign the chart to the view that's part of the page.
            TeeChartView.Chart = _tChart1;
            TeeChartView.HeightRequest = 200;
            // The subscription task is started but not awaited, so the constructor goes on before
            // it completes.
            App.CurvesSetTemperatureData.Subscribe().ConfigureAwait(false);

            HouseSelector.BaseDataModels.Add(App.CurvesSetTemperatureData);

            this.HouseSelectorView = this.HouseSelector;
            this.DisconnectedView = this.DisconnectView;

            BPNumberLabel.Text = "BP #";
            BPDayLabel.Text = AppResources.Curves_SetTemperature_BPDayHeaderText;
            BPTempTextLabel.Text = AppResources.Curves_SetTemperature_BPTempHeaderText;
            CurveActiveLabel.Text = AppResources.Curves_SetTemperature_CurveActiveText;
            DayText.Text = AppResources.Curves_SetTemperature_TempDayText;
            CurveValueText.Text = AppResources.Curves_SetTemperature_TempValueText;

            //another method to bind is to set the prebuild data into page itself
            App.CurvesSetTemperatureData.HeadingText = AppResources.Curves_SetTemperature_Title;
            BindingContext = App.CurvesSetTemperatureData;
            
            //wait 3 seconds for binding and chart to build before populating chart
            Device.StartTimer(TimeSpan.FromMilliseconds(3000), Callback);

            App.CurvesSetTemperatureData.HeadingText = AppResources.Curves_SetTemperature_Title;
            this.BindingContext = App.CurvesSetTemperatureData;
            this.TeeChartView.Chart = _tChart1;
        }

        /// <summary>
        /// Raises the appearing event.
        /// </summary>
        protected override void OnAppearing()
        {
            // Attached here and removed in OnDisappearing, so each showing of the page holds one
            // subscription per handler.
            SetTempDayEntry.PropertyChanged += CurvesMarkerdata_Changed;
            setTemperatureList.PropertyChanged += CurvesSetTemperaturedata_Changed;
            SetTempDayEntry.Completed += SetTempDayEntry_Completed;
            setTemperatureList.ItemSelected += OnListSelection;
            SetTempActiveSwitch.Toggled += SetTempActiveOnChanged;
            base.OnAppearing();
        }

        /// <summary>
        /// Raises the disappearing event.
        /// </summary>
        protected override void OnDisappearing()
        {
            // Not awaited, so the page finishes disappearing while the unsubscribe may still be
            // running.
            App.CurvesSetTemperatureData.Unsubscribe().ConfigureAwait(false);
            _disposed = true;

            SetTempDayEntry.PropertyChanged -= CurvesMarkerdata_Changed;
            setTemperatureList.PropertyChanged -= CurvesSetTemperaturedata_Changed;
            SetTempDayEntry.Completed -= SetTempDayEntry_Completed;
            setTemperatureList.ItemSelected -= OnListSelection;
            SetTempActiveSwitch.Toggled -= SetTempActiveOnChanged;

            base.OnDisappearing();
        }

        private async void SetTempActiveOnChanged(object sender, ToggledEventArgs e)
        {
            if (App.CurvesSetTemperatureData.SetTempActive.GetValue() != App.CurvesSetTemperatureData.SetTempActiveUI) // Check the state to make sure this is a change the user made, not a state the device reported
            {
                String sendTo = "";
                try
                {
                    Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if ( ver.Major >= 3 &&  ver.Revision > 316)
                    {
                        String title = "Send Change To:";
                        // The sheet returns the chosen button's text, or "Cancel" when cancelled;
                        // an empty destruction label is passed.
                        sendTo = await DisplayActionSheet(title, "Cancel", "", "Current House", "All Houses");
                    }
                    else
                        sendTo = "Current House"; // older firmware can't do all houses, only send to current house
                }
                catch { sendTo = "Current House"; }
                // Any exception while reading the version or showing the sheet also falls back to
                // the current house. Cancel reaches the default case, which puts the switch back
                // to the model's value.
                switch (sendTo)
                {
                    case "Current House":
                        App.CurvesSetTemperatureData.SetTempActive.SetValue(SetTempActiveSwitch.IsToggled);
                        // The flag passed to SendData is false for the current house and true for
                        // all houses.
                        await App.CurvesSetTemperatureData.SetTempActive.SendData(false);
                        break;
                    case "All Houses":
                        App.CurvesSetTemperatureData.SetTempActive.SetValue(SetTempActiveSwitch.IsToggled);
                        await App.CurvesSetTemperatureData.SetTempActive.SendData(true);
                        break;
                    default:
                        SetTempActiveSwitch.IsToggled = App.CurvesSetTemperatureData.SetTempActive.GetValue();
                        break;
                }
            }
        }

        private async void SetTempDayEntry_Completed(object sender, EventArgs e)
        {
            // Empty text leaves the marker flag untouched, so no redraw follows.
            if (string.IsNullOrEmpty(SetTempDayEntry.Text)) return;
            String sendTo = "";
            try
            {
                Version ver = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                if (ver.Major >= 3 && ver.Revision > 316)
                {
                    String title = "Send Change To:";
                    sendTo = await DisplayActionSheet(title, "Cancel", "", "Current House", "All Houses");
                }
                else
                    sendTo = "Current House"; // older firmware can't do all houses, only send to current house
            }
            catch { sendTo = "Current House"; }
            // The number is parsed only after the user has picked a target, so invalid text still
            // shows the sheet.
            if (!int.TryParse(SetTempDayEntry.Text, out int day)) sendTo = "";
            switch(sendTo)
            {
                case "Current House":
                    // Text that is not a valid number sends nothing, as with Cancel.
                    App.CurvesSetTemperatureData.SetTempDay.SetValue(day);
                    await App.CurvesSetTemperatureData.SetTempDay.SendData(false);
                    break;
                case "All Houses":
                    App.CurvesSetTemperatureData.SetTempDay.SetValue(day);
                    await App.CurvesSetTemperatureData.SetTempDay.SendData(true);
                    break;
            }
            // Clearing Text raises the entry's PropertyChanged, which also sets _markerChanged
            // through CurvesMarkerdata_Changed.
            SetTempDayEntry.Text = ""; // clear for the next time
            // Set even on Cancel or bad input; the next tick redraws the marker from SetTempDay's
            // current value.
            _markerChanged = true;
        }

        /// <summary>
        /// Action that fires when item is selected in ListView.
        /// </summary>
        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            if (setTemperatureList.SelectedItem is null) return; // list view will send null over if you select the same item when it's already selected.  this would cause a crash

            // The tapped row's item becomes the editor's binding context before the selection is
            // cleared.
            CurveSetTempEditor.BindingContext = ((ListView)sender).SelectedItem;
            CurveSetTempEditor.IsVisible = true;
            ((ListView)sender).SelectedItem = null;
            // Next tick reloads the temperature series and the marker from the model.
            _temperatureChanged = true;
        }

        /// <summary>
        /// Creates _tChart1, so it must run first among the chart setup methods.
        /// </summary>
        private void SetChartPanelProperties()
        {
            _tChart1 = new Chart();

            // iOS gets white, opaque walls and panel; other platforms use the DefinedColors panel
            // colour without a gradient.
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
                _tChart1.Panel.Color = DefinedColors.PanelArea;
                _tChart1.Panel.Gradient.Visible = false;
            }

            _tChart1.Panel.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            _tChart1.Panel.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;

            _tChart1.Header.Visible = false;

            _tChart1.Zoom.Allow = false;

            // Applies on both platforms, so the back wall is opaque on Android too.
            _tChart1.Walls.Back.Transparent = false;

            // Turns off 3D walls and aspect so the chart draws as a flat 2D plot.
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
            // One font object is shared by the labels of both axes.
            Steema.TeeChart.Drawing.ChartFont DefaultGraphfont = new Steema.TeeChart.Drawing.ChartFont { Size = 16, Bold = false };
            DefaultGraphfont.Color = Color.Black;
            
            Steema.TeeChart.Axis BottomAxis = _tChart1.Axes.Bottom;
            BottomAxis.Visible = true;
            // The bottom axis is manual, so its range comes only from what Callback sets on the
            // first tick.
            BottomAxis.Automatic = false;
            BottomAxis.Labels.Font = DefaultGraphfont;

            Steema.TeeChart.Axis LeftAxis = _tChart1.Axes.Left;
            LeftAxis.Visible = true;
            // The left axis scales itself from the data, with its minimum set to zero.
            LeftAxis.Automatic = true;
            LeftAxis.Minimum = 0.0d;
            LeftAxis.Labels.Font = DefaultGraphfont;
        }

        private void SetChartSeriesProperties()
        {
            _temperatureSeries = new Steema.TeeChart.Styles.Line(_tChart1);
            _temperatureSeries.Color = Color.Red;
            _temperatureSeries.Title = AppResources.Curves_SetTemperature_BPTempHeaderText;

            // A 5-wide pen makes the two-point marker stand out as a thick vertical bar.
            Steema.TeeChart.Styles.Line markerLine = new Steema.TeeChart.Styles.Line(_tChart1);
            markerLine.LinePen.Width = 5;
            _markerSeries = markerLine;
            _markerSeries.ShowInLegend = false;
            _markerSeries.Color = DefinedColors.GraphMarkerColor;
        }

        /// <summary>
        /// Timer callback: returning true keeps it repeating every 3 seconds, false stops it.
        /// </summary>
        private Boolean Callback()
        {
            if (_disposed)
                return false;

            bool needsRefresh = false;

            if (_firstTimeCalled)
            {
                _temperatureSeries.Clear();
                // Loads the model's temperature series into the chart series.
                _temperatureSeries.AssignValues(App.CurvesSetTemperatureData.TemperatureSeries);

                _markerSeries.Clear();
                // Two points at the same X span the left axis from top to bottom. With day 10 and
                // the axis reaching from 18 to 30, the points are (10, 30) and (10, 18), a
                // vertical line at day 10.
                _markerSeries.Add(App.CurvesSetTemperatureData.SetTempDay.GetValue(), _tChart1.Axes.Left.MaxYValue);
                _markerSeries.Add(App.CurvesSetTemperatureData.SetTempDay.GetValue(), _tChart1.Axes.Left.MinYValue);

                // Fits the bottom axis to the X range of the temperature data; later ticks never
                // change this range.
                _tChart1.Axes.Bottom.Minimum = _temperatureSeries.MinXValue();
                _tChart1.Axes.Bottom.Maximum = _temperatureSeries.MaxXValue();

                needsRefresh = true;
                _firstTimeCalled = false;
            }
            else
            {
                // A marker change only moves the vertical line; the temperature data is kept.
                if(_markerChanged)
                {
                    _markerSeries.Clear();
                    _markerSeries.Add(App.CurvesSetTemperatureData.SetTempDay.GetValue(), _tChart1.Axes.Left.MaxYValue);
                    _markerSeries.Add(App.CurvesSetTemperatureData.SetTempDay.GetValue(), _tChart1.Axes.Left.MinYValue);
                    needsRefresh = true;
                    _markerChanged = false;
                }



                // A temperature change reloads the curve and also redraws the marker, so it spans
                // the left axis's current range.
                if (_temperatureChanged == true)
                {
                    _temperatureSeries.Clear();
                    _temperatureSeries.AssignValues(App.CurvesSetTemperatureData.TemperatureSeries);
                    
                    _markerSeries.Clear();
                    _markerSeries.Add(App.CurvesSetTemperatureData.SetTempDay.GetValue(), _tChart1.Axes.Left.MaxYValue);
                    _markerSeries.Add(App.CurvesSetTemperatureData.SetTempDay.GetValue(), _tChart1.Axes.Left.MinYValue);

                    needsRefresh = true;
                    _temperatureChanged = false;
                }
            }

            // Nothing changed this tick; keep the timer running without touching the view.
            if (!needsRefresh) 
                return true;

            this.TeeChartView.Chart = _tChart1; //doesn't refresh the graph without this call
            needsRefresh = false;

            return true;
        }
        /// <summary>
        /// Event handler for the list changed event.
        /// </summary>
        private void CurvesSetTemperaturedata_Changed(object sender, EventArgs e)
        {
            // Raised for any property change on the list, so redraws can follow changes that do
            // not alter the data.
            _temperatureChanged = true;
        }
        /// <summary>
        /// Raised for any property change on the day entry, including the Text reset after each
        /// edit.
        /// </summary>
        private void CurvesMarkerdata_Changed(object sender, EventArgs e)
        {
            _markerChanged = true;
        }
    }
}
