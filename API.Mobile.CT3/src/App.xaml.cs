/*
 * Acts as the application root: it holds app-wide shared state in static properties, builds the
 * connection, login and gateway managers at startup, and shows the login screen first. Gateway
 * events drive navigation and popups. When the current gateway changes, the popup handler moves to
 * the new gateway's client. When a house update arrives while the house list is showing and only
 * one house is connected, the app selects that house and opens the main page. The lifecycle
 * overrides enforce a 20-second limit in the background, using a one-shot timer that disconnects
 * and a resume check that returns to the login screen.
 */
using System;
using System.Collections.Generic;
using API.Mobile.CT3.App_Screens;
using API.Mobile.CT3.App_Screens.Controls;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Alarms;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Model.CurrentConditions;
using API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed;
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Model.FarmConditions;
using API.Mobile.CT3.Model.History;
using API.Mobile.CT3.Model.Management;
using API.Mobile.CT3.Model.OutputsAndTemperatures;
using API.Mobile.CT3.Model.Programs;
using API.Mobile.CT3.Model.VentilationSettings;
using LanriLin.Communication.Facp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class App : Application
    {
        /// <summary>
        /// Assigned in the constructor with this App instance, so it is null only before App has
        /// been constructed.
        /// </summary>
        public static LoginManager LoginManager { get; set; }

        /// <summary>
        /// Assigned in the constructor; GatewayChanged is subscribed right after, and FACPClient
        /// and the popup title read through it with null-conditionals.
        /// </summary>
        public static GatewayData GatewayModel { get; set; }

        /// <summary>
        /// The setter is internal, so only code in this assembly can replace the manager the
        /// constructor creates.
        /// </summary>
        public static ConnectionManager ConnectionManager { get; internal set; }

        /// <summary>
        /// Get-only and created during static initialization, so every screen shares this one
        /// instance for the life of the process.
        /// </summary>
        public static HouseData HouseData { get; } = new HouseData();

        /// <summary>
        /// Default port, settable at run time; nothing in this class reads it.
        /// </summary>
        public static int Port { get; set; } = 10034;

        /// <summary>
        /// Settable flag with a default of false; this class never changes it.
        /// </summary>
        public static bool IsBreederHouse { get; set; } = false;

        /// <summary>
        /// Unlike the get-only data objects below, this instance can be replaced through its public
        /// setter.
        /// </summary>
        public static CommunicationManager CommunicationManager { get; set; } =
            new CommunicationManager();

        /// <summary>
        /// From here to ManagementWaterDaylogData and on through LightClockDetailsData, each screen
        /// data object is created once at static initialization and is get-only. Pages therefore
        /// always reach the same instance through App, and state kept in one survives navigating
        /// away and back.
        /// </summary>
        public static UnitConverterData UnitConverterData { get; } = new UnitConverterData();

        public static ClockChart ClockChart { get; } = new ClockChart();

        public static CurrentConditionsData CurrentConditionsData { get; } =
            new CurrentConditionsData();

        public static RunTimesMenuData RunTimesMenuData { get; } = new RunTimesMenuData();

        public static OutputsAndTemperaturesData OutputsAndTemperaturesData { get; } =
            new OutputsAndTemperaturesData();

        public static VentilationSettingsMainPageData VentilationSettingsMainPageData { get; } =
            new VentilationSettingsMainPageData();

        public static VentilationSettingsCoolData VentilationSettingsCoolData { get; } =
            new VentilationSettingsCoolData();

        public static VentilationSettingsSetTempTimerData VentilationSettingsSetTempTimerData { get; } =
            new VentilationSettingsSetTempTimerData();

        public static VentilationSettingsAirspeedAndMinTunFansData VentilationSettingsAirspeedAndMinTunFansData { get; } =
            new VentilationSettingsAirspeedAndMinTunFansData();

        public static VentilationSettingsRhInfluenceData VentilationSettingsRhInfluenceData { get; } =
            new VentilationSettingsRhInfluenceData();

        public static VentilationSettingsStaticPressureData VentilationSettingsStaticPressureData { get; } =
            new VentilationSettingsStaticPressureData();

        public static VentilationSettingsVariableSpeedData VentilationSettingsVariableSpeedData { get; } =
            new VentilationSettingsVariableSpeedData();

        public static VentilationSettingsCoolPadData VentilationSettingsCoolPadData { get; } =
            new VentilationSettingsCoolPadData();

        public static VentilationSettingsSprinklerData VentilationSettingsSprinklerData { get; } =
            new VentilationSettingsSprinklerData();

        public static AlarmsData AlarmsData { get; } = new AlarmsData();

        public static AlarmsGeneratorData AlarmsGeneratorData { get; } = new AlarmsGeneratorData();

        public static AlarmsPDSData AlarmsPDSData { get; } = new AlarmsPDSData();

        public static AlarmsProductionData AlarmsProductionData { get; } = new AlarmsProductionData();

        public static AlarmsEnvironmentData AlarmsEnvironmentData { get; } = new AlarmsEnvironmentData();

        public static CurvesMainData CurvesMainData { get; } = new CurvesMainData();

        public static CurvesSetTemperatureData CurvesSetTemperatureData { get; } = new CurvesSetTemperatureData();

        public static CurvesMinimumVentilationTimerData CurvesMinimumVentilationTimerData { get; } =
            new CurvesMinimumVentilationTimerData();

        public static CurvesPDSRegulatorPressureData CurvesPDSRegulatorPressureData { get; } =
            new CurvesPDSRegulatorPressureData();

        public static CurvesWaterflowAlarmData CurvesWaterflowAlarmData { get; } =
            new CurvesWaterflowAlarmData();

        public static CurvesAirflowData CurvesAirflowData { get; } = new CurvesAirflowData();

        public static CurvesFeederWindowData CurvesFeederWindowData { get; } = new CurvesFeederWindowData();

        public static CurvesLightClockData CurvesLightClockData { get; } = new CurvesLightClockData();

        public static CurvesPDSFlushingClockData CurvesPDSFlushingClockData { get; } =
            new CurvesPDSFlushingClockData();

        public static ManagementMainMenuData ManagementMainMenuData { get; } = new ManagementMainMenuData();

        public static ManagementFeedData ManagementFeedData { get; } = new ManagementFeedData();

        public static ManagementEggData ManagementEggData { get; } = new ManagementEggData();

        public static ManagementWaterData ManagementWaterData { get; } = new ManagementWaterData();

        public static ManagementInventoryData ManagementInventoryData { get; } = new ManagementInventoryData();

        public static ManagementRelationsData ManagementRelationsData { get; } = new ManagementRelationsData();

        public static ManagementMortalityData ManagementMortalityData { get; } = new ManagementMortalityData();

        public static ManagementFlockMainData ManagementFlockMainData { get; } = new ManagementFlockMainData();

        public static ManagementFlockInfoData ManagementFlockInfoData { get; } = new ManagementFlockInfoData();

        public static ManagementFlockDeliverData ManagementFlockDeliverData { get; } =
            new ManagementFlockDeliverData();

        public static ManagementFlockSetupData ManagementFlockSetupData { get; } = new ManagementFlockSetupData();

        public static ManagementFlockCalibrationData ManagementFlockCalibrationData { get; } = new ManagementFlockCalibrationData();

        public static ManagementFlockStandardData ManagementFlockStandardData { get; } = new ManagementFlockStandardData();

        public static ManagementComparisonGraphData ManagementComparisonGraphData { get; } = new ManagementComparisonGraphData();

        public static ManagementWaterIncrementData ManagementWaterIncrementData { get; } = new ManagementWaterIncrementData();

        public static ManagementWaterDaylogData ManagementWaterDaylogData { get; } = new ManagementWaterDaylogData();

        public static CurrentConditionsTodaysFeedData CurrentConditionsTodaysFeedData { get; } =
            new CurrentConditionsTodaysFeedData();

        public static CurrentConditionsTodaysWaterData CurrentConditionsTodaysWaterData { get; } =
            new CurrentConditionsTodaysWaterData();

        public static HouseEnvironmentData HouseEnvironmentData { get; } = new HouseEnvironmentData();

        public static EggRoomEnvironmentData EggRoomEnvironmentData { get; } = new EggRoomEnvironmentData();

        public static ProgramsData ProgramsData { get; } = new ProgramsData();

        public static CurrentConditionsDrinkerPressureData CurrentConditionsDrinkerPressureData { get; } =
            new CurrentConditionsDrinkerPressureData();

        public static CurrentConditionsDrinkerTemperatureData CurrentConditionsDrinkerTemperatureData { get; } =
            new CurrentConditionsDrinkerTemperatureData();

        public static CurrentConditionsEggRoomData CurrentConditionsEggRoomData { get; } =
            new CurrentConditionsEggRoomData();

        public static CurrentConditionsAuxDigitalInputsData CurrentConditionsAuxDigitalInputsData { get; } =
            new CurrentConditionsAuxDigitalInputsData();

        public static CurrentConditionsAuxTemperatureData CurrentConditionsAuxTemperatureData { get; } =
            new CurrentConditionsAuxTemperatureData();

        public static CurrentConditionsVariableSpeedData CurrentConditionsVariableSpeedData { get; } =
            new CurrentConditionsVariableSpeedData();

        public static CurrentConditionsSwitchStatusData CurrentConditionsSwitchStatusData { get; } =
            new CurrentConditionsSwitchStatusData();

        public static CurrentConditionsBirdWeightData CurrentConditionsBirdWeightData { get; } =
            new CurrentConditionsBirdWeightData();

        public static CurrentConditionsScaleReadOutData CurrentConditionsScaleReadOutData { get; } =
            new CurrentConditionsScaleReadOutData();

        public static CurrentConditionsTemperatureDayLogData CurrentConditionsTemperatureDayLogData { get; } =
            new CurrentConditionsTemperatureDayLogData();

        public static CurrentConditionsRhDayLogData CurrentConditionsRhDayLogData { get; } =
            new CurrentConditionsRhDayLogData();

        public static CurvesRunForClockData CurvesRunForClockData { get; } = new CurvesRunForClockData();

        public static CurvesCT2RunForClockData CurvesCT2RunForClockData { get; } = new CurvesCT2RunForClockData();

        public static HistoryMainData HistoryMainData { get; } = new HistoryMainData();

        public static HistoryEnvironmentMainData HistoryEnvironmentMainData { get; } =
            new HistoryEnvironmentMainData();

        public static HistoryEnvironmentModeTempData HistoryEnvironmentModeTempData { get; } =
            new HistoryEnvironmentModeTempData();

        public static HistoryEnvironmentTempSensorsData HistoryEnvironmentTempSensorsData { get; } =
            new HistoryEnvironmentTempSensorsData();

        public static HistoryEnvironmentAuxSensorsData HistoryEnvironmentAuxSensorsData { get; } =
            new HistoryEnvironmentAuxSensorsData();

        public static HistoryEnvironmentHumidityHouseData HistoryEnvironmentHumidityHouseData { get; } =
            new HistoryEnvironmentHumidityHouseData();

        public static HistoryEnvironmentEggRoomRhData HistoryEnvironmentEggRoomRhData { get; } =
            new HistoryEnvironmentEggRoomRhData();

        public static HistoryEnvironmentEggRoomSensorsData HistoryEnvironmentEggRoomSensorsData { get; } =
            new HistoryEnvironmentEggRoomSensorsData();

        public static HistoryEnvironmentRunTimesHeatZonesData HistoryEnvironmentRunTimesHeatZonesData { get; } =
            new HistoryEnvironmentRunTimesHeatZonesData();

        public static HistoryEnvironmentCO2SensorData HistoryEnvironmentCO2SensorData { get; } =
            new HistoryEnvironmentCO2SensorData();

        public static HistoryEnvironmentNH3SensorData HistoryEnvironmentNH3SensorData { get; } =
            new HistoryEnvironmentNH3SensorData();

        public static HistoryProductionWaterData HistoryProductionWaterData { get; } =
            new HistoryProductionWaterData();

        public static HistoryProductionFeederFillData HistoryProductionFeederFillData { get; } =
            new HistoryProductionFeederFillData();

        public static HistoryProductionEggProductionData HistoryProductionEggProductionData { get; } =
            new HistoryProductionEggProductionData();

        public static HistoryProductionLoadCellsData HistoryProductionLoadCellsData { get; } =
            new HistoryProductionLoadCellsData();

        public static HistoryProductionMechanicalScalesData HistoryProductionMechanicalScalesData { get; } =
            new HistoryProductionMechanicalScalesData();

        public static HistoryProductionDumpScalesData HistoryProductionDumpScalesData { get; } =
            new HistoryProductionDumpScalesData();

        public static HistoryProductionAuxiliaryData HistoryProductionAuxiliaryData { get; } =
            new HistoryProductionAuxiliaryData();

        public static HistoryProductionFeedLineData HistoryProductionFeedLineData { get; } =
            new HistoryProductionFeedLineData();

        public static HistoryProductionMortalityData HistoryProductionMortalityData { get; } =
            new HistoryProductionMortalityData();

        public static HistoryProductionGeneratorData HistoryProductionGeneratorData { get; } =
            new HistoryProductionGeneratorData();

        public static HistoryProductionMainData HistoryProductionMainData { get; } =
            new HistoryProductionMainData();

        public static HistoryBirdsData HistoryBirdsData { get; } = new HistoryBirdsData();

        public static ClocksMainData ClocksMainData { get; } = new ClocksMainData();

        public static FeedClocksOverviewData FeedClocksOverviewData { get; } = new FeedClocksOverviewData();

        public static SpareClocksOverviewData SpareClocksOverviewData { get; } = new SpareClocksOverviewData();

        public static FeedWinchOverviewData FeedWinchOverviewData { get; } = new FeedWinchOverviewData();

        public static FemaleWaterClocksOverviewData FemaleWaterClocksOverviewData { get; } = new FemaleWaterClocksOverviewData();

        public static MaleWaterClocksOverviewData MaleWaterClocksOverviewData { get; } = new MaleWaterClocksOverviewData();

        public static LightClocksOverviewData LightClocksOverviewData { get; } = new LightClocksOverviewData();

        public static FeedClockDetailsData FeedClockDetailsData { get; } = new FeedClockDetailsData();

        public static PDSFlushClockDetailsData PDSFlushClockDetailsData { get; } = new PDSFlushClockDetailsData();

        public static SpareClockDetailsData SpareClockDetailsData { get; } = new SpareClockDetailsData();

        public static SpareClockDetailsCT2Data SpareClockDetailsCT2Data { get; } = new SpareClockDetailsCT2Data();

        public static FeedClockDetailsCT2Data FeedClockDetailsCT2Data { get; } = new FeedClockDetailsCT2Data();

        public static FeederFillClockDetailsData FeederFillClockDetailsData { get; } = new FeederFillClockDetailsData();

        public static WeighFillClockDetailsData WeighFillClockDetailsData { get; } = new WeighFillClockDetailsData();

        public static WeighFillClocksOverviewData WeighFillClocksOverviewData { get; } = new WeighFillClocksOverviewData();

        public static FemaleFeedClockDetailsData FemaleFeedClockDetailsData { get; } = new FemaleFeedClockDetailsData();

        public static MaleFeedClockDetailsData MaleFeedClockDetailsData { get; } = new MaleFeedClockDetailsData();

        public static FemaleFeedClocksOverviewData FemaleFeedClocksOverviewData { get; } = new FemaleFeedClocksOverviewData();

        public static MaleFeedClocksOverviewData MaleFeedClocksOverviewData { get; } = new MaleFeedClocksOverviewData();

        public static FeederFillClocksOverviewData FeederFillClocksOverviewData { get; } = new FeederFillClocksOverviewData();

        public static FillClocksOverviewCT2Data FillClocksOverviewCT2Data { get; } = new FillClocksOverviewCT2Data();

        public static WaterClocksOverviewCT2Data WaterClocksOverviewCT2Data { get; } = new WaterClocksOverviewCT2Data();

        public static FeedWinchDetailsData FeedWinchDetailsData { get; } = new FeedWinchDetailsData();

        public static FemaleFeedClockDetailsCT2Data FemaleFeedClockDetailsCT2Data { get; } = new FemaleFeedClockDetailsCT2Data();

        public static MaleFeedClockDetailsCT2Data MaleFeedClockDetailsCT2Data { get; } = new MaleFeedClockDetailsCT2Data();

        public static FeedWinchDetailsCT2Data FeedWinchDetailsCT2Data { get; } = new FeedWinchDetailsCT2Data();

        public static FillClockDetailsCT2Data FillClockDetailsCT2Data { get; } = new FillClockDetailsCT2Data();

        public static FemaleWaterClockDetailsData FemaleWaterClockDetailsData { get; } = new FemaleWaterClockDetailsData();

        public static MaleWaterClockDetailsData MaleWaterClockDetailsData { get; } = new MaleWaterClockDetailsData();

        public static WaterClockDetailsCT2Data WaterClockDetailsCT2Data { get; } = new WaterClockDetailsCT2Data();

        public static LightClockDetailsData LightClockDetailsData { get; } = new LightClockDetailsData();

        /// <summary>
        /// These three, unlike the get-only objects above, have public setters, so a caller can
        /// swap in a new instance, for example to reset login or auth-server state.
        /// </summary>
        public static LoginData LoginData { get; set; } = new LoginData();

        public static AuthServerData AuthServerData { get; set; } = new AuthServerData();

        public static FarmConditionsData FarmConditionsData { get; set; } = new FarmConditionsData();

        #region Consts

        private const int DEFAULT_RETRIES = 3;
        private const int CONNECTION_DELAY = 5;

        #endregion

        #region Public Properties

        /// <summary>
        /// The null-conditional chain returns null when there is no gateway model, no current
        /// house, or no gateway on that house. Callers must handle null before sending anything.
        /// </summary>
        public static IFacpClient FACPClient => GatewayModel?.CurrentHouse?.Gateway?.Client;

        /// <summary>
        /// Null when AuthServerData has been set to null; otherwise whatever client that object
        /// currently holds.
        /// </summary>
        public static System.Net.Http.HttpClient HttpClient => AuthServerData?.AuthServerClient;

        /// <summary>
        /// Instance view of the static GatewayAddress, read each time a fresh login screen is built
        /// in the constructor and in OnResume. Changing GatewayAddress therefore affects the next
        /// login screen shown.
        /// </summary>
        public string DefaultIPAddress => GatewayAddress;

        #endregion

        #region Private Declarations

        /// <summary>
        /// The gateway address the sign-in screen starts with.
        /// </summary>
        public static string GatewayAddress { get; set; } = "169.254.80.80";
        /// <summary>
        /// Starts true, is cleared by OnSleep and set again by OnResume. StopTimer reads it when
        /// the sleep timer fires to decide whether the app is still in the background.
        /// </summary>
        private bool _appResumed = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the managers, wires gateway events and shows the login screen as the root page.
        /// </summary>
        public App()
        {
            // Loads the XAML-declared resources first, so anything created below that uses them
            // finds them in place.
            InitializeComponent();

            Logging.LogMsg("{0} App Constructor", DateTime.Now);

            // The connection manager is created before the login and gateway managers. Both of
            // those receive this App and may reach the static properties during construction.
            ConnectionManager = new ConnectionManager();
            LoginManager = new LoginManager(this);
            GatewayModel = new GatewayData(this);

            // Subscribing before any gateway is chosen lets the first gateway selection already
            // attach the popup handler to its client.
            GatewayModel.GatewayChanged += GatewayModel_GatewayChanged;

            // The login screen's first address field is prefilled with the default gateway
            // address; the user can edit it before signing in.
            var loginPage = new LoginScreen();
            loginPage.IPAddress1.Text = DefaultIPAddress;
      
            // Wrapping the login page in a NavigationPage lets it push further pages.
            // GatewayModel_GatewayListChanged checks for this exact page type later.
            MainPage = new NavigationPage(loginPage) ;
        }

        /// <summary>
        /// Moves the popup subscription from the previous gateway's client to the new one. Only the
        /// current gateway's messages raise alerts, and a gateway that is no longer current does
        /// not keep a reference to this handler.
        /// </summary>
        private void GatewayModel_GatewayChanged(object sender, GatewayChangedEventArgs e)
        {
            // OldGateway is null the first time a gateway is chosen, so there is nothing to
            // detach.
            if (e.OldGateway != null)
            {
                e.OldGateway.Client.ShowPopupMessage -= _client_ShowPopupMessage;
            }

            // NewGateway can be null when the current gateway is cleared, in which case no client
            // is subscribed.
            if (e.NewGateway != null)
            {
                e.NewGateway.Client.ShowPopupMessage += _client_ShowPopupMessage;
            }
        }

        /// <summary>
        /// Works only once the root is a MainPage, which has a Detail area. While the login
        /// NavigationPage is the root, the call does nothing.
        /// </summary>
        public void NavigateToAlarms()
        {
            if (MainPage is MainPage mainPage)
            {
                // A new NavigationPage replaces the whole detail stack, so pages the user had
                // pushed there are dropped rather than returned to.
                mainPage.Detail =
                    new NavigationPage(new Alarms());
            }
        }

        public void NavigateToNotifications()
        {
            if (MainPage is MainPage mainPage)
            {
                mainPage.Detail =
                    new NavigationPage(new NotificationPage());
            }
        }

        /// <summary>
        /// Same pattern as the two methods above, but the root must be an OverviewMainPage; with a
        /// MainPage root nothing happens.
        /// </summary>
        public void NavigateToNotificationOverview()
        {
            if (MainPage is OverviewMainPage mainPage)
            {
                mainPage.Detail =
                    new NavigationPage(new API.Mobile.CT3.AppScreens.Overview.NotificationOverviewPage());

            }
        }

        /// <summary>
        /// Handles a change in the gateway's house list. StopTimer detaches this handler when the
        /// app has been asleep too long.
        /// </summary>
        public void GatewayModel_GatewayListChanged(object sender, GatewayListChangedEventArgs e)
        {
            // A newly added house is only logged and does not trigger navigation.
            if (e.ChangeType == GatewayListChangeType.AddHouse)
            {
                Logging.LogMsg("GatewayModel_GatewayListChanged");
            }
            else if (e.ChangeType == GatewayListChangeType.UpdateHouse
                && MainPage.GetType() == typeof(NavigationPage)
                && (MainPage as NavigationPage).CurrentPage.GetType() == typeof(HouseManagement)
                && GatewayModel.CurrentGateway.CountConnectedHouses == 1)
            {
                // Reached only for UpdateHouse while the root is exactly a NavigationPage (GetType
                // excludes subclasses) whose current page is HouseManagement, and exactly one
                // house is connected. Example: with 2 connected houses nothing happens and the
                // user picks a house on the list; with 1, that house is selected here. The call is
                // not awaited, so the lines below run without waiting for it to finish.
                GatewayModel.ChangeCurrentHouse(GatewayModel.CurrentGateway.FirstHouse, new List<BaseModel>())
                    .ConfigureAwait(false);

                // Removing before adding keeps the handler attached exactly once, even if it is
                // already subscribed to this client.
                GatewayModel.CurrentHouse.Gateway.Client.ShowPopupMessage -= _client_ShowPopupMessage;
                GatewayModel.CurrentHouse.Gateway.Client.ShowPopupMessage += _client_ShowPopupMessage;

                // Page replacement is queued to the UI thread, so it runs after this handler
                // returns, whatever thread raised the event.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var page = new MainPage();
                    // The new main page opens with HouseManagement as its detail, so the user
                    // stays on the house list inside the full app shell.
                    page.Detail = new NavigationPage(new HouseManagement());
                    MainPage = page;
                });
              

                // Set right away, before the queued page swap runs; StopTimer sets it back to
                // false when the app has been in the background too long.
                GatewayModel.ReconnectTimerRunning = true;
            }
        }

        #endregion

        #region Lifecycle Methods

        /// <summary>
        /// Only logs; all startup work is done in the constructor.
        /// </summary>
        protected override void OnStart()
        {
            Logging.LogMsg("{0} OnStart", DateTime.Now);
        }

        /// <summary>
        /// Starts the background countdown. The timer and the OnResume check both use 20 seconds,
        /// so a session that is disconnected by the timer is also sent back to login on resume.
        /// </summary>
        protected override void OnSleep()
        {
            Logging.LogMsg("{0} OnSleep", DateTime.Now);

            // OnResume compares against this time to decide whether to show the login screen
            // again.
            SleepTime = DateTime.Now;

            // 20000 ms is 20 seconds, the same limit OnResume checks.
            var span = TimeSpan.FromMilliseconds(20000);
            _appResumed = false;

            // StopTimer returns false, so this timer fires once. A quick resume does not cancel
            // it; the _appResumed flag makes the firing do nothing instead.
            Device.StartTimer(span, StopTimer);
        }

        /// <summary>
        /// Runs once, 20 s after OnSleep. Example: sleep at t=0 and resume at t=12, then
        /// _appResumed is true at t=20 and nothing happens. With no resume, the flag is still false
        /// and the app disconnects. The flag is shared, so a timer from an earlier sleep also
        /// disconnects if the app is asleep again when it fires.
        /// </summary>
        private bool StopTimer()
        {
            if (!_appResumed)
            {
                Logging.LogMsg("Asleep too long, disconnecting", DateTime.Now);

                // Detaching first stops house-list updates that DisconnectAll may raise from
                // auto-navigating to MainPage while the app is in the background.
                GatewayModel.GatewayListChanged -= GatewayModel_GatewayListChanged;
                // Cleared before disconnecting, so the gateway model is told not to keep
                // reconnecting while the app stays in the background.
                GatewayModel.ReconnectTimerRunning = false;

                GatewayModel.DisconnectAll();
            }
            // Returning false stops Device.StartTimer from repeating the callback.
            return false;
        }

        /// <summary>
        /// Clears the sleep flag before anything else, so a pending StopTimer that fires afterwards
        /// does not disconnect.
        /// </summary>
        protected override void OnResume()
        {
            _appResumed = true;
            Logging.LogMsg("{0} OnResume", DateTime.Now);

            // If I was backgrounded for 20 seconds, log me back out 
            if (DateTime.Now - SleepTime > TimeSpan.FromSeconds(20))
            {
                // The comparison is strict: sleep at 10:00:00 and resume at 10:00:25 gives 25 s,
                // over the limit, so a new login page replaces the whole navigation stack. A
                // resume at exactly 20 s keeps the current page. If OnSleep never ran, SleepTime
                // is DateTime.MinValue and the login screen is always shown.
                var loginPage = new LoginScreen();
                loginPage.IPAddress1.Text = DefaultIPAddress;

                MainPage = new NavigationPage(loginPage);
            }
        }

        /// <summary>
        /// Written only by OnSleep and read only by OnResume.
        /// </summary>
        private DateTime SleepTime { get; set; }

        private bool HasResumed { get; set; }

        #endregion

        /// <summary>
        /// Turns a gateway client's popup event into a localized message and an alert type. It is
        /// subscribed per client in GatewayModel_GatewayChanged and
        /// GatewayModel_GatewayListChanged.
        /// </summary>
        public void _client_ShowPopupMessage(object sender, PopupMessageEventArgs e)
        {
            string message;
            // Ok is the default; only AreYouSureYouWantToExit and ChangeLanguageToEnglish switch
            // it to OkCancel.
            MessageBoxType msgBoxType = MessageBoxType.Ok;
            switch (e.Type)
            {
                case PopupMessages.AdjustBackupSettings:
                    message = Resx.AppResources.SystemPopup_AdjustBackupSettings;
                    break;
                case PopupMessages.ComputerNumberInUse:
                    message = Resx.AppResources.SystemPopup_ComputerNumberInUse;
                    break;
                case PopupMessages.FailedToRemoveSensor:
                    message = Resx.AppResources.SystemPopup_NotAbleToRemoveSensor;
                    break;
                case PopupMessages.AreYouSureYouWantToExit:
                    message = Resx.AppResources.SystemPopup_AreYouSure;
                    msgBoxType = MessageBoxType.OkCancel;
                    break;
                case PopupMessages.ChangeLanguageToEnglish:
                    message = Resx.AppResources.SystemPopup_ChangeLanguage;
                    msgBoxType = MessageBoxType.OkCancel;
                    break;
                case PopupMessages.FeederWindowCurveAdjusted:
                    message = Resx.AppResources.SystemPopup_FeederWindowCurve;
                    break;
                case PopupMessages.SettingsFailToStoreInSetupKey:
                    message = Resx.AppResources.SystemPopup_SettingsStoredInSetupKey;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.SetupKeyStoreFailed:
                    message = Resx.AppResources.SystemPopup_SetupKeyStoreFailed;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.ScaleCalibrationSuccessful:
                    message = Resx.AppResources.SystemPopup_ScaleCalibrationSuccesfull;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.ScaleCalibrationFailed:
                    message = Resx.AppResources.SystemPopup_ScaleCalibrationFailure;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.HistoryReset:
                    message = Resx.AppResources.SystemPopup_HistoryReset;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.ManagementReset:
                    message = Resx.AppResources.SystemPopup_ManagementReset;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.ValidateRelays:
                    message = Resx.AppResources.SystemPopup_ValidateRelays;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                case PopupMessages.ValidateRelaysDone:
                    message = Resx.AppResources.SystemPopup_ValidateRelaysDone;
                    msgBoxType = MessageBoxType.Ok;
                    break;
                // Any popup type not listed falls back to a generic unknown-message text and keeps
                // the Ok type, so it is still displayed.
                default:
                    message = Resx.AppResources.SystemPopup_UnknownMessage;
                    break;

            }

            // For ok message will display to the home screen
            if (msgBoxType == MessageBoxType.Ok)
            {
                // Only Ok-type messages reach this alert; the two OkCancel cases leave the method
                // without showing anything. The alert is posted to the UI thread whatever thread
                // raised the event.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The title joins the localized popup title and the current house name. With
                    // no current house the null-conditionals turn the name into null, and
                    // concatenation treats it as empty, so no exception is thrown. The alert is
                    // shown on whatever page is MainPage at that moment.
                    MainPage.DisplayAlert(
                    API.Mobile.CT3.Resx.AppResources.SystemPopup_Title + " - " + GatewayModel?.CurrentHouse?.FullHouseName + " ",
                        message, "Ok");
                });
            }
        }
    }
}
