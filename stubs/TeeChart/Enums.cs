// Stands in for Steema TeeChart's enumerations and Utils in namespace Steema.TeeChart (only the values the app uses).
namespace Steema.TeeChart
{
    public enum DateTimeSteps
    {
        FifteenMinutes,
        OneHour,
        TwoHours,
        SixHours
    }

    public enum ScrollModes
    {
        None,
        Vertical
    }

    public enum ZoomDirections
    {
        Both,
        Horizontal
    }

    public enum LegendAlignments
    {
        Left,
        Top,
        Bottom
    }

    public enum LegendStyles
    {
        Auto,
        Series
    }

    public enum AxisLabelStyle
    {
        Auto,
        Text
    }

    public static class Utils
    {
        /// <summary>The step as a date-time axis increment, in days (the unit of DateTime.ToOADate).</summary>
        public static double GetDateTimeStep(DateTimeSteps step)
        {
            switch (step)
            {
                case DateTimeSteps.FifteenMinutes: return 15.0 / (24 * 60);
                case DateTimeSteps.OneHour: return 1.0 / 24;
                case DateTimeSteps.TwoHours: return 2.0 / 24;
                case DateTimeSteps.SixHours: return 6.0 / 24;
                default: throw new System.ArgumentOutOfRangeException(nameof(step));
            }
        }
    }
}
