/*
 * Mirrors one house's live controller values (ventilation mode, alarm state, bird age, setpoint
 * and average temperature, and water used today) as bindable properties for the mobile UI. The
 * constructor points every address at this house's index, and SubscribeElements registers
 * TryUpdate as the callback for the unit addresses and the value addresses. TryUpdate decodes each
 * little raw byte value according to the house type, then sets a property. Temperature and water
 * setters build the display text from the unit last received, so the temperature and volume units
 * should arrive before the values they format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using API.Mobile.CT3.Model.Alarms;
using API.Mobile.CT3.Resx;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.FarmConditions
{
    public class FarmConditionsEntry : INotifyPropertyChanged
    {
        // addresses
        private DataElementAddress _alarmStateAddress;
        private const string FormatStringTemperatureCelsius = "F1";
        private const double StepSizeTemperatureCelsius = 0.1;
        private const string FormatStringTemperatureFahrenheit = "F1";
        private const double StepSizeTemperatureFahrenheit = 0.1;
        private IDataElementAddress _numberOfWaterMetersAddress;
        private IDataElementAddress _CurrentModeAddress;
        private IDataElementAddress _birdAgeAddress;
        private IDataElementAddress _setTemperatureAddress;
        private IDataElementAddress _avgTemperatureAddress;
        private IDataElementAddress _totalWaterAddress;

        // element values
        private string _currentMode;
        private AlarmEngineState _state;
        private int _birdAge;
        /// <summary>
        /// A value of -1 with "-" text means no value has been received yet; the first decoded
        /// value differs from -1 in nearly every case, so it replaces the placeholder text.
        /// </summary>
        private double _setTemp = -1;
        private double _avgTemp = -1;
        private double _totalWater = -1;
        private string _setTempText = "-";
        private string _avgTempText = "-";
        private string _totalWaterText = "-";
        private string _alarmImageSource = "alarm_green.png";
        private IDataElementAddress _addressUnitTemperature;
        private IDataElementAddress _addressUnitVolume;
        private IDataElementAddress _addressCt2Units;
        /// <summary>
        /// These are set only by TryUpdate from the unit elements, and no text is rebuilt when they
        /// change; the new unit shows up the next time the related value itself changes.
        /// </summary>
        private TemperatureUnit _tempUnit;
        private VolumeUnit _waterUnit;
        private CT2Unit _ct2units;
        private double _waterAmountTotal;
        private List<IDataElementAddress> _addresses;

        /// <summary>
        /// Builds every address from its template and sets its first component's index to this
        /// house, so that subscriptions and the index check in TryUpdate both work per house.
        /// </summary>
        public FarmConditionsEntry(House house)
        {
            House = house;

            _alarmStateAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.AlarmEngine.State);
            _numberOfWaterMetersAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryWaterMeter.NumberOf);

            _CurrentModeAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.CurrentMode);
            _birdAgeAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.AgeDay.AgeDayNumber);
            _setTemperatureAddress =
                new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.SetpointTemperature.Setpoint);
            _avgTemperatureAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TempValue);
            _totalWaterAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.WaterManagement.Consumption.TotalManagement.Today.Amount);
            _addressUnitTemperature = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.UnitTemperature);
            _addressUnitVolume = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.UnitVolume);
            _addressCt2Units = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.CT2Units);


            _alarmStateAddress[0].Index = (ushort)house.Index;
            _numberOfWaterMetersAddress[0].Index = (ushort)house.Index;
            
            _CurrentModeAddress[0].Index =
                (ushort)house.Index;
            _birdAgeAddress[0].Index = (ushort)house.Index;
            _setTemperatureAddress[0].Index = (ushort)house.Index;
            _avgTemperatureAddress[0].Index = (ushort)house.Index;
            _totalWaterAddress[0].Index = (ushort)house.Index;
            _addressUnitTemperature[0].Index = (ushort)house.Index;
            _addressUnitVolume[0].Index = (ushort)house.Index;
            _addressCt2Units[0].Index = (ushort)house.Index;

            HouseName = house.FullHouseName;
            HouseIndex = house.Index;

            // Lists the addresses subscribed as a batch; the unit addresses are left out because
            // SubscribeElements picks between them by house type.
            _addresses = new List<IDataElementAddress>()
            {
                _alarmStateAddress,
                _numberOfWaterMetersAddress,
                _CurrentModeAddress,
                _birdAgeAddress,
                _setTemperatureAddress,
                _avgTemperatureAddress,
                _totalWaterAddress
            };
        }

        public House House { get; set; }

        public string CurrentHouseMode
        {
            get => _currentMode;
            set
            {
                if (_currentMode != value)
                {
                    _currentMode = value;
                    OnPropertyChanged(nameof(CurrentHouseMode));
                }
            }
        }

        public int BirdAge
        {
            get => _birdAge;
            set
            {
                if (_birdAge != value)
                {
                    _birdAge = value;
                    OnPropertyChanged(nameof(BirdAge));
                }
            }
        }

        /// <summary>
        /// The setter has no equality check, so each alarm update re-sets the image and raises
        /// AlarmImageSource's change event even when the state is unchanged; no change event is
        /// raised for this property itself.
        /// </summary>
        public AlarmEngineState AlarmEngineState
        {
            get => _state;
            set
            {
                _state = value;
                // Suspended and Pending map to orange and Alarm maps to red; NoAlarm, Recovered
                // and any unlisted value map to green.
                switch (_state)
                {
                    case AlarmEngineState.Suspended:
                    case AlarmEngineState.Pending:
                        AlarmImageSource = "alarm_orange.png";
                        break;
                    case AlarmEngineState.Alarm:
                        AlarmImageSource = "alarm_red.png";
                        break;
                    case AlarmEngineState.NoAlarm:
                    case AlarmEngineState.Recovered:
                    default:
                        AlarmImageSource = "alarm_green.png";
                        break;
                }
            }
        }

        public double SetTemp
        {
            get => _setTemp;
            set
            {
                if (_setTemp != value)
                {
                    _setTemp = value;
                    // The "N1" format gives one decimal with group separators; for example 23.5
                    // becomes "23.5" followed by a space and the current temperature unit text.
                    SetTempText = _setTemp.ToString($"N{1}") + " " + CurrentTemperatureUnitText;
                }
            }
        }

        public double AvgTemp
        {
            get => _avgTemp;
            set
            {
                if (_avgTemp != value)
                {
                    _avgTemp = value;
                    AvgTempText = _avgTemp.ToString($"N{1}") + " " + CurrentTemperatureUnitText;
                }
            }
        }

        public double TotalWater
        {
            get => _totalWater;
            set
            {
                if (_totalWater != value)
                {
                    _totalWater = value;
                    // "N0" rounds water to a whole number for display, so 1234.6 is shown as
                    // "1,235" in a culture that uses a comma group separator, followed by the
                    // volume unit text.
                    TotalWaterText = _totalWater.ToString($"N{0}") + " " + CurrentVolumeUnitText;
                }
            }
        }

        /// <summary>
        /// Any unit other than Fahrenheit, including a value never received, falls back to the
        /// Celsius text.
        /// </summary>
        public string CurrentTemperatureUnitText
        {
            get
            {
                string text;
                if (_tempUnit == TemperatureUnit.Fahrenheit)
                    text = AppResources.UnitConversions_Temperature_Fahrenheit;
                else
                    text = AppResources.UnitConversions_Temperature_Celsius;
                return text;
            }
        }

        /// <summary>
        /// Likewise, any unit other than Gallon shows as liters.
        /// </summary>
        public string CurrentVolumeUnitText
        {
            get
            {
                string text;
                if (_waterUnit == VolumeUnit.Gallon)
                    text = AppResources.UnitConversions_Volume_Gallon;
                else
                    text = AppResources.UnitConversions_Volume_Liter;
                return text;
            }
        }

        public string SetTempText
        {
            get => _setTempText;
            set
            {
                if (_setTempText != value)
                {
                    _setTempText = value;
                    OnPropertyChanged(nameof(SetTempText));
                    // IsConnected has no setter of its own, so bindings to it refresh only when
                    // the setpoint text changes.
                    OnPropertyChanged(nameof(IsConnected));
                }
            }
        }

        public string AvgTempText
        {
            get => _avgTempText;
            set
            {
                if (_avgTempText != value)
                {
                    _avgTempText = value;
                    OnPropertyChanged(nameof(AvgTempText));
                }
            }
        }

        public string TotalWaterText
        {
            get => _totalWaterText;
            set
            {
                if (_totalWaterText != value)
                {
                    _totalWaterText = value;
                    OnPropertyChanged(nameof(TotalWaterText));
                }
            }
        }

        /// <summary>
        /// Raises a change event on every assignment, even with the same image name.
        /// </summary>
        public string AlarmImageSource
        {
            get => _alarmImageSource;
            set
            {
                _alarmImageSource = value;
                OnPropertyChanged(nameof(AlarmImageSource));
            }
        }

        /// <summary>
        /// Read live from the House each time it is asked for.
        /// </summary>
        public bool IsConnected => House.IsConnected;

        public string HouseName { get; private set; }

        public int HouseIndex { get; private set; }

        /// <summary>
        /// Each subscription registers TryUpdate, except the one for mobile app messages, which
        /// goes to TryUpdateMessage; a CT2 tunnel house subscribes to the CT2 unit address in place
        /// of the volume unit address.
        /// </summary>
        public async Task SubscribeElements(IFacpClient client)
        {
            await App.CommunicationManager.Subscribe(_addressUnitTemperature, TryUpdate, true, client);

            if (House.Type == HouseType.TunnelModeCT2)
                await App.CommunicationManager.Subscribe(_addressCt2Units, TryUpdate, true, client);
            else
                await App.CommunicationManager.Subscribe(_addressUnitVolume, TryUpdate, true, client);

            await App.CommunicationManager.Subscribe(_addresses, TryUpdate, true, client);
            await App.CommunicationManager.Subscribe(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.Messages, TryUpdateMessage, true, client);
        }

        /// <summary>
        /// Reverses SubscribeElements with the same house-type choice, so House.Type must not
        /// change between the two calls or the wrong unit address is removed.
        /// </summary>
        public async Task UnsubscribeElements(IFacpClient client)
        {
            await App.CommunicationManager.Unsubscribe(_addressUnitTemperature, TryUpdate, true, client);

            if (House.Type == HouseType.TunnelModeCT2)
                await App.CommunicationManager.Unsubscribe(_addressCt2Units, TryUpdate, true, client);
            else
                await App.CommunicationManager.Unsubscribe(_addressUnitVolume, TryUpdate, true, client);

            await App.CommunicationManager.Unsubscribe(_addresses, TryUpdate, true, client);
        }

        /// <summary>
        /// Called for each incoming element. It filters out empty values and other houses, then
        /// matches the address against each known address in turn. Each branch reads the first
        /// bytes of the value with BitConverter, which uses the machine's byte order.
        /// </summary>
        internal void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Value == null || dataElement.Value.Length == 0)
                return;

            // Only the first address component's index is compared, which is the one the
            // constructor set to the house index.
            if (HouseIndex != dataElement.Address[0].Index)
                return;

            // current mode
            if (DataElementAddress.AreEqual(dataElement.Address, _CurrentModeAddress, false))
            {
                // For example, a raw value of 3 on a non-CT2 house is cast to CurrentMode 3, while
                // a CT2 house first translates its own mode number to the CT3 enum.
                int current_mode = BitConverter.ToInt32(dataElement.Value, 0);

                if (House.Type == HouseType.TunnelModeCT2)
                    CurrentHouseMode = UnitConverterHelpers.ModeToString(UnitConverterHelpers.CT2CurrentModeToCT3(current_mode));
                else
                {
                    // Values outside 1 to 256, including 0 and negatives, show as Unknown.
                    if (current_mode >= 1 && current_mode <= 256)
                        CurrentHouseMode = UnitConverterHelpers.ModeToString((CurrentMode)current_mode);
                    else
                        CurrentHouseMode = UnitConverterHelpers.ModeToString(CurrentMode.Unknown);
                }
            }
            // alarm state
            else if (DataElementAddress.AreEqual(dataElement.Address, _alarmStateAddress, false))
            {
                // Only two bytes are read for the state, whatever the value length.
                var state = (AlarmEngineState)BitConverter.ToUInt16(dataElement.Value, 0);

                // in CT2 mode, don't handle recover state
                if (House.Type == HouseType.TunnelModeCT2 && state == AlarmEngineState.Recovered)
                {
                    // A CT2 house reporting Recovered is shown as an active alarm, so its icon
                    // stays red instead of turning green.
                    state = AlarmEngineState.Alarm;
                }

                AlarmEngineState = state;
            }
            // age
            else if (DataElementAddress.AreEqual(dataElement.Address, _birdAgeAddress, false))
            {
                // CT2 houses send the age as a signed 16-bit value, and other houses send a 32-bit
                // value.
                if (House.Type == HouseType.TunnelModeCT2)
                {
                    Int16 value = BitConverter.ToInt16(dataElement.Value, 0);
                    BirdAge = Convert.ToInt32(value);
                }
                else
                    BirdAge = BitConverter.ToInt32(dataElement.Value, 0);
            }
            // temperature unit
            else if (DataElementAddress.AreEqual(dataElement.Address, _addressUnitTemperature, false))
            {
                // The raw integer is cast directly to the enum, so an unknown number is stored as
                // is and treated as Celsius by the checks against Fahrenheit.
                _tempUnit = (TemperatureUnit)BitConverter.ToInt32(dataElement.Value, 0);
            }
            // volume unit
            else if (DataElementAddress.AreEqual(dataElement.Address, _addressUnitVolume, false))
            {
                _waterUnit = (VolumeUnit)BitConverter.ToInt32(dataElement.Value, 0);
            }
            // ct2 unit
            else if (DataElementAddress.AreEqual(dataElement.Address, _addressCt2Units, false))
            {
                _ct2units = (CT2Unit)BitConverter.ToInt32(dataElement.Value, 0);
            }
            // setpoint
            else if (DataElementAddress.AreEqual(dataElement.Address, _setTemperatureAddress, false))
            {
                // Always reads 32 bits, unlike the average temperature. With unitValue null the
                // converted number is returned, not 0.
                SetTemp = ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), unitValue: null);
            }
            // average house temperature
            else if (DataElementAddress.AreEqual(dataElement.Address, _avgTemperatureAddress, false))
            {
                int value = 0;
                // For example, on a CT2 house the bytes 0x2E 0x09 read as 2350, which gives 23.5
                // in Celsius or 74.3 in Fahrenheit.
                if (House.Type == HouseType.TunnelModeCT2)
                {
                    Int16 value16 = BitConverter.ToInt16(dataElement.Value, 0);
                    value = Convert.ToInt32(value16);
                }
                else
                    value = BitConverter.ToInt32(dataElement.Value, 0);

                AvgTemp = ConvertTemperatureToUI(value);
            }
            // amount today
            else if (DataElementAddress.AreEqual(dataElement.Address, _totalWaterAddress, false))
            {
                // Read as unsigned, so the raw count cannot be negative.
                uint convertedValue = BitConverter.ToUInt32(dataElement.Value, 0);

                // CT2 amounts are shown as received; other houses scale by program type, with
                // breeders going through UnitConverter and the rest dividing by 100.
                if (House.Type == HouseType.TunnelModeCT2)
                {
                    _waterAmountTotal = convertedValue;
                }
                else
                {
                    if (House.ProgramType == ProgramType.Breeder)
                        _waterAmountTotal = UnitConverter.ConvertVolumeToUI(convertedValue);
                    else
                        _waterAmountTotal = convertedValue / 100;
                }

                // TotalWater rebuilds the text only when this value differs from the last one.
                TotalWater = _waterAmountTotal;
            }
        }

        internal void TryUpdateMessage(IDataElement dataElement, bool first, bool last)
        {
        }

        /// <summary>
        /// Turns a raw value in hundredths of a degree Celsius into a display value rounded to one
        /// decimal in the current unit. The relative flag drops the +32 offset for Fahrenheit,
        /// which suits differences between temperatures. When unitValue is given, the value, format
        /// and step are pushed into it and 0 is returned in place of the value.
        /// </summary>
        public double ConvertTemperatureToUI(int value, bool relative = false, IUnitValue unitValue = null)
        {
            // For example, 2350 becomes 23.5 and -125 becomes -1.25 before rounding.
            var tempCelcius = Convert.ToDouble(value) / 100;

            double convertedValue;
            if (_tempUnit == TemperatureUnit.Fahrenheit)
            {
                var stringFormat = FormatStringTemperatureFahrenheit;
                var step = StepSizeTemperatureFahrenheit;

                // In relative mode 23.5 becomes 42.3; in absolute mode it becomes 74.3.
                if (relative)
                    convertedValue = Math.Round(((9 * tempCelcius) / 5), 1);
                else
                    convertedValue = Math.Round(((9 * tempCelcius) / 5) + 32, 1);

                if (unitValue != null)
                {
                    unitValue.Update(convertedValue, stringFormat, step);
                    return 0;
                }
            }
            else
            {
                var stringFormat = FormatStringTemperatureCelsius;
                var step = StepSizeTemperatureCelsius;

                convertedValue = Math.Round(tempCelcius, 1);

                if (unitValue != null)
                {
                    unitValue.Update(convertedValue, stringFormat, step);
                    return 0;
                }
            }

            return convertedValue;
        }

        /// <summary>
        /// Divides raw hundredths by 378.5 for gallons or by 100 for liters, rounding to one
        /// decimal; for example 757 gives 2.0 gallons and 1234 gives 12.3 liters.
        /// </summary>
        public double ConvertVolumeToUI(uint value)
        {
            double convertedValue;
            if (_waterUnit == VolumeUnit.Gallon)
                convertedValue = Math.Round(value / 378.5, 1);
            else
                convertedValue = Math.Round(value / 100.0, 1);

            return convertedValue;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters here pass explicit names, so the caller-name default is used only when the
        /// method is called without an argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
