/*
 * Keeps a local copy of the house cooling limits read from the controller and copies each value
 * into a bound table view model. The constructor builds the address list and the typed data
 * holders. Subscribe registers Callback for those addresses while the client is connected, and
 * Unsubscribe removes it. Callback decodes each incoming element's bytes according to its address,
 * stores the result in a field, and copies a formatted string or flag into
 * VentilationSettingsCoolTableData. NumberOfChanged is raised only when the cooling-output count
 * arrives, and every exception is swallowed, so a failing element is dropped without notice.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsCoolData : BaseModel
    {
        /// <summary>
        /// Subscribe and Unsubscribe both pass this same list, so both calls cover the same eight
        /// addresses added in AddAddresses.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        private DataUInt _disableAboveRH;
        private bool _blockedByRH;
        private bool _rhInstalled;
        private DataUInt _allowFrom;
        private DataUInt _allowTo;
        private bool _blockedByTime;
        private DataDouble _notAllowedBelow;
        /// <summary>
        /// -1 means no count has been received yet. Only an update for the FactoryCool.NumberOf
        /// address replaces it.
        /// </summary>
        private int _numberOfCool = -1;

        // event
        public event NumberOfChangedEventHandler NumberOfChanged;

        public VentilationSettingsCoolViewModel VentilationSettingsCoolTableData
        {
            get;
            set;
        }

        public VentilationSettingsCoolData()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(7);

            // Placeholder values are shown until controller data arrives. Each branch in Callback
            // then overwrites one property of this view model.
            VentilationSettingsCoolTableData = new VentilationSettingsCoolViewModel("0", "0:00", "0:00", false, "32.0", false, false);

            // AddAddresses replaces the list created above with a new one, so the earlier
            // allocation is not kept.
            AddAddresses();

            // Each data holder starts at zero and is tied to the address it mirrors. Callback
            // later sets its value from the received bytes.
            _disableAboveRH = new DataUInt(0, Valroza.CT3.UI.Application.Model.Addresses.House.Humidistat.DisableAboveRH, UnitType.Unitless);
            _notAllowedBelow = new DataDouble(0, Valroza.CT3.UI.Application.Model.Addresses.House.Cool.AbsMinTemp.MinimumTemperature, UnitType.TemperatureUnit, false);
            _allowFrom = new DataUInt(0, Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.Start, UnitType.Unitless);
            _allowTo = new DataUInt(0, Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.End, UnitType.Unitless);
        }

        private void AddAddresses()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(7);

            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCool.NumberOf);

            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Humidistat.DisableAboveRH);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Humidistat.Status);

            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryRH.NumberOf);

            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.Start);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.End);
            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.Status);

            _subscriptionAddresses.Add(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.AbsMinTemp.MinimumTemperature);
        }

        public DataUInt CoolOutputsDisabledAboveRH
        {
            get => _disableAboveRH;
        }

        public int NumberOfCool => _numberOfCool;

        public bool CoolOutputsDisabledAboveRHBlocked
        {
            get => _blockedByRH;
        }

        public bool RHInstalled
        {
            get => _rhInstalled;
        }

        public DataUInt AllowCoolFrom
        {
            get => _allowFrom;
        }

        public DataUInt AllowCoolTo
        {
            get => _allowTo;
        }

        public bool AllowCoolBlocked
        {
            get => _blockedByTime;
        }

        public DataDouble DoNotAllowCoolToGoBelow
        {
            get => _notAllowedBelow;
        }

        /// <summary>
        /// Does nothing when there is no client or it is disconnected. Any exception is discarded,
        /// so a caller cannot tell whether the subscription took effect.
        /// </summary>
        public override async Task Subscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Passes the same list and Callback as Subscribe. When the client is disconnected nothing
        /// is removed, and errors are discarded.
        /// </summary>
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
            }
        }

        /// <summary>
        /// firstItem and lastItem are not used. An element with a null or empty payload, or one
        /// that fails CheckHouseAddressing, is ignored. The NumberOf test is a separate if, so the
        /// else-if chain below is still checked for the same element. Every other address matches
        /// at most one branch.
        /// </summary>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            try
            {
                if (dataElement?.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
                {
                    IDataElementAddress address = dataElement.Address;
                    if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCool.NumberOf))
                    {
                        // Reads the first four bytes in the platform's byte order. A shorter
                        // payload throws, and the catch below swallows the exception.
                        _numberOfCool = BitConverter.ToInt32(dataElement.Value, 0);

                        VentilationSettingsCoolTableData.NumberOfCool = NumberOfCool;

                        // The event is raised after the view model has been updated, so handlers
                        // see the new count in both places.
                        OnNumberOfChanged(EventArgs.Empty);
                    }

                    if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.Humidistat.DisableAboveRH))
                    {
                        _disableAboveRH.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));

                        VentilationSettingsCoolTableData.CoolOutputsDisabledAboveRH = Convert.ToString(CoolOutputsDisabledAboveRH);
                    }
                    else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.Humidistat.Status))
                    {
                        // Only the first byte is tested, and any nonzero byte counts as blocked.
                        _blockedByRH = BitConverter.ToBoolean(dataElement.Value, 0);

                        VentilationSettingsCoolTableData.CoolOutputsDisabledAboveRHBlocked = CoolOutputsDisabledAboveRHBlocked;
                    }
                    else if (dataElement.Address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryRH.NumberOf))
                    {
                        // Any nonzero sensor count marks RH as installed. For example, 2 gives
                        // true and 0 gives false.
                        _rhInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;

                        VentilationSettingsCoolTableData.RHInstalled = RHInstalled;
                    }
                    else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.Start))
                    {
                        _allowFrom.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));

                        // Uses the 12-hour format only when the current clock type is Hour12. Any
                        // other clock type gets the 24-hour format.
                        UnitConverter.TimeFormat tf = UnitConverter.TimeFormat.Clock24;
                        if (UnitConverter.CurrentClockType == ClockType.Hour12)
                        {
                            tf = UnitConverter.TimeFormat.Clock12;
                        }

                        VentilationSettingsCoolTableData.AllowCoolFrom = UnitConverter.ConvertTimeToUIString(AllowCoolFrom.GetValue(), tf);
                    }
                    else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.End))
                    {
                        _allowTo.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));

                        UnitConverter.TimeFormat tf = UnitConverter.TimeFormat.Clock24;
                        if (UnitConverter.CurrentClockType == ClockType.Hour12)
                        {
                            tf = UnitConverter.TimeFormat.Clock12;
                        }

                        VentilationSettingsCoolTableData.AllowCoolTo = UnitConverter.ConvertTimeToUIString(_allowTo.GetValue(), tf);
                    }
                    else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.Allowed.Status))
                    {
                        // The value is inverted: a true status byte means cooling is allowed in
                        // the time window, so AllowCoolBlocked becomes false.
                        _blockedByTime = !BitConverter.ToBoolean(dataElement.Value, 0);

                        VentilationSettingsCoolTableData.AllowCoolBlocked = AllowCoolBlocked;
                    }
                    else if (address.AreEqual(Valroza.CT3.UI.Application.Model.Addresses.House.Cool.AbsMinTemp.MinimumTemperature))
                    {
                        // The raw value is read as a signed 32-bit integer and converted to the UI
                        // temperature unit before it is stored.
                        _notAllowedBelow.SetValue(UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(dataElement.Value, 0)));

                        VentilationSettingsCoolTableData.DoNotAllowCoolToGoBelow = Convert.ToString(DoNotAllowCoolToGoBelow);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Invokes NumberOfChanged on the thread that calls this method. It does nothing when there
        /// are no handlers.
        /// </summary>
        public virtual void OnNumberOfChanged(EventArgs e)
        {
            NumberOfChanged?.Invoke(this, e);
        }

        public delegate void NumberOfChangedEventHandler(object sender, EventArgs e);
    }
}
