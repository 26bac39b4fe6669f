/*
 * Serves the localized display strings for the output setup screens: the inlet control and output
 * tabs, the inlet, outputs and miscellaneous main screens, the feeder window, backup and spare
 * output tabs, and the regulator screens. Each one is a static read-only property. Every getter
 * does the same thing: it passes its own key, spelled exactly like the property name, with
 * resourceCulture to ResourceManager.GetString and returns that result unchanged. None of the
 * properties stores its result, so each read calls GetString again and uses whatever
 * resourceCulture holds at that moment. The properties share only ResourceManager and
 * resourceCulture, and they need no call order among themselves.
 */
namespace API.Mobile.CT3.Resx {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class AppResources {
        
        /// <summary>
        /// Starts the ten Ceiling inlet control strings, whose keys all begin with
        /// Setup_Outputs_Inlet_Ceiling_Control_. Callers pick a string by property name, but the
        /// lookup depends only on the literal key inside the getter. Renaming the property alone is
        /// harmless, while editing the key string alone stops it matching the stored entry. Among
        /// the AnticipationComboBox entries, the Ceiling group in this class has only the Fixed
        /// one; MainDoor and Sidewall have both Calculated and Fixed.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Ceiling_Control_AnticipationComboBox_Fixed {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_AnticipationComboBox_Fixed", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Control_AnticipationText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_AnticipationText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Control_BlockedByTimeText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_BlockedByTimeText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Gravity and SP are the two ControlledByComboBox option strings in this group. They are
        /// independent lookups and set no order between the options, so any order comes from
        /// whoever reads them.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Ceiling_Control_ControlledByComboBox_Gravity {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_ControlledByComboBox_Gravity", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Control_ControlledByComboBox_SP {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_ControlledByComboBox_SP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Holds the ControlledBy caption that goes with the two option strings just above. It is
        /// fetched separately from them, so a culture can translate the caption without touching
        /// the options.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Ceiling_Control_ControlledByText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_ControlledByText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Control_FixedInletAnticipationText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_FixedInletAnticipationText", resourceCulture);
            }
        }
        
        /// <summary>
        /// TabName and Title are distinct keys for the same Ceiling control screen, so the tab
        /// caption and the heading can read differently in each culture.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Ceiling_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Control_UseAtticAirSensorsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Control_UseAtticAirSensorsText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the five Ceiling output strings: the Close, Inlet and Open header texts plus a
        /// tab name and a title. The DamperDoor, MainDoor and Sidewall output groups use these same
        /// five suffixes under their own keys. The Main group adds POTSensorText, and the Tunnel
        /// group adds Outputs_Control_TabName.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Ceiling_Outputs_CloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Outputs_CloseHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Inlet header is fetched separately from the Close and Open headers around it, so
        /// changing one column's wording in the resources leaves the other two columns as they
        /// were.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Ceiling_Outputs_InletHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Outputs_InletHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Outputs_OpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Outputs_OpenHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Ceiling_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Ceiling_Outputs_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// DamperDoor has a single control entry here, its title. Every other DamperDoor key in
        /// this class belongs to the five-string output set that follows.
        /// </summary>
        internal static string Setup_Outputs_Inlet_DamperDoor_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_DamperDoor_Control_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the DamperDoor output set. It keeps the Close, Inlet and Open header order and
        /// the TabName and Title pair seen in the Ceiling outputs, each under a DamperDoor-specific
        /// key.
        /// </summary>
        internal static string Setup_Outputs_Inlet_DamperDoor_Outputs_CloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_DamperDoor_Outputs_CloseHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_DamperDoor_Outputs_InletHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_DamperDoor_Outputs_InletHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_DamperDoor_Outputs_OpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_DamperDoor_Outputs_OpenHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_DamperDoor_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_DamperDoor_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_DamperDoor_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_DamperDoor_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_CmSlashText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_CmSlashText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_CmText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_CmText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_DesiredFirstMovementText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_DesiredFirstMovementText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_DesiredFullMovementText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_DesiredFullMovementText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_InSlashText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_InSlashText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_InText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_InText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key ends in Main with no Text suffix, unlike most neighbouring entries. The lookup
        /// still works only because the getter's string matches the stored key exactly.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Main_Control_Main {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_Main", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_MechanicalFullMovementText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_MechanicalFullMovementText", resourceCulture);
            }
        }
        
        /// <summary>
        /// POTFullCloseText and POTFullOpenText form a pair with separate keys, so the close and
        /// open captions are localized independently.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Main_Control_POTFullCloseText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_POTFullCloseText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_POTFullOpenText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_POTFullOpenText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_RateCurtainMovementsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_RateCurtainMovementsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_SpeedToTravelText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_SpeedToTravelText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_TimeBetweenCurtainMovementsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_TimeBetweenCurtainMovementsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Control_TunnelSpeedSecondsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Control_TunnelSpeedSecondsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Outputs_CloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Outputs_CloseHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Outputs_InletHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Outputs_InletHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Outputs_OpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Outputs_OpenHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry is the one in the Main output group with no counterpart in the Ceiling,
        /// DamperDoor, MainDoor or Sidewall output groups.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Main_Outputs_POTSensorText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Outputs_POTSensorText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Main_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Main_Outputs_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the ten MainDoor control strings. AllowAtticAirFromText and AllowAtticAirToText
        /// are a pair of separate keys, so each half can be reworded on its own.
        /// </summary>
        internal static string Setup_Outputs_Inlet_MainDoor_Control_AllowAtticAirFromText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_AllowAtticAirFromText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_AllowAtticAirToText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_AllowAtticAirToText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_AnticipationComboBox_Calculated {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_AnticipationComboBox_Calculated", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_AnticipationComboBox_Fixed {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_AnticipationComboBox_Fixed", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_AnticipationText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_AnticipationText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_BlockedByTimeText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_BlockedByTimeText", resourceCulture);
            }
        }
        
        /// <summary>
        /// FixedInletAnticipationText appears with the same suffix in the Ceiling, MainDoor and
        /// Sidewall control groups. Each group reads its own resource.
        /// </summary>
        internal static string Setup_Outputs_Inlet_MainDoor_Control_FixedInletAnticipationText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_FixedInletAnticipationText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Control_UseAtticAirSensorsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Control_UseAtticAirSensorsText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the MainDoor output set with the same five suffixes as the other inlet output
        /// groups, all under MainDoor keys.
        /// </summary>
        internal static string Setup_Outputs_Inlet_MainDoor_Outputs_CloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Outputs_CloseHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Outputs_InletHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Outputs_InletHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Outputs_OpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Outputs_OpenHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainDoor_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainDoor_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_CeilingInletButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_CeilingInletButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_DamperDoorInletButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_DamperDoorInletButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_MainButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_MainButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_MainDoorInletButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_MainDoorInletButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_SidewallInletButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_SidewallInletButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_MainScreen_TunnelInletButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_MainScreen_TunnelInletButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Control_AnticipationComboBox_Calculated {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_AnticipationComboBox_Calculated", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Control_AnticipationComboBox_Fixed {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_AnticipationComboBox_Fixed", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Control_AnticipationText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_AnticipationText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Control_FixedInletAnticipationText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_FixedInletAnticipationText", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is the only key in the file that ends in LabelText rather than Text, so code
        /// looking it up by pattern has to allow for that ending.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Sidewall_Control_SidewallAssistDelayTimeLabelText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_SidewallAssistDelayTimeLabelText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Control_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Begins the five Sidewall output strings, which follow the shared Close, Inlet and Open
        /// header, TabName and Title layout.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Sidewall_Outputs_CloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Outputs_CloseHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Outputs_InletHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Outputs_InletHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Outputs_OpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Outputs_OpenHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Sidewall_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Sidewall_Outputs_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the nine Tunnel control strings. It repeats the four unit suffixes of the Main
        /// control group under Tunnel keys, so the two screens can be localized independently.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Tunnel_Control_CmSlashText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_CmSlashText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Control_CmText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_CmText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tunnel has a single FullMovementText, unlike Main, which uses separate Desired and
        /// Mechanical full movement keys.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Tunnel_Control_FullMovementText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_FullMovementText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Control_InSlashText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_InSlashText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Control_InText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_InText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_TabName", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Tunnel control heading key ends in TitleText rather than the Title used by every
        /// other control and output group, so a caller building keys by pattern would not find it.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Tunnel_Control_TitleText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_TitleText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Control_TunnelSpeedSecondsText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_TunnelSpeedSecondsText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Control_TunnelSpeedText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Control_TunnelSpeedText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the six Tunnel output strings. The set includes both Outputs_Control_TabName and
        /// Outputs_TabName, so callers must choose the intended one, because the two resolve to
        /// different resources.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Tunnel_Outputs_CloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Outputs_CloseHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key nests Control under Outputs. No other group in this class names a key this way.
        /// </summary>
        internal static string Setup_Outputs_Inlet_Tunnel_Outputs_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Outputs_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Outputs_InletHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Outputs_InletHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Outputs_OpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Outputs_OpenHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Inlet_Tunnel_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Inlet_Tunnel_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenClockButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenClockButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenCurtainButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenCurtainButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenEquippedNumbersButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenEquippedNumbersButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenInletButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenInletButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenMiscellaneousButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenMiscellaneousButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenPDSButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenPDSButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenPDSFlushingButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenPDSFlushingButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter's key string matches the property name letter for letter, including its
        /// spelling. The resource entry has to carry that exact spelling for this lookup to find
        /// it.
        /// </summary>
        internal static string Setup_Outputs_MainScreenPDSRegulartorButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenPDSRegulartorButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_MainScreenVentilationButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_MainScreenVentilationButtonText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the four Miscellaneous backup strings: BackupText, RelayText, a tab name and a
        /// title.
        /// </summary>
        internal static string Setup_Outputs_Miscellaneous_Backup_BackupText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_Backup_BackupText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_Backup_RelayText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_Backup_RelayText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_Backup_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_Backup_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_Backup_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_Backup_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts the eight feeder window output strings. ButtonAddText and ButtonRemoveText are
        /// followed by four header texts (Output, RelayClose, RelayOpen and TravelTime), a tab name
        /// and a title.
        /// </summary>
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_ButtonAddText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_ButtonAddText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_ButtonRemoveText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_ButtonRemoveText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_OutputHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_OutputHeaderText", resourceCulture);
            }
        }
        
        /// <summary>
        /// The relay close and open header texts use RelayCloseHeaderText and RelayOpenHeaderText,
        /// not the CloseHeaderText and OpenHeaderText suffixes of the inlet output groups.
        /// </summary>
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_RelayCloseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_RelayCloseHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_RelayOpenHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_RelayOpenHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_FeederWindow_Outputs_TravelTimeHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_FeederWindow_Outputs_TravelTimeHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_MainScreenBackupButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_MainScreenBackupButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_MainScreenFeederWindowButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_MainScreenFeederWindowButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_MainScreenSpareTempButtonText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_MainScreenSpareTempButtonText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_MainScreenTitle {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_SpareOutput_Outputs_HeaderOutputText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_SpareOutput_Outputs_HeaderOutputText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_SpareOutput_Outputs_RelayText {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_SpareOutput_Outputs_RelayText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_SpareOutput_Outputs_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_SpareOutput_Outputs_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_Miscellaneous_SpareOutput_Outputs_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_Miscellaneous_SpareOutput_Outputs_Title", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_AnalogOutputText {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_AnalogOutputText", resourceCulture);
            }
        }
        
        /// <summary>
        /// DisableWithLightClock, End, Start and With are keys without a Text suffix. They are
        /// returned exactly as stored for the current resourceCulture.
        /// </summary>
        internal static string Setup_Outputs_PDSRegulator_Control_DisableWithLightClock {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_DisableWithLightClock", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Control_End {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_End", resourceCulture);
            }
        }
        
        /// <summary>
        /// End and EndTimeHeader are two separate resources, so the value of one never stands in
        /// for the other.
        /// </summary>
        internal static string Setup_Outputs_PDSRegulator_Control_EndTimeHeader {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_EndTimeHeader", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Control_Start {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_Start", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Control_TabName {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_TabName", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Control_Title {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// WaterFlowRateAlarm is looked up like every other entry, by its literal key and
        /// resourceCulture.
        /// </summary>
        internal static string Setup_Outputs_PDSRegulator_Control_WaterFlowRateAlarm {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_WaterFlowRateAlarm", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Control_With {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Control_With", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_OutputFromText {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_OutputFromText", resourceCulture);
            }
        }
        
        /// <summary>
        /// DecreaseHeaderText and IncreaseHeaderText are the two regulator output headers and are
        /// the final entries in this class. Each is fetched on its own every time the property is
        /// read.
        /// </summary>
        internal static string Setup_Outputs_PDSRegulator_Outputs_DecreaseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Outputs_DecreaseHeaderText", resourceCulture);
            }
        }
        
        internal static string Setup_Outputs_PDSRegulator_Outputs_IncreaseHeaderText {
            get {
                return ResourceManager.GetString("Setup_Outputs_PDSRegulator_Outputs_IncreaseHeaderText", resourceCulture);
            }
        }
    }
}
