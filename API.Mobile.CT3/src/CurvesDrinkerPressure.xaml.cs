/*
 * Shows one pressure curve and lets the user edit it. The page binds to the shared
 * App.CurvesPDSRegulatorPressureData model, draws its PressureSeries as a red line, and draws a
 * vertical marker at the model's current day. It also lets the user change the curve's active
 * switch and its day, sending each change to the current house or to all houses. The constructor
 * subscribes to the model and builds the chart. OnDisappearing unsubscribes and sets
 * _unsubscribed, so the next OnAppearing subscribes again before refreshing the chart data.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Resx;
using Valroza.CT3.UI.Application;
using Steema.TeeChart.Styles;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class CurvesDrinkerPressure : BasePage
    {
        #region Fields

        /// <summary>
        /// Holds the last list entry handed to the Editor view by OnListSelection.
        /// </summary>
        private API.Mobile.CT3.Model.Curves.CurvesPDSRegulatorPressureEntry _currentItem;
        /// <summary>
        /// Starts false because the constructor has already subscribed, so the first OnAppearing
        /// must not subscribe a second time.
        /// </summary>
        private bool _unsubscribed;

        /// <summary>
        /// Created by SetChartPanelProperties and shared by the other chart setup methods and by
        /// OnAppearing.
        /// </summary>
        Steema.TeeChart.Chart _tChart1;
        Steema.TeeChart.Styles.Series _pressureSeries = new Line();
        Steema.TeeChart.Styles.Series _markerSeries = new Line();
        #endregion Fields


        #region Constructor

        /// <summary>
        /// Create the page and initialize the bindings
        /// </summary>
        public CurvesDrinkerPressure()
        {
            // The subscription task is started but not awaited, so the page is built while the
            // subscription runs.
            App.CurvesPDSRegulatorPressureData.Subscribe().ConfigureAwait(false);
            InitializeComponent();

            // Add property to the house selector so that it can update the
            // House Number if Curve day Entry is filled in
            HouseSelector.BaseDataModels.Add(App.CurvesPDSRegulatorPressureData);
            this.HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;


            BPNumberLabel.Text = "";
            CurveActiveLabel.Text = AppResources.Curves_MinimumVentilationTimer_CurveActiveText;
            BPDayLabel.Text = AppResources.Curves_MinimumVentilationTimer_TimerDayText;
            CurveValueText.Text = AppResources.Curves_SetTemperature_TempValueText;
            BPTextLabel.Text = "Pressure";
            DayText.Text = AppResources.Curves_MinimumVentilationTimer_TimerDayText;

            App.CurvesPDSRegulatorPressureData.HeadingText = AppResources.Curves_PDSRegulatorPressure_Title;

            this.BindingContext = App.CurvesPDSRegulatorPressureData;

            // Wire up the event handler for the Selction
            setDrinkerPressureList.ItemSelected += OnListSelection;

            SetDayEntry.Completed += SetDayEntry_Completed;
            SetCurveActiveSwitch.Toggled += SetActiveOnChanged;

            _pressureSeries.Clear();
            _markerSeries.Clear();

            // SetChartPanelProperties must run first because it creates _tChart1, which the next
            // three methods configure. The series must exist before the chart is handed to
            // TeeChartView below.
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();

            TeeChartView.Chart = _tChart1;
            TeeChartView.HeightRequest = 200;
        }
        #endregion Constructor

        #region Page Navigation and State Event Handlers

        /// <summary>
        /// The page is visible on the device so start any processing.
        /// </summary>
        protected override void OnAppearing()
        {
            // Subscribes again only after OnDisappearing has unsubscribed; the first appearance
            // relies on the constructor's subscription.
            if (_unsubscribed)
            {
                _unsubscribed = false;
                App.CurvesPDSRegulatorPressureData.Subscribe().ConfigureAwait(false);
            }
            // The bottom axis is set to manual in SetChartAxesProperties, so its range is taken
            // here from the X extent of the freshly bound pressure data.
            _pressureSeries.DataSource = App.CurvesPDSRegulatorPressureData.PressureSeries;
            _tChart1.Axes.Bottom.Minimum = Math.Min(_pressureSeries.MinXValue(), _pressureSeries.MinXValue());
            _tChart1.Axes.Bottom.Maximum = Math.Max(_pressureSeries.MaxXValue(), _pressureSeries.MaxXValue());

            // The marker is rebuilt on each appearance as two points at x = the current day, for
            // example (25, left axis max Y) and (25, 0). These draw a vertical line at day 25 that
            // spans the plotted pressure range.
            _markerSeries.Clear();
            _markerSeries.Add(App.CurvesPDSRegulatorPressureData.RegulatorPressureDay.GetValue(), _tChart1.Axes.Left.MaxYValue);
            _markerSeries.Add(App.CurvesPDSRegulatorPressureData.RegulatorPressureDay.GetValue(), 0);

            base.OnAppearing();
        }


        /// <summary>
        /// If we are leaving the page unexpectedly then we need to call
        /// the Unsubscribe. Calling the Unsubscribe twice can be done
        /// safely calling Unsubscribe program the CT data collector. The second
        /// call will be ignored.
        /// </summary>
        protected override void OnDisappearing()
        {
            // Unsubscribes on every disappearance, with no check for where the page is going, and
            // records that so OnAppearing can subscribe again.
            App.CurvesPDSRegulatorPressureData.Unsubscribe().ConfigureAwait(false);
            _unsubscribed = true;

            base.OnDisappearing();
        }
        #endregion Page Navigation and State Event Handlers

        #region Entry Event Handlers

        /// <summary>
        /// The active state changed
        /// </summary>
        private async void SetActiveOnChanged(object sender, ToggledEventArgs e)
        {
            // Only perform an update if the state is different from the current one
            if (App.CurvesPDSRegulatorPressureData.RegulatorPressureActive.GetValue() == App.CurvesPDSRegulatorPressureData.RegulatorPressureActiveUI)
            {
                // Sends nothing when the model's active value already equals
                // RegulatorPressureActiveUI.
                return;
            }

            var selection = "";
            try
            {
                // Handle querying the user for the destination of the change.
                var gwVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                if (gwVersion.Major >= 3 && gwVersion.Revision > 316)
                {
                    // DisplayActionSheet returns the text of the tapped button, so "Cancel" or any
                    // other answer falls through to the default case below.
                    selection = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                }
                else
                {
                    selection = "Current House";
                }
            }
            catch
            {
                // If reading the gateway version or showing the prompt throws, the change still
                // goes to the current house only.
                selection = "Current House";
            }

            // Perform the actual update based on the desired destination.
            switch (selection)
            {
                case "Current House":
                    // The model value is set before SendData. The argument false goes with the
                    // current house and true with all houses.
                    App.CurvesPDSRegulatorPressureData.RegulatorPressureActive.SetValue(SetCurveActiveSwitch.IsToggled);
                    await App.CurvesPDSRegulatorPressureData.RegulatorPressureActive.SendData(false);
                    break;
                case "All Houses":
                    App.CurvesPDSRegulatorPressureData.RegulatorPressureActive.SetValue(SetCurveActiveSwitch.IsToggled);
                    await App.CurvesPDSRegulatorPressureData.RegulatorPressureActive.SendData(true);
                    break;
                default:
                    // On cancel, the switch is put back to the model's value, so the UI does not
                    // show a change that was never sent.
                    SetCurveActiveSwitch.IsToggled = App.CurvesPDSRegulatorPressureData.RegulatorPressureActive.GetValue();
                    break;
            }

        }

        /// <summary>
        /// The Day entry value changed and send the new value to the gateway
        /// to be updated
        /// </summary>
        private async void SetDayEntry_Completed(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SetDayEntry.Text))
            {
                return;
            }

            // Non-numeric text is cleared without prompting. Text that parses is converted again
            // with Convert.ToInt32 in the cases below.
            if (!int.TryParse(SetDayEntry.Text, out _))
            {
                SetDayEntry.Text = "";
                return;
            }

            var selection = "";
            try
            {
                // Handle querying the user for the destination of the change.
                var gwVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                if (gwVersion.Major >= 3 && gwVersion.Revision > 316)
                {
                    selection = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                }
                else
                {
                    selection = "Current House";
                }
            }
            catch
            {
                selection = "Current House";
            }

            // Perform the actual update based on the desired destination.
            switch (selection)
            {
                case "Current House":
                    App.CurvesPDSRegulatorPressureData.RegulatorPressureDay.SetValue(Convert.ToInt32(SetDayEntry.Text));
                    await App.CurvesPDSRegulatorPressureData.RegulatorPressureDay.SendData(false);
                    break;
                case "All Houses":
                    App.CurvesPDSRegulatorPressureData.RegulatorPressureDay.SetValue(Convert.ToInt32(SetDayEntry.Text));
                    await App.CurvesPDSRegulatorPressureData.RegulatorPressureDay.SendData(true);
                    break;
                // On cancel nothing is sent, but the entry is still cleared below.
                default:
                    break;
            }

            SetDayEntry.Text = "";// flush out what was entered so the page does not reload it
        }

        #endregion Entry Event Handlers

        /// <summary>
        /// List selection event handler
        /// </summary>
        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises ItemSelected again with a null item, and
            // this check makes that second call do nothing.
            if (setDrinkerPressureList.SelectedItem != null)
            {
                // Hide and display the correct editor ares,
                _currentItem = (CurvesPDSRegulatorPressureEntry)e.SelectedItem;
                Editor.Data = _currentItem;
                Editor.IsVisible = true;
            }

            // Resetting the selection lets the same row be tapped again to reopen the editor.
            setDrinkerPressureList.SelectedItem = null;
        }

        #region TChart setup procedures

        /// <summary>
        /// Creates the chart object itself, so it must be called before any other chart setup
        /// method.
        /// </summary>
        private void SetChartPanelProperties()
        {
            _tChart1 = new Steema.TeeChart.Chart();

            // On iOS the walls and panel are painted opaque white. Other platforms use
            // DefinedColors.PanelArea for the panel with no gradient.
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
                _tChart1.Panel.Color = DefinedColors.PanelArea;
                _tChart1.Panel.Gradient.Visible = false;
            }

            _tChart1.Panel.BevelInner = Steema.TeeChart.Drawing.BevelStyles.None;
            _tChart1.Panel.BevelOuter = Steema.TeeChart.Drawing.BevelStyles.None;

            _tChart1.Header.Visible = false;

            // Zoom is turned off and both 3D options are disabled, so the chart is a fixed 2D line
            // plot.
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
            // bottom axis
            var bottomAxis = _tChart1.Axes.Bottom;
            bottomAxis.Visible = true;
            // The bottom axis is manual so that OnAppearing can set its range from the data. The
            // left axis scales itself, starting from 0.
            bottomAxis.Automatic = false;

            //left axis
            var leftAxis = _tChart1.Axes.Left;
            leftAxis.Visible = true;
            leftAxis.Automatic = true;
            leftAxis.Minimum = 0;
        }

        private void SetChartSeriesProperties()
        {
            // Replaces the Line instances created by the field initializers. The pressure series
            // is added first and the marker series second.
            _pressureSeries = new Line();

            _tChart1.Series.Add(_pressureSeries);

            _pressureSeries.Color = Color.Red;
            _pressureSeries.Title = "Pressure";

            // The marker is a wider line in DefinedColors.GraphMarkerColor and is kept out of the
            // legend.
            _markerSeries = new Line();
            ((Line)_markerSeries).LinePen.Width = 2;

            _tChart1.Series.Add(_markerSeries);

            _markerSeries.ShowInLegend = false;
            _markerSeries.Color = DefinedColors.GraphMarkerColor;

        }
        #endregion TChart setup procedures
    }
}
