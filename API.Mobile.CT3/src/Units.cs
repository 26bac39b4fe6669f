global using ClockType = API.Mobile.CT3.UnitConverter.ClockType;

namespace API.Mobile.CT3
{
    /// <summary>
    /// The unit a typed value (DataType) is shown in; SendData converts the shown value back to the
    /// controller's units by it.
    /// </summary>
    public enum UnitType
    {
        Unitless,
        TemperatureUnit,
        PressureUnit,
        WaterPressureUnit,
        SpeedUnit,
        AirflowUnit,
        Percentage,
        TimeCT,
        TimeCT2Compat,
        LengthUnit
    }

    public enum TemperatureUnit
    {
        Fahrenheit,
        Celsius
    }

    public enum PressureUnit
    {
        Pascal,
        InchWaterColumn
    }

    public enum WaterPressureUnit
    {
        CentimeterWaterColumn,
        InchWaterColumn
    }

    public enum SpeedUnit
    {
        MetersPerSecond,
        FeetPerMinute,
        MilesPerHour
    }

    public enum LengthUnit
    {
        Centimeter,
        Inch
    }

    public enum WeightUnit
    {
        Kilogram,
        Pound
    }

    public enum VolumeUnit
    {
        Liter,
        Gallon
    }

    public enum HeatOverTimeUnit
    {
        Watt,
        BTUPerHour
    }

    public enum AirflowUnit
    {
        CMH,
        CFM
    }

    /// <summary>
    /// A CT2 controller has one unit setting that switches every group but temperature, heat and
    /// airflow between metric and imperial.
    /// </summary>
    public enum CT2Unit
    {
        Metric,
        Imperial
    }

    public enum LengthScale
    {
        Centimeter,
        Meter,
        Kilometer
    }
}
