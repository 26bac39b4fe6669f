/*
 * Holds the cool page's display state as seven texts and flags plus a heading and a count, each
 * behind a property that raises PropertyChanged only when the new value differs from the stored
 * one. Because of that check, the same report written again does not refresh any binding. The
 * constructor seeds seven fields directly. NumberOfCool starts at 0 and HeadingText at null until
 * something assigns them, so a binding reads those defaults first.
 */
using System.ComponentModel;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    /// <summary>
    /// The cool page's values as shown: VentilationSettingsCoolData writes the texts and flags
    /// here as the controller reports them; the editors write through the data's DataUInt and
    /// DataDouble values.
    /// </summary>
    public class VentilationSettingsCoolViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Not taken by the constructor, so it stays 0 until NumberOfCool is assigned; assigning 0
        /// then raises no event.
        /// </summary>
        private int _numberOfCool;
        private string _coolOutputsDisabledAboveRH;
        private bool _coolOutputsDisabledAboveRHBlocked;
        private bool _rhInstalled;
        private string _allowCoolFrom;
        private string _allowCoolTo;
        private bool _allowCoolBlocked;
        private string _doNotAllowCoolToGoBelow;
        /// <summary>
        /// Null until HeadingText is set; a bound label shows nothing meanwhile.
        /// </summary>
        private string _headingText;

        /// <summary>
        /// The starting values shown until the controller reports each one.
        /// </summary>
        public VentilationSettingsCoolViewModel(string coolOutputsDisabledAboveRH, string allowCoolFrom, string allowCoolTo,
            bool allowCoolBlocked, string doNotAllowCoolToGoBelow, bool coolOutputsDisabledAboveRHBlocked, bool rhInstalled)
        {
            // The fields are written directly rather than through the setters, so construction
            // raises no PropertyChanged.
            _coolOutputsDisabledAboveRH = coolOutputsDisabledAboveRH;
            _allowCoolFrom = allowCoolFrom;
            _allowCoolTo = allowCoolTo;
            _allowCoolBlocked = allowCoolBlocked;
            _doNotAllowCoolToGoBelow = doNotAllowCoolToGoBelow;
            _coolOutputsDisabledAboveRHBlocked = coolOutputsDisabledAboveRHBlocked;
            _rhInstalled = rhInstalled;
        }

        public string HeadingText
        {
            get => _headingText;
            set
            {
                // String != compares content, not instances: if "25.0" arrives again as a new
                // string, nothing is raised.
                if (_headingText != value)
                {
                    _headingText = value;
                    OnPropertyChanged(nameof(HeadingText));
                }
            }
        }

        public int NumberOfCool
        {
            get => _numberOfCool;
            set
            {
                // Same guard for the count: a report repeating the current number leaves bindings
                // untouched.
                if (_numberOfCool != value)
                {
                    _numberOfCool = value;
                    OnPropertyChanged(nameof(NumberOfCool));
                }
            }
        }

        public string CoolOutputsDisabledAboveRH
        {
            get => _coolOutputsDisabledAboveRH;
            set
            {
                if (_coolOutputsDisabledAboveRH != value)
                {
                    _coolOutputsDisabledAboveRH = value;
                    OnPropertyChanged(nameof(CoolOutputsDisabledAboveRH));
                }
            }
        }

        public bool CoolOutputsDisabledAboveRHBlocked
        {
            get => _coolOutputsDisabledAboveRHBlocked;
            set
            {
                // Each flag toggles at most one event per real change; writing true twice raises
                // once.
                if (_coolOutputsDisabledAboveRHBlocked != value)
                {
                    _coolOutputsDisabledAboveRHBlocked = value;
                    OnPropertyChanged(nameof(CoolOutputsDisabledAboveRHBlocked));
                }
            }
        }

        public bool RHInstalled
        {
            get => _rhInstalled;
            set
            {
                // RHInstalled changes only when the flag flips, so views bound to it rebuild only
                // on a real change.
                if (_rhInstalled != value)
                {
                    _rhInstalled = value;
                    OnPropertyChanged(nameof(RHInstalled));
                }
            }
        }

        public string AllowCoolFrom
        {
            get => _allowCoolFrom;
            set
            {
                if (_allowCoolFrom != value)
                {
                    _allowCoolFrom = value;
                    OnPropertyChanged(nameof(AllowCoolFrom));
                }
            }
        }

        public string AllowCoolTo
        {
            get => _allowCoolTo;
            set
            {
                if (_allowCoolTo != value)
                {
                    _allowCoolTo = value;
                    OnPropertyChanged(nameof(AllowCoolTo));
                }
            }
        }

        public bool AllowCoolBlocked
        {
            get => _allowCoolBlocked;
            set
            {
                if (_allowCoolBlocked != value)
                {
                    _allowCoolBlocked = value;
                    OnPropertyChanged(nameof(AllowCoolBlocked));
                }
            }
        }

        public string DoNotAllowCoolToGoBelow
        {
            get => _doNotAllowCoolToGoBelow;
            set
            {
                // Same content check as the other texts: only a different string replaces the
                // stored one and notifies.
                if (_doNotAllowCoolToGoBelow != value)
                {
                    _doNotAllowCoolToGoBelow = value;
                    OnPropertyChanged(nameof(DoNotAllowCoolToGoBelow));
                }
            }
        }

        /// <summary>
        /// Bindings subscribe here; every setter above raises it with its own property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The ?. reads the handler once, so with no subscribers nothing happens and no
            // NullReferenceException is thrown.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
