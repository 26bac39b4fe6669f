namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {
        
        internal static string OutputAndTemperatures_SpareTemperatureName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_SpareTemperatureName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_SprinklerNameText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_SprinklerNameText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_StirFanName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_StirFanName", resourceCulture);
            }
        }
        

        internal static string OutputAndTemperatures_T_AVGHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_T-AVGHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TabName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TabName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerComboBox_MinCycl {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerComboBox_MinCycl", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerComboBox_MinVent {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerComboBox_MinVent", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerComboBox_None {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerComboBox_None", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerComboBox_StirOn {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerComboBox_StirOn", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerComboBox_Timer1 {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerComboBox_Timer1", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerComboBox_Timer2 {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerComboBox_Timer2", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TimerHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TimerHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_Title {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_Title", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TunnelComboBox_Allowed {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TunnelComboBox_Allowed", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TunnelComboBox_LockedInTunnel {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TunnelComboBox_LockedInTunnel", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TunnelComboBox_NotAllowed {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TunnelComboBox_NotAllowed", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TunnelFanName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TunnelFanName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_TunnelName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_TunnelName", resourceCulture);
            }
        }
        
        internal static string Panels_AgeLabel {
            get {
                return ResourceManager.GetString("Panels_AgeLabel", resourceCulture);
            }
        }
        
        internal static string Pin_Incorrect_Message {
            get {
                return ResourceManager.GetString("Pin_Incorrect_Message", resourceCulture);
            }
        }
        
        internal static string Programs_Activate_CancelText {
            get {
                return ResourceManager.GetString("Programs_Activate_CancelText", resourceCulture);
            }
        }
        
        internal static string Programs_Activate_MessageText {
            get {
                return ResourceManager.GetString("Programs_Activate_MessageText", resourceCulture);
            }
        }
        
        internal static string Programs_Activate_OkText {
            get {
                return ResourceManager.GetString("Programs_Activate_OkText", resourceCulture);
            }
        }
        
        internal static string Programs_Activate_SelectProgramText {
            get {
                return ResourceManager.GetString("Programs_Activate_SelectProgramText", resourceCulture);
            }
        }
        
        internal static string Programs_Activate_Title {
            get {
                return ResourceManager.GetString("Programs_Activate_Title", resourceCulture);
            }
        }
        
        internal static string Programs_Available_ActivateText {
            get {
                return ResourceManager.GetString("Programs_Available_ActivateText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_CurrentProgramText {
            get {
                return ResourceManager.GetString("Programs_Available_CurrentProgramText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_DeleteText {
            get {
                return ResourceManager.GetString("Programs_Available_DeleteText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_LastActivatedText {
            get {
                return ResourceManager.GetString("Programs_Available_LastActivatedText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_NameText {
            get {
                return ResourceManager.GetString("Programs_Available_NameText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_ProgramText {
            get {
                return ResourceManager.GetString("Programs_Available_ProgramText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_SaveText {
            get {
                return ResourceManager.GetString("Programs_Available_SaveText", resourceCulture);
            }
        }
        
        internal static string Programs_Available_Title {
            get {
                return ResourceManager.GetString("Programs_Available_Title", resourceCulture);
            }
        }
        
        internal static string Programs_Available_YesterdayText {
            get {
                return ResourceManager.GetString("Programs_Available_YesterdayText", resourceCulture);
            }
        }
        
        internal static string Programs_Delete_CancelText {
            get {
                return ResourceManager.GetString("Programs_Delete_CancelText", resourceCulture);
            }
        }
        
        internal static string Programs_Delete_MessageText {
            get {
                return ResourceManager.GetString("Programs_Delete_MessageText", resourceCulture);
            }
        }
        
        internal static string Programs_Delete_OkText {
            get {
                return ResourceManager.GetString("Programs_Delete_OkText", resourceCulture);
            }
        }
        
        internal static string Programs_Delete_SelectProgramText {
            get {
                return ResourceManager.GetString("Programs_Delete_SelectProgramText", resourceCulture);
            }
        }
        
        internal static string Programs_Delete_Title {
            get {
                return ResourceManager.GetString("Programs_Delete_Title", resourceCulture);
            }
        }
        
        internal static string Programs_MainScreen_ProgramsButtonText {
            get {
                return ResourceManager.GetString("Programs_MainScreen_ProgramsButtonText", resourceCulture);
            }
        }
        
        internal static string Programs_MainScreen_SetupKeyButtonText {
            get {
                return ResourceManager.GetString("Programs_MainScreen_SetupKeyButtonText", resourceCulture);
            }
        }
        
        internal static string Programs_MainScreen_Title {
            get {
                return ResourceManager.GetString("Programs_MainScreen_Title", resourceCulture);
            }
        }
        
        internal static string Programs_Save_CancelText {
            get {
                return ResourceManager.GetString("Programs_Save_CancelText", resourceCulture);
            }
        }
        
        internal static string Programs_Save_MessageText {
            get {
                return ResourceManager.GetString("Programs_Save_MessageText", resourceCulture);
            }
        }
        
        internal static string Programs_Save_OkText {
            get {
                return ResourceManager.GetString("Programs_Save_OkText", resourceCulture);
            }
        }
        
        internal static string Programs_Save_ProgramNameText {
            get {
                return ResourceManager.GetString("Programs_Save_ProgramNameText", resourceCulture);
            }
        }
        
        internal static string Programs_Save_ProgramNumberText {
            get {
                return ResourceManager.GetString("Programs_Save_ProgramNumberText", resourceCulture);
            }
        }
        
        internal static string Programs_Save_Title {
            get {
                return ResourceManager.GetString("Programs_Save_Title", resourceCulture);
            }
        }
        
        internal static string Programs_SetupKey_FromControl {
            get {
                return ResourceManager.GetString("Programs_SetupKey_FromControl", resourceCulture);
            }
        }
        
        internal static string Programs_SetupKey_FromSetupKey {
            get {
                return ResourceManager.GetString("Programs_SetupKey_FromSetupKey", resourceCulture);
            }
        }
        
        internal static string Programs_SetupKey_InfoControl {
            get {
                return ResourceManager.GetString("Programs_SetupKey_InfoControl", resourceCulture);
            }
        }
        
        internal static string Programs_SetupKey_InfoSetupKey {
            get {
                return ResourceManager.GetString("Programs_SetupKey_InfoSetupKey", resourceCulture);
            }
        }
        
        internal static string Programs_SetupKey_Title {
            get {
                return ResourceManager.GetString("Programs_SetupKey_Title", resourceCulture);
            }
        }
        
        internal static string Programs_SetupKey_Transfer {
            get {
                return ResourceManager.GetString("Programs_SetupKey_Transfer", resourceCulture);
            }
        }
        
        internal static string Programs_Yesterday_CancelText {
            get {
                return ResourceManager.GetString("Programs_Yesterday_CancelText", resourceCulture);
            }
        }
        
        internal static string Programs_Yesterday_MessageText {
            get {
                return ResourceManager.GetString("Programs_Yesterday_MessageText", resourceCulture);
            }
        }
        
        internal static string Programs_Yesterday_OkText {
            get {
                return ResourceManager.GetString("Programs_Yesterday_OkText", resourceCulture);
            }
        }
        
        internal static string Programs_Yesterday_SubMessageText {
            get {
                return ResourceManager.GetString("Programs_Yesterday_SubMessageText", resourceCulture);
            }
        }
        
        internal static string Programs_Yesterday_Title {
            get {
                return ResourceManager.GetString("Programs_Yesterday_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_BoardHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_BoardHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_CorrHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_CorrHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_InputHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_InputHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_ValueHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_AuxTemperatures_InputAndCalibration_ValueHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate_Calibrate {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate_Calibrate", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate_Calibrate_Weight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate_Calibrate_Weight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate_CalibrateText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate_CalibrateText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate_CalibrationWeight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate_CalibrationWeight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate_ScaleCounts {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate_ScaleCounts", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Calibrate_Weight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Calibrate_Weight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Counts {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Counts", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Filter {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Filter", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Offset {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Offset", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Sensor {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Sensor", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Span {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Span", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Stability {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Stability", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_Control_Weight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_Control_Weight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_InputAndCalibration_BoardHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_InputAndCalibration_BoardHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_InputAndCalibration_InputHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_InputAndCalibration_InputHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_InputAndCalibration_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_InputAndCalibration_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_InputAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_InputAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_InputAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_InputAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_BirdScale_InputAndCalibration_ValueHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_BirdScale_InputAndCalibration_ValueHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_CO2Sensors_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_CO2Sensors_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_CO2Sensors_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_CO2Sensors_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_CO2Sensors_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_CO2Sensors_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_CO2Sensors_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_CO2Sensors_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_CO2Sensors_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_CO2Sensors_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_CO2Sensors_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_CO2Sensors_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_AddButton {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_AddButton", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_HighLevel {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_HighLevel", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_HighLevelCorrection {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_HighLevelCorrection", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_HighLevelValue {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_HighLevelValue", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_RemoveButton {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_RemoveButton", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_SensorCalibration {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_SensorCalibration", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_ZeroLevel {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_ZeroLevel", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_ZeroLevelCorrection {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_ZeroLevelCorrection", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerPressure_ZeroLevelValue {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerPressure_ZeroLevelValue", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_BackupText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_BackupText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_CorrHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_CorrHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_StatusText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_StatusText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_DrinkerTemperatureSensor_ValueHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_DrinkerTemperatureSensor_ValueHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomHumidity_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomHumidity_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomHumidity_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomHumidity_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomHumidity_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomHumidity_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomHumidity_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomHumidity_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomHumidity_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomHumidity_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomHumidity_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomHumidity_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_BackupHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_BackupHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_BoardHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_BoardHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_CorrHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_CorrHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_InputHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_InputHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_EggRoomTemp_ValueHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_EggRoomTemp_ValueHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseHumidity_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseHumidity_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseHumidity_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseHumidity_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseHumidity_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseHumidity_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseHumidity_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseHumidity_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseHumidity_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseHumidity_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseHumidity_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseHumidity_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_BackupHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_BackupHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_BoardHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_BoardHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_CorrHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_CorrHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_InputHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_InputHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_HouseTemperatures_ValueHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_HouseTemperatures_ValueHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate_Calibrate {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate_Calibrate", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate_Calibrate_Weight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate_Calibrate_Weight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate_CalibrateText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate_CalibrateText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate_CalibrationWeight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate_CalibrationWeight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate_ScaleCounts {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate_ScaleCounts", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Calibrate_Weight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Calibrate_Weight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_BinCapacity {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_BinCapacity", resourceCulture);
            }
        }
    }
}
