/*
 * Keeps local copies of the house airspeed and minimum-tunnel-fan settings and turns them into
 * display strings on a view model. Subscribe registers Callback for six addresses while the client
 * is connected. Each pushed element updates the matching field, and when the last item of a batch
 * arrives the view model is refreshed from those fields. A tunnel-installed element also raises
 * InstalledChanged. Unsubscribe uses the same address list and callback as Subscribe.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsAirspeedAndMinTunFansData : BaseModel
    {
        /// <summary>
        /// The six addresses that Subscribe and Unsubscribe pass together as one set; Callback must
        /// handle every one of them.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;
        private DataBool _airspeedInTunnel;
        private DataDouble _fansOffAbove;
        private DataDouble _fansOnBelow;
        private DataUInt _minimumTunnelFans;
        /// <summary>
        /// Has no setter. It is filled only by Callback from the factory airspeed count, so it
        /// stays false until that element arrives.
        /// </summary>
        private bool _airspeedInstalled;
        private bool _tunnelInstalled;

        public event EventHandler InstalledChanged;

        public AirspeedAndMinTunFansViewModel VentilationSettingsAirspeedAndMinTunFansTableData { get; set; }

        public VentilationSettingsAirspeedAndMinTunFansData()
        {
            _subscriptionAddresses = new List<IDataElementAddress>(5);
            _subscriptionAddresses.Add(Addresses.House.VentilationMode.TunnelModeTemp.Installed);
            _subscriptionAddresses.Add(Addresses.House.FactoryAirspeed.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.Airspeed.Enabled);
            _subscriptionAddresses.Add(Addresses.House.Airspeed.OffAbove);
            _subscriptionAddresses.Add(Addresses.House.Airspeed.OnBelow);
            _subscriptionAddresses.Add(Addresses.House.MinTunnelFans.Value);

            this.VentilationSettingsAirspeedAndMinTunFansTableData = new AirspeedAndMinTunFansViewModel();
            // Fields start at zero or false, so a refresh before the first batch shows "Airspeed
            // Not Installed" and a minimum fan count of zero.
            _fansOffAbove = new DataDouble(0, Addresses.House.Airspeed.OffAbove, UnitType.SpeedUnit, false);
            _fansOnBelow = new DataDouble(0, Addresses.House.Airspeed.OnBelow, UnitType.SpeedUnit, false);
            _minimumTunnelFans = new DataUInt(0, Addresses.House.MinTunnelFans.Value, UnitType.Unitless);
            _airspeedInTunnel = new DataBool(false, Addresses.House.Airspeed.Enabled);
        }

        public bool AirspeedInstalled
        {
            get
            {
                return _airspeedInstalled;
            }

        }

        public bool TunnelInstalled
        {
            get
            {
                return _tunnelInstalled;
            }

        }

        public DataBool AirspeedInTunnel
        {
            get
            {
                return _airspeedInTunnel;
            }
        }

        public DataDouble FansOffAbove
        {
            get
            {
                return _fansOffAbove;
            }
        }

        public DataDouble FansOnBelow
        {
            get
            {
                return _fansOnBelow;
            }
        }

        public DataUInt MinimumTunnelFans
        {
            get
            {
                return _minimumTunnelFans;
            }
        }

        public override async Task Subscribe()
        {
            if (App.FACPClient?.IsConnected ?? false)
            {
                try
                {
                    // Failures are swallowed. If the client is disconnected or the call throws, no
                    // data arrives and the fields keep their defaults.
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, this.Callback, false);
                }
                catch
                {
                }
            }
        }


        public override async Task Unsubscribe()
        {
            if (App.FACPClient?.IsConnected ?? false)
            {
                try
                {
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, this.Callback, false);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Picks the strings from the installed flag and the enabled flag. If airspeed is not
        /// installed, both thresholds read "Airspeed Not Installed". If it is installed but not
        /// enabled, both read "(Disabled)". If it is installed and enabled, the stored speeds are
        /// formatted with no decimals.
        /// </summary>
        public void UpdateVentilationSettingsAirspeedMinTunFansUI()
        {
            VentilationSettingsAirspeedAndMinTunFansTableData.AirspeedInstalled = AirspeedInstalled;
            
            if (AirspeedInstalled)
            {
                VentilationSettingsAirspeedAndMinTunFansTableData.EnableStartTunFans = AirspeedInTunnel.GetValue();

                if (AirspeedInTunnel.GetValue())
                {
                    VentilationSettingsAirspeedAndMinTunFansTableData.StartTurningFansOffAbove = FansOffAbove.ToString("N0");
                    VentilationSettingsAirspeedAndMinTunFansTableData.StartTurningFansOnBelow = FansOnBelow.ToString("N0");
                }
                else
                {
                    VentilationSettingsAirspeedAndMinTunFansTableData.StartTurningFansOffAbove = "(Disabled)";
                    VentilationSettingsAirspeedAndMinTunFansTableData.StartTurningFansOnBelow = "(Disabled)";
                }
                
            }
            else
            {
                VentilationSettingsAirspeedAndMinTunFansTableData.EnableStartTunFans = false;
                VentilationSettingsAirspeedAndMinTunFansTableData.StartTurningFansOffAbove = "Airspeed Not Installed";
                VentilationSettingsAirspeedAndMinTunFansTableData.StartTurningFansOnBelow = "Airspeed Not Installed";
            }
            // Depends only on the enabled flag, not on AirspeedInstalled. With airspeed not
            // installed but Enabled true, the minimum still shows "(Disabled)".
            VentilationSettingsAirspeedAndMinTunFansTableData.MinimumNumOfTunnelFans = AirspeedInTunnel.GetValue() ? "(Disabled)" : MinimumTunnelFans.ToString();
        }

        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Null or empty payloads, and elements that fail CheckHouseAddressing, are ignored.
            // The lastItem refresh below still runs for them.
            if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
            {
                var address = dataElement.Address;
                if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.VentilationMode.TunnelModeTemp.Installed, false))
                {
                    _tunnelInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                    OnInstalledChanged(EventArgs.Empty);
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.FactoryAirspeed.NumberOf, false))
                {
                    // The count is read as a boolean from its first byte. A count of 2 gives true,
                    // and 0 gives false.
                    _airspeedInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.Airspeed.Enabled, false))
                {
                    _airspeedInTunnel.SetValue(BitConverter.ToBoolean(dataElement.Value, 0));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.Airspeed.OffAbove, false))
                {
                    // The raw unsigned controller value is converted to UI speed units before it
                    // is stored, so FansOffAbove always holds display units.
                    _fansOffAbove.SetValue(UnitConverter.ConvertSpeedToUI(BitConverter.ToUInt32(dataElement.Value, 0), null));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.Airspeed.OnBelow, false))
                {
                    _fansOnBelow.SetValue(UnitConverter.ConvertSpeedToUI(BitConverter.ToUInt32(dataElement.Value, 0), null));
                }
                else if (DataElementAddress.AreEqual(address, Addresses.House.MinTunnelFans.Value, false))
                {
                    _minimumTunnelFans.SetValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
            }

            // Refreshing only on the last item of a batch gives one view-model update per batch
            // instead of one per element.
            if (lastItem)
            {
                UpdateVentilationSettingsAirspeedMinTunFansUI();
            }
        }
        /// <summary>
        /// Fires each time a tunnel-installed element arrives, even if the value did not change.
        /// </summary>
        public virtual void OnInstalledChanged(EventArgs e)
        {
            InstalledChanged?.Invoke(this, e);
        }
    }
}
