namespace API.Mobile.CT3.Resx {
    internal partial class AppResources {
        
        internal static string History_Production_Mortality_HouseText {
            get {
                return ResourceManager.GetString("History_Production_Mortality_HouseText", resourceCulture);
            }
        }
        
        internal static string History_Production_Mortality_MaleText {
            get {
                return ResourceManager.GetString("History_Production_Mortality_MaleText", resourceCulture);
            }
        }
        
        internal static string History_Production_Mortality_TabName {
            get {
                return ResourceManager.GetString("History_Production_Mortality_TabName", resourceCulture);
            }
        }
        
        internal static string History_Production_Mortality_Title {
            get {
                return ResourceManager.GetString("History_Production_Mortality_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_Mortality_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_Mortality_Week_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_RuntimeFeedLine_ItemText {
            get {
                return ResourceManager.GetString("History_Production_RuntimeFeedLine_ItemText", resourceCulture);
            }
        }
        
        internal static string History_Production_RuntimeFeedLine_TabName {
            get {
                return ResourceManager.GetString("History_Production_RuntimeFeedLine_TabName", resourceCulture);
            }
        }
        
        internal static string History_Production_RuntimeFeedLine_Title {
            get {
                return ResourceManager.GetString("History_Production_RuntimeFeedLine_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_RuntimeGenerator_ItemText {
            get {
                return ResourceManager.GetString("History_Production_RuntimeGenerator_ItemText", resourceCulture);
            }
        }
        
        internal static string History_Production_RuntimeGenerator_TabName {
            get {
                return ResourceManager.GetString("History_Production_RuntimeGenerator_TabName", resourceCulture);
            }
        }
        
        internal static string History_Production_RuntimeGenerator_Title {
            get {
                return ResourceManager.GetString("History_Production_RuntimeGenerator_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_Title {
            get {
                return ResourceManager.GetString("History_Production_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_Day_TabName {
            get {
                return ResourceManager.GetString("History_Production_Water_Day_TabName", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_Day_Title {
            get {
                return ResourceManager.GetString("History_Production_Water_Day_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_Graph_Title {
            get {
                return ResourceManager.GetString("History_Production_Water_Graph_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_Graph_WaterText {
            get {
                return ResourceManager.GetString("History_Production_Water_Graph_WaterText", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_ItemText {
            get {
                return ResourceManager.GetString("History_Production_Water_ItemText", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_TabName {
            get {
                return ResourceManager.GetString("History_Production_Water_TabName", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_Title {
            get {
                return ResourceManager.GetString("History_Production_Water_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_TotalText {
            get {
                return ResourceManager.GetString("History_Production_Water_TotalText", resourceCulture);
            }
        }
        
        internal static string History_Production_Water_Week_Title {
            get {
                return ResourceManager.GetString("History_Production_Water_Week_Title", resourceCulture);
            }
        }
        
        internal static string History_Production_WeekHistoryText {
            get {
                return ResourceManager.GetString("History_Production_WeekHistoryText", resourceCulture);
            }
        }
        
        internal static string History_Production_WeekText {
            get {
                return ResourceManager.GetString("History_Production_WeekText", resourceCulture);
            }
        }
        
        internal static string History_Reset_MessageText {
            get {
                return ResourceManager.GetString("History_Reset_MessageText", resourceCulture);
            }
        }
        
        internal static string History_Reset_OKText {
            get {
                return ResourceManager.GetString("History_Reset_OKText", resourceCulture);
            }
        }
        
        internal static string History_Reset_TitleText {
            get {
                return ResourceManager.GetString("History_Reset_TitleText", resourceCulture);
            }
        }
        
        internal static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }
        
        internal static string MainMenuClocksButtonText {
            get {
                return ResourceManager.GetString("MainMenuClocksButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuCurvesButtonText {
            get {
                return ResourceManager.GetString("MainMenuCurvesButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuHistoryButtonText {
            get {
                return ResourceManager.GetString("MainMenuHistoryButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuManagementButtonText {
            get {
                return ResourceManager.GetString("MainMenuManagementButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuOutputsTemperatureButtonText {
            get {
                return ResourceManager.GetString("MainMenuOutputsTemperatureButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuProgramButtonText {
            get {
                return ResourceManager.GetString("MainMenuProgramButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuSetupButtonText {
            get {
                return ResourceManager.GetString("MainMenuSetupButtonText", resourceCulture);
            }
        }
        
        internal static string MainMenuTitle {
            get {
                return ResourceManager.GetString("MainMenuTitle", resourceCulture);
            }
        }
        
        internal static string MainMenuVentilationSettingsButtonText {
            get {
                return ResourceManager.GetString("MainMenuVentilationSettingsButtonText", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_Bin {
            get {
                return ResourceManager.GetString("Management_BreederInventory_Bin", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_FemaleText {
            get {
                return ResourceManager.GetString("Management_BreederInventory_FemaleText", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_Gender {
            get {
                return ResourceManager.GetString("Management_BreederInventory_Gender", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_Input {
            get {
                return ResourceManager.GetString("Management_BreederInventory_Input", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_Inventory {
            get {
                return ResourceManager.GetString("Management_BreederInventory_Inventory", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_MaleText {
            get {
                return ResourceManager.GetString("Management_BreederInventory_MaleText", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_Name {
            get {
                return ResourceManager.GetString("Management_BreederInventory_Name", resourceCulture);
            }
        }
        
        internal static string Management_BreederInventory_ScaleType {
            get {
                return ResourceManager.GetString("Management_BreederInventory_ScaleType", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Accumulated {
            get {
                return ResourceManager.GetString("Management_Egg_Accumulated", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Agreed {
            get {
                return ResourceManager.GetString("Management_Egg_Agreed", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Birds {
            get {
                return ResourceManager.GetString("Management_Egg_Birds", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Collected {
            get {
                return ResourceManager.GetString("Management_Egg_Collected", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Culled {
            get {
                return ResourceManager.GetString("Management_Egg_Culled", resourceCulture);
            }
        }
        
        internal static string Management_Egg_DoubleYolk {
            get {
                return ResourceManager.GetString("Management_Egg_DoubleYolk", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Females {
            get {
                return ResourceManager.GetString("Management_Egg_Females", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Hatching {
            get {
                return ResourceManager.GetString("Management_Egg_Hatching", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Title {
            get {
                return ResourceManager.GetString("Management_Egg_Title", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Today {
            get {
                return ResourceManager.GetString("Management_Egg_Today", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Total {
            get {
                return ResourceManager.GetString("Management_Egg_Total", resourceCulture);
            }
        }
        
        internal static string Management_Egg_Week {
            get {
                return ResourceManager.GetString("Management_Egg_Week", resourceCulture);
            }
        }
        
        internal static string Management_EggCollectedEggs_TabName {
            get {
                return ResourceManager.GetString("Management_EggCollectedEggs_TabName", resourceCulture);
            }
        }
        
        internal static string Management_EggFloorEggs_TabName {
            get {
                return ResourceManager.GetString("Management_EggFloorEggs_TabName", resourceCulture);
            }
        }
        
        internal static string Management_EggTotal_TabName {
            get {
                return ResourceManager.GetString("Management_EggTotal_TabName", resourceCulture);
            }
        }
        
        internal static string Management_Feed_Birds {
            get {
                return ResourceManager.GetString("Management_Feed_Birds", resourceCulture);
            }
        }
        
        internal static string Management_Feed_ConsumedPrevious {
            get {
                return ResourceManager.GetString("Management_Feed_ConsumedPrevious", resourceCulture);
            }
        }
        
        internal static string Management_Feed_Cummulative {
            get {
                return ResourceManager.GetString("Management_Feed_Cummulative", resourceCulture);
            }
        }
        
        internal static string Management_Feed_CummulativePerAnimals {
            get {
                return ResourceManager.GetString("Management_Feed_CummulativePerAnimals", resourceCulture);
            }
        }
        
        internal static string Management_Feed_Graph_Title {
            get {
                return ResourceManager.GetString("Management_Feed_Graph_Title", resourceCulture);
            }
        }
        
        internal static string Management_Feed_Minutes {
            get {
                return ResourceManager.GetString("Management_Feed_Minutes", resourceCulture);
            }
        }
        
        internal static string Management_Feed_Title {
            get {
                return ResourceManager.GetString("Management_Feed_Title", resourceCulture);
            }
        }
        
        internal static string Management_Feed_TodayPerAnimals {
            get {
                return ResourceManager.GetString("Management_Feed_TodayPerAnimals", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Deliver_Agreed {
            get {
                return ResourceManager.GetString("Management_Flock_Deliver_Agreed", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Deliver_Cancel {
            get {
                return ResourceManager.GetString("Management_Flock_Deliver_Cancel", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Deliver_DeliverDay {
            get {
                return ResourceManager.GetString("Management_Flock_Deliver_DeliverDay", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Deliver_DeliverWeight {
            get {
                return ResourceManager.GetString("Management_Flock_Deliver_DeliverWeight", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Deliver_Title {
            get {
                return ResourceManager.GetString("Management_Flock_Deliver_Title", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_Deliver {
            get {
                return ResourceManager.GetString("Management_Flock_Info_Deliver", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_FlockNumber {
            get {
                return ResourceManager.GetString("Management_Flock_Info_FlockNumber", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_Setup {
            get {
                return ResourceManager.GetString("Management_Flock_Info_Setup", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_SetupDate {
            get {
                return ResourceManager.GetString("Management_Flock_Info_SetupDate", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_SetupDay {
            get {
                return ResourceManager.GetString("Management_Flock_Info_SetupDay", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_SetupWeek {
            get {
                return ResourceManager.GetString("Management_Flock_Info_SetupWeek", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Info_Title {
            get {
                return ResourceManager.GetString("Management_Flock_Info_Title", resourceCulture);
            }
        }
        
        internal static string Management_Flock_InfoButtonText {
            get {
                return ResourceManager.GetString("Management_Flock_InfoButtonText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_Agreed {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_Agreed", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_Cancel {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_Cancel", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_FlockNumber {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_FlockNumber", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_InitialWeight {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_InitialWeight", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_SetupDate {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_SetupDate", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_SetupDay {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_SetupDay", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Setup_Title {
            get {
                return ResourceManager.GetString("Management_Flock_Setup_Title", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_BPDayHeaderText {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_BPDayHeaderText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_BPWeightHeaderText {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_BPWeightHeaderText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_ButtonText {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_ButtonText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_DayText {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_DayText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_StandardActiveText {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_StandardActiveText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_Title {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_Title", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Standard_WeekText {
            get {
                return ResourceManager.GetString("Management_Flock_Standard_WeekText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_Title {
            get {
                return ResourceManager.GetString("Management_Flock_Title", resourceCulture);
            }
        }
        
        internal static string Management_Flock_ZeroCalibration_ButtonText {
            get {
                return ResourceManager.GetString("Management_Flock_ZeroCalibration_ButtonText", resourceCulture);
            }
        }
        
        internal static string Management_Flock_ZeroCalibration_Scale1 {
            get {
                return ResourceManager.GetString("Management_Flock_ZeroCalibration_Scale1", resourceCulture);
            }
        }
        
        internal static string Management_Flock_ZeroCalibration_Scale1Calibrate {
            get {
                return ResourceManager.GetString("Management_Flock_ZeroCalibration_Scale1Calibrate", resourceCulture);
            }
        }
        
        internal static string Management_Flock_ZeroCalibration_Scale2 {
            get {
                return ResourceManager.GetString("Management_Flock_ZeroCalibration_Scale2", resourceCulture);
            }
        }
        
        internal static string Management_Flock_ZeroCalibration_Scale2Calibrate {
            get {
                return ResourceManager.GetString("Management_Flock_ZeroCalibration_Scale2Calibrate", resourceCulture);
            }
        }
        
        internal static string Management_Flock_ZeroCalibration_Title {
            get {
                return ResourceManager.GetString("Management_Flock_ZeroCalibration_Title", resourceCulture);
            }
        }
        
        internal static string Management_InventoryAgreed {
            get {
                return ResourceManager.GetString("Management_InventoryAgreed", resourceCulture);
            }
        }
        
        internal static string Management_InventoryBinInventory {
            get {
                return ResourceManager.GetString("Management_InventoryBinInventory", resourceCulture);
            }
        }
        
        internal static string Management_InventoryDelivered {
            get {
                return ResourceManager.GetString("Management_InventoryDelivered", resourceCulture);
            }
        }
        
        internal static string Management_InventoryLastDelivered {
            get {
                return ResourceManager.GetString("Management_InventoryLastDelivered", resourceCulture);
            }
        }
        
        internal static string Management_InventoryTitle {
            get {
                return ResourceManager.GetString("Management_InventoryTitle", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenEggButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenEggButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenFeedButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenFeedButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenFlockButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenFlockButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenInventoryButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenInventoryButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenMortalityButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenMortalityButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenRelationshipsButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenRelationshipsButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenResetButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenResetButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenTitle {
            get {
                return ResourceManager.GetString("Management_MainScreenTitle", resourceCulture);
            }
        }
        
        internal static string Management_MainScreenWaterButtonText {
            get {
                return ResourceManager.GetString("Management_MainScreenWaterButtonText", resourceCulture);
            }
        }
        
        internal static string Management_MortalityAccumulated {
            get {
                return ResourceManager.GetString("Management_MortalityAccumulated", resourceCulture);
            }
        }
        
        internal static string Management_MortalityAgreed {
            get {
                return ResourceManager.GetString("Management_MortalityAgreed", resourceCulture);
            }
        }
        
        internal static string Management_MortalityCulled {
            get {
                return ResourceManager.GetString("Management_MortalityCulled", resourceCulture);
            }
        }
        
        internal static string Management_MortalityCurrentHoused {
            get {
                return ResourceManager.GetString("Management_MortalityCurrentHoused", resourceCulture);
            }
        }
        
        internal static string Management_MortalityDead {
            get {
                return ResourceManager.GetString("Management_MortalityDead", resourceCulture);
            }
        }
        
        internal static string Management_MortalityFemales_TabName {
            get {
                return ResourceManager.GetString("Management_MortalityFemales_TabName", resourceCulture);
            }
        }
        
        internal static string Management_MortalityInitialHoused {
            get {
                return ResourceManager.GetString("Management_MortalityInitialHoused", resourceCulture);
            }
        }
        
        internal static string Management_MortalityMales_TabName {
            get {
                return ResourceManager.GetString("Management_MortalityMales_TabName", resourceCulture);
            }
        }
        
        internal static string Management_MortalityMalesSpiked {
            get {
                return ResourceManager.GetString("Management_MortalityMalesSpiked", resourceCulture);
            }
        }
        
        internal static string Management_MortalityPartialTakenOut {
            get {
                return ResourceManager.GetString("Management_MortalityPartialTakenOut", resourceCulture);
            }
        }
        
        internal static string Management_MortalityPercentage {
            get {
                return ResourceManager.GetString("Management_MortalityPercentage", resourceCulture);
            }
        }
        
        internal static string Management_MortalityPickedUp {
            get {
                return ResourceManager.GetString("Management_MortalityPickedUp", resourceCulture);
            }
        }
        
        internal static string Management_MortalityTitle {
            get {
                return ResourceManager.GetString("Management_MortalityTitle", resourceCulture);
            }
        }
        
        internal static string Management_MortalityToday {
            get {
                return ResourceManager.GetString("Management_MortalityToday", resourceCulture);
            }
        }
        
        internal static string Management_MortalityTotal {
            get {
                return ResourceManager.GetString("Management_MortalityTotal", resourceCulture);
            }
        }
        
        internal static string Management_MortalityTotal_TabName {
            get {
                return ResourceManager.GetString("Management_MortalityTotal_TabName", resourceCulture);
            }
        }
        
        internal static string Management_MortalityWeek {
            get {
                return ResourceManager.GetString("Management_MortalityWeek", resourceCulture);
            }
        }
        
        internal static string Management_RelationShipsEstimatedWeight {
            get {
                return ResourceManager.GetString("Management_RelationShipsEstimatedWeight", resourceCulture);
            }
        }
        
        internal static string Management_RelationShipsFeedConversion {
            get {
                return ResourceManager.GetString("Management_RelationShipsFeedConversion", resourceCulture);
            }
        }
        
        internal static string Management_RelationShipsMeasuredWeight {
            get {
                return ResourceManager.GetString("Management_RelationShipsMeasuredWeight", resourceCulture);
            }
        }
        
        internal static string Management_RelationShipsTitle {
            get {
                return ResourceManager.GetString("Management_RelationShipsTitle", resourceCulture);
            }
        }
        
        internal static string Management_RelationShipsWaterFeedRelation {
            get {
                return ResourceManager.GetString("Management_RelationShipsWaterFeedRelation", resourceCulture);
            }
        }
        
        internal static string Management_ResetManagementDataLost {
            get {
                return ResourceManager.GetString("Management_ResetManagementDataLost", resourceCulture);
            }
        }
        
        internal static string Management_ResetOK {
            get {
                return ResourceManager.GetString("Management_ResetOK", resourceCulture);
            }
        }
        
        internal static string Management_ResetTitle {
            get {
                return ResourceManager.GetString("Management_ResetTitle", resourceCulture);
            }
        }
        
        internal static string Management_Water_Birds {
            get {
                return ResourceManager.GetString("Management_Water_Birds", resourceCulture);
            }
        }
        
        internal static string Management_Water_ComparisonGraph_TabName {
            get {
                return ResourceManager.GetString("Management_Water_ComparisonGraph_TabName", resourceCulture);
            }
        }
        
        internal static string Management_Water_ComparisonGraph_Title {
            get {
                return ResourceManager.GetString("Management_Water_ComparisonGraph_Title", resourceCulture);
            }
        }
        
        internal static string Management_Water_ConsumedPrevious {
            get {
                return ResourceManager.GetString("Management_Water_ConsumedPrevious", resourceCulture);
            }
        }
        
        internal static string Management_Water_Cummulative {
            get {
                return ResourceManager.GetString("Management_Water_Cummulative", resourceCulture);
            }
        }
        
        internal static string Management_Water_CummulativePerAnimals {
            get {
                return ResourceManager.GetString("Management_Water_CummulativePerAnimals", resourceCulture);
            }
        }
        
        internal static string Management_Water_Graph_TabName {
            get {
                return ResourceManager.GetString("Management_Water_Graph_TabName", resourceCulture);
            }
        }
        
        internal static string Management_Water_Graph_Title {
            get {
                return ResourceManager.GetString("Management_Water_Graph_Title", resourceCulture);
            }
        }
        
        internal static string Management_Water_IncrementGraph_TabName {
            get {
                return ResourceManager.GetString("Management_Water_IncrementGraph_TabName", resourceCulture);
            }
        }
        
        internal static string Management_Water_IncrementGraph_Title {
            get {
                return ResourceManager.GetString("Management_Water_IncrementGraph_Title", resourceCulture);
            }
        }
        
        internal static string Management_Water_IncrementTable_DayText {
            get {
                return ResourceManager.GetString("Management_Water_IncrementTable_DayText", resourceCulture);
            }
        }
        
        internal static string Management_Water_IncrementTable_TimeText {
            get {
                return ResourceManager.GetString("Management_Water_IncrementTable_TimeText", resourceCulture);
            }
        }
        
        internal static string Management_Water_IncrementTable_Title {
            get {
                return ResourceManager.GetString("Management_Water_IncrementTable_Title", resourceCulture);
            }
        }
        
        internal static string Management_Water_IncrementTable_ValueText {
            get {
                return ResourceManager.GetString("Management_Water_IncrementTable_ValueText", resourceCulture);
            }
        }
        
        internal static string Management_Water_Minutes {
            get {
                return ResourceManager.GetString("Management_Water_Minutes", resourceCulture);
            }
        }
        
        internal static string Management_Water_Title {
            get {
                return ResourceManager.GetString("Management_Water_Title", resourceCulture);
            }
        }
        
        internal static string Management_Water_TodayPerAnimals {
            get {
                return ResourceManager.GetString("Management_Water_TodayPerAnimals", resourceCulture);
            }
        }
        
        internal static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        internal static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_AtticAirName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_AtticAirName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_AtticSPName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_AtticSPName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_CoolName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_CoolName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_CoolpadName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_CoolpadName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_DrinkerTempSensorName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_DrinkerTempSensorName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_EggRoom_TabName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_EggRoom_TabName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_ExhaustFanName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_ExhaustFanName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HeaterName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HeaterName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_Blocked {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_Blocked", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_FlushingSetTemperature {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_FlushingSetTemperature", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_OffHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_OffHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_OnHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_OnHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_OutputHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_OutputHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_RegulatorSetpoint {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_RegulatorSetpoint", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_T_AVGHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_T-AVGHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_TabName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_TabName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_TimerHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_TimerHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_HouseEnvironment_Title {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_HouseEnvironment_Title", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_MainCurtainRangeText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_MainCurtainRangeText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_MaxVarSpeedName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_MaxVarSpeedName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_MinVarSpeedName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_MinVarSpeedName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_NaturalName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_NaturalName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_OffHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_OffHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_OnHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_OnHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_OutputHeaderText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_OutputHeaderText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_OutputVariableFanText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_OutputVariableFanText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_ReasonTemperatureOffText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_ReasonTemperatureOffText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_ReasonTemperatureOnText {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_ReasonTemperatureOnText", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_SecondSPName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_SecondSPName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_SetpointHumidityName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_SetpointHumidityName", resourceCulture);
            }
        }
        
        internal static string OutputAndTemperatures_SetpointTempName {
            get {
                return ResourceManager.GetString("OutputAndTemperatures_SetpointTempName", resourceCulture);
            }
        }
    }
}
