/*
 * Mirrors the controller's alarm table and the alarm engine's on/off flag for the Alarms page.
 * SetAddresses builds one address per alarm field under the CT3 or CT2 alarm root, plus a range
 * per field that spans the alarm indexes. Subscribe registers those ranges and the Enabled
 * address, first rebuilding them when the house type no longer matches the set in use. Callback
 * sends each incoming element either to Enabled or to UpdateAlarm, which finds or creates the
 * alarm by its index and stores that field. At the end of each batch the filtered, sorted list is
 * rebuilt and AlarmDataChanged and CollectionChanged fire.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Alarms
{
    /// <summary>
    /// The controller's alarm table (AlarmEngine.AlarmsActive) and the alarm engine's Enabled
    /// flag. Each alarm's fields arrive through one range per field over all alarm indexes;
    /// AlarmDataCurrent lists either the active alarms or the history (recovered and solved
    /// alarms), as chosen with SetActiveAlarm.
    /// </summary>
    public class AlarmsData : BaseModel, INotifyCollectionChanged
    {
        #region Fields

        /// <summary>
        /// Field identifiers appended to the alarm root; DateId and TimeId go under TimeStampId
        /// instead. AlarmsItemModel reuses NoticedId and OffForId to address writes to a single
        /// alarm.
        /// </summary>
        internal const ushort AlarmId = 319;
        internal const ushort StatusId = 188;
        internal const ushort OffForId = 320;
        internal const ushort NoticedId = 321;
        internal const ushort NumberId = 323;
        internal const ushort NoticeableId = 324;
        internal const ushort AlarmRootId = 325;
        internal const ushort TimeStampId = 332;
        internal const ushort TypeId = 403;
        internal const ushort DateId = 8;
        internal const ushort TimeId = 18;
        /// <summary>
        /// EnabledId is appended to the engine root, not to the alarm root.
        /// </summary>
        internal const ushort EnabledId = 146;

        /// <summary>
        /// Alarms keyed by their table index. An entry is created when its first field arrives and
        /// is kept until the house type changes, so fields that arrive in separate callbacks build
        /// up on one object.
        /// </summary>
        private readonly Dictionary<ushort, AlarmsItemModel> _alarms = new Dictionary<ushort, AlarmsItemModel>();

        /// <summary>
        /// Starts true, so the first list shows the active alarms.
        /// </summary>
        private bool _showActive = true;
        private bool _enabled;
        /// <summary>
        /// Records which tree the current addresses were built for; Subscribe compares it with
        /// IsCT2 to decide whether to rebuild.
        /// </summary>
        private bool _subscribedCT2;
        private List<AlarmsItemModel> _alarmDataCurrent = new List<AlarmsItemModel>();

        // The address set in use: the alarm root (index part last), its fields and Enabled.
        private IDataElementAddress _alarmRoot;
        private IDataElementAddress _alarmIdAddress, _statusAddress, _offForAddress, _noticedAddress, _numberAddress,
                                    _noticeableAddress, _typeAddress, _dateAddress, _timeAddress;
        private IDataElement _enabledDataElement;
        private List<IDataElementRange> _ranges = new List<IDataElementRange>();

        #endregion

        public AlarmsData()
        {
            // Always starts with the CT3 addresses; Subscribe switches to the CT2 set when the
            // connected house needs it.
            SetAddresses(false);
        }

        #region Properties

        /// <summary>
        /// The alarms of the chosen list, newest first.
        /// </summary>
        public List<AlarmsItemModel> AlarmDataCurrent
        {
            get => _alarmDataCurrent;
            private set
            {
                // The list is replaced rather than changed in place, so a page bound to it sees a
                // new reference.
                _alarmDataCurrent = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The controller's state of the alarm engine.
        /// </summary>
        public bool Enabled
        {
            get => _enabled;
            private set
            {
                _enabled = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The switch on the page; it follows Enabled whenever the controller reports it.
        /// </summary>
        public bool EnabledUI { get; set; }

        public bool ShowActive => _showActive;

        #endregion

        #region Methods

        /// <summary>
        /// The CT3 alarm table lies under AlarmEngine, the CT2 one under CT2House.AlarmEngine, with
        /// the same field numbers.
        /// </summary>
        private void SetAddresses(bool isCT2)
        {
            IDataElementAddress engineRoot = isCT2 ? Addr.CT2House.AlarmEngine.Root : Addr.AlarmEngine.Root;
            IDataElementAddress alarmsActive = isCT2 ? Addr.CT2House.AlarmEngine.AlarmsActive : Addr.AlarmEngine.AlarmsActive.Root;

            // The alarm part is the last part of _alarmRoot, and its index starts at 0;
            // UpdateAlarm later copies this root and sets the index for each alarm.
            _alarmRoot = new DataElementAddress(alarmsActive, AlarmRootId, 0);
            _alarmIdAddress = new DataElementAddress(_alarmRoot, AlarmId, 0);
            _statusAddress = new DataElementAddress(_alarmRoot, StatusId, 0);
            _offForAddress = new DataElementAddress(_alarmRoot, OffForId, 0);
            _noticedAddress = new DataElementAddress(_alarmRoot, NoticedId, 0);
            _numberAddress = new DataElementAddress(_alarmRoot, NumberId, 0);
            _noticeableAddress = new DataElementAddress(_alarmRoot, NoticeableId, 0);
            _typeAddress = new DataElementAddress(_alarmRoot, TypeId, 0);
            IDataElementAddress timeStamp = new DataElementAddress(_alarmRoot, TimeStampId, 0);
            _dateAddress = new DataElementAddress(timeStamp, DateId, 0);
            _timeAddress = new DataElementAddress(timeStamp, TimeId, 0);
            _enabledDataElement = new DataElement(new DataElementAddress(engineRoot, EnabledId, 0), null);

            // Every field is subscribed over all alarm indexes.
            ushort indexPart = (ushort)(_alarmRoot.Count - 1);
            // Each range runs from the field's index-0 address to an end address that
            // CreateRangeEndAddress builds from the alarm part's position. For example, a root of
            // three parts gives indexPart 2.
            _ranges = new List<IDataElementRange>();
            foreach (IDataElementAddress field in new[] { _alarmIdAddress, _statusAddress, _offForAddress, _noticedAddress, _numberAddress,
                                                           _noticeableAddress, _typeAddress, _dateAddress, _timeAddress })
            {
                _ranges.Add(new DataElementRange(field, DataElementAddress.CreateRangeEndAddress(field, indexPart)));
            }
            // Set last, once every address and range matches isCT2.
            _subscribedCT2 = isCT2;
        }

        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    // On a house type change the fields are re-addressed and the stored alarms are
                    // dropped, because their indexes belong to the other tree's table.
                    if (_subscribedCT2 != IsCT2)
                    {
                        SetAddresses(IsCT2);
                        _alarms.Clear();
                    }
                    // Both subscriptions share Callback, which tells the Enabled element apart
                    // from the alarm fields by its address.
                    await App.CommunicationManager.Subscribe(_enabledDataElement.Address, Callback);
                    await App.CommunicationManager.Subscribe(_ranges, Callback);
                }
            }
            catch (Exception)
            { }
            // Raised even when there is no connection or subscribing threw, so the page refreshes
            // in every case.
            OnAlarmDataChanged(EventArgs.Empty);
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected == true)
                {
                    // Passes the same _ranges list that Subscribe registered.
                    await App.CommunicationManager.Unsubscribe(_ranges, Callback);
                    await App.CommunicationManager.Unsubscribe(_enabledDataElement.Address, Callback);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// true lists the active alarms, false the history.
        /// </summary>
        public void SetActiveAlarm(bool active)
        {
            _showActive = active;
            OnPropertyChanged(nameof(ShowActive));
            // Rebuilds only from the alarms already stored; nothing is read from the controller
            // again.
            UpdateAlarmList();
        }

        /// <summary>
        /// Switches the controller's alarm engine on or off.
        /// </summary>
        public async Task SetEnableAlarms(bool enable)
        {
            try
            {
                // GetBytes on a bool gives a single byte, which is stored in the element before it
                // is sent.
                _enabledDataElement.Value = BitConverter.GetBytes(enable);
                await App.CommunicationManager.SetDataElement(_enabledDataElement);
                // Local state changes only after SetDataElement returns without throwing; a failed
                // write leaves Enabled and EnabledUI as they were.
                Enabled = enable;
                EnabledUI = enable;
                OnPropertyChanged(nameof(EnabledUI));
            }
            catch (Exception)
            { }
        }

        protected override void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            base.OnHouseTypeUpdated(houseTypeChanged);
            // After a house type change the old alarms are dropped and an empty list is published
            // straight away.
            if (houseTypeChanged)
            {
                _alarms.Clear();
                UpdateAlarmList();
            }
            OnAlarmDataChanged(EventArgs.Empty);
        }

        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            try
            {
                // Empty values and elements failing CheckHouseAddressing are skipped. The finally
                // block still runs for them, so a skipped last element still ends the batch.
                if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    if (DataElementAddress.AreEqual(dataElement.Address, _enabledDataElement.Address, false))
                    {
                        Enabled = BitConverter.ToBoolean(dataElement.Value, 0);
                        // The page switch is overwritten with the controller's value on every
                        // report.
                        EnabledUI = Enabled;
                        OnPropertyChanged(nameof(EnabledUI));
                    }
                    else
                    {
                        UpdateAlarm(dataElement);
                    }
                }
            }
            catch (Exception)
            { }
            finally
            {
                // The list is rebuilt once per batch, on its last element, not for every field.
                if (last)
                {
                    UpdateAlarmList();
                    OnAlarmDataChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Finds the field by its identifiers and the alarm by the index of the alarm part.
        /// </summary>
        private void UpdateAlarm(IDataElement dataElement)
        {
            IDataElementAddress address = dataElement.Address;
            // Skips anything shorter than the root plus one field part, or whose leading parts
            // differ from the alarm root.
            if (address.Count < _alarmRoot.Count + 1 || !DataElementAddress.IsBaseEqual(address, _alarmRoot, 0, _alarmRoot.Count))
            {
                return;
            }

            // Reads the index of the alarm part. With a three-part root, for example, this is
            // address[2].Index.
            ushort index = address[_alarmRoot.Count - 1].Index;
            if (!_alarms.TryGetValue(index, out AlarmsItemModel alarm))
            {
                // A copy of the root with this alarm's index, so the alarm's Notice and OffFor
                // writes address its own table entry.
                IDataElementAddress alarmRoot = new DataElementAddress(_alarmRoot);
                alarmRoot[alarmRoot.Count - 1].Index = index;
                // _subscribedCT2 decides whether the item reads Status as a CT2 or a CT3 status.
                alarm = new AlarmsItemModel(index, alarmRoot, _subscribedCT2);
                _alarms.Add(index, alarm);
            }

            byte[] value = dataElement.Value;
            // Each received address is matched against the index-0 field addresses built in
            // SetAddresses.
            if (DataElementAddress.IsBaseEqual(address, _alarmIdAddress))
            {
                alarm.AlarmID = BitConverter.ToUInt32(value, 0);
            }
            else if (DataElementAddress.IsBaseEqual(address, _statusAddress))
            {
                alarm.Status = BitConverter.ToUInt32(value, 0);
            }
            else if (DataElementAddress.IsBaseEqual(address, _offForAddress))
            {
                alarm.SetOffFor(BitConverter.ToUInt32(value, 0));
            }
            else if (DataElementAddress.IsBaseEqual(address, _noticedAddress))
            {
                alarm.Noticed = BitConverter.ToBoolean(value, 0);
            }
            else if (DataElementAddress.IsBaseEqual(address, _numberAddress))
            {
                alarm.Number = BitConverter.ToUInt32(value, 0);
            }
            else if (DataElementAddress.IsBaseEqual(address, _noticeableAddress))
            {
                alarm.Noticeable = BitConverter.ToBoolean(value, 0);
            }
            else if (DataElementAddress.IsBaseEqual(address, _typeAddress))
            {
                alarm.Type = BitConverter.ToUInt32(value, 0);
            }
            else if (DataElementAddress.IsBaseEqual(address, _dateAddress))
            {
                try
                {
                    // Converts the controller's date number to a calendar date; an
                    // ArgumentException sets Date to null instead.
                    alarm.Date = UnitConverter.ConvertDateToUI(BitConverter.ToUInt32(value, 0));
                }
                catch (ArgumentException)
                {
                    // An unset date (e.g. 0) is no calendar day.
                    alarm.Date = null;
                }
            }
            else if (DataElementAddress.IsBaseEqual(address, _timeAddress))
            {
                alarm.Time = BitConverter.ToUInt32(value, 0);
            }
            // Raises PropertyChanged with an empty name, so bound views refresh every property of
            // this alarm after any single field changes.
            alarm.RaiseAllChanged();
        }

        /// <summary>
        /// Builds a new list for the chosen mode, so a page that sets it as ItemsSource sees the
        /// change; newest alarm (highest AlarmID) first.
        /// </summary>
        private void UpdateAlarmList()
        {
            // Alarms whose status fits neither list, such as no alarm or deleted, are left out of
            // both.
            IEnumerable<AlarmsItemModel> alarms = _alarms.Values.Where(a => _showActive ? a.AlarmEntryActive : a.AlarmEntryHistory);
            // For example, AlarmIDs 7, 12 and 3 are listed as 12, 7, 3.
            AlarmDataCurrent = alarms.OrderByDescending(a => a.AlarmID).ToList();
            // Reset is raised because the whole list was replaced.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #endregion

        #region Events

        public event EventHandler AlarmDataChanged;

        protected virtual void OnAlarmDataChanged(EventArgs e)
        {
            AlarmDataChanged?.Invoke(this, e);
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        #endregion
    }
}
