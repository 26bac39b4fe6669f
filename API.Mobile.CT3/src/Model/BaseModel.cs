/*
 * Keeps CT2/CT3 and breeder/standard flags in step with the app-wide house data, and manages
 * data-element subscriptions with the communication manager. The constructor seeds the flags from
 * the current house and program, then attaches house-type and program-type handlers, which Dispose
 * detaches. Subscribe registers the address and range lists with Callback and hooks gateway
 * changes so that subscriptions follow the new client. A house-type change is held until the next
 * program-type update, which raises HouseDataChanged if either one changed.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model
{
    /// <summary>
    /// Serves as a base class for all models in the MVVM
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Set by OnHouseTypeUpdated and read, then cleared, by OnProgramTypeUpdated, so a
        /// house-type change and a later program-type event produce a single HouseDataChanged.
        /// </summary>
        private bool _houseTypeChanged = false;

        /// <summary>
        /// Filled by subclasses before Subscribe; when a list is empty, no communication-manager
        /// call is made for it.
        /// </summary>
        public List<IDataElementAddress> SubscriptionAddresses { get; set; } = new List<IDataElementAddress>();

        public List<IDataElementRange> SubscriptionRanges { get; set; } = new List<IDataElementRange>();

        public BaseModel()
        {
            // With no current house both CT flags keep their default of false.
            if (App.GatewayModel?.CurrentHouse != null)
            {
                this.SetHouseType(App.GatewayModel.CurrentHouse.Type);
            }
            if (App.HouseData.ProgramName != null)
            {
                this.SetProgramType(ProgramType.CurrentHouse);
            }

            // These handlers stay attached until Dispose runs.
            App.HouseData.HouseTypeChanged += HouseData_HouseTypeChanged;
            App.HouseData.ProgramTypeChanged += HouseData_ProgramTypeChanged;
        }

        /// <summary>
        /// Represents a property that must be sent to communication manager
        /// </summary>
        public bool SettingData { get; set; }

        public string HeadingText { get; set; }

        public ProgramType CurrentHouse { get; private set; }

        public bool IsBreeder { get; private set; }

        public bool IsStandard { get; private set; }

        public bool IsCT2 { get; private set; }

        public bool IsCT3 { get; private set; }

        public void Dispose()
        {
            App.HouseData.HouseTypeChanged -= HouseData_HouseTypeChanged;
            App.HouseData.ProgramTypeChanged -= HouseData_ProgramTypeChanged;
        }

        protected bool SetHouseType(HouseType houseType)
        {
            bool changed = false;
            // Earlier values are captured so that notifications fire only for flags that actually
            // flip.
            bool isCT2 = IsCT2;
            bool isCT3 = IsCT3;
            switch (houseType)
            {
                case HouseType.CT2:
                    IsCT2 = true;
                    IsCT3 = false;
                    break;
                case HouseType.CT3:
                    IsCT2 = false;
                    IsCT3 = true;
                    break;
                // Any other house type clears both flags.
                default:
                    IsCT2 = false;
                    IsCT3 = false;
                    break;
            }
            // Example: going from CT2 to CT3 raises IsCT2 and IsCT3 notifications and returns
            // true, while CT3 to CT3 raises nothing and returns false.
            if (IsCT2 != isCT2)
            {
                OnPropertyChanged(nameof(IsCT2));
                changed = true;
            }
            if (IsCT3 != isCT3)
            {
                OnPropertyChanged(nameof(IsCT3));
                changed = true;
            }
            return changed;
        }

        protected bool SetProgramType(ProgramType programType)
        {
            bool changed = false;
            // The breeder and standard flags are recomputed only on a change; a null program type
            // sets both to false; no property notifications are raised here.
            if (CurrentHouse != programType)
            {
                changed = true;
                this.CurrentHouse = programType;
                this.IsBreeder = programType?.IsBreeder == true;
                this.IsStandard = programType?.IsStandard == true;
            }
            return changed;
        }

        public virtual async Task Subscribe()
        {
            await this.Subscribe(App.FACPClient);
        }

        public virtual async Task Subscribe(IFacpClient client)
        {
            try
            {
                // A null or disconnected client subscribes nothing and leaves the gateway handler
                // unattached.
                if (client?.IsConnected == true)
                {
                    if (this.SubscriptionAddresses.Count > 0)
                        await App.CommunicationManager.Subscribe(this.SubscriptionAddresses, this.Callback);
                    if (this.SubscriptionRanges.Count > 0)
                        await App.CommunicationManager.Subscribe(this.SubscriptionRanges, this.Callback);
                    // Removing before adding keeps the handler attached once across repeated
                    // Subscribe calls.
                    App.GatewayModel.GatewayChanged -= GatewayModel_GatewayChanged;
                    App.GatewayModel.GatewayChanged += GatewayModel_GatewayChanged;
                }
            }
            catch { }
        }

        public virtual async Task Unsubscribe()
        {
            await this.Unsubscribe(App.FACPClient);
        }

        public virtual async Task Unsubscribe(IFacpClient client)
        {
            try
            {
                if (client?.IsConnected == true)
                {
                    if (this.SubscriptionAddresses.Count > 0)
                        await App.CommunicationManager.Unsubscribe(this.SubscriptionAddresses, this.Callback);
                    if (this.SubscriptionRanges.Count > 0)
                        await App.CommunicationManager.Unsubscribe(this.SubscriptionRanges, this.Callback);
                }
                // The gateway handler is detached even when the client is disconnected.
                App.GatewayModel.GatewayChanged -= GatewayModel_GatewayChanged;
            }
            catch { }
        }

        private async void GatewayModel_GatewayChanged(object sender, GatewayChangedEventArgs e)
        {
            // Unsubscribing uses the old gateway's client, and the following Subscribe reattaches
            // this handler when the new client is connected.
            await this.Unsubscribe(e.OldGateway?.Client);
            await this.Subscribe(e.NewGateway?.Client);
        }

        private void HouseData_HouseTypeChanged(object sender, HouseTypeChangedEventArgs e)
        {
            bool houseTypeChanged = SetHouseType(e.Type);
            this.OnHouseTypeUpdated(houseTypeChanged);
        }

        private void HouseData_ProgramTypeChanged(object sender, ProgramTypeChangedEventArgs e)
        {
            bool programTypeChanged = SetProgramType(e.Type);
            this.OnProgramTypeUpdated(programTypeChanged);
        }

        protected virtual void OnHouseTypeUpdated(bool houseTypeChanged)
        {
            // Overrides that skip the base call lose the deferred house-type change.
            _houseTypeChanged = houseTypeChanged;
        }

        protected virtual void OnProgramTypeUpdated(bool programTypeChanged)
        {
            // Example: a CT2 to CT3 change stores true; a following unchanged program type still
            // raises HouseDataChanged once, then the flag resets.
            if (_houseTypeChanged || programTypeChanged)
            {
                this.OnHouseDataChanged(EventArgs.Empty);
            }
            _houseTypeChanged = false;
        }

        /// <summary>
        /// Default does nothing; subclasses override it to receive data elements pushed for their
        /// subscriptions.
        /// </summary>
        protected virtual void Callback(IDataElement value, bool first, bool last)
        {

        }

        public bool CheckHouseAddressing(IDataElement dataElement)
        {
            try
            {
                Version version = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                //Check if this a version that isn't backward compatible
                if (version != null && version.Major >= 3 && version.Revision > 316)
                {
                    int index = App.GatewayModel.CurrentHouse.Index;
                    if (dataElement.Address[0].Index == index)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the caller's name when no name is passed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public delegate void HouseDataChangedEvent(object sender, EventArgs e);
        public event HouseDataChangedEvent HouseDataChanged;
        protected virtual void OnHouseDataChanged(EventArgs e)
        {
            // Raised through OnProgramTypeUpdated when the house type or the program type changed.
            this.HouseDataChanged?.Invoke(this, e);
        }
    }
}
