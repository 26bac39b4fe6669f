/*
 * Tracks today's run times for the house's equipment groups and the per-unit sensor values of one
 * chosen group. Subscribe registers a fixed list of amount and count addresses, and Callback reads
 * each incoming element as a four-byte unsigned value: amounts go into the matching menu entry,
 * while counts set installed flags and totals. When the last item of a batch arrives after a count
 * changed, CreateList rebuilds RunTimesData on the main thread in a fixed order. SetRunTimeType
 * picks one group, rebuilds SensorData with one sensor per unit and subscribes that group's range,
 * whose elements Callback then routes to the matching sensor.
 */
namespace API.Mobile.CT3.Model.CurrentConditions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using LanriLin.Communication.Facp;
    using static Valroza.CT3.UI.Application.Model.Addresses;
    using Xamarin.Forms;
    using API.Mobile.CT3.Resx;

    /// <summary>
    /// Holds one menu entry per equipment group and the sensor list of the selected group, both
    /// filled from elements that arrive through the Callback override.
    /// </summary>
    public class RunTimesMenuData : BaseModel
    {
        /// <summary>
        /// The eleven Today.Amount addresses and eleven NumberOf count addresses filled by the
        /// constructor; Subscribe and Unsubscribe pass the whole list in one call.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Range bounds for the group chosen through SetRunTimeType; the name pair is assigned only
        /// for heat zones, and AddSubscribeRange rebuilds both ranges from these fields.
        /// </summary>
        protected IDataElementAddress _startAddressRunTime = null;
        protected IDataElementAddress _endAddressRunTime = null;
        protected IDataElementAddress _startAddressName = null;
        protected IDataElementAddress _endAddressName = null;
        protected IDataElementRange _rangeName = null;
        protected IDataElementRange _rangeRunTime = null;

        public ObservableCollection<RunTimesMenuViewModel> RunTimesData { get; set; }

        public ObservableCollection<RunTimesSensorData> SensorData { get; set; }

        /// <summary>
        /// Unit counts per group, taken from the NumberOf elements in Callback; AddSubscribeRange
        /// copies the chosen group's count into _totalRunTimes, which caps how many sensors are
        /// created or added.
        /// </summary>
        private uint _tunnelFansTotal = 0;
        private uint _exhaustFansTotal = 0;
        private uint _stirFansTotal = 0;
        private uint _variableSpeedTotal = 0;
        private uint _coolTotal = 0;
        private uint _coolPadTotal = 0;
        private uint _heatZonesTotal = 0;
        private uint _sprinklerTotal = 0;
        private uint _generatorTotal = 0;
        private uint _feedLinesTotal = 0;
        private uint _eggBeltTotal = 0;
        /// <summary>
        /// Installed flags decide which entries CreateList shows. Most are simply the count being
        /// non-zero; variable speed, sprinkler and generator also need a minimum ApplRevisionNr,
        /// and egg belt also needs IsBreeder.
        /// </summary>
        private bool _coolpadInstalled = false;
        private bool _coolInstalled = false;
        private bool _tunnelFanInstalled = false;
        private bool _stirFanInstalled = false;
        private bool _exhaustFanInstalled = false;
        private bool _variableSpeedInstalled = false;
        private bool _heatzoneInstalled = false;
        private bool _sprinklerInstalled = false;
        private bool _generatorInstalled = false;
        private bool _feedlineInstalled = false;
        private bool _eggBeltInstalled = false;
        /// <summary>
        /// Set when any count arrives or SetVisibility runs; cleared when the last item of a
        /// callback batch schedules CreateList.
        /// </summary>
        private bool _countChanged = false;
        /// <summary>
        /// Unit count of the selected group, copied when the group is selected, so a later count
        /// change for that group does not resize the sensor list until the group is selected again.
        /// </summary>
        private uint _totalRunTimes = 0;
        /// <summary>
        /// Set through OnHouseTypeUpdated and consumed by CreateList, which then refreshes every
        /// entry's ValueIsVisible.
        /// </summary>
        private bool _houseTypeChanged = false;
        /// <summary>
        /// Menu entries for each group, all starting at zero; Callback writes their Value from the
        /// matching Today.Amount element, and CreateList adds only the installed ones to
        /// RunTimesData. The same instances are reused on every rebuild.
        /// </summary>
        public RunTimesMenuViewModel TunnelFans = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_MainScreen_TunnelFansButtonText, 0, "fan_tunnel.png", RunTimeTypes.TunnelFans);
        public RunTimesMenuViewModel ExhaustFans = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_MainScreen_ExhaustFansButtonText, 0, "fan_exhaust.png", RunTimeTypes.ExhaustFans);
        public RunTimesMenuViewModel StirFans = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_MainScreen_StirFansButtonText, 0, "fan_stir.png", RunTimeTypes.StirFans);
        public RunTimesMenuViewModel VariableSpeed = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_VariableSpeed_VariableSpeedText, 0, "fan_tunnel.png", RunTimeTypes.VarSpeed);
        public RunTimesMenuViewModel Cool = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_Cool_CoolText, 0, "cool_pad.png", RunTimeTypes.Cool);
        public RunTimesMenuViewModel CoolPad = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_MainScreen_CoolpadButtonText, 0, "cool_pad.png", RunTimeTypes.CoolPad);
        public RunTimesMenuViewModel HeatZones = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_Heatzones_HeatZonesText, 0, "heater.png", RunTimeTypes.HeatZones);
        public RunTimesMenuViewModel Sprinklers = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_MainScreen_SprinklerButtonText, 0, "cool_pad.png", RunTimeTypes.Sprinkler);
        public RunTimesMenuViewModel Generator = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_MainScreen_GeneratorButtonText, 0, "generator.png", RunTimeTypes.Generator);
        public RunTimesMenuViewModel FeedLines = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_Feedlines_FeedLinesText, 0, "feed.png", RunTimeTypes.FeedLines);
        public RunTimesMenuViewModel EggBelt = new RunTimesMenuViewModel(AppResources.CurrentConditions_RunTimes_EggBelt_EggBeltText, 0, "egg.png", RunTimeTypes.EggBelt);
        /// <summary>
        /// Group chosen by the last SetRunTimeType call; it decides whether the name range is
        /// subscribed, which address element holds a unit index in Callback, and the type given to
        /// sensors added there.
        /// </summary>
        RunTimeTypes curRunTimeType = RunTimeTypes.Unknown;

        /// <summary>
        /// Creates the empty collections and the fixed subscription list; nothing is subscribed
        /// until Subscribe is called.
        /// </summary>
        public RunTimesMenuData()
        {
            RunTimesData = new ObservableCollection<RunTimesMenuViewModel>();
            SensorData = new ObservableCollection<RunTimesSensorData>();

            // A capacity of 22 matches the eleven amounts plus eleven counts added below.
            _subscriptionAddresses = new List<IDataElementAddress>(22);
            _subscriptionAddresses.Add(House.TunnelFanManagement.Today.Amount);
            _subscriptionAddresses.Add(House.ExhaustFanManagement.Today.Amount);
            _subscriptionAddresses.Add(House.StirFanManagement.Today.Amount);
            _subscriptionAddresses.Add(House.CoolManagement.Today.Amount);
            _subscriptionAddresses.Add(House.CoolpadManagement.Today.Amount);
            _subscriptionAddresses.Add(House.HeatzoneManagement.Today.Amount);
            _subscriptionAddresses.Add(House.FeedlineManagement.Today.Amount);
            _subscriptionAddresses.Add(House.VariableFanManagement.Today.Amount);
            _subscriptionAddresses.Add(House.SprinklerManagement.Today.Amount);
            _subscriptionAddresses.Add(House.GeneratorManagement.Today.Amount);
            _subscriptionAddresses.Add(House.EggBeltManagement.Today.Amount);

            // Count addresses; Callback turns each into an installed flag and a total.
            _subscriptionAddresses.Add(House.FactoryTunnelFan.NumberOf);
            _subscriptionAddresses.Add(House.FactoryExhaustFan.NumberOf);
            _subscriptionAddresses.Add(House.FactoryStirFan.NumberOf);
            _subscriptionAddresses.Add(House.FactoryCool.NumberOf);
            _subscriptionAddresses.Add(House.FactoryCoolpad.NumberOf);
            _subscriptionAddresses.Add(House.FactoryHeater.NumberOf);
            _subscriptionAddresses.Add(House.FactoryFeedLine.NumberOf);
            _subscriptionAddresses.Add(House.FactoryVariableFan.NumberOf);
            _subscriptionAddresses.Add(House.FactorySprinkler.NumberOf);
            _subscriptionAddresses.Add(House.FactoryGenerator.NumberOf);
            _subscriptionAddresses.Add(House.FactoryEggCounterSwitch.NumberOf);

            // Both ranges start from the still-null address fields; AddSubscribeRange builds the
            // real ranges once a group is chosen.
            _rangeRunTime = new DataElementRange(_startAddressRunTime, _endAddressRunTime);
            _rangeName = new DataElementRange(_startAddressName, _endAddressName);
        }

        /// <summary>
        /// Switches the detail view to one group: it drops the previous range subscriptions, points
        /// the ranges at the group's run time addresses, rebuilds SensorData with one sensor per
        /// unit on the main thread, then subscribes the new ranges. Because it is async void,
        /// callers cannot await it.
        /// </summary>
        private async void AddSubscribeRange(RunTimeTypes runTimeType)
        {
            // Runs before curRunTimeType and the ranges change, so the unsubscribe starts with the
            // previous group's ranges.
            UnsubscribeRanges();
            curRunTimeType = runTimeType;

            // Each case uses a range that ends one element after its start address. A type with no
            // case, such as Unknown, leaves the previous addresses and _totalRunTimes in place.
            switch (runTimeType)
            {
                case RunTimeTypes.Cool:
                    _startAddressRunTime = House.Cool.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _coolTotal;
                    break;
                case RunTimeTypes.CoolPad:
                    _startAddressRunTime = House.Coolpad.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _coolPadTotal;
                    break;
                case RunTimeTypes.EggBelt:
                    _startAddressRunTime = House.EggCounterSwitch.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _eggBeltTotal;
                    break;
                case RunTimeTypes.ExhaustFans:
                    _startAddressRunTime = House.ExhaustFan.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _exhaustFansTotal;
                    break;
                case RunTimeTypes.FeedLines:
                    _startAddressRunTime = House.FeedLines.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _feedLinesTotal;
                    break;
                case RunTimeTypes.Generator:
                    _startAddressRunTime = House.GeneratorMonitor.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _generatorTotal;
                    break;
                case RunTimeTypes.HeatZones:
                    _startAddressRunTime = House.Heater.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    // Only heat zones also get a description range, and SubscribeRanges and
                    // UnsubscribeRanges handle that range only for this type.
                    _startAddressName = House.Heater.Description;
                    _endAddressName = DataElementAddress.CreateRangeEndAddress(_startAddressName, 1);
                    _totalRunTimes = _heatZonesTotal;
                    break;
                case RunTimeTypes.Sprinkler:
                    _startAddressRunTime = House.Sprinkler.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _sprinklerTotal;
                    break;
                case RunTimeTypes.StirFans:
                    _startAddressRunTime = House.StirFan.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _stirFansTotal;
                    break;
                case RunTimeTypes.TunnelFans:
                    _startAddressRunTime = House.TunnelFan.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _tunnelFansTotal;
                    break;
                case RunTimeTypes.VarSpeed:
                    _startAddressRunTime = House.VariableFan.RuntimeToday.Today.Amount;
                    _endAddressRunTime = DataElementAddress.CreateRangeEndAddress(_startAddressRunTime, 1);
                    _totalRunTimes = _variableSpeedTotal;
                    break;
            }

            _rangeRunTime = new DataElementRange(_startAddressRunTime, _endAddressRunTime);

            if (curRunTimeType == RunTimeTypes.HeatZones)
            {
                _rangeName = new DataElementRange(_startAddressName, _endAddressName);
            }

            // Running unit index written into each new sensor address; it restarts at 0 on every
            // rebuild.
            ushort index = 0;

            // SensorData is changed on the main thread, and awaiting the call ensures the sensors
            // exist before SubscribeRanges lets range callbacks look them up.
            await Device.InvokeOnMainThreadAsync(() =>
            {
                // Each RemoveAt raises its own remove notification, whereas Clear would raise a
                // single reset.
                while (SensorData.Count > 0)
                {
                    SensorData.RemoveAt(0);
                }

                while (SensorData.Count < _totalRunTimes)
                {
                    // Each sensor address is the start address minus its last element, with the
                    // element three from the end (two for feed lines, generator and egg belt) set
                    // to a running index. For example, when the
                    // total is 3, three sensors are created with indexes 0, 1 and 2.
                    DataElementAddress newAddresses = new DataElementAddress(_startAddressRunTime, _startAddressRunTime.Count - 1);
                    int indexOffset = (runTimeType == RunTimeTypes.FeedLines || runTimeType == RunTimeTypes.Generator || runTimeType == RunTimeTypes.EggBelt) ? 2 : 3;
                    // Callback reads the unit index back from this same position, using the same
                    // two-or-three rule, so both places must stay in step.
                    newAddresses[newAddresses.Count - indexOffset].Index = index++;

                    RunTimesSensorData sensor = new RunTimesSensorData(newAddresses, runTimeType);
                    SensorData.Add(sensor);
                }
            });

            // Subscribes only after the new sensor list is in place.
            SubscribeRanges();
        }

        /// <summary>
        /// Rebuilds RunTimesData from the installed flags in a fixed order (tunnel, exhaust, stir,
        /// variable speed, cool, cool pad, heat zones, sprinklers, generator, feed lines, egg
        /// belt), whatever order the counts arrived in. Callback runs it on the main thread.
        /// </summary>
        private void CreateList()
        {
            RunTimesData.Clear();

            if (_houseTypeChanged)
            {
                // ValueIsVisible is set to IsCT3 for every entry, and only while a house type
                // change is pending.
                bool isFarmhouse = IsCT3;
                CoolPad.ValueIsVisible = isFarmhouse;
                Cool.ValueIsVisible = isFarmhouse;
                TunnelFans.ValueIsVisible = isFarmhouse;
                StirFans.ValueIsVisible = isFarmhouse;
                ExhaustFans.ValueIsVisible = isFarmhouse;
                VariableSpeed.ValueIsVisible = isFarmhouse;
                HeatZones.ValueIsVisible = isFarmhouse;
                Sprinklers.ValueIsVisible = isFarmhouse;
                Generator.ValueIsVisible = isFarmhouse;
                FeedLines.ValueIsVisible = isFarmhouse;
                EggBelt.ValueIsVisible = isFarmhouse;
                _houseTypeChanged = false;
            }

            if (_tunnelFanInstalled)
            {
                RunTimesData.Add(TunnelFans);
            }

            if (_exhaustFanInstalled)
            {
                RunTimesData.Add(ExhaustFans);
            }

            if (_stirFanInstalled)
            {
                RunTimesData.Add(StirFans);
            }

            if (_variableSpeedInstalled)
            {
                RunTimesData.Add(VariableSpeed);
            }

            if (_coolInstalled)
            {
                RunTimesData.Add(Cool);
            }

            if (_coolpadInstalled)
            {
                RunTimesData.Add(CoolPad);
            }

            if (_heatzoneInstalled)
            {
                RunTimesData.Add(HeatZones);
            }

            if (_sprinklerInstalled)
            {
                RunTimesData.Add(Sprinklers);
            }

            if (_generatorInstalled)
            {
                RunTimesData.Add(Generator);
            }

            if (_feedlineInstalled)
            {
                RunTimesData.Add(FeedLines);
            }

            if (_eggBeltInstalled)
            {
                RunTimesData.Add(EggBelt);
            }
        }

        /// <summary>
        /// Subscribes the selected group's run time range, plus the name range for heat zones, only
        /// while the client reports a connection. Exceptions are swallowed, and as async void it
        /// cannot be awaited.
        /// </summary>
        public async void SubscribeRanges()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_rangeRunTime, Callback);
                    if (curRunTimeType == RunTimeTypes.HeatZones)
                    {
                        await App.CommunicationManager.Subscribe(_rangeName, Callback);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Mirror of SubscribeRanges for the current ranges; it is likewise skipped when not
        /// connected and swallows exceptions.
        /// </summary>
        public async void UnsubscribeRanges()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_rangeRunTime, Callback);
                    if (curRunTimeType == RunTimeTypes.HeatZones)
                    {
                        await App.CommunicationManager.Unsubscribe(_rangeName, Callback);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Registers all 22 fixed addresses; the per-group ranges are subscribed separately through
        /// SetRunTimeType. Does nothing when not connected, and exceptions are swallowed.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Drops the fixed addresses and, when connected, the current ranges as well.
        /// </summary>
        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                    UnsubscribeRanges();
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs whether or not the client was connected or an exception occurred. Only the
                // four flags gated by a revision or breeder check are reset; the others keep their
                // last values until new counts arrive.
                _variableSpeedInstalled = false;
                _sprinklerInstalled = false;
                _generatorInstalled = false;
                _eggBeltInstalled = false;
            }
        }

        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            // The OR keeps a pending change until CreateList consumes it, so a later false report
            // cannot cancel it.
            _houseTypeChanged |= houseTypeChanged;
        }

        /// <summary>
        /// Handles every subscribed element, both fixed and range ones. Elements with an empty
        /// value or failing CheckHouseAddressing are ignored, but the end-of-batch check below
        /// still runs for them.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                // Values are read as four-byte unsigned integers; a value of one to three bytes
                // makes BitConverter throw, and the catch drops that element.
                try
                {
                    IDataElementAddress address = dataElement.Address;
                    if (DataElementAddress.AreEqual(address, House.CoolpadManagement.Today.Amount, false))
                    {
                        CoolPad.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.CoolManagement.Today.Amount, false))
                    {
                        Cool.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.TunnelFanManagement.Today.Amount, false))
                    {
                        TunnelFans.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.StirFanManagement.Today.Amount, false))
                    {
                        StirFans.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.ExhaustFanManagement.Today.Amount, false))
                    {
                        ExhaustFans.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.VariableFanManagement.Today.Amount, false))
                    {
                        VariableSpeed.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.HeatzoneManagement.Today.Amount, false))
                    {
                        HeatZones.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.SprinklerManagement.Today.Amount, false))
                    {
                        Sprinklers.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.GeneratorManagement.Today.Amount, false))
                    {
                        Generator.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.FeedlineManagement.Today.Amount, false))
                    {
                        FeedLines.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.EggBeltManagement.Today.Amount, false))
                    {
                        EggBelt.Value = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryTunnelFan.NumberOf, false))
                    {
                        // A count both sets the installed flag and stores the total. For example,
                        // a count of 0 hides tunnel fans and yields zero sensors, while 4 shows
                        // them and allows four sensors.
                        _tunnelFanInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _tunnelFansTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryExhaustFan.NumberOf, false))
                    {
                        _exhaustFanInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _exhaustFansTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryStirFan.NumberOf, false))
                    {
                        _stirFanInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _stirFansTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryVariableFan.NumberOf, false))
                    {
                        // The total is stored even when the revision check fails, so a count of 2
                        // with a revision below 3772 keeps the entry hidden but still allows two
                        // sensors if the group is selected.
                        _variableSpeedInstalled = ((BitConverter.ToUInt32(dataElement.Value, 0) > 0) && (App.HouseData.ApplRevisionNr >= 3772));
                        _variableSpeedTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryCool.NumberOf, false))
                    {
                        _coolInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _coolTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryCoolpad.NumberOf, false))
                    {
                        _coolpadInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _coolPadTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryHeater.NumberOf, false))
                    {
                        _heatzoneInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _heatZonesTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactorySprinkler.NumberOf, false))
                    {
                        _sprinklerInstalled = ((BitConverter.ToUInt32(dataElement.Value, 0) > 0) && (App.HouseData.ApplRevisionNr >= 3934));
                        _sprinklerTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryGenerator.NumberOf, false))
                    {
                        _generatorInstalled = ((BitConverter.ToUInt32(dataElement.Value, 0) > 0) && (App.HouseData.ApplRevisionNr >= 3936));
                        _generatorTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryFeedLine.NumberOf, false))
                    {
                        _feedlineInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
                        _feedLinesTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else if (DataElementAddress.AreEqual(address, House.FactoryEggCounterSwitch.NumberOf, false))
                    {
                        // Egg belt depends on IsBreeder instead of a revision.
                        _eggBeltInstalled = ((BitConverter.ToUInt32(dataElement.Value, 0) > 0) && IsBreeder);
                        _eggBeltTotal = BitConverter.ToUInt32(dataElement.Value, 0);
                        _countChanged = true;
                    }
                    else // need to check all counters
                    {
                        bool found = false;
                        // Any other element is treated as a per-unit range element. Dropping its
                        // last element gives the unit's base address, built the same way
                        // AddSubscribeRange builds sensor addresses.
                        IDataElementAddress addressToCheck = new DataElementAddress(dataElement.Address, dataElement.Address.Count - 1);

                        // The unit index sits three elements from the end, or two when the
                        // selected group is feed lines, generator or egg belt, matching
                        // AddSubscribeRange.
                        uint index = addressToCheck[addressToCheck.Count - 3].Index;
                        if (curRunTimeType == RunTimeTypes.FeedLines || curRunTimeType == RunTimeTypes.Generator || curRunTimeType == RunTimeTypes.EggBelt)
                        {
                            index = addressToCheck[addressToCheck.Count - 2].Index;
                        }

                        // The first sensor whose base address matches receives the element, and
                        // the search stops; TryUpdate is given IsCT2.
                        foreach (RunTimesSensorData sensor in SensorData)
                        {
                            if (DataElementAddress.AreEqual(addressToCheck, sensor.BaseAddress, 1, 1, false))
                            {
                                found = true;
                                sensor.TryUpdate(dataElement, IsCT2);
                                break;
                            }
                        }

                        // A sensor is added only when its index is below the selected group's
                        // total and the list is not yet full. For example, with a total of 3,
                        // index 3 is ignored. The new sensor is kept only if TryUpdate accepts the
                        // element.
                        if (!found && (index < _totalRunTimes) && (SensorData.Count < _totalRunTimes))
                        { // add it to the list
                            RunTimesSensorData newSensor = new RunTimesSensorData(addressToCheck, curRunTimeType);
                            if (newSensor.TryUpdate(dataElement, IsCT2))
                            {
                                // SensorData is changed only on the main thread, so the add is
                                // posted there.
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    SensorData.Add(newSensor);
                                });
                            }
                        }
                    }

                }
                catch (Exception) { }
            }

            // Will result in a list with correct order on the Main Screen when all Total Counts are initialized
            if (lastItem && _countChanged)
            {
                // Cleared before posting, so a batch schedules one rebuild; a count arriving in a
                // later batch sets the flag again.
                _countChanged = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    CreateList();
                });
            }
        }

        /// <summary>
        /// Changes the entry's ShowItem and marks the list for rebuilding; the rebuild happens only
        /// when a later callback delivers a last item.
        /// </summary>
        public void SetVisibility(CurrentConditionsViewModel entry, bool visible)
        {
            entry.ShowItem = visible;
            _countChanged = true;
        }

        /// <summary>
        /// Returns before the sensors are rebuilt and the ranges subscribed, because
        /// AddSubscribeRange is async void.
        /// </summary>
        public void SetRunTimeType(RunTimeTypes curType)
        {
            AddSubscribeRange(curType);
        }

        /// <summary>
        /// Returns the live collection, so callers see later changes made by AddSubscribeRange and
        /// Callback.
        /// </summary>
        public ObservableCollection<RunTimesSensorData> GetRunTimeList()
        {
            return SensorData;
        }

        /// <summary>
        /// Returns whether any sensor exists for the selected group, not a count.
        /// </summary>
        public bool GetRunTimeListNumber()
        {
            return SensorData.Count > 0;
        }
    }
}
