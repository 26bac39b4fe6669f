/*
 * Abstract base for one output or temperature row shown in a Xamarin.Forms view. It holds the on
 * and off temperatures, the timer code and the allowed and lock-in-tunnel flags in Data* wrappers,
 * and turns them into display text, visibility flags and colours. The constructor stores the base
 * address and raw deviation limits. Subclasses set the protected address properties and implement
 * TryUpdate to fill the wrappers from incoming data elements. OnPropertyChanged also flags the
 * shared App.OutputsAndTemperaturesData when OnTemperature changes. CompareTo orders rows by on
 * temperature, highest first, then by description, also descending.
 */
using System;
using Xamarin.Forms;
using System.ComponentModel;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public abstract partial class OutputsAndTemperaturesDataItemBase : INotifyPropertyChanged
    {
        private IOutputsAndTemperaturesDataItemLinks _dataItemLinks;
        protected bool _active;
        protected VentilationMode _allowedVentilationModes;
        protected DataBool _allowed;
        protected DataBool _lockInTunnel;
        protected bool _installed;
        private bool _alternateMinVent = false;

        protected string _description;
        protected double _averageTemperature;
        protected DataDouble _offTemperature;
        protected DataDouble _onTemperature;
        protected DataInt _timerUsed;

        /// <summary>
        /// Raw deviation limits are fixed by the constructor. The double fields below only keep the
        /// result of the last conversion done by the deviation getters.
        /// </summary>
        private int _onMaxDeviationRaw;
        private int _onMinDeviationRaw;
        private int _offMaxDeviationRaw;
        private int _offMinDeviationRaw;
        private double _onMaxDeviation;
        private double _onMinDeviation;
        private double _offMaxDeviation;
        private double _offMinDeviation;

        /// <summary>
        /// Changed only by SetTimerDisplay, so it keeps its old value until that method runs.
        /// </summary>
        private bool _timerVisible = false;
        private bool _offTempVisible = false;
        private bool _onTempVisible = false;
        private bool _avgTempVisible = false;
        private bool _allowVisible = false;

        private string _offTemperatureText;

        /// <summary>
        /// Each element stays null until a subclass assigns the matching address property.
        /// </summary>
        protected IDataElement _allowedDataElement;
        protected IDataElement _lockInTunnelDataElement;
        protected IDataElement _offTemperatureDataElement;
        protected IDataElement _onTemperatureDataElement;
        protected IDataElement _timerUsedDataElement;


        private bool _relayAssigned;
        private Color _color, _borderColor, _activeTextColor;

        public OutputsAndTemperaturesDataItemBase(IDataElementAddress baseAddress, int onMinDeviationRaw, int onMaxDeviationRaw,
            int offMinDeviationRaw, int offMaxDeviationRaw)
        {
            _description = string.Empty;
            // Fill and border colours start from fixed ARGB hex values. The text colour is left at
            // default(Color) until it is set.
            _color = Color.FromHex("#FFDDDDDD");
            _borderColor = Color.FromHex("#FFD21034");

            BaseAddress = new DataElementAddress(baseAddress);
            // The wrappers are created empty, so their getters return objects even before
            // TryUpdate has run.
            _onTemperature = new DataDouble();
            _offTemperature = new DataDouble();
            _timerUsed = new DataInt();
            _allowed = new DataBool();
            _lockInTunnel = new DataBool();

            _onMinDeviationRaw = onMinDeviationRaw;
            _onMaxDeviationRaw = onMaxDeviationRaw;
            _offMinDeviationRaw = offMinDeviationRaw;
            _offMaxDeviationRaw = offMaxDeviationRaw;
        }

        public IDataElementAddress BaseAddress { get; }
        public bool Active => _active;
        public virtual DataBool Allowed => _allowed;

        public Color ActiveColor
        {
            get => _color;
            set
            {
                // Returning early on equal values means bindings are notified only when the colour
                // really changes.
                if (_color == value) return;
                _color = value;
                OnPropertyChanged(nameof(ActiveColor));
            }
        }

        public Color ActiveBorderColor
        {
            get => _borderColor;
            set
            {
                if (_borderColor == value) return;
                _borderColor = value;
                OnPropertyChanged(nameof(ActiveBorderColor));
            }
        }

        public Color ActiveTextColor
        {
            get => _activeTextColor;
            set
            {
                if (_activeTextColor == value) return;
                _activeTextColor = value;
                OnPropertyChanged(nameof(ActiveTextColor));
            }
        }

        protected virtual VentilationMode AllowedVentilationModes
        {
            get => _allowedVentilationModes;
            set => _allowedVentilationModes = value;
        }

        public virtual DataBool LockInTunnel => _lockInTunnel; 

        public virtual bool Installed
        {
            get => _installed;
            set => _installed = value;
        }

        public double AverageTemp
        {
            get => _averageTemperature;
            set
            {
                // _tolerance is Double.Epsilon, so any non-zero difference replaces the value, for
                // example 20.0 to 20.05. If either value is NaN the comparison is false and
                // nothing is stored. No change notification is raised here.
                if (Math.Abs(_averageTemperature - value) > _tolerance)
                    _averageTemperature = value;
            }
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        public DataDouble OffTemperature => _offTemperature;
        public DataDouble OnTemperature => _onTemperature;
        public DataInt TimerUsed => _timerUsed;

        /// <summary>
        /// True when a timer label is showing or when allow/lock text is shown instead.
        /// </summary>
        public bool TimerAllowVisible => _timerVisible || AllowVisible;

        public bool TimerVisible => _timerVisible;

        /// <summary>
        /// These four visibility properties are plain auto-properties and do not raise
        /// PropertyChanged when set.
        /// </summary>
        public bool OffTempVisible { get; set; } = false;

        public bool OnTempVisible { get; set; } = false;

        public bool AvgTempVisible { get; set; } = false;

        public bool AllowVisible { get; set; } = false;

        private string _timer;

        public string Timer
        {
            get => _timer;
            set
            {
                if (_timer == value) return;
                _timer = value;
                OnPropertyChanged(nameof(Timer));
            }
        }

        /// <summary>
        /// Inside the variable-speed window this shows "VAR" instead of a number. Otherwise the off
        /// temperature is formatted with "F1" through DataDouble.ToString. This checks only the
        /// window, while OutputOffTempIsVar also requires OffTempVisible.
        /// </summary>
        public string OffTemperatureText
        {
            get
            {
                if (!InMinMaxVarSpeedWindow)
                {
                    return OffTemperature.ToString("F1");
                }

                return "VAR";
            }
        }

        public int CompareTo(object obj)
        {
            int returnValue = 0;
            OutputsAndTemperaturesDataItemBase temperature = obj as OutputsAndTemperaturesDataItemBase;
            // A null argument or one that is not this type falls through and returns 0, so it
            // counts as equal.
            if (temperature != null)
            {
                // Arguments are reversed (other compared to this), which gives descending order.
                // Rounding to one decimal makes 21.04 and 20.96 both 21.0, so such rows tie and
                // are ordered by description.
                returnValue = Math.Round(temperature.OnTemperature.GetValue(), 1).CompareTo(
                    Math.Round(OnTemperature.GetValue(), 1));
                if (returnValue == 0)
                {
                    // Also reversed, so descriptions sort descending. string.Compare uses the
                    // current culture.
                    returnValue = string.Compare(temperature.Description, Description);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// The index comes from the last segment of the base address.
        /// </summary>
        public virtual int Index => BaseAddress[BaseAddress.Count - 1].Index;

        public bool OutputAssigned
        {
            get => _relayAssigned;
            set => _relayAssigned = value;
        }

        public bool NotInMinMaxVarSpeedWindow => !InMinMaxVarSpeedWindow;

        public bool OutputOffTempIsNotVar => !OutputOffTempIsVar;

        public bool OutputOffTempIsVar
        {
            get
            {
                return InMinMaxVarSpeedWindow && OffTempVisible;
            }
        }

        public virtual bool InMinMaxVarSpeedWindow => false;
        public virtual bool Visible => true;
        public virtual bool ShowTimer => false;

        public bool AlternateMinVent
        {
            get => _alternateMinVent;
            set => _alternateMinVent = value;
        }

        protected IOutputsAndTemperaturesDataItemLinks DataItemLinks => _dataItemLinks;

        /// <summary>
        /// The raw value is converted on every read, so a unit change made after construction is
        /// reflected. The cached field is overwritten each time.
        /// </summary>
        protected double OnMinDeviation
        {
            get
            {
                _onMinDeviation = UnitConverter.ConvertTemperatureToUI(_onMinDeviationRaw, true);
                return _onMinDeviation;
            }
        }

        protected double OnMaxDeviation
        {
            get
            {
                _onMaxDeviation = UnitConverter.ConvertTemperatureToUI(_onMaxDeviationRaw, true);
                return _onMaxDeviation;
            }
        }

        protected double OffMinDeviation
        {
            get
            {
                _offMinDeviation = UnitConverter.ConvertTemperatureToUI(_offMinDeviationRaw, true);
                return _offMinDeviation;
            }
        }

        protected double OffMaxDeviation
        {
            get
            {
                _offMaxDeviation = UnitConverter.ConvertTemperatureToUI(_offMaxDeviationRaw, true);
                return _offMaxDeviation;
            }
        }

        /// <summary>
        /// These are write-only. Each assignment wraps the address in a new DataElement with a null
        /// second argument, replacing the previous element.
        /// </summary>
        protected IDataElementAddress AllowedAddress
        {
            set => _allowedDataElement = new DataElement(value, null);
        }

        protected IDataElementAddress LockInTunnelAddress
        {
            set => _lockInTunnelDataElement = new DataElement(value, null);
        }

        protected IDataElementAddress OffTemperatureAddress
        {
            set => _offTemperatureDataElement = new DataElement(value, null);
        }

        protected IDataElementAddress OnTemperatureAddress
        {
            set => _onTemperatureDataElement = new DataElement(value, null);
        }

        protected IDataElementAddress TimerUsedAddress
        {
            set => _timerUsedDataElement = new DataElement(value, null);
        }

        /// <summary>
        /// Subclasses supply the bounds for the on and off temperatures.
        /// </summary>
        public abstract double OnMaxValue { get; }
        public abstract double OnMinValue { get; }
        public abstract double OffMaxValue { get; }
        public abstract double OffMinValue { get; }

        private double _tolerance = Double.Epsilon;

        /// <summary>
        /// Subclasses route each incoming data element into the matching wrapper or field.
        /// </summary>
        public abstract void TryUpdate(IDataElement dataElement);

        /// <summary>
        /// Allow mode takes precedence over the timer. Lock-in-tunnel is checked before allowed,
        /// and these branches return without touching _timerVisible.
        /// </summary>
        protected string SetTimerDisplay()
        {
            if (AllowVisible)
            {
                if (LockInTunnel.GetValue())
                {
                    return "Locked In Tun.";
                }
                else if (Allowed.GetValue())
                {
                    return "Allowed";
                }

                return "Not Allowed";
            }

            // Code -1 hides the timer and gives an empty string, and codes 0 to 5 show a label.
            // Any other code returns "error" and leaves _timerVisible as it was.
            switch (_timerUsed.GetValue())
            {

               case -1:
                    _timerVisible = false;
                    return "";
                case 0:
                    _timerVisible = true;
                    return "--";
                case 1:
                    _timerVisible = true;
                    return "TIMER1";
                case 2:
                    _timerVisible = true;
                    return "TIMER2";
                case 3:
                    _timerVisible = true;
                    return "MINVNT";
                case 4:
                    _timerVisible = true;
                    return "STIRON";
                case 5:
                    _timerVisible = true;
                    return "MINCYC";
                default:
                    return "error";
            }
        }

        // Event Handlers

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// No setter in this class passes nameof(OnTemperature), so the flag is raised only when a
        /// caller passes that name. The flag is set before the event fires, so handlers already see
        /// it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // to handle changes in output/temperaturs via master inout config view/screen:
            
            if (propertyName == nameof(OnTemperature))
            {
                App.OutputsAndTemperaturesData.OnTempChanged = true;
            }

            // The null-conditional call makes raising with no subscribers a no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
