/*
 * Keeps the production alarm settings for a page in step with the controller. The constructor
 * wraps each setting in a DataBool or DataUInt bound to its address. It collects those addresses,
 * the water flow alarm's Enabled flag and four installed counts into one list that Subscribe and
 * Unsubscribe pass on. Callback matches each incoming address and stores its value in the wrapper
 * or property, raising PropertyChanged for the text the page shows. SettingData stays set while a
 * batch is being stored; on the batch's last element it is cleared and AlarmsDataChanged fires.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Alarms
{
    /// <summary>
    /// Production alarm settings: the water flow alarm (flow per hour limits and their delays),
    /// the low water pressure and auger run time delays, and the feed line monitor. The installed
    /// counts decide which rows the page shows; AlarmsDataChanged tells it after each batch.
    /// </summary>
    public class AlarmsProductionData : BaseModel
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor and never changed, so Unsubscribe removes exactly what
        /// Subscribe added.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// Each wrapper keeps its element's address and the last value received; the page edits
        /// through the wrapper's own DataElement.
        /// </summary>
        private readonly DataBool _feedLineAlarmsEnabled;
        private readonly DataUInt _feedLineMaxRunTime;
        private readonly DataUInt _feedLineMaxIdleTime;
        private readonly DataUInt _waterMaxFlowHour;
        private readonly DataUInt _waterMinFlowHour;
        private readonly DataUInt _waterMaxFlowDelay;
        private readonly DataUInt _waterMinFlowDelay;
        private readonly DataUInt _lowWaterPressureDelay;
        private readonly DataUInt _maxFeedRuntimeDelay;

        #endregion

        public AlarmsProductionData()
        {
            // Every value starts at false or 0 until the controller reports it.
            _feedLineAlarmsEnabled = new DataBool(false, new DataElement(Addr.House.FeedlineMonitor.Enabled, null));
            _feedLineMaxRunTime = new DataUInt(0, new DataElement(Addr.House.FeedlineMonitor.MaxRunTime, null), UnitType.Unitless);
            _feedLineMaxIdleTime = new DataUInt(0, new DataElement(Addr.House.FeedlineMonitor.MaxIdleTime, null), UnitType.Unitless);
            _waterMaxFlowHour = new DataUInt(0, new DataElement(Addr.House.WaterFlowAlarm.MaxFlow, null), UnitType.Unitless);
            _waterMinFlowHour = new DataUInt(0, new DataElement(Addr.House.WaterFlowAlarm.MinFlow, null), UnitType.Unitless);
            _waterMaxFlowDelay = new DataUInt(0, new DataElement(Addr.House.WaterFlowAlarm.MaxFlowDelay, null), UnitType.Unitless);
            _waterMinFlowDelay = new DataUInt(0, new DataElement(Addr.House.WaterFlowAlarm.MinFlowDelay, null), UnitType.Unitless);
            _lowWaterPressureDelay = new DataUInt(0, new DataElement(Addr.House.WaterPressure.TimeDelay, null), UnitType.Unitless);
            _maxFeedRuntimeDelay = new DataUInt(0, new DataElement(Addr.House.AugerRuntime.TimeDelay, null), UnitType.Unitless);

            // The first nine entries are the wrappers' addresses. The last five are read straight
            // into properties: WaterFlowAlarmEnabled and the four installed counts.
            _subscriptionAddresses = new List<IDataElementAddress>(15)
            {
                _feedLineAlarmsEnabled.GetAddress(),
                _feedLineMaxRunTime.GetAddress(),
                _feedLineMaxIdleTime.GetAddress(),
                _waterMaxFlowHour.GetAddress(),
                _waterMinFlowHour.GetAddress(),
                _waterMaxFlowDelay.GetAddress(),
                _waterMinFlowDelay.GetAddress(),
                _lowWaterPressureDelay.GetAddress(),
                _maxFeedRuntimeDelay.GetAddress(),
                Addr.House.WaterFlowAlarm.Enabled,
                Addr.House.FactoryFeedLine.NumberOf,
                Addr.House.FactoryWaterPressure.NumberOf,
                Addr.House.FactoryWaterMeter.NumberOf,
                Addr.House.FactoryAugerRuntime.NumberOf
            };
        }

        #region Properties

        /// <summary>
        /// The controller's value; FeedLineAlarmsEnabledUI is set from it in Callback.
        /// </summary>
        public DataBool FeedLineAlarmsEnabled => _feedLineAlarmsEnabled;

        /// <summary>
        /// The page's switch; it follows FeedLineAlarmsEnabled whenever the controller reports it.
        /// </summary>
        public bool FeedLineAlarmsEnabledUI { get; set; }

        /// <summary>
        /// The feed line monitor exists on CT3 controllers from application revision 3934, the
        /// revision that brought the other newer alarm settings (generator test, NH3).
        /// </summary>
        public bool FeedLineAlarmsSupported => IsCT3 && App.HouseData.ApplRevisionNr >= 3934u;

        public DataUInt FeedLineMaxRunTime => _feedLineMaxRunTime;

        public DataUInt FeedLineMaxIdleTime => _feedLineMaxIdleTime;

        /// <summary>
        /// The time settings are shown in hours and minutes through UnitConverter; the flow limits
        /// further down are shown as plain numbers.
        /// </summary>
        public string FeedLineMaxRunTimeText => UnitConverter.ConvertTimeToUIString(_feedLineMaxRunTime.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        public string FeedLineMaxIdleTimeText => UnitConverter.ConvertTimeToUIString(_feedLineMaxIdleTime.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        /// <summary>
        /// Set only in Callback and raises no PropertyChanged of its own; the page learns of it
        /// through AlarmsDataChanged.
        /// </summary>
        public bool WaterFlowAlarmEnabled { get; private set; }

        public DataUInt WaterMaxFlowHour => _waterMaxFlowHour;

        public DataUInt WaterMinFlowHour => _waterMinFlowHour;

        /// <summary>
        /// A flow limit is shown as its raw number, not as a time.
        /// </summary>
        public string WaterMaxFlowHourText => _waterMaxFlowHour.GetValue().ToString();

        public string WaterMinFlowHourText => _waterMinFlowHour.GetValue().ToString();

        public DataUInt WaterMaxFlowDelay => _waterMaxFlowDelay;

        public DataUInt WaterMinFlowDelay => _waterMinFlowDelay;

        public string WaterMaxFlowDelayText => UnitConverter.ConvertTimeToUIString(_waterMaxFlowDelay.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        public string WaterMinFlowDelayText => UnitConverter.ConvertTimeToUIString(_waterMinFlowDelay.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        public DataUInt LowWaterPressureDelay => _lowWaterPressureDelay;

        public string LowWaterPressureDelayText => UnitConverter.ConvertTimeToUIString(_lowWaterPressureDelay.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        public DataUInt MaxFeedRuntimeDelay => _maxFeedRuntimeDelay;

        public string MaxFeedRuntimeDelayText => UnitConverter.ConvertTimeToUIString(_maxFeedRuntimeDelay.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        /// <summary>
        /// The four counts are set only in Callback and, like WaterFlowAlarmEnabled, are announced
        /// only through AlarmsDataChanged.
        /// </summary>
        public uint NbrOfFeedLines { get; private set; }

        public uint NbrOfWaterPressure { get; private set; }

        public uint NbrOfWaterMeters { get; private set; }

        public uint NbrOfAugerRuntime { get; private set; }

        #endregion

        #region Methods

        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    // Does nothing when there is no connection; any exception from subscribing is
                    // caught here.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false, null);
                }
            }
            catch (Exception)
            { }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false, null);
                }
            }
            catch (Exception)
            { }
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                // Empty values and elements failing CheckHouseAddressing are skipped, but the
                // finally block still ends the batch on the last element.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    // Raised for every stored element and cleared only in the finally block, on
                    // the batch's last element.
                    SettingData = true;
                    IDataElementAddress address = dataElement.Address;

                    if (DataElementAddress.AreEqual(address, _feedLineAlarmsEnabled.GetAddress(), false))
                    {
                        // The feed line flag is handled apart from the others because it is a
                        // DataBool; the page switch then follows it.
                        _feedLineAlarmsEnabled.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                        FeedLineAlarmsEnabledUI = _feedLineAlarmsEnabled.GetValue();
                        OnPropertyChanged(nameof(FeedLineAlarmsEnabledUI));
                    }
                    else if (SetUInt(address, dataElement.Value, _feedLineMaxRunTime, nameof(FeedLineMaxRunTimeText)) ||
                             SetUInt(address, dataElement.Value, _feedLineMaxIdleTime, nameof(FeedLineMaxIdleTimeText)) ||
                             SetUInt(address, dataElement.Value, _waterMaxFlowHour, nameof(WaterMaxFlowHourText)) ||
                             SetUInt(address, dataElement.Value, _waterMinFlowHour, nameof(WaterMinFlowHourText)) ||
                             SetUInt(address, dataElement.Value, _waterMaxFlowDelay, nameof(WaterMaxFlowDelayText)) ||
                             SetUInt(address, dataElement.Value, _waterMinFlowDelay, nameof(WaterMinFlowDelayText)) ||
                             SetUInt(address, dataElement.Value, _lowWaterPressureDelay, nameof(LowWaterPressureDelayText)) ||
                             SetUInt(address, dataElement.Value, _maxFeedRuntimeDelay, nameof(MaxFeedRuntimeDelayText)))
                    {
                    }
                    else if (DataElementAddress.AreEqual(address, Addr.House.WaterFlowAlarm.Enabled, false))
                    {
                        // Reached only when no SetUInt call matched, since || stops at the first
                        // true and the chain's block is empty.
                        WaterFlowAlarmEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, Addr.House.FactoryFeedLine.NumberOf, false))
                    {
                        // Each installed count is read as a four-byte unsigned value.
                        NbrOfFeedLines = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, Addr.House.FactoryWaterPressure.NumberOf, false))
                    {
                        NbrOfWaterPressure = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, Addr.House.FactoryWaterMeter.NumberOf, false))
                    {
                        NbrOfWaterMeters = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else if (DataElementAddress.AreEqual(address, Addr.House.FactoryAugerRuntime.NumberOf, false))
                    {
                        NbrOfAugerRuntime = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                // Runs even when the last element was skipped or threw, so SettingData never stays
                // set after a complete batch.
                if (lastItem)
                {
                    SettingData = false;
                    OnAlarmsDataChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Stores a UInt32 value when the address is the value's own, and names the text that
        /// changed.
        /// </summary>
        private bool SetUInt(IDataElementAddress address, byte[] value, DataUInt data, string textPropertyName)
        {
            // For example, the address of _waterMinFlowDelay stores the value, notifies
            // WaterMinFlowDelayText and returns true, so the later SetUInt calls in Callback are
            // skipped.
            if (!DataElementAddress.AreEqual(address, data.GetAddress(), false))
            {
                return false;
            }
            // ToUInt32 needs four bytes from offset 0; a shorter value throws an
            // ArgumentException, which Callback catches.
            data.SetValue(BitConverter.ToUInt32(value, 0));
            OnPropertyChanged(textPropertyName);
            return true;
        }

        #endregion

        /// <summary>
        /// Raised once per batch, after SettingData is cleared.
        /// </summary>
        public event EventHandler AlarmsDataChanged;

        protected virtual void OnAlarmsDataChanged(EventArgs e)
        {
            AlarmsDataChanged?.Invoke(this, e);
        }
    }
}
