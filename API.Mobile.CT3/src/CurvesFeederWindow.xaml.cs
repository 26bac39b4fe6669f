/*
 * A Xamarin.Forms page that shows and edits feeder-window curves held in the shared
 * App.CurvesFeederWindowData model. A picker chooses the curve index. That index drives the active
 * switch, the entry list and the TeeChart bar series bound to the model's FeederSeries. Changes to
 * the switch and the day entry are stored in the model and sent with SendData. On newer gateways
 * the user first chooses between the current house and all houses. The constructor subscribes the
 * model, OnDisappearing unsubscribes it and detaches handlers, and OnAppearing uses the
 * _unsubscribed flag to subscribe again, reattaches the handlers and refills the picker.
 */
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Resx;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Steema.TeeChart.Styles;
using System.Threading.Tasks;
using Valroza.CT3.UI.Application;

namespace API.Mobile.CT3
{
    public partial class CurvesFeederWindow : BasePage
    {
        /// <summary>
        /// Last list entry handed to Editor; it is written only by OnListSelection.
        /// </summary>
        CurvesFeederWindowEntry _currentItem;
        /// <summary>
        /// Created by SetChartPanelProperties; the legend, axes and series setup methods all
        /// dereference it, so they must run after that method.
        /// </summary>
        private Steema.TeeChart.Chart _tChart1;
        /// <summary>
        /// The Bar created here is replaced by the one SetChartSeriesProperties builds, so the
        /// constructor's Clear call acts on this first instance.
        /// </summary>
        private Series _feederSeries = new Bar();
        /// <summary>
        /// Set by OnDisappearing so OnAppearing knows to subscribe again; it starts false because
        /// the constructor subscribes itself.
        /// </summary>
        private bool _unsubscribed;

        public CurvesFeederWindow()
        {
            // The subscription task is discarded rather than awaited, so InitializeComponent and
            // the setup below run while it is still in progress.
            _ = App.CurvesFeederWindowData.Subscribe().ConfigureAwait(false);
            InitializeComponent();

            // The shared model is added to HouseSelector's BaseDataModels, and the selector and
            // disconnect view are handed to the BasePage properties.
            HouseSelector.BaseDataModels.Add(App.CurvesFeederWindowData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            BPNumberLabel.Text = "";
            BPDayLabel.Text = AppResources.Curves_FeederWindowRamp_BPDayHeaderText;
            BPPositionTextLabel.Text = AppResources.Curves_FeederWindowRamp_BPPositionHeaderText;
            CurveActiveLabel.Text = AppResources.Curves_FeederWindowRamp_CurveActiveText;
            DayText.Text = AppResources.Curves_FeederWindowRamp_DayText;
            CurvePositionText.Text = AppResources.Curves_FeederWindowRamp_PositionText;
            App.CurvesFeederWindowData.HeadingText = AppResources.Curves_FeederWindowRamp_Title;

            // XAML bindings resolve against the same shared model object that the picker and entry
            // handlers write to.
            BindingContext = App.CurvesFeederWindowData;

            // The two entries' handlers attached here are first removed and then added again in
            // OnAppearing, so they stay attached once after the first appearance.
            feederWindowCurveList.ItemSelected += new EventHandler<SelectedItemChangedEventArgs>(OnListSelection);
            SetDayEntry.Completed += new EventHandler(SetCurrentDayEntry_Completed);
            SetDayEntry.Unfocused += new EventHandler<FocusEventArgs>(SetCurrentDayEntry_Unfocused);
            SetCurvePositionEntry.Completed += new EventHandler(SetCurvePositionEntry_Completed);
            SetCurvePositionEntry.Unfocused += new EventHandler<FocusEventArgs>(SetCurvePositionEntry_Unfocused);

            _feederSeries.Clear();
            // The order matters: each later setup call reads _tChart1, which is null until
            // SetChartPanelProperties assigns it.
            SetChartPanelProperties();
            SetChartLegendProperties();
            SetChartAxesProperties();
            SetChartSeriesProperties();
        }

        /// <summary>
        /// Raised by the model's NumberOfchanged event, which is attached in OnAppearing and
        /// removed in OnDisappearing.
        /// </summary>
        private void NumberOfChangedHandler(object sender, EventArgs e)
        {
            // The handler is detached while the picker is rebuilt so clearing the items does not
            // fire a curve change for index -1; index 0 is then applied through one selection
            // event, so the model, switch and list follow the picker back to curve 1.
            CurveSelection.SelectedIndexChanged -= new EventHandler(CurveSelection_SelectedIndexChanged);
            CurveSelection.Items.Clear();
            // Labels are 1-based while picker indexes are 0-based. With NbrOfControls of 3, the
            // items end in " 1", " 2" and " 3", and the item at index 2 maps to FeederCurves[2].
            for (int i = 1; i <= App.CurvesFeederWindowData.NbrOfControls; ++i)
            {
                CurveSelection.Items.Add(AppResources.Curves_FeedClock_CurveText + " " + i.ToString());
            }
            CurveSelection.SelectedIndexChanged += new EventHandler(CurveSelection_SelectedIndexChanged);
            CurveSelection.SelectedIndex = 0;
        }

        protected override void OnAppearing()
        {
            // What OnDisappearing removed is restored when the page is shown again; the entry
            // handlers are detached first so each stays attached once.
            if (_unsubscribed)
            {
                // The flag is cleared before the new subscription starts, so a later
                // OnDisappearing sets it again.
                _unsubscribed = false;
                _ = App.CurvesFeederWindowData.Subscribe().ConfigureAwait(false);
            }
            SetDayEntry.Completed -= new EventHandler(SetCurrentDayEntry_Completed);
            SetDayEntry.Completed += new EventHandler(SetCurrentDayEntry_Completed);
            SetDayEntry.Unfocused -= new EventHandler<FocusEventArgs>(SetCurrentDayEntry_Unfocused);
            SetDayEntry.Unfocused += new EventHandler<FocusEventArgs>(SetCurrentDayEntry_Unfocused);
            SetCurvePositionEntry.Completed -= new EventHandler(SetCurvePositionEntry_Completed);
            SetCurvePositionEntry.Completed += new EventHandler(SetCurvePositionEntry_Completed);
            SetCurvePositionEntry.Unfocused -= new EventHandler<FocusEventArgs>(SetCurvePositionEntry_Unfocused);
            SetCurvePositionEntry.Unfocused += new EventHandler<FocusEventArgs>(SetCurvePositionEntry_Unfocused);
            // The series source is assigned before the picker refill below, so the CheckDataSource
            // call in the selection handler reads the model's current FeederSeries.
            _feederSeries.DataSource = App.CurvesFeederWindowData.FeederSeries;
            // The picker is refilled as in NumberOfChangedHandler, so each appearance shows one set
            // of curve labels and index 0 reaches the model through the selection handler.
            CurveSelection.SelectedIndexChanged -= new EventHandler(CurveSelection_SelectedIndexChanged);
            CurveSelection.Items.Clear();
            for (int i = 1; i <= App.CurvesFeederWindowData.NbrOfControls; ++i)
            {
                CurveSelection.Items.Add(AppResources.Curves_FeedClock_CurveText + " " + i.ToString());
            }
            CurveSelection.SelectedIndexChanged += new EventHandler(CurveSelection_SelectedIndexChanged);
            CurveSelection.SelectedIndex = 0;
            // This attachment is paired with the removal in OnDisappearing; removal works with a
            // new delegate because delegates compare by target and method.
            App.CurvesFeederWindowData.NumberOfchanged += new CurvesFeederWindowData.CurveDataChangedEventHandler(NumberOfChangedHandler);
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Unsubscribe is not awaited, so _unsubscribed is set as soon as the call starts, not
            // when it finishes.
            _ = App.CurvesFeederWindowData.Unsubscribe().ConfigureAwait(false);
            _unsubscribed = true;
            App.CurvesFeederWindowData.NumberOfchanged -= new CurvesFeederWindowData.CurveDataChangedEventHandler(NumberOfChangedHandler);
            SetDayEntry.Completed -= new EventHandler(SetCurrentDayEntry_Completed);
            SetDayEntry.Unfocused -= new EventHandler<FocusEventArgs>(SetCurrentDayEntry_Unfocused);
            SetCurvePositionEntry.Completed -= new EventHandler(SetCurvePositionEntry_Completed);
            SetCurvePositionEntry.Unfocused -= new EventHandler<FocusEventArgs>(SetCurvePositionEntry_Unfocused);
            base.OnDisappearing();
        }

        /// <summary>
        /// Handles the active switch. The user's choice decides whether SendData gets false
        /// (current house) or true (all houses). Any other result, such as "Cancel", puts the
        /// switch back to the stored value.
        /// </summary>
        async void SetCurveActiveOnChanged(object sender, ToggledEventArgs e)
        {
            // Act only when the switch differs from the curve's stored value, so programmatic
            // toggles that match the stored value, such as the revert in the default case below,
            // do not prompt or send again. A toggle raised by the binding before the picker has a
            // curve (while the page builds) is not the user's and is ignored.
            if (CurveSelection.SelectedIndex >= 0 && App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.GetValue() != App.CurvesFeederWindowData.CurveActive)
            {
                string action = "";
                try
                {
                    // parse the version into an object
                    Version curVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

                    // Is this version one that can accept the cascading property settings?
                    if ((curVersion.Major >= 3) && (curVersion.Revision > 316))
                    {
                        action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    }
                    else
                    {
                        action = "Current House";
                    }
                }
                catch
                {
                    action = "Current House";
                }

                switch (action)
                {
                    case "Current House":
                        // The value is stored before SendData so the send carries the new switch
                        // state.
                        App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.SetValue(SetActiveSwitch.IsToggled);
                        await App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.SendData(false);
                        break;

                    case "All Houses":
                        App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.SetValue(SetActiveSwitch.IsToggled);
                        await App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.SendData(true);
                        break;

                    default:
                        // Setting IsToggled raises this handler again; the stored value now equals
                        // the switch, so the outer check skips the block.
                        SetActiveSwitch.IsToggled = App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.GetValue();
                        break;
                }
            }

            // Runs after every toggle that has a valid curve index, so the position entry is
            // editable only while the selected curve is inactive.
            if (CurveSelection.SelectedIndex >= 0)
            {
                SetCurvePositionEntry.IsEnabled = !App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActive.GetValue();
            }
        }

        /// <summary>
        /// On UWP, Completed removes focus so that the Unfocused handler performs the send; other
        /// platforms reach that handler only when the entry loses focus.
        /// </summary>
        private void SetCurrentDayEntry_Completed(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP") SetDayEntry.Unfocus();
        }

        /// <summary>
        /// Sends a new current day using the same version check and house choice as the active
        /// switch, then clears the entry.
        /// </summary>
        private async void SetCurrentDayEntry_Unfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SetDayEntry.Text)) return;

            // Text such as "12a" is cleared without a prompt or a send.
            if (!int.TryParse(SetDayEntry.Text, out int day))
            {
                SetDayEntry.Text = "";
                return;
            }

            string action = "";
            try
            {
                // parse the version into an object
                Version curVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);

                // Is this version one that can accept the cascading property settings?
                if ((curVersion.Major >= 3) && (curVersion.Revision > 316))
                {
                    action = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                }
                else
                {
                    action = "Current House";
                }
            }
            catch
            {
                action = "Current House";
            }

            // A cancelled or unmatched choice matches no case, so nothing is stored or sent, but
            // the entry is still cleared below.
            switch (action)
            {
                case "Current House":
                    // The day was parsed above, so only a whole number reaches this point.
                    App.CurvesFeederWindowData.CurrentDay.SetValue(day);
                    await App.CurvesFeederWindowData.CurrentDay.SendData(false);
                    break;

                case "All Houses":
                    App.CurvesFeederWindowData.CurrentDay.SetValue(day);
                    await App.CurvesFeederWindowData.CurrentDay.SendData(true);
                    break;
            }
            SetDayEntry.Text = "";
        }

        private void SetCurvePositionEntry_Completed(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == "UWP") SetCurvePositionEntry.Unfocus();
        }

        /// <summary>
        /// Stores a curve position in the model only; this handler shows no prompt and makes no
        /// SendData call.
        /// </summary>
        private void SetCurvePositionEntry_Unfocused(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SetCurvePositionEntry.Text)) return;

            // Text that is not a whole number is read as 0, which the check below drops.
            if (!int.TryParse(SetCurvePositionEntry.Text, out int newPosition)) newPosition = 0;
            // Inclusive range: "7" is stored as 7, while "0", "11" and non-numeric text are
            // dropped. The lower bound also keeps negative values away from the uint cast.
            if ((newPosition >= 1) && (newPosition <= 10))
            {
                // Indexes by the model's SelectedCurve, which CurveSelection_SelectedIndexChanged
                // keeps equal to the picker index.
                App.CurvesFeederWindowData.FeederCurves[App.CurvesFeederWindowData.SelectedCurve].CurrentPosition = (uint)newPosition;
            }
            SetCurvePositionEntry.Text = "";
        }

        /// <summary>
        /// Opens Editor with the tapped entry. Resetting SelectedItem to null raises ItemSelected
        /// again; the null check makes that second call do nothing, and the reset lets the same row
        /// be tapped again.
        /// </summary>
        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            if (feederWindowCurveList.SelectedItem != null)
            {
                _currentItem = (CurvesFeederWindowEntry)e.SelectedItem;
                Editor.Data = _currentItem;
                Editor.IsVisible = true;
            }
            feederWindowCurveList.SelectedItem = null;
        }

        private void CurveSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedCurve is written first, so CurrentFeederCurveData and the series refresh
            // below are read after the model knows the new curve.
            App.CurvesFeederWindowData.SelectedCurve = CurveSelection.SelectedIndex;
            // Changing IsToggled can raise SetCurveActiveOnChanged, which acts only if the switch
            // differs from the curve's stored CurveActive value.
            SetActiveSwitch.IsToggled = App.CurvesFeederWindowData.FeederCurves[CurveSelection.SelectedIndex].CurveActiveUI;
            feederWindowCurveList.ItemsSource = App.CurvesFeederWindowData.CurrentFeederCurveData;

            // Update the series source binding
            _feederSeries.CheckDataSource();
        }

        /// <summary>
        /// On iOS the walls and panel are drawn opaque white; elsewhere the panel uses
        /// DefinedColors.PanelArea with Transparency 100 and no gradient. Both paths remove bevels,
        /// hide the header, disable zoom and use a flat 2D view.
        /// </summary>
        void SetChartPanelProperties()
        {
            _tChart1 = new Steema.TeeChart.Chart();

            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                _tChart1.Walls.Back.Color = Xamarin.Forms.Color.White;
                _tChart1.Walls.Bottom.Color = Xamarin.Forms.Color.White;
                _tChart1.Walls.Left.Color = Xamarin.Forms.Color.White;
                _tChart1.Walls.Right.Color = Xamarin.Forms.Color.White;

                _tChart1.Walls.Back.Transparent = false;
                _tChart1.Walls.Bottom.Transparent = false;
                _tChart1.Walls.Left.Transparent = false;
                _tChart1.Walls.Right.Transparent = false;

                _tChart1.Panel.Color = Xamarin.Forms.Color.White;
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
            _tChart1.Walls.View3D = false;
            _tChart1.Aspect.View3D = false;
            _tChart1.Aspect.Orthogonal = false;
        }

        void SetChartLegendProperties()
        {
            _tChart1.Legend.Visible = false; 
        }

        /// <summary>
        /// The bottom axis scales itself and labels whole numbers one unit apart. The left axis
        /// scales itself with its minimum set to 0.
        /// </summary>
        void SetChartAxesProperties()
        {
            // Bottom Axis (horizontal axis at the bottom)
            Steema.TeeChart.Axis XAxis = _tChart1.Axes.Bottom;
            XAxis.Visible = true;
            XAxis.Automatic = true;
            XAxis.AutomaticMaximum = true;
            XAxis.AutomaticMinimum = true;
            XAxis.Labels.ValueFormat = "0";
            XAxis.Increment = 1D;

            // Left Axis (Vertical axis on the left side)
            Steema.TeeChart.Axis YAxis = _tChart1.Axes.Left;
            YAxis.Visible = true;
            YAxis.Automatic = true;
            YAxis.Minimum = 0;
        }

        /// <summary>
        /// Builds the bar series on _tChart1 and stores it in _feederSeries, replacing the instance
        /// created with the field.
        /// </summary>
        void SetChartSeriesProperties()
        {
            // Bar Series for feeding - this one will make the solid bars at the bottom
            var TempSeries = new Steema.TeeChart.Styles.Bar(_tChart1.Chart);
            TempSeries.Color = Color.FromHex("FFA52A2A");
            TempSeries.Title = "Feeder";
            TempSeries.SideMargins = false;
            TempSeries.Marks.Visible = false;
            TempSeries.ColorEach = false;
            _feederSeries = TempSeries;

            // Ascending order keeps X values sorted as points are added; Sort applies that order
            // to any points already in the list.
            _feederSeries.XValues.Order = Steema.TeeChart.Styles.ValueListOrder.Ascending;
            _feederSeries.XValues.Sort();
        }
    }
}
