/*
 * Keeps a local copy of a panel's water-pressure alarm settings and exposes them as typed value
 * holders and display strings. The constructor creates one data element per setting, wraps each
 * one in a typed holder and gathers all nine addresses into one subscription list. Subscribe and
 * Unsubscribe hand that list and Callback to the communication manager, but only while the client
 * reports a connection. Callback matches each incoming element by address, decodes its bytes into
 * the matching holder and raises property-change notifications. SettingData is set while a batch
 * arrives and cleared on its last item, and AlarmsDataChanged is raised at that point.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using API.Mobile.CT3.Resx;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.Alarms
{
    public class AlarmsPDSData : BaseModel
    {
        /// <summary>
        /// Raised once per batch, when Callback receives the item flagged as last, even if no item
        /// in that batch passed the validity check.
        /// </summary>
        public event EventHandler AlarmsDataChanged;

        const int _MaxTime = 3599940;

        /// <summary>
        /// The same list instance goes to both Subscribe and Unsubscribe, so both calls name
        /// exactly the same nine addresses.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        private readonly IDataElement _waterPressureMinPressureDataElement;
        private DataUInt _waterPressureMinPressureDelay;
        private readonly IDataElement _waterPressureMinPressureDelayDataElement;

        private readonly IDataElement _waterPressureMaxPressureDataElement;
        private DataUInt _waterPressureMaxPressureDelay;
        private readonly IDataElement _waterPressureMaxPressureDelayDataElement;

        private readonly IDataElement _waterPressureAlarmFromDataElement;
        private readonly IDataElement _waterPressureAlarmToDataElement;
        private readonly IDataElement _waterPressureAlarmLightDisableDataElement;
        private readonly IDataElement _waterPressureAlarmEnabledDataElement;
        private readonly IDataElement _regulatorNumOfDataElement;

        private DataUInt _waterPressureAlarmFrom;
        private DataUInt _waterPressureAlarmTo;

        private DataDouble _waterPressureMinPressure;
        private DataDouble _waterPressureMaxPressure;

        private DataBool _waterPressureAlarmLightDisable;
        /// <summary>
        /// Held as a bare uint rather than a typed holder; only Callback writes it, and it raises
        /// no property-change notification.
        /// </summary>
        private uint _nbrOfPDSRegulator;
        private DataBool _waterPressureAlarmEnabled;

        public AlarmsPDSData()
        {
            // Each element is created with a null value and serves only as an address template;
            // Callback compares incoming addresses against these.
            _regulatorNumOfDataElement = new DataElement(FactoryPDSRegulator.NumberOf, null);
            _waterPressureAlarmEnabledDataElement = new DataElement(PDSWaterPressureAlarm.Enabled, null);
            _waterPressureAlarmLightDisableDataElement =
                new DataElement(PDSWaterPressureAlarm.DisableWhenLightClockOff, null);
            _waterPressureMinPressureDataElement = new DataElement(PDSWaterPressureAlarm.MinWaterPressure, null);
            _waterPressureMinPressureDelayDataElement = new DataElement(PDSWaterPressureAlarm.MinWaterPressureDelay, null);
            _waterPressureMaxPressureDataElement = new DataElement(PDSWaterPressureAlarm.MaxWaterPressure, null);
            _waterPressureMaxPressureDelayDataElement = new DataElement(PDSWaterPressureAlarm.MaxWaterPressureDelay, null);

            _waterPressureAlarmFromDataElement = new DataElement(PDSWaterPressureAlarm.DisabledWhen_LightClock_Off.Start, null);
            _waterPressureAlarmToDataElement = new DataElement(PDSWaterPressureAlarm.DisabledWhen_LightClock_Off.End, null);

            // The capacity of 9 matches the nine entries. Their order does not matter, because
            // Callback matches by address and not by position.
            _subscriptionAddresses = new List<IDataElementAddress>(9)
            {
              _regulatorNumOfDataElement.Address,
              _waterPressureAlarmEnabledDataElement.Address,
              _waterPressureMinPressureDataElement.Address,
              _waterPressureMinPressureDelayDataElement.Address,
              _waterPressureMaxPressureDataElement.Address,
              _waterPressureMaxPressureDelayDataElement.Address,
              _waterPressureAlarmFromDataElement.Address,
              _waterPressureAlarmToDataElement.Address,
              _waterPressureAlarmLightDisableDataElement.Address
            };

            // Both pressures read 0.0 in the water-pressure unit until the first callback delivers
            // a value.
            _waterPressureMinPressure = new DataDouble(0.0, _waterPressureMinPressureDataElement,
                                                    UnitType.WaterPressureUnit, false);
            _waterPressureMaxPressure = new DataDouble(0.0, _waterPressureMaxPressureDataElement,
                                                    UnitType.WaterPressureUnit, false);
            // The delays and the from/to time window start at 0 and stay there until their
            // addresses are reported.
            _waterPressureMinPressureDelay = new DataUInt(0, _waterPressureMinPressureDelayDataElement, UnitType.Unitless);
            _waterPressureMaxPressureDelay = new DataUInt(0, _waterPressureMaxPressureDelayDataElement, UnitType.Unitless);

            _waterPressureAlarmFrom = new DataUInt(0, _waterPressureAlarmFromDataElement, UnitType.Unitless);
            _waterPressureAlarmTo = new DataUInt(0, _waterPressureAlarmToDataElement, UnitType.Unitless);
            _waterPressureAlarmLightDisable = new DataBool(false, _waterPressureAlarmLightDisableDataElement);
            _waterPressureAlarmEnabled = new DataBool(false, _waterPressureAlarmEnabledDataElement);
        }

        public bool IsConnected()
        {
            // A null client counts as disconnected because the null-conditional result falls back
            // to false.
            var isConnected = App.FACPClient?.IsConnected ?? false;
            return isConnected;
        }

        public override async Task Subscribe()
        {
            // Any exception from the manager is caught and discarded, so the caller's await
            // completes normally whether or not the subscription succeeded.
            try
            {
                // When there is no connection, nothing is registered and the call returns at once.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback, false, null);
                }
            }
            catch (Exception)
            {
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    // Passes the same list and the same Callback delegate that Subscribe
                    // registered.
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback, false, null);
                }

            }
            catch (Exception)
            {
            }
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Skips elements with a null or empty value and any element that fails
            // CheckHouseAddressing. The lastItem handling below still runs, so the end of the
            // batch is signalled even then.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                // Set before any holder changes, so observers can tell that incoming data, not a
                // user edit, is updating the values.
                SettingData = true;

                // Each address is tested in turn and the first match wins. An address that matches
                // none of them changes nothing except SettingData.
                if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureMinPressureDataElement.Address, false))
                {
                    // The pressure arrives as a 4-byte signed integer, and UnitConverter turns it
                    // into UI units before it is stored. BitConverter.ToInt32 needs at least four
                    // bytes from index 0.
                    _waterPressureMinPressure.SetValue(UnitConverter.ConvertWaterPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    // The notification names the text property, not the DataDouble property, so
                    // bindings to WaterPressureMinPressureText refresh. The string must match that
                    // property's name.
                    OnPropertyChanged("WaterPressureMinPressureText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureMinPressureDelayDataElement.Address, false))
                {
                    // The delay is stored as a raw unsigned 32-bit value. It is formatted as hours
                    // and minutes only when WaterPressureMinPressureDelayText is read.
                    _waterPressureMinPressureDelay.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("WaterPressureMinPressureDelayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureMaxPressureDataElement.Address, false))
                {
                    _waterPressureMaxPressure.SetValue(UnitConverter.ConvertWaterPressureToUI(BitConverter.ToInt32(dataElement.Value, 0)));
                    OnPropertyChanged("WaterPressureMaxPressureText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureMaxPressureDelayDataElement.Address, false))
                {
                    _waterPressureMaxPressureDelay.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("WaterPressureMaxPressureDelayText");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureAlarmFromDataElement.Address, false))
                {
                    // The start of the time window is stored raw. The 12- or 24-hour format is
                    // applied later in the display getters.
                    _waterPressureAlarmFrom.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("WaterPressureAlarmFromTextDisplay");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureAlarmToDataElement.Address, false))
                {
                    _waterPressureAlarmTo.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    OnPropertyChanged("WaterPressureAlarmToTextDisplay");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureAlarmEnabledDataElement.Address, false))
                {
                    // BitConverter.ToBoolean treats any nonzero first byte as true. The UI mirror
                    // is then copied from the holder, so it starts equal to the panel value.
                    _waterPressureAlarmEnabled.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    WaterPressureAlarmEnabledUI = _waterPressureAlarmEnabled.GetValue();
                    OnPropertyChanged("WaterPressureAlarmEnabledUI");
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _regulatorNumOfDataElement.Address, false))
                {
                    // Only the count is stored, and no notification is raised, so bindings to
                    // NbrOfPDSRegulator do not refresh on their own.
                    _nbrOfPDSRegulator = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(dataElement.Address, _waterPressureAlarmLightDisableDataElement.Address, false))
                {
                    // As with the enabled flag, the value goes into the holder first and is then
                    // copied into the bindable UI mirror.
                    _waterPressureAlarmLightDisable.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                    WaterPressureAlarmLightDisableUI = _waterPressureAlarmLightDisable.GetValue();
                    OnPropertyChanged("WaterPressureAlarmLightDisableUI");
                }
            }
            // Checked outside the validity test, so an empty or mismatched last item still clears
            // SettingData and raises the batch event.
            if (lastItem)
            {
                SettingData = false;
                OnAlarmsDataChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Protected virtual so a derived class can add behaviour. The null-conditional invoke
        /// makes it harmless when nothing is subscribed.
        /// </summary>
        protected virtual void OnAlarmsDataChanged(EventArgs e)
        {
            AlarmsDataChanged?.Invoke(this, e);
        }

        public DataDouble WaterPressureMinPressure
        {
            get
            {
                return _waterPressureMinPressure;
            }
        }

        public DataUInt WaterPressureMinPressureDelay
        {
            get
            {
                return _waterPressureMinPressureDelay;
            }
        }
        public DataDouble WaterPressureMaxPressure
        {
            get
            {
                return _waterPressureMaxPressure;
            }
        }

        /// <summary>
        /// Computed on each read from the holder's ToString. Callback notifies it by this exact
        /// name, so renaming it means changing that string too.
        /// </summary>
        public string WaterPressureMaxPressureText
        {
            get
            {
                return _waterPressureMaxPressure.ToString();
            }
        }

        public string WaterPressureMinPressureText
        {
            get
            {
                return _waterPressureMinPressure.ToString();
            }
        }

        public DataUInt WaterPressureMaxPressureDelay
        {
            get
            {
                return _waterPressureMaxPressureDelay;
            }
        }

        public uint NbrOfPDSRegulator
        {
            get
            {
                return _nbrOfPDSRegulator;
            }
        }

        public DataUInt WaterPressureAlarmFrom
        {
            get
            {
                return _waterPressureAlarmFrom;
            }
        }

        public DataUInt WaterPressureAlarmTo
        {
            get
            {
                return _waterPressureAlarmTo;
            }
        }

        /// <summary>
        /// The clock format is chosen on each read: Hour12 selects Clock12, and any other clock
        /// type keeps Clock24. The result is "From: " followed by the converted start time.
        /// </summary>
        public string WaterPressureAlarmFromTextDisplay
        {
            get
            {
                UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                if (UnitConverter.CurrentClockType == ClockType.Hour12)
                {
                    timeFormat = UnitConverter.TimeFormat.Clock12;
                }
                // With format "{0}: {1}", a 12-hour setting yields "From: " followed by whatever
                // ConvertTimeToUIString returns for Clock12.
                return string.Format("{0}: {1}", @"From", UnitConverter.ConvertTimeToUIString(WaterPressureAlarmFrom.GetValue(), timeFormat));
            }
        }

        public string WaterPressureAlarmToTextDisplay
        {
            get
            {
                UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                if (UnitConverter.CurrentClockType == ClockType.Hour12)
                {
                    timeFormat = UnitConverter.TimeFormat.Clock12;
                }
                // Uses the resource string for the label. The time part follows the same
                // clock-type rule as the From display.
                return string.Format("{0}: {1}", AppResources.Alarms_PDSSettings_To, UnitConverter.ConvertTimeToUIString(WaterPressureAlarmTo.GetValue(), timeFormat));
            }
        }

        /// <summary>
        /// Gives the same time conversion as the display property but without a label. Callback
        /// never notifies this name, so bindings to it do not refresh on updates.
        /// </summary>
        public string WaterPressureAlarmFromText
        {
            get
            {
                UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                if (UnitConverter.CurrentClockType == ClockType.Hour12)
                {
                    timeFormat = UnitConverter.TimeFormat.Clock12;
                }
                return UnitConverter.ConvertTimeToUIString(_waterPressureAlarmFrom.GetValue(), timeFormat);
            }
        }

        /// <summary>
        /// Mirrors WaterPressureAlarmFromText for the end of the window and likewise receives no
        /// notification from Callback.
        /// </summary>
        public string WaterPressureAlarmToText
        {
            get
            {
                UnitConverter.TimeFormat timeFormat = UnitConverter.TimeFormat.Clock24;
                if (UnitConverter.CurrentClockType == ClockType.Hour12)
                {
                    timeFormat = UnitConverter.TimeFormat.Clock12;
                }
                return UnitConverter.ConvertTimeToUIString(_waterPressureAlarmTo.GetValue(), timeFormat);
            }
        }

        public string WaterPressureMaxPressureDelayText
        {
            get
            {
                // The delay is always shown in the HoursMinutes format, whatever the current clock
                // type.
                return UnitConverter.ConvertTimeToUIString(_waterPressureMaxPressureDelay.GetValue(), UnitConverter.TimeFormat.HoursMinutes);
            }
        }

        public string WaterPressureMinPressureDelayText
        {
            get
            {
                // Formats the raw stored delay in the same way as the max-pressure delay.
                return UnitConverter.ConvertTimeToUIString(_waterPressureMinPressureDelay.GetValue(), UnitConverter.TimeFormat.HoursMinutes);
            }
        }

        public DataBool WaterPressureAlarmLightDisable
        {
            get
            {
                return _waterPressureAlarmLightDisable;
            }
        }

        /// <summary>
        /// A plain bindable copy that Callback sets from the holder. Writing it does not change the
        /// holder or the panel value.
        /// </summary>
        public bool WaterPressureAlarmLightDisableUI { get; set; }

        public DataBool WaterPressureAlarmEnabled
        {
            get
            {
                return _waterPressureAlarmEnabled;
            }
        }

        /// <summary>
        /// Like the light-disable mirror, Callback refreshes it from the holder, and changes made
        /// through the setter stay local to this property.
        /// </summary>
        public bool WaterPressureAlarmEnabledUI { get; set; }
    }
}
