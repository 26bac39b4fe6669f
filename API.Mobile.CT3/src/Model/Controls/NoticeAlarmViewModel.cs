/*
 * Holds what a notice about one alarm shows: the alarm record, a type caption taken from the
 * alarm's BottomLeftText when it is built, and a message passed in by the caller. The two text
 * properties raise PropertyChanged when set, so a bound view refreshes. AlarmData raises no event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Model.Alarms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Controls
{
    public class NoticeAlarmViewModel : INotifyPropertyChanged
    {
        private AlarmsItemModel _alarmData;
        private string _alarmTypeText;

        private string _alarmMessageText;
        
        /// <summary>
        /// The alarm must not be null, because its BottomLeftText is read here. Fields are assigned
        /// directly, so no change events fire during construction.
        /// </summary>
        public NoticeAlarmViewModel(AlarmsItemModel alarm, string message)
        {
            
            _alarmTypeText = alarm.BottomLeftText;

            _alarmMessageText = message;
            _alarmData = alarm;
        }

        public string AlarmTypeText
        {
            get => _alarmTypeText;
            set
            {
                _alarmTypeText = value;
                OnPropertyChanged("AlarmTypeText");
            }
        }

        public AlarmsItemModel AlarmData
        {
            get => _alarmData;
            set => _alarmData = value;
        }

        public string AlarmMessageText
        {
            get => _alarmMessageText;
            set
            {
                _alarmMessageText = value;
                OnPropertyChanged("AlarmMessageText");
            }
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
