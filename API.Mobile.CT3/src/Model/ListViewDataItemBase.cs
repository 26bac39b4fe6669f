/*
 * Serves as the bindable base for list rows that show one data element's value under a label. Each
 * row keeps the address its value comes from and an optional address that governs whether it is
 * enabled. Subclasses decide how an incoming element changes Value or Visible, report through
 * their bool result whether anything changed, and supply their own popup.
 */
using LanriLin.Communication.Facp;
using System.ComponentModel;
using System.Xml.Serialization;

namespace API.Mobile.CT3.Model
{
    public abstract class ListViewDataItemBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Fields are set directly, so construction raises no PropertyChanged; EnabledAddress is
        /// null when omitted and Visible starts false.
        /// </summary>
        public ListViewDataItemBase(string Label, object Value, IDataElementAddress ValueAddress, IDataElementAddress EnabledAddress = null)
        {
            _Label = Label;
            _Value = Value;
            _ValueAddress = ValueAddress;
            _EnabledAddress = EnabledAddress;
        }

        public abstract bool UpdateValue(IDataElement element);
        public abstract bool UpdateVisibility(IDataElement element);
        private string _Label;
        public event PropertyChangedEventHandler PropertyChanged;

        private object _Value;

        private IDataElementAddress _ValueAddress;
        private IDataElementAddress _EnabledAddress;
        private bool _Visible;

        public virtual bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                if (value != _Visible)
                {
                    _Visible = value;
                    OnPropertyChanged("Visible");
                }
            }
        }


        public virtual string Label
        {
            get
            {
                return _Label;
            }
            set
            {
                if (value != _Label)
                {
                    _Label = value;
                    OnPropertyChanged("Label");
                }
            }
        }

        /// <summary>
        /// Returns an empty string unless a subclass overrides it, and never raises a change
        /// notification.
        /// </summary>
        public virtual string Unit
        {
            get
            {
                return "";
            }
        }

        public IDataElementAddress ValueAddress
        {
            get
            {
                return _ValueAddress;
            }
        }

        public IDataElementAddress EnabledAddress
        {
            get
            {
                return _EnabledAddress;
            }
        }

        public abstract void ShowPopup();

        public virtual object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Value is an object, so != compares references: two separately boxed equal
                // numbers, such as 5 and 5, count as different and raise Value again.
                if (value != _Value)
                {
                    _Value = value;
                    OnPropertyChanged("Value");
                }
            }
        }
        /// <summary>
        /// The ?. call skips raising when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
