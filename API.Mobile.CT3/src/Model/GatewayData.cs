/*
 * Keeps the app's list of gateways and tracks which house is current, and through it which gateway
 * is current. Gateways are added through the AddGateway overloads, connected one after another by
 * StartConnecting and torn down by DisconnectAll, and the aggregate properties summarise their
 * state. ChangeCurrentHouse moves the data subscriptions to a new house. It either writes the
 * choice to the controller or raises GatewayChanged, depending on whether the gateway changes. A
 * Xamarin.Forms timer, switched by ReconnectTimerRunning, polls every 10 seconds and raises
 * disconnect events when the server client or the current house is found disconnected.
 */
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model
{
    public class GatewayData : BaseModel
    {
        public delegate void ConnectionAttemptedEvent(object sender, ConnectionAttemptEventArgs e);
        public event ConnectionAttemptedEvent ConnectionAttempted;

        /// <summary>
        /// Sent when the current gateway changes.
        /// </summary>
        public delegate void GatewayChangedHandler(object sender, GatewayChangedEventArgs e);
        /// <summary>
        /// Notifies objects when the current gateway changes.
        /// </summary>
        public event GatewayChangedHandler GatewayChanged;

        /// <summary>
        /// Sent when the current house changes.
        /// </summary>
        public delegate void HouseChangedHandler(object sender, HouseChangedEventArgs e);
        /// <summary>
        /// Notifies objects when the current house changes.
        /// </summary>
        public event HouseChangedHandler HouseChanged;

        /// <summary>
        /// Sent when the app disconnects from the server.
        /// </summary>
        public delegate void GatewayDisconnectedHandler(object sender, GatewayDisconnectedEventArgs e);
        /// <summary>
        /// Notifies when the app disconnects from the server. The app will try to reconnect.
        /// </summary>
        public event GatewayDisconnectedHandler GatewayDisconnected;

        /// <summary>
        /// Sent when the app disconnects from the house.
        /// </summary>
        public delegate void HouseDisconnectedHandler(object sender, HouseDisconnectedEventArgs e);
        /// <summary>
        /// Notifies when the app disconnects from the current house.
        /// </summary>
        public event HouseDisconnectedHandler HouseDisconnected;

        /// <summary>
        /// Sent when changes are made to GatewayList.
        /// </summary>
        public delegate void GatewayListChangedHandler(object sender, GatewayListChangedEventArgs e);
        /// <summary>
        /// Notifies objects when changes are made to GatewayList.
        /// </summary>
        public event GatewayListChangedHandler GatewayListChanged;

        /// <summary>
        /// Starts with an empty delegate so the event is never null; UpdateStatus still guards the
        /// call.
        /// </summary>
        public event EventHandler<StatusUpdatedEventArgs> StatusUpdated = delegate { };

        /// <summary>
        /// Adding or removing gateways raises the collection's CollectionChanged; AddGateway,
        /// StartConnecting, DisconnectAll and the aggregate properties all work on this list.
        /// </summary>
        public ObservableCollection<Gateway> GatewayList { get; private set; } = new ObservableCollection<Gateway>();

        private App App { get; set; }

        private House _currentHouse;
        public House CurrentHouse {
            get => _currentHouse;
            set {
                if (_currentHouse != value) {
                    _currentHouse = value;
                    // Setting the house also sets CurrentGateway to the house's gateway, or to
                    // null for a null house, so the connection-changed handler follows the house.
                    CurrentGateway = _currentHouse?.Gateway;
                }
            }
        }
        private Gateway _currentGateway;
        public Gateway CurrentGateway { 
            get => _currentGateway; 
            set {
                if(_currentGateway != value) {
                    // remove from old one
                    if(_currentGateway != null) {
                        // Detach before replacing so the previous gateway no longer calls into
                        // this object once it stops being current.
                        _currentGateway.GatewayConnectionChanged -= _currentGateway_GatewayConnectionChanged;
                    }

                    _currentGateway = value;

                    // add to new one
                    if(_currentGateway != null) {
                        _currentGateway.GatewayConnectionChanged += _currentGateway_GatewayConnectionChanged;
                    }
                }
            }
        }

        public bool IsConnecting { get; set; }
        public bool ClientAsync { get; set; }

        private ConnectionManager ConnectionManager { get; set; }

        /// <summary>
        /// True if the reconnect timer is running, False otherwise.
        /// </summary>
        public bool _reconnectTimerRunning = false;

        /// <summary>
        /// Allows you to turn the reconnect timer on and off. When the reconnect timer is on, the app will check every 10 seconds to see if the
        /// connections are still running.
        /// </summary>
        public bool ReconnectTimerRunning {
            get => _reconnectTimerRunning;
            set {
                if(value != _reconnectTimerRunning) {
                    if(value == true) {
                        // Started only on a false-to-true change. Setting false does not cancel
                        // it; TimerConnectionCallback sees the cleared field at its next tick, up
                        // to 10 seconds later, and returns false to stop the timer.
                        Xamarin.Forms.Device.StartTimer(TimeSpan.FromSeconds(10.0), TimerConnectionCallback);
                    }
                    _reconnectTimerRunning = value;
                }
            }
        }

        private IDataElement CurrentHouseElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.CurrentHouse);
        private IDataElement RemoveHouseElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.RemoveHouse);
        private IDataElement AddHouseElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.AddHouse);
        private IDataElement LoginRequestElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.LoginRequest);
        private IDataElement LoginResultElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.LoginResult);
        private IDataElementRange HouseRange = new DataElementRange(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.House, DataElementAddress.CreateRangeEndAddress(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.House, 1));

        /// <summary>
        /// Captures the App's ConnectionManager once here; StartConnecting and DisconnectAll use
        /// this reference.
        /// </summary>
        public GatewayData(App App) {
            this.App = App;
            ConnectionManager = App.ConnectionManager;
        }


        /// <summary>
        /// Builds a gateway from a MobileServer record with async SSL client settings and adds it
        /// to GatewayList. IPAddress.Parse throws on a malformed or null address before anything is
        /// added; otherwise the result is always true.
        /// </summary>
        public bool AddGateway(MobileServer server) {
            var newGateway = new Gateway();
            newGateway.MobileServer = server;
            newGateway.Client.Client.UseAsync = true;
            newGateway.Client.Client.UseSSL = true;
            newGateway.Address = System.Net.IPAddress.Parse(server.IpAddress);
            newGateway.LocalIPAddress = server.LocalIpAddress;
            newGateway.Port = server.Port;
            newGateway.Login["Login"] = "admin";
            newGateway.Login["Password"] = "admin";
            newGateway.GatewayData = this;
            GatewayList.Add(newGateway);
            return true;
        }
        /// <summary>
        /// Same setup from a raw address string and port, without a MobileServer record; the login
        /// entries get fixed values.
        /// </summary>
        public bool AddGateway(string address, int Port, string LocalIPAddress = null) {
            var newGateway = new Gateway();
            newGateway.Client.Client.UseAsync = true;
            newGateway.Client.Client.UseSSL = true;
            newGateway.Address = System.Net.IPAddress.Parse(address);
            newGateway.LocalIPAddress = LocalIPAddress;
            newGateway.Port = Port;
            newGateway.Login["Login"] = "admin";
            newGateway.Login["Password"] = "admin";
            newGateway.GatewayData = this;
            GatewayList.Add(newGateway);
            return true;
        }
        /// <summary>
        /// Same as the overload above, but the login entries come from the caller.
        /// </summary>
        public bool AddGateway(string address, int Port, string username, string password, string LocalIPAddress = null) {
            var newGateway = new Gateway();
            newGateway.Client.Client.UseAsync = true;
            newGateway.Client.Client.UseSSL = true;
            newGateway.Address = System.Net.IPAddress.Parse(address);
            newGateway.LocalIPAddress = LocalIPAddress;
            newGateway.Port = Port;
            newGateway.Login["Login"] = username;
            newGateway.Login["Password"] = password;
            newGateway.GatewayData = this;
            GatewayList.Add(newGateway);
            return true;
        }

        /// <summary>
        /// Connects gateways one at a time in list order, awaiting each before the next and raising
        /// ConnectionAttempted with its result. Any exception ends the whole pass, so gateways
        /// after the failing one are not tried in that call. If the list changes during the loop,
        /// the enumerator's exception is caught the same way.
        /// </summary>
        public async Task StartConnecting() {
            try {
                foreach (var gateway in GatewayList) {
                    Logging.LogMsg("Gateway {0} Start Connecting", gateway.Address);
                    ConnectResult result = await gateway.Connect(ConnectionManager);
                    ConnectionAttempted?.Invoke(this, new ConnectionAttemptEventArgs { ConnectResult = result, Gateway = gateway });
                    Logging.LogMsg("Gateway {0} End Connecting", gateway.Address);
                }
            } catch {
                // Error connecting, should try again
            }
        }

        void NotifyAppDisconnectedFromServer() {
            // The event args receive _currentGateway as is, which is null when no house is
            // current.
            GatewayDisconnected?.Invoke(this, new GatewayDisconnectedEventArgs(_currentGateway));
        }

        void NotifyHouseDisconnectedFromServer() {
            HouseDisconnected?.Invoke(this, new HouseDisconnectedEventArgs(_currentHouse));
        }

        /// <summary>
        /// Timer tick: returning true keeps the Xamarin.Forms timer running, and false stops it.
        /// The server connection is checked first, and the current house is checked only when the
        /// FACP client is absent, connected or still connecting. For example, if the client is
        /// present but neither connected nor connecting, GatewayDisconnected is raised,
        /// LoginManager reconnects, and the house check is skipped for this tick.
        /// </summary>
        bool TimerConnectionCallback() {
            try {
                if (_reconnectTimerRunning == false)
                    return false;

                if (App != null) {
                    if (App.FACPClient != null && !App.FACPClient.IsConnected && !App.FACPClient.IsConnecting) {
                        NotifyAppDisconnectedFromServer();
                        App.LoginManager.StartConnecting(true);
                    } else if (CurrentHouse != null && !CurrentHouse.IsConnected) {
                        NotifyHouseDisconnectedFromServer();
                    }
                }
                 
            } catch {
            }
            // Also reached after a swallowed exception, so a failing tick never stops the timer.
            return true;
        }

        /// <summary>
        /// These aggregates scan GatewayList on every read; on an empty list the counts are 0 and
        /// the Any checks are false.
        /// </summary>
        public int CountGatewaysConnecting {
            get {
                return GatewayList.Count(gateway => gateway.IsConnecting);
            }
        }

        public bool GatewaysAreConnecting {
            get {
                return GatewayList.Any(gateway => gateway.IsConnecting);
            }
        }

        public int CountGatewaysConnected {
            get {
                return GatewayList.Count(gateway => gateway.IsConnected);
            }
        }

        public bool GatewaysAreConnected {
            get {
                return GatewayList.Any(gateway => gateway.IsConnected);
            }
        }

        public int CountGatewaysAuthenticated {
            get {
                return GatewayList.Count(gateway => gateway.IsAuthenticated);
            }
        }

        public bool GatewaysAreAuthenticated {
            get {
                return GatewayList.Any(gateway => gateway.IsAuthenticated);
            }
        }
        /// <summary>
        /// True when at least one gateway has collected its house data, not only when all of them
        /// have.
        /// </summary>
        public bool HouseDataCollected {
            get {
                return GatewayList.Any(gateway => gateway.HouseDataCollected);
            }
        }
        public bool GatewaysHaveHouses {
            get {
                return GatewayList.Any(gateway => gateway.HasHouses);
            }
        }
        public bool GatewaysHaveConnectedHouses {
            get {
                return GatewayList.Any(gateway => gateway.HasConnectedHouses);
            }
        }
        /// <summary>
        /// First throws InvalidOperationException when no gateway is authenticated; check
        /// GatewaysAreAuthenticated before reading.
        /// </summary>
        public Gateway FirstAuthenticatedGateway {
            get {
                return GatewayList.First(gateway => gateway.IsAuthenticated);
            }
        }

        internal void FireChanged(GatewayListChangeType Type, House House) {
            try {
                // The empty catch swallows any exception here, including the one thrown when no
                // handler is attached, so callers never see a failure.
                GatewayListChanged.Invoke(this, new GatewayListChangedEventArgs(Type, House));
            } catch {
            }
        }

        /// <summary>
        /// Exceptions from StatusUpdated handlers are swallowed, so reporting status never fails
        /// for the caller.
        /// </summary>
        public void UpdateStatus(Gateway gateway, ConnectionStatus status) {
            var args = new StatusUpdatedEventArgs(gateway, status);
            try {
                StatusUpdated?.Invoke(this, args);
            } catch { }
        }

        /// <summary>
        /// As an async void method, it cannot be awaited and returns to its caller at the first
        /// await. The relay server is dropped first, then each gateway client is disconnected in
        /// turn, and GatewayList is cleared only after all of them finish.
        /// </summary>
        async public void DisconnectAll() {
            ConnectionManager.DisconnectFromRelayServer();
            foreach (Gateway g in GatewayList) {
                Logging.LogMsg("Start Disconnecting {0}", g.Address);
                await g.Client.Disconnect();
                Logging.LogMsg("End Disconnecting {0}", g.Address);
            }

            GatewayList.Clear();
        }

        void _currentGateway_GatewayConnectionChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Finds newHouse among every gateway's houses using ==. The data models, HouseData and
        /// UnitConverterData are then unsubscribed, the change is applied, and they are subscribed
        /// again. Returns false without touching any subscription when no gateway holds the house.
        /// </summary>
        public async Task<bool> ChangeCurrentHouse(House newHouse, IList<BaseModel> dataModels) {
            foreach (Gateway g in GatewayList) {
                foreach (House h in g.Houses.Values) {
                    if (newHouse == h) {
                        foreach (BaseModel dataModel in dataModels) {
                            // ConfigureAwait(false) lets the rest of the method, including the
                            // events raised below, continue off the calling synchronisation
                            // context.
                            await dataModel.Unsubscribe().ConfigureAwait(false);
                        }

                        await App.HouseData.Unsubscribe().ConfigureAwait(false);
                        await App.UnitConverterData.Unsubscribe().ConfigureAwait(false);

                        // With no current house, or the same gateway, the new house is sent as
                        // UTF-8 JSON to the CurrentHouse element, through FACPClient when present
                        // and otherwise through the house's own gateway client. A different
                        // gateway instead raises GatewayChanged, with the new gateway first and
                        // the old one second.
                        if (CurrentHouse == null || CurrentHouse.Gateway == newHouse.Gateway) {  // Same gateway, no connection reset needed
                            CurrentHouseElement.Value = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(newHouse));
                            if (App.FACPClient != null) {
                                await FACPHelper.SetDataElement(App.FACPClient, CurrentHouseElement);
                            } else {
                                await FACPHelper.SetDataElement(newHouse.Gateway.Client, CurrentHouseElement);
                            }
                        } else {
                            GatewayChanged?.Invoke(this, new GatewayChangedEventArgs(h.Gateway, CurrentHouse?.Gateway));
                        }

                        var oldHouse = CurrentHouse;
                        // Assigning CurrentHouse also updates CurrentGateway, so HouseChanged
                        // handlers already see the new gateway.
                        CurrentHouse = h;
                        HouseChanged?.Invoke(this, new HouseChangedEventArgs(h, oldHouse));
                        // HouseData subscribes according to the new house's Type.
                        await App.HouseData.Subscribe(CurrentHouse.Type);  // Subscribe to the data of the new house
                        await App.UnitConverterData.Subscribe().ConfigureAwait(false);

                        foreach (BaseModel dataModel in dataModels) {
                            await dataModel.Subscribe().ConfigureAwait(false);
                        }

                        return true;
                    }
                }
            }
            return false;
        }
    }
}
