using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3
{
    /// <summary>
    /// View model of SensorSelectionView: up to 16 sensors, each offered when its bit is set in
    /// the available mask. The selection is a 16-bit mask held in a ushort property of the page's
    /// model (named by propertyName); SetValue writes the edited mask back into that property,
    /// whose setter sends it to the controller.
    /// </summary>
    public class SensorSelectionViewModel : INotifyPropertyChanged
    {
        private readonly object _context;
        private readonly PropertyInfo _property;
        private readonly ushort _availableSensors;
        private ushort _selection;

        public SensorSelectionViewModel(string description, object context, string propertyName, ushort availableSensors)
        {
            Description = description;
            _context = context;
            _property = context?.GetType().GetProperty(propertyName);
            _availableSensors = availableSensors;
            if (_property != null && _property.PropertyType == typeof(ushort))
            {
                _selection = (ushort)_property.GetValue(_context);
            }
        }

        public string Description { get; }

        public ushort Selection => _selection;

        public bool IsSensorAvailable(int index)
        {
            return (_availableSensors & (1 << index)) != 0;
        }

        public bool IsSensorSelected(int index)
        {
            return (_selection & (1 << index)) != 0;
        }

        public void SetSensorSelection(int index, bool selected)
        {
            if (selected)
            {
                _selection = (ushort)(_selection | (1 << index));
            }
            else
            {
                _selection = (ushort)(_selection & ~(1 << index));
            }
            OnPropertyChanged(nameof(Selection));
        }

        /// <summary>
        /// Only sensors that are available are written; the bits of the others are cleared.
        /// </summary>
        public void SetValue()
        {
            if (_property == null || !_property.CanWrite)
            {
                return;
            }
            _property.SetValue(_context, (ushort)(_selection & _availableSensors));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
