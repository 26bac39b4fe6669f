namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {
        
        internal static string CurrentConditions_RunTimes_EggBelt_EggBeltText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_EggBelt_EggBeltText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_EggBelt_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_EggBelt_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_ExhaustFans_ExhaustFanText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_ExhaustFans_ExhaustFanText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_ExhaustFans_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_ExhaustFans_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_ExhaustFans_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_ExhaustFans_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Feedlines_FeedLinesText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Feedlines_FeedLinesText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Feedlines_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Feedlines_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Feedlines_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Feedlines_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Generator_GeneratorText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Generator_GeneratorText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Generator_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Generator_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Generator_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Generator_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Heatzones_HeatZonesText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Heatzones_HeatZonesText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Heatzones_NameText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Heatzones_NameText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Heatzones_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Heatzones_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Heatzones_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Heatzones_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_ButtonStringFormat {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_ButtonStringFormat", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_CoolButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_CoolButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_CoolpadButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_CoolpadButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_EggBeltButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_EggBeltButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_ExhaustFansButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_ExhaustFansButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_FeedlinesButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_FeedlinesButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_GeneratorButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_GeneratorButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_HeatzonesButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_HeatzonesButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_SprinklerButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_SprinklerButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_StirFansButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_StirFansButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_Title", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_TunnelFansButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_TunnelFansButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_MainScreen_VariableSpeedButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_MainScreen_VariableSpeedButtonText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Sprinklers_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Sprinklers_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Sprinklers_SprinklerText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Sprinklers_SprinklerText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_Sprinklers_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Sprinklers_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_StirFans_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_StirFans_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_StirFans_StirFanText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_StirFans_StirFanText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_StirFans_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_StirFans_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_TunnelFans_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_TunnelFans_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_TunnelFans_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_TunnelFans_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_TunnelFans_TunnelFanText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_TunnelFans_TunnelFanText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_VariableSpeed_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_VariableSpeed_RunTimeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_VariableSpeed_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_VariableSpeed_TitleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_RunTimes_VariableSpeed_VariableSpeedText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_VariableSpeed_VariableSpeedText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_Temperatures_AvgTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_Temperatures_AvgTempLabelText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_Temperatures_SensorText {
            get {
                return ResourceManager.GetString("CurrentConditions_Temperatures_SensorText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_Temperatures_SetTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_Temperatures_SetTempLabelText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_Temperatures_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_Temperatures_Title", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedLoadCellFormatText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedLoadCellFormatText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedLoadCellReadoutsText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedLoadCellReadoutsText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedLoadCellReadoutsTitle {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedLoadCellReadoutsTitle", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedLoadCellText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedLoadCellText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedMechanicalScaleFormatText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedMechanicalScaleFormatText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedMechanicalScaleText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedMechanicalScaleText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedNameHeaderText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedNameHeaderText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedSensorHeaderText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedSensorHeaderText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedTitle {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedTitle", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedTotalText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedTotalText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysFeedTypeText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysFeedTypeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysWaterGoToManagementText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysWaterGoToManagementText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysWaterNameHeaderText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysWaterNameHeaderText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysWaterSensorHeaderText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysWaterSensorHeaderText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysWaterTitle {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysWaterTitle", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysWaterTotalText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysWaterTotalText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_TodaysWaterTypeText {
            get {
                return ResourceManager.GetString("CurrentConditions_TodaysWaterTypeText", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_VarSpeedTitle {
            get {
                return ResourceManager.GetString("CurrentConditions_VarSpeedTitle", resourceCulture);
            }
        }
        
        internal static string CurrentConditions_VarSpeedVarFanText {
            get {
                return ResourceManager.GetString("CurrentConditions_VarSpeedVarFanText", resourceCulture);
            }
        }
        
        internal static string CurrentConditionsFeed_AllertMessageText {
            get {
                return ResourceManager.GetString("CurrentConditionsFeed_AllertMessageText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_ActiveOffText {
            get {
                return ResourceManager.GetString("Curves_Airflow_ActiveOffText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_ActiveOnText {
            get {
                return ResourceManager.GetString("Curves_Airflow_ActiveOnText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_AirflowDayReason {
            get {
                return ResourceManager.GetString("Curves_Airflow_AirflowDayReason", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_AirflowDayText {
            get {
                return ResourceManager.GetString("Curves_Airflow_AirflowDayText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_AirflowHighReason {
            get {
                return ResourceManager.GetString("Curves_Airflow_AirflowHighReason", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_AirflowHighText {
            get {
                return ResourceManager.GetString("Curves_Airflow_AirflowHighText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_AirflowLowReason {
            get {
                return ResourceManager.GetString("Curves_Airflow_AirflowLowReason", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_AirflowLowText {
            get {
                return ResourceManager.GetString("Curves_Airflow_AirflowLowText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Curves_Airflow_BPDayHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_BPHighHeaderText {
            get {
                return ResourceManager.GetString("Curves_Airflow_BPHighHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_BPLowHeaderText {
            get {
                return ResourceManager.GetString("Curves_Airflow_BPLowHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_CurveActiveText {
            get {
                return ResourceManager.GetString("Curves_Airflow_CurveActiveText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_DayReason {
            get {
                return ResourceManager.GetString("Curves_Airflow_DayReason", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_FlowRateLegendText {
            get {
                return ResourceManager.GetString("Curves_Airflow_FlowRateLegendText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_HighReason {
            get {
                return ResourceManager.GetString("Curves_Airflow_HighReason", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_LegendText {
            get {
                return ResourceManager.GetString("Curves_Airflow_LegendText", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_LowReason {
            get {
                return ResourceManager.GetString("Curves_Airflow_LowReason", resourceCulture);
            }
        }
        
        internal static string Curves_Airflow_Title {
            get {
                return ResourceManager.GetString("Curves_Airflow_Title", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_ActiveFromDayText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_ActiveFromDayText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_BendPointText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_BendPointText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_CurveText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_CurveText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_EventsText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_EventsText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_TimeOffAtHeaderText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_TimeOffAtHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_TimeOnAtHeaderText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_TimeOnAtHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_TimeRunForHeaderText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_TimeRunForHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_FeedClock_TitleText {
            get {
                return ResourceManager.GetString("Curves_FeedClock_TitleText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_ActiveOffText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_ActiveOffText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_ActiveOnText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_ActiveOnText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_BPDayHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_BPPositionHeaderText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_BPPositionHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_CurrentPositionText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_CurrentPositionText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_CurveActiveText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_CurveActiveText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_CurveText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_CurveText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_DayReason {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_DayReason", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_DayText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_DayText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_PositionReason {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_PositionReason", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_PositionText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_PositionText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_TempDayReason {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_TempDayReason", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_TempDayText {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_TempDayText", resourceCulture);
            }
        }
        
        internal static string Curves_FeederWindowRamp_Title {
            get {
                return ResourceManager.GetString("Curves_FeederWindowRamp_Title", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_ActiveFromDayText {
            get {
                return ResourceManager.GetString("Curves_LightClock_ActiveFromDayText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_BendPointText {
            get {
                return ResourceManager.GetString("Curves_LightClock_BendPointText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_CurveText {
            get {
                return ResourceManager.GetString("Curves_LightClock_CurveText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_DimPercentageHeaderText {
            get {
                return ResourceManager.GetString("Curves_LightClock_DimPercentageHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_EventsText {
            get {
                return ResourceManager.GetString("Curves_LightClock_EventsText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_RelayHeaderText {
            get {
                return ResourceManager.GetString("Curves_LightClock_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_TimeHeaderText {
            get {
                return ResourceManager.GetString("Curves_LightClock_TimeHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_LightClock_TitleText {
            get {
                return ResourceManager.GetString("Curves_LightClock_TitleText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_AirflowText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_AirflowText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_DrinkerButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_DrinkerButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_FeedClockButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_FeedClockButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_FeederWindButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_FeederWindButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_LightClockButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_LightClockButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_MinVentilButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_MinVentilButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_PDSFlushingClockButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_PDSFlushingClockButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_SetTempButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_SetTempButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_Title {
            get {
                return ResourceManager.GetString("Curves_MainScreen_Title", resourceCulture);
            }
        }
        
        internal static string Curves_MainScreen_WaterFlowAlarmButtonText {
            get {
                return ResourceManager.GetString("Curves_MainScreen_WaterFlowAlarmButtonText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_ActiveOffText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_ActiveOffText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_ActiveOnText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_ActiveOnText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_BPDayHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_BPOffHeaderText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_BPOffHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_BPOnHeaderText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_BPOnHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_CurveActiveText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_CurveActiveText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_DayReason {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_DayReason", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_OffReason {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_OffReason", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_OnReason {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_OnReason", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_TimerDayReason {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_TimerDayReason", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_TimerDayText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_TimerDayText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_TimerOffReason {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_TimerOffReason", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_TimerOffText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_TimerOffText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_TimerOnReason {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_TimerOnReason", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_TimerOnText {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_TimerOnText", resourceCulture);
            }
        }
        
        internal static string Curves_MinimumVentilationTimer_Title {
            get {
                return ResourceManager.GetString("Curves_MinimumVentilationTimer_Title", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_ActiveFromDayText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_ActiveFromDayText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_BendPointText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_BendPointText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_CurveText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_CurveText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_EventsText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_EventsText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_TimeOffAtHeaderText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_TimeOffAtHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_TimeOnAtHeaderText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_TimeOnAtHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_TimeRunForHeaderText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_TimeRunForHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSFlushingClock_TitleText {
            get {
                return ResourceManager.GetString("Curves_PDSFlushingClock_TitleText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSRegulatorPressure_BPRegulatorPressureHeaderText {
            get {
                return ResourceManager.GetString("Curves_PDSRegulatorPressure_BPRegulatorPressureHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_PDSRegulatorPressure_Title {
            get {
                return ResourceManager.GetString("Curves_PDSRegulatorPressure_Title", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_ActiveOffText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_ActiveOffText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_ActiveOnText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_ActiveOnText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_BPDayHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_BPTempHeaderText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_BPTempHeaderText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_CurveActiveText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_CurveActiveText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_DayReason {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_DayReason", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_TempDayReason {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_TempDayReason", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_TempDayText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_TempDayText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_TemperatureReason {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_TemperatureReason", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_TempValueText {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_TempValueText", resourceCulture);
            }
        }
        
        internal static string Curves_SetTemperature_Title {
            get {
                return ResourceManager.GetString("Curves_SetTemperature_Title", resourceCulture);
            }
        }
        
        internal static string Curves_WaterFlowAlarm_ActiveOffText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_ActiveOffText", resourceCulture);
            }
        }
        
        internal static string Curves_WaterFlowAlarm_ActiveOnText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_ActiveOnText", resourceCulture);
            }
        }
    }
}
