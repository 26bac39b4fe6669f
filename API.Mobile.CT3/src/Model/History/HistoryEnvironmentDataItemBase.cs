/*
 * Shared model for one day of environment history. It holds the day number, humidity, temperature,
 * times of day and ventilation modes together with their display texts. Each numeric setter
 * ignores repeated values, stores the new value and derives a text from it, writing "--" when the
 * value falls outside a fixed range; the text setters then raise property change notifications for
 * binding. Subclasses supply TryUpdate, Subscribe and Unsubscribe and call the protected setters
 * from incoming data elements. SortKey orders items through CompareTo and raises SortChange
 * whenever it changes.
 */
using LanriLin.Communication.Facp;
using System;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public abstract class HistoryEnvironmentDataItemBase : BaseModel, IComparable, IHistoryItem
    {
        private uint _sortKey;
        private int _dayNumber;
        /// <summary>
        /// Starts at uint.MaxValue, which is above the limit of 100, so the minimum counts as unset
        /// and its text starts as "--".
        /// </summary>
        private uint _minHumidity = uint.MaxValue;
        private uint _maxHumidity;
        private double _minTemp;
        private double _maxTemp;
        private HistoryVentilationMode _maxMode;
        private HistoryVentilationMode _minMode;
        private string _minTempText;
        private string _maxTempText;
        private string _heatZoneTime;
        private string _totalTime;
        /// <summary>
        /// The time texts start empty rather than null.
        /// </summary>
        private string _minTime = string.Empty;
        private string _maxTime = string.Empty;
        private string _dayNumberText;
        private string _minHumidityText = "--";
        private string _maxHumidityText = "--";

        /// <summary>
        /// Receives each incoming data element; the subclass uses the element's address to decide
        /// which property to set.
        /// </summary>
        public abstract void TryUpdate(IDataElement dataElement, bool first, bool last);

        public string MaximumResourceText { get { return API.Mobile.CT3.Resx.AppResources.History_Environment_ModeTemperature_MaximumText; } }
        public string MinimumResourceText { get { return API.Mobile.CT3.Resx.AppResources.History_Environment_ModeTemperature_MinimumText; } }
                
        /// <summary>
        /// Stores the address that subclass entries are matched against, and how many of its
        /// leading parts must match.
        /// </summary>
        public HistoryEnvironmentDataItemBase(IDataElementAddress baseAddress, int baseAddressLength)
        {
            BaseAddress = baseAddress;
            BaseAddressLength = baseAddressLength;
        }

        public uint SortKey
        {
            get
            {
                return _sortKey;
            }
            set
            {
                if (value != _sortKey)
                {
                    _sortKey = value;
                    // Raised only on an actual change and with null event args. CompareTo reads
                    // this key, so listeners can use the event to re-sort.
                    OnSortChange(null);
                }
            }
        }

        public IDataElementAddress BaseAddress
        {
            get;
            protected set;
        }

        protected int BaseAddressLength
        {
            get;
            set;
        }

        public int DayNumber
        {
            get
            {
                return _dayNumber;
            }
            protected set
            {
                // Because _dayNumber starts at 0, setting 0 on a new item returns here and
                // DayNumberText stays null.
                if (value == _dayNumber)
                {
                    return;
                }
                _dayNumber = value;

                // The no-day marker depends on IsCT2: it is 65535 (ushort.MaxValue) when IsCT2 is
                // true and int.MinValue otherwise. For example, with IsCT2 false, 12 gives
                // DayNumberText "12". int.MinValue gives "--" and also resets HeatZoneTime and
                // TotalTime to "0:00".
                if (_dayNumber != (IsCT2 ? ushort.MaxValue : int.MinValue))
                {
                    DayNumberText = DayNumber.ToString();
                }
                else
                {
                    HeatZoneTime = "0:00";
                    TotalTime = "0:00";
                    DayNumberText = "--";
                }
            }
        }

        public string DayNumberText
        {
            get
            {
                return _dayNumberText;
            }
            protected set
            {
                if (value == _dayNumberText)
                {
                    return;
                }
                _dayNumberText = value;
                OnPropertyChanged(nameof(DayNumberText));
            }
        }

        public string HeatZoneTime
        {
            get
            {
                return _heatZoneTime;
            }
            set
            {
                if (value == _heatZoneTime)
                {
                    return;
                }
                _heatZoneTime = value;
                OnPropertyChanged(nameof(HeatZoneTime));
            }
        }

        public string TotalTime
        {
            get
            {
                return _totalTime;
            }
            set
            {
                if (value == _totalTime)
                {
                    return;
                }
                _totalTime = value;
                OnPropertyChanged(nameof(TotalTime));
            }
        }

        public uint MinHumidity
        {
            get
            {
                return _minHumidity;
            }
            protected set
            {
                if (value == _minHumidity)
                {
                    return;
                }
                _minHumidity = value;
                // Values above 100 show "--". For example, 45 gives "45" and 255 gives "--".
                if (_minHumidity > 100)
                {
                    MinHumidityText = "--";
                }
                else
                {
                    MinHumidityText = _minHumidity.ToString();
                }
            }
        }

        public string MinHumidityText
        {
            get
            {
                return _minHumidityText;
            }
            set
            {
                if (_minHumidityText != value)
                {
                    _minHumidityText = value;
                }
                // Raises the notification on every assignment, even when the text is unchanged.
                OnPropertyChanged(nameof(MinHumidityText));
            }
        }

        public uint MaxHumidity
        {
            get
            {
                return _maxHumidity;
            }
            protected set
            {
                if (value == _maxHumidity)
                {
                    return;
                }
                _maxHumidity = value;

                // As with the minimum, values above 100 show "--".
                if (_maxHumidity > 100 || _maxHumidity < 0)
                {
                    MaxHumidityText = "--";
                }
                else
                {
                    MaxHumidityText = _maxHumidity.ToString();
                }
            }
        }

        public string MaxHumidityText
        {
            get
            {
                return _maxHumidityText;
            }
            set
            {
                if (_maxHumidityText != value)
                {
                    _maxHumidityText = value;
                }
                OnPropertyChanged(nameof(MaxHumidityText));
            }
        }

        public double MinTemp
        {
            get
            {
                return _minTemp;
            }
            protected set
            {
                // Uses Equals rather than ==, so a repeated NaN also counts as unchanged and
                // returns early.
                if (value.Equals(_minTemp))
                {
                    return;
                }
                _minTemp = value;
                // Values outside -50 to 300 show "--". Other values are formatted with one decimal
                // in the current culture: 21 gives "21.0", or "21,0" where a comma is the decimal
                // separator.
                if (_minTemp > 300 || _minTemp < -50)
                {
                    MinTempText = "--";
                }
                else
                {
                    MinTempText = _minTemp.ToString("0.0");
                }
                // Raised after the text update, so listeners see both the number and its text
                // changed.
                OnPropertyChanged(nameof(MinTemp));
            }
        }

        public string MinTempText
        {
            get
            {
                return _minTempText;
            }
            // Private, so only the MinTemp setter writes this text.
            private set
            {
                if (value == _minTempText)
                {
                    return;
                }
                _minTempText = value;
                OnPropertyChanged(nameof(MinTempText));
            }
        }

        public string MaxTempText
        {
            get
            {
                return _maxTempText;
            }
            private set
            {
                if (value == _maxTempText)
                {
                    return;
                }
                _maxTempText = value;
                OnPropertyChanged(nameof(MaxTempText));
            }
        }

        public double MaxTemp
        {
            get
            {
                return _maxTemp;
            }
            protected set
            {
                if (value.Equals(_maxTemp))
                {
                    return;
                }
                _maxTemp = value;
                // Uses the same range and format as MinTemp.
                if (_maxTemp > 300 || _maxTemp < -50)
                {
                    MaxTempText = "--";
                }
                else
                {
                    MaxTempText = _maxTemp.ToString("0.0");
                }
                // Raised after MaxTempText has been refreshed.
                OnPropertyChanged(nameof(MaxTemp));
            }
        }

        public string MinTime
        {
            get
            {
                return _minTime;
            }
            protected set
            {
                if (value == _minTime)
                {
                    return;
                }
                _minTime = value;
                OnPropertyChanged(nameof(MinTime));
            }
        }

        public string MaxTime
        {
            get
            {
                return _maxTime;
            }
            protected set
            {
                if (value == _maxTime)
                {
                    return;
                }
                _maxTime = value;
                OnPropertyChanged(nameof(MaxTime));
            }
        }

        public HistoryVentilationMode MinMode
        {
            get
            {
                return _minMode;
            }
            protected set
            {
                if (value == _minMode)
                {
                    return;
                }
                _minMode = value;
                OnPropertyChanged(nameof(MinMode));
            }
        }

        public HistoryVentilationMode MaxMode
        {
            get
            {
                return _maxMode;
            }
            protected set
            {
                if (value == _maxMode)
                {
                    return;
                }
                _maxMode = value;
                OnPropertyChanged(nameof(MaxMode));
            }
        }

        public bool TodaysValues
        {
            get;
            protected set;
        }

        /// <summary>
        /// Orders items ascending by SortKey. For example, if this key is 3 and the other is 5, the
        /// result is -1. A null argument or an object of another type compares as equal (0) rather
        /// than throwing.
        /// </summary>
        public int CompareTo(object obj)
        {
            HistoryEnvironmentDataItemBase historyItem = obj as HistoryEnvironmentDataItemBase;
            int comparison = 0;
            if (historyItem != null)
            {
                if (historyItem.SortKey > this.SortKey)
                {
                    comparison = -1;
                }
                else if (historyItem.SortKey < this.SortKey)
                {
                    comparison = 1;
                }

            }
            return comparison;
        }

        public abstract Task Subscribe();

        public abstract Task Unsubscribe();

        /// <summary>
        /// Raised by the SortKey setter.
        /// </summary>
        public event EventHandler SortChange;
        protected virtual void OnSortChange(EventArgs e)
        {
            SortChange?.Invoke(this, e);
        }

        /// <summary>
        /// Each nonzero member is a distinct power of two, and X is zero.
        /// </summary>
        public enum HistoryVentilationMode : int
        {
            X = 0,
            P = 1,
            N = 2,
            T = 4,
            P2N = 8,
            N2T = 16,
            P2T = 32,
            T2N = 64,
            N2P = 128,
            T2P = 256
        }

    }
}
