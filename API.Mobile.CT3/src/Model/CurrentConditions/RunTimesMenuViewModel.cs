/*
 * Holds one run-time menu entry for data binding: a description, an icon, a type and a run time in
 * seconds, whose "h:mm" text is what the view observes. Setting Value recomputes ValueText through
 * UInt32ToTime. ValueText and ValueIsVisible raise PropertyChanged when they change, while the
 * other properties are plain storage.
 */
using System.ComponentModel;
using API.Mobile.CT3.Resx;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    public class RunTimesMenuViewModel: INotifyPropertyChanged
    {

        #region Constructors

        public RunTimesMenuViewModel(string Description = "", uint Value = 0, string Icon = "", RunTimeTypes RunTimeType = RunTimeTypes.Unknown)
        {
            this.Description = Description;
            this.Value = Value;
            this.Icon = Icon;
            this.RunTimeType = RunTimeType;
            ShowItem = false;
        }

        #endregion

        #region Properties

        private string _valueText = "";
        public string Description { get; set; } = "";
        public string Icon { get; set; } = "";

        /// <summary>
        /// Starts non-zero, so a constructor Value of 0 still differs from it and sets ValueText to
        /// "0:00". Only passing this exact number would leave ValueText empty.
        /// </summary>
        private uint _value = 99999999;
        public uint Value
        {
            get { return _value; }
            set
            {
                // Listeners hear of a new Value only through the ValueText notification, and only
                // when the formatted text actually changes.
                if (_value != value)
                {
                    _value = value;
                    ValueText = UInt32ToTime(_value);
                }

            }
        }

        public string ValueText
        {
            get { return _valueText; }
            set
            {
                if (_valueText != value)
                {
                    _valueText = value;
                    OnPropertyChanged(nameof(ValueText));
                }

            }
        }

        private bool _bShowItem;
        public bool ShowItem
        {
            get => _bShowItem;
            set
            {
                if (_bShowItem != value)
                {
                    _bShowItem = value;
                }
            }
        }

        private bool _valueIsVisible;
        public bool ValueIsVisible
        {
            get { return _valueIsVisible; }
            set
            {
                if (_valueIsVisible != value)
                {
                    _valueIsVisible = value;
                    OnPropertyChanged(nameof(ValueIsVisible));
                }
            }
        }

        public RunTimeTypes RunTimeType { get; set; }
        #endregion

        #region INotifyPropertyChanged implementation

        //Implementation for INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// Computes whole hours and leftover minutes and drops the remaining seconds. For example,
        /// 3725 gives h = 3600 / 3600 = 1 and m = 125 / 60 = 2, so "1:02". Hours are not wrapped,
        /// so 90000 gives "25:00".
        /// </summary>
        private static string UInt32ToTime(uint time)
        {
            uint h = (time - (time % 3600)) / 3600;
            uint m = (time % 3600) / 60;

            return h.ToString() + ":" + m.ToString("00");
        }

    }
}
