/*
 * Holds the relative-humidity influence settings as bindable values, raising PropertyChanged with
 * the property's name whenever one of six properties receives a different value, so bound views
 * refresh.
 */
using System.ComponentModel;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsRhInfluenceViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The limit and influence values are kept as strings, so any parsing or range checks fall
        /// to the code that reads or writes them.
        /// </summary>
        private string _rhInfluence;
        private string _lowControlLimit;
        private string _amountOfInfluence;
        private string _maximumInfluence;
        private string _highControlLimit;
        private bool _rhInfluenceOnMinVent;
        
        public event PropertyChangedEventHandler PropertyChanged;

        public string RhInfluence
        {
            get { return _rhInfluence; }
            set
            {
                // String != compares by value, so writing the same text again, such as "5" while
                // "5" is held, neither stores nor raises an event.
                if ( _rhInfluence != value )
                {
                    _rhInfluence = value;
                    OnPropertyChanged("RhInfluence");
                }
            }
        }

        public string LowControlLimit
        {
            get { return _lowControlLimit; }
            set
            {
                if ( _lowControlLimit != value )
                {
                    _lowControlLimit = value;
                    OnPropertyChanged("LowControlLimit");
                }
            }
        }

        public string AmountOfInfluence
        {
            get { return _amountOfInfluence; }
            set
            {
                if ( _amountOfInfluence != value )
                {
                    _amountOfInfluence = value;
                    OnPropertyChanged("AmountOfInfluence");
                }
            }
        }
        
        public string MaximumInfluence
        {
            get { return _maximumInfluence; }
            set
            {
                if ( _maximumInfluence != value )
                {
                    _maximumInfluence = value;
                    OnPropertyChanged("MaximumInfluence");
                }
            }
        }
        
        public string HighControlLimit
        {
            get { return _highControlLimit; }
            set
            {
                if ( _highControlLimit != value )
                {
                    _highControlLimit = value;
                    OnPropertyChanged("HighControlLimit");
                }
            }
        }
        
        public bool RhInfluenceOnMinVent
        {
            get { return _rhInfluenceOnMinVent; }
            set
            {
                if ( _rhInfluenceOnMinVent != value )
                {
                    _rhInfluenceOnMinVent = value;
                    OnPropertyChanged("RhInfluenceOnMinVent");
                }
            }
        }
        
        /// <summary>
        /// HeadingText is an auto-property and raises no change event, so a view bound to it will
        /// not see later changes.
        /// </summary>
        public string HeadingText
        {
            get; set;
        }

        /// <summary>
        /// Fields start as null and false; nothing is set up here.
        /// </summary>
        public VentilationSettingsRhInfluenceViewModel()
        {
        }

        /// <summary>
        /// The null-conditional call skips raising when no handler is attached, and the event is
        /// read only once for that check and call.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
