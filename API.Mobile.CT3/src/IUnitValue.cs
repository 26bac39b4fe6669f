using System;

namespace API.Mobile.CT3
{
    /// <summary>
    /// A value an editor shows: UnitConverter fills it with the converted value, its format and its
    /// step.
    /// </summary>
    public interface IUnitValue
    {
        event EventHandler ValueChanged;

        double Value { get; set; }

        string FormatString { get; }

        double StepSize { get; }

        void Update(double value, string format, double stepSize);
    }
}
