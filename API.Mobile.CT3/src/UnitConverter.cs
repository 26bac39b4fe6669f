/*
 * Converts between the controller's fixed integer units and the units the user has chosen for
 * display. It covers temperature, pressure, water pressure, speed, length, weight, bird weight,
 * volume, heat over time and airflow, plus seconds-of-day times and packed dates. Each quantity
 * keeps its chosen unit in a private static field behind a property, and the conversions read that
 * field at call time (except the volume overloads that take a unit argument), so a value must be
 * converted back under the same unit it was shown in. To-UI overloads taking an IUnitValue push
 * the number, a format string and an edit step into it through Update, and To-System overloads
 * read its Value back. SetupCT2Units switches seven of those unit fields together between a metric
 * and an imperial set.
 */
namespace API.Mobile.CT3
{
    using System;
    using System.Globalization;
    using API.Mobile.CT3.Annotations;
    using API.Mobile.CT3.Resx;

    public static class UnitConverter
    {
        #region Temperature

        /// <summary>
        /// Each display unit pairs a standard .NET numeric format string with an edit step, and
        /// both travel to IUnitValue.Update with the converted number. In every pair in this class
        /// the step is one unit of the last digit the format shows: F1 goes with 0.1, F2 with 0.01,
        /// F3 with 0.001, and F0 or N0 with 1.
        /// </summary>
        private const string FormatStringTemperatureCelsius = "F1";
        private const double  StepSizeTemperatureCelsius    = 0.1;

        private const string FormatStringTemperatureFahrenheit = "F1";
        private const double  StepSizeTemperatureFahrenheit    = 0.1;

        #endregion
        #region Pressure
        private const string FormatStringPressurePascal = "F0";
        private const double StepSizePressurePascal = 1.0;

        private const string FormatStringPressureInchWater = "F2";
        /// <summary>
        /// 1.0 / 100.0 is 0.01. ConvertPressureToUI compares its chosen step against this exact
        /// constant to decide on two-decimal rounding, and both weight overloads that fill an
        /// IUnitValue reuse this F2 and step pair for pounds, so a change here affects all three.
        /// </summary>
        private const double StepSizePressureInchWater = 1.0 / 100.0;

        /// <summary>
        /// N0 shows whole numbers with the group separators of whatever culture formats it, so 1500
        /// can appear as 1,500, while F0 never inserts separators.
        /// </summary>
        private const string FormatStringPressureCentimeterWaterColumn = "N0";
        private const double StepSizePressureCentimeterWaterColumn = 1.0;

        private const string FormatStringPressureInchWaterColumn = "N0";
        private const double StepSizePressureInchWaterColumn = 1.0;
        #endregion

        #region Speed

        private const string FormatStringSpeedMetersPerSecond = "F1";
        private const double StepSizeSpeedMetersPerSecond     = 1.0 / 10.0;

        private const string FormatStringSpeedFeetPerMinute = "F0";
        private const double StepSizeSpeedFeetPerMinute     = 1.0;

        private const string FormatStringSpeedMilesPerHour = "F0";
        private const double StepSizeSpeedMilesPerHour     = 1.0;

        #endregion

        #region Length

        private const string FormatStringLengthInch = "F0";
        private const double StepSizeLengthInch     = 1.0;

        private const string FormatStringLengthCentimeter = "F0";
        private const double StepSizeLengthCentimer       = 1.0;

        #endregion

        #region Unconverted

        /// <summary>
        /// The unconverted pair, F0 with step 1, also serves the default weight branches and every
        /// heat-over-time and airflow display.
        /// </summary>
        private const string FormatStringUnconverted = "F0";
        private const double StepSizeUnconverted     = 1.0;

        #endregion

        #region Clock

        /// <summary>
        /// Defaults to the 24-hour clock. The setter below only stores the value, and no code here
        /// reacts to a change.
        /// </summary>
        private static ClockType _currentClockType = ClockType.Hour24;

        public static ClockType CurrentClockType
        {
            get => _currentClockType;
            set
            {
                // Comparing first has no visible effect, because assigning an equal value would
                // leave the field unchanged anyway. The same pattern repeats in every unit
                // property below.
                if (_currentClockType != value)
                {
                    _currentClockType = value;
                }
            }
        }

        /// <summary>
        /// The controller's clock setting (SystemInfo.ClockType). The pages name the 24-hour member in
        /// several ways; each of those names is the same value.
        /// </summary>
        public enum ClockType
        {
            /// <summary>
            /// Hour12 is 0 and Hour24 is 1. Every alias after it compares equal to Hour24, so a
            /// switch can hold only one of them as a case label.
            /// </summary>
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

        /// <summary>
        /// Other names some pages give the 24-hour setting.
        /// </summary>
        public static class ClockFormat
        {
            public const ClockType Clock24 = ClockType.Hour24;
            public const ClockType HH24 = ClockType.Hour24;
        }

        /// <summary>
        /// Picks the layout used by ConvertTimeToUIString, ConvertTimeStringToDateTime and
        /// ConvertUiTimeStringToSystem. Clock24 and HoursMinutes share layout strings, but only the
        /// clock members turn values of 86400 and above into dashes, and only HoursMinutes maps
        /// 24:00 back to 86400. MinutesSeconds has no case of its own and reaches the default
        /// branch each time.
        /// </summary>
        public enum TimeFormat
        {
            Clock12,
            Clock24,
            Clock12WithSeconds,
            Clock24WithSeconds,
            HoursMinutes,
            MinutesSeconds,
            HoursMinutesSeconds,
        }

        #endregion

        #region Temperature

        /// <summary>
        /// Stored temperature is in hundredths of a degree Celsius, since ConvertTemperatureToUI
        /// divides by 100 and leaves Celsius otherwise unchanged. This field only picks the display
        /// unit and defaults to Fahrenheit.
        /// </summary>
        private static TemperatureUnit _currentTemperatureUnit = TemperatureUnit.Fahrenheit;

        public static TemperatureUnit CurrentTemperatureUnit
        {
            get => _currentTemperatureUnit;
            set
            {
                if (_currentTemperatureUnit != value)
                {
                    _currentTemperatureUnit = value;
                }
            }
        }

        public static string CurrentTemperatureUnitText
        {
            get
            {
                // Any unit other than Fahrenheit is labelled Celsius, matching the conversions,
                // which treat every non-Fahrenheit unit as Celsius.
                return _currentTemperatureUnit == TemperatureUnit.Fahrenheit
                           ? AppResources.UnitConversions_Temperature_Fahrenheit
                           : AppResources.UnitConversions_Temperature_Celsius;
            }
        }

        /// <summary>
        /// Divides the stored value by 100 and, for Fahrenheit, scales it by 9/5. It adds 32 only
        /// when relative is false, because relative values are differences and take no offset.
        /// Example: 2500 is 25.00 °C, shown as 25.0 °C or 77.0 °F; as a relative value it is 45.0
        /// °F. When unitValue is passed it receives the number, format and step, and the method
        /// then returns 0.0, unlike ConvertPressureToUI, which returns the value either way.
        /// </summary>
        public static double ConvertTemperatureToUI(int value, bool relative = false, IUnitValue unitValue = null)
        {
            double temperature = Convert.ToDouble(value) / 100.0;

            double newValue;
            string format;
            double step;

            if (_currentTemperatureUnit == TemperatureUnit.Fahrenheit)
            {
                format = FormatStringTemperatureFahrenheit;
                step   = StepSizeTemperatureFahrenheit;

                // 9 * T / 5
                // + 32
                newValue = relative ? Math.Round((9 * temperature) / 5, 1) :
                                      Math.Round(((9 * temperature) / 5) + 32, 1);
            }
            else
            {
                format = FormatStringTemperatureCelsius;
                step   = StepSizeTemperatureCelsius;

                // Celsius is only rounded to one decimal, so 2537 becomes 25.4.
                newValue = Math.Round(temperature, 1);
            }

            if (unitValue != null)
            {
                unitValue.Update(newValue, format, step);
                return 0.0;
            }
            else
            {
                return newValue;
            }
        }

        /// <summary>
        /// Reverses ConvertTemperatureToUI. Celsius is multiplied by 100. Absolute Fahrenheit
        /// subtracts 32 first and relative Fahrenheit does not, and both then scale by 500/9. The
        /// int cast truncates toward zero instead of rounding, so 0.019 °C gives 1 and -0.019 °C
        /// gives -1.
        /// </summary>
        public static int ConvertTemperatureToSystem(double value, bool relative)
        {
            int newValue = 0;

            if (_currentTemperatureUnit != TemperatureUnit.Fahrenheit)              // Dump everything else to CELSIUS
            {
                newValue = (int)(value * 100.0);
            }
            else if (relative)                                      // Relative Fahrenheit
            {
                // 5 * dT / 9
                newValue = (int)(((5.0 / 9.0) * 100.0) * value);
            }
            else
            {
                // 5 * (T - 32)/ 9
                newValue = (int)(((5.0 / 9.0) * 100.0) * (value - 32));
            }

            return newValue;
        }

        /// <summary>
        /// Produces a whole-number water pressure for display, reading the water-pressure unit. It
        /// divides by 25.4 for inches and by 10 for centimetres, which fits a stored value in
        /// millimetres of water column. The division is done in decimal, and Math.Round on a
        /// decimal sends halves to the even neighbour: 15 gives 2 centimetres, 25 also gives 2, and
        /// 254 gives 10 inches.
        /// </summary>
        public static int ConvertWaterPressureToUI(int value)
        {
            var newValue = Convert.ToDecimal(value);

            decimal ret;

            if (_currentWaterPressureUnit == WaterPressureUnit.InchWaterColumn)
            {
                ret = newValue / 25.4m;
            }
            else
            {
                ret = newValue / 10;
            }

            return (int)Math.Round(ret);
        }

        /// <summary>
        /// Reads only Value, so a null unitValue throws NullReferenceException, whereas the
        /// pressure overload taking IUnitValue returns 0 for null.
        /// </summary>
        public static int ConvertTemperatureToSystem(IUnitValue value, bool relative)
        {
            return ConvertTemperatureToSystem(value.Value, relative);
        }
        #endregion

        #region Pressure

        #region Pressure Helpers
        /// <summary>
        /// Stored pressure is in tenths of a pascal. The display unit defaults to inches of water
        /// column.
        /// </summary>
        private static PressureUnit _currentPressureUnit = PressureUnit.InchWaterColumn;

        public static PressureUnit CurrentPressureUnit
        {
            get => _currentPressureUnit;
            set
            {
                if (_currentPressureUnit != value)
                {
                    _currentPressureUnit = value;
                }
            }
        }

        public static string CurrentPressureUnitText
        {
            get
            {
                // Every unit other than Pascal is labelled inches of water column, the same split
                // the conversions make.
                return _currentPressureUnit == PressureUnit.Pascal
                           ? AppResources.UnitConversions_Pressure_Pascal
                           : AppResources.UnitConversions_Pressure_InchWaterColumn;
            }
        }

        /// <summary>
        /// System pressure is in tenths of a pascal. The inch-water-column factor is 0.0040146 per
        /// pascal, so 2490 (249.0 Pa) shows as 1.00. The result is rounded to 2 decimals for inches
        /// and to whole pascals otherwise. When unitValue is given, it receives the value, format
        /// and step; the value is returned either way, as callers assign it to Value.
        /// </summary>
        public static double ConvertPressureToUI(int value, IUnitValue unitValue = null)
        {
            double pressure = Convert.ToDouble(value) / 10.0;

            double newValue;
            string format;
            double step;
            if (_currentPressureUnit == PressureUnit.Pascal)
            {
                format   = FormatStringPressurePascal;
                step     = StepSizePressurePascal;
                newValue = pressure;
            }
            else
            {
                format   = FormatStringPressureInchWater;
                step     = StepSizePressureInchWater;
                newValue = pressure * 0.0040146;
            }

            // The decimal count follows from the step chosen above rather than from the unit, so
            // 2497 is 249.7 Pa and shows as 250. If the inch step were ever set equal to the
            // pascal step, pascals would round to two decimals as well.
            newValue = Math.Round(newValue, step == StepSizePressureInchWater ? 2 : 0);

            if (unitValue != null)
            {
                unitValue.Update(newValue, format, step);
            }
            return newValue;
        }

        /// <summary>
        /// Inverse of ConvertPressureToUI, with no rounding. Inches are divided by 0.0040146 to get
        /// pascals, and the result is scaled to tenths and truncated by the int cast. Example: 1.00
        /// inch is 249.09 Pa and gives 2490, and 249 Pa also gives 2490.
        /// </summary>
        public static int ConvertPressureToSystem(double value)
        {
            var newValue = 0.0;

            if (_currentPressureUnit == PressureUnit.InchWaterColumn)
            {
                newValue = value / 0.0040146;
            }
            else
            {
                newValue = value;
            }

            return (int)(newValue * 10.0);
        }

        /// <summary>
        /// Same conversion read from unitValue.Value; a null unitValue yields 0 instead of an
        /// exception.
        /// </summary>
        public static int ConvertPressureToSystem(IUnitValue value)
        {
            double pressure = 0.0;

            if (value != null)
            {
                if (_currentPressureUnit == PressureUnit.InchWaterColumn)
                {
                    pressure = value.Value / 0.0040146;
                }
                else
                {
                    pressure = value.Value;
                }
            }

            return (int)(pressure * 10.0);
        }
        #endregion

        #region Water Pressure
        /// <summary>
        /// Kept apart from the air-pressure unit, so the two can differ when set through their
        /// properties, although SetupCT2Units sets them together. Defaults to inches of water
        /// column.
        /// </summary>
        private static WaterPressureUnit _currentWaterPressureUnit = WaterPressureUnit.InchWaterColumn;

        public static WaterPressureUnit CurrentWaterPressureUnit
        {
            get => _currentWaterPressureUnit;
            set
            {
                if (_currentWaterPressureUnit != value)
                {
                    _currentWaterPressureUnit = value;
                }
            }
        }

        public static string CurrentWaterPressureUnitText
        {
            get
            {
                // Inches are the tested case here, so any other unit is labelled centimetres.
                return _currentWaterPressureUnit == WaterPressureUnit.InchWaterColumn
                           ? AppResources.UnitConversions_WaterPressure_InchWaterColumn
                           : AppResources.UnitConversions_WaterPressure_CentimeterWaterColumn;
            }
        }

        /// <summary>
        /// Divides by 25.4 for inches or by 10 for centimetres, without rounding, and hands the
        /// result to unitValue with N0 and step 1. For example, 1000 becomes about 39.37 inches,
        /// which N0 shows with no decimals. With a null unitValue nothing is computed.
        /// </summary>
        public static void ConvertWaterPressureToUI(uint value, IUnitValue unitValue)
        {
            double pressure = Convert.ToDouble(value);

            if (unitValue != null)
            {
                double newValue;
                string format;
                double step;

                if (_currentWaterPressureUnit == WaterPressureUnit.InchWaterColumn)
                {
                    format = FormatStringPressureInchWaterColumn;
                    step   = StepSizePressureInchWaterColumn;

                    newValue = pressure / 25.4;
                }
                else
                {
                    format = FormatStringPressureCentimeterWaterColumn;
                    step   = StepSizePressureCentimeterWaterColumn;

                    newValue = pressure / 10;
                }

                unitValue.Update(newValue, format, step);
            }

        }

        /// <summary>
        /// Multiplies back to the stored unit and truncates with the uint cast, so 1 inch gives 25
        /// and 2.5 centimetres gives 25.
        /// </summary>
        public static uint ConvertWaterPressureToSystem(double value)
        {
            double newValue = 0.0;

            if (_currentWaterPressureUnit == WaterPressureUnit.InchWaterColumn)
            {
                newValue = value * 25.4;
            }
            else
            {
                newValue = value * 10.0;
            }

            return (uint)(newValue);
        }

        /// <summary>
        /// Reads Value directly, so unitValue must not be null.
        /// </summary>
        public static uint ConvertWaterPressureToSystem(IUnitValue value)
        {
            return ConvertWaterPressureToSystem(value.Value);
        }
        #endregion
        #endregion

        #region Speed
        /// <summary>
        /// Stored speed is in thousandths of a metre per second, because ConvertSpeedToUI divides
        /// by 1000. The display defaults to feet per minute.
        /// </summary>
        private static SpeedUnit _currentSpeedUnit = SpeedUnit.FeetPerMinute;

        public static SpeedUnit CurrentSpeedUnit
        {
            get => _currentSpeedUnit;
            set
            {
                if (_currentSpeedUnit != value)
                {
                    _currentSpeedUnit = value;
                }
            }
        }

        public static string CurrentSpeedUnitText
        {
            get
            {
                // Any unit that is neither feet per minute nor miles per hour falls to the
                // metres-per-second text, as it does in both speed conversions.
                switch (_currentSpeedUnit)
                {
                    case SpeedUnit.FeetPerMinute:
                        return AppResources.UnitConversions_Speed_FeetPerMinute;
                    case SpeedUnit.MilesPerHour:
                        return AppResources.UnitConversions_Speed_MilesPerHour;
                    default:
                        return AppResources.UnitConversions_Speed_MetersPerSecond;
                }
            }
        }

        /// <summary>
        /// After dividing by 1000, feet per minute multiply by 60 and divide by 0.3048 metres per
        /// foot, and miles per hour multiply by 2.2369; nothing is rounded. Example: 1000 is 1 m/s,
        /// about 196.85 ft/min or 2.2369 mph. When unitValue is given, the method updates it and
        /// returns 0.0 instead of the number.
        /// </summary>
        public static double ConvertSpeedToUI(uint value, IUnitValue unitValue = null)
        {
            double speed = Convert.ToDouble(value) / 1000.0;

            double newValue;
            string format;
            double step;

            switch (_currentSpeedUnit)
            {
                case SpeedUnit.FeetPerMinute:
                    format   = FormatStringSpeedFeetPerMinute;
                    step     = StepSizeSpeedFeetPerMinute;
                    newValue = ((60.0 * speed) / 0.3048);
                    break;
                case SpeedUnit.MilesPerHour:
                    format   = FormatStringSpeedMilesPerHour;
                    step     = StepSizeSpeedMilesPerHour;
                    newValue = speed * 2.2369;
                    break;
                default:
                    format   = FormatStringSpeedMetersPerSecond;
                    step     = StepSizeSpeedMetersPerSecond;
                    newValue = speed;
                    break;
            }

            if (unitValue != null)
            {
                unitValue.Update(newValue, format, step);
                return 0.0;
            }
            else
            {
                return newValue;
            }
        }

        /// <summary>
        /// Passes Value straight to the double overload, so a null unitValue throws.
        /// </summary>
        public static uint ConvertSpeedToSystem(IUnitValue value)
        {
            return ConvertSpeedToSystem(value.Value);
        }

        /// <summary>
        /// Inverts ConvertSpeedToUI, scales to thousandths and truncates with the uint cast, so 1.5
        /// m/s gives 1500 and 2.2369 mph gives 1000.
        /// </summary>
        public static uint ConvertSpeedToSystem(double value)
        {
            var newValue = 0.0;

            switch (_currentSpeedUnit)
            {
                case SpeedUnit.FeetPerMinute:
                    newValue = (0.3048 * value) / 60.0;
                    break;
                case SpeedUnit.MilesPerHour:
                    newValue = value / 2.2369;
                    break;
                default:
                    newValue = value;
                    break;
            }

            return (uint)(newValue * 1000.0);
        }
        #endregion

        #region Length

        /// <summary>
        /// Stored lengths are divided by 25.4 for inches and by 10 for centimetres, which fits
        /// millimetres. The display unit defaults to inches.
        /// </summary>
        private static LengthUnit _currentLengthUnit = LengthUnit.Inch;

        public static LengthUnit CurrentLengthUnit
        {
            get => _currentLengthUnit;
            set
            {
                if (_currentLengthUnit != value)
                {
                    _currentLengthUnit = value;
                }
            }
        }

        /// <summary>
        /// Six label texts, one imperial and one metric for each length scale;
        /// GetCurrentLengthUnitText picks among them.
        /// </summary>
        private static string _lengthUnitTextCentimeter;
        private static string _lengthUnitTextInch;
        private static string _lengthUnitTextMeter;
        private static string _lengthUnitTextFeet;
        private static string _lengthUnitTextKilometer;
        private static string _lengthUnitTextMile;

        /// <summary>
        /// The scale picks the magnitude and the current unit picks the system. With inches
        /// current, Meter maps to feet and Kilometer to miles; with any other unit they map to
        /// metres and kilometres. Every other scale gets the inch or centimetre text.
        /// </summary>
        public static string GetCurrentLengthUnitText(LengthScale lengthScale)
        {
            switch (lengthScale)
            {
                case LengthScale.Meter:
                    return _currentLengthUnit == LengthUnit.Inch
                               ? _lengthUnitTextFeet
                               : _lengthUnitTextMeter;

                case LengthScale.Kilometer:
                    return _currentLengthUnit == LengthUnit.Inch
                        ? _lengthUnitTextMile
                        : _lengthUnitTextKilometer;

                default:
                    return _currentLengthUnit == LengthUnit.Inch
                        ? _lengthUnitTextInch
                        : _lengthUnitTextCentimeter;
            }
        }

        /// <summary>
        /// Returns the raw quotient, with no rounding or format, so 254 gives 10 inches and 255
        /// gives 25.5 centimetres.
        /// </summary>
        public static double ConvertLengthToUI(double value)
        {
            double length = value;

            double newValue;

            if (_currentLengthUnit == LengthUnit.Inch)
            {
                newValue = length / 25.4;
            }
            else
            {
                newValue = length / 10;
            }

            return newValue;
        }

        /// <summary>
        /// Does the same division as the overload above and adds F0 and step 1 for unitValue. A
        /// null unitValue makes the call do nothing.
        /// </summary>
        public static void ConvertLengthToUI(double value, IUnitValue unitValue)
        {
            double length = value;

            if (unitValue != null)
            {
                double newValue;
                string format;
                double step;

                if (_currentLengthUnit == LengthUnit.Inch)
                {
                    format   = FormatStringLengthInch;
                    step     = StepSizeLengthInch;
                    newValue = length / 25.4;
                }
                else
                {
                    format   = FormatStringLengthCentimeter;
                    step     = StepSizeLengthCentimer;
                    newValue = length / 10;
                }

                unitValue.Update(newValue, format, step);
            }
        }

        /// <summary>
        /// Multiplies back to millimetres and truncates with the uint cast, so 1 inch gives 25 and
        /// 12 centimetres gives 120.
        /// </summary>
        public static uint ConvertLengthToSystem(double value)
        {
            double newValue = 0.0;

            if (_currentLengthUnit == LengthUnit.Inch)
            {
                newValue = value * 25.4;
            }
            else
            {
                newValue = value * 10.0;
            }

            return (uint)(newValue);
        }

        /// <summary>
        /// Same conversion read from unitValue.Value; a null unitValue gives 0.
        /// </summary>
        public static uint ConvertLengthToSystem(IUnitValue value)
        {
            double newValue = 0.0;

            if (value != null)
            {
                if (_currentLengthUnit == LengthUnit.Inch)
                {
                    newValue = value.Value * 25.4;
                }
                else
                {
                    newValue = value.Value * 10.0;
                }
            }

            return (uint)(newValue);
        }

        #endregion

        #region Weight

        #region Weight
        /// <summary>
        /// Stored weight is in grams, going by the divide-by-1000 kilogram conversion. 0.0022 is
        /// the pounds-per-gram factor, used in both directions.
        /// </summary>
        private static WeightUnit _currentWeightUnit = WeightUnit.Pound;

        public static WeightUnit CurrentWeightUnit
        {
            get => _currentWeightUnit;
            set
            {
                if (_currentWeightUnit != value)
                {
                    _currentWeightUnit = value;
                }
            }
        }

        public static string CurrentWeightUnitText
        {
            get
            {
                // Pound and Kilogram have their own labels. Every other unit is labelled grams and
                // converted one to one.
                switch (_currentWeightUnit)
                {
                    case WeightUnit.Pound:
                        return AppResources.UnitConversions_Weight_Pound;
                    case WeightUnit.Kilogram:
                        return AppResources.UnitConversions_Weight_Kilogram;
                    default:
                        return AppResources.UnitConversions_Weight_Gram;
                }
            }
        }

        /// <summary>
        /// Pounds round to two decimals and kilograms to three, and grams pass through. Example:
        /// 1000 gives 2.2 lb or 1.000 kg. The int overload below repeats the same steps for signed
        /// values.
        /// </summary>
        public static double ConvertWeightToUI(uint value)
        {
            var weight = Convert.ToDouble(value);

            switch (_currentWeightUnit)
            {
                case WeightUnit.Pound:
                    return Math.Round(weight * 0.0022, 2);
                case WeightUnit.Kilogram:
                    return Math.Round(weight / 1000, 3);
                default:
                    return weight;
            }
        }

        public static double ConvertWeightToUI(int value)
        {
            var weight = Convert.ToDouble(value);

            switch (_currentWeightUnit)
            {
                case WeightUnit.Pound:
                    return Math.Round(weight * 0.0022, 2);
                case WeightUnit.Kilogram:
                    return Math.Round(weight / 1000, 3);
                default:
                    return weight;
            }
        }

        /// <summary>
        /// Pounds borrow the F2 format and 0.01 step defined for inches of water, kilograms use F3
        /// with 0.001, and the default branch uses the unconverted F0 with step 1. Pound and
        /// kilogram values are rounded to the decimals their formats show before Update.
        /// </summary>
        public static void ConvertWeightToUI(int value, IUnitValue unitValue)
        {
            var weight = Convert.ToDouble(value);

            if (unitValue != null)
            {
                double newValue;
                string format;
                double step;

                switch (_currentWeightUnit)
                {
                    case WeightUnit.Pound:
                        format   = FormatStringPressureInchWater;
                        step     = StepSizePressureInchWater;
                        newValue = Math.Round(weight * 0.0022, 2);
                        break;
                    case WeightUnit.Kilogram:
                        format   = "F3";
                        step     = (1.0 / 1000.0);
                        newValue = Math.Round(weight / 1000, 3);
                        break;
                    default:
                        format   = FormatStringUnconverted;
                        step     = StepSizeUnconverted;
                        newValue = weight;
                        break;
                }

                unitValue.Update(newValue, format, step);
            }
        }

        /// <summary>
        /// Pounds are divided by 0.0022 and rounded to two decimals before the uint cast truncates.
        /// A quotient just below a whole number, such as 999.999999, is therefore lifted to 1000
        /// instead of dropping to 999, so 2.2 lb comes back as 1000. Kilograms multiply by 1000, so
        /// 1.5 kg gives 1500, and other units pass through.
        /// </summary>
        public static uint ConvertWeightToSystem(double value)
        {
            var    weight   = value;
            double newValue = 0.0;

            switch (_currentWeightUnit)
            {
                case WeightUnit.Pound:
                    newValue = Math.Round(weight / 0.0022, 2);
                    break;
                case WeightUnit.Kilogram:
                    newValue = weight * 1000;
                    break;
                default:
                    newValue = weight;
                    break;
            }

            return (uint)(newValue);
        }

        /// <summary>
        /// Reads Value directly, so a null unitValue throws, unlike ConvertBirdWeightToSystem with
        /// an IUnitValue, which returns 0.
        /// </summary>
        public static uint ConvertWeightToSystem(IUnitValue value)
        {
            return ConvertWeightToSystem(value.Value);
        }
        #endregion

        #region Bird Weight
        /// <summary>
        /// Bird weight keeps its own unit beside the general weight unit and uses the same factors.
        /// SetupCT2Units sets both to the same value.
        /// </summary>
        private static WeightUnit _currentBirdWeightUnit = WeightUnit.Pound;

        public static WeightUnit CurrentBirdWeightUnit
        {
            get => _currentBirdWeightUnit;
            set
            {
                if (_currentBirdWeightUnit != value)
                {
                    _currentBirdWeightUnit = value;
                }
            }
        }

        public static string CurrentBirdWeightUnitText
        {
            get
            {
                switch (_currentBirdWeightUnit)
                {
                    case WeightUnit.Pound:
                        return AppResources.UnitConversions_BirdWeight_Pound;
                    case WeightUnit.Kilogram:
                        return AppResources.UnitConversions_BirdWeight_Kilogram;
                    default:
                        return AppResources.UnitConversions_BirdWeight_Gram;
                }
            }
        }

        /// <summary>
        /// Same rounding as ConvertWeightToUI but driven by the bird-weight unit, so 1500 gives 3.3
        /// lb or 1.500 kg.
        /// </summary>
        public static double ConvertBirdWeightToUI(int value)
        {
            var weight = Convert.ToDouble(value);

            switch (_currentBirdWeightUnit)
            {
                case WeightUnit.Pound:
                    return Math.Round(weight * 0.0022, 2);
                case WeightUnit.Kilogram:
                    return Math.Round(weight / 1000, 3);
                default:
                    return weight;
            }
        }

        /// <summary>
        /// Mirrors the weight overload that fills an IUnitValue, reading the bird-weight unit
        /// instead.
        /// </summary>
        public static void ConvertBirdWeightToUI(int value, IUnitValue unitValue)
        {
            var weight = Convert.ToDouble(value);

            if (unitValue != null)
            {
                double newValue;
                string format;
                double step;

                switch (_currentBirdWeightUnit)
                {
                    case WeightUnit.Pound:
                        format   = FormatStringPressureInchWater;
                        step     = StepSizePressureInchWater;
                        newValue = Math.Round(weight * 0.0022, 2);
                        break;
                    case WeightUnit.Kilogram:
                        format   = "F3";
                        step     = (1.0 / 1000.0);
                        newValue = Math.Round(weight / 1000, 3);
                        break;
                    default:
                        format   = FormatStringUnconverted;
                        step     = StepSizeUnconverted;
                        newValue = weight;
                        break;
                }

                unitValue.Update(newValue, format, step);
            }
        }

        /// <summary>
        /// When unitValue is null, the weight reads as 0 and the switch is skipped, so the result
        /// is 0. Otherwise it matches the double overload below.
        /// </summary>
        public static uint ConvertBirdWeightToSystem(IUnitValue value)
        {
            var weight = value != null ? value.Value : 0.0;
            var newValue = 0.0;

            if (value != null)
            {
                switch (_currentBirdWeightUnit)
                {
                    case WeightUnit.Pound:
                        newValue = Math.Round(weight / 0.0022, 2);
                        break;
                    case WeightUnit.Kilogram:
                        newValue = weight * 1000;
                        break;
                    default:
                        newValue = weight;
                        break;
                }
            }

            return (uint)(newValue);
        }

        public static uint ConvertBirdWeightToSystem(double value)
        {
            var weight   = value;
            var newValue = 0.0;

            switch (_currentBirdWeightUnit)
            {
                case WeightUnit.Pound:
                    newValue = Math.Round(weight / 0.0022, 2);
                    break;
                case WeightUnit.Kilogram:
                    newValue = weight * 1000;
                    break;
                default:
                    newValue = weight;
                    break;
            }

            return (uint)(newValue);
        }
        #endregion
        #endregion

        #region Volume

        /// <summary>
        /// Stored volume is divided by 100 for litres and by 378.5 for gallons, so it is in
        /// hundredths of a litre. The display defaults to gallons.
        /// </summary>
        private static VolumeUnit _currentVolumeUnit = VolumeUnit.Gallon;

        public static VolumeUnit CurrentVolumeUnit
        {
            get => _currentVolumeUnit;
            set
            {
                if (_currentVolumeUnit != value)
                {
                    _currentVolumeUnit = value;
                }
            }
        }

        public static string CurrentVolumeUnitText
        {
            get
            {
                return _currentVolumeUnit == VolumeUnit.Gallon
                           ? AppResources.UnitConversions_Volume_Gallon
                           : AppResources.UnitConversions_Volume_Liter;
            }
        }

        /// <summary>
        /// Rounds to one decimal, so 378 gives 1.0 gallon and 250 gives 2.5 litres.
        /// </summary>
        public static double ConvertVolumeToUI(uint value)
        {
            double volume = Convert.ToDouble(value);

            double newValue;

            if (_currentVolumeUnit == VolumeUnit.Gallon)
            {
                newValue = Math.Round((value / 378.5), 1);
            }
            else
            {
                newValue = Math.Round((value / 100.0), 1);
            }

            return newValue;
        }

        /// <summary>
        /// Uses the current volume unit. The three-argument overload lets a caller show a volume in
        /// another unit without changing the shared setting.
        /// </summary>
        public static void ConvertVolumeToUI(uint value, IUnitValue unitValue)
        {
            ConvertVolumeToUI(value, unitValue, _currentVolumeUnit);
        }

        /// <summary>
        /// Both units use F1 and a 0.1 step and round to one decimal, as the plain overload does.
        /// </summary>
        public static void ConvertVolumeToUI(uint value, IUnitValue unitValue, VolumeUnit unit)
        {
            if (unitValue != null)
            {
                string format;
                double step;
                double newValue = 0;

                if (unit == VolumeUnit.Gallon)
                {
                    format   = "F1";
                    step     = (1.0 / 10.0);
                    newValue = Math.Round((value / 378.5), 1);
                }
                else
                {
                    format   = "F1";
                    step     = (1.0 / 10.0);
                    newValue = Math.Round((value / 100.0), 1);
                }

                unitValue.Update(newValue, format, step);
            }
        }

        /// <summary>
        /// Converts with the current unit; a null unitValue gives 0 through the overload it calls.
        /// </summary>
        public static uint ConvertVolumeToSystem(IUnitValue value)
        {
            return ConvertVolumeToSystem(value, _currentVolumeUnit);
        }

        /// <summary>
        /// Rounds the scaled value to one decimal and then truncates with the uint cast, so 1.0
        /// gallon gives 378.5, which is stored as 378.
        /// </summary>
        public static uint ConvertVolumeToSystem(double value)
        {
            double newValue = 0.0;
            if (_currentVolumeUnit == VolumeUnit.Gallon)
            {
                newValue = Math.Round(value * 378.5, 1);
            }
            else
            {
                newValue = Math.Round(value * 100, 1);
            }

            return (uint)(newValue);
        }

        /// <summary>
        /// Unlike the double overload, this one ends with Convert.ToUInt32, which rounds to the
        /// nearest whole number and sends halves to the even neighbour. So 1.0 gallon gives 378.5,
        /// stored as 378, while 3.0 gallons give 1135.5, stored as 1136. Convert.ToUInt32 throws
        /// OverflowException for a result below -0.5.
        /// </summary>
        public static uint ConvertVolumeToSystem(IUnitValue value, VolumeUnit unit)
        {
            double newValue = 0.0;
            if (value != null)
            {
                if (unit == VolumeUnit.Gallon)
                {
                    newValue = Math.Round(value.Value * 378.5, 1);
                }
                else
                {
                    newValue = Math.Round(value.Value * 100, 1);
                }
            }

            return Convert.ToUInt32(newValue);
        }

        #endregion

        #region Time

        /// <summary>
        /// Turns a count of seconds into text. Values of 86400 or more are beyond one day, so the
        /// four clock formats show dashes for them. HoursMinutes and MinutesSeconds go on to print
        /// such values: 86400 in HoursMinutes prints 24:00, which ConvertUiTimeStringToSystem maps
        /// back to 86400.
        /// </summary>
        public static string ConvertTimeToUIString(uint value, TimeFormat format)
        {
            string ts = string.Empty;

            if (value >= 86400)
            {
                switch (format)
                {
                    case TimeFormat.Clock12:
                    case TimeFormat.Clock24:
                        ts = "--:--";
                        return ts;
                    case TimeFormat.Clock12WithSeconds:
                    case TimeFormat.Clock24WithSeconds:
                        ts = "--:--:--";
                        return ts;
                }
            }

            uint hours;
            uint minutes;
            uint seconds;
            DateTime dt;

            switch (format)
            {
                // Hours here are at most 23 because larger values returned above, so the DateTime
                // built on day one of year one is valid. The h:mm tt layout with the invariant
                // culture, lowercased, turns 46920 into 1:02 pm.
                case TimeFormat.Clock12:
                    hours = (value / 3600);
                    minutes = ((value % 3600) / 60);
                    dt = new DateTime(1, 1, 1, (int)hours, (int)minutes, 0);
                    ts = dt.ToString("h:mm tt", CultureInfo.InvariantCulture).ToLower();
                    break;
                case TimeFormat.Clock24:
                case TimeFormat.HoursMinutes:
                    hours = (value / 3600);
                    minutes = ((value % 3600) / 60);
                    // Hours are not padded and minutes are padded to two digits, so 3723 gives
                    // 1:02 and, in HoursMinutes, 90000 gives 25:00.
                    ts = string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", hours, minutes);
                    break;
                case TimeFormat.Clock12WithSeconds:
                    hours = (value / 3600);
                    minutes = ((value % 3600) / 60);
                    seconds = value % 60;
                    dt = new DateTime(1, 1, 1, (int)hours, (int)minutes, (int)seconds);
                    ts = dt.ToString("h:mm:ss tt", CultureInfo.InvariantCulture).ToLower();
                    break;
                case TimeFormat.Clock24WithSeconds:
                case TimeFormat.HoursMinutesSeconds:
                    hours = (value / 3600);
                    minutes = ((value % 3600) / 60);
                    seconds = (value % 60);
                    // Clock24WithSeconds values of 86400 and above already returned dashes, so
                    // this check matters for HoursMinutesSeconds. There 86401, the value
                    // ConvertUiTimeStringToSystem gives for dashes, shows as dashes, while 86400
                    // shows as 24:00:00.
                    if (value == 86401)
                    {
                        ts = "--:--:--";
                    }
                    else
                    {
                        ts = string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}", hours, minutes, seconds);
                    }
                    break;
                default:
                    // MinutesSeconds lands here. Minutes are not wrapped into hours, so 3723 gives
                    // 62:03.
                    minutes = (value / 60);
                    seconds = (value % 60);
                    ts = string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", minutes, seconds);
                    break;
            }

            return ts;
        }

        /// <summary>
        /// Parses text in the given format's layout into a DateTime; ConvertUiTimeStringToSystem
        /// reads only its time-of-day fields. The dash and 24:00 strings cannot be parsed, so for
        /// any format they return default(DateTime), which is DateTime.MinValue with hour, minute
        /// and second all 0. Text that does not match the layout throws OperationCanceledException.
        /// </summary>
        public static DateTime ConvertTimeStringToDateTime([NotNull] string timeString, TimeFormat format)
        {
            DateTime dt;

            if (timeString == "--:--:--" || timeString == "--:--" || timeString == "24:00:00" || timeString == "24:00")
            {
                return default(DateTime);
            }

            switch (format)
            {
                case TimeFormat.Clock12:
                    // The 12-hour layouts tolerate extra white space; the 24-hour and
                    // minutes-seconds layouts use DateTimeStyles.None and do not.
                    if (!DateTime.TryParseExact(timeString, "h:mm tt", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                    {
                        throw new OperationCanceledException();
                    }

                    break;
                case TimeFormat.Clock24:
                case TimeFormat.HoursMinutes:
                    if (!DateTime.TryParseExact(timeString, "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        throw new OperationCanceledException();
                    }

                    break;
                case TimeFormat.Clock12WithSeconds:
                    if (!DateTime.TryParseExact(timeString, "h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dt))
                    {
                        throw new OperationCanceledException();
                    }

                    break;
                case TimeFormat.Clock24WithSeconds:
                case TimeFormat.HoursMinutesSeconds:
                    if (!DateTime.TryParseExact(timeString, "H:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        throw new OperationCanceledException();
                    }

                    break;
                default:
                    // m:ss accepts minutes from 0 to 59 only, so a MinutesSeconds string such as
                    // 62:03 from ConvertTimeToUIString throws here.
                    if (!DateTime.TryParseExact(timeString, "m:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        throw new OperationCanceledException();
                    }

                    break;
            }

            return dt;
        }

        /// <summary>
        /// Converts display text back to seconds. Dashes map to 86401, the value
        /// ConvertTimeToUIString shows as dashes. Other text is parsed and rebuilt from its hours,
        /// minutes and seconds, so 1:02 pm in Clock12 gives 46920. Any OperationCanceledException
        /// from parsing reaches the caller.
        /// </summary>
        public static uint ConvertUiTimeStringToSystem(string uiTimeString, TimeFormat format)
        {
            uint newValue;

            // "24:00:00", and "24:00" in hours-minutes format, cannot be parsed by DateTime, so
            // they map straight to 86400, one past the last second of a day.
            if (uiTimeString == "24:00:00" || (uiTimeString == "24:00" && format == TimeFormat.HoursMinutes))
            {
                newValue = 86400;
            }
            else if (((format != TimeFormat.MinutesSeconds) && (uiTimeString == "--:--:--")) || (uiTimeString == "--:--"))
            {
                newValue = 86401;
            }
            else
            {
                uint minutes;
                uint seconds;

                var dt = ConvertTimeStringToDateTime(uiTimeString, format);

                switch (format)
                {
                    case TimeFormat.Clock12:
                    case TimeFormat.Clock24:
                    case TimeFormat.HoursMinutes:
                        // The minute-only formats count only hours and minutes, so the seconds
                        // field is not read.
                        uint hours = (uint)(dt.Hour * 3600);
                        minutes   = (uint)(dt.Minute * 60);
                        newValue  = hours + minutes;
                        break;
                    case TimeFormat.Clock12WithSeconds:
                    case TimeFormat.Clock24WithSeconds:
                    case TimeFormat.HoursMinutesSeconds:
                        hours    = (uint)(dt.Hour * 3600);
                        minutes  = (uint)(dt.Minute * 60);
                        seconds  = (uint)dt.Second;
                        newValue = hours + minutes + seconds;
                        break;
                    default:
                        // MinutesSeconds ignores the hour, which m:ss parsing cannot set anyway.
                        minutes  = (uint)(dt.Minute * 60);
                        seconds  = (uint)dt.Second;
                        newValue = minutes + seconds;
                        break;
                }
            }

            return newValue;
        }

        /// <summary>
        /// The stored date packs the year into bits 16 to 31, the month into bits 8 to 15 and the
        /// day into bits 0 to 7, and each part is shifted down and masked out. The DateTime
        /// constructor throws ArgumentOutOfRangeException when a part is out of range, so 0, or any
        /// value whose month or day is 0, throws.
        /// </summary>
        public static DateTime ConvertDateToUI(uint value)
        {
            int year  = ((int)value >> 16) & 0X0000FFFF;
            int month = ((int)value >> 8)  & 0X000000FF;
            int day   = ((int)value)       & 0X000000FF;
            
            return new DateTime(year, month, day, hour:0, minute:0, second:0);
        }

        /// <summary>
        /// Inverse packing: each part is shifted into its field, masked to its width and OR-ed in.
        /// ConvertDateToUI then gives back the same calendar day at midnight, and the time of day
        /// is not stored.
        /// </summary>
        public static uint ConvertDateToSystem(DateTime value)
        {
            return (uint)(((value.Year << 16) & 0XFFFF0000) | ((value.Month << 8) & 0x0000FF00) | (value.Day & 0x000000FF));
        }
        #endregion

        #region Heat Over Time
        /// <summary>
        /// Display unit for heat over time, defaulting to BTU per hour. SetupCT2Units leaves it
        /// unchanged.
        /// </summary>
        private static HeatOverTimeUnit _currentHeatOverTimeUnit = HeatOverTimeUnit.BTUPerHour;

        public static HeatOverTimeUnit CurrentHeatOverTimeUnit
        {
            get => _currentHeatOverTimeUnit;
            set
            {
                if (_currentHeatOverTimeUnit != value)
                {
                    _currentHeatOverTimeUnit = value;
                }
            }
        }

        /// <summary>
        /// Labels for the three heat units. CurrentHeatOverTimeUnitText returns the kJ text for any
        /// unit other than BTU per hour and watt.
        /// </summary>
        private static string _heatOverTimeUnitTextBtuPerHr;
        private static string _heatOverTimeUnitTextkJPerHr;
        private static string _heatOverTimeUnitTextWatt;


        public static string CurrentHeatOverTimeUnitText
        {
            get
            {
                switch (_currentHeatOverTimeUnit)
                {
                    case HeatOverTimeUnit.BTUPerHour:
                        return _heatOverTimeUnitTextBtuPerHr;
                    case HeatOverTimeUnit.Watt:
                        return _heatOverTimeUnitTextWatt;
                    default:
                        return _heatOverTimeUnitTextkJPerHr;
                }
            }
        }

        /// <summary>
        /// Scales the stored value, which the default branch treats as kilojoules per hour. BTU per
        /// hour multiplies by 0.947817 and watts divide by 3.6. The 0.5 is added before
        /// Convert.ToUInt32 makes it whole, so 1000 gives 948.317 and then 948 BTU/h.
        /// </summary>
        public static uint ConvertHeatOverTimeToUI(uint value)
        {
            var newValue = 0.0;

            switch (_currentHeatOverTimeUnit)
            {
                case HeatOverTimeUnit.BTUPerHour:
                    newValue = value * 0.947817 + 0.5;
                    break;
                case HeatOverTimeUnit.Watt:
                    newValue = value / 3.6 + 0.5;
                    break;
                default:
                    newValue = value + 0.5;
                    break;
            }

            return Convert.ToUInt32(newValue);
        }

        /// <summary>
        /// Sends the unrounded value with F0 and step 1, so the display shows whole units. A null
        /// unitValue skips everything.
        /// </summary>
        public static void ConvertHeatOverTimeToUI(uint value, IUnitValue unitValue)
        {
            double temperature = 0;

            if (unitValue != null)
            {
                switch (_currentHeatOverTimeUnit)
                {
                    case HeatOverTimeUnit.BTUPerHour:
                        temperature = value * 0.947817;
                        break;
                    case HeatOverTimeUnit.Watt:
                        temperature = value / 3.6;
                        break;
                    default:
                        temperature = value;
                        break;
                }

                unitValue.Update(temperature, FormatStringUnconverted, StepSizeUnconverted);
            }
        }

        /// <summary>
        /// Inverts the display scaling and rounds with Convert.ToInt32, so 948 BTU/h gives 1000.19,
        /// stored as 1000, and 1000 W gives 3600. A null unitValue gives 0.
        /// </summary>
        public static int ConvertHeatOverTimeToSystem(IUnitValue value)
        {
            var newValue = 0.0;

            if (value != null)
            {
                switch (_currentHeatOverTimeUnit)
                {
                    case HeatOverTimeUnit.BTUPerHour:
                        newValue = value.Value / 0.947817;
                        break;
                    case HeatOverTimeUnit.Watt:
                        newValue = value.Value * 3.6;
                        break;
                    default:
                        newValue = value.Value;
                        break;
                }
            }

            return Convert.ToInt32(newValue);
        }
        #endregion

        #region AirFlow
        /// <summary>
        /// Stored airflow is in hundredths of CFM. The display defaults to CFM, and only CFM and
        /// CMH have labels.
        /// </summary>
        private static AirflowUnit _currentAirflowUnit = AirflowUnit.CFM;

        public static AirflowUnit CurrentAirflowUnit
        {
            get => _currentAirflowUnit;
            set
            {
                if (_currentAirflowUnit != value)
                {
                    _currentAirflowUnit = value;
                }
            }
        }

        private static string _airflowUnitTextCFM;
        private static string _airflowUnitTextCMH;

        public static string CurrentAirflowUnitText
        {
            get
            {
                // Every unit but CMH is labelled and converted as CFM.
                switch (_currentAirflowUnit)
                {
                    case AirflowUnit.CFM:
                        return _airflowUnitTextCFM;
                    case AirflowUnit.CMH:
                        return _airflowUnitTextCMH;
                    default:
                        return _airflowUnitTextCFM;
                }
            }
        }

        /// <summary>
        /// Hands the converted flow to unitValue with F0 and step 1. The CMH branch applies the
        /// 1.69901082 factor to the hundredths before dividing by 100.
        /// </summary>
        public static void ConvertAirflowToUI(uint value, IUnitValue unitValue)
        {
            double temperature = 0;

            if (unitValue != null)
            {
                switch (_currentAirflowUnit)
                {
                    case AirflowUnit.CFM:
                        temperature = value / 100;
                        break;
                    case AirflowUnit.CMH:
                        temperature = value * 1.69901082 / 100;
                        break;
                    default:
                        temperature = value / 100;
                        break;
                }

                unitValue.Update(temperature, FormatStringUnconverted, StepSizeUnconverted);
            }
        }

        /// <summary>
        /// The system value is in hundredths of CFM, and CMH uses a factor of 1.69901082. The +0.5
        /// then truncation rounds half up.
        /// </summary>
        public static uint ConvertAirflowToUI(uint value)
        {
            var newValue = 0.0;

            switch (_currentAirflowUnit)
            {
                case AirflowUnit.CFM:
                    newValue = value / 100.0 + 0.5;
                    break;
                case AirflowUnit.CMH:
                    newValue = value * 1.69901082 / 100.0 + 0.5;
                    break;
                default:
                    newValue = value / 100.0 + 0.5;
                    break;
            }

            return (uint)newValue;
        }

        /// <summary>
        /// Divides by 1.69901082 first for CMH, multiplies by 100 back to hundredths of CFM and
        /// rounds with Convert.ToUInt32. So 169.9 CMH gives 9999.94, stored as 10000. A null
        /// unitValue gives 0.
        /// </summary>
        public static uint ConvertAirflowToSystem(IUnitValue value)
        {
            var newValue = 0.0;

            if (value != null)
            {
                switch (_currentAirflowUnit)
                {
                    case AirflowUnit.CFM:
                        newValue = value.Value * 100;
                        break;
                    case AirflowUnit.CMH:
                        newValue = value.Value * 100 / 1.69901082;
                        break;
                    default:
                        newValue = value.Value * 100;
                        break;
                }
            }

            return Convert.ToUInt32(newValue);
        }

        /// <summary>
        /// Whole-number variant. CFM stays in uint arithmetic, while CMH goes through a double and
        /// is rounded by Convert.ToUInt32, so 170 CMH gives 10005.82, stored as 10006.
        /// </summary>
        public static uint ConvertAirflowToSystem(uint value)
        {
            uint newValue = 0;

            switch (_currentAirflowUnit)
            {
                case AirflowUnit.CFM:
                    newValue = value * 100;
                    break;
                case AirflowUnit.CMH:
                    newValue = Convert.ToUInt32((value * 100) / (1.69901082));
                    break;
                default:
                    newValue = value * 100;
                    break;
            }

            return newValue;
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// Returns fixed English words, not AppResources text. Any status not listed gives N/A.
        /// </summary>
        public static string GetTimerStatusValue(TimerStatus Status)
        {
            switch (Status)
            {
                case TimerStatus.Stopped:
                    return "Stopped";
                case TimerStatus.On:
                    return "On";
                case TimerStatus.Off:
                    return "Off";
                default:
                    return "N/A";
            }
        }
        #endregion

        /// <summary>
        /// Switches seven unit fields at once by writing the fields directly. Metric selects
        /// pascals, centimetres of water column, metres per second, centimetres, kilograms for both
        /// weights, and litres; any other value selects the imperial set. Temperature, clock,
        /// heat-over-time and airflow units are left as they were and must be set through their own
        /// properties.
        /// </summary>
        public static void SetupCT2Units(CT2Unit unit)
        {
            if (unit == CT2Unit.Metric)
            {
                _currentPressureUnit      = PressureUnit.Pascal;
                _currentWaterPressureUnit = WaterPressureUnit.CentimeterWaterColumn;
                _currentSpeedUnit         = SpeedUnit.MetersPerSecond;
                _currentLengthUnit        = LengthUnit.Centimeter;
                _currentWeightUnit        = WeightUnit.Kilogram;
                _currentBirdWeightUnit    = WeightUnit.Kilogram;
                _currentVolumeUnit        = VolumeUnit.Liter;
            }
            else
            {
                _currentPressureUnit      = PressureUnit.InchWaterColumn;
                _currentWaterPressureUnit = WaterPressureUnit.InchWaterColumn;
                _currentSpeedUnit         = SpeedUnit.FeetPerMinute;
                _currentLengthUnit        = LengthUnit.Inch;
                _currentWeightUnit        = WeightUnit.Pound;
                _currentBirdWeightUnit    = WeightUnit.Pound;
                _currentVolumeUnit        = VolumeUnit.Gallon;
            }
        }
    }
}
