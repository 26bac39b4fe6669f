using System;
using System.Linq;

namespace Valroza.CT3.UI.Application.Model
{
    /// <summary>
    /// Reference document: S-4000Data Element Identifiers.pdf
    /// </summary>
    internal static class DataElementIdentifiers
    {
        // NOTE:  the constant names defined in this file should be kept aligned with the names defined by 
        // the server in the header file BuildData.h so that they can be easily cross-checked.
        //
        // Names don't need to exactly match.  Remove the server's shorthand prefixes such as 'i' and 'n' from the name, 
        // and any trailing "_INDEX" text.
        //
        // Use numeric constants rather than math expressions so that we can more easily cross-check the IDs too.

        /// <summary> BUILD_DATA_NOT_USED_ID </summary>
        public const UInt16 NotUsed = 0; 
        /// <summary> iBUILD_DATA_ALARM_ENGINE_ID </summary>
        public const UInt16 AlarmEngine = 2;
        /// <summary> iBUILD_DATA_CHECK_SWITCHES_ID  </summary>
        public const UInt16 CheckSwitches = 3;  // Used to test who deletes the cache if we restart without of restarting 
        /// <summary> iBUILD_DATA_CLOCK_TYPE_ID </summary>
        public const UInt16 ClockType = 4;
        /// <summary> iBUILD_DATA_COLLECT_NAME_ID </summary>
        public const UInt16 CollectName = 5;
        /// <summary> iBUILD_DATA_COMPUTER_NAME_ID </summary>		
        public const UInt16 ComputerName = 6;
        /// <summary> iBUILD_DATA_COMPUTER_NUMBER_ID </summary>	
        public const UInt16 ComputerNumber = 7;
        /// <summary> iBUILD_DATA_DATE_ID </summary>				
        public const UInt16 Date = 8;
        /// <summary> iBUILD_DATA_DOMAIN_ID </summary>			
        public const UInt16 Domain = 9;
        /// <summary> iBUILD_DATA_HOUSE_ID </summary>	
        public const UInt16 House = 10;
        /// <summary> iBUILD_DATA_IO_BOARD_ID </summary>
        public const UInt16 IOBoard = 11;
        /// <summary> iBUILD_DATA_LANGUAGE_SELECTION_ID </summary>	
        public const UInt16 LanguageSelection = 12;
        /// <summary> iBUILD_DATA_PROGRAM_VERSION_ID </summary>	
        public const UInt16 ProgramVersion = 13;
        /// <summary> iBUILD_DATA_RELAY_BOARD_ID </summary>
        public const UInt16 RelayBoard = 14;
		/// <summary> iBUILD_DATA_SERIAL_NUMBER_ID </summary>	
        public const UInt16 SerialNumber = 15;
        /// <summary> iBUILD_DATA_SYSTEMDATE_ID </summary>	
        public const UInt16 Systemdate = 16;    // system date (which is needed for time)
        /// <summary> iBUILD_DATA_SYSTEMTIME_ID </summary>	
        public const UInt16 Systemtime = 17;    // system time (which is needed for time)
        /// <summary> iBUILD_DATA_TIME_ID </summary>
        public const UInt16 Time = 18;          // true time taking site/daylight saving into account (read only for clients)
        /// <summary> iBUILD_DATA_UNIT_AIRSPEED_ID </summary>	
        public const UInt16 UnitAirspeed = 19;
        /// <summary> iBUILD_DATA_UNIT_LENGTH_ID </summary>
        public const UInt16 UnitLength = 20;
        /// <summary> iBUILD_DATA_UNIT_SP_ID </summary>
        public const UInt16 UnitSP = 21;
        /// <summary> iBUILD_DATA_UNIT_TEMP_ID  </summary>	
        public const UInt16 UnitTemp = 22;
        /// <summary> iBUILD_DATA_UNIT_VOLUME_ID </summary>
        public const UInt16 UnitVolume = 23;
        /// <summary> iBUILD_DATA_UNIT_WEIGHT_ID </summary>
        public const UInt16 UnitWeight = 24;
        /// <summary>
        /// The value fills slot 25 between UnitWeight and Airspeed. Like every constant here, it is
        /// compared with the number the controller sends, so it must not be renumbered even though
        /// no server name is noted above it.
        /// </summary>
        public const UInt16 AgeDayNumber = 25;
        /// <summary> iBUILD_DATA_AIRSPEED_ID </summary>	
        public const UInt16 Airspeed = 26;	// airspeed source (vent tables)
        /// <summary> iBUILD_DATA_ALARMS_ACTIVE_ID </summary>	
        public const UInt16 AlarmsActive = 27;
        /// <summary> iBUILD_DATA_ANTICIPATION_TIME_ID </summary>	
        public const UInt16 AnticipationTime = 28;
		/// <summary> iBUILD_DATA_ANTICIPATION_ID </summary>	
        public const UInt16 Anticipation = 30;
        /// <summary> iBUILD_DATA_AUGER_RUNTIME_ID </summary>	
        public const UInt16 AugerRuntime = 31;
        /// <summary> iBUILD_DATA_AUXILIARY_INPUT_ID </summary>	
        public const UInt16 AuxiliaryInput = 32;
        /// <summary> iBUILD_DATA_BACKUP_RELAY_ID </summary>	
        public const UInt16 BackupRelay = 33;
        /// <summary> iBUILD_DATA_BUS_TYPE_ID </summary>	
        public const UInt16 BusType = 34;
        /// <summary> iBUILD_DATA_CONNECTED_ID </summary>	
        public const UInt16 Connected = 35;	// a variable is satisfied for a controller
        /// <summary> iBUILD_DATA_COOL_ID </summary>	
        public const UInt16 Cool = 36;	// total cooling setting (vent tables)
        /// <summary> iBUILD_DATA_COOLPAD_ID </summary>	
        public const UInt16 Coolpad = 37;
        /// <summary>
        /// The Curve* identifiers from 38 to 42 form a contiguous run between Coolpad and
        /// DumpScale. Keep each one at its own number, because reading or writing a curve uses the
        /// numeric value, not the name.
        /// </summary>
        public const UInt16 CurveFeederWindow = 38;
        /// <summary>
        /// Part of the contiguous curve run from 38 to 42; its value has to stay at 39.
        /// </summary>
        public const UInt16 CurveLightClock = 39;
        /// <summary>
        /// Part of the contiguous curve run from 38 to 42; its value has to stay at 40.
        /// </summary>
        public const UInt16 CurveMVT = 40;
        /// <summary>
        /// Part of the contiguous curve run from 38 to 42; its value has to stay at 41.
        /// </summary>
        public const UInt16 CurveRunForClock = 41;
        /// <summary>
        /// This closes the curve run at 42. DumpScale continues at 43, so this range has no free
        /// slot.
        /// </summary>
        public const UInt16 CurveSetTemp = 42;
        /// <summary> iBUILD_DATA_DUMP_SCALE_ID </summary>	
        public const UInt16 DumpScale = 43;
        /// <summary> iBUILD_DATA_EXHAUST_FAN_ID </summary>	
        public const UInt16 ExhaustFan = 44;
        /// <summary> iBUILD_DATA_FACTORY_AIRSPEED_ID </summary>	
        public const UInt16 FactoryAirspeed = 45;
        /// <summary> iBUILD_DATA_FACTORY_AUGER_RUNTIME_ID </summary>	
        public const UInt16 FactoryAugerRuntime = 46;
        /// <summary> iBUILD_DATA_FACTORY_AUXILIARY_ID </summary>	
        public const UInt16 FactoryAuxiliaryInput = 47;
        /// <summary> iBUILD_DATA_FACTORY_BACKUP_RELAY_ID </summary>	
        public const UInt16 FactoryBackupRelay = 48;
        /// <summary> iBUILD_DATA_FACTORY_COOL_ID </summary>	
        public const UInt16 FactoryCool = 49;
        /// <summary> iBUILD_DATA_FACTORY_COOLPAD_ID </summary>	
        public const UInt16 FactoryCoolpad = 50;
        /// <summary> iBUILD_DATA_FACTORY_DUMP_SCALE_ID </summary>	
        public const UInt16 FactoryDumpScale = 51;
        /// <summary> iBUILD_DATA_FACTORY_EXHAUST_FAN_ID </summary>	
        public const UInt16 FactoryExhaustFan = 52;
        /// <summary> iBUILD_DATA_FACTORY_FEED_CLOCK_ID </summary>	
        public const UInt16 FactoryFeedClock = 53;
        /// <summary> iBUILD_DATA_FACTORY_FEEDERWINDOW_ID </summary>	
        public const UInt16 FactoryFeederWindow = 54;
        /// <summary> iBUILD_DATA_FACTORY_FEEDLINE_ID </summary>	
        public const UInt16 FactoryFeedline = 55;
        /// <summary> iBUILD_DATA_FACTORY_FLUSHFEEDBACK_ID </summary>	
        public const UInt16 FactoryFlushFeedback = 56;
        /// <summary> iBUILD_DATA_FACTORY_HEATER_ID </summary>	
        public const UInt16 FactoryHeater = 57;
        /// <summary> iBUILD_DATA_FACTORY_HOUSE_TEMP_ID </summary>	
        public const UInt16 FactoryHouseTemp = 58;
        /// <summary> iBUILD_DATA_FACTORY_LIGHT_CLOCK_ID </summary>	
        public const UInt16 FactoryLightClock = 59;
        /// <summary> iBUILD_DATA_FACTORY_MAIN_CURTAIN_ID </summary>	
        public const UInt16 FactoryMainCurtain = 60;
        /// <summary> iBUILD_DATA_FACTORY_OUTSIDE_TEMP_ID  </summary>	
        public const UInt16 FactoryOutsideTemp = 61;
        /// <summary> iBUILD_DATA_FACTORY_POT_ID </summary>	
        public const UInt16 FactoryPOT = 62;
        /// <summary> iBUILD_DATA_FACTORY_RH_ID </summary>	
        public const UInt16 FactoryRH = 63;
        /// <summary> iBUILD_DATA_FACTORY_SIDEWALL_INLET_ID </summary>	
        public const UInt16 FactorySidewallInlet = 64;
        /// <summary> iBUILD_DATA_FACTORY_SP_ID </summary>	
        public const UInt16 FactorySP = 65;
        /// <summary> iBUILD_DATA_FACTORY_SPARE_CLOCK_ID </summary>	
        public const UInt16 FactorySpareClock = 66;
        /// <summary> iBUILD_DATA_FACTORY_SPARE_TEMP_OUTPUT_ID </summary>	
        public const UInt16 FactorySpareTempOutput = 67;
        /// <summary> iBUILD_DATA_FACTORY_STIR_FAN_ID </summary>	
        public const UInt16 FactoryStirFan = 68;
        /// <summary> iBUILD_DATA_FACTORY_TUNNEL_FAN_ID </summary>	
        public const UInt16 FactoryTunnelFan = 69;
        /// <summary> iBUILD_DATA_FACTORY_TUNNEL_INLET_ID </summary>	
        public const UInt16 FactoryTunnelInlet = 70;
        /// <summary> iBUILD_DATA_FACTORY_VARIABLE_FAN_ID </summary>	
        public const UInt16 FactoryVariableFan = 71;
        /// <summary> iBUILD_DATA_FACTORY_WATER_METER_ID </summary>	
        public const UInt16 FactoryWaterMeter = 72;
        /// <summary> iBUILD_DATA_FACTORY_WATER_PRESSURE_ID </summary>
        public const UInt16 FactoryWaterPressure = 73;
        /// <summary> iBUILD_DATA_FEED_CLOCK_ID </summary>	
        public const UInt16 FeedClock = 74;
        /// <summary> iBUILD_DATA_FEEDERWINDOW_ID </summary>	
        public const UInt16 FeederWindow = 75;
        /// <summary> iBUILD_DATA_FEEDLINE_ID </summary>	
        public const UInt16 Feedline = 76;
        /// <summary> iBUILD_DATA_FEED_MANAGEMENT_ID </summary>	
        public const UInt16 FeedManagement = 77;
        /// <summary> iBUILD_DATA_WEIGHING_ID </summary>	
        public const UInt16 BirdScale = 78;
        /// <summary> iBUILD_DATA_FIRST_OUTPUT_NBR_ID </summary>	
        public const UInt16 FirstOutputNbr = 79;
        /// <summary> iBUILD_DATA_FLUSHFEEDBACK_ID </summary>	
        public const UInt16 Flushfeedback = 80;
        /// <summary> iBUILD_DATA_HEATER_ID </summary>	
        public const UInt16 Heater = 81;
		/// <summary> iBUILD_DATA_WATER_CONSUMPTION_DAYLOG_ID </summary>	
        public const UInt16 WaterConsumptionDaylog = 82;
        /// <summary> iBUILD_DATA_HUMIDISTAT_ID </summary>	
        public const UInt16 Humidistat = 84;
        /// <summary>
        /// The value 85 fills the slot between Humidistat (84) and Info (86). Slot 83 stays
        /// unassigned, and nothing here may take it unless the controller defines it.
        /// </summary>
        public const UInt16 FeedConsumptionDaylog = 85;
        /// <summary> iBUILD_DATA_INFO_ID </summary>	
        public const UInt16 Info = 86;
        /// <summary> iBUILD_DATA_LAST_OUTPUT_NBR_ID </summary>	
        public const UInt16 LastOutputNbr = 87;
        /// <summary> iBUILD_DATA_LIGHTCLOCK_ID </summary>	
        public const UInt16 LightClock = 88;
        /// <summary> iBUILD_DATA_MVT_ID </summary>	
        public const UInt16 MVT = 89;
        /// <summary> iBUILD_DATA_NUMBER_OF_OUTPUTS_ID </summary>	
        public const UInt16 NbrOfOutputs = 91;
        /// <summary> iBUILD_DATA_OUTSIDE_TEMP_SENSOR_ID </summary>	
        public const UInt16 OutsideTempSensor = 92;
		/// <summary> iBUILD_DATA_REMOVE_ID </summary>	
        public const UInt16 Remove = 93;
        /// <summary> iBUILD_DATA_MVT_OUTSIDE_INFLUENCE_ID </summary>	
        public const UInt16 MVTTempInfluence = 94;
        /// <summary> iBUILD_DATA_RH_SENSOR_ID </summary>	
        public const UInt16 RHSensor = 95;
        /// <summary> iBUILD_DATA_SENSOR_PAIR_ID </summary>	
        public const UInt16 SensorPair = 96;
        /// <summary> iBUILD_DATA_SETPOINT_TEMPERATURE_ID </summary>	
        public const UInt16 SetpointTemperature = 97;
        /// <summary> iBUILD_DATA_SIDEWALL_INLET_ID </summary>	
        public const UInt16 SidewallInlet = 98;
        /// <summary> iBUILD_DATA_C02_SENSOR_ID </summary>	
        public const UInt16 CO2Sensor = 99;
        /// <summary> iBUILD_DATA_SPARE_CLOCK_ID </summary>	
        public const UInt16 SpareClock = 100;
        /// <summary> iBUILD_DATA_SPARE_TEMP_OUTPUT_ID </summary>	
        public const UInt16 SpareTempOutput = 101;
        /// <summary> iBUILD_DATA_SP_LIMITS_ID </summary>	
        public const UInt16 SPLimits = 102;
        /// <summary> iBUILD_DATA_SP_SELECT_ID </summary>	
        public const UInt16 SPSelect = 104;
        /// <summary> iBUILD_DATA_SP_SENSOR_ID </summary>	
        public const UInt16 SPSensor = 105;
        /// <summary> iBUILD_DATA_STATE_ID </summary>	
        public const UInt16 State = 106;
        /// <summary> iBUILD_DATA_STIR_FAN_ID </summary>	
        public const UInt16 StirFan = 107;
        /// <summary> iBUILD_DATA_STIR_TIMER_ID </summary>	
        public const UInt16 StirTimer = 108;
        /// <summary> iBUILD_DATA_SWITCHES_STATUS_ID </summary>	
        public const UInt16 SwitchesStatus = 109;
        /// <summary> iBUILD_DATA_TEMPERATURE_TIMER_ID </summary>	
        public const UInt16 TemperatureTimer = 110;
        /// <summary> iBUILD_DATA_TIMER_ID </summary>	
        public const UInt16 Timer = 112;
        /// <summary> iBUILD_DATA_TUNNEL_FAN_ID </summary>	
        public const UInt16 TunnelFan = 113;
        /// <summary> iBUILD_DATA_TUNNEL_INLET_ID </summary>	
        public const UInt16 TunnelInlet = 114;
        /// <summary> iBUILD_DATA_VARIABLE_FAN_ID </summary>	
        public const UInt16 VariableFan = 116;
        /// <summary> iBUILD_DATA_VENTILATION_MODE_ID  </summary>	
        public const UInt16 VentilationMode = 117;    // needed for isiReadCurve
        /// <summary> iBUILD_DATA_VERSION_ID </summary>	
        public const UInt16 Version = 118;
        /// <summary> iBUILD_DATA_WATER_FLOW_ALARM_ID </summary>
        public const UInt16 WaterFlowAlarm = 119;
        /// <summary> iBUILD_DATA_WATER_MANAGEMENT_ID </summary>	
        public const UInt16 WaterManagement = 120;
        /// <summary> iBUILD_DATA_WATER_METER_ID </summary>	
        public const UInt16 WaterMeter = 121;
        /// <summary> iBUILD_DATA_WATER_PRESSURE_ID </summary>	
        public const UInt16 WaterPressure = 122;
        /// <summary> iBUILD_DATA_AIRSPEED_VALUE_ID </summary>	
        public const UInt16 AirspeedValue = 123;
		/// <summary> iBUILD_DATA_ALLOWED_ID </summary>	
        public const UInt16 Allowed = 124;
        /// <summary> iBUILD_DATA_ALLOWED_VENTILATION_ID </summary>	
        public const UInt16 AllowedVentilationModes = 125;
        /// <summary> iBUILD_DATA_AMOUNT_ID </summary>	
        public const UInt16 Amount = 126;
        /// <summary> iBUILD_DATA_IO_DEFINITION_ID </summary>
        public const UInt16 IODefinition = 129;
        /// <summary> iBUILD_DATA_ANALOG_OUTPUT_ID </summary>
        public const UInt16 AnalogOutput = 130;
		/// <summary> iBUILD_DATA_ANTICIPATION_TYPE_ID  </summary>	
        public const UInt16 AnticipationType = 131;
        /// <summary> iBUILD_DATA_AVERAGE_TEMP_ID  </summary>	
        public const UInt16 AverageTemp = 132;
        /// <summary> iBUILD_DATA_BACKUP_SENSOR_ID </summary>	
        public const UInt16 BackupSensor = 133;
        /// <summary> iBUILD_DATA_BENDPOINT_ID  </summary>	
        public const UInt16 Bendpoint = 134;
        /// <summary> iBUILD_DATA_COOLPAD_WATER_TIMER_ID  </summary>	
        public const UInt16 CoolpadWaterTimer = 135;
        /// <summary> iBUILD_DATA_CORRECTION_ID </summary>	
        public const UInt16 Correction = 136;
        /// <summary> iBUILD_DATA_COUNTER_INPUT_ID  </summary>	
        public const UInt16 CounterInput = 137;
        /// <summary> iBUILD_DATA_CURRENT_MODE_ID </summary>	
        public const UInt16 CurrentMode = 138;
        /// <summary> iBUILD_DATA_CURRENT_PERCENTAGE_ID </summary>	
        public const UInt16 CurrentPercentage = 139;
        /// <summary> iBUILD_DATA_CURVE_ACTIVE_ID </summary>	
        public const UInt16 CurveActive = 140;
        /// <summary> iBUILD_DATA_CURVE_NUMBER_ID </summary>	
        public const UInt16 CurveNumber = 141;
        /// <summary> iBUILD_DATA_DESCRIPTION_ID </summary>	
        public const UInt16 Description = 142;
        /// <summary> iBUILD_DATA_DIGITAL_INPUT_ID </summary>
        public const UInt16 DigitalInput = 143;
        /// <summary> iBUILD_DATA_DIGITAL_OUTPUT_ID  </summary>	
        public const UInt16 DigitalOutput = 144;
        /// <summary> iBUILD_DATA_DISABLE_WHEN_LIGHTCLOCK_OFF_ID  </summary>	
        public const UInt16 DisableWhenLightClockOff = 145;
        /// <summary> iBUILD_DATA_ENABLED_ID </summary>	
        public const UInt16 Enabled = 146;
		/// <summary> iBUILD_DATA_ENABLED_IN_POWER_ID </summary>	
        public const UInt16 EnabledInPower = 147;
        /// <summary> iBUILD_DATA_ENABLED_IN_TUNNEL_ID </summary>	
        public const UInt16 EnabledInTunnel = 148;
        /// <summary> iBUILD_DATA_EVENT_ID </summary>	
        public const UInt16 Event = 149;
		/// <summary> iBUILD_DATA_FEEDER_WIN_POSITION_ID </summary>	
        public const UInt16 FeederWinPosition = 150;
        /// <summary> iBUILD_DATA_FULL_MOVEMENT_ID </summary>	
        public const UInt16 FullMovement = 151;
		/// <summary> iBUILD_DATA_TRAVEL_TIME_ID </summary>	
        public const UInt16 TravelTime = 152;
        /// <summary> iBUILD_DATA_HIGHCORRECTION_ID </summary>	
        public const UInt16 HighCorrection = 153;
        /// <summary> iBUILD_DATA_HIGH_LEVEL_ID </summary>
        public const UInt16 HighLevel = 155;
		/// <summary> iBUILD_DATA_INDEX_ID  </summary>	
        public const UInt16 Index = 158;
        /// <summary> iBUILD_DATA_INSTALLED_ID </summary>	
        public const UInt16 Installed = 159;
        /// <summary> iBUILD_DATA_MAXIMUM_ID </summary>	
        public const UInt16 Maximum = 164;
        /// <summary> iBUILD_DATA_MAX_TEMP_ID </summary>	
        public const UInt16 MaxTemp = 165;
        /// <summary> iBUILD_DATA_MIN_TEMP_ID </summary>	
        public const UInt16 MinTemp = 166;
        /// <summary> iBUILD_DATA_MVT_RH_INFLUENCE_ID </summary>	
        public const UInt16 MVTRHInfluence = 167;
        /// <summary> iBUILD_DATA_NAME_ID </summary>	
        public const UInt16 Name = 168;
        /// <summary> iBUILD_DATA_NATURAL_MODE_ID </summary>	
        public const UInt16 NaturalMode = 169;
        /// <summary> iBUILD_DATA_NATURAL_MODE_TEMP_ID </summary>	
        public const UInt16 NaturalModeTemp = 170;
        /// <summary> iBUILD_DATA_NATURAL_TEMPERATURE_ID </summary>	
        public const UInt16 NaturalTemperature = 171;
        /// <summary> iBUILD_DATA_NOT_WHEN_TUNNELASSIST_ID </summary>	
        public const UInt16 NotWhenTunnelAssist = 172;	// Used in our output lists to not check this when Tunnel Assist is active (special I/O type)
		/// <summary> iBUILD_DATA_NUMBER_OF_ID </summary>	
        public const UInt16 NumberOf = 173;
        /// <summary> iBUILD_DATA_NUMBER_OF_EVENTS_ID </summary>	
        public const UInt16 NumberOfEvents = 174;
        /// <summary> iBUILD_DATA_OFF_ABOVE_ID </summary>	
        public const UInt16 OffAbove = 175;
        /// <summary> iBUILD_DATA_ON_BELOW_ID </summary>	
        public const UInt16 OnBelow = 176;
        /// <summary> iBUILD_DATA_OUTPUT_ID </summary>	
        public const UInt16 Output = 177;
        /// <summary> iBUILD_DATA_POWER_MODE_ID </summary>	
        public const UInt16 PowerMode = 178;
        /// <summary> iBUILD_DATA_NEXT_ENTRY_ID </summary>	
        public const UInt16 NextEntry = 179;
        /// <summary> iBUILD_DATA_SECOND_SP_ENABLED_ID </summary>	
        public const UInt16 SecondSPEnabled = 180;
		/// <summary> iBUILD_DATA_SETPOINT_ID </summary>	
        public const UInt16 Setpoint = 181;
        /// <summary> iBUILD_DATA_SP_DAMPING_ID </summary>	
        public const UInt16 SPDamping = 182;
		/// <summary> iBUILD_DATA_MAXIMUM_PERCENTAGE_ID </summary>	
        public const UInt16 MaximumPercentage = 184;
        /// <summary> iBUILD_DATA_MINIMUM_PERCENTAGE_ID </summary>	
        public const UInt16 MinimumPercentage = 185;
        /// <summary> iBUILD_DATA_SPSAFETYLIMIT_ID </summary>
        public const UInt16 SPSafetyLimit = 186;
        /// <summary> iBUILD_DATA_SP_VALUE_ID </summary>	
        public const UInt16 SPValue = 187;
        /// <summary> iBUILD_DATA_STATUS_ID </summary>	
        public const UInt16 Status = 188;
        /// <summary> iBUILD_DATA_STOP_FEED_CLOCK_ID </summary>	
        public const UInt16 StopFeedClock = 189;
        /// <summary> iBUILD_DATA_TEMP_CORRECTION_ID </summary>	
        public const UInt16 TempCorrection = 190;
        /// <summary> iBUILD_DATA_TEMPERATURE_ID </summary>	
        public const UInt16 Temperature = 191;
        /// <summary> iBUILD_DATA_TEMP_OFF_ID </summary>	
        public const UInt16 TempOff = 192;
        /// <summary> iBUILD_DATA_TEMP_ON_ID  </summary>	
        public const UInt16 TempOn = 193;
        /// <summary> iBUILD_DATA_TEMP_SENSOR_ID </summary>	
        public const UInt16 TempSensor = 194;
        /// <summary> iBUILD_DATA_TEMP_VALUE_ID </summary>	
        public const UInt16 TempValue = 195;
        /// <summary> iBUILD_DATA_TIMESTIRON_ID </summary>	
        public const UInt16 TimeStirON = 196;
        /// <summary> iBUILD_DATA_TIME_DELAY_ID </summary>	
        public const UInt16 TimeDelay = 197;
        /// <summary> iBUILD_DATA_TIME_MAXON_ID </summary>	
        public const UInt16 TimeMaxON = 198;
        /// <summary> iBUILD_DATA_TIME_OFF_ID </summary>	
        public const UInt16 TimeOFF = 199;
        /// <summary> iBUILD_DATA_TIME_ON_ID </summary>	
        public const UInt16 TimeON = 200;
        /// <summary> iBUILD_DATA_MVT_RH_INFLUENCE_ENABLED_ID </summary>	
        public const UInt16 MVTRHInfluenceEnabled = 201;
        /// <summary> iBUILD_DATA_TIMER_LINK_ID  </summary>	
        public const UInt16 TimerLink = 202;
        /// <summary> iBUILD_DATA_TIMER_SELECT_ID </summary>	
        public const UInt16 TimerSelection = 203;
        /// <summary> iBUILD_DATA_TIMER_STATUS_ID </summary>	
        public const UInt16 TimerStatus = 204;
        /// <summary> iBUILD_DATA_MVT_TEMP_INFLUENCE_ENABLED_ID </summary>	
        public const UInt16 MVTTempInfluenceEnabled = 205;
        /// <summary> iBUILD_DATA_TIME_TOTAL_ID </summary>	
        public const UInt16 TimeTOTAL = 206;
        /// <summary> iBUILD_DATA_TIMEVALUE_OFF_ID </summary>	
        public const UInt16 TimeValueOFF = 207;
        /// <summary> iBUILD_DATA_TIMEVALUE_ON_ID </summary>	
        public const UInt16 TimeValueON = 208;
        /// <summary> iBUILD_DATA_CALIBRATION_CACHE_ID </summary>	
        public const UInt16 CalibrationCache = 209;
        /// <summary> iBUILD_DATA_TOTAL_TRAVEL_TIME_ID  </summary>	
        public const UInt16 TotalTravelTime = 210;
        /// <summary> iBUILD_DATA_TUNNEL_MODE_ID </summary>	
        public const UInt16 TunnelMode = 211;
        /// <summary> iBUILD_DATA_TUNNEL_MODE_TEMP_ID </summary>	
        public const UInt16 TunnelModeTemp = 212;
        /// <summary> iBUILD_DATA_TUNNEL_TEMPERATURE_ID </summary>	
        public const UInt16 TunnelTemperature = 213;
        /// <summary> iBUILD_DATA_UNITSPERPULSE_ID </summary>	
        public const UInt16 UnitsPerPulse = 214;
        /// <summary> iBUILD_DATA_VALUE_ID </summary>	
        public const UInt16 Value = 215;
        /// <summary> iBUILD_DATA_STABILITY_FILTER_ID </summary>
        public const UInt16 StabilityFilter = 216;
        /// <summary> iBUILD_DATA_ZERO_LEVEL_ID </summary>
        public const UInt16 ZeroLevel = 217;
        /// <summary> iBUILD_DATA_ZERO_CORRECTION_ID </summary>
        public const UInt16 ZeroCorrection = 218;
        /// <summary> iBUILD_DATA_MEASURED_WEIGHT_ID </summary>
        public const UInt16 MeasuredWeight = 219;

        /// <summary> iBUILD_DATA_BOARD_ID </summary>	
        public const UInt16 Board = 222;
        /// <summary> iBUILD_DATA_DAY_NUMBER_ID </summary>	
        public const UInt16 DayNumber = 224;
        /// <summary> iBUILD_DATA_DIMMER_PERCENTAGE_ID </summary>	
        public const UInt16 DimmerPercentage = 225;
        /// <summary> iBUILD_DATA_DISABLE_ABOVE_RH_ID </summary>	
        public const UInt16 DisableAboveRH = 226;
        /// <summary> iBUILD_DATA_END_ID </summary>	
        public const UInt16 End = 229;
        /// <summary> iBUILD_DATA_EXTRA_AGGRESSIVE_BELOW_ID </summary>
        public const UInt16 ExtraAggressiveBelow = 230;
        /// <summary> iBUILD_DATA_FULL_ON_TIME_ID </summary>
        public const UInt16 FullOnTime = 231;
        /// <summary> iBUILD_DATA_LIMIT_HIGH_ID </summary>	
        public const UInt16 LimitHigh = 232;
        /// <summary> iBUILD_DATA_LIMIT_LOW_ID </summary>	
        public const UInt16 LimitLow = 233;
        /// <summary> iBUILD_DATA_MIN_OUTSIDE_TEMP_ID </summary>	
        public const UInt16 MinimumTemperature = 234;
        /// <summary> iBUILD_DATA_MODE_ID  </summary>	
        public const UInt16 Mode = 235;
        /// <summary> iBUILD_DATA_PORT_ID </summary>
        public const UInt16 Port = 236;
        /// <summary> iBUILD_DATA_PREFILL_TIME_ID </summary>	
        public const UInt16 PrefillTime = 237;
        /// <summary> iBUILD_DATA_RELAY_ON_OFF_ID </summary>
        public const UInt16 RelayOnOff = 238;
        /// <summary> iBUILD_DATA_REPETITION_RATE_ID </summary>	
        public const UInt16 RepetitionRate = 239;
        /// <summary> iBUILD_DATA_REPETITION_RATE_INTERVAL_ID </summary>	
        public const UInt16 RepetitionRateInterval = 240;
        /// <summary> iBUILD_DATA_RH_VALUE_ID </summary>	
        public const UInt16 RHValue = 241;
        /// <summary> iBUILD_DATA_RUNNING_AVERAGE_ID </summary>	
        public const UInt16 RunningAverage = 242;
        /// <summary> iBUILD_DATA_RUNTIME_TODAY_ID </summary>	
        public const UInt16 RuntimeToday = 243;
        /// <summary> iBUILD_DATA_SENSORS_ID </summary>	
        public const UInt16 Sensors = 244;
        /// <summary> iBUILD_DATA_START_ID  </summary>	
        public const UInt16 Start = 245;
        /// <summary> iBUILD_DATA_STARTUP_TIME_ID </summary>
        public const UInt16 StartupTime = 246;
        /// <summary> iBUILD_DATA_TIME_ACTUAL_ID </summary>	
        public const UInt16 TimeActual = 247;
        /// <summary> iBUILD_DATA_TIME_OFFAT_ID </summary>	
        public const UInt16 TimeOffAt = 248;
        /// <summary> iBUILD_DATA_TIME_ONAT_ID </summary>	
        public const UInt16 TimeOnAt = 249;
        /// <summary> iBUILD_DATA_TIME_RISESET_ID  </summary>	
        public const UInt16 TimeRiseSet = 250;
        /// <summary> iBUILD_DATA_TIMERUN_FOR_ID </summary>	
        public const UInt16 TimeRunFor = 251;
        /// <summary> iBUILD_DATA_TIME_START_ID </summary>	
        public const UInt16 TimeStart = 252;
        /// <summary> iBUILD_DATA_WATER_INCREASE_ID </summary>	
        public const UInt16 WaterIncrease = 253;
        /// <summary> iBUILD_DATA_WATER_MAX_ON_TIME_ID </summary>	
        public const UInt16 WaterMaxOnTime = 254;
        /// <summary> iBUILD_DATA_WATER_ON_TIME_ID </summary>	
        public const UInt16 WaterOnTime = 255;
        /// <summary> iBUILD_DATA_AVG_VALUE_ID </summary>	
        public const UInt16 AvgValue = 256;
        /// <summary> iBUILD_DATA_USED_IN_AVERAGE_ID  </summary>	
        public const UInt16 UsedInAverage = 258;	// need to flag calculated values used in the averaging calculations for curve bendpoints
        /// <summary> iBUILD_DATA_AGEDAY_ID </summary>
        public const UInt16 AgeDay = 259;
        /// <summary> iBUILD_DATA_SYSTEM_INFO_ID </summary>	
        public const UInt16 SystemInfo = 260;
        /// <summary> iBUILD_DATA_SPARE_TEMP_SENSOR_ID </summary>	
        public const UInt16 SpareTempSensor = 261;
        /// <summary> iBUILD_DATA_TARE_TYPE_ID </summary>	
        public const UInt16 TareType = 262;
        /// <summary> iBUILD_DATA_SPAREBOARD_ID </summary>	
        public const UInt16 AirspeedSensor = 263;
		/// <summary> iBUILD_DATA_CONSUMPTION_ID </summary>	
        public const UInt16 Consumption = 264;

        /// <summary> iBUILD_DATA_TOTAL_MANAGEMENT_ID </summary>	
        public const UInt16 TotalManagement = 265;
        /// <summary> iBUILD_DATA_STABILITY_ID  </summary>	
        public const UInt16 Stability = 266;
        /// <summary> iBUILD_DATA_BOARD_TYPE_ID </summary>	
        public const UInt16 BoardType = 267;
        /// <summary> iBUILD_DATA_NR_DIG_IN_ID </summary>	
        public const UInt16 NrDigitalIn = 268;
        /// <summary> iBUILD_DATA_NR_ANA_IN_ID </summary>	
        public const UInt16 NrAnalogIn = 269;
        /// <summary> iBUILD_DATA_NR_DIG_OUT_ID </summary>	
        public const UInt16 NrDigitalOut = 270;
        /// <summary> iBUILD_DATA_NR_ANA_OUT_ID </summary>	
        public const UInt16 NrAnalogOut = 271;
        /// <summary> iBUILD_DATA_BOARD_LIST_ID </summary>	
        public const UInt16 BoardList = 272;
        /// <summary> iBUILD_DATA_MORTALITY_MANAGEMENT_ID </summary>	
        public const UInt16 MortalityManagement = 273;
        /// <summary> iBUILD_DATA_SEPARATE_SEXES_ID </summary>	
        public const UInt16 SeparateSexes = 274;
        /// <summary> iBUILD_DATA_RELAY_CONFIG_ID </summary>	
        public const UInt16 RelayConfig = 275;
        /// <summary> iBUILD_DATA_RELAY_ID </summary>	
        public const UInt16 Relay = 276;
        /// <summary> iBUILD_DATA_INUSE_ID </summary>	
        public const UInt16 InUse = 277;
        /// <summary> iBUILD_DATA_STATIC_IP_ID  </summary>	
        public const UInt16 StaticIP = 278;
        /// <summary> iBUILD_DATA_IP_ADDRESS_ID </summary>	
        public const UInt16 IpAddress = 279;
        /// <summary> iBUILD_DATA_IP_SUBNET_MASK_ID </summary>	
        public const UInt16 IpSubnetMask = 280;
        /// <summary> iBUILD_DATA_IP_GATEWAY_ID  </summary>	
        public const UInt16 IpGateway = 281;
        /// <summary> iBUILD_DATA_OUTPUTFORM_ID </summary>	
        public const UInt16 OutputForm = 282;
        /// <summary> iBUILD_DATA_ADD_ID </summary>	
        public const UInt16 Add = 283;
		/// <summary> iBUILD_DATA_ANALOGOUT_CONFIG_ID </summary>	
        public const UInt16 AnOutConfig = 284;
        /// <summary> iBUILD_DATA_EXTRA_AGGRESSIVE_ABOVE_ID </summary>	
        public const UInt16 ExtraAggressiveAbove = 285;
        /// <summary> iBUILD_DATA_SAMPLE_INTERVAL_ID </summary>	
        public const UInt16 SampleInterval = 286;
        /// <summary> iBUILD_DATA_LAST_SAMPLE_TIME_ID </summary>	
        public const UInt16 LastSampleTime = 287;
        /// <summary> iBUILD_DATA_SAMPLING_ENABLED_ID </summary>	
        public const UInt16 SamplingEnabled = 288;
        /// <summary> iBUILD_DATA_USE_START_TIME_ID </summary>	
        public const UInt16 UseStartTime = 289;
        /// <summary> iBUILD_DATA_USE_END_TIME_ID </summary>
        public const UInt16 UseEndTime = 290;
        /// <summary> iBUILD_DATA_START_TIMESTAMP_ID </summary>
        public const UInt16 Start_TimeStamp = 293;
        /// <summary> iBUILD_DATA_STOP_TIMESTAMP_ID </summary>
        public const UInt16 Stop_TimeStamp = 294;
        /// <summary> iBUILD_DATA_RELAY_OPEN_ID </summary>	
        public const UInt16 RelayOpen = 295;
        /// <summary> iBUILD_DATA_RELAY_CLOSE_ID </summary>	
        public const UInt16 RelayClose = 296;
        /// <summary> iBUILD_DATA_ANOUT_ID </summary>	
        public const UInt16 AnOut = 297;
        /// <summary> iBUILD_DATA_SAMPLE_TASK_ID </summary>	
        public const UInt16 SampleTask = 298;
        /// <summary> iBUILD_DATA_ANOUT_BOARD_ID  </summary>	
        public const UInt16 AnOutBoard = 299;
        /// <summary> iBUILD_DATA_MIN_FLOW_ID </summary>	
        public const UInt16 MinFlow = 300;
        /// <summary> iBUILD_DATA_MIN_FLOW_DELAY_ID  </summary>	
        public const UInt16 MinFlowDelay = 301;
        /// <summary> iBUILD_DATA_MAX_FLOW_ID  </summary>	
        public const UInt16 MaxFlow = 302;
        /// <summary> iBUILD_DATA_MAX_FLOW_DELAY_ID </summary>	
        public const UInt16 MaxFlowDelay = 303;
        /// <summary> iBUILD_DATA_WATER_FLOW_ALARM_LIGHTCLOCK_OFF_ID </summary>	
        public const UInt16 WaterFlowAlarm_LightClock_Off = 304;
        /// <summary>
        /// This sits at 305, between WaterFlowAlarm_LightClock_Off and AbsMinTemp. It is a
        /// different identifier from TimeRunFor (251) and TotalRunFor (598), so the similar names
        /// must not be mixed up when reading values.
        /// </summary>
        public const UInt16 RunFor = 305;
        /// <summary> iBUILD_DATA_ABS_MIN_TEMP_ID </summary>	
        public const UInt16 AbsMinTemp = 306;
        /// <summary> iBUILD_DATA_MIN_TUNNEL_FANS_ID </summary>	
        public const UInt16 MinTunnelFans = 307;
        /// <summary> iBUILD_DATA_POWER_LIMITS_ID  </summary>	
        public const UInt16 PowerLimits = 308;
        /// <summary> iBUILD_DATA_TUNNEL_LIMITS_ID </summary>	
        public const UInt16 TunnelLimits = 309;
        /// <summary> iBUILD_DATA_ALARM_LIMITS_ID </summary>	
        public const UInt16 AlarmLimits = 310;
        /// <summary> iBUILD_DATA_CURRENT_LIMITS_ID  </summary>	
        public const UInt16 CurrentLimits = 311;
        /// <summary> iBUILD_DATA_TARE_COUNTS_ID </summary>	
        public const UInt16 TareCounts = 312;
		/// <summary> iBUILD_DATA_ZERO_COUNTS_ID </summary>	
        public const UInt16 ZeroCounts = 313;
        /// <summary> iBUILD_DATA_FIXED_ANTICIPATION_TIME_ID </summary>	
        public const UInt16 FixedAnticipationTime = 314;
		/// <summary> iBUILD_DATA_WIND_DELAY_ID </summary>	
        public const UInt16 WindDelay = 315;
        /// <summary> iBUILD_DATA_VARIABLE_FAN_INDICATOR_ID </summary>	
        public const UInt16 VarFanIndicator = 316;
        /// <summary> iBUILD_DATA_COOLPAD_FLUSH_ID </summary>	
        public const UInt16 CoolpadFlush = 317;
        /// <summary> iBUILD_DATA_TEST_ID </summary>	
        public const UInt16 Test = 318;
        /// <summary> iBUILD_DATA_ALARM_INDEX_ID </summary>	
        public const UInt16 AlarmID = 319;	// A unique number for this alarm instance
        /// <summary> iBUILD_DATA_OFF_FOR_ID </summary>	
        public const UInt16 OffFor = 320;	// Alarm has this minutes left before changing from Noticed State To Solved State. This variable decreases once every minute.	
        /// <summary> iBUILD_DATA_NOTICED_ID </summary>	
        public const UInt16 Noticed = 321;	// Indicates If This Alarm Is Noticed
        /// <summary> iBUILD_DATA_TARE_ZERO_COUNTS_ID </summary>	
        public const UInt16 TareZeroCounts = 322;
        /// <summary> iBUILD_DATA_NUMBER_ID </summary>	
        public const UInt16 Number = 323;

        /// <summary> iBUILD_DATA_NOTICEABLE_ID </summary>	
        public const UInt16 Noticeable = 324;
        /// <summary> iBUILD_DATA_ALARM_ID </summary>
        public const UInt16 Alarm = 325;	// Basic Alarm variables: Time Noticed, Timeout before noticed, ... etc
        /// <summary> iBUILD_DATA_TEMP_MONITOR_ID </summary>	
        public const UInt16 TemperatureMonitor = 326;
        /// <summary> iBUILD_DATA_ABS_MAX_TEMP_ID </summary>	
        public const UInt16 AbsMaxTemp = 327;
        /// <summary> iBUILD_DATA_REL_MAX_TEMP_ID </summary>	
        public const UInt16 RelMaxTemp = 328;
        /// <summary> iBUILD_DATA_REL_MIN_TEMP_ID </summary>	
        public const UInt16 RelMinTemp = 329;
        /// <summary> iBUILD_DATA_CALIBRATION_COUNTS_ID </summary>	
        public const UInt16 CalibrationCounts = 330;
        /// <summary> iBUILD_DATA_CALIBRATION_WEIGHT_ID </summary>	
        public const UInt16 CalibrationWeight = 331;
        /// <summary> iBUILD_DATA_WEIGHT_TIMESTAMP_ID </summary>
        public const UInt16 TimeStamp = 332;
        /// <summary> iBUILD_DATA_AIRSPEED_ALARM_ID </summary>
        public const UInt16 AirspeedAlarm = 333;
        /// <summary> iBUILD_DATA_MIN_IN_TUNNEL_ID </summary>
        public const UInt16 MinInTunnel = 334;
        /// <summary> iBUILD_DATA_MIN_FULL_TUNNEL_ID </summary>
        public const UInt16 MinFullTunnel = 335;
        /// <summary> iBUILD_DATA_RH_DAYLOG_ID </summary>	
        public const UInt16 RHDayLog = 336;
        /// <summary> iBUILD_DATA_TEMP_DAYLOG_ID </summary>	
        public const UInt16 TemperatureDayLog = 337;

        /// <summary> iBUILD_DATA_TUNNEL_FAN_MANAGEMENT_ID </summary>	
        public const UInt16 TunnelFanManagement = 338;
        /// <summary> iBUILD_DATA_EXHAUST_FAN_MANAGEMENT_ID  </summary>	
        public const UInt16 ExhaustFanManagement = 339;
        /// <summary> iBUILD_DATA_STIR_FAN_MANAGEMENT_ID </summary>	
        public const UInt16 StirFanManagement = 340;
        /// <summary> iBUILD_DATA_COOL_MANAGEMENT_ID </summary>	
        public const UInt16 CoolManagement = 341;
        /// <summary> iBUILD_DATA_COOLPAD_MANAGEMENT_ID  </summary>	
        public const UInt16 CoolpadManagement = 342;
        /// <summary> iBUILD_DATA_HEATZONE_MANAGEMENT_ID </summary>	
        public const UInt16 HeatzoneManagement = 343;
        /// <summary> iBUILD_DATA_FEEDLINE_MANAGEMENT_ID </summary>	
        public const UInt16 FeedlineManagement = 344;

        /// <summary> iBUILD_DATA_CALIBRATION_SPAN_ID </summary>	
        public const UInt16 CalibrationSpan = 345;	// Weight, at that corresponding to the nominal span
        /// <summary> iBUILD_DATA_CURRENT_HOUSED_ID  </summary>	
        public const UInt16 CurrentHoused = 346;
        /// <summary> iBUILD_DATA_TODAY_ID </summary>	
        public const UInt16 Today = 347;
        /// <summary> iBUILD_DATA_CUMULATIVE_ID  </summary>	
        public const UInt16 Cumulative = 348;
        /// <summary> iBUILD_DATA_HISTORY_ID </summary>	
        public const UInt16 History = 349;
        /// <summary> iBUILD_DATA_HISTORY_ENTRY_ID </summary>	
        public const UInt16 HistoryEntry = 350;
        /// <summary> iBUILD_DATA_INITIAL_HOUSED_ID </summary>	
        public const UInt16 InitialHoused = 351;
        /// <summary> iBUILD_DATA_PARTIAL_TAKEN_ID  </summary>	
        public const UInt16 PartialTaken = 352;
        /// <summary> iBUILD_DATA_PICKED_UP_DEAD_ID  </summary>	
        public const UInt16 PickedUpDead = 353;
        /// <summary> iBUILD_DATA_PICKED_UP_CULLED_ID  </summary>	
        public const UInt16 PickedUpCulled = 354;
        /// <summary> iBUILD_DATA_DEAD_PERCENTAGE_ID  </summary>	
        public const UInt16 DeadPercentage = 355;
        /// <summary> iBUILD_DATA_CULLED_PERCENTAGE_ID </summary>	
        public const UInt16 CulledPercentage = 356;
        /// <summary> iBUILD_DATA_PICKED_UP_TOTAL_ID </summary>	
        public const UInt16 PickedUpTotal = 357;
        /// <summary> iBUILD_DATA_PICKED_UP_TODAY_ID </summary>	
        public const UInt16 PickedUpToday = 358;
        /// <summary> iBUILD_DATA_PICKED_UP_CUMULATIVE_ID </summary>	
        public const UInt16 PickedUpCumulative = 359;
        /// <summary> iBUILD_DATA_PICKED_UP_PERCENTAGE_ID  </summary>	
        public const UInt16 PickedUpPercentage = 360;
        /// <summary> iBUILD_DATA_TOTAL_ID </summary>	
        public const UInt16 Total = 361;

        /// <summary> iBUILD_DATA_MALES_ID </summary>	
        public const UInt16 Males = 362;
        /// <summary> iBUILD_DATA_FEMALES_ID  </summary>	
        public const UInt16 Females = 363;
        /// <summary> iBUILD_DATA_MIN_TIME_ID  </summary>	
        public const UInt16 MinTime = 364;
        /// <summary> iBUILD_DATA_MAX_TIME_ID  </summary>	
        public const UInt16 MaxTime = 365;
        /// <summary> iBUILD_DATA_MIN_RH_ID  </summary>	
        public const UInt16 MinRH = 366;
        /// <summary> iBUILD_DATA_MAX_RH_ID </summary>	
        public const UInt16 MaxRH = 367;
        /// <summary> iBUILD_DATA_MIN_MODE_ID  </summary>	
        public const UInt16 MinMode = 368;
        /// <summary> iBUILD_DATA_MAX_MODE_ID  </summary>	
        public const UInt16 MaxMode = 369;
        /// <summary> iBUILD_DATA_AGREED_ID  </summary>	
        public const UInt16 Agreed = 370;
        /// <summary> iBUILD_DATA_HISTORY_RESET_ID </summary>	
        public const UInt16 HistoryReset = 371;
        /// <summary> iBUILD_DATA_CUM_PER_NBR_ANIMALS_ID </summary>	
        public const UInt16 CumPerNbrAnimals = 372;
        /// <summary> iBUILD_DATA_TODAY_PER_NBR_ANIMALS_ID </summary>	
        public const UInt16 TodayPerNbrAnimals = 373;

        /// <summary> iBUILD_DATA_SILO_BIN_ID </summary>	
        public const UInt16 SiloBin = 374;	// the building this silo bin is in
        /// <summary> iBUILD_DATA_INVENTORY_ID  </summary>	
        public const UInt16 Inventory = 375;
        /// <summary> iBUILD_DATA_DELIVERED_ID </summary>	
        public const UInt16 Delivered = 376;
        /// <summary> iBUILD_DATA_LAST_DELIVERED_ID </summary>	
        public const UInt16 LastDelivered = 377;
        /// <summary> iBUILD_DATA_RELATIONS_MANAGEMENT_ID  </summary>	
        public const UInt16 RelationsManagement = 378;
        /// <summary> iBUILD_DATA_WATER_FEED_RELATION_ID </summary>	
        public const UInt16 WaterFeedRelation = 379;
        /// <summary> iBUILD_DATA_FEED_CONVERSION_ID </summary>	
        public const UInt16 FeedConversion = 380;
        /// <summary> iBUILD_DATA_ESTIMATED_WEIGHT_ID </summary>	
        public const UInt16 EstimatedWeight = 381;
        /// <summary> iBUILD_DATA_INTERVAL_ID  </summary>	
        public const UInt16 Interval = 382;
        /// <summary> iBUILD_DATA_CALCULATE_PER_NBR_ANIMALS_ID </summary>	
        public const UInt16 CalculatePerNbrAnimals = 383;
        /// <summary> iBUILD_DATA_MANAGEMENT_RESET_ID </summary>	
        public const UInt16 ManagementReset = 384; // 15.0 settings have added new registers that the old settings areas don't support.  ACT bit
        /// <summary> iBUILD_DATA_SPARE_TEMP_ALARM_ID </summary>
        public const UInt16 SpareTempAlarm = 385;
        /// <summary> iBUILD_DATA_DEAD_ID  </summary>	
        public const UInt16 Dead = 386;
        /// <summary> iBUILD_DATA_CULLED_ID </summary>	
        public const UInt16 Culled = 387;

        /// <summary>
        /// This is numbered right after Culled (387), in sequence with the constants above. Only
        /// the numeric value ties it to the controller's data, so the value must stay as it is.
        /// </summary>
        public const UInt16 FactorySpareTempSensor = 388;
        /// <summary>
        /// The value 389 continues the run straight after FactorySpareTempSensor, and
        /// BirdWeigherInstalled follows at 390.
        /// </summary>
        public const UInt16 ConsumedSince = 389;
        /// <summary> iBUILD_DATA_BIRDWEIGHER_INSTALLED_ID </summary>	
        public const UInt16 BirdWeigherInstalled = 390;
        /// <summary> iBUILD_DATA_SELECTED_PROGRAM_ID </summary>	
        public const UInt16 SelectedProgramNumber = 391;
        /// <summary> iBUILD_DATA_ACTIVATE_SELECTED_PROGRAM_ID </summary>	
        public const UInt16 ActivateSelectedProgram = 392;
        /// <summary> iBUILD_DATA_SAVE_PROGRAM_NUMBER_ID </summary>	
        public const UInt16 SaveProgramNumber = 393;
        /// <summary> iBUILD_DATA_SAVE_PROGRAM_NAME_ID </summary>	
        public const UInt16 SaveProgramName = 394;
        /// <summary> iBUILD_DATA_ACTIVATE_SAVE_PROGRAM_ID </summary>	
        public const UInt16 ActivateSaveProgram = 395;
        /// <summary> iBUILD_DATA_DELETE_SELECTED_PROGRAM_ID </summary>	
        public const UInt16 DeleteSelectedProgram = 396;
        /// <summary> iBUILD_DATA_ACTIVATE_YESTERDAY_ID </summary>	
        public const UInt16 ActivateYesterday = 397;
        /// <summary> iBUILD_DATA_LOCK_IN_TUNNEL_ID </summary>	
        public const UInt16 LockInTunnel = 398;
        /// <summary> iBUILD_DATA_NUMBER_OF_INTERNAL_ID </summary>	
        public const UInt16 NumberOfInternal = 399;	// Number of internal Elements (like values)
        /// <summary> iBUILD_DATA_TIME_NOTICED_ID </summary>	
        public const UInt16 TimeNoticed = 400;	// Solved Timestamp
        /// <summary> iBUILD_DATA_TIME_SOLVED_ID </summary>	
        public const UInt16 TimeSolved = 401;	// Solved Timestamp
        /// <summary> iBUILD_DATA_SET_ID </summary>	
        public const UInt16 Set = 402;
        /// <summary> iBUILD_DATA_TYPE_ID </summary>	
        public const UInt16 Type = 403;
        /// <summary> iBUILD_DATA_SAMPLER_ID </summary>	
        public const UInt16 Sampler = 404;
        /// <summary> iBUILD_DATA_READER_ID </summary>	
        public const UInt16 Reader = 405;
        /// <summary> iBUILD_DATA_RECOVERABLE_ID </summary>	
        public const UInt16 Recoverable = 406;
        /// <summary> iBUILD_DATA_OFF_FOR_INIT_ID </summary>	
        public const UInt16 OffForInit = 407;	// Off-For, initial value
        /// <summary> iBUILD_DATA_SOURCE_ID </summary>	
        public const UInt16 Source = 408;
        /// <summary> iBUILD_DATA_UI_VERSION_ID </summary>	
        public const UInt16 UIVersion = 409;
        /// <summary> iBUILD_DATA_IMAGE_VERSION_ID </summary>	
        public const UInt16 ImageVersion = 410;
        /// <summary> iBUILD_DATA_READ_ONLY_ID </summary>	
        public const UInt16 ReadOnly = 411;
        /// <summary> iBUILD_DATA_SORT_CURVE </summary>	
        public const UInt16 SortCurve = 412;
        /// <summary> iBUILD_DATA_PROGRAMS_ID </summary>	
        public const UInt16 Programs = 413;
        /// <summary> iBUILD_DATA_PROGRAM_INFO_ID </summary>	
        public const UInt16 ProgramInfo = 414;
        /// <summary> iBUILD_DATA_CURRENT_PROGRAM_ID </summary>	
        public const UInt16 CurrentProgram = 415;
        /// <summary> iBUILD_DATA_LAST_ACTIVATED_PROGRAM_ID </summary>	
        public const UInt16 LastActivatedProgram = 416;
        /// <summary> iBUILD_DATA_OFFSET_ID </summary>	
        public const UInt16 Offset = 417;
        /// <summary> iBUILD_DATA_SETUP_KEY_ID </summary>
        public const UInt16 SetupKey = 418;
        /// <summary> iBUILD_DATA_SETUP_KEY_AVAILABLE_ID </summary>
        public const UInt16 SetupKeyAvailable = 419;

        /// <summary> iBUILD_DATA_ALTERNATE_MV_FANS_ID  </summary>
        public const UInt16 Alternate_MV_Fans = 420;
        /// <summary>
        /// From here to 827, the identifiers run in an unbroken sequence from 421 to 434. Inserting
        /// or reordering names has no effect, but changing any value shifts which element the app
        /// addresses.
        /// </summary>
        public const UInt16 SetupKeyCopyFrom = 421;
        /// <summary>
        /// Sequential with SetupKeyCopyFrom. The copy-from and copy-to pair are separate
        /// identifiers and must not share a value.
        /// </summary>
        public const UInt16 SetupKeyCopyTo = 422;
        /// <summary>
        /// The value 423 continues the setup-key group that starts at SetupKey (418).
        /// </summary>
        public const UInt16 SetupKeyRestoreAllowed = 423;
        /// <summary>
        /// The value 424 starts a pair with ProgramType (425).
        /// </summary>
        public const UInt16 ProgramDevice = 424;
        /// <summary>
        /// Paired with ProgramDevice; the value is 425.
        /// </summary>
        public const UInt16 ProgramType = 425;
        /// <summary>
        /// The value 426 is kept distinct from SidewallInlet (98), TunnelInlet (114) and the other
        /// inlet identifiers, so each inlet type is addressed separately.
        /// </summary>
        public const UInt16 CeilingInlet = 426;
        /// <summary>
        /// The attic identifiers are spread over 427, 428, 432 and 434, not grouped together, so
        /// each one has to be checked by its number.
        /// </summary>
        public const UInt16 AtticModeSelection = 427;
        /// <summary>
        /// The value is 428. AtticCombinedMode uses 434, so the two modes are not adjacent.
        /// </summary>
        public const UInt16 AtticSeparatedMode = 428;
        /// <summary>
        /// The value is 429, next to FactoryCeilingInlet (430). These Factory* identifiers are
        /// separate from the non-factory ones with similar names.
        /// </summary>
        public const UInt16 FactoryCombinedInlet = 429;
        /// <summary>
        /// The value 430 pairs with CeilingInlet (426) as its factory counterpart.
        /// </summary>
        public const UInt16 FactoryCeilingInlet = 430;
        /// <summary>
        /// The value is 431.
        /// </summary>
        public const UInt16 Scan = 431;
        /// <summary>
        /// The value is 432.
        /// </summary>
        public const UInt16 AtticControl = 432;
        /// <summary>
        /// The value is 433.
        /// </summary>
        public const UInt16 ControlledBy = 433;
        /// <summary>
        /// This closes the 421–434 run. SidewallInletAssist follows at 435.
        /// </summary>
        public const UInt16 AtticCombinedMode = 434;

        /// <summary> iBUILD_DATA_SIDEWALL_INLET_ASSIST_ID </summary>	
        public const UInt16 SidewallInletAssist = 435;
        /// <summary> iBUILD_DATA_TUNNEL_INLET_ASSIST_ID </summary>	
        public const UInt16 TunnelInlet_Assist = 436;
        /// <summary> iBUILD_DATA_DAMPER_DOOR_ASSIST_ID </summary>	
        public const UInt16 DamperDoorAssist = 437;

        /// <summary>
        /// The value 438 resumes numbering right after DamperDoorAssist (437).
        /// </summary>
        public const UInt16 FactoryAttic = 438;
        /// <summary>
        /// The value is 439. It is distinct from FeederWinPosition (150) and FeederWindow (75).
        /// </summary>
        public const UInt16 FeederWindowStatus = 439;
        /// <summary>
        /// The value is 440.
        /// </summary>
        public const UInt16 InternalSchedule = 440;
        /// <summary>
        /// The value 441 sits just before HeatersNotInAssist at 442.
        /// </summary>
        public const UInt16 ScaleDevice = 441;
        /// <summary> iBUILD_DATA_HEATERS_NOT_IN_ASSIST_ID </summary>	
        public const UInt16 HeatersNotInAssist = 442;
        /// <summary> iBUILD_DATA_DAMPER_DOOR_INLET_ID </summary>	
        public const UInt16 DamperDoorInlet = 443;

        /// <summary> iBUILD_DATA_MAIN_DOOR_INLET_ID </summary>	
        public const UInt16 MainDoorInlet = 444;
        /// <summary> iBUILD_DATA_FACTORY_DAMPER_DOOR_INLET_ID </summary>	
        public const UInt16 FactoryDamperDoorInlet = 445;
        /// <summary> iBUILD_DATA_FACTORY_MAIN_DOOR_INLET_ID </summary>	
        public const UInt16 FactoryMainDoorInlet = 446;
        /// <summary> iBUILD_DATA_FACTORY_AUX_TEMP_ID </summary>	
        public const UInt16 FactoryAuxTemp = 447;
        /// <summary> iBUILD_DATA_AUX_TEMP_SENSOR_ID </summary>	
        public const UInt16 AuxTempSensor = 448;

        /// <summary> iBUILD_DATA_FACTORY_WEIGHING_ID </summary>	
        public const UInt16 FactoryScale = 449;
        /// <summary> iBUILD_DATA_BIRDWEIGER_ID </summary>	
        public const UInt16 BirdWeigher = 450;
        /// <summary> iBUILD_DATA_SCALE_ALGORITHM_ID </summary>	
        public const UInt16 ScaleAlgorithm = 451;
        /// <summary> iBUILD_DATA_BIRD_GROWTH_ID  </summary>	
        public const UInt16 BirdGrowth = 452;
        /// <summary> iBUILD_DATA_BIRD_NUMBER_ID </summary>	
        public const UInt16 BirdNumber = 453;
        /// <summary> iBUILD_DATA_BIRD_UNIFORMITY_ID  </summary>	
        public const UInt16 BirdUniformity = 454;
        /// <summary> iBUILD_DATA_BIRD_COVARIANCE_ID  </summary>	
        public const UInt16 BirdCovariance = 455;
        /// <summary> iBUILD_DATA_BIRD_WEIGHT_ID  </summary>	
        public const UInt16 BirdWeight = 456;
        /// <summary> iBUILD_DATA_STANDARD_WEIGHT_ID  </summary>	
        public const UInt16 StandardWeight = 457;
        /// <summary> iBUILD_DATA_AGE_ID  </summary>	
        public const UInt16 Age = 458;
        /// <summary> iBUILD_DATA_CURVE_STANDARD_WEIGHT_ID </summary>	
        public const UInt16 CurveStandardWeight = 459;
        /// <summary> iBUILD_DATA_UNIFORMITY_10_OR_15_ID </summary>	
        public const UInt16 Uniformity10or15 = 460;
        /// <summary> iBUILD_DATA_FLOCK_NUMBER_ID </summary>	
        public const UInt16 FlockNumber = 461;
        /// <summary> iBUILD_DATA_INITIAL_WEIGHT_ID </summary>	
        public const UInt16 InitialWeight = 462;
        /// <summary> iBUILD_DATA_CURVE_STANDARD_WEIGHT_WEEKS_ID </summary>
        public const UInt16 CurveStandardWeightWeeks = 463;
        /// <summary> iBUILD_DATA_SETUP_DAY_ID </summary>
        public const UInt16 SetupDay = 464;
        /// <summary> iBUILD_DATA_DELIVERY_DAY_ID </summary>
        public const UInt16 DeliveryDay = 465;
        /// <summary> iBUILD_DATA_SETUP_AGREED_ID </summary>
        public const UInt16 SetupAgreed = 466;
        /// <summary> iBUILD_DATA_DELIVERY_AGREED_ID </summary>
        public const UInt16 DeliveryAgreed = 467;
        /// <summary> iBUILD_DATA_DELIVERY_WEIGHT_ID </summary>
        public const UInt16 DeliveryWeight = 468;
        /// <summary> iBUILD_DATA_WEIGHT_HISTORY_DAY_ID </summary>	
        public const UInt16 WeightHistory_day = 469;
        /// <summary> iBUILD_DATA_WEIGHT_HISTORY_WEEK_ID </summary>	
        public const UInt16 WeightHistory_week = 470;
        /// <summary> iBUILD_DATA_TGAP_TIME_ID </summary>	
        public const UInt16 TGapTime = 471;
        /// <summary> iBUILD_DATA_TGAP_ID </summary>	
        public const UInt16 TGap = 472;
        /// <summary> iBUILD_DATA_SLAUGHTER_WEIGHT_ID </summary>	
        public const UInt16 SlaughterWeight = 473;
        /// <summary> iBUILD_DATA_SLAUGHTER_FACTOR_ID </summary>	
        public const UInt16 SlaughterFactor = 474;
        /// <summary> iBUILD_DATA_CALIBRATE_ID </summary>	
        public const UInt16 Calibrate = 475;
        /// <summary> iBUILD_DATA_NUMBER_OF_POINTS_ID  </summary>	
        public const UInt16 NumberOfPoints = 476;
        /// <summary> iBUILD_DATA_REVISION_NR_ID </summary>	
        public const UInt16 RevisionNr = 477;   // Used in BirdWeigher folder
        /// <summary> iBUILD_DATA_NR_AUX_IN_ID </summary>	
        public const UInt16 NrAuxilaryIn = 478;
        /// <summary> iBUILD_DATA_TEMP_SENSOR_HISTORY_ID  </summary>	
        public const UInt16 TempSensor_History = 479;
        /// <summary> iBUILD_DATA_AUX_SENSOR_HISTORY_ID  </summary>	
        public const UInt16 AuxSensor_History = 480;
        /// <summary> iBUILD_DATA_SCF_FIRST_DAY_ID  </summary>	
        public const UInt16 Scf_First_Day = 481;   // Used for SCF (Shrink Certficiate File)
        /// <summary> iBUILD_DATA_SCF_DELIVERY_ID  </summary>	
        public const UInt16 Scf_Delivery = 482;    // Used for SCF (Shrink Certficiate File)
        /// <summary> iBUILD_DATA_NUMBER_OF_ANIMALS_ID </summary>	
        public const UInt16 NumberOfAnimals = 483;
        /// <summary> iBUILD_DATA_CUMULATIVE_FEED_ID </summary>	
        public const UInt16 CummulativeFeed = 484;
        /// <summary> iBUILD_DATA_CUMULATIVE_WATER_ID </summary>	
        public const UInt16 CummulativeWater = 485;      // Used for Weight Day Log	
        /// <summary> iBUILD_DATA_TIMERON_OFFSET_ID </summary>	
        public const UInt16 TimerOn_Offset = 486;  // Timer on time delta value (milliseconds)	
        /// <summary> iBUILD_DATA_TIMEROFF_OFFSET_ID </summary>	
        public const UInt16 TimerOff_Offset = 487;  // Timer off time delta value (milliseconds)	
        /// <summary> iBUILD_DATA_CONTROL_TEMP_ID </summary>	
        public const UInt16 Control_Temp = 488;   // Temp user for vent control	
        /// <summary> iBUILD_DATA_CORE_MONITOR_ID </summary>	
        public const UInt16 CoreMonitor = 489;    // UsBMuard Core Monitor.	
        /// <summary>
        /// The value 490 follows CoreMonitor (489). The USB counters that come next (491–498) run
        /// on from here.
        /// </summary>
        public const UInt16 UsbGuard = 490;    // UsBMuard Monitor.	
        /// <summary> iBUILD_DATA_NO_PORT_RESETS_ID </summary>	
        public const UInt16 No_port_resets = 491;
        /// <summary> iBUILD_DATA_NO_DATA_TRANSFER_ID </summary>	
        public const UInt16 No_data_transfer = 492;
        /// <summary> iBUILD_DATA_PORT_REMOVED_CNT_ID </summary>	
        public const UInt16 Port_removed_cnt = 493;
        /// <summary> iBUILD_DATA_HUB_RESET_CNT_ID </summary>	
        public const UInt16 Hub_reset_cnt = 494;
        /// <summary> iBUILD_DATA_POWER_CYCLE_CNT_ID </summary>	
        public const UInt16 Power_cycle_cnt = 495;
        /// <summary> iBUILD_DATA_DO_POWERCYCLE_ID </summary>	
        public const UInt16 Do_powercycle = 496;
        /// <summary> iBUILD_DATA_SILENT_RESET_ID </summary>	
        public const UInt16 SilentReset = 497;
        /// <summary> iBUILD_DATA_LAST_POWER_CYCLE_HOUR_ID </summary>	
        public const UInt16 LastPowerCyclehour = 498;
		/// <summary> iBUILD_DATA_SIDEWALL_ASSIST_DELAY_ID </summary>	
        public const UInt16 SidewallAssistDelayTime = 512;	// Sidewall Assist Delay = 512
        
        /// <summary> iBUILD_DATA_USER_LEVELS_ID </summary>	
        public const UInt16 UserLevels = 513;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_ID </summary>	
        public const UInt16 UserLevels_CurUser = 514;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_ADMIN_NAME_ID </summary>	
        public const UInt16 UserLevels_AdminName = 515;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_ADMIN_PASSWORD_ID </summary>	
        public const UInt16 UserLevels_AdminPassword = 516;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUST1_NAME_ID </summary>	
        public const UInt16 UserLevels_Cust1Name = 517;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUST1_PASSWORD_ID </summary>	
        public const UInt16 UserLevels_Cust1Password = 518;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUST2_NAME_ID </summary>	
        public const UInt16 UserLevels_Cust2Name = 519;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUST2_PASSWORD_ID </summary>	
        public const UInt16 UserLevels_Cust2Password = 520;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_SCREENS_ID </summary>	
        public const UInt16 UserLevels_Screens = 521;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_RESET_ID </summary>	
        public const UInt16 UserLevels_Reset = 522;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_VENT_ID </summary>	
        public const UInt16 UserLevels_CurVentSettings = 523;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_OUTPUTS_ID </summary>	
        public const UInt16 UserLevels_CurOutputsTemp = 524;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_CLOCKS_ID </summary>	
        public const UInt16 UserLevels_CurClocks = 525;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_HISTORY_ID </summary>	
        public const UInt16 UserLevels_CurHistory = 526;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_CURVES_ID </summary>	
        public const UInt16 UserLevels_CurCurves = 527;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_MANAGEMENT_ID </summary>	
        public const UInt16 UserLevels_CurManagement = 528;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_PROGRAMS_ID </summary>	
        public const UInt16 UserLevels_CurPrograms = 529;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_SETUP_ID </summary>	
        public const UInt16 UserLevels_CurSetup = 530;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_VENT_ID </summary>	
        public const UInt16 UserLevels_User1VentSettings = 531;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_OUTPUTS_ID </summary>	
        public const UInt16 UserLevels_User1OutputsTemp = 532;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CLOCKS_ID </summary>	
        public const UInt16 UserLevels_User1Clocks = 533;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_HISTORY_ID </summary>	
        public const UInt16 UserLevels_User1History = 534;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CURVES_ID </summary>	
        public const UInt16 UserLevels_User1Curves = 535;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_MANAGEMENT_ID </summary>	
        public const UInt16 UserLevels_User1Management = 536;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_PROGRAMS_ID </summary>	
        public const UInt16 UserLevels_User1Programs = 537;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_SETUP_ID </summary>	
        public const UInt16 UserLevels_User1Setup = 538;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_VENT_ID </summary>	
        public const UInt16 UserLevels_User2VentSettings = 539;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_OUTPUTS_ID </summary>	
        public const UInt16 UserLevels_User2OutputsTemp = 540;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_CLOCKS_ID </summary>	
        public const UInt16 UserLevels_User2Clocks = 541;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_HISTORY_ID </summary>	
        public const UInt16 UserLevels_User2History = 542;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_CURVES_ID </summary>	
        public const UInt16 UserLevels_User2Curves = 543;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_MANAGEMENT_ID </summary>	
        public const UInt16 UserLevels_User2Management = 544;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_PROGRAMS_ID </summary>	
        public const UInt16 UserLevels_User2Programs = 545;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_SETUP_ID </summary>	
        public const UInt16 UserLevels_User2Setup = 546;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_CUR_ALARMS_ID </summary>	
        public const UInt16 UserLevels_CurAlarms = 547;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_ALARMS_ID </summary>	
        public const UInt16 UserLevels_User1Alarms = 548;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_USER_CUST1_ALARMS_ID </summary>	
        public const UInt16 UserLevels_User2Alarms = 549;	        
        /// <summary> iBUILD_DATA_CURRENT_BENDPOINT_ID </summary>	
        public const UInt16 CurrentBendpoint = 550;	        
        /// <summary> iBUILD_DATA_USER_LEVELS_TIMEOUT_ID </summary>	
        public const UInt16 UserLevels_Timeout = 551;
        /// <summary>
        /// From here to 1278, identifiers are numbered one after another, starting at 552 straight
        /// after UserLevels_Timeout (551). The single exception is 585, which is skipped. Each
        /// value must match the controller's element.
        /// </summary>
        public const UInt16 POTSensor = 552;
        /// <summary>
        /// The value 553 follows POTSensor, and it is a different identifier from FactoryPOT (62).
        /// </summary>
        public const UInt16 POTValue = 553;
        /// <summary>
        /// The value is 554, paired with FullClosePOT (555).
        /// </summary>
        public const UInt16 FullOpenPOT = 554;
        /// <summary>
        /// The value is 555.
        /// </summary>
        public const UInt16 FullClosePOT = 555;
        /// <summary>
        /// The value 556 sits alongside EnabledInPower (147) and EnabledInTunnel (148) but is not
        /// adjacent to them.
        /// </summary>
        public const UInt16 EnabledInNatural = 556;
        /// <summary>
        /// The value 557 is distinct from CO2Sensor (99) and FactoryCO2 (564).
        /// </summary>
        public const UInt16 CO2Value = 557;
        /// <summary>
        /// The value 558 is distinct from FactoryMainCurtain (60).
        /// </summary>
        public const UInt16 MainCurtain = 558;
        /// <summary>
        /// The value 559 is distinct from FullMovement (151) and DesiredFullMovement (560).
        /// </summary>
        public const UInt16 DesiredFirstMovement = 559;
        public const UInt16 DesiredFullMovement = 560;
        public const UInt16 TimeBetweenMovements = 561;
        public const UInt16 RateOfMovements = 562;
        public const UInt16 LastSavedProgram = 563;
        /// <summary>
        /// The value 564 is the factory counterpart to the CO2 identifiers at 99 and 557.
        /// </summary>
        public const UInt16 FactoryCO2 = 564;
        public const UInt16 Increment = 565;
        /// <summary>
        /// The backup group runs from 566 to 569. It mirrors the setup-key group (419, 421, 422,
        /// 423) but uses its own numbers.
        /// </summary>
        public const UInt16 BackupAllowed = 566;
        public const UInt16 Backup = 567;
        public const UInt16 BackupCopyFrom = 568;
        public const UInt16 BackupCopyTo = 569;
        /// <summary>
        /// The value is 570.
        /// </summary>
        public const UInt16 ValidateRelays = 570;
        public const UInt16 SystemControlState = 571;
        /// <summary>
        /// The drinker and PDS identifiers run from 572 to 612, with the single gap at 585.
        /// </summary>
        public const UInt16 FactoryDrinkerPressure = 572;
        public const UInt16 FactoryPDSAirPressure = 573;
        public const UInt16 FactoryDrinkerTempSensor = 574;
        public const UInt16 DrinkerPressureSensor = 575;
        public const UInt16 DrinkerPressureValue = 576;
        public const UInt16 DrinkerTempSensor = 577;
        public const UInt16 DrinkerTempSensor_History = 578;
        public const UInt16 PDSRegulatorValue = 579;
        public const UInt16 PDSControl = 580;
        public const UInt16 PDSAirPressureSensor = 581;
        public const UInt16 PDSAirPressureValue = 582;
        public const UInt16 SetpointDrinkerTemperature = 583;
        /// <summary>
        /// The value is 584. The next identifier, FactoryPDSFlushingClock, jumps to 586, so slot
        /// 585 stays unassigned here.
        /// </summary>
        public const UInt16 FactoryPDSRegulator = 584;
        /// <summary>
        /// The value 586 follows the gap at 585. Keep the gap unless the controller defines that
        /// identifier.
        /// </summary>
        public const UInt16 FactoryPDSFlushingClock = 586;
        public const UInt16 PDSFlushingClock = 587;
        /// <summary>
        /// The name stands as written; only the value 588 matters for addressing.
        /// </summary>
        public const UInt16 DrinkverFlushingValue = 588;
        /// <summary>
        /// The value 589 pairs with RelayEnd (590).
        /// </summary>
        public const UInt16 RelayStart = 589;
        public const UInt16 RelayEnd = 590;
        public const UInt16 PDSWaterPressureAlarm = 591;
        public const UInt16 ClockDays = 592;
        public const UInt16 ClockWeek = 593;
        public const UInt16 PauseTime = 594;
        public const UInt16 CurrentWeek = 595;
        public const UInt16 NumberOfLines = 596;
        public const UInt16 OutputsEnabled = 597;
        public const UInt16 TotalRunFor = 598;
        public const UInt16 CurrentOutput = 599;
        public const UInt16 IncreasePressure = 600;
        public const UInt16 DecreasePressure = 601;
        public const UInt16 CurvePDSFlushingClock = 602;
        public const UInt16 CurvePDSRegulator = 603;
        public const UInt16 UpdateDone = 604;
        public const UInt16 DisableTime = 605;
        /// <summary>
        /// The water and air pressure alarm limits run from 606 to 614. Each Min/Max pair is
        /// followed by its Delay identifier.
        /// </summary>
        public const UInt16 MinWaterPressure = 606;
        public const UInt16 MinWaterPressureDelay = 607;
        public const UInt16 MaxWaterPressure = 608;
        public const UInt16 MaxWaterPressureDelay = 609;
        public const UInt16 MaxAirPressure = 610;
        public const UInt16 MaxAirPressureDelay = 611;
        public const UInt16 PDSAirPressureAlarm = 612;
        public const UInt16 MinAirPressure = 613;
        public const UInt16 MinAirPressureDelay = 614;
        public const UInt16 CurveWaterFlow = 615;
        /// <summary>
        /// The value 616 is distinct from MinWaterPressure (606) and MinAirPressure (613).
        /// </summary>
        public const UInt16 MinPressure = 616;
        public const UInt16 MaxPressure = 617;
        public const UInt16 CurveWaterPressure = 618;
        public const UInt16 DisabledByLightClock = 619;
        public const UInt16 DisabledByFlushClock = 620;
        public const UInt16 FlushOnTempEnabled = 621;
        public const UInt16 FlushingOnTemp = 622;
        public const UInt16 AveragePressure = 623;
        public const UInt16 PressureSensorRef = 624;
        /// <summary>
        /// The unit identifiers at 625–627 continue the Unit* set that otherwise sits at 19–24.
        /// </summary>
        public const UInt16 UnitWaterPressure = 625;
        public const UInt16 UnitBirdWeight = 626;
        public const UInt16 UnitWaterFlowRate = 627;
        public const UInt16 Sprinkler = 628;
        public const UInt16 SprinklerSequence = 629;
        public const UInt16 FactorySprinkler = 630;
        public const UInt16 SprinklerWaterTimer = 631;
        public const UInt16 RelaySequence = 632;
        public const UInt16 SprinklerFlush = 633;
        public const UInt16 MinWaterTemp = 634;
        public const UInt16 MinWaterTempDelay = 635;
        public const UInt16 MaxWaterTemp = 636;
        public const UInt16 MaxWaterTempDelay = 637;
        public const UInt16 PDSWaterTempAlarm = 638;
        /// <summary>
        /// The value is 639.
        /// </summary>
        public const UInt16 ScreenPosition = 639;
        public const UInt16 RelayCount = 640;
        public const UInt16 AtticSPEnabled = 641;
        public const UInt16 AtticSPTemp = 642;
        public const UInt16 TimeMinOn = 643;
        /// <summary>
        /// The male and female clocks run from 644 to 657: the operating clocks first, then their
        /// Factory* counterparts in the same order, seven apart.
        /// </summary>
        public const UInt16 MaleFeedClock = 644;
        public const UInt16 FemaleFeedClock = 645;
        public const UInt16 MaleWaterClock = 646;
        public const UInt16 FemaleWaterClock = 647;
        public const UInt16 FeedWinchClock = 648;
        public const UInt16 WeighFillClock = 649;
        public const UInt16 FeederFillClock = 650;
        /// <summary>
        /// The value 651 lies seven above MaleFeedClock (644), which holds for each pair up to
        /// FactoryFeederFillClock (657) and FeederFillClock (650).
        /// </summary>
        public const UInt16 FactoryMaleFeedClock = 651;
        public const UInt16 FactoryFemaleFeedClock = 652;
        public const UInt16 FactoryMaleWaterClock = 653;
        public const UInt16 FactoryFemaleWaterClock = 654;
        public const UInt16 FactoryFeedWinchClock = 655;
        public const UInt16 FactoryWeighFillClock = 656;
        public const UInt16 FactoryFeederFillClock = 657;
        public const UInt16 FactoryEggCounter = 658;
        public const UInt16 FactoryEggRoomTempSensor = 659;
        public const UInt16 FactoryEggRoomRHSensor = 660;
        public const UInt16 FactoryLoadCell = 661;
        public const UInt16 FactoryEggRoomControl = 662;
        /// <summary>
        /// The Stop* identifiers (663–669) list the clocks in a different order from 644–650, so
        /// each pair has to be matched by name, not by offset.
        /// </summary>
        public const UInt16 StopFemaleFeedClock = 663;
        public const UInt16 StopMaleFeedClock = 664;
        public const UInt16 StopFemaleWaterClock = 665;
        public const UInt16 StopMaleWaterClock = 666;
        public const UInt16 StopFeedWinchClock = 667;
        public const UInt16 StopFeederFillClock = 668;
        public const UInt16 StopWeighFillClock = 669;
        public const UInt16 EggRoomControl = 670;
        public const UInt16 FactoryEggRoomRH = 671;
        public const UInt16 EggRoomRHSensor = 672;
        public const UInt16 EggRoomTempSensorPair = 673;
        public const UInt16 FactoryEggRoomTemp = 674;
        public const UInt16 EggRoomAverageTemp = 675;
        public const UInt16 EggCounter = 676;
        public const UInt16 CountWhenCollectorOn = 677;
        public const UInt16 IsFemaleFeedClock = 678;
        public const UInt16 IsFemaleWaterClock = 679;
        /// <summary>
        /// The *Index identifiers at 680–684 are separate from the generic Index (158).
        /// </summary>
        public const UInt16 FeedClockIndex = 680;
        public const UInt16 FeederFillClockIndex = 681;
        public const UInt16 WeighFillClockIndex = 682;
        public const UInt16 WaterClockIndex = 683;
        public const UInt16 FeedWinchClockIndex = 684;
        public const UInt16 FeedingSystem = 685;
        public const UInt16 FactoryFeedingSystem = 686;
        public const UInt16 EggCounterSwitch = 687;
        public const UInt16 FactoryEggCounterSwitch = 688;
        public const UInt16 HistoryWeek = 689;
        public const UInt16 LoadCell = 690;
        public const UInt16 LoadCellValue = 691;
        public const UInt16 MechanicalScale = 692;
        public const UInt16 FactoryMechanicalScale = 693;
        public const UInt16 FeedClockType = 694;
        public const UInt16 WaterClockType = 695;
        public const UInt16 SetpointRH = 696;
        /// <summary>
        /// The value is 697, distinct from HistoryWeek (689) and CurrentWeek (595).
        /// </summary>
        public const UInt16 Week = 697;
        public const UInt16 PickedUpWeek = 698;
        public const UInt16 RHOn = 699;
        /// <summary>
        /// The value is 700. The login pair follows at 701 and 702.
        /// </summary>
        public const UInt16 RemoteClient = 700;
        /// <summary>
        /// The value is 701, paired with LoginResult (702).
        /// </summary>
        public const UInt16 LoginRequest = 701;
        public const UInt16 LoginResult = 702;
        public const UInt16 EggProduction = 703;
        public const UInt16 Hatching = 704;
        public const UInt16 DoubleYolk = 705;
        public const UInt16 EggManagement = 706;
        public const UInt16 PickedUpHatching = 707;
        public const UInt16 PickedUpDoubleYolk = 708;
        public const UInt16 EggRoomTemperatureMonitor = 709;
        public const UInt16 RelTemperature = 710;
        public const UInt16 CalculatePerWeight = 711;
        public const UInt16 CollectedEggs = 712;
        public const UInt16 FloorEggs = 713;
        public const UInt16 HatchingPerAnimal = 714;
        public const UInt16 CulledPerAnimal = 715;
        public const UInt16 DoubleYolkPerAnimal = 716;
        public const UInt16 AccumulatedPerAnimal = 717;
        public const UInt16 HatchingPerWeight = 718;
        public const UInt16 CulledPerWeight = 719;
        public const UInt16 DoubleYolkPerWeight = 720;
        public const UInt16 AccumulatedPerWeight = 721;
        /// <summary>
        /// The relative and absolute RH limits run from 722 to 725. They mirror RelMinTemp,
        /// RelMaxTemp, AbsMinTemp and AbsMaxTemp, which sit at 306 and 327–329.
        /// </summary>
        public const UInt16 RelMinRH = 722;
        public const UInt16 RelMaxRH = 723;
        public const UInt16 AbsMinRH = 724;
        public const UInt16 AbsMaxRH = 725;
        public const UInt16 EggRoomRHSensorMonitor = 726;
        public const UInt16 BinCapacity = 727;
        public const UInt16 UseFillPreset = 728;
        public const UInt16 FillPreset = 729;
        public const UInt16 ResetThePreset = 730;
        public const UInt16 FillAmountToday = 731;
        public const UInt16 AutoResetPreset = 732;
        public const UInt16 AutoResetPresetTOD = 733;
        public const UInt16 AssignedToFeedingSystem = 734;
        public const UInt16 FillClockAutoResetClient = 735;
        public const UInt16 FillAmountForWeek = 736;
        public const UInt16 PresetForWeek = 737;
        public const UInt16 PrefillNextDay = 738;
        public const UInt16 PresetMet = 739;
        public const UInt16 Unit = 740;
        public const UInt16 BinManagement = 741;
        public const UInt16 OnByFeeding = 742;
        public const UInt16 ExtraRuntime = 743;
        public const UInt16 NumberOfFans = 744;
        public const UInt16 TunnelFanFeedingAssist = 745;
        public const UInt16 UseTemperatureControl = 746;
        public const UInt16 Gender = 747;
        public const UInt16 FactoryBins = 748;
        public const UInt16 MechScalesFeedManagement = 749;
        public const UInt16 MechScaleFeedDayLog = 750;
        public const UInt16 LoadCellFeedManagement = 751;
        public const UInt16 LoadCellFeedDayLog = 752;
        public const UInt16 LoadCellAdjustedValue = 753;
        public const UInt16 EggRoomRHDayLog = 754;
        public const UInt16 EggRoomTemperatureDayLog = 755;
        public const UInt16 StopFeedWhenPresetMet = 756;
        public const UInt16 EggBeltManagement = 757;
        public const UInt16 EggCounterDevice = 758;
        public const UInt16 MalesSpiked = 759;
        public const UInt16 RunOnType = 760;
        public const UInt16 RHOff = 761;
        public const UInt16 ScaleType = 762;
        public const UInt16 ScaleIndex = 763;
        /// <summary>
        /// The preset reset date is split across four consecutive identifiers, 764 to 767.
        /// </summary>
        public const UInt16 PresetResetTOD = 764;
        public const UInt16 PresetResetDay = 765;
        public const UInt16 PresetResetMonth = 766;
        public const UInt16 PresetResetYear = 767;
        public const UInt16 EggCounterManagement = 768;
        /// <summary>
        /// The NH3 identifiers run from 769 to 773. MinNH3 and MaxNH3 come later, at 819 and 820.
        /// </summary>
        public const UInt16 NH3Sensor = 769;
        public const UInt16 NH3Value = 770;
        public const UInt16 FactoryNH3Sensor = 771;
        public const UInt16 NH3Monitor = 772;
        public const UInt16 MaxNH3AlarmEnabled = 773;
        public const UInt16 Broadcaster = 774;
        public const UInt16 Input = 775;
        public const UInt16 TimerProgress = 776;
        public const UInt16 FanStartupTime = 777;
        public const UInt16 EggRoomSensor_History = 778;
        public const UInt16 MinVentCalculator = 779;
        public const UInt16 HeatRemoval = 780;
        public const UInt16 MoistureRemoval = 781;
        public const UInt16 Airflow = 782;
        public const UInt16 AirflowCorrected = 783;
        public const UInt16 OutsideRHSensor = 784;
        public const UInt16 FactoryOutsideRH = 785;
        public const UInt16 AtmPressure = 786;
        public const UInt16 WeatherStation = 787;
        /// <summary>
        /// The value is 788.
        /// </summary>
        public const UInt16 MobileServer = 788;
        public const UInt16 OutsideRHDayLog = 789;
        public const UInt16 VariableFanManagement = 790;
        public const UInt16 FlushNow = 791;
        public const UInt16 CurrentPresetAmount = 792;
        public const UInt16 FanType = 793;
        /// <summary>
        /// The corrected times at 794 and 795 are separate from TimeOFF (199) and TimeON (200).
        /// </summary>
        public const UInt16 TimeOFFCorrected = 794;
        /// <summary>
        /// This ends the run that started at 552. CT2Id continues straight on at 796.
        /// </summary>
        public const UInt16 TimeONCorrected = 795;

        /// <summary>
        /// The value is 796, and sequential numbering continues from here up to 831.
        /// </summary>
        public const UInt16 CT2Id = 796;
        public const UInt16 UseRuntime = 797;
        public const UInt16 UseFixedInletAnticipation = 798;
        /// <summary>
        /// The value is 799.
        /// </summary>
        public const UInt16 MacAddress = 799;
        public const UInt16 LocalModeOnly = 800;
        public const UInt16 PresetResetToday = 801;
        public const UInt16 HeatOfBirds = 802;
        public const UInt16 Length = 803;
        public const UInt16 Width = 804;
        public const UInt16 Height = 805;
        public const UInt16 BirdType = 806;
        public const UInt16 HouseDimensions = 807;
        public const UInt16 HouseClimate = 808;
        public const UInt16 UnitHeatOverTime = 809;
        public const UInt16 MaxAirflow = 810;
        public const UInt16 EstimateAirflow = 811;
        public const UInt16 UnitAirflow = 812;
        public const UInt16 CurveAirflow = 813;
        public const UInt16 TheoreticalAirspeed = 814;
        public const UInt16 SprinklerManagement = 815;
        public const UInt16 FeedlineMonitor = 816;
        /// <summary>
        /// MinCO2 and MaxCO2 (817, 818) come before MinNH3 and MaxNH3 (819, 820) in the numbering.
        /// </summary>
        public const UInt16 MinCO2 = 817;
        public const UInt16 MaxCO2 = 818;
        public const UInt16 MinNH3 = 819;
        public const UInt16 MaxNH3 = 820;
        public const UInt16 GeneratorMonitor = 821;
        public const UInt16 FactoryGenerator = 822;
        public const UInt16 GeneratorManagement = 823;
        /// <summary>
        /// The value 824 is distinct from WaterFlowAlarm (119) and WaterFlowAlarm_LightClock_Off
        /// (304).
        /// </summary>
        public const UInt16 WaterFlowAlarm_WaterClock_Off = 824;
        public const UInt16 Blocked = 825;
        public const UInt16 LightClockManagement = 826;
        public const UInt16 FeedClockManagement = 827;
        /// <summary>
        /// The value is 828. The factory pair at 828–829 comes before the operating pair at
        /// 830–831.
        /// </summary>
        public const UInt16 FactoryKonaviFemale = 828;
        public const UInt16 FactoryKonaviMale = 829;
        public const UInt16 KonaviFemale = 830;
        /// <summary>
        /// This is the highest sequential identifier. Messages jumps to 30001.
        /// </summary>
        public const UInt16 KonaviMale = 831;
        /// <summary>
        /// Values from here on sit in a separate block far above the sequential identifiers, so new
        /// sequential identifiers can keep counting up from the previous value without reaching it.
        /// The block still fits within UInt16, whose maximum is 65535.
        /// </summary>
        public const UInt16 Messages = 30001;
        /// <summary>
        /// Kept adjacent to Messages so the message-related identifiers stay together in their own
        /// block; renumbering any of them changes what the controller receives.
        /// </summary>
        public const UInt16 DismissMessage = 30002;
        /// <summary>
        /// The last identifier in the message block. A new message-related identifier would take
        /// the next free value after this one, not a value in the sequential range.
        /// </summary>
        public const UInt16 DismissAllMessages = 30003;
    }
}
