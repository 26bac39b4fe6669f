/*
 * Keeps the static-pressure ventilation settings of a controller in sync with a view model. The
 * constructor builds the address list, and Subscribe registers it with the communication manager
 * together with Callback. Callback decodes each incoming element by matching its address, stores
 * the value in a field or data wrapper, and for some values writes the display string at once.
 * When the last element of a delivery arrives, UpdateVentilationSettingsStaticPressureUI fills the
 * second, attic and tunnel rows according to the installed flags. Because of this, those flags
 * must arrive before or with the last item for those rows to show values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsStaticPressureData : BaseModel
    {
        #region Constructor

        /// <summary>
        /// Prepares every address before anything can subscribe, so the list and the data wrappers
        /// point at the same address objects that Callback later compares against.
        /// </summary>
        internal VentilationSettingsStaticPressureData()
        {
            _powerLimitsFirstLimitLow = new DataElementAddress(SPSelect.PowerLimits.LimitLow);
            // The first, second and attic power-limit addresses are built from the same LimitLow
            // or LimitHigh address. They differ only in the Index of element 2 (0, 1 or 2).
            // Callback relies on that difference to tell the three zones apart through
            // DataElementAddress.AreEqual.
            _powerLimitsFirstLimitLow[2].Index = INDEX_INSTALLED_SP_1;
            _powerLimitsFirstLimitHigh = new DataElementAddress(SPSelect.PowerLimits.LimitHigh);
            _powerLimitsFirstLimitHigh[2].Index = INDEX_INSTALLED_SP_1;

            _powerLimitsSecondLimitLow = new DataElementAddress(SPSelect.PowerLimits.LimitLow);
            _powerLimitsSecondLimitLow[2].Index = INDEX_INSTALLED_SP_2;
            _powerLimitsSecondLimitHigh = new DataElementAddress(SPSelect.PowerLimits.LimitHigh);
            _powerLimitsSecondLimitHigh[2].Index = INDEX_INSTALLED_SP_2;

            _powerLimitsAtticLimitLow = new DataElementAddress(SPSelect.PowerLimits.LimitLow);
            _powerLimitsAtticLimitLow[2].Index = INDEX_INSTALLED_SP_ATTIC;
            _powerLimitsAtticLimitHigh = new DataElementAddress(SPSelect.PowerLimits.LimitHigh);
            _powerLimitsAtticLimitHigh[2].Index = INDEX_INSTALLED_SP_ATTIC;

            VentilationSettingsStaticPressureTableData = new VentilationSettingsStaticPressureViewModel();

            // The list gets 20 addresses; the capacity constant only sizes the list up front and
            // does not limit it. Subscribe and Unsubscribe both pass this same list.
            _subscriptionAddresses = new List<IDataElementAddress>(CAPACITY_SUBSCRIPTION_LIST);
            _subscriptionAddresses.Add(FactorySP.NumberOf);
            _subscriptionAddresses.Add(SPSafetyLimit.AlarmLimits.LimitHigh);
            _subscriptionAddresses.Add(SPSafetyLimit.AlarmLimits.LimitLow);
            _subscriptionAddresses.Add(SPLimits.SPDamping.RunningAverage.AvgValue);
            _subscriptionAddresses.Add(SPLimits.CurrentLimits.LimitLow);
            _subscriptionAddresses.Add(SPLimits.CurrentLimits.LimitHigh);
            _subscriptionAddresses.Add(_powerLimitsFirstLimitLow);
            _subscriptionAddresses.Add(_powerLimitsFirstLimitHigh);
            _subscriptionAddresses.Add(_powerLimitsSecondLimitLow);
            _subscriptionAddresses.Add(_powerLimitsSecondLimitHigh);
            _subscriptionAddresses.Add(_powerLimitsAtticLimitLow);
            _subscriptionAddresses.Add(_powerLimitsAtticLimitHigh);
            _subscriptionAddresses.Add(SPSelect.TunnelLimits.LimitLow);
            _subscriptionAddresses.Add(SPSelect.TunnelLimits.LimitHigh);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.WindDelay.Value);
            _subscriptionAddresses.Add(VentilationMode.TunnelModeTemp.Installed);
            _subscriptionAddresses.Add(SPSelect.SecondSPEnabled);
            _subscriptionAddresses.Add(SPSelect.AtticSPEnabled);
            _subscriptionAddresses.Add(VentilationMode.CurrentMode);
            _subscriptionAddresses.Add(Anticipation.FanStartupTime);

            // Each wrapper starts at 0 and is tied to its address and unit. Their ToString output
            // is the text placed in the view model, so a row shows 0 until a value arrives.
            _highPowerAttic = new DataDouble(0, _powerLimitsAtticLimitHigh, UnitType.PressureUnit);
            _lowPowerAttic = new DataDouble(0, _powerLimitsAtticLimitLow, UnitType.PressureUnit);
            _highPowerFirst = new DataDouble(0, _powerLimitsFirstLimitHigh, UnitType.PressureUnit);
            _lowPowerFirst = new DataDouble(0, _powerLimitsFirstLimitLow, UnitType.PressureUnit);
            _highPowerSecond = new DataDouble(0, _powerLimitsSecondLimitHigh, UnitType.PressureUnit);
            _lowPowerSecond = new DataDouble(0, _powerLimitsSecondLimitLow, UnitType.PressureUnit);
            _highTunnel = new DataDouble(0, SPSelect.TunnelLimits.LimitHigh, UnitType.PressureUnit);
            _lowTunnel = new DataDouble(0, SPSelect.TunnelLimits.LimitLow, UnitType.PressureUnit);
            _windDelay = new DataUInt(0, Valroza.CT3.UI.Application.Model.Addresses.House.WindDelay.Value, UnitType.Unitless);
            _fanStartupTime = new DataUInt(0, Anticipation.FanStartupTime, UnitType.Unitless);
        }

        #endregion

        /// <summary>
        /// Initial list capacity only; adding more than 25 addresses still works.
        /// </summary>
        private const int CAPACITY_SUBSCRIPTION_LIST = 25;

        /// <summary>
        /// Values written into element 2 of the power-limit addresses to select the first, second
        /// or attic zone.
        /// </summary>
        private const int INDEX_INSTALLED_SP_1 = 0;
        private const int INDEX_INSTALLED_SP_2 = 1;
        private const int INDEX_INSTALLED_SP_ATTIC = 2;

        /// <summary>
        /// Bit masks tested against the current mode: bit 0 marks power mode and bit 2 marks tunnel
        /// mode.
        /// </summary>
        private const int _VentilationModeMaskPower = 0x01;
        private const int _VentilationModeMaskTunnel = 0x04;
        private List<IDataElementAddress> _subscriptionAddresses;


        /// <summary>
        /// Receives the formatted strings that Callback and
        /// UpdateVentilationSettingsStaticPressureUI produce.
        /// </summary>
        public VentilationSettingsStaticPressureViewModel VentilationSettingsStaticPressureTableData { get; set; }

        private readonly IDataElementAddress _powerLimitsAtticLimitLow;
        private readonly IDataElementAddress _powerLimitsAtticLimitHigh;

        private readonly IDataElementAddress _powerLimitsFirstLimitLow;
        private readonly IDataElementAddress _powerLimitsFirstLimitHigh;

        private readonly IDataElementAddress _powerLimitsSecondLimitLow;
        private readonly IDataElementAddress _powerLimitsSecondLimitHigh;

        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised from Callback each time the count of static pressures is received, even if the
        /// value is unchanged.
        /// </summary>
        public event NumberOfChangedEventHandler NumberOfChanged;

        /// <summary>
        /// Pressure values here and below are stored after UnitConverter.ConvertPressureToUI, so
        /// they are already in display units.
        /// </summary>
        public double _currentStaticPressure = 0d;
        public double CurrentStaticPressure => _currentStaticPressure;

        public double _currentSPLimitHigh = 0d;
        public double CurrentSPLimitHigh => _currentSPLimitHigh;

        public double _currentSPLimitLow = 0d;
        public double CurrentSPLimitLow => _currentSPLimitLow;

        public DataDouble _highPowerAttic;
        public DataDouble HighPowerAttic => _highPowerAttic;

        public DataDouble _highPowerFirst;
        public DataDouble HighPowerFirst => _highPowerFirst;

        public DataDouble _highPowerSecond;
        public DataDouble HighPowerSecond => _highPowerSecond;

        public DataDouble _lowPowerAttic;
        public DataDouble LowPowerAttic => _lowPowerAttic;

        public DataDouble _lowPowerFirst;
        public DataDouble LowPowerFirst => _lowPowerFirst;

        public DataDouble _lowPowerSecond;
        public DataDouble LowPowerSecond => _lowPowerSecond;

        public DataDouble _highTunnel;
        public DataDouble HighTunnel => _highTunnel;

        public DataDouble _lowTunnel;
        public DataDouble LowTunnel => _lowTunnel;

        private uint _numberOfStaticPressure;
        public uint NumberOfStaticPressure => _numberOfStaticPressure;

        private DataUInt _windDelay;
        public DataUInt WindDelay => _windDelay;

        private DataUInt _fanStartupTime;
        public DataUInt FanStartupTime => _fanStartupTime;

        /// <summary>
        /// Alarm limits are kept as the raw unsigned value from the controller. Unlike the control
        /// limits, they are not passed through the pressure unit conversion.
        /// </summary>
        private uint _highSpAlarm;
        public uint HighSPAlarm => _highSpAlarm;

        private uint _lowSpAlarm;
        public uint LowSPAlarm => _lowSpAlarm;

        /// <summary>
        /// Raw mode word; the two properties below read single bits of it.
        /// </summary>
        private uint _currentVentilationMode;
        public uint CurrentVentilationMode => _currentVentilationMode;

        private bool _tunnelInstalled;
        public bool TunnelInstalled => _tunnelInstalled;

        private bool _secondSPInstalled;
        public bool SecondSPInstalled => _secondSPInstalled;

        private bool _atticSPInstalled;
        public bool AtticSPInstalled => _atticSPInstalled;

        /// <summary>
        /// Example: a mode of 5 has bit 0 set, so this is true; a mode of 4 gives false.
        /// </summary>
        public bool CurrentVentilationModeIsPower
        {
            get { return (_currentVentilationMode & _VentilationModeMaskPower) != 0; }
        }

        /// <summary>
        /// Example: a mode of 4 or 5 has bit 2 set, so this is true; a mode of 1 gives false.
        /// </summary>
        public bool CurrentVentilationModeIsTunnel
        {
            get { return (_currentVentilationMode & _VentilationModeMaskTunnel) != 0; }
        }

        /// <summary>
        /// Registers only when a client exists and reports it is connected; a null client falls to
        /// false through ?? and nothing happens. Any exception from the call is caught and dropped,
        /// so the returned task still completes normally.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes the same list and the same Callback as Subscribe, so the manager can match this
        /// registration with that one.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Handles only the rows that depend on installed flags. A flag of false replaces both
        /// limits of that row with "(Not Installed)". The second-zone and tunnel limits reach the
        /// view model only through this method, because Callback stores them without writing a
        /// string.
        /// </summary>
        public void UpdateVentilationSettingsStaticPressureUI()
        {
            //Power Second limits
            if (SecondSPInstalled)
            {
                VentilationSettingsStaticPressureTableData.PowerSecondHighControlLimit = HighPowerSecond.ToString();
                VentilationSettingsStaticPressureTableData.PowerSecondLowControlLimit = LowPowerSecond.ToString();
            }
            else
            {
                VentilationSettingsStaticPressureTableData.PowerSecondHighControlLimit = "(Not Installed)";
                VentilationSettingsStaticPressureTableData.PowerSecondLowControlLimit = "(Not Installed)";
            }

            //Power Attic limits
            if (AtticSPInstalled)
            {
                VentilationSettingsStaticPressureTableData.PowerAtticHighControlLimit = HighPowerAttic.ToString();
                VentilationSettingsStaticPressureTableData.PowerAtticLowControlLimit = LowPowerAttic.ToString();
            }
            else
            {
                VentilationSettingsStaticPressureTableData.PowerAtticHighControlLimit = "(Not Installed)";
                VentilationSettingsStaticPressureTableData.PowerAtticLowControlLimit = "(Not Installed)";
            }

            //Tunnel limits
            if (TunnelInstalled)
            {
                VentilationSettingsStaticPressureTableData.TunnelHighControlLimit = HighTunnel.ToString();
                VentilationSettingsStaticPressureTableData.TunnelLowControlLimit = LowTunnel.ToString();
            }
            else
            {
                VentilationSettingsStaticPressureTableData.TunnelHighControlLimit = "(Not Installed)";
                VentilationSettingsStaticPressureTableData.TunnelLowControlLimit = "(Not Installed)";
            }
        }

        /// <summary>
        /// Called once per element of a delivery. Elements with a null or empty value, or ones that
        /// fail CheckHouseAddressing, are skipped. Numbers are read as four bytes from offset 0 in
        /// machine byte order. A value shorter than its type throws. The exception is caught here,
        /// and the finally block still runs.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                if ((dataElement.Value != null) && (dataElement.Value.Length > 0) && CheckHouseAddressing(dataElement))
                {
                    IDataElementAddress address = dataElement.Address;
                    if (DataElementAddress.AreEqual(dataElement.Address, FactorySP.NumberOf, false))
                    {
                        // Count of static pressures, stored and then announced through
                        // NumberOfChanged.
                        _numberOfStaticPressure = BitConverter.ToUInt32(dataElement.Value, 0);
                        OnNumberOfChanged(EventArgs.Empty);
                    }
                    else if (DataElementAddress.AreEqual(address, SPLimits.SPDamping.RunningAverage.AvgValue, false))
                    {
                        // Read as a signed 32-bit raw pressure and converted to display units
                        // before formatting. The same decode is used for every control limit
                        // below.
                        _currentStaticPressure = UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        VentilationSettingsStaticPressureTableData.CurrentStaticPressure = CurrentStaticPressure.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, SPLimits.CurrentLimits.LimitHigh, false))
                    {
                        _currentSPLimitHigh = UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        VentilationSettingsStaticPressureTableData.CurrentSPLimitHigh = CurrentSPLimitHigh.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, SPLimits.CurrentLimits.LimitLow, false))
                    {
                        _currentSPLimitLow = UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                        VentilationSettingsStaticPressureTableData.CurrentSPLimitLow = CurrentSPLimitLow.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, _powerLimitsAtticLimitHigh, false))
                    {
                        // Attic and first-zone limits are written to the view model immediately.
                        // If the attic is not installed, the last-item refresh overwrites the
                        // attic strings with "(Not Installed)".
                        _highPowerAttic.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        VentilationSettingsStaticPressureTableData.PowerAtticHighControlLimit = HighPowerAttic.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, _powerLimitsAtticLimitLow, false))
                    {
                        _lowPowerAttic.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        VentilationSettingsStaticPressureTableData.PowerAtticLowControlLimit = LowPowerAttic.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, _powerLimitsFirstLimitHigh, false))
                    {
                        _highPowerFirst.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        VentilationSettingsStaticPressureTableData.PowerFirstHighControlLimit = HighPowerFirst.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, _powerLimitsFirstLimitLow, false))
                    {
                        _lowPowerFirst.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        VentilationSettingsStaticPressureTableData.PowerFirstLowControlLimit = LowPowerFirst.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, _powerLimitsSecondLimitHigh, false))
                    {
                        // Stored only; shown when UpdateVentilationSettingsStaticPressureUI runs
                        // on the last item, and only if the second zone is installed.
                        _highPowerSecond.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    }
                    else if (DataElementAddress.AreEqual(address, _powerLimitsSecondLimitLow, false))
                    {
                        _lowPowerSecond.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    }
                    else if (DataElementAddress.AreEqual(address, SPSelect.TunnelLimits.LimitHigh, false))
                    {
                        // Tunnel limits are likewise stored only and displayed at the last-item
                        // refresh when the tunnel is installed.
                        _highTunnel.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    }
                    else if (DataElementAddress.AreEqual(address, SPSelect.TunnelLimits.LimitLow, false))
                    {
                        _lowTunnel.SetValue(UnitConverter.ConvertPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    }
                    else if (DataElementAddress.AreEqual(address, Valroza.CT3.UI.Application.Model.Addresses.House.WindDelay.Value, false))
                    {
                        // Read as an unsigned count, with no unit conversion, and shown at once.
                        _windDelay.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                        VentilationSettingsStaticPressureTableData.WindDelay = WindDelay.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, Anticipation.FanStartupTime, false))
                    {
                        _fanStartupTime.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                        VentilationSettingsStaticPressureTableData.FanStartupTime = FanStartupTime.ToString();
                    }
                    else if (DataElementAddress.AreEqual(address, SPSafetyLimit.AlarmLimits.LimitHigh, false))
                    {
                        // Raw unsigned alarm limits; nothing in this class writes them to the view
                        // model.
                        _highSpAlarm = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, SPSafetyLimit.AlarmLimits.LimitLow, false))
                    {
                        _lowSpAlarm = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, VentilationMode.TunnelModeTemp.Installed, false))
                    {
                        // BitConverter.ToBoolean reads one byte, so any nonzero first byte counts
                        // as installed.
                        _tunnelInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, SPSelect.SecondSPEnabled, false))
                    {
                        _secondSPInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, SPSelect.AtticSPEnabled, false))
                    {
                        _atticSPInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, VentilationMode.CurrentMode, false))
                    {
                        // Only stored; the IsPower and IsTunnel properties read it through the bit
                        // masks.
                        _currentVentilationMode = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Sits in finally so a delivery whose last element was skipped or threw still
                // refreshes the flag-dependent rows.
                if (lastItem)
                {
                    UpdateVentilationSettingsStaticPressureUI();
                }
            }
        }

        /// <summary>
        /// Copies the program-type state into the view model. FanStartupTimeAvailable comes from
        /// the house data's feature check with the two numbers passed here.
        /// </summary>
        protected override void OnProgramTypeUpdated(bool programTypeChanged)
        {
            VentilationSettingsStaticPressureTableData.IsCT3 = IsCT3;
            VentilationSettingsStaticPressureTableData.FanStartupTimeAvailable = App.HouseData.IsCT3FeatureSupported(3750u, 3768u);
        }

        #region Protected Methods

        /// <summary>
        /// The null-conditional call makes raising the event harmless when no handler is attached;
        /// being virtual, a subclass can add work before or after raising it.
        /// </summary>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

        #endregion
    }
}
