using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using API.Mobile.CT3.Model;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    /// <summary>
    /// Moves the app on after Login: builds the gateway list (the signed-in user's mobile servers,
    /// or the typed address for a direct connection), connects it, and polls until a connected
    /// house is opened in MainPage or the attempt has failed. StatusText is what the sign-in
    /// screen's status label shows.
    /// </summary>
    public class LoginManager : INotifyPropertyChanged
    {
        public static string ConnectingText = "Gateways Are Connecting ({0} / {1})";

        /// <summary>
        /// A direct connection learns nothing about the gateway's software, so the gateway is taken
        /// to be of the generation that answers the login request (the first version the relay
        /// path treats as current).
        /// </summary>
        public const string DirectGatewayVersion = "3.0.0.317";

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised on the main thread when the sign-in has ended: Success once MainPage is shown,
        /// Failed when no gateway could be connected.
        /// </summary>
        public event EventHandler<LoginEventArgs> LoginStatus;

        private readonly App _app;
        private string _statusText;

        public LoginManager(App app)
        {
            _app = app;
        }

        public string StatusText
        {
            get => _statusText;
            set
            {
                if (_statusText != value)
                {
                    _statusText = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StatusText)));
                }
            }
        }

        /// <summary>
        /// The relay reservation id of this user on this phone: HMAC-MD5 of the user name and the
        /// device name, so the same user on the same phone always gets the same ClientId.
        /// </summary>
        public static Guid CreateClientId(string username)
        {
            // The key is fixed, so changing it changes every ClientId produced from then
            // on.
            var hash = new HMACMD5(Encoding.UTF8.GetBytes("<client-id-hmac-key>"));
            var hmacMd5Bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(username + Xamarin.Essentials.DeviceInfo.Name));

            // HMACMD5 yields 16 bytes, exactly what the Guid(byte[]) constructor needs.
            return new Guid(hmacMd5Bytes);
        }

        /// <summary>
        /// A sign-in (reconnect false) replaces the gateway list and connects every gateway in
        /// turn. A reconnect (the reconnect timer) connects again only the gateways that are neither
        /// connected nor connecting, keeping the list and the current house.
        /// </summary>
        public void StartConnecting(bool reconnect = false)
        {
            if (reconnect)
            {
                Reconnect();
                return;
            }

            var gatewayModel = App.GatewayModel;
            gatewayModel.GatewayList.Clear();

            try
            {
                if (App.LoginData.DirectConnection || App.LoginData.ShowMode)
                {
                    AddDirectGateway(App.LoginData.IPAddress1);
                }
                else
                {
                    foreach (var server in App.AuthServerData.MobileServers)
                        gatewayModel.AddGateway(server);
                }
            }
            catch (Exception ex)
            {
                // An address that is not an IP literal leaves the list short; ConnectionCallback
                // reports the failure when nothing connects.
                Logging.LogMsg("LoginManager: {0}", ex.Message);
            }

            // App never attaches its list handler itself (sign-out and a long sleep detach it), so
            // every sign-in attaches it once.
            gatewayModel.GatewayListChanged -= _app.GatewayModel_GatewayListChanged;
            gatewayModel.GatewayListChanged += _app.GatewayModel_GatewayListChanged;

            _ = gatewayModel.StartConnecting();
        }

        /// <summary>
        /// The direct gateway is reached at the typed address on App.Port with the same gateway
        /// login as a mobile server. Its MobileServer record holds what the pages read of a mobile
        /// server: the address, the port and the version.
        /// </summary>
        private void AddDirectGateway(string address)
        {
            var gatewayModel = App.GatewayModel;
            gatewayModel.AddGateway(address, App.Port, address);

            var gateway = gatewayModel.GatewayList.Last();
            gateway.DirectConnection = true;
            gateway.MobileServer = new MobileServer
            {
                MobileServerName = address,
                IpAddress = address,
                LocalIpAddress = address,
                Port = App.Port,
                Version = DirectGatewayVersion,
                ParsedVersion = Version.Parse(DirectGatewayVersion)
            };
        }

        private async void Reconnect()
        {
            foreach (var gateway in App.GatewayModel.GatewayList.Where(g => !g.IsConnected && !g.IsConnecting).ToList())
            {
                Logging.LogMsg("Gateway {0} Reconnecting", gateway.Address);
                await gateway.Connect(App.ConnectionManager);

                // A connect makes a new client: the current gateway's popups follow it.
                if (gateway == App.GatewayModel.CurrentGateway)
                    gateway.Client.ShowPopupMessage += _app._client_ShowPopupMessage;
            }
        }

        /// <summary>
        /// Timer tick (Device.StartTimer, every second after StartConnecting): true keeps polling,
        /// false stops it once the app has moved on or the sign-in has failed.
        /// </summary>
        public bool ConnectionCallback()
        {
            var gatewayModel = App.GatewayModel;

            Logging.LogMsg("Connecting: {0}, Connected: {1}, Authenticated: {2}",
                gatewayModel.CountGatewaysConnecting,
                gatewayModel.CountGatewaysConnected,
                gatewayModel.CountGatewaysAuthenticated);

            if (gatewayModel.GatewaysAreConnecting)
            {
                // The dots grow by one each tick and wrap after ten, e.g.
                // "Gateways Are Connecting (0 / 1)...".
                string connecting = String.Format(ConnectingText, gatewayModel.CountGatewaysConnected, gatewayModel.GatewayList.Count);
                int dots = StatusText != null && StatusText.StartsWith(connecting) ? StatusText.Length - connecting.Length : 0;
                StatusText = connecting + new string('.', dots % 10 + 1);
                return true;
            }

            if (gatewayModel.GatewaysAreAuthenticated)
            {
                // The first connected house of the first authenticated gateway that has one.
                var house = gatewayModel.GatewayList
                    .Where(gateway => gateway.IsAuthenticated)
                    .SelectMany(gateway => gateway.Houses.Values)
                    .FirstOrDefault(h => h.IsConnected);

                if (house != null)
                {
                    gatewayModel.CurrentHouse = house;
                    _ = gatewayModel.ChangeCurrentHouse(house, new List<BaseModel>());
                    // Popups from the selected house's gateway reach the app's alert.
                    house.Gateway.Client.ShowPopupMessage += _app._client_ShowPopupMessage;
                    _app.MainPage = new MainPage();
                    gatewayModel.ReconnectTimerRunning = true;
                    LoginStatus?.Invoke(this, new LoginEventArgs { Result = LoginResult.Success });
                    return false;
                }

                if (gatewayModel.GatewaysAreConnected)
                {
                    // Signed in; the houses are still arriving.
                    StatusText = String.Format(ConnectingText, gatewayModel.CountGatewaysConnected, gatewayModel.GatewayList.Count);
                    return true;
                }

                // Signed in, but no house is connected: the user can add one.
                var mainPage = new MainPage();
                ((mainPage.Flyout as MasterPage).ListView.ItemsSource as List<MasterPageItem>).RemoveAll(item =>
                    item.TargetType != typeof(App_Screens.LoginScreen) && item.TargetType != typeof(HouseManagement));
                mainPage.Detail = new NavigationPage(new HouseManagement());
                _app.MainPage = mainPage;
                gatewayModel.ReconnectTimerRunning = true;
                LoginStatus?.Invoke(this, new LoginEventArgs { Result = LoginResult.Success });
                return false;
            }

            if (!gatewayModel.GatewaysAreConnected)
            {
                StatusText = "Unable to connect";
                LoginStatus?.Invoke(this, new LoginEventArgs { Result = LoginResult.Failed });
                return false;
            }

            // Connected, the gateway's login answer has not come yet.
            return true;
        }
    }
}
