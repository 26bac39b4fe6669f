/*
 * Backs the flock setup editor. Device values for setup day, flock number, setup date and initial
 * weight are mirrored into Temp properties that the UI edits, while the real properties send a
 * value to the controller when set. Subscribe registers Callback while connected; Callback decodes
 * each value into its backing field, copies it to the matching Temp property and raises
 * PropertyChanged for the Temp name. The current age day also overwrites the setup day, so
 * TempSetupDay shows whichever of the two arrived last. Agreed sends a separate confirmation flag,
 * and UpdateProperty lets callers raise notifications for the plain Temp auto-properties.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementFlockSetupData : BaseModel
    {
        #region Private

        private int _setupDay;

        private uint _flockNumber;

        private DateTime _setupDate;

        private double _initialWeight;

        private readonly IDataElement _setupDayDataElement;

        private readonly IDataElement _flockNumberDataElement;

        private readonly IDataElement _setupDateDataElement;

        private readonly IDataElement _initialWeightDataElement;

        /// <summary>
        /// Shared by Subscribe and Unsubscribe so both name the same five addresses; AgeDayNumber
        /// is only read, never written.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        #endregion

        public ManagementFlockSetupData()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(5)
            {
                BirdWeigher.SetupDay,
                BirdWeigher.FlockNumber,
                BirdWeigher.TimeStamp.Date,
                BirdWeigher.InitialWeight,
                AgeDay.AgeDayNumber
                
            };

            _setupDayDataElement = new DataElement(new DataElementAddress(BirdWeigher.SetupDay));
            _flockNumberDataElement = new DataElement(new DataElementAddress(BirdWeigher.FlockNumber));
            _setupDateDataElement = new DataElement(new DataElementAddress(BirdWeigher.TimeStamp.Date));
            _initialWeightDataElement = new DataElement(new DataElementAddress(BirdWeigher.InitialWeight));
        }

        public string SetupDayResourceText => AppResources.Management_Flock_Setup_SetupDay;

        public string FlockNumberResourceText => AppResources.Management_Flock_Setup_FlockNumber;

        public string SetupDateResourceText => AppResources.Management_Flock_Setup_SetupDate;

        public string AgreeResourceText => AppResources.Management_Flock_Setup_Agreed;

        public string CancelResourceText => AppResources.Management_Flock_Setup_Cancel;

        public string InitialWeightResourceText => AppResources.Management_Flock_Setup_InitialWeight;

        public void Agreed()
        {
            // Builds a fresh element each time carrying a single true byte, rather than reusing a
            // field like the other writes.
            var dataElement = new DataElement(BirdWeigher.SetupAgreed, BitConverter.GetBytes(true));
            App.CommunicationManager.SetDataElement(dataElement);            
        }

        /// <summary>
        /// Holds the last age day received from the controller; only Callback sets it.
        /// </summary>
        public int ActualDay { get; private set; }

        /// <summary>
        /// Editable copy shown in the UI; it raises no change notification itself, so callers use
        /// UpdateProperty after editing it.
        /// </summary>
        public int TempSetupDay { get; set; }

        public int SetupDay
        {
            get => _setupDay;
            set
            {
                // Unlike the other setters there is no equality check, so every assignment sends
                // the value, even an unchanged one.
                _setupDay = value;
                _setupDayDataElement.Value = BitConverter.GetBytes(value);
                App.CommunicationManager.SetDataElement(_setupDayDataElement);
            }
        }

        public string SetupWeek
        {
            get
            {
                // Reads TempSetupDay, so the week text follows unsaved edits once SetupWeek is
                // notified; with DaysPerWeek 7, day 15 gives "( 2.1 )".
                int weeks = this.TempSetupDay / Constants.DaysPerWeek;
                int days = this.TempSetupDay % Constants.DaysPerWeek;

                return "( " + weeks.ToString() + "." + days.ToString() + " )";
            }
        }

        public uint TempFlockNumber { get; set; }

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

        public DateTime TempSetupDate { get; set; }

        /// <summary>
        /// Write-only; reading the setup date goes through TempSetupDate.
        /// </summary>
        public DateTime SetupDate
        {
            set
            {
                if (value == _setupDate)
                {
                    return;
                }
                
                _setupDate = value;
                _setupDateDataElement.Value = BitConverter.GetBytes(UnitConverter.ConvertDateToSystem(value));
                App.CommunicationManager.SetDataElement(_setupDateDataElement);
            }
        }

        public double TempInitialWeight { get; set; }


        public double InitialWeight
        {
            get => _initialWeight;

            set
            {
                // Treats values that differ by less than double.Epsilon as equal and sends nothing
                // for them.
                if (Math.Abs(value - _initialWeight) < double.Epsilon)
                {
                    return; 
                }

                // The weight is converted to the controller's unit first; Callback converts back
                // with ConvertWeightToUI.
                _initialWeightDataElement.Value = BitConverter.GetBytes(UnitConverter.ConvertWeightToSystem(value));
                App.CommunicationManager.SetDataElement(_initialWeightDataElement);
            }
           
        }

        public override async Task Subscribe()
        {
            try
            {
                // A disconnected client or any exception leaves the model unsubscribed without
                // reporting it.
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
            // Null or empty values and values rejected by CheckHouseAddressing are ignored.
            if (dataElement.Value == null || dataElement.Value.Length <= 0 || !CheckHouseAddressing(dataElement))
            {
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.SetupDay))
            {
                // The backing field is written directly so the setter does not echo the value to
                // the controller, then the Temp copy is reset to the device value, replacing any
                // unsaved edit.
                _setupDay = BitConverter.ToInt32(dataElement.Value, 0);
                TempSetupDay = _setupDay;
                OnPropertyChanged(nameof(TempSetupDay));
                OnPropertyChanged(nameof(SetupWeek));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.FlockNumber))
            {
                _flockNumber = BitConverter.ToUInt32(dataElement.Value, 0);
                TempFlockNumber = _flockNumber;
                OnPropertyChanged(nameof(TempFlockNumber));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.TimeStamp.Date))
            {
                _setupDate = UnitConverter.ConvertDateToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                TempSetupDate = _setupDate;
                OnPropertyChanged(nameof(TempSetupDate));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, AgeDay.AgeDayNumber))
            {
                // The age day replaces both the setup day and its editable copy, so an unsaved
                // setup-day edit is lost when this arrives.
                ActualDay = BitConverter.ToInt32(dataElement.Value, 0);
                _setupDay = ActualDay;
                TempSetupDay = _setupDay;
                OnPropertyChanged(nameof(TempSetupDay));
                OnPropertyChanged(nameof(SetupWeek));
                return;
            }

            if (DataElementAddress.AreEqual(dataElement.Address, BirdWeigher.InitialWeight))
            {
                // The raw value is read as an unsigned 32-bit integer before conversion to the UI
                // unit.
                _initialWeight = UnitConverter.ConvertWeightToUI(BitConverter.ToUInt32(dataElement.Value, 0));
                TempInitialWeight = _initialWeight;
                OnPropertyChanged(nameof(TempInitialWeight));
                OnPropertyChanged(nameof(SetupWeek));
            }
        }

        /// <summary>
        /// Needed because the Temp auto-properties raise no PropertyChanged of their own.
        /// </summary>
        public void UpdateProperty(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
