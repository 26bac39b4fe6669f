using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3
{
    /// <summary>
    /// View model of the time editors (ClocksTimeEditorView, and each half of
    /// ClocksDoubleTimeEditorView). It splits the bound value, seconds since midnight or a duration
    /// in seconds, into hours, minutes and seconds for the entries, and joins them again in
    /// CalculateSysTime. The editor writes SysTime into Data and sends it.
    /// </summary>
    public class ClocksPopoverViewModel : INotifyPropertyChanged
    {
        private int _hours;
        private int _minutes;
        private int _seconds;
        private bool _hoursValid = true;
        private bool _minutesValid = true;
        private bool _secondsValid = true;
        private bool _hoursMax;
        private bool _minutesZero;
        private bool _secondsZero;
        private int _ampmPickerIndex;

        /// <param name="header">The editor's heading, e.g. "Time On At".</param>
        /// <param name="currentValue">The value as shown on the page before editing.</param>
        /// <param name="property">The name of the edited property of the page's row.</param>
        /// <param name="timeFormat">How the value is shown; it decides which fields the editor offers.</param>
        /// <param name="clockTime">The value that OK writes and sends.</param>
        /// <param name="runTime">Whether the page warns before the value is sent; the pages pass
        /// it by position, or by the name shouldShowAlertMessage.</param>
        /// <param name="shouldShowAlertMessage">The same warning flag, under the name some pages use.</param>
        /// <param name="fieldIsNeg">Taken for the numeric editors' argument list; a time is never
        /// negative, so it changes nothing.</param>
        public ClocksPopoverViewModel(string header, string currentValue, string property,
            UnitConverter.TimeFormat timeFormat, DataUInt clockTime, bool runTime = true,
            bool shouldShowAlertMessage = true, bool fieldIsNeg = false)
        {
            HeaderText = header;
            TitleText = currentValue;
            PropertyName = property;
            Format = timeFormat;
            Data = clockTime;
            ShouldShowAlertMessage = runTime && shouldShowAlertMessage;

            uint value = clockTime != null ? clockTime.GetValue() : 0u;
            SysTime = value;
            // A minutes:seconds duration has no hours field, so all whole minutes stay in
            // Minutes (e.g. 90 minutes shows as 90:00).
            if (timeFormat == UnitConverter.TimeFormat.MinutesSeconds)
            {
                _hours = 0;
                _minutes = (int)(value / 60);
            }
            else
            {
                _hours = (int)(value / 3600);
                _minutes = (int)((value % 3600) / 60);
            }
            _seconds = (int)(value % 60);
            _hoursMax = _hours == 24;
            _minutesZero = _minutes == 0;
            _secondsZero = _seconds == 0;
            _ampmPickerIndex = _hours >= 12 ? 1 : 0;
        }

        public string HeaderText { get; }

        public string TitleText { get; }

        public string PropertyName { get; }

        public UnitConverter.TimeFormat Format { get; }

        public DataUInt Data { get; }

        public bool ShouldShowAlertMessage { get; }

        /// <summary>
        /// Set by pages whose value belongs to one controller only (e.g. an alarm's OffFor).
        /// </summary>
        public bool DisableSendToAll { get; set; }

        /// <summary>
        /// The value OK sends: seconds since midnight, or the duration in seconds.
        /// </summary>
        public uint SysTime { get; private set; }

        public bool HoursVisible => Format != UnitConverter.TimeFormat.MinutesSeconds;

        public bool SecondsVisible => Format == UnitConverter.TimeFormat.Clock12WithSeconds ||
                                      Format == UnitConverter.TimeFormat.Clock24WithSeconds ||
                                      Format == UnitConverter.TimeFormat.HoursMinutesSeconds ||
                                      Format == UnitConverter.TimeFormat.MinutesSeconds;

        public bool AmpmPickerVisible => Format == UnitConverter.TimeFormat.Clock12 ||
                                         Format == UnitConverter.TimeFormat.Clock12WithSeconds;

        /// <summary>
        /// 0 is AM and 1 is PM, the order in which the editor fills its picker.
        /// </summary>
        public int AmpmPickerIndex
        {
            get => _ampmPickerIndex;
            set { _ampmPickerIndex = value; OnPropertyChanged(); }
        }

        public int Hours
        {
            get => _hours;
            set { _hours = value; OnPropertyChanged(); }
        }

        public int Minutes
        {
            get => _minutes;
            set { _minutes = value; OnPropertyChanged(); }
        }

        public int Seconds
        {
            get => _seconds;
            set { _seconds = value; OnPropertyChanged(); }
        }

        public bool HoursValid
        {
            get => _hoursValid;
            set { _hoursValid = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        public bool MinutesValid
        {
            get => _minutesValid;
            set { _minutesValid = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        public bool SecondsValid
        {
            get => _secondsValid;
            set { _secondsValid = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        /// <summary>
        /// True when 24 is entered as the hour; only 24:00(:00) is then a valid time.
        /// </summary>
        public bool HoursMax
        {
            get => _hoursMax;
            set { _hoursMax = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        public bool MinutesZero
        {
            get => _minutesZero;
            set { _minutesZero = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        public bool SecondsZero
        {
            get => _secondsZero;
            set { _secondsZero = value; OnPropertyChanged(); OnPropertyChanged(nameof(IsValid)); }
        }

        /// <summary>
        /// Enables OK: every field valid, and with hour 24 the minutes and seconds are zero.
        /// </summary>
        public bool IsValid => HoursValid && MinutesValid && (!SecondsVisible || SecondsValid) &&
                               (!HoursMax || (MinutesZero && (!SecondsVisible || SecondsZero)));

        /// <summary>
        /// Joins the fields into SysTime. Seconds count only where the format shows them, and a
        /// minutes:seconds duration has no hours.
        /// </summary>
        public void CalculateSysTime()
        {
            int hours = HoursVisible ? Hours : 0;
            int seconds = SecondsVisible ? Seconds : 0;
            SysTime = (uint)(hours * 3600 + Minutes * 60 + seconds);
            OnPropertyChanged(nameof(SysTime));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
