/*
 * Holds the RH influence settings for one page. It subscribes to seven controller addresses and
 * stores the sensor count and current influence as plain numbers. The two limits, the amount, the
 * maximum and the enabled flag are kept in DataUInt and DataBool wrappers bound to their
 * addresses. Callback decodes each received element into those fields, raising NumberOfChanged
 * when the sensor count arrives and refreshing RhInfluenceText when the actual time arrives. On
 * the last element of a batch it rebuilds the four setting texts, which show the stored values
 * only while the enabled flag is set.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsRhInfluenceData : BaseModel
    {
        /// <summary>
        /// Raised from Callback each time a sensor-count element is decoded, even when the count is
        /// unchanged. The arguments are empty, so listeners must read NumberOfRH themselves.
        /// </summary>
        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);
        public event VentilationSettingsRhInfluenceData.NumberOfChangedEventHandler NumberOfChanged;

        /// <summary>
        /// Filled once in the constructor with seven addresses; Subscribe and Unsubscribe both use
        /// it.
        /// </summary>
        private readonly List<IDataElementAddress> _subscriptionAddresses;
        /// <summary>
        /// Element objects for the two limits, used in the constructor to build the matching
        /// DataUInt wrappers.
        /// </summary>
        private readonly IDataElement _highControlLimitAddress;
        private readonly IDataElement _lowControlLimitAddress;

        private uint _numberOfRH;
        private uint _RhInfluence;

        /// <summary>
        /// Wrappers start at zero or false and receive values through SetValue in Callback. The
        /// page reads them through the matching properties.
        /// </summary>
        private DataUInt _highControlLimit;
        private DataUInt _lowControlLimit;
        private DataUInt _RhInfluenceAmount;
        private DataBool _RhInfluenceEnabled;
        private DataUInt _RhInfluenceMaximum;

        /// <summary>
        /// Display texts. Each setter raises PropertyChanged only when the new string differs, so
        /// repeated identical updates notify nothing.
        /// </summary>
        private string _rhInfluenceText;

        private string _lowControlLimitText;
        private string _amountOfInfluenceText;
        private string _maximumInfluenceText;
        private string _highControlLimitText;

        /// <summary>
        /// Copy of the enabled flag, set in Callback and exposed as a separate notifying property.
        /// </summary>
        private bool _rhInfluenceOnMinVent;

        public VentilationSettingsRhInfluenceData() : base()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(6);
            _subscriptionAddresses.Add(Addresses.House.FactoryRH.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluence.LimitHigh);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluence.LimitLow);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluenceEnabled);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluence.Amount);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluence.Maximum);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluence.TimeActual);

            // The limits are wrapped from DataElement objects, while the amount, maximum and
            // enabled wrappers are built from addresses directly.
            _highControlLimitAddress = new DataElement(Addresses.House.MVTRhInfluence.LimitHigh);
            _lowControlLimitAddress = new DataElement(Addresses.House.MVTRhInfluence.LimitLow);
            _RhInfluenceMaximum = new DataUInt(0, Addresses.House.MVTRhInfluence.Maximum, UnitType.Unitless);
            _highControlLimit = new DataUInt(0, _highControlLimitAddress, UnitType.Unitless);
            _lowControlLimit = new DataUInt(0, _lowControlLimitAddress, UnitType.Unitless);
            _RhInfluenceAmount = new DataUInt(0, Addresses.House.MVTRhInfluence.Amount, UnitType.Unitless);
            _RhInfluenceEnabled = new DataBool(false, Addresses.House.MVTRhInfluenceEnabled);
        }

        /// <summary>
        /// Indicate the number of RH sensors
        /// </summary>
        public uint NumberOfRH
        {
            get { return _numberOfRH; }
        }

        /// <summary>
        /// indicate the rhInfluence
        /// </summary>
        public uint RhInfluence
        {
            get { return _RhInfluence; }
        }

        public DataUInt HighControlLimit
        {
            get { return _highControlLimit; }
        }

        public DataUInt LowControlLimit
        {
            get { return _lowControlLimit; }
        }


        public DataUInt RhInfluenceAmount
        {
            get { return _RhInfluenceAmount; }
        }

        public DataBool RhInfluenceEnabled
        {
            get { return _RhInfluenceEnabled; }
        }

        public DataUInt RhInfluenceMaximum
        {
            get { return _RhInfluenceMaximum; }
        }

        /// <summary>
        /// Set straight from Callback whenever a TimeActual element arrives, not only at the end of
        /// a batch.
        /// </summary>
        public string RhInfluenceText
        {
            get { return _rhInfluenceText; }
            set
            {
                if (_rhInfluenceText != value)
                {
                    _rhInfluenceText = value;
                    OnPropertyChanged("RhInfluenceText");
                }
            }
        }

        public string LowControlLimitText
        {
            get { return _lowControlLimitText; }
            set
            {
                if (_lowControlLimitText != value)
                {
                    _lowControlLimitText = value;
                    OnPropertyChanged("LowControlLimitText");
                }
            }
        }

        public string AmountOfInfluenceText
        {
            get { return _amountOfInfluenceText; }
            set
            {
                if (_amountOfInfluenceText != value)
                {
                    _amountOfInfluenceText = value;
                    OnPropertyChanged("AmountOfInfluenceText");
                }
            }
        }

        public string MaximumInfluenceText
        {
            get { return _maximumInfluenceText; }
            set
            {
                if (_maximumInfluenceText != value)
                {
                    _maximumInfluenceText = value;
                    OnPropertyChanged("MaximumInfluenceText");
                }
            }
        }

        public string HighControlLimitText
        {
            get { return _highControlLimitText; }
            set
            {
                if (_highControlLimitText != value)
                {
                    _highControlLimitText = value;
                    OnPropertyChanged("HighControlLimitText");
                }
            }
        }

        public bool RhInfluenceOnMinVent
        {
            get => _rhInfluenceOnMinVent;
            set
            {
                if (_rhInfluenceOnMinVent != value)
                {
                    _rhInfluenceOnMinVent = value;
                    OnPropertyChanged("RhInfluenceOnMinVent");
                }
            }
        }

        /// <summary>
        /// Forwards both accessors to the base property, so the value is the same whether it is
        /// read through this type or through BaseModel.
        /// </summary>
        public new string HeadingText { set { base.HeadingText = value; } get { return base.HeadingText; } }

        /// <summary>
        /// Subscribe to the rhinfluence addresses
        /// </summary>
        /// <returns></returns>
        public async override Task Subscribe()
        {
            try
            {
                // Returns without subscribing when there is no connected client. Any exception
                // from the manager is discarded.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unsubscribe to the rhinfluence addresses
        /// </summary>
        public async override Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Update the rhinfluence screen
        /// </summary>
        public void UpdateVentilationSettingsRhInfluenceUI()
        {
            // While the flag is set, the texts come from each wrapper's ToString. Otherwise all
            // four show the fixed text "(Disabled)" and the stored values stay untouched, so they
            // reappear on the next update after the flag is set again.
            if (RhInfluenceEnabled.GetValue())
            {
                AmountOfInfluenceText = RhInfluenceAmount.ToString();
                HighControlLimitText = HighControlLimit.ToString();
                LowControlLimitText = LowControlLimit.ToString();
                MaximumInfluenceText = RhInfluenceMaximum.ToString();
            }
            else
            {
                AmountOfInfluenceText = "(Disabled)";
                HighControlLimitText = "(Disabled)";
                LowControlLimitText = "(Disabled)";
                MaximumInfluenceText = "(Disabled)";
            }
        }

        /// <summary>
        /// Update the RhInfluence screen
        /// </summary>
        /// <param name="dataElement"></param>
        /// <param name="firstItem"></param>
        /// <param name="lastItem"></param>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Elements with a null or empty value, or that fail CheckHouseAddressing, are ignored,
            // but the lastItem step below still runs for them. Nothing in this method catches
            // exceptions, and ToUInt32 throws on values shorter than four bytes.
            if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
            {
                IDataElementAddress address = dataElement.Address;
                //Update NumberOf
                if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryRH.NumberOf))
                {
                    // Stored and announced through the event, but not shown by
                    // UpdateVentilationSettingsRhInfluenceUI.
                    _numberOfRH = BitConverter.ToUInt32(dataElement.Value, 0);
                    OnNumberOfChanged(EventArgs.Empty);
                }
                //Update RhInfluence
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVTRhInfluence.TimeActual))
                {
                    _RhInfluence = BitConverter.ToUInt32(dataElement.Value, 0);
                    RhInfluenceText = RhInfluence.ToString();
                }
                //Update HighControlLimit
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVTRhInfluence.LimitHigh))
                {
                    // Limit, amount and maximum values only update the wrappers. Their texts
                    // change when UpdateVentilationSettingsRhInfluenceUI runs on the last item.
                    _highControlLimit.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
                //Update LowControlLimit
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVTRhInfluence.LimitLow))
                {
                    _lowControlLimit.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
                //Update RhInfluenceEnabled
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVTRhInfluenceEnabled))
                {
                    // ToBoolean reads byte 0, and any nonzero byte gives true.
                    // RhInfluenceOnMinVent is set to the same flag at once, while the four texts
                    // wait for the last item.
                    _RhInfluenceEnabled.SetValue((BitConverter.ToBoolean(dataElement.Value, 0)));
                    RhInfluenceOnMinVent = RhInfluenceEnabled.GetValue();
                }
                //Update RhInfluenceAmount
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVTRhInfluence.Amount))
                {
                    _RhInfluenceAmount.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
                //Update RhInfluenceMaximum
                else if (DataElementAddress.AreEqual(address, Addresses.House.MVTRhInfluence.Maximum))
                {
                    _RhInfluenceMaximum.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
            }

            //Update page
            if (lastItem)
            {
                // Runs once per batch on the thread that calls Callback, so the text setters raise
                // PropertyChanged from that thread.
                UpdateVentilationSettingsRhInfluenceUI();
            }
        }

        protected virtual void OnNumberOfChanged(EventArgs e)
        {
            // Does nothing when there are no listeners; this object is passed as the sender.
            NumberOfChanged?.Invoke(this, e);
        }
    }
}
