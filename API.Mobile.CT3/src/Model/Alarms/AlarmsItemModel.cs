using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using LanriLin.Communication.Facp;

using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3.Model.Alarms
{
    /// <summary>
    /// One alarm of the controller's alarm table, filled by AlarmsData from the alarm's elements.
    /// Status holds the raw status number: AlarmStatus for CT3 and CT2AlarmStatus for CT2 houses.
    /// </summary>
    public class AlarmsItemModel : INotifyPropertyChanged
    {
        private readonly IDataElement _noticedDataElement;
        private readonly DataUInt _offFor;

        /// <param name="index">The alarm's position in the controller's table.</param>
        /// <param name="alarmRoot">The alarm's root address with its index already set.</param>
        /// <param name="isCT2">Whether Status is read as a CT2 status.</param>
        public AlarmsItemModel(ushort index, IDataElementAddress alarmRoot, bool isCT2)
        {
            Index = index;
            IsCT2 = isCT2;
            _noticedDataElement = new DataElement(new DataElementAddress(alarmRoot, AlarmsData.NoticedId, 0), null);
            _offFor = new DataUInt(0, new DataElement(new DataElementAddress(alarmRoot, AlarmsData.OffForId, 0), null), UnitType.Unitless);
        }

        public ushort Index { get; }

        public bool IsCT2 { get; }

        public uint AlarmID { get; internal set; }

        public uint Status { get; internal set; }

        public uint Number { get; internal set; }

        public uint Type { get; internal set; }

        public bool Noticeable { get; internal set; }

        public bool Noticed { get; internal set; }

        public DateTime? Date { get; internal set; }

        public uint Time { get; internal set; }

        /// <summary>
        /// Seconds left before a paused (OffFor) alarm becomes solved; the Alarms page edits it.
        /// </summary>
        public DataUInt OffFor => _offFor;

        /// <summary>
        /// Whether the alarm belongs in the active list: it is pending, active or paused. The
        /// others (recovered, solved, noticed) belong in the history list; a cleared or deleted
        /// entry in neither.
        /// </summary>
        public bool AlarmEntryActive
        {
            get
            {
                if (IsCT2)
                {
                    return Status == (uint)CT2AlarmStatus.Alarm || Status == (uint)CT2AlarmStatus.Warning || Status == (uint)CT2AlarmStatus.OffFor;
                }
                return Status == (uint)AlarmStatus.Pending || Status == (uint)AlarmStatus.AlarmActive || Status == (uint)AlarmStatus.OffFor;
            }
        }

        public bool AlarmEntryHistory
        {
            get
            {
                if (IsCT2)
                {
                    return Status == (uint)CT2AlarmStatus.Recovered || Status == (uint)CT2AlarmStatus.Noticed;
                }
                return Status == (uint)AlarmStatus.Recovered || Status == (uint)AlarmStatus.Solved;
            }
        }

        /// <summary>
        /// The alarm's message, looked up by the name of its AlarmMessages code.
        /// </summary>
        public string MessageText
        {
            get
            {
                string name = Enum.IsDefined(typeof(AlarmMessages), (int)Number) ? ((AlarmMessages)Number).ToString() : AlarmMessages.Unknown.ToString();
                return AppResources.ResourceManager.GetString("Alarms_Messages_" + name, AppResources.Culture) ?? name;
            }
        }

        /// <summary>
        /// The alarm's state in words; an active alarm shows as error or warning by its type.
        /// </summary>
        public string StatusText
        {
            get
            {
                if (IsCT2)
                {
                    switch ((CT2AlarmStatus)Status)
                    {
                        case CT2AlarmStatus.NoAlarm: return AppResources.Alarms_Status_NoAlarm;
                        case CT2AlarmStatus.Alarm: return AppResources.Alarms_Status_AlarmActiveError;
                        case CT2AlarmStatus.Warning: return AppResources.Alarms_Status_AlarmActiveWarning;
                        case CT2AlarmStatus.Recovered: return AppResources.Alarms_Status_Recovered;
                        case CT2AlarmStatus.Noticed: return AppResources.Alarms_Status_Solved;
                        case CT2AlarmStatus.OffFor: return AppResources.Alarms_Status_OffFor;
                    }
                    return string.Empty;
                }
                switch ((AlarmStatus)Status)
                {
                    case AlarmStatus.NoAlarm: return AppResources.Alarms_Status_NoAlarm;
                    case AlarmStatus.Pending: return AppResources.Alarms_Status_Pending;
                    case AlarmStatus.AlarmActive: return Type == 0 ? AppResources.Alarms_Status_AlarmActiveError : AppResources.Alarms_Status_AlarmActiveWarning;
                    case AlarmStatus.OffFor: return AppResources.Alarms_Status_OffFor;
                    case AlarmStatus.Recovered: return AppResources.Alarms_Status_Recovered;
                    case AlarmStatus.Solved: return AppResources.Alarms_Status_Solved;
                    case AlarmStatus.Deleted: return AppResources.Alarms_Status_Deleted;
                }
                return string.Empty;
            }
        }

        public string OffForText => UnitConverter.ConvertTimeToUIString(_offFor.GetValue(), UnitConverter.TimeFormat.HoursMinutes);

        public string DateText => Date.HasValue ? Date.Value.ToString("d") : "--";

        public string TimeText => UnitConverter.ConvertTimeToUIString(Time, UnitConverter.CurrentClockType == ClockType.Hour12 ? UnitConverter.TimeFormat.Clock12 : UnitConverter.TimeFormat.Clock24);

        public string TopLeftText => MessageText;

        public string TopRightText => DateText + " " + TimeText;

        /// <summary>
        /// The alarm's kind as shown in the list and in the notice view: its status, with the
        /// time left when paused.
        /// </summary>
        public string BottomLeftText
        {
            get
            {
                bool offFor = IsCT2 ? Status == (uint)CT2AlarmStatus.OffFor : Status == (uint)AlarmStatus.OffFor;
                return offFor ? StatusText + " " + OffForText : StatusText;
            }
        }

        /// <summary>
        /// Marks the alarm noticed on the controller, which then moves it on to its next state.
        /// </summary>
        public async void Notice()
        {
            try
            {
                _noticedDataElement.Value = BitConverter.GetBytes(true);
                await App.CommunicationManager.SetDataElement(_noticedDataElement);
            }
            catch (Exception)
            { }
        }

        internal void SetOffFor(uint seconds)
        {
            _offFor.SetValue(seconds);
        }

        internal void RaiseAllChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
