/*
 * Holds one current-conditions reading for data binding and keeps a formatted ValueText in step
 * with it. Any change to Value, NumDecimals or Unit rebuilds the text from all three. Only
 * ValueText and ButtonClick raise PropertyChanged, so bindings should watch ValueText rather than
 * the raw value. The constructor fills these through their setters.
 */
using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.CurrentConditions
{
    public class CurrentConditionsViewModel : INotifyPropertyChanged
    {

        private double _value;
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (_value != value)
                {
                    _value = value;
                    // Rebuilds the display text with the "N" format, which adds group separators.
                    // For example, Value 1234.5 with NumDecimals 1 gives "1,234.5" in an English
                    // culture, followed by a space and the unit string. The NumDecimals and Unit
                    // setters repeat the same expression.
                    ValueText = _value.ToString($"N{_numDecimals}") + " " + UnitConverterHelpers.UnitToString(_unit);
                }
            }
        }
                                                    

        private int _numDecimals;
        public int NumDecimals
        {
            get
            {
                return _numDecimals;
            }
            set
            {
                if (_numDecimals != value)
                {
                    _numDecimals = value;
                    ValueText = _value.ToString($"N{_numDecimals}") + " " + UnitConverterHelpers.UnitToString(_unit);
                }
            }
        }
                                                    
        private Type _unit;
        public Type Unit
        {
            get
            {
                return _unit;
            }

            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    ValueText = _value.ToString($"N{_numDecimals}") + " " + UnitConverterHelpers.UnitToString(_unit);
                }
            }
        }
        /// <summary>
        /// Starts empty. If the constructor gets the defaults Value 0, NumDecimals 0 and a null
        /// Unit, no setter sees a change, so the text stays empty until one of them changes.
        /// </summary>
        private string _valueText = "";
        public string ValueText
        {
            get
            {
                return _valueText;
            }
            set
            {
                if (_valueText != value)
                {
                    _valueText = value;
                    OnPropertyChanged("ValueText");
                }
            }
        }

        public string Description { get; set; } = "";

        public string Icon { get; set; } = "";

        public bool ValueIsVisible { get; set; }
        private bool _bShowItem;
        public bool ShowItem
        {
            get
            {
                return _bShowItem;
            }
            set
            {
                // Changes here raise no PropertyChanged, unlike ValueText and ButtonClick.
                if (_bShowItem != value) { _bShowItem = value; }
            }
        }

        private bool _bButtonClick;
        public bool ButtonClick
        {
            get
            {
                return _bButtonClick;
            }
            set
            {
                if (_bButtonClick != value)
                {
                    _bButtonClick = value;
                    OnPropertyChanged("ButtonClick");
                }
            }
        }
        public Type TargetType { get; set; }

        public CurrentConditionsViewModel(string Description = "", double Value = 0, Type Unit = null,string Icon = "", Type TargetType = null, int NumDecimals = 0, bool ValueIsVisible = true)
        {
            this.Description = Description;
            // Value is set before Unit and NumDecimals, so ValueText may be rebuilt up to three
            // times. Only the last text, built from the final values, remains.
            this.Value = Value;
            this.Unit = Unit;
            this.Icon = Icon;
            this.TargetType = TargetType;
            this.NumDecimals = NumDecimals;
            // ButtonClick is true only when a TargetType was given.
            this.ButtonClick = TargetType != null;
            this.ShowItem = false;
            this.ValueIsVisible = ValueIsVisible;
        }
        /// <summary>
        /// Raises PropertyChanged with the given name; nothing happens when no handler is
        /// subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
