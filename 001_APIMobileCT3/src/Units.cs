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
        TimeCT2Compat
    }

    /// <summary>
    /// The controller's clock setting (SystemInfo.ClockType). The pages name the 24-hour member in
    /// several ways; each of those names is the same value.
    /// </summary>
    public enum ClockType
    {
        Hour12,
        Hour24,
        Clock24 = Hour24,
        Clock24Hour = Hour24,
        Clock24Hr = Hour24,
        HOURS24 = Hour24,
        Military = Hour24,
        Model24Hours = Hour24,
        Time24hr = Hour24,
        TwentyFourHour = Hour24,
        Type24Hour = Hour24,
        kClock24 = Hour24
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
