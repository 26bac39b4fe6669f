using API.Mobile.CT3.Model.Curves;
using Valroza.CT3.UI.Application;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using API.Mobile.CT3.Resx;
using API.Mobile.CT3.App_Screens.Controls;


namespace API.Mobile.CT3
{
    public partial class CurvesCT2RunForClock : BasePage
    {
        private bool _modalPush = false;
        private bool _unsubscribed = false;
        private ClockChart _onoffChart;
        private ClocksPopoverViewModel _popoverBindingContext;

        private const int _MaxNumberCurves = 4;
        private const int _MaxNumberBendPoints = 10;

        #region Constructor

        /// <summary>
        /// Create the page and initialize the bindings
        /// </summary>
        public CurvesCT2RunForClock()
        {
            // Subscribe is started without being awaited so the constructor does not block; values
            // reach the page later through the bound model.
            App.CurvesCT2RunForClockData.Subscribe().ConfigureAwait(false);
            InitializeComponent();

            // Add property to the house selector so that it can update the
            // User 'context' that will be shown when popped up as a modal window.
            HouseSelector.BaseDataModels.Add(App.CurvesCT2RunForClockData);
            this.HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            ActiveFromDayText.Text = AppResources.Curves_FeedClock_ActiveFromDayText;
            OnAtLabel.Text = AppResources.Curves_FeedClock_TimeOnAtHeaderText;
            OffAtLabel.Text = AppResources.Curves_FeedClock_TimeOffAtHeaderText;

            App.CurvesCT2RunForClockData.HeadingText = API.Mobile.CT3.Resx.AppResources.Curves_FeedClock_TitleText;

            this.BindingContext = App.CurvesCT2RunForClockData;

            // Wire up the event handler for the Selction
            runForCurveList.ItemSelected += OnListSelection;
        }
        #endregion Constructor

        #region Page Navigation and State Event Handlers

        /// <summary>
        /// The page is visible on the device so start any processing.
        /// </summary>
        protected override void OnAppearing()
        {
            // The picker is rebuilt each time the page appears so repeated visits do not add
            // duplicate entries. Entries are numbered from 1 but SelectedIndex is zero-based, so
            // "Bend point 3" is index 2.
            BendpointSelection.Items.Clear();
            for(int i = 1; i <= _MaxNumberBendPoints; i++)
            {
                BendpointSelection.Items.Add(AppResources.Curves_FeedClock_BendPointText + " " + i);
            }
            // This selects the first bend point each time the page appears.
            BendpointSelection.SelectedIndex = 0;
            // Tell me if there are any changes in the CT3 CT Parameter
            App.CurvesCT2RunForClockData.CurveDataChanged += CurvesCT2RunForClockData_CurveDataChanged;
            if (_unsubscribed)
            {
                _unsubscribed = false;
                App.CurvesCT2RunForClockData.Subscribe().ConfigureAwait(false);
            }

            base.OnAppearing();

        }


        /// <summary>
        /// The curve data changed. If the controller turns out to be a CT3
        /// then tell the user and leave the page.
        /// </summary>
        private async void CurvesCT2RunForClockData_CurveDataChanged(object sender, EventArgs e)
        {
            // The alert and pop only happen when the controller reports itself as a CT3. Any other
            // controller keeps the page open.
            if (((Model.BaseModel)sender).IsCT3)
            {
                var message = AppResources.Clocks_CT2ToCT3AlertMessageText;
                await this.DisplayAlert("Alert", message, AppResources.GenericPopup_OkButtonText);
                // The pop waits for the alert to be dismissed, so the user sees the reason before
                // the page closes.
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// If we are leaving the page unexpectedly then we need to call the unsubscribe because
        /// there may be a pressure widget active requests for curve data whixh will keep the
        /// page active. We have to release these. Calling the Unsubscribe twice can be done
        /// safely calling Unsubscribe program the CT data collector. The second
        /// call will be ignored.
        /// </summary>
        protected override void OnDisappearing()
        {
            // When this page pushed a modal, hiding it is not a real exit, so the subscription is
            // kept and the data is still live when the modal closes. Only a real exit releases it.
            if (_modalPush == false)
            {
                App.CurvesCT2RunForClockData.Unsubscribe().ConfigureAwait(false);
                _unsubscribed = true;
            }
            runForCurveList.ItemSelected -= OnListSelection;
            App.CurvesCT2RunForClockData.CurveDataChanged -= CurvesCT2RunForClockData_CurveDataChanged;

            base.OnDisappearing();
        }
        #endregion Page Navigation and State Event Handlers


        #region Entry Event Handlers

        /// <summary>
        /// The selected bendpoint index changed
        /// </summary>
        private void BendpointSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The model receives the zero-based picker index, from 0 to 9 for the ten bend points.
            App.CurvesCT2RunForClockData.SelectedBendpoint = BendpointSelection.SelectedIndex;
        }
        #endregion Entry Event Handlers

        /// <summary>
        /// List selection event handler
        /// Not used but the Cell must have a right arrow to
        /// to tell the user it is selectable while not availabel
        /// </summary>
        private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection keeps the row from staying highlighted, so the same row can
            // be tapped again.
            runForCurveList.SelectedItem = null;
        }

        private void CreateClockChartControl()
        {
            _onoffChart = new ClockChart();
            _onoffChart.SplitViewSpacing = _MaxNumberBendPoints;
            _onoffChart.ViewSeries = ClockChart.SeriesView.onoffSeriesOnly;
        }

        private void SetDayEntry_OnUnfocused(object sender, FocusEventArgs e)
        {
            // An empty entry leaves the current day unchanged.
            if (string.IsNullOrEmpty(SetDayEntry.Text))
            {
                return;
            }

            if (int.TryParse(SetDayEntry.Text, out int day))
            {
                App.CurvesCT2RunForClockData.Day = day;
            }
            SetDayEntry.Text = "";// flush out what was typed so not to reload data incorrectly
        }

        /// <summary>
        /// Hide the keypad by un-focusing the active element if running on UWP
        /// </summary>
        private  void SetDayEntry_OnCompleted(object sender, EventArgs e)
        {
            // Only UWP is unfocused here; on other platforms the focus is left as it is.
            if (Device.RuntimePlatform == "UWP")
            {
                SetDayEntry.Unfocus();
            }
        }

        /// <summary>
        /// This event handler is fired when the user clicks the TimeOnAt label
        /// </summary>
        private void OnTimeOnAtLabelTapped(object sender, EventArgs e)
        {
            var label = (Label)sender;

            // The editor defaults to 12-hour format and switches to 24-hour only when the current
            // clock type is 24-hour.
            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12;

            var bpEvent = (CurvesRunForClockBendPointEventEntry)label.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Model24Hours)
            {
                format = UnitConverter.TimeFormat.Clock24;
            }

            // "TimeOnAt" names the bend point value being edited. The label text and the entry's
            // current on time seed the editor.
            _popoverBindingContext = new ClocksPopoverViewModel(
                    AppResources.Curves_FeedClock_TimeOnAtHeaderText,
                    label.Text,
                    "TimeOnAt",
                    format, 
                    bpEvent.TimeOnAt,
                    false);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            // The time editor is an overlay on this page rather than a pushed page.
            ClocksTimeEditor.IsVisible = true;
        }

        /// <summary>
        /// This event handler is fired when the user clicks the TimeOffAt label
        /// </summary>
        private void OnTimeOffAtLabelTapped(object sender, EventArgs e)
        {
            var label = (Label)sender;

            UnitConverter.TimeFormat format = UnitConverter.TimeFormat.Clock12;

            var bpEvent = (CurvesRunForClockBendPointEventEntry)label.BindingContext;

            if (UnitConverter.CurrentClockType == UnitConverter.ClockType.Model24Hours)
            {
                format = UnitConverter.TimeFormat.Clock24;
            }

            // "TimeOffAt" names the bend point value being edited, the counterpart of the on-time
            // editor above.
            _popoverBindingContext = new ClocksPopoverViewModel(
                    AppResources.Curves_FeedClock_TimeOffAtHeaderText,
                    label.Text,
                    "TimeOffAt",
                    format,
                    bpEvent.TimeOffAt,
                    false);

            ClocksTimeEditor.BindingContext = _popoverBindingContext;
            ClocksTimeEditor.IsVisible = true;
        }
    }
}
