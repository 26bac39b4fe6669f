/*
 * Holds ventilation settings values together with airflow and air speed readings as strings,
 * booleans and one double, and reports changes through INotifyPropertyChanged. Each setter stores
 * its value in a private field and calls OnPropertyChanged, which raises PropertyChanged
 * synchronously with the given name. Most setters skip the event when the value is unchanged.
 * CurrentStirOnTime and SetTempCurveOn raise on every assignment, and HeadingText never raises.
 * InvalidateCalcVentilation, the only method besides the notification helper, resets the
 * calculated and air speed values to "-" and the installed flags to false, raising events only for
 * the values that actually change.
 */
using System.ComponentModel;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    /// <summary>
    /// Declares no base class, so it shares no code with VentilationSettingsSetTemTimerViewModel
    /// despite their many matching property names; an edit to one class's property is not carried
    /// over to the other. No constructor sets values, so strings start as null, booleans as false
    /// and MinVentProgress as 0.
    /// </summary>
    public class VentilationSettingsSetTempTimerViewModel : INotifyPropertyChanged
    {
        private string _setTemperature;
        /// <summary>
        /// String equality compares text, so "21.5" assigned twice raises one event, and null
        /// assigned to a fresh instance raises none. Every guarded property below behaves the same
        /// way.
        /// </summary>
        public string SetTemperature
        {
            get { return _setTemperature; }
            set { if (_setTemperature != value)
                {
                    _setTemperature = value;
                    // The literal must match the property name exactly, because it becomes the
                    // PropertyName of the raised event.
                    OnPropertyChanged("SetTemperature");
                }
            }
        }

        private string _day;
        public string Day
        {
            get { return _day; }
            set { if (_day != value)
                {
                    _day = value;
                    OnPropertyChanged("Day");
                }
            }
        }

        private string _currentMinVentOnTime;
        public string CurrentMinVentOnTime
        {
            get { return _currentMinVentOnTime; }
            set
            {
                if (_currentMinVentOnTime != value)
                {
                    _currentMinVentOnTime = value;
                    OnPropertyChanged("CurrentMinVentOnTime");
                }
            }
        }

        private string _currentStirOnTime;
        /// <summary>
        /// There is no equality check here, so each assignment raises CurrentStirOnTime even when
        /// the text is the same.
        /// </summary>
        public string CurrentStirOnTime
        {
            get { return _currentStirOnTime; }
            set {
                _currentStirOnTime = value;
                OnPropertyChanged("CurrentStirOnTime");
            }
        }

        private string _tempInfluence;
        /// <summary>
        /// Holds text only; TempInfluenceEnabled and ShowTempInfluence are separate fields that
        /// this class does not keep in step with it.
        /// </summary>
        public string TempInfluence
        {
            get { return _tempInfluence; }
            set { if (_tempInfluence != value)
                {
                    _tempInfluence = value;
                    OnPropertyChanged("TempInfluence");
                }
            }
        }

        private string _rhInfluence;
        public string RhInfluence
        {
            get { return _rhInfluence; }
            set { if (_rhInfluence != value)
                {
                    _rhInfluence = value;
                    OnPropertyChanged("RhInfluence");
                }
            }
        }

        /// <summary>
        /// The minimum ventilation timer values are stored independently and none is recalculated
        /// from another, so the caller must keep them consistent.
        /// </summary>
        private string _minVentTimerSettingsStatus;
        public string MinVentTimerSettingsStatus
        {
            get { return _minVentTimerSettingsStatus; }
            set { if (_minVentTimerSettingsStatus != value)
                {
                    _minVentTimerSettingsStatus = value;
                    OnPropertyChanged("MinVentTimerSettingsStatus");
                }
            }
        }

        private string _minVentTimerSettingsOn;
        public string MinVentTimerSettingsOn
        {
            get { return _minVentTimerSettingsOn; }
            set { if (_minVentTimerSettingsOn != value)
                {
                    _minVentTimerSettingsOn = value;
                    OnPropertyChanged("MinVentTimerSettingsOn");
                }
            }
        }

        private string _minVentTimerSettingsOff;
        public string MinVentTimerSettingsOff
        {
            get { return _minVentTimerSettingsOff; }
            set { if (_minVentTimerSettingsOff != value)
                {
                    _minVentTimerSettingsOff = value;
                    OnPropertyChanged("MinVentTimerSettingsOff");
                }
            }
        }

        /// <summary>
        /// The three moisture removal values are plain strings. InvalidateCalcVentilation sets all
        /// three to "-", and each one raises an event only if it held something else.
        /// </summary>
        private string _moistureRemovalCalcOn;
        public string MoistureRemovalCalcOn
        {
            get { return _moistureRemovalCalcOn; }
            set { if (_moistureRemovalCalcOn != value)
                {
                    _moistureRemovalCalcOn = value;
                    OnPropertyChanged("MoistureRemovalCalcOn");
                }
            }
        }

        private string _moistureRemovalCalcOff;
        public string MoistureRemovalCalcOff
        {
            get { return _moistureRemovalCalcOff; }
            set { if (_moistureRemovalCalcOff != value)
                {
                    _moistureRemovalCalcOff = value;
                    OnPropertyChanged("MoistureRemovalCalcOff");
                }
            }
        }

        private string _moistureRemovalCalcAirflow;
        public string MoistureRemovalCalcAirflow
        {
            get { return _moistureRemovalCalcAirflow; }
            set { if (_moistureRemovalCalcAirflow != value)
                {
                    _moistureRemovalCalcAirflow = value;
                    OnPropertyChanged("MoistureRemovalCalcAirflow");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the moisture removal group and is also reset to "-" by
        /// InvalidateCalcVentilation.
        /// </summary>
        private string _heatRemovalCalcOn;
        public string HeatRemovalCalcOn
        {
            get { return _heatRemovalCalcOn; }
            set { if (_heatRemovalCalcOn != value)
                {
                    _heatRemovalCalcOn = value;
                    OnPropertyChanged("HeatRemovalCalcOn");
                }
            }
        }

        private string _heatRemovalCalcOff;
        public string HeatRemovalCalcOff
        {
            get { return _heatRemovalCalcOff; }
            set { if (_heatRemovalCalcOff != value)
                {
                    _heatRemovalCalcOff = value;
                    OnPropertyChanged("HeatRemovalCalcOff");
                }
            }
        }

        private string _heatRemovalCalcAirflow;
        public string HeatRemovalCalcAirflow
        {
            get { return _heatRemovalCalcAirflow; }
            set { if (_heatRemovalCalcAirflow != value)
                {
                    _heatRemovalCalcAirflow = value;
                    OnPropertyChanged("HeatRemovalCalcAirflow");
                }
            }
        }

        private string _minVentTimerSettingsTotal;
        /// <summary>
        /// Not computed from the on and off values; assigning MinVentTimerSettingsOn leaves this
        /// text as it was.
        /// </summary>
        public string MinVentTimerSettingsTotal
        {
            get { return _minVentTimerSettingsTotal; }
            set {
                if (_minVentTimerSettingsTotal != value)
                {
                    _minVentTimerSettingsTotal = value;
                    OnPropertyChanged("MinVentTimerSettingsTotal");
                }
            }
        }

        private string _minVentTimerSettingsMax;
        public string MinVentTimerSettingsMax
        {
            get { return _minVentTimerSettingsMax; }
            set {
                if(_minVentTimerSettingsMax != value)
                {
                    _minVentTimerSettingsMax = value;
                    OnPropertyChanged("MinVentTimerSettingsMax");
                }
            }
        }

        /// <summary>
        /// The Timer1 and Timer2 values are independent fields, and no total is recomputed when on
        /// or off changes.
        /// </summary>
        private string _timer1SettingsStatus;
        public string Timer1SettingsStatus
        {
            get { return _timer1SettingsStatus; }
            set { if (_timer1SettingsStatus != value)
                {
                    _timer1SettingsStatus = value;
                    OnPropertyChanged("Timer1SettingsStatus");
                }
            }
        }

        private string _timer1SettingsOn;
        public string Timer1SettingsOn
        {
            get { return _timer1SettingsOn; }
            set { if (_timer1SettingsOn != value)
                {
                    _timer1SettingsOn = value;
                    OnPropertyChanged("Timer1SettingsOn");
                }
            }
        }

        private string _timer1SettingsOff;
        public string Timer1SettingsOff
        {
            get { return _timer1SettingsOff; }
            set { if (_timer1SettingsOff != value)
                {
                    _timer1SettingsOff = value;
                    OnPropertyChanged("Timer1SettingsOff");
                }
            }
        }

        private string _timer1SettingsTotal;
        public string Timer1SettingsTotal
        {
            get { return _timer1SettingsTotal; }
            set { if (_timer1SettingsTotal != value)
                {
                    _timer1SettingsTotal = value;
                    OnPropertyChanged("Timer1SettingsTotal");
                }
            }
        }

        private string _timer2SettingsStatus;
        public string Timer2SettingsStatus
        {
            get { return _timer2SettingsStatus; }
            set { if (_timer2SettingsStatus != value)
                {
                    _timer2SettingsStatus = value;
                    OnPropertyChanged("Timer2SettingsStatus");
                }
            }
        }

        private string _timer2SettingsOn;
        public string Timer2SettingsOn
        {
            get { return _timer2SettingsOn; }
            set { if (_timer2SettingsOn != value)
                {
                    _timer2SettingsOn = value;
                    OnPropertyChanged("Timer2SettingsOn");
                }
            }
        }

        private string _timer2SettingsOff;
        public string Timer2SettingsOff
        {
            get { return _timer2SettingsOff; }
            set { if (_timer2SettingsOff != value)
                {
                    _timer2SettingsOff = value;
                    OnPropertyChanged("Timer2SettingsOff");
                }
            }
        }

        private string _timer2SettingsTotal;
        public string Timer2SettingsTotal
        {
            get { return _timer2SettingsTotal; }
            set {
                if (_timer2SettingsTotal != value)
                {
                    _timer2SettingsTotal = value;
                    OnPropertyChanged("Timer2SettingsTotal");
                }
            }
        }

        private string _stirTimerSettingsStatus;
        public string StirTimerSettingsStatus
        {
            get { return _stirTimerSettingsStatus; }
            set { if (_stirTimerSettingsStatus != value)
                {
                    _stirTimerSettingsStatus = value;
                    OnPropertyChanged("StirTimerSettingsStatus");
                }
            }
        }

        private string _stirTimerSettingsOn;
        public string StirTimerSettingsOn
        {
            get { return _stirTimerSettingsOn; }
            set {
                if (_stirTimerSettingsOn != value)
                {
                    _stirTimerSettingsOn = value;
                    OnPropertyChanged("StirTimerSettingsOn");
                }
            }
        }

        private string _setTempCurveOn;
        public string SetTempCurveOn
        {
            get { return _setTempCurveOn; }
            // The notification sits outside the equality check, so every assignment raises
            // SetTempCurveOn, while the field itself changes only when the text differs.
            set { if (_setTempCurveOn != value)
                {
                    _setTempCurveOn = value;
                }
                OnPropertyChanged("SetTempCurveOn");
            }
        }

        private string _setTempCurveValue;
        public string SetTempCurveValue
        {
            get { return _setTempCurveValue; }
            set { if (_setTempCurveValue != value)
                {
                    _setTempCurveValue = value;
                    OnPropertyChanged("SetTempCurveValue");
                }
            }
        }

        private string _minVentCurveOn;
        public string MinVentCurveOn
        {
            get { return _minVentCurveOn; }
            set { if (_minVentCurveOn != value)
                {
                    _minVentCurveOn= value;
                    OnPropertyChanged("MinVentCurveOn");
                }
            }
        }

        /// <summary>
        /// MinVentCurveOnValue and MinVentCurveOffValue are stored apart from MinVentCurveOn;
        /// assigning one neither checks nor updates the others.
        /// </summary>
        private string _minVentCurveOnValue;
        public string MinVentCurveOnValue
        {
            get { return _minVentCurveOnValue; }
            set {
                if (_minVentCurveOnValue != value)
                {
                    _minVentCurveOnValue = value;
                    OnPropertyChanged("MinVentCurveOnValue");
                }
            }
        }

        private string _minVentCurveOffValue;
        public string MinVentCurveOffValue
        {
            get { return _minVentCurveOffValue; }
            set { if (_minVentCurveOffValue != value)
                {
                    _minVentCurveOffValue = value;
                    OnPropertyChanged("MinVentCurveOffValue");
                }
            }
        }

        private bool _setTempCurveEnabled;
        /// <summary>
        /// The enabled flags are separate from their string values, so changing SetTempCurveEnabled
        /// does not alter SetTempCurveOn or SetTempCurveValue.
        /// </summary>
        public bool SetTempCurveEnabled
        {
            get { return _setTempCurveEnabled; }
            set { if (_setTempCurveEnabled != value)
                {
                    _setTempCurveEnabled = value;
                    OnPropertyChanged("SetTempCurveEnabled");
                }
            }
        }

        private bool _minVentCurveEnabled;
        public bool MinVentCurveEnabled
        {
            get { return _minVentCurveEnabled; }
            set { if (_minVentCurveEnabled != value)
                {
                    _minVentCurveEnabled = value;
                    OnPropertyChanged("MinVentCurveEnabled");
                }
            }
        }

        private bool _tempInfluenceEnabled;
        public bool TempInfluenceEnabled
        {
            get { return _tempInfluenceEnabled; }
            set { if (_tempInfluenceEnabled != value)
                {
                    _tempInfluenceEnabled = value;
                    OnPropertyChanged("TempInfluenceEnabled");
                }
            }
        }

        private bool _rhInfluenceEnabled;
        public bool RhInfluenceEnabled
        {
            get { return _rhInfluenceEnabled; }
            set { if (_rhInfluenceEnabled != value)
                {
                    _rhInfluenceEnabled = value;
                    OnPropertyChanged("RhInfluenceEnabled");
                }
            }
        }

        private double _minVentProgress;
        /// <summary>
        /// Compared with !=, so 0.5 assigned twice raises once, while double.NaN raises each time
        /// because NaN never equals itself. No range is enforced.
        /// </summary>
        public double MinVentProgress
        {
            get { return _minVentProgress; }
            set { if (_minVentProgress != value)
                {
                    _minVentProgress = value;
                    OnPropertyChanged("MinVentProgress");
                }
            }
        }

        private bool _showProgressBar;
        /// <summary>
        /// Not derived from MinVentProgress; the caller sets both.
        /// </summary>
        public bool ShowProgressBar
        {
            get { return _showProgressBar; }
            set { if (_showProgressBar != value)
                {
                    _showProgressBar = value;
                    OnPropertyChanged("ShowProgressBar");
                }
            }
        }

        private bool _showTempInfluence;
        public bool ShowTempInfluence
        {
            get { return _showTempInfluence; }
            set {
                if (_showTempInfluence != value)
                {
                    _showTempInfluence = value;
                    OnPropertyChanged("ShowTempInfluence");
                }
            }
        }

        private bool _showRhInfluence;
        public bool ShowRhInfluence
        {
            get { return _showRhInfluence; }
            set {
                if (_showRhInfluence != value)
                {
                    _showRhInfluence = value;
                    OnPropertyChanged("ShowRhInfluence");
                }
            }
        }

        private string _measuredAirSpeed;
        /// <summary>
        /// CurrentEstimateAirSpeed reads and writes _measuredAirSpeed directly, so renaming or
        /// retyping this field has to be done in both properties.
        /// </summary>
        public string MeasuredAirSpeed
        {
            get { return _measuredAirSpeed; }
            set
            {
                if (_measuredAirSpeed != value)
                {
                    _measuredAirSpeed = value;
                    OnPropertyChanged("MeasuredAirSpeed");
                }
            }
        }

        private bool _airSpeedInstalled;
        /// <summary>
        /// The three installed flags start false, and InvalidateCalcVentilation puts them back to
        /// false. A flag that is already false raises no event when reset.
        /// </summary>
        public bool AirSpeedInstalled
        {
            get { return _airSpeedInstalled; }
            set
            {
                if (_airSpeedInstalled != value)
                {
                    _airSpeedInstalled = value;
                    OnPropertyChanged("AirSpeedInstalled");
                }
            }
        }

        private bool _tunnelInstalled;
        public bool TunnelInstalled
        {
            get { return _tunnelInstalled; }
            set
            {
                if (_tunnelInstalled != value)
                {
                    _tunnelInstalled = value;
                    OnPropertyChanged("TunnelInstalled");
                }
            }
        }

        private bool _birdScaleInstalled;
        public bool BirdScaleInstalled
        {
            get { return _birdScaleInstalled; }
            set
            {
                if (_birdScaleInstalled != value)
                {
                    _birdScaleInstalled = value;
                    OnPropertyChanged("BirdScaleInstalled");
                }
            }
        }

        private string _currentAirflow;
        /// <summary>
        /// Stored as given. Neither this value, HeatFromBirds nor TunnelEstimateAirflow is computed
        /// from the installed flags or from one another here.
        /// </summary>
        public string CurrentAirflow
        {
            get { return _currentAirflow; }
            set
            {
                if (_currentAirflow != value)
                {
                    _currentAirflow = value;
                    OnPropertyChanged("CurrentAirflow");
                }
            }
        }

        private string _heatFromBirds;
        /// <summary>
        /// Not gated by BirdScaleInstalled, so it can hold a value while that flag is false.
        /// </summary>
        public string HeatFromBirds
        {
            get { return _heatFromBirds; }
            set
            {
                if (_heatFromBirds != value)
                {
                    _heatFromBirds = value;
                    OnPropertyChanged("HeatFromBirds");
                }
            }
        }

        private string _tunnelEstimateAirflow;
        /// <summary>
        /// Likewise not gated by TunnelInstalled; both are set separately.
        /// </summary>
        public string TunnelEstimateAirflow
        {
            get { return _tunnelEstimateAirflow; }
            set
            {
                if (_tunnelEstimateAirflow != value)
                {
                    _tunnelEstimateAirflow = value;
                    OnPropertyChanged("TunnelEstimateAirflow");
                }
            }
        }

        /// <summary>
        /// This property reads and writes the same _measuredAirSpeed field as MeasuredAirSpeed, so
        /// both getters always return the same text. A set here raises both
        /// CurrentEstimateAirSpeed and MeasuredAirSpeed, while a set of MeasuredAirSpeed raises
        /// only MeasuredAirSpeed.
        /// </summary>
        public string CurrentEstimateAirSpeed
        {
            get { return _measuredAirSpeed; }
            set
            {
                // The check compares against the shared field. If MeasuredAirSpeed already holds
                // "2.1", assigning "2.1" here raises neither name.
                if(_measuredAirSpeed != value)
                {
                    _measuredAirSpeed = value;
                    OnPropertyChanged("CurrentEstimateAirSpeed");
                    OnPropertyChanged("MeasuredAirSpeed");
                }
            }
        }

        private string _tunnelTheoreticalAirspeed;
        /// <summary>
        /// The field is spelled _tunnelTheoreticalAirspeed, but the raised name follows the
        /// property, TunnelTheoreticalAirSpeed with a capital S, and must keep matching it.
        /// </summary>
        public string TunnelTheoreticalAirSpeed
        {
            get { return _tunnelTheoreticalAirspeed; }
            set
            {
                if(_tunnelTheoreticalAirspeed != value)
                {
                    _tunnelTheoreticalAirspeed = value;
                    OnPropertyChanged("TunnelTheoreticalAirSpeed");
                }
            }
        }

        /// <summary>
        /// An auto-property without notification, so a change after subscribers have read it is not
        /// reported.
        /// </summary>
        public string HeadingText { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event field is read once by the null-conditional call, so with no subscribers
        /// nothing runs. Otherwise the handlers run on the caller's thread before the setter
        /// returns, and a derived type can override this method to act on every notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A fresh PropertyChangedEventArgs is created for each call, with this instance as the
            // sender.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Resets the calculated ventilation values and air speed readings to the text "-" and the
        /// installed flags to false, and leaves the set temperature, timer, curve and influence
        /// properties untouched. Each assignment goes through its property setter, so only values
        /// that actually change raise PropertyChanged, and a second call in a row raises nothing.
        /// Events fire one at a time in the order below, so a handler reacting to
        /// MoistureRemovalCalcOn still sees the old heat removal and air speed values.
        /// </summary>
        internal void InvalidateCalcVentilation()
        {
            // For example, with MoistureRemovalCalcOn "12", MoistureRemovalCalcOff "-" and
            // MoistureRemovalCalcAirflow "300", these three lines raise two events, for On and
            // Airflow. Off is already "-" and stays silent.
            MoistureRemovalCalcOn = "-";
            MoistureRemovalCalcOff = "-";
            MoistureRemovalCalcAirflow = "-";
            HeatRemovalCalcOn = "-";
            HeatRemovalCalcOff = "-";
            HeatRemovalCalcAirflow = "-";

            // Each flag raises only if it was true, so on a fresh instance these lines raise
            // nothing.
            AirSpeedInstalled = false;
            TunnelInstalled = false;
            BirdScaleInstalled = false;
            // These readings are reset after the flags, so a handler reacting to a flag change
            // still sees their old text.
            CurrentAirflow = "-";
            HeatFromBirds = "-";
            TunnelEstimateAirflow = "-";
            // This writes the field shared with MeasuredAirSpeed and notifies both names. The
            // MeasuredAirSpeed line below then finds the field already "-" and raises nothing.
            // Swapping the two lines would notify MeasuredAirSpeed only and leave
            // CurrentEstimateAirSpeed silent.
            CurrentEstimateAirSpeed = "-";
            // TunnelTheoreticalAirSpeed has its own field, so its reset does not depend on the
            // shared air speed field handled on the neighbouring lines.
            TunnelTheoreticalAirSpeed = "-";
            MeasuredAirSpeed = "-";
        }
    }
}
