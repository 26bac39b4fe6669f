/*
 * Turns controller modes, timer states and unit-marker types into display text, and maps integer
 * mode codes onto CurrentMode. The text comes from localized strings in Resx.AppResources, from
 * fixed English literals, or from the current-unit labels that UnitConverter exposes. ConvertToUI
 * and UnitToString choose a branch by comparing the given Type against each known unit type in
 * turn, so the first match wins. Every method here is static and keeps no state of its own.
 */
using System;

namespace API.Mobile.CT3
{
    /// <summary>
    /// These empty classes carry no data; in this file they only serve as Type keys that
    /// UnitToString, and for BirdWeightUnit also ConvertToUI, compare against.
    /// </summary>
    public class Percentage { }
    public class CO2Value { }
    public class NH3Value { }
    public class BirdWeightUnit { }

    public static class UnitConverterHelpers
    {
        /// <summary>
        /// Each transition mode joins two localized labels with " - ", so TunnelToPower gives the
        /// tunnel label, then " - ", then the power label. Unknown returns the enum name itself,
        /// which is not localized, and any unlisted value returns an empty string.
        /// </summary>
        public static string ModeToString(this CurrentMode mode) 
        {
            switch(mode) 
            {
                case CurrentMode.Natural:
                    return Resx.AppResources.CurrentConditions_MainScreen_NaturalLabelText;
                case CurrentMode.Power:
                    return Resx.AppResources.CurrentConditions_MainScreen_PowerLabelText;
                case CurrentMode.Tunnel:
                    return Resx.AppResources.CurrentConditions_MainScreen_TunnelLabelText;
                case CurrentMode.Unknown:
                    return mode.ToString();
                case CurrentMode.TunnelToNatural:
                    return Resx.AppResources.CurrentConditions_MainScreen_TunnelLabelText + " - " + Resx.AppResources.CurrentConditions_MainScreen_NaturalLabelText;
                case CurrentMode.TunnelToPower:
                    return Resx.AppResources.CurrentConditions_MainScreen_TunnelLabelText + " - " + Resx.AppResources.CurrentConditions_MainScreen_PowerLabelText;
                case CurrentMode.PowerToNatural:
                    return Resx.AppResources.CurrentConditions_MainScreen_PowerLabelText + " - " + Resx.AppResources.CurrentConditions_MainScreen_NaturalLabelText;
                case CurrentMode.PowerToTunnel:
                    return Resx.AppResources.CurrentConditions_MainScreen_PowerLabelText + " - " + Resx.AppResources.CurrentConditions_MainScreen_TunnelLabelText;
                case CurrentMode.NaturalToPower:
                    return Resx.AppResources.CurrentConditions_MainScreen_NaturalLabelText + " - " + Resx.AppResources.CurrentConditions_MainScreen_PowerLabelText;
                case CurrentMode.NaturalToTunnel:
                    return Resx.AppResources.CurrentConditions_MainScreen_NaturalLabelText + " - " + Resx.AppResources.CurrentConditions_MainScreen_TunnelLabelText;
                default:
                    return "";
            }
        }

        /// <summary>
        /// The results are fixed English literals, not localized resources. NotAvailable and any
        /// unlisted value both give "N/A".
        /// </summary>
        public static string TimerStatusToString(this TimerStatus Status) 
        {
            switch(Status)
            {
                case TimerStatus.NotAvailable:
                    return "N/A";
                case TimerStatus.Off:
                    return "Off";
                case TimerStatus.On:
                    return "On";
                case TimerStatus.Stopped:
                    return "Stopped";
                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// Only the temperature branch converts SystemValue. Every other matched type returns the
        /// current unit label and ignores SystemValue. A null UnitType passes the value through
        /// unchanged. TimerStatus, Percentage, CO2Value and NH3Value are not handled here, so they
        /// fall through to string.Empty.
        /// </summary>
        public static object ConvertToUI(object SystemValue, Type UnitType = null, object parameter = null)
        {
            if (UnitType == null)
            {
                return SystemValue;
            }
            if (UnitType == typeof(TemperatureUnit))
            {
                // Unboxing needs SystemValue to be a boxed int and parameter a boxed bool. A boxed
                // long or a null parameter, which is the default, throws at the cast.
                return UnitConverter.ConvertTemperatureToUI((int)SystemValue, (bool)parameter, null);
            }
            if (UnitType == typeof(WaterPressureUnit))
            {
                return UnitConverter.CurrentWaterPressureUnitText;
            }
            if (UnitType == typeof(PressureUnit))
            {
                return UnitConverter.CurrentPressureUnitText;
            }
            if (UnitType == typeof(SpeedUnit))
            {
                return UnitConverter.CurrentSpeedUnitText;
            }
            if (UnitType == typeof(LengthUnit))
            {
                // Length is always labelled at centimeter scale here, unlike UnitToString, which
                // takes the scale from parameter.
                return UnitConverter.GetCurrentLengthUnitText(LengthScale.Centimeter);
            }
            if (UnitType == typeof(WeightUnit))
            {
                return UnitConverter.CurrentWeightUnitText;
            }
            if (UnitType == typeof(BirdWeightUnit))
            {
                return UnitConverter.CurrentBirdWeightUnitText;
            }
            if (UnitType == typeof(VolumeUnit))
            {
                return UnitConverter.CurrentVolumeUnitText;
            }
            else 
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns only a label, never a converted value. For temperature it gives the current unit
        /// text instead of converting. LengthUnit and TimerStatus unbox parameter as LengthScale
        /// and TimerStatus, so a null or wrongly typed parameter throws for those two. Unmatched
        /// types return string.Empty.
        /// </summary>
        public static string UnitToString(Type UnitType, object parameter = null)
        {
            if (UnitType == typeof(TemperatureUnit))
            {
                return UnitConverter.CurrentTemperatureUnitText;
            }
            if (UnitType == typeof(WaterPressureUnit))
            {
                return UnitConverter.CurrentWaterPressureUnitText;
            }
            if (UnitType == typeof(PressureUnit))
            {
                return UnitConverter.CurrentPressureUnitText;
            }
            if (UnitType == typeof(SpeedUnit))
            {
                return UnitConverter.CurrentSpeedUnitText;
            }
            if (UnitType == typeof(LengthUnit))
            {
                return UnitConverter.GetCurrentLengthUnitText((LengthScale)parameter);
            }
            if (UnitType == typeof(WeightUnit))
            {
                return UnitConverter.CurrentWeightUnitText;
            }
            if (UnitType == typeof(BirdWeightUnit))
            {
                return UnitConverter.CurrentBirdWeightUnitText;
            }
            if (UnitType == typeof(VolumeUnit))
            {
                return UnitConverter.CurrentVolumeUnitText;
            }
            if (UnitType == typeof(TimerStatus))
            {
                return UnitConverter.GetTimerStatusValue((TimerStatus)parameter);
            }
            if (UnitType == typeof(Percentage))
            {
                return Resx.AppResources.CurrentConditions_MainScreen_PercentLabelText;
            }
            // CO2 and NH3 share the literal "ppm", which is not taken from the localized
            // resources.
            if (UnitType == typeof(CO2Value) || UnitType == typeof(NH3Value))
            {
                return "ppm";
            }
            return string.Empty;
        }

        /// <summary>
        /// Integer codes do not follow enum name order. For example, 0 maps to Power and 1 maps to
        /// Natural, and 3 through 8 are the transition modes. Any code outside 0–8, including
        /// negative ones, maps to Unknown.
        /// </summary>
        public static CurrentMode CT2CurrentModeToCT3(int value)
        {
            switch (value)
            {
                case 0:
                    return CurrentMode.Power;
                case 1:
                    return CurrentMode.Natural;
                case 2:
                    return CurrentMode.Tunnel;
                case 3:
                    return CurrentMode.PowerToNatural;
                case 4:
                    return CurrentMode.PowerToTunnel;
                case 5:
                    return CurrentMode.NaturalToTunnel;
                case 6:
                    return CurrentMode.TunnelToNatural;
                case 7:
                    return CurrentMode.TunnelToPower;
                case 8:
                    return CurrentMode.NaturalToPower;
                default:
                    return CurrentMode.Unknown;
            }
        }
    }
}
