/*
 * Holds the display state of one switch for Xamarin.Forms data binding. The two constructors seed
 * the number text, state text, output label, checked flag and colors. Each property setter stores
 * a new value and raises PropertyChanged through OnPropertyChanged, so bound views refresh.
 * Assigning a value equal to the current one raises no event.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model
{
    public partial class CurrentConditionsSwitchStatusViewModel : INotifyPropertyChanged
    {
        private string _switchNumberText;
        private string _switchStateText;
        private string _outputLabel;
        private bool _switchChecked;
        private Color _activeColor, _activeTextColor, _activeBorderColor;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Converts switchNumber to its decimal text, so 3 becomes "3". Unlike the parameterless
        /// constructor, this one does not assign ActiveColor or ActiveTextColor, so they keep the
        /// default Color value until set.
        /// </summary>
        public CurrentConditionsSwitchStatusViewModel(uint switchNumber, bool switchChecked = false, string switchStateText = "", string outputLabel = "")
        {
            _activeBorderColor = Color.FromHex("#FFD21034");
            _switchNumberText = switchNumber.ToString();
            _switchStateText = switchStateText;
            _outputLabel = outputLabel;
            _switchChecked = switchChecked;
        }

        /// <summary>
        /// All text starts empty and the switch starts unchecked, with the same border color the
        /// other constructor uses.
        /// </summary>
        public CurrentConditionsSwitchStatusViewModel()
        {
            _activeBorderColor = Color.FromHex("#FFD21034");
            _switchNumberText = "";
            _switchStateText = "";
            _outputLabel = "";
            _switchChecked = false;
            _activeColor = Color.FromHex("#FFDDDDDD");
            _activeTextColor = Color.Black;
        }

        public Color ActiveColor
        {
            get { return _activeColor; }
            // The string passed to OnPropertyChanged must match the property name exactly, or
            // bindings to this property will not update.
            set { if (_activeColor != value) { _activeColor = value; OnPropertyChanged("ActiveColor"); } }
        }

        public Color ActiveBorderColor
        {
            get { return _activeBorderColor; }
            set { if (_activeBorderColor != value) { _activeBorderColor = value; OnPropertyChanged("ActiveBorderColor"); } }
        }

        public Color ActiveTextColor
        {
            get { return _activeTextColor; }
            set { if (_activeTextColor != value) { _activeTextColor = value; OnPropertyChanged("ActiveTextColor"); } }
        }

        public string SwitchNumberText
        {
            get { return _switchNumberText; }
            set { if (_switchNumberText != value) { _switchNumberText = value; OnPropertyChanged("SwitchNumberText"); } }
        }

        public string SwitchStateText
        {
            get { return _switchStateText; }
            set { if (_switchStateText != value) { _switchStateText = value; OnPropertyChanged("SwitchStateText"); } }
        }

        public string OutputLabel
        {
            get { return _outputLabel; }
            set { if (_outputLabel != value) { _outputLabel = value; OnPropertyChanged("OutputLabel"); } }
        }

        public bool SwitchChecked 
        {
            get { return _switchChecked; }
            set { if (_switchChecked != value) { _switchChecked = value; OnPropertyChanged("SwitchChecked"); } }
        }

        /// <summary>
        /// With no subscribers the null-conditional call does nothing; subclasses can override this
        /// to react to every change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
