namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {
        
        internal static string Setup_AnalogInputs_LoadCell_Control_BinCapacityMetricTonsText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_BinCapacityMetricTonsText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_BinCapacityTonsText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_BinCapacityTonsText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Counts {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Counts", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Filter {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Filter", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Offset {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Offset", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Sensor {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Sensor", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Span {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Span", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Stability {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Stability", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Control_Weight {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Control_Weight", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputAndCalibration_BoardHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputAndCalibration_BoardHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputAndCalibration_InputHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputAndCalibration_InputHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputAndCalibration_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputAndCalibration_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputAndCalibration_ValueHeaderText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputAndCalibration_ValueHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_LoadCell_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_LoadCell_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenAuxTempSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenAuxTempSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenBirdScaleSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenBirdScaleSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenCO2SensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenCO2SensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenDrinkerPressureButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenDrinkerPressureButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenDrinkerTempSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenDrinkerTempSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenEggRoomHumiditySensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenEggRoomHumiditySensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenEggRoomTempSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenEggRoomTempSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenHouseRHSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenHouseRHSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenHouseTempSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenHouseTempSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenLoadCellDeviceButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenLoadCellDeviceButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenNH3SensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenNH3SensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenOutsideTempSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenOutsideTempSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenPDSAirPressureButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenPDSAirPressureButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenPotentioMetersButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenPotentioMetersButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenSensorTypeButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenSensorTypeButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenSpareTempSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenSpareTempSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenStaticPressureSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenStaticPressureSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_Control_MaxNH3AlarmEnabledText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_Control_MaxNH3AlarmEnabledText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_Control_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_NH3Sensors_InputsAndCalibration_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_OutsideTemperature_InputAndCalibration_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_PDSAirPressure_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_PDSAirPressure_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_PDSAirPressure_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_PDSAirPressure_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_PDSAirPressure_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_PDSAirPressure_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_PDSAirPressure_StatusText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_PDSAirPressure_StatusText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_PDSAirPressure_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_PDSAirPressure_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_Potentiometers_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_Potentiometers_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_Potentiometers_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_Potentiometers_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_Potentiometers_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_Potentiometers_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_Potentiometers_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_Potentiometers_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_Potentiometers_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_Potentiometers_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_Potentiometers_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_Potentiometers_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_SpareTemperature_InputAndCalibration_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_SpareTemperature_InputAndCalibration_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_AtticStaticPressureText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_AtticStaticPressureText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_CurrentSafetyLimitText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_CurrentSafetyLimitText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_DescriptionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_DescriptionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_LowStaticPressureAlarmInNaturalText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_LowStaticPressureAlarmInNaturalText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_LowStaticPressureAlarmInPowerText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_LowStaticPressureAlarmInPowerText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_LowStaticPressureAlarmInTunnelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_LowStaticPressureAlarmInTunnelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_SecondStaticPressureText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_SecondStaticPressureText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_SensorsAtticText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_SensorsAtticText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_SensorsText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_SensorsText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_Control_TunnelInletStaticPressureAssistInPowerText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_Control_TunnelInletStaticPressureAssistInPowerText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_BoardText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_CorrectionText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_CorrectionText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_HighLevel {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_HighLevel", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_HighLevelCorrection {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_HighLevelCorrection", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_HighLevelValue {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_HighLevelValue", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_InputText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_InputText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_SensorCalibration {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_SensorCalibration", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_SensorText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_SensorText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_TabName {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_Title {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_ValueText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_ValueText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_ZeroLevel {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_ZeroLevel", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_ZeroLevelCorrection {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_ZeroLevelCorrection", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_StaticPressure_InputAndCalibration_ZeroLevelValue {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_StaticPressure_InputAndCalibration_ZeroLevelValue", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersAuxTemperatureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersAuxTemperatureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersBirdScaleLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersBirdScaleLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersCO2SensorLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersCO2SensorLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersDrinkerPressureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersDrinkerPressureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersDrinkerTemperatureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersDrinkerTemperatureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersEggRoomHumidityLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersEggRoomHumidityLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersEggRoomTemperatureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersEggRoomTemperatureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersHouseTemperatureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersHouseTemperatureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersLoadCellLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersLoadCellLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersNbrOfSensorsLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersNbrOfSensorsLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersNH3SensorLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersNH3SensorLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersOutsideTemperatureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersOutsideTemperatureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersPDSAirPressureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersPDSAirPressureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersPotentiometersLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersPotentiometersLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersRelativeHumidityLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersRelativeHumidityLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersSensorTypeLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersSensorTypeLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersSpareTemperatureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersSpareTemperatureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersStaticPressureLabelText {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersStaticPressureLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_AnalogInputs_TypeAndNumbersTitle {
            get {
                return ResourceManager.GetString("Setup_AnalogInputs_TypeAndNumbersTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_FunctionsBirdUniformityLabelText {
            get {
                return ResourceManager.GetString("Setup_Assignments_FunctionsBirdUniformityLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_FunctionsCheckBoxText {
            get {
                return ResourceManager.GetString("Setup_Assignments_FunctionsCheckBoxText", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_FunctionsManagementCalculationsText {
            get {
                return ResourceManager.GetString("Setup_Assignments_FunctionsManagementCalculationsText", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_FunctionsStirTimerLabelText {
            get {
                return ResourceManager.GetString("Setup_Assignments_FunctionsStirTimerLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_FunctionsTitle {
            get {
                return ResourceManager.GetString("Setup_Assignments_FunctionsTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_MainScreenFunctionsButtonText {
            get {
                return ResourceManager.GetString("Setup_Assignments_MainScreenFunctionsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_MainScreenSensorButtonText {
            get {
                return ResourceManager.GetString("Setup_Assignments_MainScreenSensorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_Assignments_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_Description {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_Description", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_MainCurtain1 {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_MainCurtain1", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_MainCurtain2 {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_MainCurtain2", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_MainCurtain3 {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_MainCurtain3", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_MainCurtain4 {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_MainCurtain4", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_MainCurtain5 {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_MainCurtain5", resourceCulture);
            }
        }
        
        internal static string Setup_Assignments_Sensor_MainCurtain6 {
            get {
                return ResourceManager.GetString("Setup_Assignments_Sensor_MainCurtain6", resourceCulture);
            }
        }
    }
}
