/*
 * Holds a set of ventilation settings values as strings, booleans and one double, and reports each
 * change to subscribers through INotifyPropertyChanged. Every property setter stores its value in
 * a private field and then calls OnPropertyChanged with the property's name, which raises
 * PropertyChanged synchronously. Most setters first compare the old and new values and stay silent
 * when they match. CurrentStirOnTime and SetTempCurveOn raise on every assignment, and HeadingText
 * never raises. No property reads or updates another, so the caller must fill related values, such
 * as timer on, off and total, together.
 */
using System.ComponentModel;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    /// <summary>
    /// Has no constructor, so every string property starts as null, every bool as false and
    /// MinVentProgress as 0 until a caller assigns them.
    /// </summary>
    public class VentilationSettingsSetTemTimerViewModel: INotifyPropertyChanged
    {
        private string _setTemperature;
        /// <summary>
        /// The guard uses string equality, which compares text rather than references. Assigning
        /// "21.5" twice raises one event, and assigning null to a fresh instance raises none
        /// because the field already holds null. Every guarded property below works the same way.
        /// </summary>
        public string SetTemperature
        {
            get { return _setTemperature; }
            set { if (_setTemperature != value)
                {
                    _setTemperature = value;
                    // The name is a literal, so renaming the property without changing this text
                    // makes PropertyChangedEventArgs carry a name that no longer exists on the
                    // class.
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
        /// This setter has no equality check, so assigning the same text again, for example "10"
        /// twice, still raises CurrentStirOnTime twice. Subscribers must tolerate repeated events
        /// with unchanged values.
        /// </summary>
        public string CurrentStirOnTime
        {
            get { return _currentStirOnTime; }
            set {
                _currentStirOnTime = value;
                OnPropertyChanged("CurrentStirOnTime");
            }
        }

        /// <summary>
        /// Holds text only; TempInfluenceEnabled and ShowTempInfluence are separate fields, and
        /// this class does not tie the three together.
        /// </summary>
        private string _tempInfluence;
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
        /// The minimum ventilation timer values in this group are stored independently and none is
        /// computed from the others here. The caller keeps status, on, off, calculated values,
        /// total and max consistent.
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

        private string _minVentTimerSettingsCalcOn;
        public string MinVentTimerSettingsCalcOn
        {
            get { return _minVentTimerSettingsCalcOn; }
            set { if (_minVentTimerSettingsCalcOn != value)
                {
                    _minVentTimerSettingsCalcOn = value;
                    OnPropertyChanged("MinVentTimerSettingsCalcOn");
                }
            }
        }

        private string _minVentTimerSettingsCalcOff;
        public string MinVentTimerSettingsCalcOff
        {
            get { return _minVentTimerSettingsCalcOff; }
            set { if (_minVentTimerSettingsCalcOff != value)
                {
                    _minVentTimerSettingsCalcOff = value;
                    OnPropertyChanged("MinVentTimerSettingsCalcOff");
                }
            }
        }

        /// <summary>
        /// Not derived from the On and Off properties; assigning either of them leaves this text as
        /// it was.
        /// </summary>
        private string _minVentTimerSettingsTotal;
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
        /// The Timer1 and Timer2 groups follow the same rule: each field is set on its own, and no
        /// total is recalculated here.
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
            // Here the equality check guards only the store. OnPropertyChanged sits outside it, so
            // every assignment raises SetTempCurveOn, even when the text is unchanged.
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
        /// MinVentCurveOnValue and MinVentCurveOffValue are separate from MinVentCurveOn; assigning
        /// one neither validates nor updates the others.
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

        /// <summary>
        /// These flags are plain booleans with no link to the string values beside them. Setting
        /// SetTempCurveEnabled does not touch SetTempCurveOn or SetTempCurveValue.
        /// </summary>
        private bool _setTempCurveEnabled;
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

        /// <summary>
        /// Compared with !=, so 0.5 assigned twice raises once, but double.NaN raises on every
        /// assignment because NaN never equals itself. No range is enforced, and any double,
        /// including a negative one, is stored as given.
        /// </summary>
        private double _minVentProgress;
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

        /// <summary>
        /// Independent of MinVentProgress; the caller sets both.
        /// </summary>
        private bool _showProgressBar;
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

        /// <summary>
        /// An auto-property with no notification. A change made after subscribers have read it goes
        /// unreported, so set it before the object is handed out.
        /// </summary>
        public string HeadingText { get; set; }

        /// <summary>
        /// A field-like event that stays null until something subscribes; OnPropertyChanged handles
        /// that case.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional call reads the event field once, so with no subscribers it does
        /// nothing. Otherwise the handlers run on the caller's thread before the setter returns.
        /// Because the method is protected virtual, a derived type can override it to intercept or
        /// add to every notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A new PropertyChangedEventArgs is built for each call, and the sender is always this
            // instance.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
