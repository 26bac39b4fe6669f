/*
 * Holds a number with its format string and step size; only the Value setter raises ValueChanged,
 * and only when the number differs.
 */
using System;

namespace API.Mobile.CT3
{
    class UnitValue : IUnitValue
    {
        double _value;
        string _formatString = string.Empty;
        double _stepSize;
        /// <summary>
        /// The empty starting handler keeps Invoke from hitting null when nobody subscribed.
        /// </summary>
        public event EventHandler ValueChanged = new EventHandler((sender, e) => { });

        public double Value
        {
            get => _value;
            set
            {
                if(_value!= value)
                {
                    _value = value;
                    ValueChanged.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string FormatString => _formatString;

        public double StepSize => _stepSize;

        /// <summary>
        /// Writes the field directly, so no ValueChanged fires here.
        /// </summary>
        public void Update(double value, string format, double stepSize)
        {
            _value = value;
            _formatString = format;
            _stepSize = stepSize;
        }
    }
}
