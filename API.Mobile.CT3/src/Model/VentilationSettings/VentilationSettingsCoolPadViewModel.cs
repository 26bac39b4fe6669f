/*
 * Mirrors one cool pad's settings and status from controller elements for a settings page. The
 * constructor builds one data element per setting, sets each element's second address segment to
 * the pad index, and wraps most of them in DataUInt or DataDouble values that start at 0.
 * TryUpdate first matches an incoming element on the pad through the first two segments, then on
 * its child path. It decodes the bytes, updates the wrapper or field and any display string, and
 * raises PropertyChanged for the bound name. The RH-installed flag comes from an element outside
 * the pad's subtree and decides how DisableAboveRH is shown.
 */
using LanriLin.Communication.Facp;
using System;
using System.ComponentModel;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3.Model.VentilationSettings {
    /// <summary>
    /// View model for one cool pad, picked by a zero-based index. Values arrive through
    /// TryUpdate; the page writes edits back through the DataUInt and DataDouble values.
    /// </summary>
    public class VentilationSettingsCoolPadViewModel : INotifyPropertyChanged {
        /// <summary>
        /// The first two address segments pick the cool pad root and the pad. TryUpdate compares
        /// these against BaseAddress, then compares the remaining segments against the child paths.
        /// </summary>
        const int BaseAddressLength = 2;

        /// <summary>
        /// One element per pad setting, each created with a null second argument; the constructor
        /// gives each address the pad index in segment 1.
        /// </summary>
        readonly IDataElement _humidistatDisableAboveRHDataElement;
        readonly IDataElement _factoryRHNumberOfDataElement;
        readonly IDataElement _humidistatStatusDataElement;

        readonly IDataElement _coolpadAllowedStartDataElement;
        readonly IDataElement _coolpadAllowedStatusDataElement;
        readonly IDataElement _absMinimumTemperatureDataElement;

        readonly IDataElement _waterOnTimeDataElement;
        readonly IDataElement _waterIncreaseDataElement;
        readonly IDataElement _waterMaxOnTimeDataElement;

        readonly IDataElement _extraAgressiveAboveDataElement;
        readonly IDataElement _extraAgressiveBelowDataElement;
        readonly IDataElement _RepetitionRateDataElement;

        readonly IDataElement _coolpadAllowedEndDataElement;
        readonly IDataElement _waterPrefillDataElement;
        readonly IDataElement _wetDryPadDataElement;
        readonly IDataElement _checkRateDataElement;

        readonly IDataElement _flushAtDataElement;
        readonly IDataElement _flushForDataElement;

        /// <summary>
        /// Zero-based pad index used in the addresses; the public Index adds one.
        /// </summary>
        readonly uint _index;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Pad root whose first two segments TryUpdate compares against every incoming element.
        /// </summary>
        IDataElementAddress BaseAddress { get; set; }



        /// <summary>
        /// _disableAboveRHInt holds the raw RH limit and _disableAboveRH its display text; both
        /// flags read false until their elements arrive.
        /// </summary>
        DataUInt _disableAboveRHInt;
        bool _blockedByRH = false, _rhInstalled = false;

        DataUInt _allowFromInt;
        DataUInt _allowToInt;
        bool _blockedByTime = false;

        DataDouble _notAllowedBelow;

        /// <summary>
        /// Stored as a plain uint with no DataUInt wrapper, so it is only shown, not written back
        /// through a wrapper.
        /// </summary>
        uint _waterOnTime = 0u;
        DataUInt _waterIncrease;
        DataUInt _maxWaterOnAllowed;

        DataDouble _extraAgressiveAbove;
        DataDouble _extraAgressiveBelow;

        DataUInt _waterPrefill;
        DataUInt _wetDryPad;
        DataUInt _repetitionRateInt;
        DataUInt _checkRate;

        DataUInt _flushAtInt;
        DataUInt _flushForInt;
        string _disableAboveRH;

        /// <summary>
        /// For index 0 the root's second segment stays as Coolpad.Root has it, and any other index
        /// overwrites it. Convert.ToUInt16 throws OverflowException for an index above 65535.
        /// </summary>
        public VentilationSettingsCoolPadViewModel(UInt32 index) {
            BaseAddress = new DataElementAddress(Coolpad.Root);
            if (index != 0) {
                BaseAddress[1].Index = Convert.ToUInt16(index);
            }
            _index = index;

            _humidistatDisableAboveRHDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.Humidistat.DisableAboveRH), null);
            // Setting segment 1 to the pad index makes the element's address agree with
            // BaseAddress in the first two segments, which is the first test in TryUpdate.
            _humidistatDisableAboveRHDataElement.Address[1].Index = (UInt16)_index;

            _factoryRHNumberOfDataElement = new DataElement(new DataElementAddress(BaseAddress, FactoryRH.NumberOf), null);
            _factoryRHNumberOfDataElement.Address[1].Index = (UInt16)_index;

            _humidistatStatusDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.Humidistat.Status), null);
            _humidistatStatusDataElement.Address[1].Index = (UInt16)_index;

            _coolpadAllowedStartDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.Allowed.Start), null);
            _coolpadAllowedStartDataElement.Address[1].Index = (UInt16)_index;

            _coolpadAllowedEndDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.Allowed.End), null);
            _coolpadAllowedEndDataElement.Address[1].Index = (UInt16)_index;

            _coolpadAllowedStatusDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.Allowed.Status), null);
            _coolpadAllowedStatusDataElement.Address[1].Index = (UInt16)_index;

            _absMinimumTemperatureDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.AbsMinTemp.MinimumTemperature), null);
            _absMinimumTemperatureDataElement.Address[1].Index = (UInt16)_index;

            _waterOnTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.WaterOnTime), null);
            _waterOnTimeDataElement.Address[1].Index = (UInt16)_index;

            _waterIncreaseDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.WaterIncrease), null);
            _waterIncreaseDataElement.Address[1].Index = (UInt16)_index;

            _waterMaxOnTimeDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.WaterMaxOnTime), null);
            _waterMaxOnTimeDataElement.Address[1].Index = (UInt16)_index;

            _extraAgressiveAboveDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.ExtraAgressiveAbove), null);
            _extraAgressiveAboveDataElement.Address[1].Index = (UInt16)_index;

            _extraAgressiveBelowDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.ExtraAgressiveBelow), null);
            _extraAgressiveBelowDataElement.Address[1].Index = (UInt16)_index;

            _RepetitionRateDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.RepetitionRate), null);
            _RepetitionRateDataElement.Address[1].Index = (UInt16)_index;

            _waterPrefillDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.PrefillTime), null);
            _waterPrefillDataElement.Address[1].Index = (UInt16)_index;

            _wetDryPadDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.FullOnTime), null);
            _wetDryPadDataElement.Address[1].Index = (UInt16)_index;

            _checkRateDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadWaterTimer.RepetitionRateInterval), null);
            _checkRateDataElement.Address[1].Index = (UInt16)_index;

            _flushAtDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadFlush.Start), null);
            _flushAtDataElement.Address[1].Index = (UInt16)_index;

            _flushForDataElement = new DataElement(new DataElementAddress(BaseAddress, Coolpad.CoolpadFlush.RunFor), null);
            _flushForDataElement.Address[1].Index = (UInt16)_index;


            // Every wrapper starts at 0 and stays tied to its element. The temperature wrappers
            // pass false for NotAllowedBelow and true for the two ExtraAgressive values, the same
            // flags their TryUpdate conversions use.
            _disableAboveRHInt = new DataUInt(0, _humidistatDisableAboveRHDataElement, UnitType.Unitless);
            _checkRate = new DataUInt(0, _checkRateDataElement, UnitType.Unitless);
            _waterIncrease = new DataUInt(0, _waterIncreaseDataElement, UnitType.Unitless);
            _notAllowedBelow = new DataDouble(0.0, _absMinimumTemperatureDataElement, UnitType.TemperatureUnit, false);
            _extraAgressiveAbove = new DataDouble(0.0, _extraAgressiveAboveDataElement, UnitType.TemperatureUnit, true);
            _extraAgressiveBelow = new DataDouble(0.0, _extraAgressiveBelowDataElement, UnitType.TemperatureUnit, true);
            _maxWaterOnAllowed = new DataUInt(0, _waterMaxOnTimeDataElement, UnitType.Unitless);
            _waterPrefill = new DataUInt(0, _waterPrefillDataElement, UnitType.Unitless);
            _wetDryPad = new DataUInt(0, _wetDryPadDataElement, UnitType.Unitless);
            _repetitionRateInt = new DataUInt(0, _RepetitionRateDataElement, UnitType.Unitless);
            _allowToInt = new DataUInt(0, _coolpadAllowedEndDataElement, UnitType.Unitless);
            _allowFromInt = new DataUInt(0, _coolpadAllowedStartDataElement, UnitType.Unitless);
            _flushAtInt = new DataUInt(0, _flushAtDataElement, UnitType.Unitless);
            _flushForInt = new DataUInt(0, _flushForDataElement, UnitType.Unitless);
        }

        public String HeadingText => AppResources.VentilationSettings_CoolPad_Control_Title;

        /// <summary>
        /// One-based for display: pad index 0 shows as 1.
        /// </summary>
        public UInt32 Index => _index + 1;

        public DataUInt DisableAboveRHInt {
            get => _disableAboveRHInt;
        }

        /// <summary>
        /// The setter stores the text without raising PropertyChanged; the change is announced by
        /// TryUpdate, which writes the backing field directly.
        /// </summary>
        public String DisableAboveRH {
            get => _disableAboveRH;
            set {
                _disableAboveRH = value;
            }
            
        }

        public bool BlockedByRH => _blockedByRH;
        public bool RHInstalled => _rhInstalled;
        public DataUInt AllowFromInt => _allowFromInt;
        /// <summary>
        /// AllowFrom, AllowTo, RepetitionRate, FlushAt and FlushFor hold formatted text that
        /// TryUpdate rebuilds whenever the matching integer value arrives.
        /// </summary>
        public String AllowFrom { get; set; }

        public DataUInt AllowToInt => _allowToInt;
        public String AllowTo { get; set; }

        public bool BlockedByTime => _blockedByTime;

        public DataDouble NotAllowedBelow => _notAllowedBelow;

        public uint WaterOnTime => _waterOnTime;
        public DataUInt WaterIncrease => _waterIncrease;
        public DataUInt MaxWaterOnAllowed => _maxWaterOnAllowed;

        public DataUInt WaterPrefill => _waterPrefill;
        public DataUInt WetDryPad => _wetDryPad;
        public DataUInt RepetitionRateInt => _repetitionRateInt;
        public String RepetitionRate { get; set; }
        public DataUInt CheckRate => _checkRate;

        public DataUInt FlushAtInt => _flushAtInt;
        public String FlushAt { get; set; }
        public DataUInt FlushForInt => _flushForInt;
        public String FlushFor { get; set; }

        public DataDouble ExtraAgressiveAbove { get => _extraAgressiveAbove; }
        public DataDouble ExtraAgressiveBelow { get => _extraAgressiveBelow; }

        /// <summary>
        /// Routes one incoming element to the field it matches. Elements for other pads or unknown
        /// paths change nothing; CT2 and CT3 pads use the same layout, so isCT2 changes nothing. Every branch reads Value with BitConverter, which throws if Value
        /// is null or shorter than the width read.
        /// </summary>
        public void TryUpdate(IDataElement dataElement, bool isCT2) {
            IDataElementAddress address = dataElement.Address;

            // Elements for another pad, or outside the cool pad root, fail here. Only then is the
            // FactoryRH count checked at the bottom.
            if (DataElementAddress.AreEqual(address, BaseAddress, 0, BaseAddressLength )) {
                if (DataElementAddress.AreEqual(address, Coolpad.Humidistat.DisableAboveRH, BaseAddressLength, BaseAddressLength)) {
                    // ToUInt32 reads four bytes. The display text depends on _rhInstalled, and the
                    // FactoryRH branch below recomputes it too, so the text is right whichever
                    // element arrives last. If the limit arrives first, it shows "Not Installed"
                    // until a nonzero count arrives, and then the stored value is shown.
                    _disableAboveRHInt.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    if (RHInstalled) {
                        _disableAboveRH = _disableAboveRHInt.ToString();
                    } else {
                        _disableAboveRH = "Not Installed";
                    }
                    OnPropertyChanged(nameof(DisableAboveRH));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.Humidistat.Status, BaseAddressLength, BaseAddressLength)) {
                    // ToBoolean reads one byte; any nonzero byte means blocked.
                    _blockedByRH = BitConverter.ToBoolean(dataElement.Value, 0);
                    OnPropertyChanged(nameof(BlockedByRH));
                }

                else if (DataElementAddress.AreEqual(address, Coolpad.Allowed.Start, BaseAddressLength, BaseAddressLength)) {
                    _allowFromInt.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    // Clock12 is used only when the current clock type is Hour12; every other
                    // clock type formats as 24-hour time.
                    UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                    if (UnitConverter.CurrentClockType == ClockType.Hour12) timeFormat = UnitConverter.TimeFormat.Clock12;
                    AllowFrom = UnitConverter.ConvertTimeToUIString(_allowFromInt.GetValue(), timeFormat);
                    OnPropertyChanged(nameof(AllowFrom));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.Allowed.End, BaseAddressLength, BaseAddressLength)) {
                    _allowToInt.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                    if (UnitConverter.CurrentClockType == ClockType.Hour12) timeFormat = UnitConverter.TimeFormat.Clock12;
                    AllowTo = UnitConverter.ConvertTimeToUIString(_allowToInt.GetValue(), timeFormat);
                    OnPropertyChanged(nameof(AllowTo));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.Allowed.Status, BaseAddressLength, BaseAddressLength)) {
                    // The status byte is inverted: a nonzero status means allowed, so
                    // BlockedByTime is false.
                    _blockedByTime = !BitConverter.ToBoolean(dataElement.Value, 0);
                    OnPropertyChanged(nameof(BlockedByTime));
                }

                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.AbsMinTemp.MinimumTemperature, BaseAddressLength, BaseAddressLength + 1)) {
                    // Read as a signed Int32 so that temperatures below zero survive, then
                    // converted to the UI unit. This path has one more level (AbsMinTemp) than the
                    // other water-timer paths, so its comparison passes BaseAddressLength + 1.
                    _notAllowedBelow.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged(nameof(NotAllowedBelow));
                }

                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.WaterOnTime, BaseAddressLength, BaseAddressLength)) {
                    // Replaces the field and raises PropertyChanged; no wrapper is updated.
                    _waterOnTime = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnPropertyChanged(nameof(WaterOnTime));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.WaterIncrease, BaseAddressLength, BaseAddressLength)) {
                    _waterIncrease.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(WaterIncrease));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.WaterMaxOnTime, BaseAddressLength, BaseAddressLength)) {
                    _maxWaterOnAllowed.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(MaxWaterOnAllowed));
                }

                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.ExtraAgressiveAbove, BaseAddressLength, BaseAddressLength)) {
                    // Signed like the minimum temperature, but converted with true, matching the
                    // flag these two DataDouble wrappers were built with.
                    _extraAgressiveAbove.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), true));
                    OnPropertyChanged(nameof(ExtraAgressiveAbove));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.ExtraAgressiveBelow, BaseAddressLength, BaseAddressLength)) {
                    _extraAgressiveBelow.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), true));
                    OnPropertyChanged(nameof(ExtraAgressiveBelow));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.RepetitionRate, BaseAddressLength, BaseAddressLength)) {
                    _repetitionRateInt.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    // Rendered as minutes and seconds, unlike the clock-formatted start times.
                    RepetitionRate = UnitConverter.ConvertTimeToUIString(_repetitionRateInt.GetValue(), UnitConverter.TimeFormat.MinutesSeconds);
                    OnPropertyChanged(nameof(RepetitionRate));
                }

                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.PrefillTime, BaseAddressLength, BaseAddressLength)) {
                    _waterPrefill.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(WaterPrefill));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.FullOnTime, BaseAddressLength, BaseAddressLength)) {
                    _wetDryPad.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(WetDryPad));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadWaterTimer.RepetitionRateInterval, BaseAddressLength, BaseAddressLength)) {
                    _checkRate.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged(nameof(CheckRate));
                }

                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadFlush.Start, BaseAddressLength, BaseAddressLength)) {
                    _flushAtInt.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                    if (UnitConverter.CurrentClockType == ClockType.Hour12) timeFormat = UnitConverter.TimeFormat.Clock12;
                    // The flush start is a time of day and follows the same 12/24-hour choice as
                    // the allowed window.
                    FlushAt = UnitConverter.ConvertTimeToUIString(_flushAtInt.GetValue(), timeFormat);
                    OnPropertyChanged(nameof(FlushAt));
                }
                else if (DataElementAddress.AreEqual(address, Coolpad.CoolpadFlush.RunFor, BaseAddressLength, BaseAddressLength)) {
                    _flushForInt.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    // The flush duration is rendered as hours and minutes rather than as a time of
                    // day.
                    FlushFor = UnitConverter.ConvertTimeToUIString(_flushForInt.GetValue(), UnitConverter.TimeFormat.HoursMinutes);
                    OnPropertyChanged(nameof(FlushFor));
                }



            } else if (DataElementAddress.AreEqual(dataElement.Address, FactoryRH.NumberOf, false)) {
                // Any nonzero count counts as installed: a count of 2 gives true, and 0 gives
                // false and the "Not Installed" text.
                _rhInstalled = (BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                if (!_rhInstalled) {
                    _disableAboveRH = "Not Installed";
                    
                } else {
                    _disableAboveRH = _disableAboveRHInt.ToString();
                }
                OnPropertyChanged(nameof(DisableAboveRH));
            }
            
        }

        /// <summary>
        /// Takes explicit names rather than using CallerMemberName, so every caller passes nameof
        /// of the property it changed.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
