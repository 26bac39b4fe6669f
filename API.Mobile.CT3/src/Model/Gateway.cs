/*
 * Keeps one gateway's connection over a FACP client and mirrors the houses it reports into both
 * the Houses dictionary and this observable collection. Connect either reaches the gateway
 * directly or asks a relay server to pair with MobileServer. In the relay case
 * RelayClient_CreateTurnCoupleResponded finishes the connection later, while Connect polls
 * Client.IsConnected. Once connected, SendLogin subscribes Callback to the login result and writes
 * the Login JSON. An authenticated reply makes Callback subscribe the house range and
 * MessagesData, and their updates come back through the same Callback. ConnectClient swaps in a
 * new Client on each call, so every member reads whichever Client is current.
 */
using LanriLin.Communication.Facp;
using LanriLin.Communication.RelayClient;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using API.Mobile.CT3;
using Xamarin.Forms;
using Valroza.CT3.UI.Application.Model;
using PortableLibraries;

namespace API.Mobile.CT3.Model
{
    /// <summary>
    /// The collection and Houses hold the same House instances. An update changes an existing
    /// instance in place, so only new keys and removals change the collection itself.
    /// </summary>
    public class Gateway : ObservableCollection<House>
    {
        #region Events

        public event GatewayConnectionChangedHandler GatewayConnectionChanged;
        public delegate void GatewayConnectionChangedHandler(object sender, EventArgs e);


        public event HouseListChangedHandler HouseListChanged;
        public delegate void HouseListChangedHandler(object sender, HouseListChangedEventArgs e);

        #endregion

        #region Properties

        bool LastConnected = false;

        public MessagesData MessagesData { get; private set; }

        private const int DEFAULT_RETRIES = 4;
        private const int GLOBAL_IP_RETRIES = 1;
        private const int LOCAL_IP_RETRIES = 1;
        private int _retries;

        private const int CONNECTION_DELAY = 1;

        private string _MacAddress { get; set; }

        /// <summary>
        /// Each element pairs a fixed address with a value. AddHouse, RemoveHouse and SendLogin
        /// overwrite that value before each send, so one element is reused for every request of its
        /// kind.
        /// </summary>
        IDataElement CurrentHouseElement = new DataElement(Addresses.MobileApp.CurrentHouse);
        IDataElement RemoveHouseElement = new DataElement(Addresses.MobileApp.RemoveHouse);
        IDataElement AddHouseElement = new DataElement(Addresses.MobileApp.AddHouse);
        IDataElement LoginRequestElement = new DataElement(Addresses.MobileApp.LoginRequest);
        IDataElement LoginResultElement = new DataElement(Addresses.MobileApp.LoginResult);
        /// <summary>
        /// Range subscribed in Subscribe and released in Unsubscribe, with Callback handling every
        /// element inside it.
        /// </summary>
        IDataElementRange HouseRange = new DataElementRange(Addresses.MobileApp.House, DataElementAddress.CreateRangeEndAddress(Addresses.MobileApp.House, 1));

        IAlgorithmProvider _algProvider;

        /// <summary>
        /// SendLogin serializes whatever the two fields hold at that moment, so they must be filled
        /// before Connect runs.
        /// </summary>
        public JObject Login { get;  } = new JObject(
            new JProperty("Login", String.Empty),
            new JProperty("Password", String.Empty)
        );

        /// <summary>
        /// Key: Index of MOBILE_HOUSE
        /// Value: House
        /// </summary>
        public Dictionary<int, House> Houses { get; private set; } = new Dictionary<int, House>();

        public int Port { get; set; } = 10034;
        public string LocalIPAddress { get; set; } = "127.0.0.1";

        /// <summary>
        /// The client built here does not set UseSSL and serves only until ConnectClient replaces
        /// it. GatewayCount is incremented before use, so the first gateway is named "Gateway 1".
        /// </summary>
        public Gateway()
        {
            Client = LanriLin.Communication.Facp.FacpClient.Create();

            ISocket socket = new FacpSocket();

            Client.Client = socket;

            _algProvider = DependencyService.Get<IAlgorithmProvider>(DependencyFetchTarget.NewInstance);

            Client.AlgorithmProvider = _algProvider;

            Client.WaitForResponse = false;
            GatewayName = "Gateway " + ++Gateway.GatewayCount;

            MessagesData = new MessagesData(this);
        }

        /// <summary>
        /// IPAddress.Parse throws FormatException for a string that is not an IP address.
        /// </summary>
        public Gateway(string address) : this()
        {
            Address = IPAddress.Parse(address);
        }

        public Gateway(string IPAddress, int Port) : this(IPAddress)
        {
            this.Port = Port;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The house goes out as UTF-8 JSON. While disconnected the value is only stored, and the
        /// next call overwrites it. The send is not awaited, so the method returns before it
        /// completes.
        /// </summary>
        public void AddHouse(House house)
        {
            AddHouseElement.Value = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(house));
            if (Client.IsConnected)
                FACPHelper.SetDataElement(Client, AddHouseElement);
        }


        /// <summary>
        /// Same pattern as AddHouse, but on the remove-house element.
        /// </summary>
        public void RemoveHouse(House house)
        {
            RemoveHouseElement.Value = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(house));

            if(Client.IsConnected)
                FACPHelper.SetDataElement(Client, RemoveHouseElement);
        }


        /// <summary>
        /// Does nothing unless the current Client is connected. The house range is subscribed
        /// before MessagesData.
        /// </summary>
        public async Task Subscribe()
        {
            if (Client != null && Client.IsConnected)
            {
                await FACPHelper.SubscribeRange(Client, HouseRange, Callback);

                await MessagesData.Subscribe(Client);

            }

        }


        /// <summary>
        /// Releases the same range with the same handler that Subscribe used.
        /// </summary>
        public async Task Unsubscribe()
        {
            if (Client != null && Client.IsConnected)
            {
                await FACPHelper.UnsubscribeRange(Client, HouseRange, Callback);

                await MessagesData.Unsubscribe(Client);

            }
        }


        /// <summary>
        /// Handles both house-range elements and the login result. Elements at the current-house
        /// address are ignored.
        /// </summary>
        private async void Callback(IDataElement dataElement, bool first, bool last)
        {
            if (dataElement.Address[0].Identifier == 700)
            {

                if (CurrentHouseElement.Address != dataElement.Address)
                {

                    if (dataElement.Address[1].Identifier == 10)
                    {

                        GatewayListChangeType ChangeType = GatewayListChangeType.Unknown;
                        // The index of the second address part is the key, matching the Houses
                        // dictionary.
                        int key = dataElement.Address[1].Index;
                        // An empty value is a house the gateway no longer has: it leaves the list.
                        if (dataElement.Value.Length == 0)
                        {
                            if (Houses.TryGetValue(key, out House removed))
                            {
                                Houses.Remove(key);
                                Remove(removed);
                                GatewayData.FireChanged(GatewayListChangeType.RemoveHouse, removed);
                            }
                            return;
                        }
                        var newHouse = JsonConvert.DeserializeObject<House>(Encoding.UTF8.GetString(dataElement.Value, 0, dataElement.Value.Length));
                        newHouse.Gateway = this;

                        // A known key keeps its existing House object and copies the new data into
                        // it. Views bound to that instance therefore stay attached.
                        if (Houses.ContainsKey(key))
                        {
                            ChangeType = GatewayListChangeType.UpdateHouse;
                            Houses[key].Update(newHouse);
                        }
                        else
                        {
                            ChangeType = GatewayListChangeType.AddHouse;
                            Houses.Add(key, newHouse);
                            Add(newHouse);
                        }

                        // Add and update notices fire only for the batch's last element and name
                        // only that element's house. For example, a batch of three new houses
                        // fires a single AddHouse notice, for the third.
                        if (last)
                        {
                            // Set on the first batch that ends. Nothing here sets it back to
                            // false.
                            HouseDataCollected = true;

                            GatewayData.FireChanged(ChangeType, newHouse);
                        }
                    }
                    else if (dataElement.Address[1].Identifier == 702)
                    {
                        // The value is JSON that deserializes to a LoginResult.
                        LoginResult LoginResult = JsonConvert.DeserializeObject<LoginResult>(Encoding.UTF8.GetString(dataElement.Value, 0, dataElement.Value.Length));

                        if (LoginResult.Result == Result.Authenticated)
                        {
                            GatewayName = LoginResult.GatewayName;
                            IsAuthenticated = true;
                            // House and message subscriptions start only here, so they exist only
                            // after an authenticated reply.
                            await Subscribe().ConfigureAwait(false);
                        }
                        else if(LoginResult.Result == Result.IncorrectUsername)
                        {
                            IsAuthenticated = false;
                        }
                        else if (LoginResult.Result == Result.IncorrectPassword)
                        {
                            IsAuthenticated = false;
                        }
                        else
                        {
                            IsAuthenticated = false;
                        }
                    }
                }
            }
        }

        public int CountConnectedHouses
        {
            get => Houses.Count(house => house.Value.IsConnected);
        }

        public House FirstHouse
        {
            // First on an empty dictionary throws InvalidOperationException. "First" follows
            // dictionary enumeration order, not key order.
            get => Houses.First().Value;
        }

        public House FirstConnectedHouse
        {
            // Throws InvalidOperationException when no house is connected, so check
            // HasConnectedHouses first.
            get => Houses.First(house => house.Value.IsConnected).Value;
        }

        public int CountHouses
        {
            get => Houses.Count;
        }

        public bool HasHouses
        {
            get => Houses.Count > 0;
        }

        public bool HouseDataCollected { get; private set; } = false;

        public bool HasConnectedHouses
        {
            get => Houses.Any(house => house.Value.IsConnected);
        }

        /// <summary>
        /// Raised for relay pairing responses. A response for another server id is ignored and
        /// leaves this handler attached.
        /// </summary>
        private async void RelayClient_CreateTurnCoupleResponded(object sender, TurnCoupleEventArgs args)
        {
            if(args.ServerId == MobileServer.Id)
            {

                this.Address = args.Address;
                this.Port = args.Port;

                Version version = null;
                bool useRelayServer = false;

                if(MobileServer.Version != null)
                {
                    // Version.Parse needs at least major and minor parts. A two-part string such
                    // as "3.1" gives Revision -1.
                    version = Version.Parse(MobileServer.Version);
                }

                if(version != null && version.Major >= 3 && version.Revision > 316 && !MobileServer.UseLegacyConnection)
                {
                    useRelayServer = true;
                }

                App.GatewayModel.UpdateStatus(this, ConnectionStatus.ConnectingToTurnClient);

                await Task.Delay(500);

                if (useRelayServer)
                {
                    await ConnectClient();
                }
                else
                {

                    // The relayed endpoint is appended as "host:port". An empty entry becomes
                    // "host:port", and an existing "a:1" becomes "a:1;host:port".
                    if (string.IsNullOrEmpty(MobileServer.ExtraExtra))
                    {
                        MobileServer.ExtraExtra = Address.ToString() + ":" + Port;
                    }
                    else
                    {
                        MobileServer.ExtraExtra += ";" + Address.ToString() + ":" + Port;
                    }

                    // The client connects only after the auth server accepts the updated entry.
                    if (await AuthServerData.UpdateMobileServerAsync(MobileServer))
                    {

                        await ConnectClient();

                        if (!Client.IsConnected && !useRelayServer)
                        {
                            MobileServer.ExtraExtra = "";
                            await AuthServerData.UpdateMobileServerAsync(MobileServer);
                        }
                    }

                    // Also reached when the auth server update failed and no connect was tried.
                    // Unless Client is connected, the entry is cleared and sent again.
                    if (!Client.IsConnected && !useRelayServer)
                    {
                        MobileServer.ExtraExtra = "";
                        await AuthServerData.UpdateMobileServerAsync(MobileServer);
                    }
                }

                // Detaches only after a matching response, so one pairing is handled per Connect
                // call.
                App.ConnectionManager.RelayClient.CreateTurnCoupleResponded -= RelayClient_CreateTurnCoupleResponded;

                // SendLogin does nothing when no connection came up.
                await SendLogin();

                Connecting = false;
            }
        }

        /// <summary>
        /// A new FACP client over TLS to Address:Port, the relayed address or, for a direct
        /// connection, the gateway's own. A failed connect is logged and leaves Client unconnected.
        /// </summary>
        private async Task ConnectClient()
        {
            Client = LanriLin.Communication.Facp.FacpClient.Create();
            Client.Client = new FacpSocket();
            _algProvider = DependencyService.Get<IAlgorithmProvider>(DependencyFetchTarget.NewInstance);
            Client.AlgorithmProvider = _algProvider;
            Client.Client.UseSSL = true;
            Client.WaitForResponse = false;
            
            try
            {
                await Client.Connect(Address.ToString(), Port);

                App.GatewayModel.UpdateStatus(this, ConnectionStatus.ConnectedSuccessfully);

                await Task.Delay(1000);

            }
            catch (Exception ex)
            {
                Logging.LogMsg("TURN Connection Exception {0}", ex);
            }
        }

        /// <summary>
        /// Once connected, asks the gateway to log in; its answer arrives in Callback.
        /// </summary>
        private async Task SendLogin()
        {
            // Subscribing to the result before writing the request means the reply finds Callback
            // already attached.
            if (Client != null && Client.IsConnected)
            {
                LastConnected = true;

                // Raised on every successful connect, before login has been answered.
                GatewayConnectionChanged?.Invoke(this, new EventArgs());

                Logging.LogMsg(LogLevel.Info, "{0}: {1} Connected!", DateTime.Now, Address);

                LoginRequestElement.Value = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Login));

                App.GatewayModel.UpdateStatus(this, ConnectionStatus.AutenticatingMobileServer);

                Logging.LogMsg("Subscribing...");
                await FACPHelper.Subscribe(Client, Addresses.MobileApp.LoginResult, Callback);
                Logging.LogMsg("Set data element");
                await FACPHelper.SetDataElement(Client, LoginRequestElement);
                Logging.LogMsg("Done connecting");
            }
        }

        /// <summary>
        /// Returns Failed if reaching the relay server or requesting the couple throws or fails.
        /// Only that failure disconnects from the relay server and clears Connecting. With no
        /// MobileServer, or for a direct connection, it connects to Address:Port itself.
        /// </summary>
        public async Task<ConnectResult> Connect(ConnectionManager connectionManager)
        {

            // Set first so IsConnecting reports true while the relay request is pending.
            Connecting = true;

            if(MobileServer != null && !DirectConnection)
            {
                try
                {
                    Logging.LogMsg("{0}: Attempting TURN connection", DateTime.Now);

                    if (await connectionManager.ConnectToRelayServer())
                    {
                        App.GatewayModel.UpdateStatus(this, ConnectionStatus.RequestingConnection);

                        await Task.Delay(500);

                        // The pairing response arrives later in
                        // RelayClient_CreateTurnCoupleResponded, which connects and logs in. This
                        // method only goes on to poll.
                        if (!await connectionManager.CreateRelayCouple(MobileServer, RelayClient_CreateTurnCoupleResponded))
                        {
                            throw new Exception("Requesting client failed.");

                        }
                    }
                    else
                    {
                        throw new Exception("Connecting to relay server failed.");
                    }
                }
                catch
                {
                    // Either failure lands here, including exceptions thrown by the connection
                    // manager calls themselves.
                    connectionManager.DisconnectFromRelayServer();
                    Connecting = false;
                    return ConnectResult.Failed;
                }
            }
            else
            {
                // Direct: the gateway itself at Address:Port, with the relay path's connect and login.
                await ConnectClient();
                await SendLogin();
                Connecting = false;
            }

            // Wait for the create turn connection succeeds
            int connectionCount = 0;
            // Client is re-read on each pass, so a Client swapped in by ConnectClient is seen. The
            // counter breaks after 301 waits of 100 ms, roughly 30 s. A direct connect that
            // already failed still waits out the full time.
            while(!Client.IsConnected)
            {
                await Task.Delay(100);
                connectionCount++;

                if (connectionCount > 300)
                    break;
            }

            // Success means connected, not authenticated. The login answer arrives later through
            // Callback.
            if (Client != null && Client.IsConnected)
            {
                return ConnectResult.Success;
            }
            else
            {
                Connecting = false;
                return ConnectResult.Failed;
            }
        }

        public bool IsConnected
        {
            get => (Client != null && Client.IsConnected);
        }

        /// <summary>
        /// When Client is null, both IsConnected and IsNotConnected are false.
        /// </summary>
        public bool IsNotConnected
        {
            get => (Client != null && !Client.IsConnected);
        }

        public bool IsConnecting
        {
            // True while either the client itself is connecting or a Connect call or relay handler
            // has not yet cleared Connecting.
            get => (Client != null && (Client.IsConnecting || this.Connecting));
        }

        #endregion

        public string MacAddress
        {
            get => _MacAddress;
            set
            {
                // ID is recomputed as the SHA-256 hash of the address only when the value changes,
                // so setting the same address twice does nothing.
                if (_MacAddress != value)
                {
                    _MacAddress = value;
                    ID = _algProvider.CalculateSHA256Hash(_MacAddress);
                }
            }

        }

        public GatewayData GatewayData { get; set; }


        public bool IsAuthenticated { get; private set; }

        public MobileServer MobileServer { get; set; }

        /// <summary>
        /// True when the gateway is reached at its own address rather than through the relay.
        /// </summary>
        public bool DirectConnection { get; set; }


        /// <summary>
        /// Shared by all gateways and only incremented in the constructor, so names keep counting
        /// across instances.
        /// </summary>
        public static int GatewayCount = 0;

        public string ID { get; set; }

        public string GatewayName { get; set; }

        public IPAddress Address { get; set; }

        public IFacpClient Client { get; private set; }
        /// <summary>
        /// Set by Connect. Cleared on a failed result, after a direct connect and login, or at the
        /// end of a matching relay response.
        /// </summary>
        public bool Connecting { get; set; }


    }

    public class HouseListChangedEventArgs
    {

    }

    #region EventArgs

    /// <summary>
    /// Pairs a gateway with the result of one connection attempt.
    /// </summary>
    public class ConnectionAttemptEventArgs : EventArgs
    {
        public Gateway Gateway { get; set; }

        public ConnectResult ConnectResult { get; set; }
    }

    /// <summary>
    /// Carries a house before and after a change.
    /// </summary>
    public class HouseChangedEventArgs : EventArgs
    {
        public HouseChangedEventArgs(House NewHouse, House OldHouse)
        {
            this.NewHouse = NewHouse;
            this.OldHouse = OldHouse;
        }

        public House NewHouse { get; private set; }
        public House OldHouse { get; private set; }
    }

    public class HouseDisconnectedEventArgs : EventArgs
    {
        public HouseDisconnectedEventArgs(House House)
        {
            this.House = House;
        }

        public House House { get; private set; }
    }

    /// <summary>
    /// The change type and house passed by GatewayData.FireChanged-style notices built from
    /// Callback's add, update or remove cases.
    /// </summary>
    public class GatewayListChangedEventArgs : EventArgs
    {
        public GatewayListChangedEventArgs(GatewayListChangeType ChangeType, House ChangedHouse)
        {
            this.ChangeType = ChangeType;
            this.ChangedHouse = ChangedHouse;
        }

        public House ChangedHouse { get; private set; }
        public GatewayListChangeType ChangeType { get; private set; }
    }

    public class GatewayChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries the newly selected and the previously selected gateway.
        /// </summary>
        public GatewayChangedEventArgs(Gateway NewGateway, Gateway OldGateway)
        {
            this.NewGateway = NewGateway;
            this.OldGateway = OldGateway;
        }

        public Gateway NewGateway { get; private set; }
        public Gateway OldGateway { get; private set; }
    }

    public class GatewayDisconnectedEventArgs : EventArgs
    {
        public GatewayDisconnectedEventArgs(Gateway Gateway)
        {
            this.Gateway = Gateway;
        }

        public Gateway Gateway { get; private set; }
    }

    #endregion

    /// <summary>
    /// Pairs a gateway with the connection status reported for it.
    /// </summary>
    public class StatusUpdatedEventArgs : EventArgs
    {
        public StatusUpdatedEventArgs(Gateway gateway, ConnectionStatus status)
        {
            this.Gateway = gateway;
            Status = status;
        }

        public Gateway Gateway { get; private set; }

        public ConnectionStatus Status { get; private set; }
    }

}
