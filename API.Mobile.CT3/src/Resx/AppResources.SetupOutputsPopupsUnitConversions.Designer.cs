#pragma warning disable 1591

namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {

        internal static string Setup_Outputs_PDSRegulator_Outputs_OutputText {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Outputs_OutputText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_AddButton {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_AddButton", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Cool_Outputs_CoolHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Cool_Outputs_CoolHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Cool_Outputs_ModeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Cool_Outputs_ModeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Cool_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Cool_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Cool_Outputs_SensorsHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Cool_Outputs_SensorsHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Cool_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Cool_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Cool_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Cool_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_CoolPad_CoolPadText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_CoolPad_CoolPadText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_CoolPad_ModeText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_CoolPad_ModeText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_CoolPad_RelayText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_CoolPad_RelayText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_CoolPad_SensorsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_CoolPad_SensorsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_CoolPad_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_CoolPad_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_CoolHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_CoolHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_EggRoomHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_EggRoomHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_HeatHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_HeatHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_HumidistatHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_HumidistatHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_ModeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_ModeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_SensorsHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_SensorsHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_EggRoom_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_EggRoom_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_ExhaustFans_Outputs_FanHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_ExhaustFans_Outputs_FanHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_ExhaustFans_Outputs_ModeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_ExhaustFans_Outputs_ModeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_ExhaustFans_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_ExhaustFans_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_ExhaustFans_Outputs_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_ExhaustFans_Outputs_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_ExhaustFans_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_ExhaustFans_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_ExhaustFans_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_ExhaustFans_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Control_NoHeatZonesWhileInTunnelAssist {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Control_NoHeatZonesWhileInTunnelAssist", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Outputs_HeaterHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Outputs_HeaterHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Outputs_ModeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Outputs_ModeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Outputs_NameHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Outputs_NameHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Outputs_SensorsHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Outputs_SensorsHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_HeatZones_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_HeatZones_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenCoolButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenCoolButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenCoolPadButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenCoolPadButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenEggRoomButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenEggRoomButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenExhaustFansButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenExhaustFansButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenHeatZonesButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenHeatZonesButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenSprinklerButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenSprinklerButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenStirFansButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenStirFansButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenTunnelFansButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenTunnelFansButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_MainScreenVariableFansButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_MainScreenVariableFansButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Mode_N {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Mode_N", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Mode_P {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Mode_P", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Mode_PN {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Mode_PN", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Mode_PNT {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Mode_PNT", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Mode_PT {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Mode_PT", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Mode_T {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Mode_T", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_OutputForm0to10V {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_OutputForm0to10V", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_OutputForm10to0V {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_OutputForm10to0V", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_RemoveButton {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_RemoveButton", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Sprinklers_ModeText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Sprinklers_ModeText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Sprinklers_RelayText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Sprinklers_RelayText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Sprinklers_SensorsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Sprinklers_SensorsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Sprinklers_SprinklersText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Sprinklers_SprinklersText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_Sprinklers_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_Sprinklers_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_StirFans_Outputs_FanHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_StirFans_Outputs_FanHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_StirFans_Outputs_ModeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_StirFans_Outputs_ModeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_StirFans_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_StirFans_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_StirFans_Outputs_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_StirFans_Outputs_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_StirFans_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_StirFans_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_StirFans_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_StirFans_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_DegreesAboveSet {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_DegreesAboveSet", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_DegreesBelowSet {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_DegreesBelowSet", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_ExtraRuntimeAfterFeeding {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_ExtraRuntimeAfterFeeding", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_NumberOfTunnelFansOn {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_NumberOfTunnelFansOn", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_TimeToWaitBeforeTurningFansOnAndOff {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_TimeToWaitBeforeTurningFansOnAndOff", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_TunnelInletAnticipationBeforeFeeding {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_TunnelInletAnticipationBeforeFeeding", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_TurnFansOffText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_TurnFansOffText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_TurnFansOnText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_TurnFansOnText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_UseTemperatureRangeDuringFeeding {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_UseTemperatureRangeDuringFeeding", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Control_UseTunnelFansDuringFeeding {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Control_UseTunnelFansDuringFeeding", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Outputs_FanHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Outputs_FanHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Outputs_ModeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Outputs_ModeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Outputs_SensorHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Outputs_SensorHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_TunnelFans_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_TunnelFans_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_VariableFan_AnOutText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_VariableFan_AnOutText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_VariableFan_FanText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_VariableFan_FanText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_VariableFan_ModeText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_VariableFan_ModeText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_VariableFan_OutputFormText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_VariableFan_OutputFormText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_VariableFan_SensorsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_VariableFan_SensorsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Ventilation_VariableFan_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Ventilation_VariableFan_Title", resourceCulture);
            }
        }
        
        internal static string Setup_ProductiongSettings_TabName {
            get {
                return ResourceManager.GetString("Setup_ProductiongSettings_TabName", resourceCulture);
            }
        }
        
        internal static string SystemPopup_AdjustBackupSettings {
            get {
                return ResourceManager.GetString("SystemPopup_AdjustBackupSettings", resourceCulture);
            }
        }
        
        internal static string SystemPopup_AreYouSure {
            get {
                return ResourceManager.GetString("SystemPopup_AreYouSure", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ChangeLanguage {
            get {
                return ResourceManager.GetString("SystemPopup_ChangeLanguage", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ComputerNumberInUse {
            get {
                return ResourceManager.GetString("SystemPopup_ComputerNumberInUse", resourceCulture);
            }
        }
        
        internal static string SystemPopup_FeederWindowCurve {
            get {
                return ResourceManager.GetString("SystemPopup_FeederWindowCurve", resourceCulture);
            }
        }
        
        internal static string SystemPopup_HistoryReset {
            get {
                return ResourceManager.GetString("SystemPopup_HistoryReset", resourceCulture);
            }
        }
        
        internal static string SystemPopup_LoadCellCollision {
            get {
                return ResourceManager.GetString("SystemPopup_LoadCellCollision", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ManagementReset {
            get {
                return ResourceManager.GetString("SystemPopup_ManagementReset", resourceCulture);
            }
        }
        
        internal static string SystemPopup_NotAbleToRemoveSensor {
            get {
                return ResourceManager.GetString("SystemPopup_NotAbleToRemoveSensor", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ScaleCalibrationFailure {
            get {
                return ResourceManager.GetString("SystemPopup_ScaleCalibrationFailure", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ScaleCalibrationSuccesfull {
            get {
                return ResourceManager.GetString("SystemPopup_ScaleCalibrationSuccesfull", resourceCulture);
            }
        }
        
        internal static string SystemPopup_SettingsStoredInSetupKey {
            get {
                return ResourceManager.GetString("SystemPopup_SettingsStoredInSetupKey", resourceCulture);
            }
        }
        
        internal static string SystemPopup_SetupKeyStoreFailed {
            get {
                return ResourceManager.GetString("SystemPopup_SetupKeyStoreFailed", resourceCulture);
            }
        }
        
        internal static string SystemPopup_Title {
            get {
                return ResourceManager.GetString("SystemPopup_Title", resourceCulture);
            }
        }
        
        internal static string SystemPopup_UnknownMessage {
            get {
                return ResourceManager.GetString("SystemPopup_UnknownMessage", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ValidateRelays {
            get {
                return ResourceManager.GetString("SystemPopup_ValidateRelays", resourceCulture);
            }
        }
        
        internal static string SystemPopup_ValidateRelaysDone {
            get {
                return ResourceManager.GetString("SystemPopup_ValidateRelaysDone", resourceCulture);
            }
        }
        
        internal static string UnitConversions_BirdWeight_Gram {
            get {
                return ResourceManager.GetString("UnitConversions_BirdWeight_Gram", resourceCulture);
            }
        }
        
        internal static string UnitConversions_BirdWeight_Kilogram {
            get {
                return ResourceManager.GetString("UnitConversions_BirdWeight_Kilogram", resourceCulture);
            }
        }
        
        internal static string UnitConversions_BirdWeight_Pound {
            get {
                return ResourceManager.GetString("UnitConversions_BirdWeight_Pound", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Length_Centimeter {
            get {
                return ResourceManager.GetString("UnitConversions_Length_Centimeter", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Length_Feet {
            get {
                return ResourceManager.GetString("UnitConversions_Length_Feet", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Length_Inch {
            get {
                return ResourceManager.GetString("UnitConversions_Length_Inch", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Length_Kilometer {
            get {
                return ResourceManager.GetString("UnitConversions_Length_Kilometer", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Length_Meter {
            get {
                return ResourceManager.GetString("UnitConversions_Length_Meter", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Length_Mile {
            get {
                return ResourceManager.GetString("UnitConversions_Length_Mile", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Pressure_InchWaterColumn {
            get {
                return ResourceManager.GetString("UnitConversions_Pressure_InchWaterColumn", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Pressure_Pascal {
            get {
                return ResourceManager.GetString("UnitConversions_Pressure_Pascal", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Speed_FeetPerMinute {
            get {
                return ResourceManager.GetString("UnitConversions_Speed_FeetPerMinute", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Speed_MetersPerSecond {
            get {
                return ResourceManager.GetString("UnitConversions_Speed_MetersPerSecond", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Speed_MilesPerHour {
            get {
                return ResourceManager.GetString("UnitConversions_Speed_MilesPerHour", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Temperature_Celsius {
            get {
                return ResourceManager.GetString("UnitConversions_Temperature_Celsius", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Temperature_Fahrenheit {
            get {
                return ResourceManager.GetString("UnitConversions_Temperature_Fahrenheit", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Volume_Gallon {
            get {
                return ResourceManager.GetString("UnitConversions_Volume_Gallon", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Volume_Liter {
            get {
                return ResourceManager.GetString("UnitConversions_Volume_Liter", resourceCulture);
            }
        }
        
        internal static string UnitConversions_WaterPressure_CentimeterWaterColumn {
            get {
                return ResourceManager.GetString("UnitConversions_WaterPressure_CentimeterWaterColumn", resourceCulture);
            }
        }
        
        internal static string UnitConversions_WaterPressure_InchWaterColumn {
            get {
                return ResourceManager.GetString("UnitConversions_WaterPressure_InchWaterColumn", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Weight_Gram {
            get {
                return ResourceManager.GetString("UnitConversions_Weight_Gram", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Weight_Kilogram {
            get {
                return ResourceManager.GetString("UnitConversions_Weight_Kilogram", resourceCulture);
            }
        }
        
        internal static string UnitConversions_Weight_Pound {
            get {
                return ResourceManager.GetString("UnitConversions_Weight_Pound", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_AlarmsText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_AlarmsText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_ClocksText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_ClocksText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_CurrentConditionsText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_CurrentConditionsText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_CurvesText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_CurvesText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_EditText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_EditText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_HistoryText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_HistoryText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_LevelText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_LevelText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_ManagementText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_ManagementText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_OutputTemperaturesText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_OutputTemperaturesText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_PasswordText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_PasswordText", resourceCulture);
            }
        }
        
        internal static string UserLevels_UserAdmin_Admin_ProgramsText {
            get {
                return ResourceManager.GetString("UserLevels_UserAdmin_Admin_ProgramsText", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
