namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {

        internal static string Curves_WaterFlowAlarm_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_BPDayHeaderText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_BPHighHeaderText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_BPHighHeaderText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_BPLowHeaderText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_BPLowHeaderText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_CurveActiveText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_CurveActiveText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_DayReason {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_DayReason", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_FlowRateLegendText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_FlowRateLegendText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_HighReason {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_HighReason", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_LegendText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_LegendText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_LowReason {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_LowReason", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_Title {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_Title", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_WaterFlowDayReason {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_WaterFlowDayReason", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_WaterFlowDayText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_WaterFlowDayText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_WaterFlowHighReason {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_WaterFlowHighReason", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_WaterFlowHighText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_WaterFlowHighText", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_WaterFlowLowReason {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_WaterFlowLowReason", resourceCulture);
            }
        }

        internal static string Curves_WaterFlowAlarm_WaterFlowLowText {
            get {
                return ResourceManager.GetString("Curves_WaterFlowAlarm_WaterFlowLowText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_ActiveOffText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_ActiveOffText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_ActiveOnText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_ActiveOnText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_BPDayHeaderText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_BPOffHeaderText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_BPOffHeaderText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_BPOnHeaderText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_BPOnHeaderText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_CurveActiveText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_CurveActiveText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_DayReason {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_DayReason", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_OffReason {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_OffReason", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_OnReason {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_OnReason", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_TimerDayReason {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_TimerDayReason", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_TimerDayText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_TimerDayText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_TimerOffReason {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_TimerOffReason", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_TimerOffText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_TimerOffText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_TimerOnReason {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_TimerOnReason", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_TimerOnText {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_TimerOnText", resourceCulture);
            }
        }

        internal static string Curves_WaterPressure_Title {
            get {
                return ResourceManager.GetString("Curves_WaterPressure_Title", resourceCulture);
            }
        }

        internal static string General_Alert {
            get {
                return ResourceManager.GetString("General_Alert", resourceCulture);
            }
        }
        
        internal static string GenericPopup_CancelButtonText {
            get {
                return ResourceManager.GetString("GenericPopup_CancelButtonText", resourceCulture);
            }
        }
        
        internal static string GenericPopup_ConfirmationProceed {
            get {
                return ResourceManager.GetString("GenericPopup_ConfirmationProceed", resourceCulture);
            }
        }
        
        internal static string GenericPopup_ConfirmationTitle {
            get {
                return ResourceManager.GetString("GenericPopup_ConfirmationTitle", resourceCulture);
            }
        }
        
        internal static string GenericPopup_ErrorSelectMinimalOneSensor {
            get {
                return ResourceManager.GetString("GenericPopup_ErrorSelectMinimalOneSensor", resourceCulture);
            }
        }
        
        internal static string GenericPopup_FromControlPopup {
            get {
                return ResourceManager.GetString("GenericPopup_FromControlPopup", resourceCulture);
            }
        }
        
        internal static string GenericPopup_FromSetupKeyPopup {
            get {
                return ResourceManager.GetString("GenericPopup_FromSetupKeyPopup", resourceCulture);
            }
        }
        
        internal static string GenericPopup_OkButtonText {
            get {
                return ResourceManager.GetString("GenericPopup_OkButtonText", resourceCulture);
            }
        }

        internal static string GenericPopup_ProgramsActivate {
            get {
                return ResourceManager.GetString("GenericPopup_ProgramsActivate", resourceCulture);
            }
        }

        internal static string GenericPopup_ProgramsDelete {
            get {
                return ResourceManager.GetString("GenericPopup_ProgramsDelete", resourceCulture);
            }
        }

        internal static string GenericPopup_ProgramsSave {
            get {
                return ResourceManager.GetString("GenericPopup_ProgramsSave", resourceCulture);
            }
        }

        internal static string GenericPopup_ProgramsYesterday {
            get {
                return ResourceManager.GetString("GenericPopup_ProgramsYesterday", resourceCulture);
            }
        }

        internal static string Graph {
            get {
                return ResourceManager.GetString("Graph", resourceCulture);
            }
        }

        internal static string History_Birds_Day_DayNumberText {
            get {
                return ResourceManager.GetString("History_Birds_Day_DayNumberText", resourceCulture);
            }
        }

        internal static string History_Birds_Day_GrowthText {
            get {
                return ResourceManager.GetString("History_Birds_Day_GrowthText", resourceCulture);
            }
        }

        internal static string History_Birds_Day_NumberText {
            get {
                return ResourceManager.GetString("History_Birds_Day_NumberText", resourceCulture);
            }
        }

        internal static string History_Birds_Day_StandardText {
            get {
                return ResourceManager.GetString("History_Birds_Day_StandardText", resourceCulture);
            }
        }

        internal static string History_Birds_Day_TabName {
            get {
                return ResourceManager.GetString("History_Birds_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Birds_Day_Title {
            get {
                return ResourceManager.GetString("History_Birds_Day_Title", resourceCulture);
            }
        }

        internal static string History_Birds_Day_UniformityText {
            get {
                return ResourceManager.GetString("History_Birds_Day_UniformityText", resourceCulture);
            }
        }

        internal static string History_Birds_Day_WeightText {
            get {
                return ResourceManager.GetString("History_Birds_Day_WeightText", resourceCulture);
            }
        }

        internal static string History_Birds_Title {
            get {
                return ResourceManager.GetString("History_Birds_Title", resourceCulture);
            }
        }

        internal static string History_Birds_Week_GrowthText {
            get {
                return ResourceManager.GetString("History_Birds_Week_GrowthText", resourceCulture);
            }
        }

        internal static string History_Birds_Week_NumberText {
            get {
                return ResourceManager.GetString("History_Birds_Week_NumberText", resourceCulture);
            }
        }

        internal static string History_Birds_Week_StandardText {
            get {
                return ResourceManager.GetString("History_Birds_Week_StandardText", resourceCulture);
            }
        }

        internal static string History_Birds_Week_TabName {
            get {
                return ResourceManager.GetString("History_Birds_Week_TabName", resourceCulture);
            }
        }

        internal static string History_Birds_Week_Title {
            get {
                return ResourceManager.GetString("History_Birds_Week_Title", resourceCulture);
            }
        }

        internal static string History_Birds_Week_UniformityText {
            get {
                return ResourceManager.GetString("History_Birds_Week_UniformityText", resourceCulture);
            }
        }

        internal static string History_Birds_Week_WeekNumberText {
            get {
                return ResourceManager.GetString("History_Birds_Week_WeekNumberText", resourceCulture);
            }
        }

        internal static string History_Birds_Week_WeightText {
            get {
                return ResourceManager.GetString("History_Birds_Week_WeightText", resourceCulture);
            }
        }

        internal static string History_EggProduction_Day_DayNumber {
            get {
                return ResourceManager.GetString("History_EggProduction_Day_DayNumber", resourceCulture);
            }
        }

        internal static string History_EggProduction_Day_HatchingText {
            get {
                return ResourceManager.GetString("History_EggProduction_Day_HatchingText", resourceCulture);
            }
        }

        internal static string History_EggProduction_Day_TabName {
            get {
                return ResourceManager.GetString("History_EggProduction_Day_TabName", resourceCulture);
            }
        }

        internal static string History_EggProduction_Day_Title {
            get {
                return ResourceManager.GetString("History_EggProduction_Day_Title", resourceCulture);
            }
        }

        internal static string History_EggProduction_Day_TotalText {
            get {
                return ResourceManager.GetString("History_EggProduction_Day_TotalText", resourceCulture);
            }
        }

        internal static string History_EggProduction_RuntimeSwitch_DayNumber {
            get {
                return ResourceManager.GetString("History_EggProduction_RuntimeSwitch_DayNumber", resourceCulture);
            }
        }

        internal static string History_EggProduction_RuntimeSwitch_ItemText {
            get {
                return ResourceManager.GetString("History_EggProduction_RuntimeSwitch_ItemText", resourceCulture);
            }
        }

        internal static string History_EggProduction_RuntimeSwitch_TabName {
            get {
                return ResourceManager.GetString("History_EggProduction_RuntimeSwitch_TabName", resourceCulture);
            }
        }

        internal static string History_EggProduction_RuntimeSwitch_Title {
            get {
                return ResourceManager.GetString("History_EggProduction_RuntimeSwitch_Title", resourceCulture);
            }
        }

        internal static string History_EggProduction_Week_TabName {
            get {
                return ResourceManager.GetString("History_EggProduction_Week_TabName", resourceCulture);
            }
        }

        internal static string History_EggProduction_Week_Title {
            get {
                return ResourceManager.GetString("History_EggProduction_Week_Title", resourceCulture);
            }
        }

        internal static string History_EggProduction_Week_WeekNumber {
            get {
                return ResourceManager.GetString("History_EggProduction_Week_WeekNumber", resourceCulture);
            }
        }

        internal static string History_Environment_AlertMessage {
            get {
                return ResourceManager.GetString("History_Environment_AlertMessage", resourceCulture);
            }
        }

        internal static string History_Environment_AuxSensors_TabName {
            get {
                return ResourceManager.GetString("History_Environment_AuxSensors_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_AuxSensors_Title {
            get {
                return ResourceManager.GetString("History_Environment_AuxSensors_Title", resourceCulture);
            }
        }

        internal static string History_Environment_CO2Sensors_CO2Text {
            get {
                return ResourceManager.GetString("History_Environment_CO2Sensors_CO2Text", resourceCulture);
            }
        }

        internal static string History_Environment_CO2Sensors_TabName {
            get {
                return ResourceManager.GetString("History_Environment_CO2Sensors_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_CO2Sensors_Title {
            get {
                return ResourceManager.GetString("History_Environment_CO2Sensors_Title", resourceCulture);
            }
        }

        internal static string History_Environment_EggRoomRH_MenuName {
            get {
                return ResourceManager.GetString("History_Environment_EggRoomRH_MenuName", resourceCulture);
            }
        }

        internal static string History_Environment_EggRoomRH_Title {
            get {
                return ResourceManager.GetString("History_Environment_EggRoomRH_Title", resourceCulture);
            }
        }

        internal static string History_Environment_EggRoomSensors_MenuName {
            get {
                return ResourceManager.GetString("History_Environment_EggRoomSensors_MenuName", resourceCulture);
            }
        }

        internal static string History_Environment_EggRoomSensors_Title {
            get {
                return ResourceManager.GetString("History_Environment_EggRoomSensors_Title", resourceCulture);
            }
        }

        internal static string History_Environment_HeatRunTimes_ItemText {
            get {
                return ResourceManager.GetString("History_Environment_HeatRunTimes_ItemText", resourceCulture);
            }
        }

        internal static string History_Environment_HeatRunTimes_TabName {
            get {
                return ResourceManager.GetString("History_Environment_HeatRunTimes_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_HeatRunTimes_Title {
            get {
                return ResourceManager.GetString("History_Environment_HeatRunTimes_Title", resourceCulture);
            }
        }

        internal static string History_Environment_HeatRunTimes_TotalText {
            get {
                return ResourceManager.GetString("History_Environment_HeatRunTimes_TotalText", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_DayText {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_DayText", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_MaximumText {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_MaximumText", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_MinimumText {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_MinimumText", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_RHText {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_RHText", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_TabName {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_TimeText {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_TimeText", resourceCulture);
            }
        }

        internal static string History_Environment_HumidityHouse_Title {
            get {
                return ResourceManager.GetString("History_Environment_HumidityHouse_Title", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_DayText {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_DayText", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_MaximumText {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_MaximumText", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_MinimumText {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_MinimumText", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_ModeText {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_ModeText", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_TabName {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_TempText {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_TempText", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_TimeText {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_TimeText", resourceCulture);
            }
        }

        internal static string History_Environment_ModeTemperature_Title {
            get {
                return ResourceManager.GetString("History_Environment_ModeTemperature_Title", resourceCulture);
            }
        }

        internal static string History_Environment_NH3Sensors_NH3Text {
            get {
                return ResourceManager.GetString("History_Environment_NH3Sensors_NH3Text", resourceCulture);
            }
        }

        internal static string History_Environment_NH3Sensors_TabName {
            get {
                return ResourceManager.GetString("History_Environment_NH3Sensors_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_NH3Sensors_Title {
            get {
                return ResourceManager.GetString("History_Environment_NH3Sensors_Title", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_DayHeaderText {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_DayHeaderText", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_Maximum {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_Maximum", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_Minimum {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_Minimum", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_TabName {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_TabName", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_TempHeaderText {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_TempHeaderText", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_TimeHeaderText {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_TimeHeaderText", resourceCulture);
            }
        }

        internal static string History_Environment_Sensors_Title {
            get {
                return ResourceManager.GetString("History_Environment_Sensors_Title", resourceCulture);
            }
        }

        internal static string History_Environment_Title {
            get {
                return ResourceManager.GetString("History_Environment_Title", resourceCulture);
            }
        }

        internal static string History_MainScreenBirdsButtonText {
            get {
                return ResourceManager.GetString("History_MainScreenBirdsButtonText", resourceCulture);
            }
        }

        internal static string History_MainScreenEggProductionButtonText {
            get {
                return ResourceManager.GetString("History_MainScreenEggProductionButtonText", resourceCulture);
            }
        }

        internal static string History_MainScreenEnvironmentButtonText {
            get {
                return ResourceManager.GetString("History_MainScreenEnvironmentButtonText", resourceCulture);
            }
        }

        internal static string History_MainScreenProductionButtonText {
            get {
                return ResourceManager.GetString("History_MainScreenProductionButtonText", resourceCulture);
            }
        }

        internal static string History_MainScreenResetButtonText {
            get {
                return ResourceManager.GetString("History_MainScreenResetButtonText", resourceCulture);
            }
        }

        internal static string History_MainScreenTitle {
            get {
                return ResourceManager.GetString("History_MainScreenTitle", resourceCulture);
            }
        }

        internal static string History_Production_AlertMessage {
            get {
                return ResourceManager.GetString("History_Production_AlertMessage", resourceCulture);
            }
        }

        internal static string History_Production_AuxiliaryData_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_AuxiliaryData_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_AuxiliaryData_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_AuxiliaryData_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_AuxiliaryData_ItemText {
            get {
                return ResourceManager.GetString("History_Production_AuxiliaryData_ItemText", resourceCulture);
            }
        }

        internal static string History_Production_AuxiliaryData_TabName {
            get {
                return ResourceManager.GetString("History_Production_AuxiliaryData_TabName", resourceCulture);
            }
        }

        internal static string History_Production_AuxiliaryData_Title {
            get {
                return ResourceManager.GetString("History_Production_AuxiliaryData_Title", resourceCulture);
            }
        }

        internal static string History_Production_AuxiliaryData_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_AuxiliaryData_Week_Title", resourceCulture);
            }
        }

        internal static string History_Production_DayHistoryText {
            get {
                return ResourceManager.GetString("History_Production_DayHistoryText", resourceCulture);
            }
        }

        internal static string History_Production_DayText {
            get {
                return ResourceManager.GetString("History_Production_DayText", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_Graph_FeedText {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_Graph_FeedText", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_Graph_Title {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_Graph_Title", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_ItemText {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_ItemText", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_TabName {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_TabName", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_Title {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_Title", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_TotalText {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_TotalText", resourceCulture);
            }
        }

        internal static string History_Production_DumpScales_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_DumpScales_Week_Title", resourceCulture);
            }
        }

        internal static string History_Production_Egg_TabName {
            get {
                return ResourceManager.GetString("History_Production_Egg_TabName", resourceCulture);
            }
        }

        internal static string History_Production_Feed_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_Feed_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_Feed_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_Feed_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_Feed_Graph_FeedText {
            get {
                return ResourceManager.GetString("History_Production_Feed_Graph_FeedText", resourceCulture);
            }
        }

        internal static string History_Production_Feed_Graph_Title {
            get {
                return ResourceManager.GetString("History_Production_Feed_Graph_Title", resourceCulture);
            }
        }

        internal static string History_Production_Feed_ItemText {
            get {
                return ResourceManager.GetString("History_Production_Feed_ItemText", resourceCulture);
            }
        }

        internal static string History_Production_Feed_TabName {
            get {
                return ResourceManager.GetString("History_Production_Feed_TabName", resourceCulture);
            }
        }

        internal static string History_Production_Feed_Title {
            get {
                return ResourceManager.GetString("History_Production_Feed_Title", resourceCulture);
            }
        }

        internal static string History_Production_Feed_TotalText {
            get {
                return ResourceManager.GetString("History_Production_Feed_TotalText", resourceCulture);
            }
        }

        internal static string History_Production_Feed_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_Feed_Week_Title", resourceCulture);
            }
        }

        internal static string History_Production_FeederFill_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_FeederFill_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_FeederFill_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_FeederFill_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_FeederFill_PresetText {
            get {
                return ResourceManager.GetString("History_Production_FeederFill_PresetText", resourceCulture);
            }
        }

        internal static string History_Production_FeederFill_Title {
            get {
                return ResourceManager.GetString("History_Production_FeederFill_Title", resourceCulture);
            }
        }

        internal static string History_Production_FeederFill_Week_TabName {
            get {
                return ResourceManager.GetString("History_Production_FeederFill_Week_TabName", resourceCulture);
            }
        }

        internal static string History_Production_FeederFill_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_FeederFill_Week_Title", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_Graph_FeedText {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_Graph_FeedText", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_Graph_Title {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_Graph_Title", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_ItemText {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_ItemText", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_TabName {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_TabName", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_Title {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_Title", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_TotalText {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_TotalText", resourceCulture);
            }
        }

        internal static string History_Production_LoadCells_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_LoadCells_Week_Title", resourceCulture);
            }
        }

        internal static string History_Production_MainScreenAuxiliaryInputsButtonText {
            get {
                return ResourceManager.GetString("History_Production_MainScreenAuxiliaryInputsButtonText", resourceCulture);
            }
        }

        internal static string History_Production_MainScreenFeedButtonText {
            get {
                return ResourceManager.GetString("History_Production_MainScreenFeedButtonText", resourceCulture);
            }
        }

        internal static string History_Production_MainScreenMortalityButtonText {
            get {
                return ResourceManager.GetString("History_Production_MainScreenMortalityButtonText", resourceCulture);
            }
        }

        internal static string History_Production_MainScreenWaterButtonText {
            get {
                return ResourceManager.GetString("History_Production_MainScreenWaterButtonText", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_Graph_FeedText {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_Graph_FeedText", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_Graph_Title {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_Graph_Title", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_ItemText {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_ItemText", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_TabName {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_TabName", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_Title {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_Title", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_TotalText {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_TotalText", resourceCulture);
            }
        }

        internal static string History_Production_MechanicalScales_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_MechanicalScales_Week_Title", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_CulledText {
            get {
                return ResourceManager.GetString("History_Production_Mortality_CulledText", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_Mortality_Day_TabName", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_Mortality_Day_Title", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_DayText {
            get {
                return ResourceManager.GetString("History_Production_Mortality_DayText", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_DeadText {
            get {
                return ResourceManager.GetString("History_Production_Mortality_DeadText", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_FemaleText {
            get {
                return ResourceManager.GetString("History_Production_Mortality_FemaleText", resourceCulture);
            }
        }

        internal static string History_Production_Mortality_Graph_Title {
            get {
                return ResourceManager.GetString("History_Production_Mortality_Graph_Title", resourceCulture);
            }
        }
    }
}
