/*
 * Carries airspeed and minimum tunnel-fan settings as bindable values: three thresholds kept as
 * the raw strings a user enters, two on/off switches, and a heading. Every notifying setter
 * compares against its stored value and raises PropertyChanged only on a real change, so writing
 * the same value back fires nothing. HeadingText raises no notification, so it must be set before
 * binding for a view to show it.
 */
using System.ComponentModel;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class AirspeedAndMinTunFansViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private string _startTurningFansOffAbove;
        private string _startTurningFansOnBelow;
        private string _minimumNumOfTunnelFans;
        private bool _enableStartTunFans;
        private bool _airspeedInstalled;

        public string StartTurningFansOffAbove
        {
            get => _startTurningFansOffAbove;
            set
            {
                // String inequality compares contents, so assigning equal text, or null over null,
                // returns without notifying.
                if (_startTurningFansOffAbove != value)
                {
                    _startTurningFansOffAbove = value;
                    OnPropertyChanged(nameof(StartTurningFansOffAbove));
                }
            }
        }

        public string StartTurningFansOnBelow
        {
            get => _startTurningFansOnBelow;
            set
            {
                if (_startTurningFansOnBelow != value)
                {
                    _startTurningFansOnBelow = value;
                    OnPropertyChanged(nameof(StartTurningFansOnBelow));
                }
            }
        }

        public string MinimumNumOfTunnelFans
        {
            get => _minimumNumOfTunnelFans;
            set
            {
                if (_minimumNumOfTunnelFans != value)
                {
                    _minimumNumOfTunnelFans = value;
                    OnPropertyChanged(nameof(MinimumNumOfTunnelFans));
                }
            }
        }

        public bool EnableStartTunFans
        {
            get => _enableStartTunFans;
            set
            {
                if (_enableStartTunFans != value)
                {
                    _enableStartTunFans = value;
                    OnPropertyChanged(nameof(EnableStartTunFans));
                }
            }
        }

        public bool AirspeedInstalled
        {
            get => _airspeedInstalled;
            set
            {
                if (_airspeedInstalled != value)
                {
                    _airspeedInstalled = value;
                    OnPropertyChanged(nameof(AirspeedInstalled));
                }
            }
        }

        public string HeadingText { get; set; }

        /// <summary>
        /// Callers pass the name via nameof, so renaming a property keeps the event name in step;
        /// with no subscribers the handler is null and nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
