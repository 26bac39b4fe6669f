/*
 * Keeps the bird weigher's flock number, setup day and setup date in step with the controller, and
 * reports how many bird scales exist. Subscribe registers Callback for the subscribed addresses
 * while the FACP client is connected. Callback decodes each incoming value into a backing field
 * and raises PropertyChanged, or NumberOfChanged for the scale count. Setting SetupDay,
 * FlockNumber or SetupDate encodes the value into a reused data element and sends it through
 * App.CommunicationManager. Because incoming values bypass the setters, they are never sent back.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementFlockInfoData : BaseModel
    {
        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised from Callback right after NumberOfBirdScales changes, always with
        /// EventArgs.Empty.
        /// </summary>
        public event NumberOfChangedEventHandler NumberOfChanged;

        #region Private

        /// <summary>
        /// Used with the invariant culture, so month names stay English on any device locale and
        /// the day has no leading zero.
        /// </summary>
        private const string DateFormatter = "d MMM yyyy";

        private int _setupDay;

        private uint _flockNumber;

        private DateTime _setupDate;

        /// <summary>
        /// Each writable address gets one data element, built once and reused for every write; only
        /// its Value changes.
        /// </summary>
        private readonly IDataElement _setupDayDataElement;

        private readonly IDataElement _flockNumberDataElement;

        private readonly IDataElement _setupDateDataElement;

        /// <summary>
        /// The same list goes to Subscribe and Unsubscribe, so both calls name the same
        /// registration.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        #endregion

        public ManagementFlockInfoData()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(3)
            {
                FactoryScale.NumberOf,
                BirdWeigher.SetupDay,
                BirdWeigher.FlockNumber,
                BirdWeigher.TimeStamp.Date
            };

            _setupDayDataElement = new DataElement(new DataElementAddress(BirdWeigher.SetupDay));
            _flockNumberDataElement = new DataElement(new DataElementAddress(BirdWeigher.FlockNumber));
            _setupDateDataElement = new DataElement(new DataElementAddress(BirdWeigher.TimeStamp.Date));
        }
        
        public string FlockNumberResourceText => AppResources.Management_Flock_Info_FlockNumber;

        public string SetupDayResourceText => AppResources.Management_Flock_Info_SetupDay;

        public string SetupDateResourceText => AppResources.Management_Flock_Info_SetupDate;

        public string SetupResourceText => AppResources.Management_Flock_Info_Setup;
        public string DeliverResourceText => AppResources.Management_Flock_Info_Deliver;

        public uint NumberOfBirdScales { get; private set; }

        public int SetupDay
        {
            get => _setupDay;
            set
            {
                // Setting an equal value returns early and sends nothing.
                if (value == _setupDay)
                {
                    return;
                }

                _setupDay = value;
                // BitConverter yields four bytes in machine byte order, the same layout Callback
                // reads back with ToInt32.
                _setupDayDataElement.Value = BitConverter.GetBytes(value);
                App.CommunicationManager.SetDataElement(_setupDayDataElement);
            }
        }

        public string SetupWeek
        {
            get
            {
                // If DaysPerWeek is 7, a setup day of 38 gives 5 weeks and 3 days, shown as "( 5.3
                // )".
                int weeks = this._setupDay / Constants.DaysPerWeek;
                int days = this._setupDay % Constants.DaysPerWeek;
                
                return "( " + weeks.ToString() + "." + days.ToString() + " )";
            }
        }

        public uint FlockNumber
        {
            get => _flockNumber;
            set
            {
                if (value == _flockNumber)
                {
                    return;
                }

                _flockNumber = value;
                _flockNumberDataElement.Value = BitConverter.GetBytes(value);
                App.CommunicationManager.SetDataElement(_flockNumberDataElement);
            }
        }

        public DateTime SetupDate
        {
            get => _setupDate;
            set
            {
                if (value == _setupDate)
                {
                    return;
                }

                _setupDate = value;
                // The date is converted to the controller's representation first; Callback
                // reverses this with ConvertDateToUI.
                _setupDateDataElement.Value = BitConverter.GetBytes(UnitConverter.ConvertDateToSystem(value));
                App.CommunicationManager.SetDataElement(_setupDateDataElement);
            }
        }

        public string SetupDateText => SetupDate.ToString(DateFormatter, CultureInfo.InvariantCulture);

        public override async Task Subscribe()
        {
            try
            {
                // Nothing is registered while disconnected, and any exception is swallowed, so a
                // failed call leaves the model silently without updates.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public override async Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
        
        protected override void Callback(IDataElement dataElement, bool first, bool last)
        {
            // Empty values and values rejected by CheckHouseAddressing are dropped before any
            // decoding.
            if (dataElement.Value == null || dataElement.Value.Length <= 0 || !CheckHouseAddressing(dataElement))
            {
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, FactoryScale.NumberOf))
            {
                NumberOfBirdScales = BitConverter.ToUInt32(dataElement.Value, 0);
                OnNumberOfChanged(EventArgs.Empty);
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.SetupDay))
            {
                // Writes the field rather than the property so the setter does not resend the
                // value, and also notifies SetupWeek because it is derived from the same day.
                _setupDay = BitConverter.ToInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(SetupDay));
                OnPropertyChanged(nameof(SetupWeek));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.FlockNumber))
            {
                _flockNumber = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(FlockNumber));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.TimeStamp.Date))
            {
                // Only SetupDateText is notified here, not SetupDate.
                _setupDate = UnitConverter.ConvertDateToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                OnPropertyChanged(nameof(SetupDateText));
            }
        }

        /// <summary>
        /// Subclasses may override to change how NumberOfChanged is raised.
        /// </summary>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

    }
}
