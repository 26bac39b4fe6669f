/*
 * Draws a day-log line chart with two series over a shared date-time bottom axis: the temperature
 * data source on the left axis and the Rh data source on the right. The constructor subscribes
 * both sources, builds the chart (panel first, because it replaces the Chart object) and starts a
 * 2-second Device.StartTimer loop. PropertyChanged handlers only raise dirty flags, and the timer
 * callback reloads the flagged series on the UI thread. The shared _disposed flag ends the loop
 * when the page hides, and OnAppearing restarts it on return.
 */
namespace API.Mobile.CT3
{
    using System;
    using API.Mobile.CT3.Resx;
    using Steema.TeeChart;
    using Steema.TeeChart.Drawing;
    using Steema.TeeChart.Styles;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Point = System.Drawing.Point;

    public partial class CurrentConditionsGraph : BasePage
    {
        #region Fields

        /// <summary>
        /// Set by OnDisappearing and read by Callback, which returns false while it is set and so
        /// ends the timer loop; OnAppearing uses it to know the subscriptions and timer must be
        /// recreated.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Makes the next tick load both series whatever the change flags say; it is true after
        /// construction and after each return to the page.
        /// </summary>
        private bool _firstTimeCalled = true;
        /// <summary>
        /// Dirty flags raised by the PropertyChanged handlers and cleared by Callback; several
        /// change events between two ticks collapse into one reload.
        /// </summary>
        private bool _rhChanged;
        private bool _temperatureChanged;
        /// <summary>
        /// Last axes rectangle reported by GetAxesChartRect, used to place the two axis captions.
        /// </summary>
        private Rectangle axisRect;
        /// <summary>
        /// Captions drawn above the left and right axes; they are read only once, in the
        /// constructor.
        /// </summary>
        private string leftAxisLabel;
        private string rightAxisLabel;
        private Series _temperatureSeries;
        private Series _rhSeries;

        #endregion

        #region Constructor

        public CurrentConditionsGraph()
        {
            // The returned tasks are not awaited, so the constructor goes on at once; the first
            // timer tick copies whatever data the sources hold at that moment.
            App.CurrentConditionsTemperatureDayLogData.Subscribe().ConfigureAwait(false);
            App.CurrentConditionsRhDayLogData.Subscribe().ConfigureAwait(false);
            this.InitializeComponent();
            this.HouseSelectorView = this.HouseSelector;
            this.DisconnectedView = this.DisconnectView;
            // Must run before the other Set* calls because it assigns a new Chart, which would
            // discard settings made on the previous chart object.
            this.SetChartPanelProperties();
            this.SetChartLegendProperties();
            this.SetChartAxesProperties();
            this.SetChartSeriesProperties();

            // For example 14:05 prints as "14:05" with the 24-hour clock, otherwise as "02:05 PM".
            this.TeeChartView.Chart.Axes.Bottom.Labels.DateTimeFormat = UnitConverter.CurrentClockType == ClockType.Type24Hour ? "H:mm" : "hh:mm tt";

            this.leftAxisLabel = UnitConverter.CurrentTemperatureUnitText;
            this.rightAxisLabel = AppResources.CurrentConditions_MainScreen_PercentLabelText;

            App.CurrentConditionsTemperatureDayLogData.HeadingText = AppResources.CurrentConditions_Graph_Title;

            // Only the temperature source is bound, so the heading set just above is the one
            // shown; the Rh source is read only through its series data.
            this.BindingContext = App.CurrentConditionsTemperatureDayLogData;
            // Fires every 2000 ms for as long as Callback returns true.
            Device.StartTimer(TimeSpan.FromMilliseconds(2000), Callback);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unhooks everything attached in OnAppearing and stops the polling timer; OnAppearing
        /// subscribes again and restarts the timer when the page returns.
        /// </summary>
        protected override void OnDisappearing()
        {
            App.CurrentConditionsTemperatureDayLogData.Unsubscribe().ConfigureAwait(false);
            App.CurrentConditionsTemperatureDayLogData.PropertyChanged -= this._currentConditionsTemperaturedata_Changed;
            this.TeeChartView.Chart.GetAxesChartRect -= this._tChart1_GetAxesChartRect;
            App.CurrentConditionsRhDayLogData.Unsubscribe().ConfigureAwait(false);
            App.CurrentConditionsRhDayLogData.PropertyChanged -= this._currentConditionsRhdata_Changed;
            // The next timer tick sees this flag and returns false, which is how the timer stops.
            this._disposed = true;
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            // On the first appearance the constructor has already subscribed and started the
            // timer, so doing it again here would run a second timer.
            if (this._disposed)
            {
                App.CurrentConditionsTemperatureDayLogData.Subscribe().ConfigureAwait(false);
                App.CurrentConditionsRhDayLogData.Subscribe().ConfigureAwait(false);
                this._disposed = false;
                // Change events raised while the page was hidden were not observed, so the first
                // tick after return reloads both series.
                this._firstTimeCalled = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(2000), Callback);
            }

            // Attached on every appearance and removed in OnDisappearing, so each visible period
            // has exactly one handler per source.
            App.CurrentConditionsTemperatureDayLogData.PropertyChanged += this._currentConditionsTemperaturedata_Changed;
            App.CurrentConditionsRhDayLogData.PropertyChanged += this._currentConditionsRhdata_Changed;
            this.TeeChartView.Chart.CustomChartRect = true;
            this.TeeChartView.Chart.GetAxesChartRect += this._tChart1_GetAxesChartRect;
            base.OnAppearing();
        }

        private void SetChartPanelProperties()
        {
            // Replaces any chart the view already held; every later chart setting applies to this
            // instance.
            this.TeeChartView.Chart = new Chart
            {
                Panel =
                {
                    Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea,
                    BevelInner = BevelStyles.None,
                    BevelOuter = BevelStyles.None
                }
            };

            // iOS gets opaque white walls and panel; other platforms keep the defined panel colour
            // with no gradient.
            if (Device.RuntimePlatform == "iOS")
            {
                this.TeeChartView.Chart.Walls.Back.Color = Color.White;
                this.TeeChartView.Chart.Walls.Bottom.Color = Color.White;
                this.TeeChartView.Chart.Walls.Left.Color = Color.White;
                this.TeeChartView.Chart.Walls.Right.Color = Color.White;
                this.TeeChartView.Chart.Walls.Back.Transparent = false;
                this.TeeChartView.Chart.Walls.Bottom.Transparent = false;
                this.TeeChartView.Chart.Walls.Left.Transparent = false;
                this.TeeChartView.Chart.Walls.Right.Transparent = false;
                this.TeeChartView.Chart.Panel.Color = Color.White;
                this.TeeChartView.Chart.Panel.Transparent = false;
            }
            else
            {
                this.TeeChartView.Chart.Panel.Transparent = false;
                this.TeeChartView.Chart.Panel.Transparency = 100;
                this.TeeChartView.Chart.Panel.Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea;
                this.TeeChartView.Chart.Panel.Gradient.Visible = false;
            }

            // No title, zoom enabled and a flat 2D view.
            this.TeeChartView.Chart.Header.Visible = false;
            this.TeeChartView.Chart.Zoom.Allow = true;
            this.TeeChartView.Chart.Walls.View3D = false;
            this.TeeChartView.Chart.Aspect.View3D = false;
            this.TeeChartView.Chart.Aspect.Orthogonal = false;

            this.TeeChartView.Chart.Invalidate();
        }

        private void SetChartLegendProperties()
        {
            this.TeeChartView.Chart.Legend.Visible = false;
            this.TeeChartView.Chart.Invalidate();
        }

        private void SetChartAxesProperties()
        {
            var bottomAxis = this.TeeChartView.Chart.Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = true;
            bottomAxis.AutomaticMaximum = true;
            bottomAxis.AutomaticMinimum = true;
            // One-hour increment between bottom-axis labels, with labels placed on exact date-time
            // values.
            bottomAxis.Increment = Utils.GetDateTimeStep(Steema.TeeChart.DateTimeSteps.OneHour);
            bottomAxis.Labels.ExactDateTime = true;
            bottomAxis.Labels.Separation = 0;
            bottomAxis.LabelsOnAxis = true;
            bottomAxis.FixedLabelSize = true;

            var leftAxis = this.TeeChartView.Chart.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            // One decimal on the left axis (for example 21.5), while the right axis below shows
            // whole numbers (for example 55).
            leftAxis.Labels.ValueFormat = "0.0";

            leftAxis.Increment = 2;
            leftAxis.Title.Visible = false;
            // Offsets of 2 keep the lowest and highest points away from the ends of the axis.
            leftAxis.MinimumOffset = 2;
            leftAxis.MaximumOffset = 2;
            leftAxis.FixedLabelSize = true;

            var rightAxis = this.TeeChartView.Chart.Axes.Right;
            rightAxis.Visible = true;
            rightAxis.Automatic = true;
            rightAxis.Labels.ValueFormat = "0";
            rightAxis.Increment = 1;
            rightAxis.Title.Visible = false;
            rightAxis.MinimumOffset = 2;
            rightAxis.MaximumOffset = 2;
            rightAxis.FixedLabelSize = true;

            this.TeeChartView.Chart.Invalidate();
        }

        private void SetChartSeriesProperties()
        {
            // Red, 4-pixel-wide line with date-time X values; it is bound to the left and bottom
            // axes after being added to the chart.
            this._temperatureSeries = new Line
            {
                Color = Color.Red,
                Marks =
                {
                    Visible = false
                },
                ColorEach = false,
                XValues = { DateTime = true },
                LinePen = { Width = 4 }
            };
            this.TeeChartView.Chart.Series.Add(this._temperatureSeries);
            this._temperatureSeries.VertAxis = VerticalAxis.Left;
            this._temperatureSeries.HorizAxis = HorizontalAxis.Bottom;

            // Blue line on the right axis; its X values are switched to date-time after it is
            // added, which matches the temperature series.
            this._rhSeries = new Line
            {
                Color = Color.Blue,
                Marks =
                {
                    Visible = false
                },
                ColorEach = false,
                LinePen = { Width = 4 }
            };
            this.TeeChartView.Chart.Series.Add(this._rhSeries);
            this._rhSeries.VertAxis = VerticalAxis.Right;
            this._rhSeries.HorizAxis = HorizontalAxis.Bottom;
            this._rhSeries.XValues.DateTime = true;

            this.TeeChartView.Chart.Invalidate();
        }

        private bool Callback()
        {
            // Returning false ends the Device.StartTimer loop.
            if (this._disposed)
            {
                return false;
            }

            var invalidate = false;

            if (this._firstTimeCalled)
            {
                // Clear runs before AssignValues, so the points are replaced rather than appended.
                this._temperatureSeries.Clear();
                this._temperatureSeries.AssignValues(App.CurrentConditionsTemperatureDayLogData.TemperatureSeries);
                this._rhSeries.Clear();
                this._rhSeries.AssignValues(App.CurrentConditionsRhDayLogData.RhSeries);
                this._firstTimeCalled = false;
            }
            else
            {
                // Only flagged series are reloaded, and each flag is reset after its reload.
                if (this._rhChanged)
                {
                    this._rhSeries.Clear();
                    this._rhSeries.AssignValues(App.CurrentConditionsRhDayLogData.RhSeries);
                    invalidate = true;
                    this._rhChanged = false;
                }

                if (this._temperatureChanged)
                {
                    this._temperatureSeries.Clear();
                    this._temperatureSeries.AssignValues(App.CurrentConditionsTemperatureDayLogData.TemperatureSeries);
                    invalidate = true;
                    this._temperatureChanged = false;
                }
            }

            // A redraw is requested only when a series was reloaded; returning true keeps the
            // timer running in both cases.
            if (!invalidate)
            {
                return true;
            }

            this.TeeChartView.Chart.Invalidate();
            return true;
        }

        /// <summary>
        /// Any property change marks the whole series as stale. The handler touches only the flag,
        /// and the chart itself is updated on the next timer tick.
        /// </summary>
        private void _currentConditionsTemperaturedata_Changed(object sender, EventArgs e)
        {
            this._temperatureChanged = true;
        }

        private void _currentConditionsRhdata_Changed(object sender, EventArgs e)
        {
            this._rhChanged = true;
        }

        /// <summary>
        /// Runs during chart layout. The left caption ends 10 px right of the axes' left edge, so
        /// with Left 60 and text width 20 it is drawn from x 50 to 70. Both captions sit 5 px above
        /// the top edge.
        /// </summary>
        private void _tChart1_GetAxesChartRect(object sender, GetAxesChartRectEventArgs e)
        {
            this.axisRect = e.AxesChartRect;
            var chart = this.TeeChartView.Chart.Graphics3D;
            chart.TextOut((int)(this.axisRect.Left - chart.TextWidth(this.leftAxisLabel) + 10), this.axisRect.Top - 5, this.leftAxisLabel);
            chart.TextOut(this.TeeChartView.Chart.Axes.Right.Labels.Left, this.axisRect.Top - 5, this.rightAxisLabel);
        }

        #endregion
    }
}
