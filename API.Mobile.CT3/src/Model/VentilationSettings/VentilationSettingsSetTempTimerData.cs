/*
 * Keeps a view model up to date with controller values for the set temperature, minimum
 * ventilation, the stir timer, two general timers and the calculated ventilation figures. The
 * constructor builds the list of single addresses to watch, four timer ranges and the starting
 * Data* values. Subscribe registers the list and the ranges with App.CommunicationManager, and all
 * of them share one Callback. Callback decodes each incoming element by its address, stores the
 * raw number in a field and writes display text to the view model, passing MVT and timer addresses
 * to HandleHouseMvt and HandleHouseTimer. When a batch ends it rebuilds the calculated-ventilation
 * text with SetCalcVentilation from the stored fields and raises MinVentProgressChanged.
 */
using HouseAddress = Valroza.CT3.UI.Application.Model.Addresses.House;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using API.Mobile.CT3.Model.OutputsAndTemperatures;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    /// <summary>
    /// Relies on BaseModel for the Subscribe, Unsubscribe and Callback hooks and for IsCT2, IsCT3,
    /// IsBreeder and CheckHouseAddressing; after construction the value fields change only inside
    /// Callback and the two handlers it calls.
    /// </summary>
    public class VentilationSettingsSetTempTimerData : BaseModel
    {
        /// <summary>
        /// Single addresses registered and removed in one call by Subscribe and Unsubscribe; a
        /// branch in Callback or HandleHouseMvt gets updates through this path only if its address
        /// is in this list or inside one of the four timer ranges.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// Signature of MinVentProgressChanged; the sender is this model and the arguments are
        /// always EventArgs.Empty here.
        /// </summary>
        public delegate void MinVentProgressChangedHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised once at the end of each batch, after SetCalcVentilation, and only when IsCT2 is
        /// false, so listeners can read MvtProgress and the other properties after the whole batch
        /// has been applied.
        /// </summary>
        public event MinVentProgressChangedHandler MinVentProgressChanged;

        #region Set temperature & Timer
        /// <summary>
        /// Raw status codes as the controller sends them; Callback casts the uint straight to this
        /// enum, so the numbers must match, and StatusText shows any value other than 2, 3 or 4,
        /// including 1, as "N/A".
        /// </summary>
        private enum Status
        {
            NotAvailable = 1,
            Stopped = 2,
            On = 3,
            Off = 4
        }

        /// <summary>
        /// Start addresses of the four timer ranges; each pairs with an end address built in the
        /// constructor, and Subscribe and Unsubscribe combine the two into a new DataElementRange
        /// on every call.
        /// </summary>
        private readonly IDataElementAddress _timeOnStartAddress;
        private readonly IDataElementAddress _timeOnEndAddress;

        private readonly IDataElementAddress _timeOffStartAddress;
        private readonly IDataElementAddress _timeOffEndAddress;

        private readonly IDataElementAddress _timeTotalStartAddress;
        private readonly IDataElementAddress _timeTotalEndAddress;

        private readonly IDataElementAddress _timerStatusStartAddress;
        private readonly IDataElementAddress _timerStatusEndAddress;

        /// <summary>
        /// Address holders for the settings kept as Data* values; each is handed to the Data* field
        /// with the matching name, and the timer ones carry index 0 or 1 in address segment 1 to
        /// tell timer 1 from timer 2.
        /// </summary>
        private readonly IDataElement _mvtOnAddress;
        private readonly IDataElement _mvtOffAddress;
        private readonly IDataElement _mvtMaxAddress;
        private readonly IDataElement _stirOnAddress;
        private readonly IDataElement _timer1OnAddress;
        private readonly IDataElement _timer1OffAddress;
        private readonly IDataElement _timer2OnAddress;
        private readonly IDataElement _timer2OffAddress;
        private readonly IDataElement _setTemperatureAddress;
        private readonly IDataElement _setDayAddress;


        /// <summary>
        /// Values kept as DataUInt, DataDouble or DataInt are built once with their address and
        /// unit and then updated in place through SetValue; the plain uint and bool fields just
        /// hold the last decoded number.
        /// </summary>
        private DataUInt _mvtOn;
        public DataUInt MvtOn
        {
            get { return _mvtOn; }
        }
        private DataUInt _mvtOff;
        public DataUInt MvtOff
        {
            get { return _mvtOff; }
        }
        /// <summary>
        /// Total minimum-ventilation cycle from MVT.Timer.TimeTOTAL; SetCalcVentilation derives its
        /// upper display bound from it, so the bound is meaningful only once this address has
        /// reported.
        /// </summary>
        private uint _mvtTotal;
        public uint MvtTotal
        {
            get { return _mvtTotal; }
        }
        /// <summary>
        /// Calculator results for moisture and heat removal; they are stored without touching the
        /// view model and become text only at batch end in SetCalcVentilation, where
        /// UInt32.MaxValue in an ON or OFF value is shown as "-".
        /// </summary>
        private uint _mvtMoistureCalcOn;
        private uint _mvtMoistureCalcOff;
        private uint _mvtMoistureCalcAirflow;
        private uint _mvtHeatCalcOn;
        private uint _mvtHeatCalcOff;
        private uint _mvtHeatCalcAirflow;
        private DataUInt _mvtMax;
        public DataUInt MvtMax
        {
            get { return _mvtMax; }
        }
        /// <summary>
        /// Current ON time of the minimum-ventilation timer; HandleHouseMvt shows values of 65535
        /// and above as "-".
        /// </summary>
        private uint _mvtCurrentOn;
        public uint MvtCurrentOn
        {
            get { return _mvtCurrentOn; }
        }
        private uint _mvtCurrentOff;
        public uint MvtCurrentOff
        {
            get { return _mvtCurrentOff; }
        }
        /// <summary>
        /// Influence times are shown as plain numbers as soon as they arrive, and on IsCT2
        /// controllers the view model hides them at batch end.
        /// </summary>
        private uint _mvtTempInfluence;
        public uint MvtTempInfluence
        {
            get { return _mvtTempInfluence; }
        }
        private uint _mvtRhInfluence;
        public uint MvtRhInfluence
        {
            get { return _mvtRhInfluence; }
        }
        /// <summary>
        /// Timer 1 and timer 2 share the same controller addresses and differ only by index 0 or 1
        /// in address segment 1, which HandleHouseTimer switches on.
        /// </summary>
        private DataUInt _timer1On;
        public DataUInt Timer1On
        {
            get { return _timer1On; }
        }
        private DataUInt _timer2On;
        public DataUInt Timer2On
        {
            get { return _timer2On; }
        }
        private DataUInt _timer1Off;
        public DataUInt Timer1Off
        {
            get { return _timer1Off; }
        }
        private DataUInt _timer2Off;
        public DataUInt Timer2Off
        {
            get { return _timer2Off; }
        }
        /// <summary>
        /// Timer totals are shown through convertToTimeString, for example 150 becomes "02:30".
        /// </summary>
        private uint _timer1Total;
        public uint Timer1Total
        {
            get { return _timer1Total; }
        }
        private uint _timer2Total;
        public uint Timer2Total
        {
            get { return _timer2Total; }
        }
        private DataUInt _stirOn;
        public DataUInt StirOn
        {
            get { return _stirOn; }
        }
        private uint _stirCurrentOn;
        public uint StirCurrentOn
        {
            get { return _stirCurrentOn; }
        }
        private DataDouble _setTemperature;
        public DataDouble SetTemperature
        {
            get { return _setTemperature; }
        }
        /// <summary>
        /// Age day is kept as a DataInt and exposed under the name Day.
        /// </summary>
        private DataInt _ageDayNumber;
        public DataInt Day
        {
            get { return _ageDayNumber; }
        }
        /// <summary>
        /// Raw curve temperature; it is cast to int and passed through
        /// UnitConverter.ConvertTemperatureToUI only when written to the view model, so this field
        /// stays in controller units.
        /// </summary>
        private uint _curveValue;
        public uint CurveValue
        {
            get { return _curveValue; }
        }
        private uint _curveOn;
        public uint CurveOn
        {
            get { return _curveOn; }
        }
        private uint _curveOff;
        public uint CurveOff
        {
            get { return _curveOff; }
        }
        /// <summary>
        /// Raw minimum-ventilation status; SetCurrentMvtOnTime compares it with Status.Stopped to
        /// choose what to show for the current ON time.
        /// </summary>
        private uint _mvtStatus;
        public uint MvtStatus
        {
            get { return _mvtStatus; }
        }
        /// <summary>
        /// Set from MVT.Timer.TimerProgress and not written to the view model here; listeners of
        /// MinVentProgressChanged read it through MvtProgress.
        /// </summary>
        private uint _mvtProgress;
        public uint MvtProgress
        {
            get { return _mvtProgress; }
        }
        private uint _stirStatus;
        public uint StirStatus
        {
            get { return _stirStatus; }
        }
        private uint _timer1Status;
        public uint Timer1Status
        {
            get { return _timer1Status; }
        }
        private uint _timer2Status;
        public uint Timer2Status
        {
            get { return _timer2Status; }
        }
        /// <summary>
        /// Curve and influence flags come from BitConverter.ToBoolean, so any nonzero first byte
        /// counts as true.
        /// </summary>
        private bool _setTempCurve;
        public bool SetTempCurve
        {
            get { return _setTempCurve; }
        }
        private bool _minVentCurve;
        public bool MinVentCurve
        {
            get { return _minVentCurve; }
        }
        private bool _mvtTempInfluenceEnabled;
        public bool MvtTempInfluenceEnabled
        {
            get { return _mvtTempInfluenceEnabled; }
        }
        private bool _relHumInfluenceEnabled;
        public bool RhInfluenceEnabled
        {
            get { return _relHumInfluenceEnabled; }
        }
        #endregion

        #region Ventilaion Extra Info
        /// <summary>
        /// Airspeed and bird-scale presence come from a NumberOf count where any nonzero count
        /// means installed, while tunnel presence comes from a boolean value.
        /// </summary>
        private bool _AirSpeedInstalled;
        private bool _tunnelInstalled;
        private bool _birdScaleInstalled;

        /// <summary>
        /// In VentilationMode.T, SetCalcVentilation shows every calculated value as "-", and it is
        /// the only mode in which tunnel estimates are shown.
        /// </summary>
        private VentilationMode _currentVentilationMode;

        /// <summary>
        /// Converted to display units through UnitConverter when they arrive, so SetCalcVentilation
        /// only formats them with ToString.
        /// </summary>
        private uint _currentAirflow;
        private uint _heatFromBirds;
        private uint _tunnelEstimateAirflow;
        private double _currentEstimateAirSpeed;
        private double _tunnelTheoreticalAirSpeed;
        private double _measuredAirSpeed;
        #endregion

        /// <summary>
        /// Created by the constructor; Callback and SetCalcVentilation write to whatever instance
        /// this property holds at the moment they run.
        /// </summary>
        public VentilationSettingsSetTempTimerViewModel VentilationSettingsSetTempTimerViewModel { get; set; }

        /// <summary>
        /// Builds everything Subscribe needs; nothing is registered with the communication manager
        /// until Subscribe is called.
        /// </summary>
        public VentilationSettingsSetTempTimerData()
        {
            // The constructor argument is only the list's starting capacity, and the list grows as
            // more addresses are added below.
            _subscriptionAddresses = new List<IDataElementAddress>(21);
            VentilationSettingsSetTempTimerViewModel = new VentilationSettingsSetTempTimerViewModel();

            // Single addresses in no particular order; Callback finds each one by comparing
            // addresses, so the order of Add calls does not affect handling.
            _subscriptionAddresses.Add(HouseAddress.SetpointTemperature.Setpoint);

            // Calculator outputs reach HandleHouseMvt and are read only by SetCalcVentilation at
            // the end of a batch.
            _subscriptionAddresses.Add(HouseAddress.MVT.MinVentCalculator.MoistureRemoval.TimeONCorrected);
            _subscriptionAddresses.Add(HouseAddress.MVT.MinVentCalculator.MoistureRemoval.TimeOFFCorrected);
            _subscriptionAddresses.Add(HouseAddress.MVT.MinVentCalculator.MoistureRemoval.AirflowCorrected);

            _subscriptionAddresses.Add(HouseAddress.MVT.MinVentCalculator.HeatRemoval.TimeON);
            _subscriptionAddresses.Add(HouseAddress.MVT.MinVentCalculator.HeatRemoval.TimeOFF);
            _subscriptionAddresses.Add(HouseAddress.MVT.MinVentCalculator.HeatRemoval.Airflow);

            //ventilation extra lines
            _subscriptionAddresses.Add(HouseAddress.FactoryAirspeed.NumberOf);
            // Ventilation mode, climate estimates and installed counts feed the extra figures that
            // SetCalcVentilation shows or blanks depending on ApplRevisionNr, bird scale and
            // tunnel.
            _subscriptionAddresses.Add(HouseAddress.VentilationMode.CurrentMode);
            _subscriptionAddresses.Add(HouseAddress.HouseClimate.HeatOfBirds);
            _subscriptionAddresses.Add(HouseAddress.HouseClimate.TheoreticalAirSpeed);
            _subscriptionAddresses.Add(HouseAddress.HouseClimate.CurrentEstimateAirSpeed);
            _subscriptionAddresses.Add(HouseAddress.HouseClimate.TunnelEstimateAirflow);
            _subscriptionAddresses.Add(HouseAddress.HouseClimate.CurrentAirflow);
            _subscriptionAddresses.Add(HouseAddress.Airspeed.AirspeedSensor.AirspeedValue);
            _subscriptionAddresses.Add(HouseAddress.FactoryScale.NumberOf);
            _subscriptionAddresses.Add(HouseAddress.VentilationMode.TunnelModeTemp.Installed);

            _subscriptionAddresses.Add(HouseAddress.AgeDay.AgeDayNumber);

            // The MVT addresses in this group are handled by HandleHouseMvt, while the stir,
            // set-temperature curve and influence addresses are matched directly in Callback.
            _subscriptionAddresses.Add(HouseAddress.MVT.Timer.TimeON);
            _subscriptionAddresses.Add(HouseAddress.MVT.Timer.TimeOFF);
            _subscriptionAddresses.Add(HouseAddress.StirTimer.TimeON);
            _subscriptionAddresses.Add(HouseAddress.MVTTempInfluence.TimeActual);
            _subscriptionAddresses.Add(HouseAddress.MVTRhInfluence.TimeActual);
            _subscriptionAddresses.Add(HouseAddress.MVT.Timer.TimerStatus);
            _subscriptionAddresses.Add(HouseAddress.MVT.Timer.TimerProgress);
            _subscriptionAddresses.Add(HouseAddress.MVT.TimeON);
            _subscriptionAddresses.Add(HouseAddress.MVT.TimeOFF);
            _subscriptionAddresses.Add(HouseAddress.MVT.Timer.TimeTOTAL);
            _subscriptionAddresses.Add(HouseAddress.MVT.TimeMaxON);
            _subscriptionAddresses.Add(HouseAddress.StirTimer.TimerStatus);
            _subscriptionAddresses.Add(HouseAddress.StirTimer.TimeStirON);
            _subscriptionAddresses.Add(HouseAddress.SetpointTemperature.CurveActive);
            _subscriptionAddresses.Add(HouseAddress.SetpointTemperature.CurveSetTemp.TempValue);
            _subscriptionAddresses.Add(HouseAddress.MVT.CurveActive);
            _subscriptionAddresses.Add(HouseAddress.MVT.CurveMVT.TimeValueON);
            _subscriptionAddresses.Add(HouseAddress.MVT.CurveMVT.TimeValueOFF);
            _subscriptionAddresses.Add(HouseAddress.MVTTempInfluenceEnabled);
            _subscriptionAddresses.Add(HouseAddress.MVTRhInfluenceEnabled);

            //addresses
            _timeOnStartAddress = HouseAddress.Timer.TimeON;
            // Timer values are watched as ranges, not single addresses, so that both timer indexes
            // are covered by one subscription each.
            _timeOffStartAddress = HouseAddress.Timer.TimeOFF;
            _timeTotalStartAddress = HouseAddress.Timer.TimeTOTAL;
            _timerStatusStartAddress = HouseAddress.Timer.TimerStatus;

            // End addresses built from each start address with argument 1; Subscribe and
            // Unsubscribe pair each start with its end.
            _timeOnEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnStartAddress, 1);
            _timeOffEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffStartAddress, 1);
            _timeTotalEndAddress = DataElementAddress.CreateRangeEndAddress(_timeTotalStartAddress, 1);
            _timerStatusEndAddress = DataElementAddress.CreateRangeEndAddress(_timerStatusStartAddress, 1);


            // Each DataElement is created with a null value; only the address is needed to build
            // the Data* value below.
            _mvtOnAddress = new DataElement(HouseAddress.MVT.TimeON, null);
            _mvtOffAddress = new DataElement(HouseAddress.MVT.TimeOFF, null);
            _mvtMaxAddress = new DataElement(HouseAddress.MVT.TimeMaxON, null);
            _stirOnAddress = new DataElement(HouseAddress.StirTimer.TimeStirON, null);
            // Each timer element gets its own new DataElementAddress, and segment 1's Index is
            // then set to 0 for timer 1 and 1 for timer 2, the same indexes HandleHouseTimer
            // switches on.
            _timer1OnAddress = new DataElement(new DataElementAddress(HouseAddress.Timer.TimeON), null);
            _timer2OnAddress = new DataElement(new DataElementAddress(HouseAddress.Timer.TimeON), null);
            _timer1OnAddress.Address[1].Index = 0;
            _timer2OnAddress.Address[1].Index = 1;

            _timer1OffAddress = new DataElement(new DataElementAddress(HouseAddress.Timer.TimeOFF), null);
            _timer2OffAddress = new DataElement(new DataElementAddress(HouseAddress.Timer.TimeOFF), null);
            _timer1OffAddress.Address[1].Index = 0;
            _timer2OffAddress.Address[1].Index = 1;

            _setTemperatureAddress = new DataElement(HouseAddress.SetpointTemperature.Setpoint, null);
            _setDayAddress = new DataElement(HouseAddress.AgeDay.AgeDayNumber, null);


            // Starting values held until the matching address reports and SetValue replaces them,
            // for example MvtOn 30 and MvtOff 270.
            _setTemperature = new DataDouble(32.0, _setTemperatureAddress, UnitType.TemperatureUnit, false);
            _mvtOn = new DataUInt(30, _mvtOnAddress, UnitType.Unitless);
            _mvtOff = new DataUInt(270, _mvtOffAddress, UnitType.Unitless);
            _mvtMax = new DataUInt(300, _mvtMaxAddress, UnitType.Unitless);
            _timer1On = new DataUInt(30, _timer1OnAddress, UnitType.Unitless);
            _timer1Off = new DataUInt(120, _timer1OffAddress, UnitType.Unitless);
            _timer2On = new DataUInt(30, _timer2OnAddress, UnitType.Unitless);
            _timer2Off = new DataUInt(120, _timer2OffAddress, UnitType.Unitless);
            _ageDayNumber = new DataInt(1, _setDayAddress, UnitType.Unitless);
            _stirOn = new DataUInt(0, _stirOnAddress, UnitType.Unitless);

        }

        /// <summary>
        /// Registers the address list first and then the four timer ranges, all with the same
        /// Callback.
        /// </summary>
        public override async Task Subscribe()
        {
            // Any exception from any of the five awaits is swallowed, so a failure partway through
            // leaves the earlier subscriptions in place and gives the caller no signal.
            try
            {
                // When the client is null or not connected nothing is registered and no error is
                // raised, so a later call is needed once a connection exists.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                    // A new range object is built on each call from the stored start and end
                    // addresses.
                    await App.CommunicationManager.Subscribe(new DataElementRange(_timeOnStartAddress, _timeOnEndAddress), Callback);
                    await App.CommunicationManager.Subscribe(new DataElementRange(_timeOffStartAddress, _timeOffEndAddress), Callback);
                    await App.CommunicationManager.Subscribe(new DataElementRange(_timeTotalStartAddress, _timeTotalEndAddress), Callback);
                    await App.CommunicationManager.Subscribe(new DataElementRange(_timerStatusStartAddress, _timerStatusEndAddress), Callback);
                }
            }
            catch { }
        }
        /// <summary>
        /// Mirrors Subscribe with the same list, the same ranges and the same Callback delegate.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                // Skips everything when there is no connected client, so subscriptions made
                // earlier are not removed by this call.
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);

                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeOnStartAddress, _timeOnEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeOffStartAddress, _timeOffEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_timeTotalStartAddress, _timeTotalEndAddress), Callback);
                    await App.CommunicationManager.Unsubscribe(new DataElementRange(_timerStatusStartAddress, _timerStatusEndAddress), Callback);
                }
            }
            catch { }
        }

        /// <summary>
        /// Receives every subscribed element; firstItem is not used, and lastItem marks the end of
        /// a batch, which triggers the summary refresh.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // A null or empty value skips decoding, but the lastItem step below still runs, so the
            // end of a batch is handled even for an element without data.
            if (dataElement.Value != null && dataElement.Value.Length > 0)
            {
                // Elements that CheckHouseAddressing rejects are not decoded but can still end a
                // batch.
                if (CheckHouseAddressing(dataElement) == true)
                {
                    // Elements whose address matches MVT.TimeON under the comparison arguments 0
                    // and 2 go to HandleHouseMvt before any other test, so none of the later
                    // branches sees them.
                    if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.MVT.TimeON, 0, 2) == true)
                    {
                        HandleHouseMvt(dataElement);
                    }
                    else if (HouseAddress.Timer.Root[1].Identifier == dataElement.Address[1].Identifier)
                    {
                        HandleHouseTimer(dataElement);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.MVTRhInfluence.TimeActual) == true)
                    {
                        // Influence times are stored raw and shown as plain numbers without unit
                        // conversion.
                        _mvtRhInfluence = BitConverter.ToUInt32(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.RhInfluence = MvtRhInfluence.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.MVTTempInfluence.TimeActual) == true)
                    {
                        _mvtTempInfluence = BitConverter.ToUInt32(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.TempInfluence = MvtTempInfluence.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.StirTimer.TimeStirON) == true)
                    {
                        // The stir ON setting is updated in place through SetValue and shown
                        // through the DataUInt's ToString.
                        _stirOn.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.StirTimerSettingsOn = StirOn.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.StirTimer.TimerStatus) == true)
                    {
                        _stirStatus = BitConverter.ToUInt32(dataElement.Value, 0);
                        // The raw code is cast to Status, so for example 3 shows "On" and 0 shows
                        // "N/A".
                        VentilationSettingsSetTempTimerViewModel.StirTimerSettingsStatus = StatusText((Status)StirStatus);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.StirTimer.TimeON) == true)
                    {
                        // Current stir ON time is shown as the raw number.
                        _stirCurrentOn = BitConverter.ToUInt32(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.CurrentStirOnTime = StirCurrentOn.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.SetpointTemperature.CurveActive) == true)
                    {
                        // Sets both the enabled flag and a fixed "On" or "Off" label from the same
                        // decoded bool.
                        _setTempCurve = BitConverter.ToBoolean(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.SetTempCurveEnabled = SetTempCurve;
                        if (SetTempCurve == true)
                        {
                            VentilationSettingsSetTempTimerViewModel.SetTempCurveOn = "On";
                        }
                        else
                        {
                            VentilationSettingsSetTempTimerViewModel.SetTempCurveOn = "Off";
                        }
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.SetpointTemperature.CurveSetTemp.TempValue) == true)
                    {
                        _curveValue = BitConverter.ToUInt32(dataElement.Value, 0);
                        // The raw uint is cast to int before temperature conversion, and the
                        // converted result is turned into text with Convert.ToString.
                        VentilationSettingsSetTempTimerViewModel.SetTempCurveValue = Convert.ToString(UnitConverter.ConvertTemperatureToUI((int)CurveValue));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.AgeDay.AgeDayNumber) == true)
                    {
                        // Age day is decoded as a signed Int32.
                        _ageDayNumber.SetValue(BitConverter.ToInt32(dataElement.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.Day = Day.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.SetpointTemperature.Setpoint) == true)
                    {
                        // The raw Int32 is converted to display units before it is stored, so
                        // SetTemperature holds the converted value, and it is shown with the "F1"
                        // format.
                        _setTemperature.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                        VentilationSettingsSetTempTimerViewModel.SetTemperature = _setTemperature.ToString("F1");
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.MVTTempInfluenceEnabled) == true)
                    {
                        // Influence-enabled flags are passed to the view model as bools.
                        _mvtTempInfluenceEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.TempInfluenceEnabled = MvtTempInfluenceEnabled;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.MVTRhInfluenceEnabled) == true)
                    {
                        _relHumInfluenceEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.RhInfluenceEnabled = RhInfluenceEnabled;
                    }

                    //ventilation info
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.FactoryAirspeed.NumberOf) == true)
                    {
                        // A nonzero count of factory airspeed sensors marks airspeed as installed.
                        _AirSpeedInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        VentilationSettingsSetTempTimerViewModel.AirSpeedInstalled = _AirSpeedInstalled;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.VentilationMode.CurrentMode) == true)
                    {
                        // The mode is only stored here; SetCalcVentilation uses it at batch end.
                        _currentVentilationMode = (VentilationMode)BitConverter.ToInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.HouseClimate.HeatOfBirds) == true)
                    {
                        // These climate figures are stored in display units without touching the
                        // view model; SetCalcVentilation shows or blanks them at batch end.
                        _heatFromBirds = UnitConverter.ConvertHeatOverTimeToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.HouseClimate.TheoreticalAirSpeed) == true)
                    {
                        _tunnelTheoreticalAirSpeed = UnitConverter.ConvertSpeedToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.HouseClimate.CurrentEstimateAirSpeed) == true)
                    {
                        _currentEstimateAirSpeed = UnitConverter.ConvertSpeedToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.HouseClimate.TunnelEstimateAirflow) == true)
                    {
                        _tunnelEstimateAirflow = UnitConverter.ConvertAirflowToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.HouseClimate.CurrentAirflow) == true)
                    {
                        // Shown at once, but SetCalcVentilation replaces it with "N/A" at batch
                        // end when ApplRevisionNr is 3900 or lower.
                        _currentAirflow = UnitConverter.ConvertAirflowToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.CurrentAirflow = _currentAirflow.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.Airspeed.AirspeedSensor.AirspeedValue) == true)
                    {
                        // Measured air speed is shown at once and is not gated by revision, tunnel
                        // or mode.
                        _measuredAirSpeed = UnitConverter.ConvertSpeedToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.MeasuredAirSpeed = _measuredAirSpeed.ToString();
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.FactoryScale.NumberOf) == true)
                    {
                        // A nonzero scale count marks the bird scale as installed, which controls
                        // whether heat from birds and the tunnel estimates are shown.
                        _birdScaleInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                    }
                    else if (DataElementAddress.AreEqual(dataElement.Address, HouseAddress.VentilationMode.TunnelModeTemp.Installed) == true)
                    {
                        // Tunnel presence is decoded as a bool and also passed to the view model.
                        _tunnelInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.TunnelInstalled = _tunnelInstalled;
                    }
                }
            }
            // Runs on every batch end, whether or not the last element carried data or passed the
            // address check.
            if (lastItem == true)
            {
                // On IsCT2 the calculated values are invalidated, the progress bar and influence
                // rows are hidden, and the method returns before SetCalcVentilation and before
                // MinVentProgressChanged is raised.
                if (IsCT2 == true)
                {
                    VentilationSettingsSetTempTimerViewModel.InvalidateCalcVentilation();
                    VentilationSettingsSetTempTimerViewModel.ShowProgressBar = false;
                    VentilationSettingsSetTempTimerViewModel.ShowTempInfluence = false;
                    VentilationSettingsSetTempTimerViewModel.ShowRhInfluence = false;
                    return;
                }
                // On other controllers the progress bar and influence rows are shown again on each
                // batch end, undoing an earlier hide.
                VentilationSettingsSetTempTimerViewModel.ShowProgressBar = true;
                VentilationSettingsSetTempTimerViewModel.ShowTempInfluence = true;
                VentilationSettingsSetTempTimerViewModel.ShowRhInfluence = true;

                // Rebuilt only here, once per batch, so that related calculator values from the
                // same batch are formatted together.
                SetCalcVentilation();

                // Raised last, after the view model has been fully updated for this batch.
                OnMinVentProgressChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Turns the stored calculator fields and climate figures into display strings, blanking or
        /// capping them according to mode, limits, installed equipment and ApplRevisionNr, then
        /// writes them all to the view model.
        /// </summary>
        private void SetCalcVentilation()
        {
            // Defaults of "0" apply only if no branch below replaces them; every branch that runs
            // does set all six.
            string moistureRemovalCalcOff = "0";
            string moistureRemovalCalcOn = "0";
            string moistureRemovalCalcAirflow = "0";
            string heatRemovalCalcOff = "0";
            string heatRemovalCalcOn = "0";
            string heatRemovalCalcAirflow = "0";
            // Upper display bound, 30 below the cycle total: with MvtTotal 300 the bound is 270.
            uint maxCalcValue = MvtTotal - 30;

            // Breeder houses get invalidated calculated values and no other change, including the
            // tunnel and heat-from-birds fields.
            if (IsBreeder == true)
            {
                VentilationSettingsSetTempTimerViewModel.InvalidateCalcVentilation();
                return;
            }

            // In mode T all six calculator strings become "-" whatever the stored values are.
            if (_currentVentilationMode == VentilationMode.T)
            {
                moistureRemovalCalcOff = "-";
                moistureRemovalCalcOn = "-";
                moistureRemovalCalcAirflow = "-";
                heatRemovalCalcOff = "-";
                heatRemovalCalcOn = "-";
                heatRemovalCalcAirflow = "-";
            }
            else
            {
                // UInt32.MaxValue in the moisture OFF value blanks both the OFF time and the
                // moisture airflow, since the airflow is tied to the OFF result.
                if (_mvtMoistureCalcOff == UInt32.MaxValue)
                {
                    moistureRemovalCalcOff = "-";
                    moistureRemovalCalcAirflow = "-";
                }
                else
                {
                    // Airflow is shown as the raw number whenever the OFF value is valid.
                    moistureRemovalCalcAirflow = _mvtMoistureCalcAirflow.ToString();

                    // With total 300 and bound 270: OFF 280 shows ">270", OFF 310 shows "-"
                    // because it exceeds the total, OFF 20 shows "<30" and OFF 100 shows "100".
                    if (_mvtMoistureCalcOff > maxCalcValue)
                    {
                        if (_mvtMoistureCalcOff > _mvtTotal)
                        {
                            moistureRemovalCalcOff = "-";
                        }
                        else
                        {
                            moistureRemovalCalcOff = string.Format(">{0}", maxCalcValue);
                        }
                    }
                    else if (_mvtMoistureCalcOff < 30)
                    {
                        moistureRemovalCalcOff = "<30";
                    }
                    else
                    {
                        moistureRemovalCalcOff = _mvtMoistureCalcOff.ToString();
                    }
                }

                // The ON value uses the same rules as OFF but only blanks itself, never the
                // airflow.
                if (_mvtMoistureCalcOn == UInt32.MaxValue)
                {
                    moistureRemovalCalcOn = "-";
                }
                else if (_mvtMoistureCalcOn > maxCalcValue)
                {
                    if (_mvtMoistureCalcOn > _mvtTotal)
                    {
                        moistureRemovalCalcOn = "-";
                    }
                    else
                    {
                        moistureRemovalCalcOn = string.Format(">{0}", maxCalcValue);
                    }
                }
                else if (_mvtMoistureCalcOn < 30)
                {
                    moistureRemovalCalcOn = "<30";
                }
                else
                {
                    moistureRemovalCalcOn = _mvtMoistureCalcOn.ToString();
                }

                // Heat-removal values follow exactly the same rules as moisture removal, with the
                // heat OFF value controlling the heat airflow.
                if (_mvtHeatCalcOff == UInt32.MaxValue)
                {
                    heatRemovalCalcOff = "-";
                    heatRemovalCalcAirflow = "-";
                }
                else
                {
                    heatRemovalCalcAirflow = _mvtHeatCalcAirflow.ToString();

                    if (_mvtHeatCalcOff > maxCalcValue)
                    {
                        if (_mvtHeatCalcOff > _mvtTotal)
                        {
                            heatRemovalCalcOff = "-";
                        }
                        else
                        {
                            heatRemovalCalcOff = string.Format(">{0}", maxCalcValue);
                        }
                    }
                    else if (_mvtHeatCalcOff < 30)
                    {
                        heatRemovalCalcOff = "<30";
                    }
                    else
                    {
                        heatRemovalCalcOff = _mvtHeatCalcOff.ToString();
                    }
                }

                // With total 300, heat ON 290 shows ">270" and heat ON 400 shows "-".
                if (_mvtHeatCalcOn == UInt32.MaxValue)
                {
                    heatRemovalCalcOn = "-";
                }
                else if (_mvtHeatCalcOn > maxCalcValue)
                {
                    if (_mvtHeatCalcOn > _mvtTotal)
                    {
                        heatRemovalCalcOn = "-";
                    }
                    else
                    {
                        heatRemovalCalcOn = string.Format(">{0}", maxCalcValue);
                    }
                }
                else if (_mvtHeatCalcOn < 30)
                {
                    heatRemovalCalcOn = "<30";
                }
                else
                {
                    heatRemovalCalcOn = _mvtHeatCalcOn.ToString();
                }
            }

            // Heat-removal strings reach the view model only when ApplRevisionNr is above 3900;
            // otherwise they show "N/A".
            if (App.HouseData.ApplRevisionNr > 3900)
            {
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcAirflow = heatRemovalCalcAirflow;
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOn = heatRemovalCalcOn;
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOff = heatRemovalCalcOff;
            }
            else
            {
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcAirflow = "N/A";
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOn = "N/A";
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOff = "N/A";
            }

            // Moisture-removal strings are written for every controller that gets this far,
            // regardless of revision.
            VentilationSettingsSetTempTimerViewModel.MoistureRemovalCalcAirflow = moistureRemovalCalcAirflow;
            VentilationSettingsSetTempTimerViewModel.MoistureRemovalCalcOn = moistureRemovalCalcOn;
            VentilationSettingsSetTempTimerViewModel.MoistureRemovalCalcOff = moistureRemovalCalcOff;

            // Above revision 3900 this block also sets heat from birds and the tunnel estimates;
            // at 3900 or lower every extra figure, including the current airflow set in Callback,
            // becomes "N/A".
            if (App.HouseData.ApplRevisionNr > 3900)
            {
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcAirflow = heatRemovalCalcAirflow;
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOn = heatRemovalCalcOn;
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOff = heatRemovalCalcOff;
                // Heat from birds is shown only when a bird scale is counted, otherwise "-".
                if (_birdScaleInstalled == true)
                {
                    VentilationSettingsSetTempTimerViewModel.HeatFromBirds = _heatFromBirds.ToString();
                }
                else
                {
                    VentilationSettingsSetTempTimerViewModel.HeatFromBirds = "-";
                }
                // When no tunnel is installed the three tunnel fields are left as they were and
                // not updated here.
                if (_tunnelInstalled == true)
                {
                    // Outside mode T the tunnel estimates show "-".
                    if (_currentVentilationMode != VentilationMode.T)
                    {

                        VentilationSettingsSetTempTimerViewModel.CurrentEstimateAirSpeed = "-";
                        VentilationSettingsSetTempTimerViewModel.TunnelTheoreticalAirSpeed = "-";
                        VentilationSettingsSetTempTimerViewModel.TunnelEstimateAirflow = "-";
                    }
                    else
                    {
                        // In mode T the tunnel estimates are shown only with a bird scale
                        // installed; without one they show "-".
                        if (_birdScaleInstalled == true)
                        {
                            VentilationSettingsSetTempTimerViewModel.TunnelTheoreticalAirSpeed = _tunnelTheoreticalAirSpeed.ToString();
                            VentilationSettingsSetTempTimerViewModel.CurrentEstimateAirSpeed = _currentEstimateAirSpeed.ToString();
                            VentilationSettingsSetTempTimerViewModel.TunnelEstimateAirflow = _tunnelEstimateAirflow.ToString();
                        }
                        else
                        {
                            VentilationSettingsSetTempTimerViewModel.TunnelTheoreticalAirSpeed = "-";
                            VentilationSettingsSetTempTimerViewModel.CurrentEstimateAirSpeed = "-";
                            VentilationSettingsSetTempTimerViewModel.TunnelEstimateAirflow = "-";
                        }
                    }
                }
            }
            else
            {
                // At 3900 or lower every extra figure shows "N/A", replacing any value Callback
                // wrote during the batch.
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcAirflow = "N/A";
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOn = "N/A";
                VentilationSettingsSetTempTimerViewModel.HeatRemovalCalcOff = "N/A";
                VentilationSettingsSetTempTimerViewModel.TunnelTheoreticalAirSpeed = "N/A";
                VentilationSettingsSetTempTimerViewModel.CurrentEstimateAirSpeed = "N/A";
                VentilationSettingsSetTempTimerViewModel.TunnelEstimateAirflow = "N/A";
                VentilationSettingsSetTempTimerViewModel.HeatFromBirds = "N/A";
                VentilationSettingsSetTempTimerViewModel.CurrentAirflow = "N/A";
            }
        }
        /// <summary>
        /// Turns a count into "MM:SS" with two-digit fields, for example 330 becomes "05:30".
        /// </summary>
        public string convertToTimeString(uint time)
        {
            // Minutes are not wrapped into hours, so 3600 gives "60:00" and 6000 gives "100:00".
            uint minutes = time / 60;
            uint seconds = time % 60;
            return minutes.ToString("D2") + ":" + seconds.ToString("D2");
        }
        /// <summary>
        /// Maps a raw status to fixed text; NotAvailable and any unlisted code fall through to
        /// "N/A".
        /// </summary>
        private string StatusText(Status mvtStatus)
        {
            switch (mvtStatus)
            {
                case Status.Stopped:
                    return "Stopped";
                case Status.On:
                    return "On";
                case Status.Off:
                    return "Off";
                default:
                    return "N/A";
            }
        }

        /// <summary>
        /// Handles every element Callback routes here by testing it against each MVT address in
        /// turn; an address that matches none of them is ignored.
        /// </summary>
        private void HandleHouseMvt(IDataElement value)
        {
            // The first three tests pass false as the last comparison argument, unlike the later
            // ones, and they run before the calculator and timer tests.
            if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.TimeON, false) == true)
            {
                _mvtOn.SetValue(BitConverter.ToUInt32(value.Value, 0));
                VentilationSettingsSetTempTimerViewModel.MinVentTimerSettingsOn = MvtOn.ToString();
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.TimeOFF, false) == true)
            {
                _mvtOff.SetValue(BitConverter.ToUInt32(value.Value, 0));
                VentilationSettingsSetTempTimerViewModel.MinVentTimerSettingsOff = MvtOff.ToString();
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.Timer.TimeTOTAL, false) == true)
            {
                _mvtTotal = BitConverter.ToUInt32(value.Value, 0);
                VentilationSettingsSetTempTimerViewModel.MinVentTimerSettingsTotal = convertToTimeString(MvtTotal);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.MinVentCalculator.MoistureRemoval.TimeONCorrected) == true)
            {
                _mvtMoistureCalcOn = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.MinVentCalculator.MoistureRemoval.TimeOFFCorrected) == true)
            {
                _mvtMoistureCalcOff = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.MinVentCalculator.HeatRemoval.TimeON) == true)
            {
                _mvtHeatCalcOn = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.MinVentCalculator.HeatRemoval.TimeOFF) == true)
            {
                _mvtHeatCalcOff = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.MinVentCalculator.MoistureRemoval.AirflowCorrected) == true)
            {
                _mvtMoistureCalcAirflow = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.MinVentCalculator.HeatRemoval.Airflow) == true)
            {
                _mvtHeatCalcAirflow = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.Timer.TimerStatus) == true)
            {
                // The status is stored before the current ON time is refreshed, because
                // SetCurrentMvtOnTime reads it.
                _mvtStatus = BitConverter.ToUInt32(value.Value, 0);
                VentilationSettingsSetTempTimerViewModel.MinVentTimerSettingsStatus = StatusText((Status)MvtStatus);
                // On IsCT3 the current ON time is refreshed here too, since the status and the ON
                // time can arrive in either order.
                if (IsCT3 == true)
                {
                    SetCurrentMvtOnTime();
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.Timer.TimerProgress) == true)
            {
                _mvtProgress = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.TimeMaxON) == true)
            {
                _mvtMax.SetValue(BitConverter.ToUInt32(value.Value, 0));
                VentilationSettingsSetTempTimerViewModel.MinVentTimerSettingsMax = MvtMax.ToString();
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.Timer.TimeON) == true)
            {
                // 65535 or more shows "-" without calling SetCurrentMvtOnTime, for example 65535
                // gives "-" and 120 gives "120".
                _mvtCurrentOn = BitConverter.ToUInt32(value.Value, 0);
                if (MvtCurrentOn >= UInt16.MaxValue)
                {
                    VentilationSettingsSetTempTimerViewModel.CurrentMinVentOnTime = "-";
                }
                else
                {
                    // On IsCT3 the display depends on the status; on other controllers it is the
                    // plain number.
                    if (IsCT3 == true)
                    {
                        SetCurrentMvtOnTime();
                    }
                    else
                    {
                        VentilationSettingsSetTempTimerViewModel.CurrentMinVentOnTime = MvtCurrentOn.ToString();
                    }
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.Timer.TimeOFF) == true)
            {
                // The current OFF time is stored but not written to the view model here.
                _mvtCurrentOff = BitConverter.ToUInt32(value.Value, 0);
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.CurveActive) == true)
            {
                // The curve flag and its "On"/"Off" label come from the same decoded bool, as for
                // the set-temperature curve in Callback.
                _minVentCurve = BitConverter.ToBoolean(value.Value, 0);
                VentilationSettingsSetTempTimerViewModel.MinVentCurveEnabled = MinVentCurve;
                if (MinVentCurve == true)
                {
                    VentilationSettingsSetTempTimerViewModel.MinVentCurveOn = "On";
                }
                else
                {
                    VentilationSettingsSetTempTimerViewModel.MinVentCurveOn = "Off";
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.CurveMVT.TimeValueON) == true)
            {
                // Curve ON and OFF values are shown as raw numbers.
                _curveOn = BitConverter.ToUInt32(value.Value, 0);
                VentilationSettingsSetTempTimerViewModel.MinVentCurveOnValue = CurveOn.ToString();
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.MVT.CurveMVT.TimeValueOFF) == true)
            {
                _curveOff = BitConverter.ToUInt32(value.Value, 0);
                VentilationSettingsSetTempTimerViewModel.MinVentCurveOffValue = CurveOff.ToString();
            }
        }
        /// <summary>
        /// Chooses the current ON-time text from the stored status and ON time; it is called from
        /// both the status branch and the ON-time branch so whichever arrives last decides the
        /// text.
        /// </summary>
        private void SetCurrentMvtOnTime()
        {
            // A stopped timer (status 2) shows "TMP" instead of a number; every other status,
            // including "N/A" codes, shows the raw ON time.
            if (MvtStatus == (int)Status.Stopped)
            {
                VentilationSettingsSetTempTimerViewModel.CurrentMinVentOnTime = "TMP";
            }
            else
            {
                VentilationSettingsSetTempTimerViewModel.CurrentMinVentOnTime = MvtCurrentOn.ToString();
            }
        }
        /// <summary>
        /// Sorts timer elements by kind (ON, OFF, total, status) and then by index in address
        /// segment 1, writing timer 1 for index 0 and timer 2 for index 1.
        /// </summary>
        private void HandleHouseTimer(IDataElement value)
        {
            // Compared with the start address of each kind using arguments 2, 1 and false, so both
            // indexes of the same kind match the same branch.
            if (DataElementAddress.AreEqual(value.Address, HouseAddress.Timer.TimeON, 2, 1, false) == true)
            {
                // Indexes other than 0 and 1 match no case and are ignored.
                switch (value.Address[1].Index)
                {
                    case 0:
                        _timer1On.SetValue(BitConverter.ToUInt32(value.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.Timer1SettingsOn = Timer1On.ToString();
                        break;
                    case 1:
                        _timer2On.SetValue(BitConverter.ToUInt32(value.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.Timer2SettingsOn = Timer2On.ToString();
                        break;
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.Timer.TimeOFF, 2, 1, false) == true)
            {
                switch (value.Address[1].Index)
                {
                    case 0:
                        _timer1Off.SetValue(BitConverter.ToUInt32(value.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.Timer1SettingsOff = Timer1Off.ToString();
                        break;
                    case 1:
                        _timer2Off.SetValue(BitConverter.ToUInt32(value.Value, 0));
                        VentilationSettingsSetTempTimerViewModel.Timer2SettingsOff = Timer2Off.ToString();
                        break;
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.Timer.TimeTOTAL, 2, 1, false) == true)
            {
                // Totals are stored raw and shown through convertToTimeString, for example 90
                // becomes "01:30".
                switch (value.Address[1].Index)
                {
                    case 0:
                        _timer1Total = BitConverter.ToUInt32(value.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.Timer1SettingsTotal = convertToTimeString(Timer1Total);
                        break;
                    case 1:
                        _timer2Total = BitConverter.ToUInt32(value.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.Timer2SettingsTotal = convertToTimeString(Timer2Total);

                        break;
                }
            }
            else if (DataElementAddress.AreEqual(value.Address, HouseAddress.Timer.TimerStatus, 2, 1, false) == true)
            {
                // Timer statuses are cast to Status and shown through StatusText.
                switch (value.Address[1].Index)
                {
                    case 0:
                        _timer1Status = BitConverter.ToUInt32(value.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.Timer1SettingsStatus = StatusText((Status)Timer1Status);
                        break;
                    case 1:
                        _timer2Status = BitConverter.ToUInt32(value.Value, 0);
                        VentilationSettingsSetTempTimerViewModel.Timer2SettingsStatus = StatusText((Status)Timer2Status);
                        break;
                }
            }
        }

        /// <summary>
        /// Invokes MinVentProgressChanged with this model as sender, or does nothing when no
        /// handler is attached.
        /// </summary>
        protected virtual void OnMinVentProgressChanged(EventArgs e)
        {
            MinVentProgressChanged?.Invoke(this, e);
        }
    }
}
