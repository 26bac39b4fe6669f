/*
 * Draws a 24-hour clock schedule on a TeeChart chart whose bottom axis runs in seconds from
 * midnight, 0 to 86400. Three series share that axis: a stepped area for relay on/off state, a
 * line for dimmer percentage, and a two-point line that forms a vertical marker at the current
 * local time on its own hidden 0..1 axis. The constructors set up the panel, legend, custom axes
 * and bottom axis before the series, because series setup and SetDisplayType use the custom axes.
 * SetDisplayType chooses which series and vertical axes show for a SeriesView. The data setters
 * clear and refill one series from clock events, and most of them finish by moving the marker.
 */
using API.Mobile.CT3.Model.Clocks;
using Valroza.CT3.UI.Application;
using Steema.TeeChart;
using Steema.TeeChart.Styles;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public class ClockChart : Chart
    {

        /// <summary>
        /// Parameterless signature used to hold UpdateMarkerPosition in _updateMarkerDelagate.
        /// </summary>
        delegate void UpdateAction();

        /// <summary>
        /// Layouts applied by SetDisplayType; the default value, onoffSeriesOnly, is what the
        /// parameterless constructor ends up showing.
        /// </summary>
        public enum SeriesView
        {
            /// <summary>
            /// Only the stepped on/off area, on the left axis.
            /// </summary>
            onoffSeriesOnly,
            /// <summary>
            /// Only the percentage line, bound to the left axis.
            /// </summary>
            percentageSeriesOnly,
            /// <summary>
            /// Both series over the full plot height, the percentage line on the custom vertical
            /// axis, with the label items of both axes removed.
            /// </summary>
            SeriesCombination,
            /// <summary>
            /// On/off and percentage in separate vertical bands of the plot, placed around
            /// CENTERPOSITION with a gap set by SplitViewSpacing and a divider axis between them.
            /// </summary>
            SeriesSplitted,
        }

        private const uint TimerInterval = 120000;
        private const uint SecondsPerHour = 3600;
        private const uint SecondsPerDay = 86400;
        private const uint SecondsPerMinute = 60;
        private const uint LabelInterval = 7200; // Label interval in seconds (two hours)
        /// <summary>
        /// Set to UpdateMarkerPosition in both constructors.
        /// </summary>
        private readonly UpdateAction _updateMarkerDelagate;

        /// <summary>
        /// Set from the argument of CreateSeries; SetDimmerDataNoLayout reads it to stop taking
        /// dimmer points after the first one at 86400 seconds.
        /// </summary>
        public bool IsCT2
        { get; set; }

        private bool drawOnOffSeries;
        public bool DrawOnOffSeries
        {
            get { return drawOnOffSeries; }
            set { drawOnOffSeries = value; }
        }

        private bool drawPercentageSeries;
        public bool DrawPercentageSeries
        {
            get { return drawPercentageSeries; }
            set { drawPercentageSeries = value; }
        }

        private SeriesView viewSeries;
        /// <summary>
        /// The setter reapplies the layout only when the value changes; the constructors instead
        /// write the field directly and rely on CreateSeries calling SetDisplayType.
        /// </summary>
        public SeriesView ViewSeries
        {
            get { return viewSeries; }
            set
            {
                if (viewSeries != value)
                {
                    viewSeries = value;
                    SetDisplayType(viewSeries);
                }
            }
        }

        /// <summary>
        /// Gap, in percent of plot height, between CENTERPOSITION and each split band; the default
        /// of 3 gives bands at 0..47 and 53..100.
        /// </summary>
        private int splitViewSpacing = 3;
        /// <summary>
        /// Changing it moves the divider axis and reapplies the current layout, so the band
        /// positions are recomputed from the new value.
        /// </summary>
        public int SplitViewSpacing
        {
            get { return splitViewSpacing; }
            set
            {
                if (splitViewSpacing != value)
                {
                    splitViewSpacing = value;
                    if (_splittedXAxis != null)
                    {
                        _splittedXAxis.RelativePosition = CENTERPOSITION + splitViewSpacing;
                    }
                    SetDisplayType(viewSeries);
                }
            }
        }

        /// <summary>
        /// Midpoint, in percent of the axis length, about which the split view places its bands and
        /// divider axis.
        /// </summary>
        const int CENTERPOSITION = 50;
        const int ON = 1;
        const int OFF = 0;
        
        private Series _onoffSeries;
        private Series _percentageSeries;
        private Series _markerSeries;
        /// <summary>
        /// Vertical axis that carries the percentage line in the combined and split views.
        /// </summary>
        private Axis _customYAxis;
        /// <summary>
        /// Horizontal divider shown only in the split view, placed at CENTERPOSITION plus the
        /// spacing.
        /// </summary>
        private Axis _splittedXAxis;
        /// <summary>
        /// Hidden vertical axis fixed at 0..1 over the full height, so the marker's points at y 0
        /// and 1 span the whole plot in every layout.
        /// </summary>
        private Axis _markerYAxis;

        private void InitializeComponent()
        {

        }
            /// <summary>
            /// Builds the chart in the default onoffSeriesOnly layout. The call order matters:
            /// CreateSeries binds the marker to _markerYAxis and calls SetDisplayType, and both
            /// need CreateCustomAxes to have run first.
            /// </summary>
            public ClockChart()
        {
            InitializeComponent();

            SetPanelProperties();
            SetLegendProperties();
            CreateCustomAxes();
            SetBottomAxisProperties();
            CreateSeries();

            _updateMarkerDelagate = UpdateMarkerPosition;
        }

        /// <summary>
        /// Same build as the parameterless constructor, but the requested layout is stored in the
        /// field first, so the SetDisplayType call inside CreateSeries applies it.
        /// </summary>
        public ClockChart(SeriesView seriesType)
        {
            InitializeComponent();
            this.viewSeries = seriesType;

            SetPanelProperties();
            SetLegendProperties();
            CreateCustomAxes();
            SetBottomAxisProperties();
            CreateSeries();

            _updateMarkerDelagate = UpdateMarkerPosition;
        }

        /// <summary>
        /// Styles the background per platform. On iOS the walls and panel are set to opaque white;
        /// elsewhere the panel takes DefinedColors.PanelArea. Both paths then remove bevels and
        /// gradient and switch to a flat 2D view with no header.
        /// </summary>
        private void SetPanelProperties()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                Walls.Back.Color = Color.White;
                Walls.Bottom.Color = Color.White;
                Walls.Left.Color = Color.White;
                Walls.Right.Color = Color.White;
                Walls.Back.Transparent = false;
                Walls.Bottom.Transparent = false;
                Walls.Left.Transparent = false;
                Walls.Right.Transparent = false;
                Panel.Color = Color.White;
                Panel.Transparent = false;
            }
            else
            {
                Panel.Transparent = false;
                Panel.Transparency = 100;
                Panel.Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea;
                Panel.Gradient.Visible = false;
            }

            Walls.Back.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            Walls.Back.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;
            Walls.Back.Pen.Visible = false;
            Panel.Gradient.Visible = false;
            Panel.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            Panel.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;

            Header.Visible = false;
            Walls.View3D = false;
            Aspect.View3D = false;
        }

        private void SetLegendProperties()
        {
            Legend.Visible = false;
        }

        /// <summary>
        /// The Axis constructor flags are horizontal and other-side. The percentage axis is
        /// vertical on the default side, the divider is horizontal, and the marker axis is vertical
        /// on the opposite side.
        /// </summary>
        private void CreateCustomAxes()
        {
            _customYAxis = Axes.Custom.Add(new Axis(false, false, Chart));
            _splittedXAxis = Axes.Custom.Add(new Axis(true, false, this.Chart));
            _splittedXAxis.RelativePosition = CENTERPOSITION + splitViewSpacing;
            _splittedXAxis.Visible = false;
            _markerYAxis = Axes.Custom.Add(new Axis(false, true, Chart));
            _markerYAxis.Visible = false;
            _markerYAxis.Minimum = 0;
            _markerYAxis.Maximum = 1;
            _markerYAxis.StartPosition = 0;
            _markerYAxis.EndPosition = 100;
        }

        /// <summary>
        /// Fixes the bottom axis to 0..86400 seconds and replaces automatic labels with hand-made
        /// ones every two hours. The labels are formatted for the current clock type and
        /// lowercased.
        /// </summary>
        private void SetBottomAxisProperties()
        {
            var bottomAxis = Axes.Bottom;
            bottomAxis.Visible = true;
            bottomAxis.Automatic = false;
            bottomAxis.AutomaticMaximum = false;
            bottomAxis.AutomaticMinimum = false;
            bottomAxis.Increment = Utils.GetDateTimeStep(DateTimeSteps.TwoHours);
            bottomAxis.Labels.AutoSize = false;
            bottomAxis.LabelsOnAxis = true;
            if (UnitConverter.CurrentClockType == ClockType.Time24hr)
            {
                bottomAxis.Labels.DateTimeFormat = "H:mm";
            }
            else
            {
                bottomAxis.Labels.DateTimeFormat = "hh:mm tt";
            }
            bottomAxis.Labels.Font.Size = 8;
            bottomAxis.Labels.Items.Clear();
            // Twelve labels for hours 0, 2, ... 22 at i * 7200 seconds. For example, i = 7 places
            // the text for 14:00 at 50400, shown as 14:00 in 24-hour format or 02:00 pm in 12-hour
            // format.
            for (int i = 0; i <= 11; i++)
            {
                // Only the hour of this date matters; it exists to produce the label text.
                DateTime tempTime = new DateTime(1, 1, 1, i * 2, 0, 0);
                string parsedString = tempTime.ToString(bottomAxis.Labels.DateTimeFormat).ToLower();
                bottomAxis.Labels.Items.Add(i * LabelInterval, parsedString);
            }
            // The extra label at 86400 repeats the midnight text, so the right end of the axis
            // reads as the next midnight.
            DateTime dt = new DateTime(1, 1, 1, 0, 0, 0);
            string parseString = dt.ToString(bottomAxis.Labels.DateTimeFormat).ToLower();
            bottomAxis.Labels.Items.Add(24 * SecondsPerHour, parseString);
            bottomAxis.SetMinMax(0, 24 * SecondsPerHour);
            bottomAxis.MinimumOffset = 0;

            bottomAxis.Grid.Visible = false;
        }

        /// <summary>
        /// Turns an axis into a fixed 0..1 scale whose only labels and ticks are ON at 1 and OFF at
        /// 0, spanning the axis's full length.
        /// </summary>
        private void SetAxisAsONOFF(Axis ax)
        {
            ax.Automatic = false;
            ax.AutomaticMaximum = false;
            ax.AutomaticMinimum = false;
            ax.Labels.Items.Clear();
            ax.LabelsOnAxis = true;
            ax.Labels.Font.Size = 8;
            ax.Minimum = 0;
            ax.Maximum = 1;
            ax.Labels.Style = AxisLabelStyle.Text;
            ax.Labels.Items.Add(1, "ON");
            ax.Labels.Items.Add(0, "OFF");
            ax.Visible = true;
            ax.TickOnLabelsOnly = true;
            ax.Ticks.Visible = true;
            ax.StartPosition = 0;
            ax.EndPosition = 100;
        }

        /// <summary>
        /// Fixes an axis to a percentage scale labelled only at 0% and 100%. The minimum of -0.25
        /// and the top offset leave a small margin, so values of exactly 0 or 100 are not drawn on
        /// the axis edges.
        /// </summary>
        private void SetAxisAsPercentage(Axis ax)
        {
            ax.Automatic = false;
            ax.AutomaticMaximum = false;
            ax.AutomaticMinimum = false;
            ax.Labels.Items.Clear();
            ax.LabelsOnAxis = true;
            ax.Labels.Font.Size = 8;
            ax.Minimum = -0.25;
            ax.Maximum = 100;
            ax.MinimumOffset = 0;
            ax.MaximumOffset = 2;
            ax.Labels.Style = AxisLabelStyle.Text;
            ax.Labels.Items.Add(0, "0%");
            ax.Labels.Items.Add(100, "100%");
            ax.Visible = true;
            ax.TickOnLabelsOnly = true;
            ax.Ticks.Visible = true;
            ax.StartPosition = 0;
            ax.EndPosition = 100;

        }

        /// <summary>
        /// Configures both axes over the full height and then removes their label items. In the
        /// combined view neither the ON/OFF nor the percentage text is drawn, while the scales stay
        /// in place.
        /// </summary>
        private void SetAxesForCombined(Axis onoffAxis, Axis percentageAxis)
        {
            SetAxisAsONOFF(onoffAxis);
            onoffAxis.Labels.Items.Clear();
            SetAxisAsPercentage(percentageAxis);
            percentageAxis.Labels.Items.Clear();

            onoffAxis.StartPosition = 0;
            onoffAxis.EndPosition = 100;

            percentageAxis.StartPosition = 0;
            percentageAxis.EndPosition = 100;
        }

        /// <summary>
        /// Gives each axis its own band: with spacing 3 the on/off axis covers 53..100 and the
        /// percentage axis 0..47 percent of the length, and the divider axis is shown between them.
        /// SetDisplayType hides the divider again for every other layout.
        /// </summary>
        private void SetAxesForSplit(Axis onoffAxis, Axis percentageAxis)
        {
            SetAxisAsONOFF(onoffAxis);
            SetAxisAsPercentage(percentageAxis);
            onoffAxis.StartPosition = CENTERPOSITION + splitViewSpacing;
            onoffAxis.EndPosition = 100;
            percentageAxis.StartPosition = 0;
            percentageAxis.EndPosition = CENTERPOSITION - splitViewSpacing;
            _splittedXAxis.Visible = true;
        }

        /// <summary>
        /// Creates the three series, registers them with the chart and applies their styling. The
        /// Area and Line types chosen here are what the casts in the Set...Properties methods
        /// expect. The final SetDisplayType call applies the current ViewSeries.
        /// </summary>
        public void CreateSeries(bool isCT2 = false)
        {
            _onoffSeries = new Area();
            _percentageSeries = new Line();
            _markerSeries = new Line();
            this.IsCT2 = isCT2;

            Series.Add(_onoffSeries);
            Series.Add(_percentageSeries);
            Series.Add(_markerSeries);

            SetOnOffSeriesProperties();
            SetPercentageSeriesProperties();
            SetMarkerProperties();
            SetDisplayType(ViewSeries);
        }
        /// <summary>
        /// Two points at the same x with y 0 and 1 on _markerYAxis draw a vertical line.
        /// SetMarkerTo later moves both points by index, so they must remain the first two points
        /// of the series.
        /// </summary>
        private void SetMarkerProperties()
        {
            Line line = ((Line)_markerSeries);
            line.Color = DefinedColors.GraphMarkerColor;
            line.ShowInLegend = false;
            _markerSeries.VertAxis = VerticalAxis.Custom;
            _markerSeries.CustomVertAxis = _markerYAxis;
            _markerSeries.HorizAxis = HorizontalAxis.Bottom;
            _markerSeries.XValues.DateTime = false;
            _markerSeries.Clear();
            _markerSeries.Add(0, 0);
            _markerSeries.Add(0, 1);
        }
        private void SetOnOffSeriesProperties()
        {
            Area area = ((Area)_onoffSeries);
            // Stairs keeps each point's value flat until the next x, so the area shows on/off as
            // steps rather than slopes.
            area.Stairs = true;
            area.ColorEach = false;
            area.ShowInLegend = false;
            area.LinePen.Visible = false;
            area.AreaLines.Visible = false;
            area.Color = DefinedColors.GraphArea;
            _onoffSeries.Title = "On";
            _onoffSeries.XValues.DateTime = false;
            _onoffSeries.VertAxis = VerticalAxis.Left;
            _onoffSeries.Visible = true;
        }

        /// <summary>
        /// No vertical axis is chosen here; SetPercentageSeriesToYAxis binds one for each layout.
        /// </summary>
        private void SetPercentageSeriesProperties()
        {
            Line line = ((Line)_percentageSeries);
            line.Color = Color.Red;
            line.ShowInLegend = false;
            _percentageSeries.Title = "Percentage";

            _percentageSeries.XValues.DateTime = false;
            _percentageSeries.Visible = true;
        }
        /// <summary>
        /// Uses the custom-axis slot when the given axis is custom, and clears that slot for the
        /// left axis, then makes the axis visible.
        /// </summary>
        private void SetPercentageSeriesToYAxis(Axis ax)
        {
            if (ax.IsCustom())
            {
                _percentageSeries.VertAxis = VerticalAxis.Custom;
                _percentageSeries.CustomVertAxis = ax;
            }
            else
            {
                _percentageSeries.VertAxis = VerticalAxis.Left;
                _percentageSeries.CustomVertAxis = null;
            }

            ax.Visible = true;
        }

        /// <summary>
        /// relTime is in seconds from midnight, the same scale as the bottom axis.
        /// </summary>
        private void SetMarkerTo(int relTime)
        {
            _markerSeries[0].X = relTime;
            _markerSeries[1].X = relTime;
        }
        /// <summary>
        /// Starts by hiding both data series, the custom axis and the divider, so no setting from
        /// the previous layout survives; each case then turns back on only what it needs. The
        /// marker series is not touched and stays visible in every layout. The left axis is
        /// reconfigured in each case rather than hidden.
        /// </summary>
        private void SetDisplayType(SeriesView sv)
        {
            //Start with the default
            _customYAxis.Visible = false;
            _splittedXAxis.Visible = false;
            _percentageSeries.Visible = false;
            _onoffSeries.Visible = false;
            // Apply the view appropriate
            switch (sv)
            {
                case SeriesView.onoffSeriesOnly:
                    _onoffSeries.Visible = true;
                    SetAxisAsONOFF(Axes.Left);
                    break;
                case SeriesView.percentageSeriesOnly:
                    SetAxisAsPercentage(Axes.Left);
                    SetPercentageSeriesToYAxis(Axes.Left);
                    _percentageSeries.Visible = true;
                    break;
                case SeriesView.SeriesCombination:
                    _onoffSeries.Visible = true;
                    _percentageSeries.Visible = true;
                    SetAxesForCombined(Axes.Left, _customYAxis);
                    SetPercentageSeriesToYAxis(_customYAxis);
                    break;
                case SeriesView.SeriesSplitted:
                    _onoffSeries.Visible = true;
                    _percentageSeries.Visible = true;
                    SetAxesForSplit(Axes.Left, _customYAxis);
                    SetPercentageSeriesToYAxis(_customYAxis);
                    break;
            }
        }

        /// <summary>
        /// Uses local time truncated to whole seconds; for example, 13:30:15.8 gives 48615, which
        /// matches the bottom axis scale.
        /// </summary>
        private void UpdateMarkerPosition()
        {
            var nowtimeofday = DateTime.Now.TimeOfDay;
            int secondsFromMidnight = (int) (nowtimeofday.TotalSeconds);
            SetMarkerTo(secondsFromMidnight);
        }


        /// <summary>
        /// Builds the on/off steps for light clock events. Each item is cast to
        /// LightClockDetailsDataItem in the loop, so the list must hold only that type. Events at
        /// or beyond 86400 seconds are dropped, and the rest are sorted by start time.
        /// </summary>
        public void SetLightClockOnOffData(List<ClockDetailsDataItemBase> events)
        {
            _onoffSeries.Clear();
            const uint A_DAY = 86400;

            List<LightClockDetailsDataItem> eventList = new List<LightClockDetailsDataItem>();
            foreach (LightClockDetailsDataItem evt in events)
            {
                if (evt.TimeStart.GetValue() < A_DAY) eventList.Add(evt);
            }
            eventList.Sort((evt1, evt2) => evt1.TimeStart.GetValue().CompareTo(evt2.TimeStart.GetValue()));

            if (eventList.Count > 0)
            {
                // State carries over midnight: if the latest event of the day switches on, the day
                // starts on. Example: OFF at 21600 and ON at 64800 produce points (0,1),
                // (21600,0), (64800,1) and (86400,1), so the output is on until 06:00, off until
                // 18:00, then on to the end.
                if (eventList[eventList.Count - 1].RelayOnOff.GetValue())
                {
                    _onoffSeries.Add(0, 1);
                }

                int index = 1;
                LightClockDetailsDataItem prevEvent = null;
                foreach (LightClockDetailsDataItem evt in eventList)
                {
                    if (prevEvent != null)
                    {
                        // When two events share a start time, only a change of state adds a point.
                        // ON is shifted one second later and OFF one second earlier, so the two
                        // points do not share an x; a repeat of the same state adds nothing.
                        if (prevEvent.TimeStart == evt.TimeStart)
                        {
                            if (prevEvent.RelayOnOff.GetValue() != evt.RelayOnOff.GetValue())
                            {
                                if (evt.RelayOnOff.GetValue())
                                {
                                    _onoffSeries.Add(evt.TimeStart.GetValue() + 1, 1);
                                }
                                else
                                {
                                    _onoffSeries.Add((double)evt.TimeStart.GetValue() - 1, 0);
                                }
                            }
                        }
                        else
                        {
                            _onoffSeries.Add(evt.TimeStart.GetValue(), Convert.ToInt16(evt.RelayOnOff.GetValue()));
                        }
                    }
                    else
                    {
                        // First event. Always add event
                        _onoffSeries.Add(evt.TimeStart.GetValue(), Convert.ToInt16(evt.RelayOnOff.GetValue()));
                    }

                    // For last event, close the series at the end of the day
                    if (index == eventList.Count)
                    {
                        // After the last event a closing point at 86400 with value 1 is added, so
                        // the step of that event runs to the right edge of the axis.
                        if (evt.TimeStart != A_DAY)
                        {
                            _onoffSeries.Add(A_DAY, 1);
                        }

                    }

                    index += 1;
                    prevEvent = evt;

                }

            }

            UpdateMarkerPosition();
        }



        /// <summary>
        /// Builds on/off steps for CT2 events as a list of (seconds, value) points, which is sorted
        /// and copied into the series at the end. With useRuntime each event runs from TimeStart
        /// for TimeRunFor seconds; otherwise it runs from TimeOnAt to TimeOffAt.
        /// </summary>
        public void SetCT2OnOffData(List<ClockDetailsDataItemBase> events, bool useRuntime)
        {
            List<Tuple<double, double>> onoffEvents = new List<Tuple<double, double>>();
            _onoffSeries.Clear();
            const uint A_DAY = 86400;

            List<ClockDetailsDataItemBase> eventList = new List<ClockDetailsDataItemBase>();
            if (useRuntime)
            {
                foreach (ClockDetailsDataItemBase evt in events)
                {
                    // Only events that start within the day and have a positive run time are used.
                    if (evt.TimeStart.GetValue() < A_DAY && evt.TimeRunFor.GetValue() > 0) { eventList.Add(evt); }
                }

                foreach (ClockDetailsDataItemBase evt in eventList)
                {
                    uint timeon = evt.TimeStart.GetValue();
                    uint timeoff = timeon + evt.TimeRunFor.GetValue();
                    //if the time of is past midnight we know that it needs to end in a cutoff
                    if (timeoff >= A_DAY)
                    {
                        // A run past midnight wraps the off time, and the points at 0 and 86400
                        // mark both edges of the day as on. Example: start 79200 with run 14400
                        // gives off 93600, wrapped to 7200; the sorted points are (0,1), (7200,0),
                        // (79200,1), (86400,1).
                        timeoff %= A_DAY;
                        //if the start came after the end in, we know that the cutoff start at midnight.
                        onoffEvents.Add(new Tuple<double, double>(0, 1));
                        onoffEvents.Add(new Tuple<double, double>(A_DAY, 1));
                    }
                    //loop to check all the other clock events to determine if the current clock solely drives
                    bool intersects = false;
                    // The OFF point is dropped when this event's off time falls inside another
                    // event's window [on2, off2), or outside the gap of a window that wraps
                    // midnight, because that event keeps the output on. A window whose wrapped end
                    // equals its start counts as covering the whole day.
                    foreach (ClockDetailsDataItemBase evt2 in eventList)
                    {
                        if (evt2 != evt)
                        {
                            // Determine if this evt is the only thing driving the clock.
                            uint timeon2 = evt2.TimeStart.GetValue();
                            uint timeoff2 = timeon2 + evt2.TimeRunFor.GetValue();
                            if (timeoff2 >= A_DAY)
                            {
                                timeoff2 %= A_DAY;
                            }

                            if (timeoff2 > timeon2)
                            {
                                intersects |= (timeoff >= timeon2 && timeoff < timeoff2);
                            }
                            else if (timeoff2 < timeon2)
                            {
                                timeoff2 %= A_DAY;
                                intersects |= (timeoff >= timeon2 || timeoff < timeoff2);
                            }
                            else
                            {
                                intersects = true;
                            }
                        }
                    }

                    //a full day event never turns off
                    intersects |= (evt.TimeRunFor == A_DAY);

                    //Add the on event
                    onoffEvents.Add(new Tuple<double, double>((double)timeon, 1));
                    if (!intersects)
                    {
                        //Add the off event
                        onoffEvents.Add(new Tuple<double, double>(timeoff, 0));
                    }
                }


            }
            else

            {
                foreach (ClockDetailsDataItemBase evt in events)
                {
                    // Both times must lie within the day; on at or after off is treated as a run
                    // over midnight.
                    if (evt.TimeOnAt.GetValue() < A_DAY && evt.TimeOffAt.GetValue() < A_DAY)
                    {
                        eventList.Add(evt);
                    }
                }

                foreach (ClockDetailsDataItemBase evt in eventList)
                {
                    //if the time of is past midnight we know that it needs to end in a cutoff
                    if (evt.TimeOnAt.GetValue() >= evt.TimeOffAt.GetValue())
                    {
                        //if the start came after the end in, we know that the cutoff start at midnight.
                        onoffEvents.Add(new Tuple<double, double>(0, 1));
                        onoffEvents.Add(new Tuple<double, double>(A_DAY, 1));
                    }
                    //loop to check all the other clock events to determine if the current clock solely drives
                    bool intersects = false;
                    // Same overlap test as the runtime branch, using TimeOnAt and TimeOffAt
                    // directly.
                    foreach (ClockDetailsDataItemBase evt2 in eventList)
                    {
                        if (evt2 != evt)
                        {
                            // Determine if this evt is the only thing driving the clock.
                            if (evt2.TimeOffAt.GetValue() > evt2.TimeOnAt.GetValue())
                            {
                                intersects |= (evt.TimeOffAt.GetValue() >= evt2.TimeOnAt.GetValue() && evt.TimeOffAt.GetValue() < evt2.TimeOffAt.GetValue());
                            }
                            else if (evt2.TimeOffAt.GetValue() < evt2.TimeOnAt.GetValue())
                            {
                                intersects |= (evt.TimeOffAt.GetValue() >= evt2.TimeOnAt.GetValue() || evt.TimeOffAt.GetValue() < evt2.TimeOffAt.GetValue());
                            }
                            else
                            {
                                intersects = true;
                            }
                        }
                    }

                    //an event that turns on and off at the same time never turns off
                    intersects |= (evt.TimeOnAt == evt.TimeOffAt);

                    //Add the on event
                    onoffEvents.Add(new Tuple<double, double>((double)evt.TimeOnAt.GetValue(), 1));
                    if (!intersects)
                    {
                        //Add the off event
                        onoffEvents.Add(new Tuple<double, double>((double)evt.TimeOffAt.GetValue(), 0));
                    }
                }
            }

            // OrderBy is stable, so points at the same second keep the order they were added in;
            // the series receives them in ascending x.
            onoffEvents = onoffEvents.OrderBy(e => e.Item1).ToList();
            foreach (Tuple<double, double> evt in onoffEvents)
            {
                _onoffSeries.Add(evt.Item1, evt.Item2);
            }

            onoffEvents.Clear();

            // Make sure the marker is in the right position after the axis changed
            UpdateMarkerPosition();
        }


        /// <summary>
        /// Builds on/off steps from every event by TimeOnAt and TimeOffAt, skipping events whose
        /// TimeRunFor is zero. The input is sorted by on time, and the collected points are sorted
        /// again by x before being copied into the series.
        /// </summary>
        public void SetOnOffData(List<ClockDetailsDataItemBase> events)
        {
            List<Tuple<double, double>> onoffEvents = new List<Tuple<double, double>>();
            _onoffSeries.Clear();
            const uint A_DAY = 86400;

            List<ClockDetailsDataItemBase> eventList = new List<ClockDetailsDataItemBase>();
            foreach (ClockDetailsDataItemBase evt in events)
            {
                eventList.Add(evt);
            }

            eventList.Sort((evt1, evt2) => evt1.TimeOnAt.GetValue().CompareTo(evt2.TimeOnAt.GetValue()));

            bool FullDayOnSet = false; // When full day events are processed, ensures that midnight events are touched once only.

            foreach (ClockDetailsDataItemBase evt in eventList)
            {
                if (evt.TimeRunFor != 0)
                {
                    //if the start time is past midnight we know that it needs to end in a cutoff // or a full day event does
                    if (evt.TimeOnAt.GetValue() > evt.TimeOffAt.GetValue() || evt.TimeRunFor.GetValue() == A_DAY)
                    {
                        // An event that wraps past midnight or runs the full 86400 seconds adds
                        // the edge points (0,1) and (86400,1); the flag keeps any later such event
                        // from adding them again.
                        if (!FullDayOnSet)
                        {
                            //if the start came after the end in, we know that the cutoff start at midnight.
                            onoffEvents.Add(new Tuple<double, double>(0, 1));
                            onoffEvents.Add(new Tuple<double, double>(A_DAY, 1));
                            FullDayOnSet = true;
                        }
                    }


                    //loop to check all the other clock events to determine if the current clock solely drives
                    bool intersects = false;
                    // Unlike SetCT2OnOffData, another event whose on and off times are equal
                    // counts as covering this off time only when it runs the full day.
                    foreach (ClockDetailsDataItemBase evt2 in eventList)
                    {
                        if (evt2 != evt)
                        {
                            // Determine if this evt is the only thing driving the clock.
                            if (evt2.TimeOffAt.GetValue() > evt2.TimeOnAt.GetValue())
                            {
                                intersects |= (evt.TimeOffAt.GetValue() >= evt2.TimeOnAt.GetValue() && evt.TimeOffAt.GetValue() < evt2.TimeOffAt.GetValue());
                            }
                            else if (evt2.TimeOffAt.GetValue() < evt2.TimeOnAt.GetValue())
                            {
                                intersects |= (evt.TimeOffAt.GetValue() >= evt2.TimeOnAt.GetValue() || evt.TimeOffAt.GetValue() < evt2.TimeOffAt.GetValue());
                            }
                            else
                            {
                                intersects |= (evt2.TimeRunFor == A_DAY); //==true when a full day event happened earlier.
                            }
                        }
                    }


                    // A full-day event is marked as covered, so of its own points only the ON
                    // point is added, alongside the day-edge points.
                    intersects |= (evt.TimeRunFor == A_DAY);


                    //Add the on event
                    onoffEvents.Add(new Tuple<double, double>((double)evt.TimeOnAt.GetValue(), 1));


                    //Add the off event
                    if (evt.TimeRunFor == A_DAY)
                    {
                        if (!intersects)
                        {
                            onoffEvents.Add(new Tuple<double, double>((double)evt.TimeOffAt.GetValue() - 1, 0));

                        }
                    }
                    else
                    {
                        if (!intersects)
                        {
                            onoffEvents.Add(new Tuple<double, double>((double)evt.TimeOffAt.GetValue(), 0));
                        }
                    }

                }
            }
            onoffEvents = onoffEvents.OrderBy(e => e.Item1).ToList();
            foreach (Tuple<double, double> evt in onoffEvents)
            {
                _onoffSeries.Add(evt.Item1, evt.Item2);
            }

            onoffEvents.Clear();

            // Make sure the marker is in the right position after the axis changed
            UpdateMarkerPosition();
        }

        /// <summary>
        /// Rebuilds the bottom axis labels from the current UnitConverter clock type; call it after
        /// that setting changes between 12 and 24 hours.
        /// </summary>
        public void UpdateTimeAxis()
        {
            SetBottomAxisProperties();
        }
        
        /// <summary>
        /// Moves the marker and returns true, the value a Xamarin.Forms Device.StartTimer callback
        /// returns to keep repeating.
        /// </summary>
        private bool UpdateMarkerTimerCallback()
        {
            UpdateMarkerPosition();
            return true;
        }

        /// <summary>
        /// Collects (start, percentage) pairs in input order, then sorts them by time before
        /// filling the line. For CT2 the first item at 86400 is kept, and everything after it in
        /// the list is ignored. The marker is not moved here.
        /// </summary>
        public void SetDimmerDataNoLayout(List<LightClocksDimmerGraphDataItem> events)
        {
            _percentageSeries.Clear();
            List<Tuple<uint, uint>> dimmerEvents = new List<Tuple<uint, uint>>();
            foreach (LightClocksDimmerGraphDataItem evt in events)
            {
                dimmerEvents.Add(new Tuple<uint, uint>(evt.TimeStart, evt.DimmerPercentage));
                if (IsCT2 && evt.TimeStart == SecondsPerDay)
                {
                    break;
                }
            }
           
            dimmerEvents = dimmerEvents.OrderBy(e => e.Item1).ToList();
            foreach (Tuple<uint, uint> evt in dimmerEvents)
            {
                _percentageSeries.Add((double)evt.Item1, (double)evt.Item2);
            }

            dimmerEvents.Clear();
        }

        /// <summary>
        /// Empties the on/off and percentage series; the marker keeps its two points, so
        /// SetMarkerTo still works afterwards.
        /// </summary>
        public void ClearData()
        {
            _percentageSeries.Clear();
            _onoffSeries.Clear();
        }
    }
}
