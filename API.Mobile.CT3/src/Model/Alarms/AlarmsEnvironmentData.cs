/*
 * Mirrors an environment alarm configuration between the app and a connected controller:
 * temperature alarm limits for the power, tunnel and natural ventilation modes, each mode's
 * temperature sensor selection, static pressure, airspeed, NH3 and spare temperature limits, and
 * flags for which equipment is installed. The constructor builds the data elements, wraps them in
 * DataDouble, DataUInt and DataBool values, collects the subscription addresses and fills the
 * slider bounds. Subscribe registers Callback for that address list plus the sensor selection
 * addresses, and Callback decodes each incoming byte value by its address, converts it to UI
 * units, stores it and raises PropertyChanged for the matching display text. When Callback
 * receives the last item of a batch it clears SettingData and raises OnNumberOfChanged. The
 * SensorSelection setters are the only code here that writes to the device, through
 * App.CommunicationManager.SetDataElement.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Alarms
{
    /// <summary>
    /// Overrides BaseModel's Subscribe, Unsubscribe and Callback, and uses its IsCT2, IsCT3,
    /// SettingData, CheckHouseAddressing and OnPropertyChanged members; a single instance covers
    /// all three ventilation modes at once.
    /// </summary>
    public class AlarmsEnvironmentData : BaseModel
    {
        /// <summary>
        /// Bounds for the pressure alarm sliders, filled by GenerateMinMaxValues and exposed as
        /// decimals through PressureAlarmMin and PressureAlarmMax.
        /// </summary>
        IUnitValue _staticPressureMax = new UnitValue();
        IUnitValue _staticPressureMin = new UnitValue();

        private const int MaxTempRelToSetTempMaxRaw = 9900; // 99 Celsius * 100
        private const int MaxTempRelToSetTempMinRaw = 500;  // 5 Celsius * 100
        private const int MinTempRelToSetTempMaxRaw = -500; // -5 Celsius * 100
        private const int MinTempRelToSetTempMinRaw = -1000;// -10 Celsius * 100

        /// <summary>
        /// Filled by AddAddresses. Subscribe and Unsubscribe both pass this same list, so an
        /// address added there is both subscribed and released, but its updates still need a
        /// matching branch in Callback, which drops any address it does not recognise.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// Hold values already converted to UI units and are written only by Callback. Each
        /// relative limit is shown next to the absolute limit of the same mode in the matching
        /// DisplayText property.
        /// </summary>
        private DataDouble _maxRelTempToSetTempPower;
        private DataDouble _maxRelTempToSetTempTunnel;
        private DataDouble _maxRelTempToSetTempNatural;
        private DataDouble _minRelTempToSetTempTunnel;
        private DataDouble _minRelTempToSetTempPower;
        private DataDouble _minRelTempToSetTempNatural;
        private DataDouble _maxAbsTempToSetTempPower;
        private DataDouble _minAbsTempToSetTempPower;
        private DataDouble _maxAbsTempToSetTempTunnel;
        private DataDouble _minAbsTempToSetTempTunnel;
        private DataDouble _maxAbsTempToSetTempNatural;
        private DataDouble _minAbsTempToSetTempNatural;
        private DataDouble _maxAbsSpareTemp;
        private DataDouble _minAbsSpareTemp;
        /// <summary>
        /// Becomes true when the spare temperature sensor count read in Callback is non-zero, and
        /// keeps its last value until another count arrives.
        /// </summary>
        private bool _spareTempInstalled;

        /// <summary>
        /// Slider bounds for the relative temperature limits; GenerateMinMaxValues fills them once,
        /// during construction.
        /// </summary>
        IUnitValue _maxTempRelToSetTempMin = new UnitValue();
        IUnitValue _maxTempRelToSetTempMax = new UnitValue();
        IUnitValue _minTempRelToSetTempMin = new UnitValue();
        IUnitValue _minTempRelToSetTempMax = new UnitValue();
        /// <summary>
        /// One flag per sensor for each mode, where index k appears as sensor k+1 in the display
        /// text. The arrays ending in Temp are scratch space: a setter decodes the new mask into
        /// one before comparing it with the live array. The IDataElement arrays hold one writable
        /// element per sensor, and the IsCT2 path uses only entry 0, which carries the whole mask.
        /// </summary>
        private bool[] _sensorSelectionPower = new bool[16];
        bool[] _sensorSelectionPowerTemp = new bool[16];
        IDataElement[] _dataElementSensorSelectionPower = new IDataElement[16];
        private bool[] _sensorSelectionTunnel = new bool[16];
        bool[] _sensorSelectionTunnelTemp = new bool[16];
        IDataElement[] _dataElementSensorSelectionTunnel = new IDataElement[16];
        private bool[] _sensorSelectionNatural = new bool[16];
        bool[] _sensorSelectionNaturalTemp = new bool[16];
        IDataElement[] _dataElementSensorSelectionNatural = new IDataElement[16];
        /// <summary>
        /// Set from the house temperature sensor count in Callback and returned unchanged by
        /// AvailableSensors.
        /// </summary>
        private ushort _availableSensorMask;
        private DataDouble _highStaticPressure;
        IUnitValue _highStaticPressureMax = new UnitValue();
        private DataDouble _lowStaticPressure;
        private DataBool _enableMinInTunnel;
        private DataDouble _minInTunnel;
        private DataDouble _minInFullTunnel;
        private DataUInt _maxNH3MaxValue;
        private DataUInt _maxNH3DelayValue;
        IUnitValue _airspeedMin = new UnitValue();
        IUnitValue _airspeedMax = new UnitValue();
        /// <summary>
        /// Created by CreateDataElements. The constructor passes them to the DataDouble, DataUInt
        /// and DataBool wrappers, so they must exist before those wrappers are built.
        /// </summary>
        private IDataElement _dataElementMaxRelTempToSetTempPower;
        private IDataElement _dataElementMinRelTempToSetTempPower;
        private IDataElement _dataElementMaxRelTempToSetTempTunnel;
        private IDataElement _dataElementMinRelTempToSetTempTunnel;
        private IDataElement _dataElementMaxRelTempToSetTempNatural;
        private IDataElement _dataElementMinRelTempToSetTempNatural;
        private IDataElement _dataElementMaxNH3Max;
        private IDataElement _dataElementMaxNH3Delay;
        private IDataElement _dataElementHighStaticPressure;
        private IDataElement _dataElementLowStaticPressure;
        private IDataElement _dataElementEnableMinInTunnel;
        private IDataElement _dataElementMinInTunnel;
        private IDataElement _dataElementMinInFullTunnel;

        /// <summary>
        /// Address ranges for selecting sensors one at a time. Subscribe and Unsubscribe use them
        /// only when IsCT2 is false.
        /// </summary>
        private IDataElementRange _rangeSensorSelectionPower;
        private IDataElementRange _rangeSensorSelectionTunnel;
        private IDataElementRange _rangeSensorSelectionNatural;
        /// <summary>
        /// These flags stay false until their address arrives in Callback, and setting them raises
        /// no PropertyChanged. Listeners learn of new values through OnNumberOfChanged at the end
        /// of the batch.
        /// </summary>
        private bool _tunnelInstalled;
        private bool _naturalInstalled;
        private bool _spInstalled;
        private bool _airspeedInstalled;
        private bool _nh3SensorInstalled;
        /// <summary>
        /// Slider bounds for the spare temperature limits, filled once by GenerateMinMaxValues.
        /// </summary>
        IUnitValue _maxValueSpareTemp = new UnitValue();
        IUnitValue _minValueSpareTemp = new UnitValue();
        private IDataElementAddress _spPowerFirstHighLimitAddress;
        private IDataElementAddress _spPowerSecondHighLimitAddress;
        private IDataElementAddress _spPowerSecondLowLimitAddress;
        private IDataElementAddress _spPowerFirstLowLimitAddress;

        public delegate void OnNumberOfChangedHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised once per Callback batch, when the last item arrives and after SettingData has
        /// been cleared. Listeners use it to reread the installed flags and the sensor mask, which
        /// raise no property change of their own.
        /// </summary>
        public event OnNumberOfChangedHandler OnNumberOfChanged;

        /// <summary>
        /// The order of steps matters. CreateDataElements must run before the wrappers that take
        /// _dataElement fields, or those wrappers would be built around null elements. AddAddresses
        /// must fill _subscriptionAddresses before Subscribe is called. Wrappers built from an
        /// address in the Addresses tree, rather than from an element, do not depend on this order.
        /// </summary>
        public AlarmsEnvironmentData()
        {
            CreateDataElements();
            AddAddresses();

            // Each range starts at the mode's SensorPair address and ends at the address
            // CreateRangeEndAddress derives from it using 4. Callback matches the per-sensor items
            // these ranges deliver by comparing against SensorPair with 0 and 4.
            _rangeSensorSelectionPower = new DataElementRange(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AverageTemp.SensorPair, DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AverageTemp.SensorPair, (ushort)0x4));
            _rangeSensorSelectionTunnel = new DataElementRange(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AverageTemp.SensorPair, DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AverageTemp.SensorPair, (ushort)0x4));
            _rangeSensorSelectionNatural = new DataElementRange(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AverageTemp.SensorPair, DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AverageTemp.SensorPair, (ushort)0x4));
            _spPowerFirstHighLimitAddress = new DataElementAddress(0x0A, 0x0000, 0x0068, 0x0000, 0x0134, 0x0000, 0x00E8, 0x0000);
            _spPowerSecondHighLimitAddress = new DataElementAddress(0x0A, 0x0000, 0x0068, 0x0000, 0x0134, 0x0001, 0x00E8, 0x0000);
            _spPowerSecondLowLimitAddress = new DataElementAddress(0x0A, 0x0000, 0x0068, 0x0000, 0x0134, 0x0001, 0x00E9, 0x0000);
            _spPowerFirstLowLimitAddress = new DataElementAddress(0x0A, 0x0000, 0x0068, 0x0000, 0x0134, 0x0000, 0x00E9, 0x0000);
            // The final boolean matches the flag Callback passes to ConvertTemperatureToUI for the
            // same value: false for absolute limits such as these spare limits, true for the
            // relative limits built below.
            _maxAbsSpareTemp = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempAlarm.AbsMaxTemp, UnitType.TemperatureUnit, false);
            _minAbsSpareTemp = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempAlarm.AbsMinTemp, UnitType.TemperatureUnit, false);
            // Both NH3 values stay unitless raw counts, because Callback stores them with no
            // conversion. The delay is only formatted as minutes and seconds, in MaxNH3DelayText.
            _maxNH3MaxValue = new DataUInt(0u, _dataElementMaxNH3Max, UnitType.Unitless);
            _maxNH3DelayValue = new DataUInt(0u, _dataElementMaxNH3Delay, UnitType.Unitless);
            // Wraps the tunnel airspeed enable flag. Callback copies its value into
            // MinAirspeedInTunnelEnabledUI each time the flag arrives.
            _enableMinInTunnel = new DataBool(false, _dataElementEnableMinInTunnel);

            //Generate min and max used in sliders.
            GenerateMinMaxValues();

            // The relative limits are built with true, the same flag Callback uses when it
            // converts their raw values. This keeps them consistent with the relative slider
            // bounds from GenerateMinMaxValues.
            _maxRelTempToSetTempPower = new DataDouble(0, _dataElementMaxRelTempToSetTempPower, UnitType.TemperatureUnit, true);
            _minRelTempToSetTempPower = new DataDouble(0, _dataElementMinRelTempToSetTempPower, UnitType.TemperatureUnit, true);
            _maxRelTempToSetTempTunnel = new DataDouble(0, _dataElementMaxRelTempToSetTempTunnel, UnitType.TemperatureUnit, true);
            _minRelTempToSetTempTunnel = new DataDouble(0, _dataElementMinRelTempToSetTempTunnel, UnitType.TemperatureUnit, true);
            _maxRelTempToSetTempNatural = new DataDouble(0, _dataElementMaxRelTempToSetTempNatural, UnitType.TemperatureUnit, true);
            _minRelTempToSetTempNatural = new DataDouble(0, _dataElementMinRelTempToSetTempNatural, UnitType.TemperatureUnit, true);
            // The absolute limits of all three modes take their addresses directly and use false,
            // as Callback does when it converts the AbsMaxTemp and AbsMinTemp items.
            _minAbsTempToSetTempPower = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AbsMinTemp, UnitType.TemperatureUnit, false);
            _maxAbsTempToSetTempPower = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AbsMaxTemp, UnitType.TemperatureUnit, false);

            _maxAbsTempToSetTempTunnel = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AbsMaxTemp, UnitType.TemperatureUnit, false);
            _minAbsTempToSetTempTunnel = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AbsMinTemp, UnitType.TemperatureUnit, false);
            _maxAbsTempToSetTempNatural = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AbsMaxTemp, UnitType.TemperatureUnit, false);
            _minAbsTempToSetTempNatural = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AbsMinTemp, UnitType.TemperatureUnit, false);
            // Built around elements from CreateDataElements. Callback fills these four values from
            // raw words it reads as unsigned and then reinterprets as signed.
            _highStaticPressure = new DataDouble(0, _dataElementHighStaticPressure, UnitType.PressureUnit, false);
            _lowStaticPressure = new DataDouble(0, _dataElementLowStaticPressure, UnitType.PressureUnit, false);
            _minInTunnel = new DataDouble(0, _dataElementMinInTunnel, UnitType.PressureUnit, false);
            _minInFullTunnel = new DataDouble(0, _dataElementMinInFullTunnel, UnitType.PressureUnit, false);
        }

        private static readonly decimal HighPressureAlarmMaxRaw = -0.02m;

        /// <summary>
        /// Use for validation/setting up limits and tick-marks for the sliders.
        /// </summary>
        private void GenerateMinMaxValues()
        {
            // Each raw bound goes through the same UnitConverter methods Callback uses on device
            // values, so the slider bounds pass the same conversion as the limits they constrain.
            // The true flag selects the relative conversion, as it does in Callback.
            UnitConverter.ConvertTemperatureToUI(5500, true, _maxTempRelToSetTempMax);
            UnitConverter.ConvertTemperatureToUI(275, true, _maxTempRelToSetTempMin);
            UnitConverter.ConvertTemperatureToUI(-275, true, _minTempRelToSetTempMax);
            UnitConverter.ConvertTemperatureToUI(-5500, true, _minTempRelToSetTempMin);
            // The temperature and speed calls use no return value, so their bounds depend on what
            // the converter writes into the UnitValue passed in. The pressure calls also store the
            // returned value in Value.
            _highStaticPressureMax.Value = UnitConverter.ConvertPressureToUI(-50, _highStaticPressureMax);
            UnitConverter.ConvertSpeedToUI(5080, _airspeedMax);
            UnitConverter.ConvertSpeedToUI(599, _airspeedMin);
            // The spare bounds are passed as short rather than int, and with false because the
            // spare limits are absolute.
            UnitConverter.ConvertTemperatureToUI((short)6556, false, _maxValueSpareTemp);
            UnitConverter.ConvertTemperatureToUI((short)-5000, false, _minValueSpareTemp);
            _staticPressureMin.Value = UnitConverter.ConvertPressureToUI(0, _staticPressureMin);
            _staticPressureMax.Value = UnitConverter.ConvertPressureToUI(1000, _staticPressureMax);
        }

        /// <summary>
        /// Shows the relative limit followed by the absolute limit in brackets, each formatted with
        /// F1. Callback raises this property name when either of the two values changes.
        /// </summary>
        public string MaxTempAlarmPowerDisplayText => $"{_maxRelTempToSetTempPower.ToString("F1")} ({_maxAbsTempToSetTempPower.ToString("F1")})";
        public string MinTempAlarmPowerDisplayText => $"{_minRelTempToSetTempPower.ToString("F1")} ({_minAbsTempToSetTempPower.ToString("F1")})";

        public string MaxTempAlarmTunnelDisplayText => $"{_maxRelTempToSetTempTunnel.ToString("F1")} ({_maxAbsTempToSetTempTunnel.ToString("F1")})";
        public string MinTempAlarmTunnelDisplayText => $"{_minRelTempToSetTempTunnel.ToString("F1")} ({_minAbsTempToSetTempTunnel.ToString("F1")})";

        public string MaxTempAlarmNaturalDisplayText => $"{_maxRelTempToSetTempNatural.ToString("F1")} ({_maxAbsTempToSetTempNatural.ToString("F1")})";
        public string MinTempAlarmNaturalDisplayText => $"{_minRelTempToSetTempNatural.ToString("F1")} ({_minAbsTempToSetTempNatural.ToString("F1")})";

        /// <summary>
        /// Accessors that expose the wrapper objects themselves, for binding. The properties ending
        /// in Value return the current double from GetValue.
        /// </summary>
        public DataDouble MaxRelTempAlarmPower => _maxRelTempToSetTempPower;
        public double MaxRelTempAlarmPowerValue => _maxRelTempToSetTempPower.GetValue();

        public double MaxRelTempAlarmNaturalValue => _maxRelTempToSetTempNatural.GetValue();
        public double MaxRelTempAlarmTunnelValue => _maxRelTempToSetTempTunnel.GetValue();
        public double MinRelTempAlarmPowerValue => _minRelTempToSetTempPower.GetValue();
        public double MinRelTempAlarmNaturalValue => _minRelTempToSetTempNatural.GetValue();
        public double MinRelTempAlarmTunnelValue => _minRelTempToSetTempTunnel.GetValue();
        public DataDouble MinRelTempAlarmPower => _minRelTempToSetTempPower;
        public DataDouble MaxAbsTempAlarmPower => _maxAbsTempToSetTempPower;
        public DataDouble MinAbsTempAlarmPower => _minAbsTempToSetTempPower;

        /// <summary>
        /// The getter packs the 16 live flags into a mask. The setter sends only what changed, and
        /// how it sends depends on IsCT2 and IsCT3.
        /// </summary>
        public ushort SensorSelectionPower
        {
            get => SensorHelper.SensorSelectionToUInt16(_sensorSelectionPower);
            set
            {
                // The new mask is decoded into the scratch array first, so the loop below can
                // compare it with the live flags index by index.
                SensorHelper.UInt16ToSensorSelection(value, _sensorSelectionPowerTemp);
                // On IsCT2 the whole mask is sent at once through entry 0, as the two bytes
                // BitConverter.GetBytes gives for a ushort. The returned task is not awaited, so
                // the setter returns before the write completes.
                if (IsCT2)
                {
                    _dataElementSensorSelectionPower[0].Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_dataElementSensorSelectionPower[0]).ConfigureAwait(false);
                }
                // Only flags that differ are copied into the live array, and on IsCT3 each one is
                // also sent as a one-byte bool to that sensor's own element. Example: live indices
                // 0 and 2 set, new indices 1 and 2 set; indices 0 and 1 differ, so two writes go
                // out and index 2 is left alone.
                for (int i = 0; i < _sensorSelectionPower.Length; i++)
                {
                    if (_sensorSelectionPower[i] != _sensorSelectionPowerTemp[i])
                    {
                        _sensorSelectionPower[i] = _sensorSelectionPowerTemp[i];
                        if (IsCT3)
                        {
                            _dataElementSensorSelectionPower[i].Value = BitConverter.GetBytes(_sensorSelectionPower[i]);
                            App.CommunicationManager.SetDataElement(_dataElementSensorSelectionPower[i]).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tunnel accessors, plus the absolute limit accessors for natural mode, which return the
        /// wrappers that Callback updates.
        /// </summary>
        public DataDouble MaxRelTempAlarmTunnel => _maxRelTempToSetTempTunnel;
        public DataDouble MinRelTempAlarmTunnel => _minRelTempToSetTempTunnel;
        public DataDouble MaxAbsTempAlarmTunnel => _maxAbsTempToSetTempTunnel;
        public DataDouble MinAbsTempAlarmTunnel => _minAbsTempToSetTempTunnel;
        public DataDouble MaxAbsTempAlarmNatural => _maxAbsTempToSetTempNatural;
        public DataDouble MinAbsTempAlarmNatural => _minAbsTempToSetTempNatural;

        /// <summary>
        /// Follows the same steps as SensorSelectionPower, using the tunnel scratch array, live
        /// array and elements.
        /// </summary>
        public ushort SensorSelectionTunnel
        {
            // The mask is rebuilt from the live flags on every read, so it reflects both local
            // edits and values received in Callback.
            get => SensorHelper.SensorSelectionToUInt16(_sensorSelectionTunnel);

            set
            {
                SensorHelper.UInt16ToSensorSelection(value, _sensorSelectionTunnelTemp);

                if (IsCT2)
                {
                    _dataElementSensorSelectionTunnel[0].Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_dataElementSensorSelectionTunnel[0]).ConfigureAwait(false);
                }

                for (int i = 0; i < _sensorSelectionTunnel.Length; i++)
                {
                    if (_sensorSelectionTunnel[i] != _sensorSelectionTunnelTemp[i])
                    {
                        _sensorSelectionTunnel[i] = _sensorSelectionTunnelTemp[i];
                        if (IsCT3)
                        {
                            _dataElementSensorSelectionTunnel[i].Value = BitConverter.GetBytes(_sensorSelectionTunnel[i]);
                            App.CommunicationManager.SetDataElement(_dataElementSensorSelectionTunnel[i]).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        public DataDouble MaxRelTempAlarmNatural => _maxRelTempToSetTempNatural;
        public DataDouble MinRelTempAlarmNatural => _minRelTempToSetTempNatural;

        /// <summary>
        /// Follows the same steps as SensorSelectionPower, using the natural-mode arrays and
        /// elements.
        /// </summary>
        public ushort SensorSelectionNatural
        {
            get => SensorHelper.SensorSelectionToUInt16(_sensorSelectionNatural);
            set
            {
                SensorHelper.UInt16ToSensorSelection(value, _sensorSelectionNaturalTemp);

                if (IsCT2)
                {
                    _dataElementSensorSelectionNatural[0].Value = BitConverter.GetBytes(value);
                    App.CommunicationManager.SetDataElement(_dataElementSensorSelectionNatural[0]).ConfigureAwait(false);
                }

                for (int i = 0; i < _sensorSelectionNatural.Length; i++)
                {
                    if (_sensorSelectionNatural[i] != _sensorSelectionNaturalTemp[i])
                    {
                        _sensorSelectionNatural[i] = _sensorSelectionNaturalTemp[i];

                        if (IsCT3)
                        {
                            _dataElementSensorSelectionNatural[i].Value = BitConverter.GetBytes(_sensorSelectionNatural[i]);
                            App.CommunicationManager.SetDataElement(_dataElementSensorSelectionNatural[i]).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one position per sensor: the sensor's one-based number if it is selected,
        /// otherwise a dash. Sensors 10 to 16 print two digits, so the string is not fixed-width.
        /// Example: indices 0, 2 and 9 selected give "1-3------10------".
        /// </summary>
        public string TunnelSensorsMonitoredDisplayText
        {
            get
            {
                string ret = "";
                for (int k = 0; k < _sensorSelectionTunnel.Length; k++)
                {
                    if (_sensorSelectionTunnel[k])
                    {
                        ret = $"{ret}{k + 1}";
                    }
                    else
                    {
                        ret = $"{ret}-";
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Uses the same layout as the tunnel text, built from the natural-mode flags.
        /// </summary>
        public string NaturalSensorsMonitoredDisplayText
        {
            get
            {
                string ret = "";
                for (int k = 0; k < _sensorSelectionNatural.Length; k++)
                {
                    if (_sensorSelectionNatural[k])
                    {
                        ret = $"{ret}{k + 1}";
                    }
                    else
                    {
                        ret = $"{ret}-";
                    }
                }
                return ret;
            }
        }

        /// <summary>
        /// Uses the same layout as the tunnel text, built from the power-mode flags.
        /// </summary>
        public string PowerSensorsMonitoredDisplayText
        {
            get
            {
                string ret = "";
                for (int k = 0; k < _sensorSelectionPower.Length; k++)
                {
                    if (_sensorSelectionPower[k])
                    {
                        ret = $"{ret}{k + 1}";
                    }
                    else
                    {
                        ret = $"{ret}-";
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Returns the mask last computed from the house temperature sensor count. It stays 0 until
        /// that count arrives.
        /// </summary>
        public ushort AvailableSensors => _availableSensorMask;
        /// <summary>
        /// The pressure limits are formatted with F2. Callback raises HighStaticPressureDisplayText
        /// or LowStaticPressureDisplayText when a new value arrives.
        /// </summary>
        public string HighStaticPressureDisplayText => _highStaticPressure.ToString("F2");
        public double HighStaticPressureValue => _highStaticPressure.GetValue();
        public DataDouble HighStaticPressure => _highStaticPressure;
        public string LowStaticPressureDisplayText => _lowStaticPressure.ToString("F2");
        public DataUInt MaxNH3MaxValue => _maxNH3MaxValue;
        public DataUInt MaxNH3DelayValue => _maxNH3DelayValue;
        public string MaxNH3MaxValueText => _maxNH3MaxValue.ToString();
        /// <summary>
        /// Formats the unconverted delay count as minutes and seconds using the converter's time
        /// formatter.
        /// </summary>
        public string MaxNH3DelayText => UnitConverter.ConvertTimeToUIString(_maxNH3DelayValue.GetValue(), UnitConverter.TimeFormat.MinutesSeconds);
        public double LowStaticPressureValue => _lowStaticPressure.GetValue();
        public DataDouble LowStaticPressure => _lowStaticPressure;
        public DataBool MinAirspeedInTunnelEnabled => _enableMinInTunnel;
        /// <summary>
        /// Plain settable property. Callback overwrites it with the device's enable flag each time
        /// that flag arrives, and raises PropertyChanged for it.
        /// </summary>
        public bool MinAirspeedInTunnelEnabledUI { get; set; }
        public double MinAirspeedInTunnelValue => _minInTunnel.GetValue();
        public DataDouble MinAirspeedInFullTunnel => _minInFullTunnel;
        public DataDouble MinAirspeedInTunnel => _minInTunnel;
        public double MinAirspeedInFullTunnelValue => _minInFullTunnel.GetValue();
        /// <summary>
        /// Airspeed limits are shown with F0, with no decimal places.
        /// </summary>
        public string MinAirspeedInTunnelDisplayText => $"{_minInTunnel.ToString("F0")}";
        public string MinAirspeedInFullTunnelDisplayText => $"{_minInFullTunnel.ToString("F0")}";
        /// <summary>
        /// Return the bounds GenerateMinMaxValues filled when the constructor ran; nothing shown
        /// here refreshes them afterwards.
        /// </summary>
        public double MaxTempRelToSetTempMax => _maxTempRelToSetTempMax.Value;
        public double MaxTempRelToSetTempMin => _maxTempRelToSetTempMin.Value;
        public double MinTempRelToSetTempMax => _minTempRelToSetTempMax.Value;
        public double MinTempRelToSetTempMin => _minTempRelToSetTempMin.Value;

        /// <summary>
        /// Exact same value must be used as the lower-limit of the PressureSetPoints. 
        /// These must be the same as 'PressureAlarmMin' used by all PressureAlarms for PressureSetpoints.
        /// </summary>
        public decimal PressureAlarmMin => Convert.ToDecimal(_staticPressureMin.Value);

        /// <summary>
        /// Must be the same as the upper-limit of the PressureSetpoints.
        /// These must be the same as 'PressureAlarmMax' used by all PressureAlarms for PressureSetpoints.
        /// </summary>
        public decimal PressureAlarmMax => Convert.ToDecimal(_staticPressureMax.Value);

        /// <summary>
        /// Each flag reports the last value Callback decoded for it, or false before any value
        /// arrives.
        /// </summary>
        public bool TunnelInstalled => _tunnelInstalled;
        public bool NaturalInstalled => _naturalInstalled;
        public bool SPInstalled => _spInstalled;
        public bool NH3SensorInstalled => _nh3SensorInstalled;
        public bool AirspeedInstalled => _airspeedInstalled;
        /// <summary>
        /// Airspeed slider bounds filled once by GenerateMinMaxValues.
        /// </summary>
        public double AirspeedMax => _airspeedMax.Value;
        public double AirspeedMin => _airspeedMin.Value;
        public DataDouble MaxAbsSpareTemp => _maxAbsSpareTemp;
        public DataDouble MinAbsSpareTemp => _minAbsSpareTemp;
        /// <summary>
        /// Spare limits are shown with F1. Callback raises MaxAbsSpareTempDisplayText or
        /// MinAbsSpareTempDisplayText when one of them changes.
        /// </summary>
        public string MaxAbsSpareTempDisplayText => $"{_maxAbsSpareTemp.ToString("F1")}";
        public string MinAbsSpareTempDisplayText => $"{_minAbsSpareTemp.ToString("F1")}";
        public bool SpareTempInstalled => _spareTempInstalled;
        public double MaxValueSpareTemp => _maxValueSpareTemp.Value;
        public double MinValueSpareTemp => _minValueSpareTemp.Value;

        /// <summary>
        /// Called when subscription of all addresses has been performed.
        /// </summary>
        public async override Task Subscribe()
        {
            // Any exception from the subscribe calls is caught and dropped. If one call fails part
            // way through, the earlier subscriptions stay in place and the caller sees a normal
            // completion.
            try
            {
                // When the client is missing or not connected, nothing is subscribed and the
                // method still completes normally.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    // Callback handles every subscription made here, so all updates for this model
                    // pass through its address checks.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback)).ConfigureAwait(false);

                    // On IsCT2 the three SensorPair addresses are subscribed directly, and
                    // Callback reads each one as a 16-bit mask. Otherwise the three ranges deliver
                    // one item per sensor index.
                    if (IsCT2)
                    {
                        var sensorSelections = new List<IDataElementAddress>()
                        {
                            Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AverageTemp.SensorPair,
                            Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AverageTemp.SensorPair,
                            Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AverageTemp.SensorPair
                        };
                        await App.CommunicationManager.Subscribe(sensorSelections, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                    }
                    else
                    {
                        await App.CommunicationManager.Subscribe(_rangeSensorSelectionPower, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                        await App.CommunicationManager.Subscribe(_rangeSensorSelectionTunnel, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                        await App.CommunicationManager.Subscribe(_rangeSensorSelectionNatural, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called when unsubscription of all addresses has been performed.
        /// </summary>
        public async override Task Unsubscribe()
        {
            // Exceptions are dropped here as well, so a failed release gives no sign to the
            // caller.
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    // A new delegate is built for every call. In .NET, delegates made from the
                    // same instance method on the same object compare equal, so this one matches
                    // the delegate Subscribe registered.
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback)).ConfigureAwait(false);

                    // IsCT2 is read again here. The addresses released match the ones subscribed
                    // only if IsCT2 gave the same answer during Subscribe.
                    if (IsCT2)
                    {
                        var sensorSelections = new List<IDataElementAddress>()
                        {
                            Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AverageTemp.SensorPair,
                            Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AverageTemp.SensorPair,
                            Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AverageTemp.SensorPair
                        };
                        await App.CommunicationManager.Unsubscribe(sensorSelections, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                    }
                    else
                    {
                        await App.CommunicationManager.Unsubscribe(_rangeSensorSelectionPower, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                        await App.CommunicationManager.Unsubscribe(_rangeSensorSelectionTunnel, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                        await App.CommunicationManager.Unsubscribe(_rangeSensorSelectionNatural, new DataElementChangeCallback(Callback)).ConfigureAwait(false);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates each element with a zeroed four-byte buffer, so the wrappers built later in the
        /// constructor have a backing element before any device value arrives.
        /// </summary>
        private void CreateDataElements()
        {
            _dataElementMaxRelTempToSetTempPower = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.RelMaxTemp, new byte[4]);
            _dataElementMinRelTempToSetTempPower = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.RelMinTemp, new byte[4]);
            _dataElementMaxRelTempToSetTempTunnel = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.RelMaxTemp, new byte[4]);
            _dataElementMinRelTempToSetTempTunnel = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.RelMinTemp, new byte[4]);
            _dataElementMaxRelTempToSetTempNatural = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.RelMaxTemp, new byte[4]);
            _dataElementMinRelTempToSetTempNatural = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.RelMinTemp, new byte[4]);
            _dataElementMaxNH3Max = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.NH3SensorMonitor.Maximum, new byte[4]);
            _dataElementMaxNH3Delay = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.NH3SensorMonitor.TimeDelay, new byte[4]);

            // Runs 16 times; the bound comes from the tunnel array, but all three element arrays
            // have the same length.
            for (ushort i = 0; i < _dataElementSensorSelectionTunnel.Length; i++)
            {
                // Every per-sensor element starts from its mode's SensorPair address.
                _dataElementSensorSelectionPower[i] = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AverageTemp.SensorPair, new byte[4]);
                // The index of the last address segment is set to i, so element i addresses sensor
                // i. That is the same index Callback reads back from incoming IsCT3 items.
                _dataElementSensorSelectionPower[i].Address[_dataElementSensorSelectionPower[i].Address.Count - 1].Index = i;
                _dataElementSensorSelectionTunnel[i] = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AverageTemp.SensorPair, new byte[4]);
                _dataElementSensorSelectionTunnel[i].Address[_dataElementSensorSelectionTunnel[i].Address.Count - 1].Index = i;
                _dataElementSensorSelectionNatural[i] = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AverageTemp.SensorPair, new byte[4]);
                _dataElementSensorSelectionNatural[i].Address[_dataElementSensorSelectionNatural[i].Address.Count - 1].Index = i;
            }

            // Pressure and airspeed elements, which the constructor passes to the matching
            // wrappers.
            _dataElementHighStaticPressure = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.SPSafetyLimit.AlarmLimits.LimitHigh, new byte[4]);
            _dataElementLowStaticPressure = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.SPSafetyLimit.AlarmLimits.LimitLow, new byte[4]);
            _dataElementEnableMinInTunnel = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.EnableInTunnel, new byte[4]);
            _dataElementMinInTunnel = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.MinInTunnel, new byte[4]);
            _dataElementMinInFullTunnel = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.MinInFullTunnel, new byte[4]);
        }

        private void AddAddresses()
        {
            // A new list is created here, so a second call would discard the addresses added
            // earlier.
            _subscriptionAddresses = new System.Collections.Generic.List<IDataElementAddress>();

            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.RelMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.RelMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AbsMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AbsMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.RelMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.RelMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AbsMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AbsMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.RelMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.RelMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AbsMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AbsMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.NH3SensorMonitor.Maximum);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.NH3SensorMonitor.TimeDelay);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SPSafetyLimit.AlarmLimits.LimitHigh);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SPSafetyLimit.AlarmLimits.LimitLow);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.EnableInTunnel);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.MinInTunnel);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.MinInFullTunnel);
            // The house temperature count feeds _availableSensorMask, and the other NumberOf and
            // Installed addresses below feed the installed flags.
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHouseTemp.NumberOf); // Factory -> House temp sensors installed
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAirspeed.NumberOf);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySP.NumberOf);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryNH3Sensor.NumberOf);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.Installed);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempAlarm.AbsMinTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempAlarm.AbsMaxTemp);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactorySpareTempSensor.NumberOf);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.Installed);
        }

        /// <summary>
        /// Dispatches on the item's address and updates exactly one stored value per recognised
        /// item. BitConverter reads values in the host's byte order.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Items with a null or empty value, or that fail CheckHouseAddressing, are skipped
            // entirely. The lastItem check below still runs for them.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                // Stays true from the first accepted item until the last item of the batch, so the
                // base class can tell that incoming data, not the user, is setting values.
                SettingData = true;

                if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.RelMaxTemp))
                {
                    // The relative maximum limits are read as four-byte signed values and
                    // converted with the relative flag set.
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxRelTempToSetTempPower.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    OnPropertyChanged("MaxTempAlarmPowerDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.RelMinTemp))
                {
                    // On IsCT2 only the first two bytes are read as a signed short and then
                    // widened, which keeps the sign. Example on a little-endian host: bytes 0x38
                    // 0xFF give -200.
                    if (IsCT2)
                    {
                        int raw = Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0));
                        _minRelTempToSetTempPower.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    }
                    else
                    {
                        int raw = BitConverter.ToInt32(dataElement.Value, 0);
                        _minRelTempToSetTempPower.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    }

                    OnPropertyChanged("MinTempAlarmPowerDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AbsMaxTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxAbsTempToSetTempPower.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MaxTempAlarmPowerDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AbsMinTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _minAbsTempToSetTempPower.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MinTempAlarmPowerDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.PowerMode.AverageTemp.SensorPair, 0, 4))
                {
                    // On IsCT2 the first two bytes form a mask in which bit i selects index i.
                    // Only indices 0 to 11 are updated, and indices 12 to 15 keep their earlier
                    // values. Example: 0x0805 sets indices 0, 2 and 11.
                    if (IsCT2)
                    {
                        var selectedSensors = BitConverter.ToUInt16(dataElement.Value, 0);
                        for (int i = 0; i < 12; i++)
                        {
                            _sensorSelectionPower[i] = Convert.ToBoolean((selectedSensors >> i) & 0x0001);
                        }
                    }
                    else
                    {
                        // On other panels each item carries one sensor. Its index comes from the
                        // last address segment, indices of 16 or more are ignored, and the first
                        // byte of the value is read as the flag.
                        ushort sensorIdx = dataElement.Address[dataElement.Address.Count - 1].Index;
                        if (sensorIdx < _sensorSelectionPower.Length)
                        {
                            _sensorSelectionPower[sensorIdx] = BitConverter.ToBoolean(dataElement.Value, 0);
                        }
                    }
                    // Raised after either path, so the display string is rebuilt from the updated
                    // flags.
                    OnPropertyChanged("PowerSensorsMonitoredDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.RelMaxTemp))
                {
                    // Natural-mode limits are decoded the same way as the power-mode limits above.
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxRelTempToSetTempNatural.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    OnPropertyChanged("MaxTempAlarmNaturalDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.RelMinTemp))
                {
                    if (IsCT2)
                    {
                        int raw = Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0));
                        _minRelTempToSetTempNatural.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    }
                    else
                    {
                        int raw = BitConverter.ToInt32(dataElement.Value, 0);
                        _minRelTempToSetTempNatural.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    }
                    OnPropertyChanged("MinTempAlarmNaturalDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AbsMaxTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxAbsTempToSetTempNatural.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MaxTempAlarmNaturalDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AbsMinTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _minAbsTempToSetTempNatural.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MinTempAlarmNaturalDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.NaturalMode.AverageTemp.SensorPair, 0, 4))
                {
                    // Same mask and per-index handling as the power-mode sensor selection.
                    if (IsCT2)
                    {
                        var selectedSensors = BitConverter.ToUInt16(dataElement.Value, 0);
                        for (int i = 0; i < 12; i++)
                        {
                            _sensorSelectionNatural[i] = Convert.ToBoolean((selectedSensors >> i) & 0x0001);
                        }
                    }
                    else
                    {
                        ushort sensorIdx = dataElement.Address[dataElement.Address.Count - 1].Index;
                        if (sensorIdx < _sensorSelectionNatural.Length)
                        {
                            _sensorSelectionNatural[sensorIdx] = BitConverter.ToBoolean(dataElement.Value, 0);
                        }
                    }
                    OnPropertyChanged("NaturalSensorsMonitoredDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.RelMaxTemp))
                {
                    // Tunnel-mode limits are decoded the same way as the power-mode limits.
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxRelTempToSetTempTunnel.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    OnPropertyChanged("MaxTempAlarmTunnelDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.RelMinTemp))
                {
                    if (IsCT2)
                    {
                        int raw = Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0));
                        _minRelTempToSetTempTunnel.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    }
                    else
                    {
                        int raw = BitConverter.ToInt32(dataElement.Value, 0);
                        _minRelTempToSetTempTunnel.SetValue(UnitConverter.ConvertTemperatureToUI(raw, true));
                    }
                    OnPropertyChanged("MinTempAlarmTunnelDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AverageTemp.SensorPair, 0, 4))
                {
                    // Same mask and per-index handling as the power-mode sensor selection.
                    if (IsCT2)
                    {
                        var selectedSensors = BitConverter.ToUInt16(dataElement.Value, 0);
                        for (int i = 0; i < 12; i++)
                        {
                            _sensorSelectionTunnel[i] = Convert.ToBoolean((selectedSensors >> i) & 0x0001);
                        }
                    }
                    else
                    {
                        ushort sensorIdx = dataElement.Address[dataElement.Address.Count - 1].Index;
                        if (sensorIdx < _sensorSelectionTunnel.Length)
                        {
                            _sensorSelectionTunnel[sensorIdx] = BitConverter.ToBoolean(dataElement.Value, 0);
                        }
                    }
                    OnPropertyChanged("TunnelSensorsMonitoredDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AbsMaxTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxAbsTempToSetTempTunnel.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MaxTempAlarmTunnelDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.TemperatureMonitor.TunnelMode.AbsMinTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _minAbsTempToSetTempTunnel.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MinTempAlarmTunnelDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.SPSafetyLimit.AlarmLimits.LimitHigh))
                {
                    // The value is read as unsigned and cast to int, which in the default
                    // unchecked context keeps the bits. Example: 0xFFFFFFCE becomes -50, so
                    // negative pressures survive the conversion.
                    uint raw = BitConverter.ToUInt32(dataElement.Value, 0);
                    _highStaticPressure.SetValue(UnitConverter.ConvertPressureToUI((int)raw));
                    OnPropertyChanged("HighStaticPressureDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.SPSafetyLimit.AlarmLimits.LimitLow))
                {
                    uint raw = BitConverter.ToUInt32(dataElement.Value, 0);
                    _lowStaticPressure.SetValue(UnitConverter.ConvertPressureToUI((int)raw));
                    OnPropertyChanged("LowStaticPressureDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.EnableInTunnel))
                {
                    // Only the first byte decides the flag, and any non-zero value means true.
                    bool raw = BitConverter.ToBoolean(dataElement.Value, 0);
                    _enableMinInTunnel.SetValue(raw);
                    // Copies the new device value into the UI-side property, overwriting anything
                    // set there, then raises PropertyChanged for that property only.
                    MinAirspeedInTunnelEnabledUI = _enableMinInTunnel.GetValue();
                    OnPropertyChanged("MinAirspeedInTunnelEnabledUI");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.MinInTunnel))
                {
                    // Airspeed limits are read as unsigned and passed to the speed converter
                    // without the int cast used for pressure.
                    uint raw = BitConverter.ToUInt32(dataElement.Value, 0);
                    _minInTunnel.SetValue(UnitConverter.ConvertSpeedToUI(raw));
                    OnPropertyChanged("MinAirspeedInTunnelDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.AirspeedAlarm.MinInFullTunnel))
                {
                    uint raw = BitConverter.ToUInt32(dataElement.Value, 0);
                    _minInFullTunnel.SetValue(UnitConverter.ConvertSpeedToUI(raw));
                    OnPropertyChanged("MinAirspeedInFullTunnelDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHouseTemp.NumberOf))
                {
                    // Number of installed sensors.
                    _availableSensorMask = SensorHelper.UInt16ToSensorMask((ushort)BitConverter.ToUInt32(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.TunnelModeTemp.Installed))
                {
                    // BitConverter.ToBoolean looks only at the first byte, so a count such as 2
                    // yields true. The same rule applies to the airspeed, static pressure and NH3
                    // count branches below.
                    _tunnelInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.VentilationMode.NaturalModeTemp.Installed))
                {
                    _naturalInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAirspeed.NumberOf))
                {
                    // Number of installed sensors.
                    _airspeedInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactorySP.NumberOf))
                {
                    // Number of installed sensors.
                    _spInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactoryNH3Sensor.NumberOf))
                {
                    // Number of installed sensors.
                    _nh3SensorInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.NH3SensorMonitor.Maximum))
                {
                    // NH3 values are stored as raw unsigned counts, with no unit conversion.
                    _maxNH3MaxValue.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("MaxNH3MaxValueText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.NH3SensorMonitor.TimeDelay))
                {
                    // The delay is stored raw; MaxNH3DelayText converts it to minutes and seconds
                    // when read.
                    _maxNH3DelayValue.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("MaxNH3DelayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempAlarm.AbsMaxTemp))
                {
                    // Spare limits are absolute, so they are converted with the relative flag
                    // cleared.
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _maxAbsSpareTemp.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MaxAbsSpareTempDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.SpareTempAlarm.AbsMinTemp))
                {
                    int raw = BitConverter.ToInt32(dataElement.Value, 0);
                    _minAbsSpareTemp.SetValue(UnitConverter.ConvertTemperatureToUI(raw, false));
                    OnPropertyChanged("MinAbsSpareTempDisplayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.House.FactorySpareTempSensor.NumberOf))
                {
                    // Unlike the other count branches, this one tests all four bytes. A count of
                    // 256, whose first byte is zero, still marks the spare sensor installed.
                    _spareTempInstalled = (BitConverter.ToUInt32(dataElement.Value, 0)) != 0;
                }
            }

            // Runs whether or not the item passed the checks above, so SettingData is cleared and
            // OnNumberOfChanged raised even when the final item was skipped.
            if (lastItem)
            {
                SettingData = false;
                NumberOfChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Protected and virtual, so a derived class can add work to the end-of-batch notification.
        /// With no subscribers, nothing happens.
        /// </summary>
        protected virtual void NumberOfChanged(EventArgs e)
        {
            OnNumberOfChanged?.Invoke(this, e);
        }
    }
}
