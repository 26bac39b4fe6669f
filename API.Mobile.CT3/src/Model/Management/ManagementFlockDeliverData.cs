/*
 * Models a delivery screen. It subscribes to the age day number, the bird-scale weight, the
 * deliver day and the deliver weight, and it writes the user's deliver day and weight back to the
 * controller. Callback caches the age and the scale weight from their payloads. When deliver-day
 * or deliver-weight elements arrive, it prefills those fields from the cached age and weight, so
 * the age and weight readings must land first. Weights are converted with UnitConverter:
 * ConvertWeightToUI on the way in and ConvertWeightToSystem on the way out. Agreed sends a one-off
 * confirmation flag, and the Deliver*Changed methods let the view push its own entries.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;
using System;
using static System.BitConverter;
using System.Collections.Generic;
using static System.Math;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementFlockDeliverData :
        BaseModel
    {
        #region Private Fields

        private int _deliverDay;
        private double _deliverWeight;
        private readonly IDataElement _deliverAgeDayNumberDataElement;
        private readonly IDataElement _deliverBirdScaleWeightDataElement;
        private readonly IDataElement _deliverDayDataElement;
        private readonly IDataElement _deliverWeightDataElement;
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        #endregion


        #region Public Constructor

        public ManagementFlockDeliverData()
        {
            #region Subscription Addresses
            // These are the shared static addresses themselves, not the addresses of the data
            // elements below, and Callback matches incoming elements against them.
            _subscriptionAddresses = new List<IDataElementAddress>(4)
            {
                Addresses.House.AgeDay.AgeDayNumber,
                Addresses.House.BirdWeigher.BirdWeight,
                Addresses.House.BirdWeigher.DeliverDay,
                Addresses.House.BirdWeigher.DeliverWeight
            };
            #endregion

            #region Subscription Data Elements

            _deliverAgeDayNumberDataElement = new DataElement(
                new DataElementAddress(
                    Addresses.House.AgeDay.AgeDayNumber));

            _deliverBirdScaleWeightDataElement = new DataElement(
                new DataElementAddress(
                    Addresses.House.BirdWeigher.BirdWeight));

            _deliverDayDataElement = new DataElement(
                new DataElementAddress(
                    Addresses.House.BirdWeigher.DeliverDay));

            _deliverWeightDataElement = new DataElement(
                new DataElementAddress(
                    Addresses.House.BirdWeigher.DeliverWeight));

            #endregion
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Builds a fresh element on each call carrying true, so every call sends the confirmation
        /// again.
        /// </summary>
        public void Agreed()
        {
            #region Data Element

            DataElement dataElement = new DataElement(
                Addresses.House.BirdWeigher.DeliveredAgreed,
                GetBytes(true));

            #endregion

            App.CommunicationManager.SetDataElement(dataElement);
        }


        #endregion


        #region Public Properties

        public string DeliverDayResourceText
        {
            get
            {
                return AppResources.Management_Flock_Deliver_DeliverDay;
            }
        }


        public string DeliverWeightResourceText
        {
            get
            {
                return AppResources.Management_Flock_Deliver_DeliverWeight;
            }
        }


        public string AgreeResourceText
        {
            get
            {
                return AppResources.Management_Flock_Deliver_Agreed;
            }
        }


        public string CancelResourceText
        {
            get
            {
                return AppResources.Management_Flock_Deliver_Cancel;
            }
        }


        /// <summary>
        /// Plain auto-property with no notification. Callback sets it silently, and
        /// DeliverAgeDayNumberChanged raises the notifications for it.
        /// </summary>
        public int DeliverAgeDayNumber
        {
            get;
            set;
        }


        public double DeliverBirdScaleWeight
        {
            get;
            set;
        }


        public int DeliverDay
        {
            get
            {
                return _deliverDay;
            }


            // A value of 0 is ignored and never written. Any other value is sent, even when it
            // equals the current one, because the setter has no equality check.
            set
            {
                if (value == 0)
                    return;

                _deliverDay = value;

                _deliverDayDataElement.Value = GetBytes(value);
                App.CommunicationManager
                    .SetDataElement(_deliverDayDataElement)
                    .ConfigureAwait(false);
            }
        }


        public string DeliverWeek
        {
            get
            {
                // Splits the age into weeks and remaining days by integer division. If DaysPerWeek
                // is 7, an age of 38 gives ( 5.3 ).
                int week = DeliverAgeDayNumber / Constants.DaysPerWeek;
                int day = DeliverAgeDayNumber % Constants.DaysPerWeek;
                return "( " + week + "." + day + " )";
            }
        }


        public double DeliverWeight
        {
            get
            {
                return _deliverWeight;
            }


            set
            {
                // Comparing against double.Epsilon amounts to an exact-equality check, so any real
                // change is sent. The comparison is made in UI units, and conversion to system
                // units happens only for the write.
                if (Abs(value - _deliverWeight) <= double.Epsilon)
                    return;

                _deliverWeight = value;

                _deliverWeightDataElement.Value = GetBytes(
                    UnitConverter.ConvertWeightToSystem(value));
                App.CommunicationManager
                    .SetDataElement(_deliverWeightDataElement);
            }
        }


        #endregion


        #region Public Methods

        public override async Task Subscribe()
        {
            try
            {
                if ((App.FACPClient?.IsConnected ?? false) != true)
                    return;

                await App.CommunicationManager
                    .Subscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception)
            {
            }
        }


        public override async Task Unsubscribe()
        {
            try
            {
                if ((App.FACPClient?.IsConnected ?? false) != true)
                    return;

                await App.CommunicationManager
                    .Unsubscribe(_subscriptionAddresses, Callback);
            }
            catch (Exception)
            {
            }
        }

        #endregion


        #region Protected Methods

        /// <summary>
        /// Runs once per received element. The first matching address wins and returns, so each
        /// element updates exactly one field.
        /// </summary>
        protected override void Callback(
            IDataElement dataElement,
            bool first, bool last)
        {
            #region Guard Clauses

            if (
                (dataElement.Value == null) ||
                (dataElement.Value.Length == 0) ||
                !CheckHouseAddressing(dataElement)
            )
                return;

            #endregion

            #region Common Data

            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    Addresses.House.AgeDay.AgeDayNumber,
                    false))
            {
                // No PropertyChanged is raised here. DeliverWeek only refreshes in the view when
                // the DeliverDay element later arrives or when DeliverAgeDayNumberChanged is
                // called.
                DeliverAgeDayNumber = ToInt32(
                    dataElement.Value, 0);
                return;
            }


            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    Addresses.House.BirdWeigher.BirdWeight,
                    false))
            {
                // The payload is read as an unsigned 32-bit value in system units and then
                // converted to UI units before it is cached.
                DeliverBirdScaleWeight = UnitConverter.ConvertWeightToUI(
                    ToUInt32(dataElement.Value, 0));

                OnPropertyChanged(
                    nameof(DeliverBirdScaleWeight));
                return;
            }

            #endregion

            #region Deliver Data

            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    Addresses.House.BirdWeigher.DeliverDay,
                    false))
            {
                // The payload is not read. The day is prefilled from the cached age, which is 0 if
                // no age reading has arrived yet. Assigning the field skips the setter, so nothing
                // is written back.
                _deliverDay = DeliverAgeDayNumber;

                OnPropertyChanged(
                    nameof(DeliverDay));
                OnPropertyChanged(
                    nameof(DeliverWeek));
                return;
            }


            // The payload is ignored; the delivery weight is prefilled from the last received
            // bird-scale weight, so its value depends on BirdWeight arriving first.
            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    Addresses.House.BirdWeigher.DeliverWeight,
                    false))
            {
                _deliverWeight = DeliverBirdScaleWeight;

                OnPropertyChanged(
                    nameof(DeliverWeight));
            }

            #endregion
        }


        /// <summary>
        /// Entry point for a day typed in the view. It updates the cached age and refreshes
        /// DeliverWeek, but unlike the DeliverDay setter it sends nothing to the controller.
        /// </summary>
        public void DeliverAgeDayNumberChanged(int entryDay)
        {
            DeliverAgeDayNumber = entryDay;

            OnPropertyChanged(
                nameof(DeliverAgeDayNumber));
            OnPropertyChanged(
                nameof(DeliverWeek));
        }


        /// <summary>
        /// Stores a weight entered in the view, in UI units. A later DeliverWeight element copies
        /// this value into DeliverWeight.
        /// </summary>
        public void DeliverBirdScaleWeightChanged(double entryWeight)
        {
            DeliverBirdScaleWeight = entryWeight;

            OnPropertyChanged(
                nameof(DeliverBirdScaleWeight));
        }

        #endregion
    }
}
