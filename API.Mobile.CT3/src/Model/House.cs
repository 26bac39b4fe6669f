/*
 * Holds one house's name, address, type and connection state as a bindable model that can be read
 * from JSON. Setters raise PropertyChanged for bound values, and FullHouseName is rebuilt on each
 * read from Type, Name and Number. Houses made by the parameterless or JSON constructor listen to
 * the app-wide gateway model's HouseChanged event and mark themselves current when they are the
 * new house. Update copies changed fields from another House through the setters.
 */
using System;
using System.ComponentModel;
using LanriLin.Communication.Facp;
using Xamarin.Forms;
using Newtonsoft.Json;
using API.Mobile.CT3;

namespace API.Mobile.CT3.Model
{
    public class House : INotifyPropertyChanged
    {
        string _name;
        int _number;

        private bool _isConnected;
        private bool _isCurrent;
        public event PropertyChangedEventHandler PropertyChanged;

        public House()
        {
            App.GatewayModel.HouseChanged += GatewayModel_HouseChanged;
        }

        /// <summary>
        /// Newtonsoft matches these parameter names to JSON property names; ProgramType and
        /// ApplRevisionNr are not taken here and keep their defaults.
        /// </summary>
        [JsonConstructor]
        public House(HouseType Type, string Name, int Number, string IP, bool IsDefault, ushort Index, bool IsConnected)
        {
            this.Type = Type;
            this.Name = Name;
            this.Number = Number;
            this.IP = IP;
            this.IsDefault = IsDefault;
            this.Index = Index;
            this.IsConnected = IsConnected;
            App.GatewayModel.HouseChanged += GatewayModel_HouseChanged;
        }

        /// <summary>
        /// House defines no == operator, so this is a reference check: only the exact instance
        /// passed as NewHouse becomes current, and every other subscribed house is set to false.
        /// </summary>
        private void GatewayModel_HouseChanged(object sender, HouseChangedEventArgs e)
        {

            IsCurrentHouse = (e.NewHouse == this);
        }

        /// <summary>
        /// Unlike the other constructors this one does not subscribe to HouseChanged, so
        /// IsCurrentHouse changes only when set directly.
        /// </summary>
        public House(Gateway  Gateway)
        {
            this.Gateway = Gateway;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Only FullHouseName is raised, not Name, so a binding to Name alone is not
                // refreshed by this setter.
                OnPropertyChanged("FullHouseName");

            }
        }
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
                OnPropertyChanged("FullHouseName");
            }
        }
        [JsonIgnore]
        public bool IsCurrentHouse
        {
            get
            {
                return _isCurrent;
            }

            set
            {
                // Raising only on a real change means a house switch notifies just the two houses
                // whose flag flips.
                if (_isCurrent != value)
                {
                    _isCurrent = value;
                    OnPropertyChanged("IsCurrentHouse");
                }
            }
        }
        public bool IsDefault { get; set; }

        public string IP { get; set; }
        public HouseType Type { get; set; }

        public ProgramType ProgramType { get; set; }

        public uint ApplRevisionNr { get; set; }

        public int Index { get; set; }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
            set
            {
                _isConnected = value;
                // IsNotConnected reads the same field, so both names are raised to refresh
                // bindings to either one.
                OnPropertyChanged("IsConnected");
                OnPropertyChanged("IsNotConnected");
            }
        }

        public bool IsNotConnected
        {
            get
            {
                return !_isConnected;
            }
        }
        public string FullHouseName
        {
            get
            {
                // For example a CT3 house named Home with Number 3 reads "Home 3"; other types
                // ignore Number.
                if (Type == HouseType.CT3)
                    return Name + " " + Number.ToString();
                else
                    return Name;
            }

        }
        [JsonIgnore]
        public Gateway Gateway { get; set; }

        /// <summary>
        /// Returns true if Name, Number, IP, Type or IsConnected differed; IsDefault, Index and the
        /// other fields are left as they are. If only IP differs the result is true but no
        /// PropertyChanged is raised, since IP is a plain auto-property.
        /// </summary>
        public bool Update(House otherHouse)
        {
            bool isUpdated = false;
            if(this.Name != otherHouse.Name)
            {
                this.Name = otherHouse.Name;
                isUpdated = true;
            }
            if (this.Number != otherHouse.Number)
            {
                this.Number = otherHouse.Number;
                isUpdated = true;
            }
            if (this.IP != otherHouse.IP)
            {
                this.IP = otherHouse.IP;
                isUpdated = true;
            }
            if (this.Type != otherHouse.Type)
            {
                this.Type = otherHouse.Type;
                isUpdated = true;
            }
            if (this.IsConnected != otherHouse.IsConnected)
            {
                this.IsConnected = otherHouse.IsConnected;
                isUpdated = true;
            }
            return isUpdated;
        }


        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
