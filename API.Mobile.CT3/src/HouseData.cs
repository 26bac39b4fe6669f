using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using API.Mobile.CT3.Model;

namespace API.Mobile.CT3
{
    /// <summary>
    /// Holds system info for the connected house, filled by subscription callbacks. CT2 sends ASCII
    /// text and CT3 sends UTF-16, so _type must be set before updates arrive.
    /// </summary>
    public class HouseData
    {
        /// <summary>
        /// Stays CT3 until Subscribe(HouseType) sets the type.
        /// </summary>
        private HouseType _type = HouseType.CT3;

        /// <summary>
        /// Set when the revision or a CT3 program type changes. Cleared only after
        /// ProgramTypeChanged is raised on the last item of a batch.
        /// </summary>
        private bool _programTypeNeedsUpdating = false;

        #region Events

        /// <summary>
        /// Delegate for the ProgramTypeChanged event
        /// </summary>
        public delegate void ProgramTypeChangedEvent(object sender, ProgramTypeChangedEventArgs e);

        /// <summary>
        /// An event that is fired when the program type is changed. Behaves entirely differently depending on if we're talking to
        /// a CT3 or CT2 house.
        /// </summary>
        public event ProgramTypeChangedEvent ProgramTypeChanged;

        /// <summary>
        /// Internal method that raises the ProgramTypeChanged event
        /// </summary>
        protected virtual void OnProgramTypeChanged(ProgramTypeChangedEventArgs e)
        {
            ProgramTypeChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Delegate for the HouseTypeChanged event
        /// </summary>
        public delegate void HouseTypeChangedEvent(object sender, HouseTypeChangedEventArgs e);

        /// <summary>
        /// An event that is fired when the house type is changed.
        /// </summary>
        public event HouseTypeChangedEvent HouseTypeChanged;

        /// <summary>
        /// Internal method that raises the HouseTypeChanged event
        /// </summary>
        protected virtual void OnHouseTypeChanged(HouseTypeChangedEventArgs e)
        {
            HouseTypeChanged?.Invoke(this, e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Applcation site/revision number
        /// </summary>
        public uint ApplRevisionNr { get; set; }

        /// <summary>
        /// User-specified name for the host PC.
        /// </summary>
        public string ComputerName { get; set; }

        /// <summary>
        /// Serial number for the host PC
        /// </summary>
        public uint ComputerNumber { get; set; }

        /// <summary>
        /// FACP system image version
        /// </summary>
        public string ImageVersion { get; set; }

        /// <summary>
        /// Program type of the connected PC
        /// </summary>
        public string ProgramDevice { get; set; }

        /// <summary>
        /// Program name installed on the connected PC. Don't use this to tell what the configuration of the house is, this is for machine authentication only.
        /// </summary>
        public string ProgramName { get; set; }

        /// <summary>
        /// Program Version of the connected PC
        /// </summary>
        public string ProgramVersion { get; set; }

        /// <summary>
        /// Serial number of the FACP system
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// User Interface version of the connected PC
        /// </summary>
        public string UIVersion { get; set; }

        #endregion

        /// <summary>
        /// Subscription addresses for all the data needed in this class
        /// </summary>
        public List<IDataElementAddress> SubscriptionAddresses { get; set; } = new List<IDataElementAddress>();

        /// <summary>
        /// Each address here needs a matching branch in Callback. Without one, its updates are only
        /// logged.
        /// </summary>
        public HouseData()
        {
            SubscriptionAddresses.Add(Addresses.SystemInfo.ApplRevisionNr);
            SubscriptionAddresses.Add(Addresses.SystemInfo.ComputerName);
            SubscriptionAddresses.Add(Addresses.SystemInfo.ComputerNumber);
            SubscriptionAddresses.Add(Addresses.SystemInfo.ImageVersion);
            SubscriptionAddresses.Add(Addresses.SystemInfo.SerialNumber);
            SubscriptionAddresses.Add(Addresses.SystemInfo.UIVersion);
            SubscriptionAddresses.Add(Addresses.SystemInfo.ProgramType);
        }

        /// <summary>
        /// Common operation to subscribe to all the basic data elements for a new house connection
        /// </summary>
        /// <param name="type">Indicates whether we're subscribing to a CT2 or CT3 house. This impacts how data is interpreted</param>
        public async Task Subscribe(HouseType type)
        {
            // Set before subscribing so the first callbacks decode with the right encoding.
            _type = type;
            OnHouseTypeChanged(new HouseTypeChangedEventArgs(type));

            // Seeds name and revision from the cached house so IsCT3FeatureSupported can answer
            // before any callback arrives.
            if (App.GatewayModel.CurrentHouse.ProgramType != null)
            {
                ProgramName = App.GatewayModel.CurrentHouse.ProgramType.Name;
                ApplRevisionNr = App.GatewayModel.CurrentHouse.ApplRevisionNr;
                OnProgramTypeChanged(new ProgramTypeChangedEventArgs(API.Mobile.CT3.ProgramType.CurrentHouse));
            } else
            {
                // With no cached program type, IsCT3FeatureSupported returns false until the
                // device reports one.
                ProgramName = null;
                ApplRevisionNr = 0;
            }

            // Reset so a pending flag from an earlier connection does not raise an event on the
            // new connection's first batch.
            _programTypeNeedsUpdating = false;
            await Subscribe(App.FACPClient);
        }

        /// <summary>
        /// Subscribes to all the basic data elements for a new house connection
        /// </summary>
        /// <param name="client">Target client to subscribe to these addresses on.</param>
        public virtual async Task Subscribe(IFacpClient client)
        {
            try
            {
                // Failures are swallowed, so a failed subscription leaves the properties at their
                // last values and the caller sees no error.
                if (client?.IsConnected != null && SubscriptionAddresses.Count > 0)
                {
                    await App.CommunicationManager.Subscribe(SubscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Unsubscribe frome the subscribed addresses
        /// </summary>
        public virtual async Task Unsubscribe()
        {
            await Unsubscribe(App.FACPClient);
        }

        /// <summary>
        /// Unsubscribe frome the subscribed addresses
        /// </summary>
        /// <param name="client">Target client to subscribe to these addresses on.</param>
        public virtual async Task Unsubscribe(IFacpClient client)
        {
            try
            {
                if (client?.IsConnected != null && SubscriptionAddresses.Count > 0)
                {
                    await App.CommunicationManager.Unsubscribe(SubscriptionAddresses, Callback);
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Convenience Method to check if a feature is supported in this house, based on the connected program (STD or BRD) and the data/program rev number
        /// </summary>
        /// <param name="minSTD">First supported release for STD</param>
        /// <param name="minBRD">First supported release for BRD</param>
        public bool IsCT3FeatureSupported(uint minSTD, uint minBRD)
        {
            // CT2 houses never report a CT3 feature as supported.
            if (_type != HouseType.CT3)
                return false;

            // Example: ProgramName "STD", ApplRevisionNr 12, minSTD 10 gives true. Any other name,
            // including null, gives false.
            switch (ProgramName)
            {
                case "STD":
                    return ApplRevisionNr >= minSTD;
                case "BRD":
                    return ApplRevisionNr >= minBRD;
            }

            return false;
        }

        /// <summary>
        /// Callback to recieve all the updates for the subscribed data elements
        /// </summary>
        protected void Callback(IDataElement dataElement, bool firstItem, bool lastItem)
        {
            // Any exception drops the element. It also skips the lastItem check below, so a
            // pending ProgramTypeChanged waits for a later last item.
            try
            {
                // Null or empty values skip decoding, but the lastItem check still runs.
                if (dataElement.Value != null && dataElement.Value.Length > 0)
                {
                    // This read happens before the address is checked, so every value needs at
                    // least four bytes. Shorter ones, strings included, throw and are dropped.
                    Logging.LogMsg("HouseData: Callback {0}:\t{1}", dataElement.Address, BitConverter.ToUInt32(dataElement.Value, 0));
                    if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.ApplRevisionNr, false))
                    {
                        // Reads the first four bytes in platform byte order and ignores any extra
                        // bytes.
                        uint value = BitConverter.ToUInt32(dataElement.Value, 0);
                        if (value != ApplRevisionNr)
                        {
                            ApplRevisionNr = value;
                            // Mirrored into the cached house so the next Subscribe seeds from it.
                            App.GatewayModel.CurrentHouse.ApplRevisionNr = value;
                            // A revision change counts as a program-type change, raised once at
                            // the end of the batch.
                            _programTypeNeedsUpdating = true;
                        }
                    } else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.ComputerName, false))
                    {
                        if (_type == HouseType.CT2)
                        {
                            // CT2 pads with NULs, so only the text before the first NUL is kept.
                            ComputerName = System.Text.Encoding.ASCII.GetString(dataElement.Value, 0, dataElement.Value.Length).Split('\0')[0];
                        } else
                        {
                            // CT3 text is taken whole, including any trailing NULs.
                            ComputerName = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                        }

                    } else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.ComputerNumber, false))
                    {
                        ComputerNumber = BitConverter.ToUInt32(dataElement.Value, 0);
                    } else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.ImageVersion, false))
                    {
                        ImageVersion = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                    } else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.SerialNumber, false))
                    {
                        SerialNumber = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                    } else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.UIVersion, false))
                    {
                        UIVersion = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                    } else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.SystemInfo.ProgramType, false))
                    {
                        string value;
                        if (_type == HouseType.CT2)
                        {
                            // CT2 sends space-separated words. The name is the second word up to
                            // the first NUL, so "X STD\0\0" gives "STD". With no space this
                            // throws, and the update is dropped.
                            value = System.Text.Encoding.ASCII.GetString(dataElement.Value, 0, dataElement.Value.Length).Split(' ')[1].Split('\0')[0];
                        }
                        else
                        {
                            value = System.Text.Encoding.Unicode.GetString(dataElement.Value, 0, dataElement.Value.Length);
                        }

                        if (value != ProgramName)
                        {
                            ProgramName = value;
                            App.GatewayModel.CurrentHouse.ProgramType = API.Mobile.CT3.ProgramType.CurrentHouse;
                            // CT2 and 3 don't both call us out on the last item flag, set the last item property so we can
                            // only update it in one place.
                            if (_type == HouseType.CT2)
                            {
                                OnProgramTypeChanged(new ProgramTypeChangedEventArgs(API.Mobile.CT3.ProgramType.CurrentHouse));
                            } else
                            {
                                // Deferred to the lastItem check so a revision change and a
                                // program change in one batch raise a single event.
                                _programTypeNeedsUpdating = true;
                            }
                        }
                    }
                }

                // If a handler throws, the flag stays set and the event is raised again on the
                // next last item.
                if (lastItem && _programTypeNeedsUpdating)
                {
                    OnProgramTypeChanged(new ProgramTypeChangedEventArgs(API.Mobile.CT3.ProgramType.CurrentHouse));
                    _programTypeNeedsUpdating = false;
                }
            }

            catch (Exception)
            {
                // Do nothing
            }
        }
    }

    /// <summary>
    /// Event args class to capture what the new Program Type is in the HouseDataChanged event
    /// </summary>
    public class ProgramTypeChangedEventArgs : EventArgs
    {
        public ProgramTypeChangedEventArgs(ProgramType Type)
        {
            this.Type = Type;
        }

        public ProgramType Type { get; private set; }
    }

    /// <summary>
    /// Event args class to capture the new House Type, in the HouseTypeChanged event
    /// </summary>
    public class HouseTypeChangedEventArgs : EventArgs
    {
        public HouseTypeChangedEventArgs(HouseType Type)
        {
            this.Type = Type;
        }

        public HouseType Type { get; private set; }
    }
}
