/*
 * Code-behind for a settings page that shows production alarm settings from the shared
 * App.AlarmsProductionData model and lets the user edit them. The constructor binds the page to
 * that model and builds a "Feed Line" table section in code. OnAppearing and OnDisappearing attach
 * and detach the model's change event and the tap handlers, and start a subscription or
 * unsubscription on a background task. Each model change runs UpdateViews on the UI thread, which
 * shows or hides rows and adds or removes the feed line section. Tapping a visible row fills a
 * popover editor with the setting's current value and shows it.
 */
using System;
using System.Threading.Tasks;
using API.Mobile.CT3.App_Screens.Controls;
using Xamarin.Forms;
using static API.Mobile.CT3.Resx.AppResources;

namespace API.Mobile.CT3
{
    public partial class AlarmsProduction : BasePage
    {
        #region Private Fields

        /// <summary>
        /// Holds the view model of the most recent time popover; each time-row tap replaces it
        /// before it is assigned to ClocksTimeEditor.
        /// </summary>
        private ClocksPopoverViewModel _timePopoverBindingContext;

        #endregion

        #region Private Fields

        /// <summary>
        /// Tracks whether FeedLineTableSection is currently in AlarmsProductionTableRoot, so
        /// UpdateViews adds it at most once and removes it only when it is present.
        /// </summary>
        private bool _feedLineTableSectionIsAdded = false;

        /// <summary>
        /// Built once by CreateFeedLineTableSection and then moved in and out of the table by
        /// UpdateViews, so its cells and their bindings are kept between changes.
        /// </summary>
        TableSection FeedLineTableSection;

        SwitchCell FeedLineAlarmsEnabledSwitch;
        /// <summary>
        /// The two feed line ViewCells are created here rather than in CreateFeedLineTableSection,
        /// so they exist independently of it; that method only sets their View.
        /// </summary>
        ViewCell FeedLineMaxRunTimeViewCell = new ViewCell();
        StackLayout FeedLineMaxRunTimeStack;
        Label FeedLineMaxRunTimeText;
        Label FeedLineMaxRunTimeValue;
        ViewCell FeedLineMaxIdleTimeViewCell = new ViewCell();
        StackLayout FeedLineMaxIdleTimeStack;
        Label FeedLineMaxIdleTimeText;
        Label FeedLineMaxIdleTimeValue;

        #endregion


        #region Constructor

        /// <summary>
        /// Registers the model with the house selector, hands the selector and disconnect views to
        /// BasePage, sets the heading, and makes the model the page's binding context before the
        /// feed line section is built from the same model.
        /// </summary>
        public AlarmsProduction()
        {
            InitializeComponent();

            HouseSelector.BaseDataModels.Add(App.AlarmsProductionData);
            HouseSelectorView = HouseSelector;
            DisconnectedView = DisconnectView;

            App.AlarmsProductionData.HeadingText = Alarms_ProductionSettings_Title;
            BindingContext = App.AlarmsProductionData;

            CreateFeedLineTableSection();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            App.AlarmsProductionData.AlarmsDataChanged += UpdateViews;
            // Subscribe runs on the thread pool and is not awaited, so the page appears before
            // subscribing finishes; results arrive through AlarmsDataChanged, which is attached
            // just before.
            Task.Run(App.AlarmsProductionData.Subscribe).ConfigureAwait(false);

            MaxDelayTimeViewCell.Tapped += MaxDelayTimeOnViewCell_Tapped;
            MinDelayTimeViewCell.Tapped += MinDelayTimeViewCell_Tapped;
            LowWaterPressureDelayTimeViewCell.Tapped += LowWaterPressureDelayTimeOnViewCell_Tapped;
            AugerRunTimeViewCell.Tapped += AugerRunTimeOnViewCell_Tapped;

            // The feed line cells are not in the XAML, so their tap handlers are attached here
            // alongside the XAML rows; each attach has a matching detach in OnDisappearing.
            FeedLineMaxRunTimeViewCell.Tapped += FeedLineMaxRunTimeViewCell_Tapped;
            FeedLineMaxIdleTimeViewCell.Tapped += FeedLineMaxIdleTimeViewCell_Tapped;

            MaxFlowPerHourViewCell.Tapped += MaxFlowPerHourViewCell_Tapped;
            MinFlowPerHourViewCell.Tapped += MinFlowPerHourViewCell_Tapped;
        }

        protected override void OnDisappearing()
        {
            // Detaching before Unsubscribe starts means late change events from the model no
            // longer reach this page.
            App.AlarmsProductionData.AlarmsDataChanged -= UpdateViews;
            Task.Run(App.AlarmsProductionData.Unsubscribe).ConfigureAwait(false);
            App.AlarmsProductionData.AlarmsDataChanged -= UpdateViews;

            MaxDelayTimeViewCell.Tapped -= MaxDelayTimeOnViewCell_Tapped;
            MinDelayTimeViewCell.Tapped -= MinDelayTimeViewCell_Tapped;
            LowWaterPressureDelayTimeViewCell.Tapped -= LowWaterPressureDelayTimeOnViewCell_Tapped;
            AugerRunTimeViewCell.Tapped -= AugerRunTimeOnViewCell_Tapped;

            FeedLineMaxRunTimeViewCell.Tapped -= FeedLineMaxRunTimeViewCell_Tapped;
            FeedLineMaxIdleTimeViewCell.Tapped -= FeedLineMaxIdleTimeViewCell_Tapped;

            MaxFlowPerHourViewCell.Tapped -= MaxFlowPerHourViewCell_Tapped;
            MinFlowPerHourViewCell.Tapped -= MinFlowPerHourViewCell_Tapped;

            base.OnDisappearing();
        }

        #endregion



        /// <summary>
        /// Builds the feed line section with one switch and two tappable rows, each bound directly
        /// to App.AlarmsProductionData, so their text follows the model without depending on the
        /// page's binding context.
        /// </summary>
        void CreateFeedLineTableSection()
        {
            FeedLineAlarmsEnabledSwitch = new SwitchCell { BindingContext = App.AlarmsProductionData, Text = $"Alarms Enabled" };
            // The switch binds to FeedLineAlarmsEnabledUI, not to FeedLineAlarmsEnabled; the
            // OnChanged handler compares the two to decide whether a change needs sending.
            FeedLineAlarmsEnabledSwitch.SetBinding(SwitchCell.OnProperty, $"{nameof(App.AlarmsProductionData.FeedLineAlarmsEnabledUI)}");
            FeedLineAlarmsEnabledSwitch.OnChanged += FeedLineAlarmsEnabledSwitch_OnChanged;

            FeedLineMaxRunTimeText = new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), Text = $"Max Run Time: ", VerticalTextAlignment = TextAlignment.Center };
            FeedLineMaxRunTimeValue = new Label { BindingContext = App.AlarmsProductionData, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), HorizontalOptions = LayoutOptions.EndAndExpand, VerticalTextAlignment = TextAlignment.Center };
            // The value label shows the model's formatted text; the tap handler passes the raw
            // FeedLineMaxRunTime to the editor.
            FeedLineMaxRunTimeValue.SetBinding(Label.TextProperty, $"{nameof(App.AlarmsProductionData.FeedLineMaxRunTimeText)}");
            FeedLineMaxRunTimeStack = new StackLayout { Margin = new Thickness(15, 0, 10, 0), Orientation = StackOrientation.Horizontal,
                Children = {
                    FeedLineMaxRunTimeText,
                    FeedLineMaxRunTimeValue,
                }
            };
            FeedLineMaxRunTimeViewCell.View = FeedLineMaxRunTimeStack;

            FeedLineMaxIdleTimeText = new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), Text = $"Max Idle Time: ", VerticalTextAlignment = TextAlignment.Center };
            FeedLineMaxIdleTimeValue = new Label { BindingContext = App.AlarmsProductionData, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)), HorizontalOptions = LayoutOptions.EndAndExpand, VerticalTextAlignment = TextAlignment.Center };
            FeedLineMaxIdleTimeValue.SetBinding(Label.TextProperty, $"{nameof(App.AlarmsProductionData.FeedLineMaxIdleTimeText)}");
            FeedLineMaxIdleTimeStack = new StackLayout { Margin = new Thickness(15, 0, 10, 0), Orientation = StackOrientation.Horizontal,
                Children = {
                    FeedLineMaxIdleTimeText,
                    FeedLineMaxIdleTimeValue,
                }
            };
            FeedLineMaxIdleTimeViewCell.View = FeedLineMaxIdleTimeStack;

            // The section is only created here; UpdateViews decides whether it is in the table.
            FeedLineTableSection = new TableSection("Feed Line")
            {
                FeedLineAlarmsEnabledSwitch,
                FeedLineMaxRunTimeViewCell,
                FeedLineMaxIdleTimeViewCell
            };
        }

        /// <summary>
        /// Sends a feed line alarm switch change to the controller, asking for the scope first when
        /// the gateway version allows it.
        /// </summary>
        async void FeedLineAlarmsEnabledSwitch_OnChanged(object sender, ToggledEventArgs e)
        {
            // When the stored value already equals the switch state, nothing is sent; this also
            // covers a switch that was just set back to the stored value.
            if (App.AlarmsProductionData.FeedLineAlarmsEnabled.GetValue() != App.AlarmsProductionData.FeedLineAlarmsEnabledUI)
            {
                string sendChangeTo = "";
                try
                {
                    var version = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
                    if (version.Major >= 3 && version.Revision > 316)
                        sendChangeTo = await DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
                    else
                        sendChangeTo = "Current House";
                }
                catch
                {
                    // Any failure while reading the version or showing the sheet falls back to the
                    // current house, so the change is still sent.
                    sendChangeTo = "Current House";
                }

                switch (sendChangeTo)
                {
                    case "Current House":
                        // The value is set before SendData, which is called with false here and
                        // with true for "All Houses".
                        App.AlarmsProductionData.FeedLineAlarmsEnabled.SetValue(FeedLineAlarmsEnabledSwitch.On);
                        await App.AlarmsProductionData.FeedLineAlarmsEnabled.SendData(false);
                        break;
                    case "All Houses":
                        App.AlarmsProductionData.FeedLineAlarmsEnabled.SetValue(FeedLineAlarmsEnabledSwitch.On);
                        await App.AlarmsProductionData.FeedLineAlarmsEnabled.SendData(true);
                        break;
                    default:
                        // Cancel, an empty choice or any other result sends nothing and puts the
                        // switch back to the stored value.
                        FeedLineAlarmsEnabledSwitch.On = App.AlarmsProductionData.FeedLineAlarmsEnabled.GetValue();
                        break;
                }
            }
        }

        /// <summary>
        /// Handles AlarmsDataChanged, which may come from a background thread, so every view change
        /// is marshalled to the main thread.
        /// </summary>
        void UpdateViews(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {

                // The four water flow rows need both the alarm enabled and at least one water
                // meter; for example, enabled with zero meters hides all four.
                bool t = App.AlarmsProductionData.WaterFlowAlarmEnabled && App.AlarmsProductionData.NbrOfWaterMeters != 0;

                MaxFlowPerHourStack.IsVisible = t;
                MaxDelayTimeStack.IsVisible = t;
                MinFlowPerHourStack.IsVisible = t;
                MinDelayTimeStack.IsVisible = t;

                LowWaterPressureDelayTimeStack.IsVisible = App.AlarmsProductionData.NbrOfWaterPressure != 0;

                AugerRunTimeDelayTimeStack.IsVisible = App.AlarmsProductionData.NbrOfAugerRuntime != 0;

                // The section is present only when feed line alarms are supported and at least one
                // feed line exists; the flag keeps repeated updates from adding or removing it
                // twice.
                if (App.AlarmsProductionData.FeedLineAlarmsSupported && App.AlarmsProductionData.NbrOfFeedLines != 0)
                {
                    if (!_feedLineTableSectionIsAdded)
                    {
                        AlarmsProductionTableRoot.Add(FeedLineTableSection);
                        _feedLineTableSectionIsAdded = true;
                    }
                }
                else
                {
                    if (_feedLineTableSectionIsAdded)
                    {
                        AlarmsProductionTableRoot.Remove(FeedLineTableSection);
                        _feedLineTableSectionIsAdded = false;
                    }
                }
                // Inside the section, the two time rows also need the alarm enabled, so a disabled
                // alarm leaves only the switch visible.
                bool f = App.AlarmsProductionData.FeedLineAlarmsSupported && App.AlarmsProductionData.NbrOfFeedLines != 0 && App.AlarmsProductionData.FeedLineAlarmsEnabled.GetValue();

                FeedLineMaxRunTimeStack.IsVisible = f;
                FeedLineMaxIdleTimeStack.IsVisible = f;
            });

        }

        #region Event Handlers


        /// <summary>
        /// Opens the time editor only for a visible row, so taps on hidden rows do nothing. The
        /// model is read from the tapped cell's binding context, and the cast throws if that
        /// context is another type.
        /// </summary>
        void MaxDelayTimeOnViewCell_Tapped(object sender, EventArgs e)
        {
            if (MaxDelayTimeStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                // The editor receives a title, the current display text, the setting name as a
                // string, the hours-and-minutes format and the raw value; the same pattern repeats
                // in the handlers below with different settings.
                _timePopoverBindingContext = new ClocksPopoverViewModel(Alarms_ProductionSettings_Maximum, d.WaterMaxFlowDelayText, "WaterMaxFlowDelay", UnitConverter.TimeFormat.HoursMinutes, d.WaterMaxFlowDelay);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }

        void MinDelayTimeViewCell_Tapped(object sender, EventArgs e)
        {
            if (MinDelayTimeStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                _timePopoverBindingContext = new ClocksPopoverViewModel(Alarms_ProductionSettings_Minimum, d.WaterMinFlowDelayText, "WaterMinFlowDelay", UnitConverter.TimeFormat.HoursMinutes, d.WaterMinFlowDelay);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }

        void LowWaterPressureDelayTimeOnViewCell_Tapped(object sender, EventArgs e)
        {
            if (LowWaterPressureDelayTimeStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                _timePopoverBindingContext = new ClocksPopoverViewModel(Alarms_ProductionSettings_DelayTime, d.LowWaterPressureDelayText, "LowWaterPressureDelay", UnitConverter.TimeFormat.HoursMinutes, d.LowWaterPressureDelay);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }

        void AugerRunTimeOnViewCell_Tapped(object sender, EventArgs e)
        {
            if (AugerRunTimeDelayTimeStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                // The auger run time row edits MaxFeedRuntimeDelay, using the same delay-time
                // title as the low water pressure row.
                _timePopoverBindingContext = new ClocksPopoverViewModel(Alarms_ProductionSettings_DelayTime, d.MaxFeedRuntimeDelayText, "MaxFeedRuntimeDelay", UnitConverter.TimeFormat.HoursMinutes, d.MaxFeedRuntimeDelay);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }

        void MaxFlowPerHourViewCell_Tapped(object sender, EventArgs e)
        {
            if (MaxFlowPerHourStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                // Flow per hour uses the numeric editor instead of the clock editor, with the
                // fixed arguments 0, 2000 and 0 after the setting name; the minimum handler below
                // passes the same numbers.
                SingleNumericEditPopoverViewModel<uint> s = new SingleNumericEditPopoverViewModel<uint>(Alarms_ProductionSettings_Maximum, d.WaterMaxFlowHour, "WaterMaxFlowHour", 0, 2000, 0);
                SingleNumericEditor.BindingContext = s;
                SingleNumericEditor.IsVisible = true;
            }

        }

        void MinFlowPerHourViewCell_Tapped(object sender, EventArgs e)
        {
            if (MinFlowPerHourStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                SingleNumericEditPopoverViewModel<uint> s = new SingleNumericEditPopoverViewModel<uint>(Alarms_ProductionSettings_Minimum, d.WaterMinFlowHour, "WaterMinFlowHour", 0, 2000, 0);
                SingleNumericEditor.BindingContext = s;
                SingleNumericEditor.IsVisible = true;
            }
        }

        /// <summary>
        /// These handlers serve the feed line cells built in code, and they check the row stacks,
        /// which UpdateViews hides when feed line alarms are disabled.
        /// </summary>
        void FeedLineMaxRunTimeViewCell_Tapped(object sender, EventArgs e)
        {
            if (FeedLineMaxRunTimeStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                _timePopoverBindingContext = new ClocksPopoverViewModel(Alarms_ProductionSettings_MaximumRunTime, d.FeedLineMaxRunTimeText, "FeedLineMaxRunTime", UnitConverter.TimeFormat.HoursMinutes, d.FeedLineMaxRunTime);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }

        void FeedLineMaxIdleTimeViewCell_Tapped(object sender, EventArgs e)
        {
            if (FeedLineMaxIdleTimeStack.IsVisible)
            {
                var d = (API.Mobile.CT3.Model.Alarms.AlarmsProductionData)((ViewCell)sender).BindingContext;
                _timePopoverBindingContext = new ClocksPopoverViewModel(Alarms_ProductionSettings_MaximumIdleTime, d.FeedLineMaxIdleTimeText, "FeedLineMaxIdleTime", UnitConverter.TimeFormat.HoursMinutes, d.FeedLineMaxIdleTime);
                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                ClocksTimeEditor.IsVisible = true;
            }
        }


        #endregion
    }
}
