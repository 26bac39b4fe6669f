namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {
        
        internal static string Setup_General_CollectSampleIntervalText {
            get {
                return ResourceManager.GetString("Setup_General_CollectSampleIntervalText", resourceCulture);
            }
        }
        
        internal static string Setup_General_CollectStartTimeText {
            get {
                return ResourceManager.GetString("Setup_General_CollectStartTimeText", resourceCulture);
            }
        }
        
        internal static string Setup_General_CollectStopTimeText {
            get {
                return ResourceManager.GetString("Setup_General_CollectStopTimeText", resourceCulture);
            }
        }
        
        internal static string Setup_General_CollectTimeText {
            get {
                return ResourceManager.GetString("Setup_General_CollectTimeText", resourceCulture);
            }
        }
        
        internal static string Setup_General_CollectTitle {
            get {
                return ResourceManager.GetString("Setup_General_CollectTitle", resourceCulture);
            }
        }
        
        internal static string Setup_General_Display_MainScreenBacklightControlButtonText {
            get {
                return ResourceManager.GetString("Setup_General_Display_MainScreenBacklightControlButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_Display_MainScreenCalibrationExeErrorMessageText {
            get {
                return ResourceManager.GetString("Setup_General_Display_MainScreenCalibrationExeErrorMessageText", resourceCulture);
            }
        }
        
        internal static string Setup_General_Display_MainScreenCalibrationExeErrorTitleText {
            get {
                return ResourceManager.GetString("Setup_General_Display_MainScreenCalibrationExeErrorTitleText", resourceCulture);
            }
        }
        
        internal static string Setup_General_Display_MainScreenCheckBoxText {
            get {
                return ResourceManager.GetString("Setup_General_Display_MainScreenCheckBoxText", resourceCulture);
            }
        }
        
        internal static string Setup_General_Display_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_General_Display_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_General_Display_MainScreenTouchScreenCalibrationButtonText {
            get {
                return ResourceManager.GetString("Setup_General_Display_MainScreenTouchScreenCalibrationButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoApplicationDeviceLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoApplicationDeviceLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoApplicationTypeLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoApplicationTypeLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoApplicationVersionLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoApplicationVersionLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoImageVersionLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoImageVersionLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoProgramLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoProgramLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoSerialNumberLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoSerialNumberLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoTitle {
            get {
                return ResourceManager.GetString("Setup_General_InfoTitle", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoUIVersionLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoUIVersionLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_InfoVersionLabelText {
            get {
                return ResourceManager.GetString("Setup_General_InfoVersionLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_BoardText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_BoardText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_ButtonInfoText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_ButtonInfoText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_ButtonRemoveText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_ButtonRemoveText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_ConnectedText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_ConnectedText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_IOBusText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_IOBusText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_ScanText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_ScanText", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_Title {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_Title", resourceCulture);
            }
        }
        
        internal static string Setup_General_IoBoards_VersionText {
            get {
                return ResourceManager.GetString("Setup_General_IoBoards_VersionText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenCollectButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenCollectButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenDisplayButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenDisplayButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenInfoButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenInfoButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenIoBoardsButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenIoBoardsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenPasswordButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenPasswordButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenRelaysButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenRelaysButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenSettingsButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenSettingsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_General_MainScreenUnitsButtonText {
            get {
                return ResourceManager.GetString("Setup_General_MainScreenUnitsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_Board_iMSCM16 {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_Board_iMSCM16", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_Board_iMSCM8 {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_Board_iMSCM8", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_Board_IOM16 {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_Board_IOM16", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_Board_None {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_Board_None", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_ButtonAddBoard {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_ButtonAddBoard", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_ButtonRemoveBoard {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_ButtonRemoveBoard", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_ButtonValidateRelays {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_ButtonValidateRelays", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_HeaderBoard {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_HeaderBoard", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_HeaderFirst {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_HeaderFirst", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_HeaderLast {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_HeaderLast", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_HeaderNumberOutputs {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_HeaderNumberOutputs", resourceCulture);
            }
        }
        
        internal static string Setup_General_RelaySettings_TitleText {
            get {
                return ResourceManager.GetString("Setup_General_RelaySettings_TitleText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsCCollectNameLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsCCollectNameLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsClock12H {
            get {
                return ResourceManager.GetString("Setup_General_SettingsClock12H", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsClock24H {
            get {
                return ResourceManager.GetString("Setup_General_SettingsClock24H", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsClockTypeLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsClockTypeLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsComputerNameLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsComputerNameLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsComputerNumberLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsComputerNumberLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsConfirmIPText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsConfirmIPText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsDateLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsDateLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsGatewayLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsGatewayLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsHouse {
            get {
                return ResourceManager.GetString("Setup_General_SettingsHouse", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsIpAddressLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsIpAddressLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsIpMaskLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsIpMaskLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsLanguageEnglish {
            get {
                return ResourceManager.GetString("Setup_General_SettingsLanguageEnglish", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsLanguageLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsLanguageLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsLanguageSpanish {
            get {
                return ResourceManager.GetString("Setup_General_SettingsLanguageSpanish", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsTimeofDayLabelText {
            get {
                return ResourceManager.GetString("Setup_General_SettingsTimeofDayLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_General_SettingsTitle {
            get {
                return ResourceManager.GetString("Setup_General_SettingsTitle", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsAirPressureText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsAirPressureText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsAirSpeedText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsAirSpeedText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsBirdWeightText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsBirdWeightText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsCelsiusText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsCelsiusText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsCmH2OText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsCmH2OText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsCmText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsCmText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsFahrenheitText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsFahrenheitText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsFeetPerMinuteText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsFeetPerMinuteText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsFeetText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsFeetText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsGallonText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsGallonText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsGrainText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsGrainText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsGramsText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsGramsText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsGramText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsGramText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsInchesH2OText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsInchesH2OText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsInchText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsInchText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsKilogramText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsKilogramText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsKilometerText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsKilometerText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsLenghtText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsLenghtText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsLiterText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsLiterText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsMeasurementText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsMeasurementText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsMetersPerSecondText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsMetersPerSecondText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsMeterText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsMeterText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsMileText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsMileText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsMilliBarText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsMilliBarText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsMphText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsMphText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsPascalText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsPascalText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsPoundText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsPoundText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsTemperatureText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsTemperatureText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsTitleText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsTitleText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsUnitsText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsUnitsText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsVolumeText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsVolumeText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsWaterPressureText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsWaterPressureText", resourceCulture);
            }
        }
        
        internal static string Setup_General_UnitsWeightText {
            get {
                return ResourceManager.GetString("Setup_General_UnitsWeightText", resourceCulture);
            }
        }
        
        internal static string Setup_History_TabName {
            get {
                return ResourceManager.GetString("Setup_History_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_House_EggManagement {
            get {
                return ResourceManager.GetString("Setup_House_EggManagement", resourceCulture);
            }
        }
        
        internal static string Setup_House_Mortality {
            get {
                return ResourceManager.GetString("Setup_House_Mortality", resourceCulture);
            }
        }
        
        internal static string Setup_House_Natural {
            get {
                return ResourceManager.GetString("Setup_House_Natural", resourceCulture);
            }
        }
        
        internal static string Setup_House_SeparateMaleFemale {
            get {
                return ResourceManager.GetString("Setup_House_SeparateMaleFemale", resourceCulture);
            }
        }
        
        internal static string Setup_House_TempInfluenceOnMinimumVentilation {
            get {
                return ResourceManager.GetString("Setup_House_TempInfluenceOnMinimumVentilation", resourceCulture);
            }
        }
        
        internal static string Setup_House_Title {
            get {
                return ResourceManager.GetString("Setup_House_Title", resourceCulture);
            }
        }
        
        internal static string Setup_House_Tunnel {
            get {
                return ResourceManager.GetString("Setup_House_Tunnel", resourceCulture);
            }
        }
        
        internal static string Setup_House_TunnelEnabledInNatural {
            get {
                return ResourceManager.GetString("Setup_House_TunnelEnabledInNatural", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenAnalogInputsButtonText {
            get {
                return ResourceManager.GetString("Setup_MainScreenAnalogInputsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenAssignmentsButtonText {
            get {
                return ResourceManager.GetString("Setup_MainScreenAssignmentsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenDigitalInputsButtonText {
            get {
                return ResourceManager.GetString("Setup_MainScreenDigitalInputsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenGeneralButtonText {
            get {
                return ResourceManager.GetString("Setup_MainScreenGeneralButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenHouseButtonText {
            get {
                return ResourceManager.GetString("Setup_MainScreenHouseButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenOutputsButtonText {
            get {
                return ResourceManager.GetString("Setup_MainScreenOutputsButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_Control_DisableAllFeedDelivery {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_Control_DisableAllFeedDelivery", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_Control_StopFeedWhenPresetMetText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_Control_StopFeedWhenPresetMetText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_OutputsClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_OutputsClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_OutputsControl_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_OutputsControl_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_OutputsNameHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_OutputsNameHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_OutputsRelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_OutputsRelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_Feed_OutputsTitle {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_Feed_OutputsTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_ButtonAddText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_ButtonAddText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_ButtonRemoveText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_ButtonRemoveText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_ClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_ClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_DumpScaleText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_DumpScaleText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_LoadCellText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_LoadCellText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_MechanicalScaleText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_MechanicalScaleText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_NameHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_NameHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_RelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_RelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_ScaleHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_ScaleHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_ScaleIndexHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_ScaleIndexHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeederFill_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeederFill_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_ButtonAddText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_ButtonAddText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_ButtonRemoveText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_ButtonRemoveText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_FeedClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_FeedClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_FeederFillClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_FeederFillClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_FeedWinchClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_FeedWinchClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_FemaleText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_FemaleText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_IndexHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_IndexHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_MaleText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_MaleText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_WaterClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_WaterClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedingSystem_WeighFillClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedingSystem_WeighFillClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_OutputsClockHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_OutputsClockHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_OutputsControl_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_OutputsControl_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_OutputsNameHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_OutputsNameHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_OutputsRelayHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_OutputsRelayHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FeedWinch_OutputsTitle {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FeedWinch_OutputsTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FemaleFeed_Control_DisableAllFemaleFeedDelivery {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FemaleFeed_Control_DisableAllFemaleFeedDelivery", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FemaleFeed_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FemaleFeed_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FemaleFeed_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FemaleFeed_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Clock_FemaleFeed_Outputs_ButtonAddText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Clock_FemaleFeed_Outputs_ButtonAddText", resourceCulture);
            }
        }
    }
}
