/*
 * Keeps the ventilation settings menu in step with the controller. The menu starts with the
 * set-temp timer entry, and the other seven entries are shown or hidden as the panel reports how
 * many of each device type are installed. The constructor fills the menu and the list of eight
 * addresses. Subscribe then registers Callback for those addresses while the client is connected,
 * and Unsubscribe removes it. Callback decodes each received value into the backing fields and
 * posts an add or remove of the matching entry to the main thread. On the last element of a batch
 * it also posts a sort that restores the Index order.
 */
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsMainPageData : BaseModel
    {
        /// <summary>
        /// Counts and flags decoded by Callback. They start at zero or false, so every optional
        /// entry stays hidden until the panel reports otherwise.
        /// </summary>
        private uint _nbrOfStaticPressure;
        private uint _nbrOfCoolPad;
        private uint _nbrOfCool;
        private uint _nbrOfSprinkler;
        private uint _nbrOfVariableSpeed;
        private uint _nbrOfRhInfluence;
        private bool _tunnelInstalled;
        private bool _rhInfluenceEnabled;
        /// <summary>
        /// Addresses passed to both Subscribe and Unsubscribe. AddAddresses fills the list once, so
        /// both calls cover the same eight addresses.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// List containing all ViewModel items
        /// </summary>
        public ObservableCollection<VentilationSettingsViewModel> VentilationSettingsMenuData { get; set; } = new ObservableCollection<VentilationSettingsViewModel>();

        /// <summary>
        /// Menu entries are created once and kept in fields so updateItem can add and remove these
        /// same instances. The first constructor argument is the Index that sort orders by, so the
        /// menu reads 0 through 7 whatever order the entries arrive in.
        /// </summary>
        private VentilationSettingsViewModel SetTempTimer = new VentilationSettingsViewModel(0, AppResources.VentilationSettings_MainScreenSetTempTimerButtonText, "settemp_timer.png", typeof(VentilationSettingsSetTempTimer));
        private VentilationSettingsViewModel StaticPressure = new VentilationSettingsViewModel(1, AppResources.VentilationSettings_MainScreenStaticPressureButtonText, "static_pressure.png", typeof(VentilationSettingsStaticPressure));
        private VentilationSettingsViewModel CoolPadGeneral = new VentilationSettingsViewModel(2, AppResources.VentilationSettings_MainScreenCoolPadButtonText, "cool_pad.png", typeof(VentilationSettingsCoolPad));
        private VentilationSettingsViewModel Cool = new VentilationSettingsViewModel(3, AppResources.VentilationSettings_MainScreenCoolButtonText, "cool_pad.png", typeof(VentilationSettingsCool));
        /// <summary>
        /// Shown when the tunnel-installed flag is true, not from a count.
        /// </summary>
        private VentilationSettingsViewModel AirSpeedTunFans = new VentilationSettingsViewModel(4, AppResources.VentilationSettings_MainScreenAirSpeedTunnelButtonText, "airspeed.png", typeof(VentilationSettingsAirSpeedTunFans));
        private VentilationSettingsViewModel VariableSpeed = new VentilationSettingsViewModel(5, AppResources.VentilationSettings_MainScreenVariableSpeedButtonText, "fan_tunnel.png", typeof(VentilationSettingsVariableSpeed));
        private VentilationSettingsViewModel RhInfluence = new VentilationSettingsViewModel(6, AppResources.VentilationSettings_MainScreenRHInfluenceButtonText, "rel_hum.png", typeof(VentilationSettingsRhInfluence));
        private VentilationSettingsViewModel SprinklerGeneral = new VentilationSettingsViewModel(7, AppResources.VentilationSettings_MainScreenSprinklerButtonText, "cool_pad.png", typeof(VentilationSettingsSprinkler));

        /// <summary>
        /// Initialisation
        /// </summary>
        public VentilationSettingsMainPageData()
        {
            // Capacity matches the eight addresses that AddAddresses adds.
            _subscriptionAddresses = new List<IDataElementAddress>(8);
            // Only the set-temp timer entry is added up front, and no Callback branch passes it to
            // updateItem, so it stays in the menu.
            InitList();
            AddAddresses();
        }

        /// <summary>
        /// indicate the nbr of static pressure
        /// </summary>
        public uint NbrOfStaticPressure
        {
            get { return _nbrOfStaticPressure; }
        }

        /// <summary>
        /// Indicate number of cool pads
        /// </summary>
        public uint NbrOfCoolPad
        {
            get { return _nbrOfCoolPad; }
        }

        /// <summary>
        /// Indicate number of cools
        /// </summary>
        public uint NbrOfCool
        {
            get { return _nbrOfCool; }
        }

        /// <summary>
        /// indicate the nbr of sprinkler
        /// </summary>
        public uint NbrOfSprinkler
        {
            get { return _nbrOfSprinkler; }
        }

        /// <summary>
        /// Indicate if the tunnel is installed
        /// </summary>
        public bool TunnelInstalled
        {
            get { return _tunnelInstalled; }
        }

        /// <summary>
        /// Indicate the nbr of variablespeed
        /// </summary>
        public uint NbrOfVariableSpeed
        {
            get { return _nbrOfVariableSpeed; }
        }

        /// <summary>
        /// Indicate if the RhInfluence  is enabled
        /// </summary>
        public bool RhInfluenceEnabled
        {
            // Needs both a sensor count above zero and the enabled flag. For example, a flag of
            // true with a count of 0 gives false, so a stored flag has no effect once the panel
            // reports no sensors.
            get { return _nbrOfRhInfluence!=0 && _rhInfluenceEnabled; }
        }

        /// <summary>
        /// Indicate if the RhInfluence  is installed
        /// </summary>
        public bool RelativeHumiditySensorInstalled
        {
            // Derived from the same count that shows or hides the RH influence menu entry.
            get { return _nbrOfRhInfluence!=0; }
        }

        /// <summary>
        /// Subscribe to all addresses
        /// </summary>
        /// <returns></returns>
        public async override Task Subscribe()
        {
            try
            {
                // With no client, or a client that is not connected, nothing is subscribed and the
                // method returns without retrying. Any exception from the manager is discarded.
                if (App.FACPClient?.IsConnected ?? false)
                {
                    await App.CommunicationManager.Subscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback));
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Unsubscribe to all addresses
        /// </summary>
        /// <returns></returns>
        public async override Task Unsubscribe()
        {
            try
            {
                if (App.FACPClient?.IsConnected ?? false)
                {
                    // Uses the same address list as Subscribe, so every address registered there
                    // is released here.
                    await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, new DataElementChangeCallback(Callback));
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Update the VentilationSettings View
        /// </summary>
        /// <param name="dataElement"></param>
        /// <param name="firstItem"></param>
        /// <param name="lastItem"></param>
        protected override void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Each decode reads the start of the value. ToBoolean looks at byte 0, where any
            // nonzero byte is true. ToUInt32 needs at least four bytes and throws otherwise; the
            // catch below then drops that element.
            try
            {
                //Update the VentilationSettingsMenuData list
                //common check for houseaddressing
                if (dataElement.Value != null && dataElement.Value.Length != 0 && CheckHouseAddressing(dataElement))
                {
                    // Only the enabled flag is stored here and no menu entry changes.
                    // RhInfluenceEnabled combines this flag with the sensor count when it is read.
                    if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.MVTRhInfluenceEnabled))
                    {
                        _rhInfluenceEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
                    }
                    //Static Pressure to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactorySP.NumberOf))
                    {
                        // Any nonzero count shows the entry and zero hides it. For example, a
                        // count of 2 adds Static Pressure if it is absent, and a later 0 removes
                        // it.
                        _nbrOfStaticPressure = BitConverter.ToUInt32(dataElement.Value, 0);
                        updateItem(_nbrOfStaticPressure != 0, StaticPressure);
                    }
                    //Rh Influence to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryRH.NumberOf))
                    {
                        _nbrOfRhInfluence = BitConverter.ToUInt32(dataElement.Value, 0);
                        updateItem(_nbrOfRhInfluence != 0, RhInfluence);
                    }
                    //variable speed to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryVariableFan.NumberOf))
                    {
                        _nbrOfVariableSpeed = BitConverter.ToUInt32(dataElement.Value, 0);
                        updateItem(_nbrOfVariableSpeed != 0, VariableSpeed);
                    }
                    //cool pad to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryCoolpad.NumberOf))
                    {
                        _nbrOfCoolPad = BitConverter.ToUInt32(dataElement.Value, 0);
                        updateItem(_nbrOfCoolPad != 0, CoolPadGeneral);
                    }
                    //cool to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryCool.NumberOf))
                    {
                        _nbrOfCool = BitConverter.ToUInt32(dataElement.Value, 0);
                        updateItem(_nbrOfCool != 0, Cool);
                    }
                    //sprinkler to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactorySprinkler.NumberOf))
                    {
                        // A one-byte sprinkler value is treated as no sprinklers instead of being
                        // passed to ToUInt32, which needs four bytes.
                        if (dataElement.Value.Length == 0 || dataElement.Value.Length == 1)
                        {
                            _nbrOfSprinkler = 0;
                        }
                        else
                        {
                            _nbrOfSprinkler = BitConverter.ToUInt32(dataElement.Value, 0);
                        }
                        updateItem(_nbrOfSprinkler != 0, SprinklerGeneral);
                    }
                    //tunnel to ventilation menu
                    else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.VentilationMode.TunnelModeTemp.Installed))
                    {
                        _tunnelInstalled = BitConverter.ToBoolean(dataElement.Value, 0);
                        updateItem(_tunnelInstalled, AirSpeedTunFans);
                    }
                }

                //lastitem => sort the viewmodellist
                if (lastItem)
                {
                    // The sort is posted to the main thread, like the changes in updateItem, so it
                    // never runs at the same moment as an add or remove. It runs once per batch,
                    // when lastItem is set, even if the guard above skipped that last element.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        sort();
                    });
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// Add the default items to the viewmodellist
        /// </summary>
        private void InitList()
        {
            VentilationSettingsMenuData.Add(SetTempTimer);
        }

        /// <summary>
        /// Fill the addresslist
        /// </summary>
        private void AddAddresses()
        {
            // The order of these addresses does not set the menu order; that comes from each
            // entry's Index.
            _subscriptionAddresses.Add(Addresses.House.FactorySP.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.FactoryCoolpad.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.FactoryCool.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.FactorySprinkler.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.VentilationMode.TunnelModeTemp.Installed);
            _subscriptionAddresses.Add(Addresses.House.FactoryVariableFan.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.FactoryRH.NumberOf);
            _subscriptionAddresses.Add(Addresses.House.MVTRhInfluenceEnabled);
        }

        /// <summary>
        /// Update ventilationmenulist
        /// </summary>
        /// <param name="enable"></param>
        /// <param name="item"></param>
        private void updateItem(bool enable, VentilationSettingsViewModel item)
        {
            //beginInvokation is necessary => collection cannot be changed during sorting
            Device.BeginInvokeOnMainThread(() =>
            {
                // The Contains checks make repeated reports harmless. The same count arriving
                // twice adds or removes nothing, so duplicate notifications leave at most one copy
                // of each entry.
                if (enable && !VentilationSettingsMenuData.Contains(item))
                {
                    VentilationSettingsMenuData.Add(item);
                }
                else if (!enable && VentilationSettingsMenuData.Contains(item))
                {
                    VentilationSettingsMenuData.Remove(item);
                }
            });
        }

        /// <summary>
        /// Sort ventilationmenulist
        /// </summary>
        private void sort()
        {
            try
            {
                VentilationSettingsViewModel tempItem = new VentilationSettingsViewModel();

                // Insertion sort by ascending Index: pass j moves element j+1 left while its
                // predecessor has a larger Index. Example with Indexes [0,3,2]: j=0 compares 0 and
                // 3 and stops. j=1 swaps 3 and 2 to give [0,2,3], then compares 0 and 2 and stops.
                for (int j = 0; j < VentilationSettingsMenuData.Count - 1; j++)
                {
                    int index = j + 1;

                    for (int i = index; i > 0; i--)
                    {
                        if (VentilationSettingsMenuData[i - 1].Index > VentilationSettingsMenuData[i].Index)
                        {
                            tempItem = VentilationSettingsMenuData[i - 1];
                            // Swapping through the indexer replaces items in place instead of
                            // removing and reinserting them.
                            VentilationSettingsMenuData[i - 1] = VentilationSettingsMenuData[i];
                            VentilationSettingsMenuData[i] = tempItem;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
        }
    }
}
