/*
 * Holds the live readings and the tile list for the current-conditions screen of a connected
 * controller, filled from data-element subscriptions. The constructor lists single addresses plus
 * two sensor-pair ranges. Subscribe registers them through the base class, adds an alarm-engine
 * state subscription and asks several App-level sub-models to subscribe their own ranges. Callback
 * receives elements in batches marked by firstItem and lastItem, decodes each one by address into
 * tile values, installed flags and counts, and passes sensor counts on to those sub-models. When a
 * batch ends it rebuilds EnvironmentData on the main thread if any visibility or feed total
 * changed, and it reformats the date and age line.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using API.Mobile.CT3.Model.Alarms;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    /// <summary>
    /// Decoding depends on the controller family, read through the IsCT2, IsCT3, IsBreeder and
    /// IsStandard flags. The same address can therefore be parsed as 16 or 32 bits, scaled, or
    /// ignored, depending on the connected unit.
    /// </summary>
    public class CurrentConditionsData : BaseModel
    {
        /// <summary>
        /// The tiles the screen shows. CreateList clears this collection and refills it in a fixed
        /// order from the tile fields below, keeping only those whose ShowItem is true, apart from
        /// the few that are always added.
        /// </summary>
        public ObservableCollection<CurrentConditionsViewModel> EnvironmentData { get; set; }

        /// <summary>
        /// One entry per sensor-pair base address. Entries are added by the fallback branch of
        /// Callback when a sensor-pair element first arrives, and this class never removes them.
        /// GetAverageTemperatures reads this collection.
        /// </summary>
        public ObservableCollection<CurrentConditionsTemperatureModel> TemperatureData { get; set; }

        /// <summary>
        /// The tile fields below are created once and reused for the life of the object. Callback
        /// writes Value, ValueText and ShowItem on these same instances, and CreateList puts the
        /// instances themselves into EnvironmentData, so the bound UI sees updates without the list
        /// being rebuilt.
        /// </summary>
        public CurrentConditionsViewModel SetTemp = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_SetTempText, 99, typeof(TemperatureUnit), "settemp.png", typeof(OutputsAndTemperaturesPage), 1);

        public CurrentConditionsViewModel AvgTemp = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_AvgTempText, 99, typeof(TemperatureUnit), "settemp.png", null, 1);

        public CurrentConditionsViewModel StaticPressure = new CurrentConditionsViewModel(AppResources.Alarms_EnvironmentSettings_StaticPressureText, 0.99, typeof(PressureUnit), "static_pressure.png", null, 2);

        public CurrentConditionsViewModel HouseRelativeHumidity = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_HouseRhLabelText, 99, typeof(Percentage), "rel_hum.png");

        public CurrentConditionsViewModel AirSpeed = new CurrentConditionsViewModel(AppResources.Alarms_EnvironmentSettings_AirSpeedText, 999, typeof(SpeedUnit), "airspeed.png");

        public CurrentConditionsViewModel OutsideTemp = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_OutSideTempLabelText, 99, typeof(TemperatureUnit), "settemp.png", null, 1);

        public CurrentConditionsViewModel SpareTemp = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_SpareTempLabelText, 99, typeof(TemperatureUnit), "settemp.png", null, 1);

        public CurrentConditionsViewModel CO2Sensor = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_CO2SensorLabelText, 0.99, typeof(CO2Value));

        public CurrentConditionsViewModel NH3Sensor = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_NH3SensorLabelText, 0.99, typeof(NH3Value));

        /// <summary>
        /// The button-style tiles that follow start with a value of 0. Several of them pass null as
        /// the unit type.
        /// </summary>
        public CurrentConditionsViewModel GraphBtn = new CurrentConditionsViewModel(AppResources.Graph, 0, null, "graphs.png", typeof(CurrentConditionsGraph));

        public CurrentConditionsViewModel WaterBtn = new CurrentConditionsViewModel(AppResources.History_Production_Water_ItemText, 0, typeof(VolumeUnit), "water.png", typeof(CurrentConditionsWater));

        public CurrentConditionsViewModel FeedBtn = new CurrentConditionsViewModel(AppResources.Clocks_MainScreenFeedButtonText, 0, typeof(WeightUnit), "feed.png", typeof(CurrentConditionsFeed));

        public CurrentConditionsViewModel PDSPressureBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_DrinkerPressure_TabName, 0, typeof(WaterPressureUnit), "PDS.png");

        public CurrentConditionsViewModel PDSTemperatureBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_DrinkerTemperature_TabName, 99, typeof(TemperatureUnit), "PDS.png");

        public CurrentConditionsViewModel BirdWeightBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_BirdData_Weight_BirdWeight, 0, typeof(BirdWeightUnit), "chicken.png", typeof(CurrentConditionsBirdWeight), 2);

        /// <summary>
        /// Has no visibility branch in Callback. It is added to the list only together with
        /// BirdWeightBtn.
        /// </summary>
        public CurrentConditionsViewModel BirdWeightScaleBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_BirdScaleReadout, 0, null, "scale1.png", typeof(CurrentConditionsScaleReadOut));

        public CurrentConditionsViewModel SwitchStatusBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_SwitchStatusButtonText, 0, null, "switchstatus.png", typeof(CurrentConditionsSwitchStatus));

        public CurrentConditionsViewModel RunTimesBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_RunTimesButtonText, 0, null, "manualstopwatch.png", typeof(RunTimesMenu));

        public CurrentConditionsViewModel AuxDigitalInputDataBtn = new CurrentConditionsViewModel(AppResources.Setup_DigitalInputs_MainScreenAuxiliaryInputsButtonText, 0, null, "auxiliarydata.png");

        public CurrentConditionsViewModel AuxTemperatureDataBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_AuxilaryTempLabelText, 0, null, "auxiliarydata.png");

        public CurrentConditionsViewModel VariableSpeedBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_MainScreen_VariableFanButtonText, 0, null, "fan_tunnel.png");

        public CurrentConditionsViewModel EggRoomBtn = new CurrentConditionsViewModel(AppResources.CurrentConditions_EggRoomGraph_TabName, 0, typeof(TemperatureUnit), "egg.png");



        /// <summary>
        /// Backing field for CurrentHouseMode. The constructor replaces the empty start value with
        /// the Unknown mode name.
        /// </summary>
        private string _currentMode = "";
        public string CurrentHouseMode
        {
            get { return _currentMode; }
            // The equality check means a repeated mode value raises no PropertyChanged.
            set { if (_currentMode != value) { _currentMode = value; OnPropertyChanged("CurrentHouseMode"); } }
        }

        private string _currentHouseDateAge = "";
        public string CurrentHouseDateAge
        {
            get { return _currentHouseDateAge; }
            set { if (_currentHouseDateAge != value) { _currentHouseDateAge = value; OnPropertyChanged("CurrentHouseDateAge"); } }
        }

        AlarmEngineState _state;
        /// <summary>
        /// The setter raises no change notification. Callback writes the backing field directly
        /// when the alarm-engine state arrives.
        /// </summary>
        public AlarmEngineState AlarmEngineState
        {
            get { return _state; }
            set { _state = value; }
        }

        bool _checkAlarms;
        public bool CheckAlarms
        {
            get { return _checkAlarms; }
            // Raises PropertyChanged on every set, even when the value is unchanged. CreateList
            // relies on this to re-announce a true value.
            set { _checkAlarms = value; OnPropertyChanged("CheckAlarms"); }
        }

        string _checkAlarmsText = "";
        public string CheckAlarmsText
        {
            get { return _checkAlarmsText; }
            // Callback writes _checkAlarmsText directly, so that path skips this setter and its
            // notification.
            set { if (_checkAlarmsText != value) { _checkAlarmsText = value; OnPropertyChanged("CheckAlarmsText"); } }
        }


        /// <summary>
        /// Derived from the count that Callback stores when the factory drinker-temperature count
        /// arrives. A count of 0 means not installed.
        /// </summary>
        public bool DrinkerTempInstalled => _drinkerTemperatureSensorCount != 0;

        public bool DrinkerPressureInstalled => _drinkerPressureSensorCount != 0;


        /// <summary>
        /// Filled in place by the ConvertTemperatureToUI overload that takes it as an output
        /// argument. Both egg-room branches in Callback read it to build the combined temperature
        /// and humidity text.
        /// </summary>
        private IUnitValue _eggRoomAvgTemp = new UnitValue();
        /// <summary>
        /// Start and end addresses of the two sensor-pair ranges added to SubscriptionRanges in the
        /// constructor. Each end is built from its start with a step of 1.
        /// </summary>
        private readonly IDataElementAddress _startAddressSensorValue;
        private readonly IDataElementAddress _endAddressSensorValue;
        private readonly IDataElementAddress _startAddressSensorInAverage;
        private readonly IDataElementAddress _endAddressSensorInAverage;

        #region Add in working addresses
        /// <summary>
        /// Installed flags and counts, each set from a factory NumberOf element: a value of 0 means
        /// absent. RuntimesInstalled combines many of them, and the three scale flags together
        /// decide FeedBtn visibility.
        /// </summary>
        bool _coolpadInstalled = false;
        bool _coolInstalled = false;
        bool _airspeedInstalled = false;
        bool _staticPressureInstalled = false;
        bool _relativeHumidityInstalled = false;
        bool _tunnelFanInstalled = false;
        bool _stirFanInstalled = false;
        bool _exhaustFanInstalled = false;
        bool _heatzoneInstalled = false;
        bool _sprinklerInstalled = false;
        bool _generatorInstalled = false;
        bool _eggCounterSwitchInstalled = false;
        bool _feedlineInstalled = false;
        bool _dumpScaleInstalled = false;
        bool _mechanicalScalesInstalled = false;
        bool _LoadCellsInstalled = false;
        bool _waterMeterInstalled = false;
        bool _co2SensorInstalled = false;
        bool _nh3SensorInstalled = false;
        uint _auxDigitalIn = 0;
        bool _houseBirdInstalled = false;
        bool _spareTempInstalled = false;
        uint _auxTemperature = 0;
        uint _variableFansCount = 0;

        bool _checkSwitches = false;
        /// <summary>
        /// Set by SetVisibility and by the three feed-total branches, and cleared on the first item
        /// of a batch. When it is true at the last item, the feed tile is refreshed and CreateList
        /// is queued.
        /// </summary>
        bool _countChanged = false;
        /// <summary>
        /// Set when the system date, system time or age day arrives. It tells the last-item step to
        /// rebuild CurrentHouseDateAge.
        /// </summary>
        bool _dateChanged = false;
        bool _outsideTempInstalled = false;

        uint _totalWaterToday = 0;
        /// <summary>
        /// Today's feed totals from the three scale types. The last-item step adds them together
        /// into FeedBtn.Value.
        /// </summary>
        double _totalDumpScale = 0;
        double _totalMechScale = 0;
        double _totalLoadCell = 0;

        /// <summary>
        /// Raw controller date and time words. Their layout depends on the family and is decoded in
        /// the finally block of Callback.
        /// </summary>
        private int _systemDate;
        private int _systemTime;
        private int _ageInDays;
        private uint _drinkerTemperatureSensorCount;
        private uint _drinkerPressureSensorCount;
        private uint _eggRoomTemperatureSensorCount;
        /// <summary>
        /// Last egg-room RH reading. A value of -1 is shown as "#%" in the egg-room text.
        /// </summary>
        private decimal _eggRoomRhValue;

        private double _waterAmountTotal;
        #endregion Add in working addresses

        public CurrentConditionsData()
        {
            EnvironmentData = new ObservableCollection<CurrentConditionsViewModel>();
            TemperatureData = new ObservableCollection<CurrentConditionsTemperatureModel>();

            // Every single address the base subscription watches. Callback matches an incoming
            // element against these, so an address added here needs its own branch in Callback, or
            // it falls through to the sensor-pair fallback at the end.
            SubscriptionAddresses = (new List<IDataElementAddress>()
            {
                #region Add in working addresses

                Addresses.House.FactoryAirspeed.NumberOf,
                Addresses.House.FactoryWaterMeter.NumberOf,
                Addresses.House.FactoryDumpscale.NumberOf,
                Addresses.House.FactoryLoadCell.NumberOf,
                Addresses.House.FactoryEggRoomTemp.NumberOf,
                Addresses.House.FactoryEggRoomRH.NumberOf,
                Addresses.House.FactoryMechanicalScale.NumberOf,
                Addresses.House.FactoryTunnelFan.NumberOf,
                Addresses.House.FactoryExhaustFan.NumberOf,
                Addresses.House.FactoryStirFan.NumberOf,
                Addresses.House.FactoryCool.NumberOf,
                Addresses.House.FactoryCoolpad.NumberOf,
                Addresses.House.FactoryHeater.NumberOf,
                Addresses.House.FactorySprinkler.NumberOf,
                Addresses.House.FactoryGenerator.NumberOf,
                Addresses.House.FactoryEggCounterSwitch.NumberOf,
                Addresses.House.FactoryFeedLine.NumberOf,
                Addresses.House.FactoryCO2.NumberOf,
                Addresses.House.FactoryNH3Sensor.NumberOf,
                Addresses.House.FactoryDrinkerTempSensor.NumberOf,
                Addresses.House.FactoryDrinkerPressure.NumberOf,
                Addresses.House.FactoryScale.NumberOf,
                Addresses.House.FactorySP.NumberOf,
                Addresses.House.FactoryRH.NumberOf,
                Addresses.House.FactoryOutsideTemp.NumberOf,
                Addresses.House.FactoryVariableFan.NumberOf,
                Addresses.House.FactoryAuxiliaryInput.NumberOf,
                Addresses.House.FactoryAuxTemp.NumberOf,
                Addresses.House.FactorySpareTempSensor.NumberOf,
                Addresses.House.FactoryHouseTemp.NumberOf,
                Addresses.SystemInfo.SystemDate,
                Addresses.SystemInfo.SystemTime,
                Addresses.House.AgeDay.AgeDayNumber,
                Addresses.House.VentilationMode.CurrentMode,
                Addresses.House.SetpointTemperature.Setpoint,
                Addresses.House.VentilationMode.TempValue,
                Addresses.House.SPLimits.SPDamping.RunningAverage.AvgValue,
                Addresses.Domain.RHSensor.Value,
                Addresses.CheckSwitches.SwitchesStatus,
                Addresses.House.WaterManagement.Consumption.TotalManagement.Today.Amount,
                Addresses.House.FeedManagement.Consumption.TotalManagement.Today.Amount,
                Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Today.Amount,
                Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Today.Amount,
                Addresses.Domain.OutsideTempSensor.TempValue,
                Addresses.House.Airspeed.AirspeedSensor.AirspeedValue,
                Addresses.Domain.SpareTempSensor.TempValue,
                Addresses.Domain.CO2Sensor.Value,
                Addresses.Domain.NH3Sensor.Value,
                Addresses.House.BirdWeigher.BirdWeight,

                Addresses.House.PDSWaterPressureAlarm.AveragePressure.PressureValue,
                Addresses.House.PDSWaterTempAlarm.AverageTemp.Temperature,

                Addresses.House.EggRoomTemperatureMonitor.RelTemperature.EggRoomAverageTemp.TempValue,
                Addresses.Domain.EggRoomRHSensor.Value,

                #endregion Add in working addresses
            });

            _startAddressSensorValue = Addresses.Domain.SensorPair.TempSensor.TempValue;
            // Each range covers the start address and the end address made from it with a step of
            // 1. Elements from these ranges reach the final else branch of Callback.
            _endAddressSensorValue = DataElementAddress.CreateRangeEndAddress(_startAddressSensorValue, (ushort)1);
            _startAddressSensorInAverage = Addresses.Domain.SensorPair.UsedInAverage;
            _endAddressSensorInAverage = DataElementAddress.CreateRangeEndAddress(_startAddressSensorInAverage, (ushort)1);

            SubscriptionRanges.Add(new DataElementRange(_startAddressSensorValue, _endAddressSensorValue));
            SubscriptionRanges.Add(new DataElementRange(_startAddressSensorInAverage, _endAddressSensorInAverage));

            // Uses the enum name as the starting text. Mode values received later are shown
            // through ModeToString instead.
            CurrentHouseMode = CurrentMode.Unknown.ToString();

            _checkAlarms = false;
        }

        /// <summary>
        /// Moves the subscriptions from the old gateway's client to the new one: it unsubscribes
        /// first, then subscribes. A missing gateway passes a null client, and Subscribe does
        /// nothing for null.
        /// </summary>
        private async void GatewayModel_GatewayChanged(object sender, GatewayChangedEventArgs e)
        {
            await Unsubscribe(e.OldGateway?.Client);
            await Subscribe(e.NewGateway?.Client);

        }


        /// <summary>
        /// Runs only when the client is non-null and connected; otherwise it returns without
        /// subscribing anything. The steps are awaited one after another, and any exception is
        /// swallowed. A failure partway through therefore leaves the remaining sub-models
        /// unsubscribed, with no error reported to the caller.
        /// </summary>
        public override async System.Threading.Tasks.Task Subscribe(IFacpClient client)
        {
            try
            {
                if (client?.IsConnected ?? false)
                { 
                    // The alarm-engine state is subscribed separately, with this class's Callback
                    // as the handler. Its branch in Callback sets CheckAlarms.
                    await App.CommunicationManager.Subscribe(Addresses.AlarmEngine.State, Callback);
                    // Registers SubscriptionAddresses and SubscriptionRanges through the base
                    // class. After this, Callback starts receiving elements.
                    await base.Subscribe(client);
                    await App.CurrentConditionsDrinkerPressureData.SubscribeRanges(client);
                    await App.CurrentConditionsDrinkerTemperatureData.SubscribeRanges(client);
                    await App.CurrentConditionsAuxDigitalInputsData.SubscribeRanges(client);
                    await App.CurrentConditionsAuxTemperatureData.SubscribeRanges(client);
                    await App.CurrentConditionsVariableSpeedData.SubscribeRanges(client);
                    await App.CurrentConditionsEggRoomData.SubscribeRanges(client);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs only while App.FACPClient reports connected. Inside, it removes the sub-model
        /// ranges before the base subscription, and it swallows any exception the same way
        /// Subscribe does.
        /// </summary>
        public override async System.Threading.Tasks.Task Unsubscribe(IFacpClient client)
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CurrentConditionsDrinkerPressureData.UnsubscribeRanges(client);
                    await App.CurrentConditionsDrinkerTemperatureData.UnsubscribeRanges(client);
                    await App.CurrentConditionsAuxDigitalInputsData.UnsubscribeRanges(client);
                    await App.CurrentConditionsAuxTemperatureData.UnsubscribeRanges(client);
                    await App.CurrentConditionsVariableSpeedData.UnsubscribeRanges(client);
                    await App.CurrentConditionsEggRoomData.UnsubscribeRanges(client);
                   await base.Unsubscribe(client);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles one element of a batch. firstItem and lastItem mark the batch edges, and work
        /// that depends on several elements is deferred to the last item. Each value is read as
        /// little-endian bytes through BitConverter at offset 0. A value shorter than the width
        /// being read throws; the catch below swallows that, and the finally block still runs.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Shared scratch value for the temperature and pressure branches, which read a 16-bit
            // value on CT2 and a 32-bit value otherwise.
            int value32temp = 0;

            // A new batch of updates starts here, so the flag is cleared and later reflects only
            // visibility changes and feed totals received during this batch.
            if (firstItem)
            {
                _countChanged = false;
            }

            try
            {
                // Elements with no value, or that fail CheckHouseAddressing, are ignored. Even so,
                // the finally block still handles lastItem for them.
                if (dataElement != null && dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {

                    if (dataElement.Address.AreEqual(Addresses.House.VentilationMode.CurrentMode, false))
                    {
                        if (IsCT2)
                        {
                            // CT2 mode numbers are first mapped to CT3 modes and then turned into
                            // text.
                            CurrentHouseMode = API.Mobile.CT3.UnitConverterHelpers.ModeToString(UnitConverterHelpers.CT2CurrentModeToCT3(BitConverter.ToInt32(dataElement.Value, 0)));
                        }
                        else
                        {
                            int val = BitConverter.ToInt32(dataElement.Value, 0);
                            // Only values from 1 to 256 are cast to a CurrentMode. Anything else,
                            // such as 0 or a negative value, is shown as Unknown.
                            if (val >= 1 && val <= 256)
                                CurrentHouseMode = UnitConverterHelpers.ModeToString((CurrentMode)val);
                            else CurrentHouseMode = UnitConverterHelpers.ModeToString(CurrentMode.Unknown);
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.AlarmEngine.State, false))
                    {
                        // The state is read as a 16-bit value. On CT2, Recovered is then treated
                        // as Alarm.
                        _state = (AlarmEngineState)BitConverter.ToUInt16(dataElement.Value, 0);

                        //CT2 device users may have CheckAlarms enabled from the alarm engine but CT2 sets 'recovered' instead
                        if (IsCT2 && _state == AlarmEngineState.Recovered)
                            _state = AlarmEngineState.Alarm;

                        // Every state other than Disabled turns CheckAlarms on, and the label text
                        // follows the flag.
                        CheckAlarms = (_state == AlarmEngineState.Disabled) ? false : true;
                        _checkAlarmsText = (_checkAlarms == true) ? AppResources.CurrentConditions_MainScreen_CheckAlarmsLabelText : "";
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.SetpointTemperature.Setpoint, false))
                    {
                        SetTemp.Value = API.Mobile.CT3.UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.VentilationMode.TempValue, false))
                    {
                        if (IsCT2)
                        {
                            // Reads a signed 16-bit value widened to int. Round-tripping it
                            // through ToString and TryParse returns the same number, so raw bytes
                            // meaning -50 end up as -50.
                            int.TryParse(Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0)).ToString(), out value32temp);
                        }
                        else
                        {
                            value32temp = BitConverter.ToInt32(dataElement.Value, 0);
                        }

                        AvgTemp.Value = UnitConverter.ConvertTemperatureToUI(value32temp, false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.SPLimits.SPDamping.RunningAverage.AvgValue, false))
                    {
                        if (IsCT2)
                        {
                            int.TryParse(Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0)).ToString(), out value32temp);
                        }
                        else
                        {
                            value32temp = BitConverter.ToInt32(dataElement.Value, 0);
                        }

                        StaticPressure.Value = API.Mobile.CT3.UnitConverter.ConvertPressureToUI(value32temp);
                        
                    }
                    else if (dataElement.Address.AreEqual(Addresses.Domain.RHSensor.Value, false))
                    {
                        // The RH value is used as-is, with no unit conversion.
                        HouseRelativeHumidity.Value = BitConverter.ToInt32(dataElement.Value, 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.Domain.EggRoomRHSensor.Value, false))
                    {
                        _eggRoomRhValue = (decimal)BitConverter.ToInt32(dataElement.Value, 0);

                        // Both egg-room branches build the same combined text from the cached
                        // temperature and RH. Whichever of the two arrives second completes the
                        // text, so the two copies of this formatting must be kept in sync.
                        if (_eggRoomRhValue == -1)
                            EggRoomBtn.ValueText = _eggRoomAvgTemp.Value.ToString() + " " + UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)) + " / #%";
                        else
                            EggRoomBtn.ValueText = _eggRoomAvgTemp.Value.ToString() + " " + UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)) + " / " + _eggRoomRhValue.ToString() + "%";
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryVariableFan.NumberOf, false))
                    {
                        _variableFansCount = BitConverter.ToUInt32(dataElement.Value, 0);
                        // Run-time visibility also depends on the variable fan count, so it is
                        // recomputed here.
                        SetVisibility(VariableSpeedBtn, _variableFansCount != 0);
                        SetVisibility(RunTimesBtn, RuntimesInstalled);

                        // The sub-model is told the count only when at least one fan exists. When
                        // the count drops to 0, only the tile is hidden.
                        if (_variableFansCount > 0)
                        {
                            App.CurrentConditionsVariableSpeedData.UpdateVariableSpeedData(_variableFansCount);
                        }

                    }
                    #region Add in working addresses
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryHouseTemp.NumberOf, false))
                    {
                        // Not currently used, implemented in the temperature section
                    }
                    else if (dataElement.Address.AreEqual(Addresses.CheckSwitches.SwitchesStatus, false))
                    {
                        _checkSwitches = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.WaterManagement.Consumption.TotalManagement.Today.Amount, false))
                    {
                        // On CT2 the raw count is used unscaled. Breeder units convert the value
                        // through ConvertVolumeToUI. Other units divide it by 100 in unsigned
                        // integer arithmetic before storing it as a double, so 12345 becomes 123.
                        _totalWaterToday = BitConverter.ToUInt32(dataElement.Value, 0);
                        uint value32 = BitConverter.ToUInt32(dataElement.Value, 0);

                        if (IsCT2)
                        {
                            _waterAmountTotal = value32;
                        }
                        else if (IsBreeder)
                        {
                            _waterAmountTotal = UnitConverter.ConvertVolumeToUI(value32);
                        }
                        else
                        {
                            _waterAmountTotal = value32 / 100;
                        }

                        WaterBtn.Value = _waterAmountTotal;
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FeedManagement.Consumption.TotalManagement.Today.Amount, false))
                    {
                        // Each feed total is reset to 0 first and set only on standard units. On
                        // other units a received total therefore counts as 0 in the feed sum.
                        _totalDumpScale = 0.0;
                        // A feed total received alone also refreshes the feed tile on the last item.
                        _countChanged = true;

                        if (IsStandard)
                        {
                            _totalDumpScale = BitConverter.ToUInt32(dataElement.Value, 0);

                            if (IsCT3)
                            {
                                // Only the dump-scale total depends on CT3 for its scaling: 12345
                                // becomes 123.45 there and stays 12345 otherwise. The
                                // mechanical-scale and load-cell totals below are always divided
                                // by 100.
                                _totalDumpScale /= 100.0;
                            }
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.Today.Amount, false))
                    {
                        _totalMechScale = 0.0;
                        _countChanged = true;

                        if (IsStandard)
                        {
                            _totalMechScale = BitConverter.ToUInt32(dataElement.Value, 0);
                            _totalMechScale /= 100.0;
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.LoadCellsFeedManagement.Consumption.TotalManagement.Today.Amount, false))
                    {
                        _totalLoadCell = 0.0;
                        _countChanged = true;

                        if (IsStandard)
                        {
                            _totalLoadCell = BitConverter.ToUInt32(dataElement.Value, 0);
                            _totalLoadCell /= 100.0;
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryOutsideTemp.NumberOf, false))
                    {
                        _outsideTempInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        // The pattern used by the NumberOf branches: a value of 0 hides the tile,
                        // any other value shows it. SetVisibility also marks the batch so the list
                        // is rebuilt.
                        SetVisibility(OutsideTemp, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.Domain.OutsideTempSensor.TempValue, false))
                    {
                        if (IsCT2)
                        {
                            int.TryParse(Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0)).ToString(), out value32temp);
                        }
                        else
                        {
                            value32temp = BitConverter.ToInt32(dataElement.Value, 0);
                        }

                        OutsideTemp.Value = UnitConverter.ConvertTemperatureToUI(value32temp, false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryAirspeed.NumberOf, false))
                    {
                        _airspeedInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(AirSpeed, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryEggRoomTemp.NumberOf, false))
                    {
                        // The egg-room tile follows the egg-room temperature count. The RH count
                        // branch below does nothing, so RH alone never shows the tile. The
                        // last-item step may hide the tile again on non-breeder units.
                        SetVisibility(EggRoomBtn, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                        _eggRoomTemperatureSensorCount = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (_eggRoomTemperatureSensorCount != 0)
                        {
                            App.CurrentConditionsEggRoomData.UpdateEggRoomTemperatureData(_eggRoomTemperatureSensorCount);
                        }                        
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryEggRoomRH.NumberOf, false))
                    {
                        //Not used Visible display moved to temperature
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.Airspeed.AirspeedSensor.AirspeedValue, false))
                    {
                        AirSpeed.Value = UnitConverter.ConvertSpeedToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactorySP.NumberOf, false))
                    {
                        _staticPressureInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(StaticPressure, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryRH.NumberOf, false))
                    {
                        _relativeHumidityInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(HouseRelativeHumidity, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryAuxiliaryInput.NumberOf, false))
                    {
                        _auxDigitalIn = BitConverter.ToUInt32(dataElement.Value, 0);
                        SetVisibility(AuxDigitalInputDataBtn, _auxDigitalIn != 0);
                        if (_auxDigitalIn > 0)
                        {
                            App.CurrentConditionsAuxDigitalInputsData.UpdateAuxDigitalInputsData(_auxDigitalIn);
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryAuxTemp.NumberOf, false))
                    {
                        _auxTemperature = BitConverter.ToUInt32(dataElement.Value, 0);
                        SetVisibility(AuxTemperatureDataBtn, _auxTemperature != 0);
                        if (_auxTemperature > 0)
                        {
                            App.CurrentConditionsAuxTemperatureData.UpdateAuxTemperatureData(_auxTemperature);
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactorySpareTempSensor.NumberOf, false))
                    {
                        _spareTempInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(SpareTemp, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.Domain.SpareTempSensor.TempValue, false))
                    {
                        if (IsCT2)
                        {
                            int.TryParse(Convert.ToInt32(BitConverter.ToInt16(dataElement.Value, 0)).ToString(), out value32temp);
                        }
                        else
                        {
                            value32temp = BitConverter.ToInt32(dataElement.Value, 0);
                        }

                        SpareTemp.Value = UnitConverter.ConvertTemperatureToUI(value32temp, false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.Domain.CO2Sensor.Value, false))
                    {
                        CO2Sensor.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.Domain.NH3Sensor.Value, false))
                    {
                        NH3Sensor.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryScale.NumberOf, false))
                    {
                        _houseBirdInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(BirdWeightBtn, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.BirdWeigher.BirdWeight, false))
                    {
                        BirdWeightBtn.Value = UnitConverter.ConvertBirdWeightToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryWaterMeter.NumberOf, false))
                    {
                        _waterMeterInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(WaterBtn, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryDumpscale.NumberOf, false))
                    {
                        _dumpScaleInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        // FeedBtn is shown if any of the three scale types is installed. The same
                        // test is repeated in all three branches because their counts can arrive
                        // separately and in any order.
                        if (_dumpScaleInstalled || _mechanicalScalesInstalled || _LoadCellsInstalled)
                            SetVisibility(FeedBtn, true);
                        else
                            SetVisibility(FeedBtn, false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryMechanicalScale.NumberOf, false))
                    {
                        _mechanicalScalesInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        if (_dumpScaleInstalled || _mechanicalScalesInstalled || _LoadCellsInstalled)
                            SetVisibility(FeedBtn, true);
                        else
                            SetVisibility(FeedBtn, false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryLoadCell.NumberOf, false))
                    {
                        _LoadCellsInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        if (_dumpScaleInstalled || _mechanicalScalesInstalled || _LoadCellsInstalled)
                            SetVisibility(FeedBtn, true);
                        else
                            SetVisibility(FeedBtn, false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryCool.NumberOf, false))
                    {
                        _coolInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        // Each equipment count that RuntimesInstalled depends on re-evaluates the
                        // run-time tile as soon as it arrives.
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryCoolpad.NumberOf, false))
                    {
                        _coolpadInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryHeater.NumberOf, false))
                    {
                        _heatzoneInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactorySprinkler.NumberOf, false))
                    {
                        // A sprinkler counts toward run times only when at least one is fitted and
                        // App.HouseData.ApplRevisionNr is at least 3934. The generator branch
                        // below uses 3936 in the same way.
                        _sprinklerInstalled = BitConverter.ToUInt32(dataElement.Value, 0) > 0 && App.HouseData.ApplRevisionNr >= 3934u;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryGenerator.NumberOf, false))
                    {
                        _generatorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) > 0 && App.HouseData.ApplRevisionNr >= 3936u;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryFeedLine.NumberOf, false))
                    {
                        _feedlineInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryEggCounterSwitch.NumberOf, false))
                    {
                        _eggCounterSwitchInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryCO2.NumberOf, false))
                    {
                        _co2SensorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(CO2Sensor, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryNH3Sensor.NumberOf, false))
                    {
                        _nh3SensorInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(NH3Sensor, BitConverter.ToUInt32(dataElement.Value, 0) != 0);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryDrinkerPressure.NumberOf, false))
                    {
                        _drinkerPressureSensorCount = BitConverter.ToUInt32(dataElement.Value, 0);
                        
                        SetVisibility(PDSPressureBtn, DrinkerPressureInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryDrinkerTempSensor.NumberOf, false))
                    {
                        // Writes the current time, the address and the raw bytes in hex to the log
                        // before the drinker-temperature count is stored.
                        Logging.LogMsg("{0}:{1}:{2}", DateTime.Now, dataElement.Address, BitConverter.ToString(dataElement.Value));
                        _drinkerTemperatureSensorCount = BitConverter.ToUInt32(dataElement.Value, 0);
                        SetVisibility(PDSTemperatureBtn, DrinkerTempInstalled);
                        if (_drinkerTemperatureSensorCount != 0)
                        {
                            App.CurrentConditionsDrinkerTemperatureData.UpdatePDSTemperatureData(_drinkerTemperatureSensorCount);
                        }
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.PDSWaterPressureAlarm.AveragePressure.PressureValue, false))
                    {
                        PDSPressureBtn.Value = UnitConverter.ConvertWaterPressureToUI(BitConverter.ToInt32(dataElement.Value, 0));
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.EggRoomTemperatureMonitor.RelTemperature.EggRoomAverageTemp.TempValue, false))
                    {
                        // Converts into _eggRoomAvgTemp in place instead of returning a value,
                        // then rebuilds the combined text with the last known RH.
                        UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0), false, _eggRoomAvgTemp);

                        if (_eggRoomRhValue == -1)
                            EggRoomBtn.ValueText = _eggRoomAvgTemp.Value.ToString() + " " + UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)) + " / #%";
                        else
                            EggRoomBtn.ValueText = _eggRoomAvgTemp.Value.ToString() + " " + UnitConverterHelpers.UnitToString(typeof(TemperatureUnit)) + " / " + _eggRoomRhValue.ToString() + "%";
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.PDSWaterTempAlarm.AverageTemp.Temperature, false))
                    {
                        PDSTemperatureBtn.Value = UnitConverter.ConvertTemperatureToUI(
                           BitConverter.ToInt32(dataElement.Value, 0), 
                           false);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryTunnelFan.NumberOf, false))
                    {
                        _tunnelFanInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryExhaustFan.NumberOf, false))
                    {
                        _exhaustFanInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.FactoryStirFan.NumberOf, false))
                    {
                        _stirFanInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        SetVisibility(RunTimesBtn, RuntimesInstalled);
                    }
                    else if (dataElement.Address.AreEqual(Addresses.SystemInfo.SystemDate, false))
                    {
                        // Date, time and age are only cached here. The formatted line is built
                        // once at the last item, after all three values of a batch have been
                        // stored.
                        _systemDate = BitConverter.ToInt32(dataElement.Value, 0);
                        _dateChanged = true;
                    }
                    else if (dataElement.Address.AreEqual(Addresses.SystemInfo.SystemTime, false))
                    {
                        _systemTime = BitConverter.ToInt32(dataElement.Value, 0);
                        _dateChanged = true;
                    }
                    else if (dataElement.Address.AreEqual(Addresses.House.AgeDay.AgeDayNumber, false))
                    {
                        _ageInDays = BitConverter.ToInt32(dataElement.Value, 0);
                        _dateChanged = true;
                    }
                    #endregion Add in working addresses

                    else if (dataElement.Address.AreEqual(Addresses.House.VariableFan.Control_Temp, false) || dataElement.Address.AreEqual(Addresses.House.MortalityManagement.Enabled, false))
                    {
                    }
                    else
                    {
                        // Any other element is taken to belong to a sensor pair. The pair's base
                        // address is built from the element's address, using its Count minus two
                        // for a temperature value and its Count minus one otherwise. It is then
                        // matched against the existing TemperatureData entries.
                        bool found = false;
                        IDataElementAddress index = new DataElementAddress(dataElement.Address, dataElement.Address.Count - 1);

                        if (dataElement.Address.AreEqual(Addresses.Domain.SensorPair.TempSensor.TempValue, 2, 1, false))
                        {
                            index = new DataElementAddress(dataElement.Address, dataElement.Address.Count - 2);
                        }
                        else if (dataElement.Address.AreEqual(Addresses.Domain.SensorPair.UsedInAverage, 2, 1, false))
                        {
                            index = new DataElementAddress(dataElement.Address, dataElement.Address.Count - 1);
                        }

                        foreach (CurrentConditionsTemperatureModel cctm in TemperatureData)
                        {
                            // The first entry whose base address matches takes the update, and the
                            // search stops there.
                            if (index.AreEqual(cctm.BaseAddress, 1, 1, false))
                            {
                                found = true;
                                cctm.TryUpdate(dataElement);
                                break;
                            }
                        }

                        if (!found)
                        {
                            // A new entry is added only when it accepts the element. An element it
                            // rejects does not create an empty sensor row.
                            var t = new CurrentConditionsTemperatureModel(index);
                            if (t.TryUpdate(dataElement))
                            {
                                TemperatureData.Add(t);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                //Just keep going as best as possible
            }
            finally
            {
                // Runs even after an exception, so batch-level work still happens when one element
                // fails to parse.
                if (lastItem)
                {
                    //Let's get updated counts and populate content
                    if (_countChanged)
                    {
                        if (FeedBtn.ShowItem)
                        {
                            // Breeder units hide the feed figure and zero it. Other units show the
                            // sum of the three cached totals, for example 10.5 + 0 + 2.25 = 12.75.
                            if (IsBreeder == true)
                            {
                                FeedBtn.ValueIsVisible = false;
                                FeedBtn.Value = 0;
                            }
                            else
                            {
                                FeedBtn.ValueIsVisible = true;
                                FeedBtn.Value = _totalDumpScale + _totalMechScale + _totalLoadCell;
                            }
                        }

                        // The egg-room tile is forced off on non-breeder units, whatever the
                        // egg-room count branch set.
                        if (EggRoomBtn.ShowItem && !IsBreeder)
                            EggRoomBtn.ShowItem = false;

                        // The rebuild is posted to the main thread, because EnvironmentData is an
                        // ObservableCollection read by the UI and Callback may run on another
                        // thread.
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(CreateList);
                    }

                    //Let's get updated date/time/age
                    if (_dateChanged)
                    {
                        // Keeps the default DateTime when the unit is neither CT2 nor CT3.
                        DateTime ndt = new DateTime();

                        if (IsCT2)
                        {
                            // On CT2 the time is minutes since midnight and the date is a day
                            // count added to a fixed base, so a time of 125 gives 02:05.
                            int hour = _systemTime / 60;

                            int minute = _systemTime % 60;

                            ndt = new DateTime(1980, 1, 1, hour, minute, 0);

                            ndt = ndt.AddDays((double)_systemDate);
                        }
                        else if (IsCT3)
                        {
                            // On CT3 the date packs the year into the upper 16 bits, the month
                            // into bits 8 to 15 and the day into the low byte. The time is seconds
                            // since midnight, so 3725 gives 01:02:05.
                            int iyr = _systemDate >> 16;
                            int imon = (_systemDate >> 8) & 0xff;
                            int idy = _systemDate & 0xff;


                            int ihr = _systemTime / 3600;

                            int imin = (_systemTime / 60) % 60;

                            int isec = _systemTime % 60;

                            ndt = new DateTime(
                                iyr,
                                imon,
                                idy,
                                ihr,
                                imin,
                                isec
                                );
                        }

                        // 24-hour format by default. The 12-hour clock setting switches to an hour
                        // without a leading zero plus an AM/PM marker.
                        string customizable = @"dd MMM yyyy HH:mm";

                        if (UnitConverter.CurrentClockType == ClockType.Hour12)
                        {
                            customizable = @"dd MMM yyyy h:mm tt";
                        }


                        // Gives the formatted date, two spaces, the age label and the age in days.
                        CurrentHouseDateAge = string.Format("{0}  {1} {2}", 
                            ndt.ToString(customizable), 
                            AppResources.Panels_AgeLabel, 
                            _ageInDays);
                        
                    }

                }
            }
        }

        /// <summary>
        /// Sets the tile's visibility and marks the batch as changed, so the last item of the
        /// current batch queues CreateList. When it is called outside a batch, the flag waits for
        /// the next last item unless a first item clears it first.
        /// </summary>
        public void SetVisibility(CurrentConditionsViewModel entry, bool visible)
        {
            entry.ShowItem = visible;

            _countChanged = true;
        }

        /// <summary>
        /// Returns one display line per temperature sensor, excluding readings equal to 212 in
        /// Fahrenheit or 100 in Celsius. Sensors used in the average get a "* " prefix. The index
        /// is shown one-based with one decimal place, so index 2 with a reading of 21.46 becomes
        /// the sensor text followed by "3: 21.5".
        /// </summary>
        public string[] GetAverageTemperatures()
        {
            double tempLimit = 212;

            if (UnitConverter.CurrentTemperatureUnit == TemperatureUnit.Celsius)
            {
                tempLimit = 100;
            }
            // The Epsilon comparison excludes only values exactly equal to the limit. A reading
            // such as 99.9 is kept.
            return TemperatureData.Where(TempValue => Math.Abs(TempValue.SensorValue - tempLimit) > Double.Epsilon).
               Select(tempValue => tempValue.SensorInAverage == true ?
                "* " + AppResources.CurrentConditions_Temperatures_SensorText + " " +
                   ((tempValue.SensorIndex) + 1) + ": " +
                   tempValue.SensorValue.ToString("0.0") :
                AppResources.CurrentConditions_Temperatures_SensorText + " " +
                   ((tempValue.SensorIndex) + 1) + ": " +
                   tempValue.SensorValue.ToString("0.0")).
               ToArray();
        }

        /// <summary>
        /// Runs on the main thread, posted from Callback. It always adds SetTemp and AvgTemp, adds
        /// the switch-status and graph tiles on CT3, and then adds each other tile in a fixed order
        /// when its ShowItem is true.
        /// </summary>
        void CreateList()
        {
            EnvironmentData.Clear();
            EnvironmentData.Add(SetTemp);
            EnvironmentData.Add(AvgTemp);
            if (IsCT3)
            {
                EnvironmentData.Add(SwitchStatusBtn);
            }
            if (IsCT3)
            {
                EnvironmentData.Add(GraphBtn);
            }

            // CheckAlarms is reassigned only when it is true. Because its setter always notifies,
            // this re-announces the alarm indicator each time the list is rebuilt.
            if (_checkAlarms == true)
            {
                CheckAlarms = _checkAlarms;
            }
            if (StaticPressure.ShowItem)
            {
                EnvironmentData.Add(StaticPressure);
            }
            if (HouseRelativeHumidity.ShowItem)
            {
                EnvironmentData.Add(HouseRelativeHumidity);
            }
            if (AirSpeed.ShowItem)
            {
                EnvironmentData.Add(AirSpeed);
            }
            if (OutsideTemp.ShowItem)
            {
                EnvironmentData.Add(OutsideTemp);
            }
            if (SpareTemp.ShowItem)
            {
                EnvironmentData.Add(SpareTemp);
            }
            if (CO2Sensor.ShowItem)
            {
                EnvironmentData.Add(CO2Sensor);
            }
            if (NH3Sensor.ShowItem)
            {
                EnvironmentData.Add(NH3Sensor);
            }
            if (WaterBtn.ShowItem)
            {
                EnvironmentData.Add(WaterBtn);
            }
            if (FeedBtn.ShowItem)
            {
                EnvironmentData.Add(FeedBtn);
            }
            if (PDSPressureBtn.ShowItem)
            {
                EnvironmentData.Add(PDSPressureBtn);
            }
            if (PDSTemperatureBtn.ShowItem)
            {
                EnvironmentData.Add(PDSTemperatureBtn);
            }
            // The scale read-out tile has no visibility of its own. It always appears right after
            // the bird-weight tile, and only with it.
            if (BirdWeightBtn.ShowItem)
            {
                EnvironmentData.Add(BirdWeightBtn);
                EnvironmentData.Add(BirdWeightScaleBtn);
            }
            if (RunTimesBtn.ShowItem)
            {
                EnvironmentData.Add(RunTimesBtn);
            }
            if (AuxDigitalInputDataBtn.ShowItem)
            {
                EnvironmentData.Add(AuxDigitalInputDataBtn);
            }
            if (AuxTemperatureDataBtn.ShowItem)
            {
                EnvironmentData.Add(AuxTemperatureDataBtn);
            }
            if (VariableSpeedBtn.ShowItem)
            {
                EnvironmentData.Add(VariableSpeedBtn);
            }
            if (EggRoomBtn.ShowItem)
            {
                EnvironmentData.Add(EggRoomBtn);
            }
        }


        /// <summary>
        /// True when any run-time capable equipment is present. Variable fans count only when
        /// App.HouseData.ApplRevisionNr is at least 3772, and the egg counter switch counts only on
        /// a CT3 breeder. Every branch that changes one of these inputs passes the result to
        /// SetVisibility for RunTimesBtn.
        /// </summary>
        public bool RuntimesInstalled
        {
            get
            {
                return _coolpadInstalled ||
                       _coolInstalled ||
                       _tunnelFanInstalled ||
                       _stirFanInstalled ||
                       _exhaustFanInstalled ||
                       (_variableFansCount > 0 && App.HouseData.ApplRevisionNr >= 3772u) ||
                       _heatzoneInstalled ||
                       _feedlineInstalled ||
                       _sprinklerInstalled ||
                       _generatorInstalled ||
                       (_eggCounterSwitchInstalled && IsCT3 && IsBreeder);
            }
        }
    }
}
