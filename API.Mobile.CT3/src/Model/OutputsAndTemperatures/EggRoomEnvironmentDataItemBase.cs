/*
 * Base for each egg-room row: holds a description, on and off values as DataDouble wrappers, an
 * average as a plain double, visibility flags and highlight colours. It raises PropertyChanged
 * when the colours, the value wrappers or the average change. Subclasses supply the on and off
 * limits.
 */
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public abstract partial class EggRoomEnvironmentDataItemBase : INotifyPropertyChanged
    {
        private string _description;
        private DataDouble _onVal;
        private DataDouble _offVal;
        private double _avgVal;
        private Color _color, _textColor;

        public event PropertyChangedEventHandler PropertyChanged;

        public EggRoomEnvironmentDataItemBase()
        {
        }

        /// <summary>
        /// The visibility flags and Description raise no notification. The owning model reads the
        /// flags when it rebuilds its lists.
        /// </summary>
        public bool AvgValVisible { get; set; }
        public bool OnValVisible { get; set; }
        public bool OffValVisible { get; set; }

        public abstract double OnMaxValue { get; }
        public abstract double OnMinValue { get; }
        public abstract double OffMaxValue { get; }
        public abstract double OffMinValue { get; }

        public IDataElement OnIDataElement { get; set; }
        public IDataElement OffIDataElement { get; set; }
        public IDataElement AvgIDataElement { get; set; }
        public IDataElement StateIDataElement { get; set; }
        public string Description { get => _description; set => _description = value; }
        public Color ActiveColor
        {
            get => _color;
            set
            {
                // Assigning the colour already held raises nothing, so only real state changes
                // notify.
                if (_color == value)
                    return;

                _color = value;
                OnPropertyChanged();
            }
        }
        public Color ActiveTextColor
        {
            get => _textColor;
            set
            {
                if (_textColor == value)
                    return;

                _textColor = value;
                OnPropertyChanged();
            }
        }

        public DataDouble OnVal
        {
            get => _onVal;
            set
            {
                // Notifies only when the wrapper itself is replaced. A value changed inside it
                // through SetValue bypasses this setter.
                if (_onVal != value)
                {
                    _onVal = value;
                    OnPropertyChanged();
                }
            }
        }
        public DataDouble OffVal
        {
            get => _offVal;
            set
            {
                if (_offVal != value)
                {
                    _offVal = value;
                    OnPropertyChanged();
                }
            }
        }
        public double AvgVal
        {
            get => _avgVal;
            set
            {
                // Uses an exact double comparison, so any difference in value notifies.
                if (_avgVal != value)
                {
                    _avgVal = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example "AvgVal".
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
