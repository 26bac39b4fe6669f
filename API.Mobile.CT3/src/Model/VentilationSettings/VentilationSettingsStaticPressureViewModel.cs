/*
 * Holds the static-pressure ventilation settings as one bindable object, with every numeric
 * setting kept as text, and tells listeners through PropertyChanged when a value really changes.
 * Each notifying property follows the same pattern: compare the incoming value with its backing
 * field, store it, then raise the event with the property's own name. The value is stored before
 * the event fires, so a handler that reads the property back sees the new value. HeadingText is
 * the one property that raises no event.
 */
using System.ComponentModel;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    /// <summary>
    /// Does no parsing, validation or unit conversion; callers supply and consume the strings as
    /// they are.
    /// </summary>
    public class VentilationSettingsStaticPressureViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Kept as a string, so any text, including null, empty or non-numeric input, is accepted
        /// and reported unchanged.
        /// </summary>
        private string _currentStaticPressure;
        public string CurrentStaticPressure
        {
            get => _currentStaticPressure;
            set
            {
                // C# string inequality compares contents, so assigning an equal string raises no
                // event. Null and "" count as different, so moving from null to "" does notify.
                // For example, setting "0.05" twice notifies once.
                if (_currentStaticPressure != value)
                {
                    _currentStaticPressure = value;
                    OnPropertyChanged(nameof(CurrentStaticPressure));
                }
            }
        }

        /// <summary>
        /// The limit, its high and its low value are separate settings. Nothing here keeps high
        /// above low or the current limit between them.
        /// </summary>
        private string _currentSPLimit;
        public string CurrentSPLimit
        {
            get => _currentSPLimit;
            set
            {
                if (_currentSPLimit != value)
                {
                    _currentSPLimit = value;
                    OnPropertyChanged(nameof(CurrentSPLimit));
                }
            }
        }

        private string _currentSPLimitHigh;
        public string CurrentSPLimitHigh
        {
            get => _currentSPLimitHigh;
            set
            {
                if (_currentSPLimitHigh != value)
                {
                    _currentSPLimitHigh = value;
                    OnPropertyChanged(nameof(CurrentSPLimitHigh));
                }
            }
        }

        private string _currentSPLimitLow;
        public string CurrentSPLimitLow
        {
            get => _currentSPLimitLow;
            set
            {
                if (_currentSPLimitLow != value)
                {
                    _currentSPLimitLow = value;
                    OnPropertyChanged(nameof(CurrentSPLimitLow));
                }
            }
        }

        /// <summary>
        /// The attic, first, second and tunnel settings each have a high and a low control limit
        /// set independently, and no ordering between them is checked.
        /// </summary>
        private string _powerAtticHighControlLimit;
        public string PowerAtticHighControlLimit
        {
            get => _powerAtticHighControlLimit;
            set
            {
                if (_powerAtticHighControlLimit != value)
                {
                    _powerAtticHighControlLimit = value;
                    OnPropertyChanged(nameof(PowerAtticHighControlLimit));
                }
            }
        }

        private string _powerAtticLowControlLimit;
        public string PowerAtticLowControlLimit
        {
            get => _powerAtticLowControlLimit;
            set
            {
                if (_powerAtticLowControlLimit != value)
                {
                    _powerAtticLowControlLimit = value;
                    OnPropertyChanged(nameof(PowerAtticLowControlLimit));
                }
            }
        }

        private string _powerFirstHighControlLimit;
        public string PowerFirstHighControlLimit
        {
            get => _powerFirstHighControlLimit;
            set
            {
                if (_powerFirstHighControlLimit != value)
                {
                    _powerFirstHighControlLimit = value;
                    OnPropertyChanged(nameof(PowerFirstHighControlLimit));
                }
            }
        }

        private string _powerFirstLowControlLimit;
        public string PowerFirstLowControlLimit
        {
            get => _powerFirstLowControlLimit;
            set
            {
                if (_powerFirstLowControlLimit != value)
                {
                    _powerFirstLowControlLimit = value;
                    OnPropertyChanged(nameof(PowerFirstLowControlLimit));
                }
            }
        }

        private string _powerSecondHighControlLimit;
        public string PowerSecondHighControlLimit
        {
            get => _powerSecondHighControlLimit;
            set
            {
                if (_powerSecondHighControlLimit != value)
                {
                    _powerSecondHighControlLimit = value;
                    OnPropertyChanged(nameof(PowerSecondHighControlLimit));
                }
            }
        }

        private string _powerSecondLowControlLimit;
        public string PowerSecondLowControlLimit
        {
            get => _powerSecondLowControlLimit;
            set
            {
                if (_powerSecondLowControlLimit != value)
                {
                    _powerSecondLowControlLimit = value;
                    OnPropertyChanged(nameof(PowerSecondLowControlLimit));
                }
            }
        }

        private string _tunnelHighControlLimit;
        public string TunnelHighControlLimit
        {
            get => _tunnelHighControlLimit;
            set
            {
                if (_tunnelHighControlLimit != value)
                {
                    _tunnelHighControlLimit = value;
                    OnPropertyChanged(nameof(TunnelHighControlLimit));
                }
            }
        }

        private string _tunnelLowControlLimit;
        public string TunnelLowControlLimit
        {
            get => _tunnelLowControlLimit;
            set
            {
                if (_tunnelLowControlLimit != value)
                {
                    _tunnelLowControlLimit = value;
                    OnPropertyChanged(nameof(TunnelLowControlLimit));
                }
            }
        }

        /// <summary>
        /// The value is stored as given. No unit or range is applied here.
        /// </summary>
        private string _windDelay;
        public string WindDelay
        {
            get => _windDelay;
            set
            {
                if (_windDelay != value)
                {
                    _windDelay = value;
                    OnPropertyChanged(nameof(WindDelay));
                }
            }
        }

        /// <summary>
        /// Kept apart from FanStartupTimeAvailable. Setting either one leaves the other untouched.
        /// </summary>
        private string _fanStartupTime;
        public string FanStartupTime
        {
            get => _fanStartupTime;
            set
            {
                if (_fanStartupTime != value)
                {
                    _fanStartupTime = value;
                    OnPropertyChanged(nameof(FanStartupTime));
                }
            }
        }
        /// <summary>
        /// An auto-property with no notification, so a view bound to it does not see a later change
        /// unless it reads the value again.
        /// </summary>
        public string HeadingText { get; set; }


        /// <summary>
        /// Defaults to false until assigned. Bools compare by value, so assigning the current state
        /// raises nothing.
        /// </summary>
        private bool _isCT3;
        public bool IsCT3
        {
            get => _isCT3;
            set
            {
                if (_isCT3 != value)
                {
                    _isCT3 = value;
                    OnPropertyChanged(nameof(IsCT3));
                }
            }
        }
        /// <summary>
        /// Stays false until set, independent of whether FanStartupTime holds any text.
        /// </summary>
        private bool _fanStartupTimeAvailable;
        public bool FanStartupTimeAvailable
        {
            get => _fanStartupTimeAvailable;
            set
            {
                if (_fanStartupTimeAvailable != value)
                {
                    _fanStartupTimeAvailable = value;
                    OnPropertyChanged(nameof(FanStartupTimeAvailable));
                }
            }
        }

        /// <summary>
        /// Null while nothing is subscribed, which is why the raise below uses a null-conditional
        /// call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual so a subclass can intercept every notification. Setters pass nameof values, so
        /// renaming a property keeps the reported name in step.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers this does nothing. Otherwise handlers run synchronously on the
            // setter's thread before the setter returns. If a handler throws, the exception leaves
            // the setter after the field has already changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
