/*
 * Alarm states and alarm message codes for the model, held only as enums with no logic. Each
 * member's number comes from its position unless a value is written out.
 */
using System;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Alarms
{
    public enum AlarmStatus
    {
        NoAlarm,
        Pending,
        AlarmActive,
        OffFor,
        Recovered,
        Solved,
        Deleted
    };

    /// <summary>
    /// The members share some names with AlarmStatus but not positions. Recovered is 4 in
    /// AlarmStatus and 3 here, and OffFor is 3 there and 5 here. A plain numeric cast between the
    /// two enums therefore lands on a differently named member.
    /// </summary>
    public enum CT2AlarmStatus
    {
        NoAlarm,
        Alarm,
        Warning,
        Recovered,
        Noticed,
        OffFor
    };

    /// <summary>
    /// NoMessage through GeneratorTestFailed are numbered by position, from 0 to 47. Inserting or
    /// reordering a member there renumbers every member after it.
    /// </summary>
    public enum AlarmMessages
    {
        NoMessage = 0,
        SPFailure,
        SensorFailure,
        Powersensor_mintemp,
        Powersensor_maxtemp,
        Tunnelsensor_mintemp,
        Tunnelsensor_maxtemp,
        Naturalsensor_mintemp,
        Naturalsensor_maxtemp,
        No_sensor_available_tempavg,
        Minimum_static_pressure,
        Maximum_static_pressure,
        RH_Failure,
        MinNRTunnelFans,
        MinFlowDrinker,
        MaxFlowDrinker,
        Min_airspeed,
        Min_airspeed_full_tunnel,
        Max_feed_runtime,
        LowWaterPressure,
        ProgramActivated,
        YesterdaysSettingsActivated,
        SetupKeyRestored,
        SetupKeyFailed,
        SpareTemperatureMin,
        SpareTemperatureMax,
        POTNotResponding,
        POTOutsideLimits,
        MainCurtainNotSetUp,
        MainCurtainNotEnabled,
        POTFirstMovement,
        MinWaterPressureDrinker,
        MaxWaterPressureDrinker,
        MinAirPressureDrinker,
        MaxAirPressureDrinker,
        AlarmRelaysCleared,
        EggRoomRHSensorFailure,
        EggRoomTempSensorFailure,
        EggRoomTempSensorMaxTemp,
        EggRoomTempSensorMinTemp,
        EggRoomRHSensorMinRH,
        EggRoomRHSensorMaxRH,
        AlarmLidSwitchActive,
        PresetNotMet,
        MaxNH3,
        MaxFeedLineRunTime,
        MaxFeedLineIdleTime,
        GeneratorTestFailed,

        /// <summary>
        /// This second block has explicit values starting at 0x00010001, so it cannot collide with
        /// the 0–47 block. Its values do not change when the first block is edited.
        /// </summary>
        Blocked = 0x00010001,
        Unknown = 0x00010002,
        Test = 0x00010003,
        Backup = 0x00010004,
        Factory = 0x00010005,
        IomComm = 0x00010006,
        IomError = 0x00010007,
        Powerup = 0x00010008,
        SWWatchdog = 0x00010009,
        HWWatchdog = 0x0001000A,
        Exception = 0x0001000B,
        IomNotPresent = 0x0001000C,
        HWWatchdogFailure = 0x0001000D,
        BackupRestored = 0x0001000E,
        SettingsConverted = 0x0001000F,
        CoreTemperature = 0x00010010,
        CommTimeout = 0x00010011,
        BackupActivated = 0x00010012
    };
}
