namespace API.Mobile.CT3.Resx {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("API.Mobile.CT3.Resx.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string _CultureName {
            get {
                return ResourceManager.GetString("_CultureName", resourceCulture);
            }
        }
        
        internal static string Alarms_Active {
            get {
                return ResourceManager.GetString("Alarms_Active", resourceCulture);
            }
        }
        
        internal static string Alarms_Alarm {
            get {
                return ResourceManager.GetString("Alarms_Alarm", resourceCulture);
            }
        }
        
        internal static string Alarms_AlarmNotConnected {
            get {
                return ResourceManager.GetString("Alarms_AlarmNotConnected", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_AirSpeedText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_AirSpeedText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_EggRoomDelayText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_EggRoomDelayText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_EggRoomHumidityText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_EggRoomHumidityText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_EggRoomText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_EggRoomText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_EnableMinInTunnelText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_EnableMinInTunnelText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_HighText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_HighText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_LowText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_LowText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxAlarmRHText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxAlarmRHText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxAlarmTemperatureText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxAlarmTemperatureText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxNH3DelayText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxNH3DelayText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxNH3Text {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxNH3Text", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxNH3ValueText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxNH3ValueText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxRHRelToEggRHText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxRHRelToEggRHText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxTempRelToEggSTText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxTempRelToEggSTText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MaxTempRelToSTText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MaxTempRelToSTText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinAlarmRHText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinAlarmRHText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinAlarmTemperatureText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinAlarmTemperatureText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinInFullTunnelText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinInFullTunnelText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinInTunnelText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinInTunnelText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinRHRelToEggRHText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinRHRelToEggRHText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinTempRelToEggSTText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinTempRelToEggSTText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_MinTempRelToSTText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_MinTempRelToSTText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_NaturalAlarmMaxTemp {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_NaturalAlarmMaxTemp", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_NaturalAlarmMinTemp {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_NaturalAlarmMinTemp", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_NaturalText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_NaturalText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_PowerText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_PowerText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_SensorsMonitoredText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_SensorsMonitoredText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_SpareTempMaxText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_SpareTempMaxText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_SpareTempMinText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_SpareTempMinText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_SpareTempText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_SpareTempText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_StaticPressureText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_StaticPressureText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_TemperatureText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_TemperatureText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_TitleText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_TitleText", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_TunnelAlarmMaxTemp {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_TunnelAlarmMaxTemp", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_TunnelAlarmMinTemp {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_TunnelAlarmMinTemp", resourceCulture);
            }
        }
        
        internal static string Alarms_EnvironmentSettings_TunnelText {
            get {
                return ResourceManager.GetString("Alarms_EnvironmentSettings_TunnelText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_FridayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_FridayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_MondayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_MondayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_SaturdayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_SaturdayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_SundayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_SundayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_TestAlarmDelayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_TestAlarmDelayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_TestDayOfWeekText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_TestDayOfWeekText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_TestDurationText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_TestDurationText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_TestEnabledText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_TestEnabledText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_TestTimeOfDayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_TestTimeOfDayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_ThursdayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_ThursdayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_Title {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_Title", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_TuesdayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_TuesdayText", resourceCulture);
            }
        }
        
        internal static string Alarms_GeneratorSettings_WednesdayText {
            get {
                return ResourceManager.GetString("Alarms_GeneratorSettings_WednesdayText", resourceCulture);
            }
        }
        
        internal static string Alarms_History {
            get {
                return ResourceManager.GetString("Alarms_History", resourceCulture);
            }
        }
        
        internal static string Alarms_History_HeaderDateText {
            get {
                return ResourceManager.GetString("Alarms_History_HeaderDateText", resourceCulture);
            }
        }
        
        internal static string Alarms_History_HeaderMessageText {
            get {
                return ResourceManager.GetString("Alarms_History_HeaderMessageText", resourceCulture);
            }
        }
        
        internal static string Alarms_History_HeaderNoticedText {
            get {
                return ResourceManager.GetString("Alarms_History_HeaderNoticedText", resourceCulture);
            }
        }
        
        internal static string Alarms_History_HeaderRecoveredText {
            get {
                return ResourceManager.GetString("Alarms_History_HeaderRecoveredText", resourceCulture);
            }
        }
        
        internal static string Alarms_History_HeaderTimeText {
            get {
                return ResourceManager.GetString("Alarms_History_HeaderTimeText", resourceCulture);
            }
        }
        
        internal static string Alarms_History_TabName {
            get {
                return ResourceManager.GetString("Alarms_History_TabName", resourceCulture);
            }
        }
        
        internal static string Alarms_History_TitleText {
            get {
                return ResourceManager.GetString("Alarms_History_TitleText", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_AlarmLidSwitchActive {
            get {
                return ResourceManager.GetString("Alarms_Messages_AlarmLidSwitchActive", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_AlarmRelaysCleared {
            get {
                return ResourceManager.GetString("Alarms_Messages_AlarmRelaysCleared", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Backup {
            get {
                return ResourceManager.GetString("Alarms_Messages_Backup", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_BackupActivated {
            get {
                return ResourceManager.GetString("Alarms_Messages_BackupActivated", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_BackupRestored {
            get {
                return ResourceManager.GetString("Alarms_Messages_BackupRestored", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Blocked {
            get {
                return ResourceManager.GetString("Alarms_Messages_Blocked", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_CommTimeout {
            get {
                return ResourceManager.GetString("Alarms_Messages_CommTimeout", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_CoreTemperature {
            get {
                return ResourceManager.GetString("Alarms_Messages_CoreTemperature", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_EggRoomRHSensorFailure {
            get {
                return ResourceManager.GetString("Alarms_Messages_EggRoomRHSensorFailure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_EggRoomRHSensorMaxRH {
            get {
                return ResourceManager.GetString("Alarms_Messages_EggRoomRHSensorMaxRH", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_EggRoomRHSensorMinRH {
            get {
                return ResourceManager.GetString("Alarms_Messages_EggRoomRHSensorMinRH", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_EggRoomTempSensorFailure {
            get {
                return ResourceManager.GetString("Alarms_Messages_EggRoomTempSensorFailure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_EggRoomTempSensorMaxTemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_EggRoomTempSensorMaxTemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_EggRoomTempSensorMinTemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_EggRoomTempSensorMinTemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Exception {
            get {
                return ResourceManager.GetString("Alarms_Messages_Exception", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Factory {
            get {
                return ResourceManager.GetString("Alarms_Messages_Factory", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_GeneratorTestFailed {
            get {
                return ResourceManager.GetString("Alarms_Messages_GeneratorTestFailed", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_HWWatchdog {
            get {
                return ResourceManager.GetString("Alarms_Messages_HWWatchdog", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_HWWatchdogFailure {
            get {
                return ResourceManager.GetString("Alarms_Messages_HWWatchdogFailure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_IomComm {
            get {
                return ResourceManager.GetString("Alarms_Messages_IomComm", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_IomError {
            get {
                return ResourceManager.GetString("Alarms_Messages_IomError", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_IomNotPresent {
            get {
                return ResourceManager.GetString("Alarms_Messages_IomNotPresent", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_LowWaterPressure {
            get {
                return ResourceManager.GetString("Alarms_Messages_LowWaterPressure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MainCurtainNotEnabled {
            get {
                return ResourceManager.GetString("Alarms_Messages_MainCurtainNotEnabled", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MainCurtainNotSetUp {
            get {
                return ResourceManager.GetString("Alarms_Messages_MainCurtainNotSetUp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Max_feed_runtime {
            get {
                return ResourceManager.GetString("Alarms_Messages_Max_feed_runtime", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MaxAirPressureDrinker {
            get {
                return ResourceManager.GetString("Alarms_Messages_MaxAirPressureDrinker", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MaxFeedLineIdleTime {
            get {
                return ResourceManager.GetString("Alarms_Messages_MaxFeedLineIdleTime", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MaxFeedLineRunTime {
            get {
                return ResourceManager.GetString("Alarms_Messages_MaxFeedLineRunTime", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MaxFlowDrinker {
            get {
                return ResourceManager.GetString("Alarms_Messages_MaxFlowDrinker", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Maximum_static_pressure {
            get {
                return ResourceManager.GetString("Alarms_Messages_Maximum_static_pressure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MaxNH3 {
            get {
                return ResourceManager.GetString("Alarms_Messages_MaxNH3", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MaxWaterPressureDrinker {
            get {
                return ResourceManager.GetString("Alarms_Messages_MaxWaterPressureDrinker", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Min_airspeed {
            get {
                return ResourceManager.GetString("Alarms_Messages_Min_airspeed", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Min_airspeed_full_tunnel {
            get {
                return ResourceManager.GetString("Alarms_Messages_Min_airspeed_full_tunnel", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MinAirPressureDrinker {
            get {
                return ResourceManager.GetString("Alarms_Messages_MinAirPressureDrinker", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MinFlowDrinker {
            get {
                return ResourceManager.GetString("Alarms_Messages_MinFlowDrinker", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Minimum_static_pressure {
            get {
                return ResourceManager.GetString("Alarms_Messages_Minimum_static_pressure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MinNRTunnelFans {
            get {
                return ResourceManager.GetString("Alarms_Messages_MinNRTunnelFans", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_MinWaterPressureDrinker {
            get {
                return ResourceManager.GetString("Alarms_Messages_MinWaterPressureDrinker", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Naturalsensor_maxtemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_Naturalsensor_maxtemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Naturalsensor_mintemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_Naturalsensor_mintemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_No_sensor_available_tempavg {
            get {
                return ResourceManager.GetString("Alarms_Messages_No_sensor_available_tempavg", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_NoMessage {
            get {
                return ResourceManager.GetString("Alarms_Messages_NoMessage", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_POTFirstMovement {
            get {
                return ResourceManager.GetString("Alarms_Messages_POTFirstMovement", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_POTNotResponding {
            get {
                return ResourceManager.GetString("Alarms_Messages_POTNotResponding", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_POTOutsideLimits {
            get {
                return ResourceManager.GetString("Alarms_Messages_POTOutsideLimits", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Powersensor_maxtemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_Powersensor_maxtemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Powersensor_mintemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_Powersensor_mintemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Powerup {
            get {
                return ResourceManager.GetString("Alarms_Messages_Powerup", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_PresetNotMet {
            get {
                return ResourceManager.GetString("Alarms_Messages_PresetNotMet", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_ProgramActivated {
            get {
                return ResourceManager.GetString("Alarms_Messages_ProgramActivated", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_RH_Failure {
            get {
                return ResourceManager.GetString("Alarms_Messages_RH_Failure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SensorFailure {
            get {
                return ResourceManager.GetString("Alarms_Messages_SensorFailure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SettingsConverted {
            get {
                return ResourceManager.GetString("Alarms_Messages_SettingsConverted", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SetupKeyFailed {
            get {
                return ResourceManager.GetString("Alarms_Messages_SetupKeyFailed", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SetupKeyRestored {
            get {
                return ResourceManager.GetString("Alarms_Messages_SetupKeyRestored", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SpareTemperatureMax {
            get {
                return ResourceManager.GetString("Alarms_Messages_SpareTemperatureMax", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SpareTemperatureMin {
            get {
                return ResourceManager.GetString("Alarms_Messages_SpareTemperatureMin", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SPFailure {
            get {
                return ResourceManager.GetString("Alarms_Messages_SPFailure", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_SWWatchdog {
            get {
                return ResourceManager.GetString("Alarms_Messages_SWWatchdog", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Test {
            get {
                return ResourceManager.GetString("Alarms_Messages_Test", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Tunnelsensor_maxtemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_Tunnelsensor_maxtemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Tunnelsensor_mintemp {
            get {
                return ResourceManager.GetString("Alarms_Messages_Tunnelsensor_mintemp", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_Unknown {
            get {
                return ResourceManager.GetString("Alarms_Messages_Unknown", resourceCulture);
            }
        }
        
        internal static string Alarms_Messages_YesterdaysSettingsActivated {
            get {
                return ResourceManager.GetString("Alarms_Messages_YesterdaysSettingsActivated", resourceCulture);
            }
        }
        
        internal static string Alarms_Notice {
            get {
                return ResourceManager.GetString("Alarms_Notice", resourceCulture);
            }
        }
        
        internal static string Alarms_OffFor {
            get {
                return ResourceManager.GetString("Alarms_OffFor", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_AlarmMessageText {
            get {
                return ResourceManager.GetString("Alarms_Overview_AlarmMessageText", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_AlarmModeBlocked {
            get {
                return ResourceManager.GetString("Alarms_Overview_AlarmModeBlocked", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_AlarmModeEnabled {
            get {
                return ResourceManager.GetString("Alarms_Overview_AlarmModeEnabled", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_AlarmModeText {
            get {
                return ResourceManager.GetString("Alarms_Overview_AlarmModeText", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_AlarmStatusText {
            get {
                return ResourceManager.GetString("Alarms_Overview_AlarmStatusText", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_NoticeText {
            get {
                return ResourceManager.GetString("Alarms_Overview_NoticeText", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_TabName {
            get {
                return ResourceManager.GetString("Alarms_Overview_TabName", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_TestText {
            get {
                return ResourceManager.GetString("Alarms_Overview_TestText", resourceCulture);
            }
        }
        
        internal static string Alarms_Overview_TitleText {
            get {
                return ResourceManager.GetString("Alarms_Overview_TitleText", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_AlarmSetting {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_AlarmSetting", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_DelayTime {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_DelayTime", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_EndTimeHeader {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_EndTimeHeader", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_From {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_From", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_MaxDrinkerPressure {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_MaxDrinkerPressure", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_MaxPDSAirPressure {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_MaxPDSAirPressure", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_MinDrinkerPressure {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_MinDrinkerPressure", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_StartTimeHeader {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_StartTimeHeader", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_TitleText {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_TitleText", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_To {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_To", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_WaterFlowRateAlarm {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_WaterFlowRateAlarm", resourceCulture);
            }
        }
        
        internal static string Alarms_PDSSettings_With {
            get {
                return ResourceManager.GetString("Alarms_PDSSettings_With", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_AugerRunTime {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_AugerRunTime", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_DelayTime {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_DelayTime", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_FeedLineAlarms {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_FeedLineAlarms", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_FlowHour {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_FlowHour", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_LowWaterPressure {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_LowWaterPressure", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_Maximum {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_Maximum", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_MaximumIdleTime {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_MaximumIdleTime", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_MaximumRunTime {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_MaximumRunTime", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_Minimum {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_Minimum", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_Title {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_Title", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_WaterFlowRate {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_WaterFlowRate", resourceCulture);
            }
        }
        
        internal static string Alarms_ProductionSettings_WaterPressure {
            get {
                return ResourceManager.GetString("Alarms_ProductionSettings_WaterPressure", resourceCulture);
            }
        }
        
        internal static string Alarms_Settings_EnvironmentButtonText {
            get {
                return ResourceManager.GetString("Alarms_Settings_EnvironmentButtonText", resourceCulture);
            }
        }
        
        internal static string Alarms_Settings_GeneratorButtonText {
            get {
                return ResourceManager.GetString("Alarms_Settings_GeneratorButtonText", resourceCulture);
            }
        }
        
        internal static string Alarms_Settings_PDSSettingsButtonText {
            get {
                return ResourceManager.GetString("Alarms_Settings_PDSSettingsButtonText", resourceCulture);
            }
        }
        
        internal static string Alarms_Settings_ProductionButtonText {
            get {
                return ResourceManager.GetString("Alarms_Settings_ProductionButtonText", resourceCulture);
            }
        }
    }
}
