/*
 * Models a two-scale zero-calibration screen that talks to the controller through
 * App.CommunicationManager. The constructor builds data elements for the value and calibrate
 * points of scale index 0 and index 1, plus the factory scale count, and gathers their addresses
 * into one subscription list. Subscribe registers Callback for that list only while the FACP
 * client reports a connection. Callback then fills the cached readings and raises change
 * notifications, while the Value and Calibrate setters write user input back. Unsubscribe must
 * receive the same list and callback to stop the updates.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;
using System;
using static System.BitConverter;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementFlockCalibrationData :
        BaseModel
    {
        #region Private Fields

        /// <summary>
        /// Cached scale readings. The Value setters update them and also send a write, while
        /// Callback assigns them directly so that a reading from the controller is not echoed back
        /// to it.
        /// </summary>
        private int _scale1Value;
        private int _scale2Value;
        /// <summary>
        /// Last reported scale count. It stays 0 until the NumberOf reading arrives.
        /// </summary>
        private uint _numberOfScales;
        private readonly IDataElement _scale1ValueDataElement;
        private readonly IDataElement _scale1CalibrateDataElement;
        private readonly IDataElement _scale2ValueDataElement;
        private readonly IDataElement _scale2CalibrateDataElement;
        private readonly IDataElement _scaleNumberOfDataElement;
        /// <summary>
        /// Shared by Subscribe and Unsubscribe so that both calls name exactly the same five
        /// addresses.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;

        #endregion


        #region Public Constructors

        public ManagementFlockCalibrationData()
        {
            #region Subscription Addresses
            _subscriptionAddresses = new List<IDataElementAddress>(1);
            #endregion

            #region Subscription Data Elements

            _scale1ValueDataElement = new DataElement(
                new DataElementAddress(
                    BirdWeigher.BirdScale.ScaleDevice.Value));
            // Both scales share one base address, and the third address segment carries the scale
            // index: 0 selects the first scale here and 1 the second below. Callback tells the two
            // scales apart only through this index.
            _scale1ValueDataElement.Address[2].Index = 0;
            _subscriptionAddresses
                .Add(_scale1ValueDataElement.Address);

            _scale1CalibrateDataElement = new DataElement(
                new DataElementAddress(
                    BirdWeigher.BirdScale.ScaleDevice.Calibrate));
            _scale1CalibrateDataElement.Address[2].Index = 0;
            _subscriptionAddresses
                .Add(_scale1CalibrateDataElement.Address);

            _scale2ValueDataElement = new DataElement(
                new DataElementAddress(
                    BirdWeigher.BirdScale.ScaleDevice.Value));
            _scale2ValueDataElement.Address[2].Index = 1;
            _subscriptionAddresses
                .Add(_scale2ValueDataElement.Address);

            _scale2CalibrateDataElement = new DataElement(
                new DataElementAddress(
                    BirdWeigher.BirdScale.ScaleDevice.Calibrate));
            _scale2CalibrateDataElement.Address[2].Index = 1;
            _subscriptionAddresses
                .Add(_scale2CalibrateDataElement.Address);

            // No index is set on this address. Callback matches it against the static
            // FactoryScale.NumberOf address.
            _scaleNumberOfDataElement = new DataElement(
                new DataElementAddress(
                    FactoryScale.NumberOf));
            _subscriptionAddresses
                .Add(_scaleNumberOfDataElement.Address);

            #endregion
        }

        #endregion


        #region Protected Event

        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);

        #endregion


        #region Event

        /// <summary>
        /// Raised on every NumberOf reading, even when the count has not changed.
        /// </summary>
        public event NumberOfChangedEventHandler NumberOfChanged;

        #endregion


        #region Public Properties

        public string Scale1ResourceText
        {
            get
            {
                return AppResources.Management_Flock_ZeroCalibration_Scale1;
            }
        }


        public string Scale2ResourceText
        {
            get
            {
                return AppResources.Management_Flock_ZeroCalibration_Scale2;
            }
        }


        public string CalibrateResourceText
        {
            get
            {
                return AppResources.Management_Flock_ZeroCalibration_Scale1Calibrate;
            }
        }


        public string ZeroCalibrationResourceText
        {
            get
            {
                // A literal rather than an AppResources entry, so this text is the same in every
                // language.
                return "Zero Calibration";
            }
        }


        public int Scale1Value
        {
            get
            {
                return _scale1Value;
            }


            // Equal values are skipped, so nothing is sent. The setter raises no PropertyChanged
            // itself, and only values coming in through Callback notify the view.
            set
            {
                if (value == _scale1Value)
                    return;

                _scale1Value = value;

                _scale1ValueDataElement.Value = GetBytes(value);
                App.CommunicationManager
                    .SetDataElement(_scale1ValueDataElement);
            }
        }


        public bool Scale1Calibrate
        {
            // The assigned value is never read. Every assignment, false included, sends true, so
            // this acts as a trigger for the zero calibration.
            set
            {
                _scale1CalibrateDataElement.Value = GetBytes(true);
                App.CommunicationManager
                    .SetDataElement(_scale1CalibrateDataElement);
            }
        }


        public int Scale2Value
        {
            get
            {
                return _scale2Value;
            }


            set
            {
                if (value == _scale2Value)
                    return;

                _scale2Value = value;

                _scale2ValueDataElement.Value = GetBytes(value);
                App.CommunicationManager
                    .SetDataElement(_scale2ValueDataElement);
            }
        }


        /// <summary>
        /// Set only from Callback, and only ever to true. Once a count above 1 arrives, it stays
        /// true for the lifetime of this instance.
        /// </summary>
        public bool Scale2Enabled { get; private set; }


        public bool Scale2Calibrate
        {
            set
            {
                _scale2CalibrateDataElement.Value = GetBytes(true);
                App.CommunicationManager
                    .SetDataElement(_scale2CalibrateDataElement);
            }
        }


        public uint NumberOfScales
        {
            get
            {
                return _numberOfScales;
            }
        }

        #endregion


        #region Public Methods

        public override async Task Subscribe()
        {
            try
            {
                // When the client is null or disconnected, the method returns without subscribing,
                // and no data arrives until Subscribe is called again. Exceptions are swallowed,
                // so callers cannot tell whether the subscription failed.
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


        /// <summary>
        /// Runs once per received data element. Elements are tested in order against scale 1, scale
        /// 2 and the scale count, and the first match returns. Calibrate readings match none of
        /// these tests and are dropped.
        /// </summary>
        protected override void Callback(IDataElement dataElement,
            bool first, bool last)
        {
            #region Guard Clauses

            // An empty payload is rejected here, before the BitConverter reads below. Elements
            // outside this house's addressing are rejected as well.
            if (
                (dataElement.Value == null) ||
                (dataElement.Value.Length == 0) ||
                !CheckHouseAddressing(dataElement)
            )
                return;

            #endregion

            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    _scale1ValueDataElement.Address,
                    false))
            {
                // Reads the first four bytes in the platform byte order. For example, 10 27 00 00
                // on a little-endian device gives 10000.
                _scale1Value = ToInt32(
                    dataElement.Value, 0);

                OnPropertyChanged(
                    nameof(Scale1Value));
                return;
            }

            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    _scale2ValueDataElement.Address,
                    false))
            {
                _scale2Value = ToInt32(
                    dataElement.Value, 0);

                OnPropertyChanged(
                    nameof(Scale2Value));
                return;
            }

            #region Factory Scale

            if (DataElementAddress.AreEqual(
                    dataElement.Address,
                    FactoryScale.NumberOf,
                    false))
            {
                _numberOfScales = ToUInt32(
                    dataElement.Value, 0);

                OnNumberOfChanged(
                    EventArgs.Empty);

                // A count of 0 or 1 leaves Scale2Enabled untouched. A count of 2 sets it to true
                // and notifies the view.
                if (_numberOfScales <= 1)
                    return;

                Scale2Enabled = true;

                OnPropertyChanged(
                    nameof(Scale2Enabled));
                return;
            }

            #endregion
        }


        /// <summary>
        /// Copying to a local is unnecessary here because ?.Invoke reads the delegate once, so a
        /// handler that detaches concurrently does not cause a null call.
        /// </summary>
        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

        #endregion
    }
}
