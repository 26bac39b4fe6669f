namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {

        internal static string Alarms_Status_AlarmActiveError {
            get {
                return ResourceManager.GetString("Alarms_Status_AlarmActiveError", resourceCulture);
            }
        }

        internal static string Alarms_Status_AlarmActiveWarning {
            get {
                return ResourceManager.GetString("Alarms_Status_AlarmActiveWarning", resourceCulture);
            }
        }

        internal static string Alarms_Status_Deleted {
            get {
                return ResourceManager.GetString("Alarms_Status_Deleted", resourceCulture);
            }
        }

        internal static string Alarms_Status_NoAlarm {
            get {
                return ResourceManager.GetString("Alarms_Status_NoAlarm", resourceCulture);
            }
        }

        internal static string Alarms_Status_OffFor {
            get {
                return ResourceManager.GetString("Alarms_Status_OffFor", resourceCulture);
            }
        }

        internal static string Alarms_Status_Pending {
            get {
                return ResourceManager.GetString("Alarms_Status_Pending", resourceCulture);
            }
        }

        internal static string Alarms_Status_Recovered {
            get {
                return ResourceManager.GetString("Alarms_Status_Recovered", resourceCulture);
            }
        }

        internal static string Alarms_Status_Solved {
            get {
                return ResourceManager.GetString("Alarms_Status_Solved", resourceCulture);
            }
        }

        internal static string Bustype_Fnet {
            get {
                return ResourceManager.GetString("Bustype_Fnet", resourceCulture);
            }
        }

        internal static string Bustype_Function {
            get {
                return ResourceManager.GetString("Bustype_Function", resourceCulture);
            }
        }

        internal static string Bustype_I2c {
            get {
                return ResourceManager.GetString("Bustype_I2c", resourceCulture);
            }
        }

        internal static string Bustype_IONet {
            get {
                return ResourceManager.GetString("Bustype_IONet", resourceCulture);
            }
        }

        internal static string Bustype_Local {
            get {
                return ResourceManager.GetString("Bustype_Local", resourceCulture);
            }
        }

        internal static string Bustype_USB {
            get {
                return ResourceManager.GetString("Bustype_USB", resourceCulture);
            }
        }

        internal static string Clocks_AllertMessageText {
            get {
                return ResourceManager.GetString("Clocks_AllertMessageText", resourceCulture);
            }
        }

        internal static string Clocks_BaseCurveOffText {
            get {
                return ResourceManager.GetString("Clocks_BaseCurveOffText", resourceCulture);
            }
        }

        internal static string Clocks_BaseCurveOnText {
            get {
                return ResourceManager.GetString("Clocks_BaseCurveOnText", resourceCulture);
            }
        }

        internal static string Clocks_BaseEventsText {
            get {
                return ResourceManager.GetString("Clocks_BaseEventsText", resourceCulture);
            }
        }

        internal static string Clocks_BaseFeedDayText {
            get {
                return ResourceManager.GetString("Clocks_BaseFeedDayText", resourceCulture);
            }
        }

        internal static string Clocks_BaseHeaderOffAtText {
            get {
                return ResourceManager.GetString("Clocks_BaseHeaderOffAtText", resourceCulture);
            }
        }

        internal static string Clocks_BaseHeaderOnAtText {
            get {
                return ResourceManager.GetString("Clocks_BaseHeaderOnAtText", resourceCulture);
            }
        }

        internal static string Clocks_BaseHeaderRunEnabledText {
            get {
                return ResourceManager.GetString("Clocks_BaseHeaderRunEnabledText", resourceCulture);
            }
        }

        internal static string Clocks_BaseHeaderRunForText {
            get {
                return ResourceManager.GetString("Clocks_BaseHeaderRunForText", resourceCulture);
            }
        }

        internal static string Clocks_BaseHeaderRunStationText {
            get {
                return ResourceManager.GetString("Clocks_BaseHeaderRunStationText", resourceCulture);
            }
        }

        internal static string Clocks_BaseHeaderRunTotalText {
            get {
                return ResourceManager.GetString("Clocks_BaseHeaderRunTotalText", resourceCulture);
            }
        }

        internal static string Clocks_BaseNameClockText {
            get {
                return ResourceManager.GetString("Clocks_BaseNameClockText", resourceCulture);
            }
        }

        internal static string Clocks_BaseNonFeedDayText {
            get {
                return ResourceManager.GetString("Clocks_BaseNonFeedDayText", resourceCulture);
            }
        }

        internal static string Clocks_BaseNoText {
            get {
                return ResourceManager.GetString("Clocks_BaseNoText", resourceCulture);
            }
        }

        internal static string Clocks_BasePresetText {
            get {
                return ResourceManager.GetString("Clocks_BasePresetText", resourceCulture);
            }
        }

        internal static string Clocks_BaseResetPresetText {
            get {
                return ResourceManager.GetString("Clocks_BaseResetPresetText", resourceCulture);
            }
        }

        internal static string Clocks_BaseScheduleText {
            get {
                return ResourceManager.GetString("Clocks_BaseScheduleText", resourceCulture);
            }
        }

        internal static string Clocks_BaseStartText {
            get {
                return ResourceManager.GetString("Clocks_BaseStartText", resourceCulture);
            }
        }

        internal static string Clocks_BaseUsePresetText {
            get {
                return ResourceManager.GetString("Clocks_BaseUsePresetText", resourceCulture);
            }
        }

        internal static string Clocks_BaseYesText {
            get {
                return ResourceManager.GetString("Clocks_BaseYesText", resourceCulture);
            }
        }

        internal static string Clocks_CT2ToCT3AlertMessageText {
            get {
                return ResourceManager.GetString("Clocks_CT2ToCT3AlertMessageText", resourceCulture);
            }
        }

        internal static string Clocks_CT3ToCT2AlertMessageText {
            get {
                return ResourceManager.GetString("Clocks_CT3ToCT2AlertMessageText", resourceCulture);
            }
        }

        internal static string Clocks_FeedClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_FeedClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_FeedClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_FeedClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_FeederFillClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_FeederFillClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_FeederFillClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_FeederFillClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_FeedWinchClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_FeedWinchClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_FeedWinchClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_FeedWinchClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_FemaleFeedClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_FemaleFeedClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_FemaleFeedClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_FemaleFeedClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_FemaleWaterClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_FemaleWaterClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_FemaleWaterClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_FemaleWaterClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_FillClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_FillClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_FillClocks_ClockDetailsTitle_Female {
            get {
                return ResourceManager.GetString("Clocks_FillClocks_ClockDetailsTitle_Female", resourceCulture);
            }
        }

        internal static string Clocks_FillClocks_ClockDetailsTitle_Male {
            get {
                return ResourceManager.GetString("Clocks_FillClocks_ClockDetailsTitle_Male", resourceCulture);
            }
        }

        internal static string Clocks_FillClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_FillClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsComboBoxOffText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsComboBoxOffText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsComboBoxOnText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsComboBoxOnText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsHeaderDimPercText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsHeaderDimPercText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsHeaderRelayText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsHeaderRelayText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsHeaderRSText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsHeaderRSText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsHeaderTimeText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsHeaderTimeText", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_LightClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_LightClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenFeedButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenFeedButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenFeederFillButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenFeederFillButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenFeedWinchButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenFeedWinchButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenFemaleFeedButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenFemaleFeedButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenFemaleWaterButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenFemaleWaterButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenFillButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenFillButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenLightButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenLightButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenMaleFeedButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenMaleFeedButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenMaleWaterButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenMaleWaterButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenPDSFlushButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenPDSFlushButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenSpareButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenSpareButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenTitle {
            get {
                return ResourceManager.GetString("Clocks_MainScreenTitle", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenWaterButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenWaterButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MainScreenWeighFillButtonText {
            get {
                return ResourceManager.GetString("Clocks_MainScreenWeighFillButtonText", resourceCulture);
            }
        }

        internal static string Clocks_MaleFeedClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_MaleFeedClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_MaleFeedClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_MaleFeedClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_MaleWaterClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_MaleWaterClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_MaleWaterClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_MaleWaterClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_PDSFlushClocks_ClockDetails_ScheduledFlushText {
            get {
                return ResourceManager.GetString("Clocks_PDSFlushClocks_ClockDetails_ScheduledFlushText", resourceCulture);
            }
        }

        internal static string Clocks_PDSFlushClocks_ClockDetails_TemperatureFlushText {
            get {
                return ResourceManager.GetString("Clocks_PDSFlushClocks_ClockDetails_TemperatureFlushText", resourceCulture);
            }
        }

        internal static string Clocks_PDSFlushClocks_ClockDetails_TempEventBlockedText {
            get {
                return ResourceManager.GetString("Clocks_PDSFlushClocks_ClockDetails_TempEventBlockedText", resourceCulture);
            }
        }

        internal static string Clocks_PDSFlushClocks_ClockDetails_Title {
            get {
                return ResourceManager.GetString("Clocks_PDSFlushClocks_ClockDetails_Title", resourceCulture);
            }
        }

        internal static string Clocks_SpareClocks_ClockDetails_Title {
            get {
                return ResourceManager.GetString("Clocks_SpareClocks_ClockDetails_Title", resourceCulture);
            }
        }

        internal static string Clocks_SpareClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_SpareClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_WaterClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_WaterClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_WaterClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_WaterClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string Clocks_WeighFillClocks_ClockDetailsTitle {
            get {
                return ResourceManager.GetString("Clocks_WeighFillClocks_ClockDetailsTitle", resourceCulture);
            }
        }

        internal static string Clocks_WeighFillClocks_Overview_TitleText {
            get {
                return ResourceManager.GetString("Clocks_WeighFillClocks_Overview_TitleText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_DigitalIn_NameHeaderText {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_DigitalIn_NameHeaderText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_DigitalIn_SensorHeaderText {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_DigitalIn_SensorHeaderText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_DigitalIn_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_DigitalIn_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_DigitalIn_TypeText {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_DigitalIn_TypeText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_MainScreen_DigitalInButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_MainScreen_DigitalInButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_MainScreen_TemperatureButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_MainScreen_TemperatureButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_MainScreen_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_MainScreen_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_Temperature_SensorText {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_Temperature_SensorText", resourceCulture);
            }
        }

        internal static string CurrentConditions_AuxiliaryData_Temperature_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_AuxiliaryData_Temperature_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_MainScreen_BirdPopulationButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_MainScreen_BirdPopulationButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_MainScreen_BirdReadOutButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_MainScreen_BirdReadOutButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_MainScreen_BirdWeightButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_MainScreen_BirdWeightButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_MainScreen_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_MainScreen_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Population_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Population_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_ReadOut_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_ReadOut_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_BirdWeight {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_BirdWeight", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Covariance {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Covariance", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Growth {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Growth", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_House {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_House", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Number {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Number", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Scale1 {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Scale1", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Scale2 {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Scale2", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Standard {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Standard", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_BirdData_Weight_Uniformity {
            get {
                return ResourceManager.GetString("CurrentConditions_BirdData_Weight_Uniformity", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerPressure_AvgPressureLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerPressure_AvgPressureLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerPressure_SetPressureLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerPressure_SetPressureLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerPressure_TabName {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerPressure_TabName", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerPressure_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerPressure_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerTemperature_AvgTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerTemperature_AvgTempLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerTemperature_SetTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerTemperature_SetTempLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerTemperature_TabName {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerTemperature_TabName", resourceCulture);
            }
        }

        internal static string CurrentConditions_DrinkerTemperature_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_DrinkerTemperature_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_EggRoomGraph_TabName {
            get {
                return ResourceManager.GetString("CurrentConditions_EggRoomGraph_TabName", resourceCulture);
            }
        }

        internal static string CurrentConditions_EggRoomGraph_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_EggRoomGraph_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_EggRoomTitle {
            get {
                return ResourceManager.GetString("CurrentConditions_EggRoomTitle", resourceCulture);
            }
        }

        internal static string CurrentConditions_Graph_TabName {
            get {
                return ResourceManager.GetString("CurrentConditions_Graph_TabName", resourceCulture);
            }
        }

        internal static string CurrentConditions_Graph_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_Graph_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_AirspeedLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_AirspeedLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_AirspeedLowText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_AirspeedLowText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_AuxDataButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_AuxDataButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_AuxilaryTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_AuxilaryTempLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_AvgTempText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_AvgTempText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_BirdScaleReadout {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_BirdScaleReadout", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_CheckAlarmsLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_CheckAlarmsLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_CheckSwitchesLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_CheckSwitchesLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_ClocksButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_ClocksButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_ClockText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_ClockText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_CO2SensorLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_CO2SensorLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_CurtainText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_CurtainText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_DrinkerButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_DrinkerButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_EggRoomRhLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_EggRoomRhLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_FeedButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_FeedButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_HouseRhLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_HouseRhLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_MiscellaneousText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_MiscellaneousText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_NaturalLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_NaturalLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_NH3SensorLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_NH3SensorLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_OutsideRhLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_OutsideRhLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_OutSideTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_OutSideTempLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_PercentLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_PercentLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_PowerLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_PowerLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_RunTimesButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_RunTimesButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_SetTempText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_SetTempText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_SpareTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_SpareTempLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_StaticPressureLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_StaticPressureLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_SwitchStatusButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_SwitchStatusButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_Title {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_Title", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_TunnelLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_TunnelLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_VariableFanButtonText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_VariableFanButtonText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_VarSpeedTempLabelText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_VarSpeedTempLabelText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreen_VentilationText {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreen_VentilationText", resourceCulture);
            }
        }

        internal static string CurrentConditions_MainScreenTitle {
            get {
                return ResourceManager.GetString("CurrentConditions_MainScreenTitle", resourceCulture);
            }
        }

        internal static string CurrentConditions_RunTimes_Cool_CoolText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Cool_CoolText", resourceCulture);
            }
        }

        internal static string CurrentConditions_RunTimes_Cool_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Cool_RunTimeText", resourceCulture);
            }
        }

        internal static string CurrentConditions_RunTimes_Cool_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Cool_TitleText", resourceCulture);
            }
        }

        internal static string CurrentConditions_RunTimes_Coolpad_CoolPadText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Coolpad_CoolPadText", resourceCulture);
            }
        }

        internal static string CurrentConditions_RunTimes_Coolpad_RunTimeText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Coolpad_RunTimeText", resourceCulture);
            }
        }

        internal static string CurrentConditions_RunTimes_Coolpad_TitleText {
            get {
                return ResourceManager.GetString("CurrentConditions_RunTimes_Coolpad_TitleText", resourceCulture);
            }
        }
    }
}
