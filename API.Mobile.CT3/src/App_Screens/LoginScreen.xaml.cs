/*
 * Drives the login page: it picks a saved-PIN layout or a credentials layout, enables Login from
 * what is typed, and starts a connection either straight to a gateway or through an authentication
 * server. OnAppearing looks for a saved account under the service name used throughout.
 * Login_Clicked fills App.LoginData and App.AuthServerData from that account or from the entries,
 * then hands off to App.LoginManager, whose ConnectionCallback a one-second device timer polls.
 * Failures return through the LoginStatus event, which is subscribed only while the page shows,
 * and LoginFailed restores the editable state.
 */
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Resx;
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using PortableLibraries;
using ProtoType;
using API.Mobile.CT3.App_Screens.Controls;
using Xamarin.Auth;
using Xamarin.Essentials;
using Device = Xamarin.Forms.Device;

namespace API.Mobile.CT3.App_Screens
{
    public partial class LoginScreen
    {
        /// <summary>
        /// These expose XAML controls under the names the rest of this class uses; IPAddress1 and
        /// Login are read through them everywhere below.
        /// </summary>
        public Entry IPAddress1 => IpAddress1;
        public Button Login => login;
        /// <summary>
        /// These status texts go to App.LoginManager.StatusText; DirectConnectionText is set just
        /// before a direct or show-mode connection starts.
        /// </summary>
        public static string AcquiringServersText = "Acquiring Mobile Servers...";
        public static string DirectConnectionText = "Making direct connection to gateway...";

        private const int DEFAULT_GET_HOUSE_RETRIES = 1;
        /// <summary>
        /// These are the two captions for AuthServerLabel; the label's text is how the tap-counted
        /// mode shows on screen.
        /// </summary>
        private static string NormalModeLabel = "Authentication Server: ";
        private static string ShowModeLabel = "Authentication Server Login: ";
        /// <summary>
        /// ForgotPin_OnClicked sets this; once true, Login_Clicked ignores saved PIN accounts and
        /// uses typed credentials for the rest of this page's life.
        /// </summary>
        private bool _forgotPIN;
        /// <summary>
        /// These are tap counters for the hidden label gestures; each climbs from zero to its
        /// threshold, then counts back down to leave the mode.
        /// </summary>
        private int CountTaps;
        private int ShowIpCountTaps;

        public LoginScreen()
        {
            InitializeComponent();

            // Show mode is reset on each construction, so the label starts with NormalModeLabel
            // and the direct-connection toggle and PIN entry start hidden.
            App.LoginData.ShowMode = false;

            AuthServerLabel.Text = App.LoginData.ShowMode ? ShowModeLabel : NormalModeLabel;
            ConnectDirectlyLabel.IsVisible = false;
            DirectConnection.IsVisible = false;
            PINCodeEntry.IsVisible = false;

            AuthServerLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(OnLabelClicked)
            });

            VersionNumber.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(OnVersioNumberClicked)
            });
            

            // Both enable checks run once with null arguments to set the first Login state; the
            // credentials check runs second, so its result is what Login.IsEnabled keeps, e.g. an
            // empty username leaves the button disabled.
            IPAddress_TextChanged(null, null);
            AuthServerCredentials_TextChanged(null, null);
            // WPF skips the build-number service and keeps the XAML text; a null build number
            // becomes an empty label.
            if (Device.RuntimePlatform != "WPF")
                VersionNumber.Text = DependencyService.Get<IGetBuildNumber>().GetBuildNumber() ?? "";

            // XAML bindings read from the shared login manager, such as the StatusText this class
            // sets at each stage.
            BindingContext = App.LoginManager;
        }

        protected override async void OnAppearing()
        {
            var isPinExisting = true;
            // The handler is added on every appearance and removed again in OnDisappearing.
            App.LoginManager.LoginStatus += LoginManager_LoginStatusChanged;
            // Check we have an existing mobile user
            var accounts = await SecureStorageAccountStore.FindAccountsForServiceAsync("LanriLin Mobile");
            // Any saved account under the service name counts as an existing PIN; the count alone
            // decides the layout below.
            if (accounts.Count == 0)
                isPinExisting = false;
            // Show mode keeps the full layout with the show caption; otherwise a saved PIN hides
            // every credential and connection control, leaving only the PIN entry and the Forgot
            // PIN link.
            if (App.LoginData.ShowMode)
            {
                AuthServerLabel.Text = ShowModeLabel;
            }
            else if (isPinExisting)
            {
                IPAddress1.IsVisible = false;
                AuthServerPassword.IsVisible = false;
                AuthServerUsername.IsVisible = false;
                DirectConnection.IsVisible = false;
                DirectConnection.IsVisible = false;
                PINNumberSwitch.IsVisible = false;
                PINNumberLabel.IsVisible = false;
                Register.IsVisible = false;
                AuthServerLabel.IsVisible = false;
                ConnectDirectlyLabel.IsVisible = false;
                PINCodeEntry.Placeholder = "PIN Number";
                PINCodeEntry.IsVisible = true;
                ForgotPin.IsVisible = true;
            }

            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            // Undoes OnAppearing's subscription, so only the screen shown handles a failure.
            App.LoginManager.LoginStatus -= LoginManager_LoginStatusChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Only a Failed result reaches LoginFailed; other results are ignored here.
        /// </summary>
        private void LoginManager_LoginStatusChanged(object sender, LoginEventArgs e)
        {
            if (e.Result == LoginResult.Failed)
            {
                LoginFailed();
            }
        }

        /// <summary>
        /// In normal mode, five taps (CountTaps 0 to 5) switch the caption to ShowModeLabel; in
        /// show mode each tap counts down, and at zero NormalModeLabel returns. Both paths reveal
        /// the DirectConnection switch, turn it off and call Switch_Changed, so the layout and
        /// Login state are recomputed.
        /// </summary>
        private void OnLabelClicked()
        {
            Logging.LogMsg("Label Clicked");
            if (App.LoginData.ShowMode)
            {
                Logging.LogMsg("In Show Mode: {0}", CountTaps);
                CountTaps--;
                if (CountTaps <= 0)
                {
                    Logging.LogMsg("Leave Show Mode");
                    App.LoginData.ShowMode = false;
                    DirectConnection.IsVisible = true;

                    AuthServerLabel.Text = NormalModeLabel;
                    DirectConnection.IsToggled = false;
                    Switch_Changed(null, null);
                }
            }
            else
            {
                Logging.LogMsg("Not In Show Mode: {0}", CountTaps);
                CountTaps++;
                if (CountTaps >= 5)
                {
                    Logging.LogMsg("Enter Show Mode");
                    App.LoginData.ShowMode = false;
                    DirectConnection.IsVisible = true;

                    AuthServerLabel.Text = ShowModeLabel;
                    DirectConnection.IsToggled = false;
                    Switch_Changed(null, null);
                }
            }
        }

        /// <summary>
        /// Three taps (ShowIpCountTaps 0 to 3) ask the UDP locator for a mobile server on port
        /// 58080 and show its address in place of the version, or the build number plus an asterisk
        /// when none answers; while the address shows, taps count down and zero restores the plain
        /// build number.
        /// </summary>
        private void OnVersioNumberClicked()
        {
            Logging.LogMsg("Label Clicked");
            if (App.LoginData.ShowIP)
            {
                Logging.LogMsg("Showing IP: {0}", ShowIpCountTaps);
                ShowIpCountTaps--;
                if (ShowIpCountTaps <= 0)
                {
                    Logging.LogMsg("Hiding IP");
                    App.LoginData.ShowIP = false;
                    if (Device.RuntimePlatform != "WPF")
                        VersionNumber.Text = $"{DependencyService.Get<IGetBuildNumber>().GetBuildNumber()}";
                }
            }
            else
            {
                Logging.LogMsg("Not Showing IP: {0}", ShowIpCountTaps);
                ShowIpCountTaps++;
                if (ShowIpCountTaps >= 3)
                {
                    Logging.LogMsg("Show Mobile Server IP");
                    App.LoginData.ShowIP = true;
                    var mobileServerIp = DependencyService.Get<IUdpLocateClient>().FindMobileServer(58080);
                    if (mobileServerIp != null)
                    {
                        VersionNumber.Text = mobileServerIp;

                    }
                    else
                    {
                        if (Device.RuntimePlatform != "WPF")
                            VersionNumber.Text = $"{DependencyService.Get<IGetBuildNumber>().GetBuildNumber()}" + "*";
                    }
                }
            }
        }

        /// <summary>
        /// The handler locks inputs and fills login data, then either starts a direct or show-mode
        /// connection at once or logs into the authentication server and fetches the user's mobile
        /// servers first. Device.StartTimer calls ConnectionCallback each second while it returns
        /// true; failures arrive later through LoginStatus.
        /// </summary>
        private async void Login_Clicked(object sender, EventArgs e)
        {
            LoginStatus.IsVisible = true;
            Login.IsEnabled = false;

            // Use the PIN number if it exists
            var accounts = await SecureStorageAccountStore.FindAccountsForServiceAsync("LanriLin Mobile");
            // The saved PIN is used only when an account exists and Forgot PIN was not pressed;
            // each non-null account is compared, and the first mismatch re-enables the entry,
            // shows the incorrect-PIN message and ends the attempt.
            if (accounts.Count > 0 && !_forgotPIN)
            {
                var pinMatched = false;
                foreach (var account in accounts)
                    if (account != null)
                    {
                        PINCodeEntry.IsEnabled = false;
                        if (account.Properties["PINNumber"] != PINCodeEntry.Text)
                        {
                            PINCodeEntry.IsEnabled = true;
                            App.LoginManager.StatusText = AppResources.Pin_Incorrect_Message;
                            Login.IsEnabled = true;
                            return;
                        }
                        else
                        {
                            App.AuthServerData.LoginData.Username = account.Username;
                            App.AuthServerData.LoginData.Password = account.Properties[AppResources.UserLevels_UserLogin_PasswordText];
                            pinMatched = true;
                        }
                    }
                // This is reached when every saved account was null, so nothing matched and no
                // login starts.
                if (!pinMatched)
                {
                    Login.IsEnabled = true;
                    return;
                }
            }
            else
            {
                // Without a usable PIN, the typed credentials and switch state go into shared
                // login data; inputs stay disabled until LoginFailed or the failure branch below
                // re-enables them.
                IPAddress1.IsEnabled = false;
                AuthServerPassword.IsEnabled = false;
                AuthServerUsername.IsEnabled = false;
                DirectConnection.IsEnabled = false;
                App.LoginData.DirectConnection = DirectConnection.IsToggled;
                App.AuthServerData.LoginData.Username = AuthServerUsername.Text;
                App.AuthServerData.LoginData.Password = AuthServerPassword.Text;
            }

            App.LoginData.Username = "admin";
            App.LoginData.Password = "admin";
            App.LoginData.IPAddress1 = IPAddress1.Text;

            // Show mode takes the same path as a direct connection and skips the authentication
            // server.
            if (App.LoginData.DirectConnection || App.LoginData.ShowMode)
            {
                App.LoginManager.StatusText = DirectConnectionText;
                App.LoginManager.StartConnecting();
                Logging.LogMsg("Start LoginScreen.ConnectionCallback: {0}", DateTime.Now);
                Device.StartTimer(TimeSpan.FromSeconds(1), App.LoginManager.ConnectionCallback);
            }
            else
            {
                App.LoginManager.StatusText = "Logging into Authentication Server...";

                if (await App.AuthServerData.LoginAsync(App.AuthServerData.LoginData))
                {
                    // A PIN record is saved only after a successful server login with the PIN
                    // switch on; SetupPinNumber is not awaited, so connecting continues while it
                    // saves.
                    if (PINNumberSwitch.IsToggled) SetupPinNumber();

                    // Create client GUID: Id of Account + Device Name
                    App.AuthServerData.ClientId = LoginManager.CreateClientId(App.AuthServerData.LoginData.Username);

                    // Go get mobile servers data
                    App.LoginManager.StatusText = "Acquiring Mobile Servers...";
                    App.AuthServerData.MobileServers = await App.AuthServerData.GetMyMobileServers("api/MobileServers");

                    // A null list and an empty list both fall through to House Management.
                    if (App.AuthServerData.MobileServers?.Count > 0)
                    {
                        App.LoginManager.StartConnecting();
                        Logging.LogMsg("Start LoginScreen.ConnectionCallback: {0}", DateTime.Now);
                        Device.StartTimer(TimeSpan.FromSeconds(1), App.LoginManager.ConnectionCallback);
                    }
                    else
                    {
                        // Navigate to House Management page
                        App.LoginManager.StatusText = "No Mobile Servers Added! Navigating to House Management...";
                        // The status message stays on screen for three seconds before the page is
                        // replaced.
                        await Task.Delay(3000);
                        // A new MainPage becomes the app root, with its flyout pruned to the Login
                        // and House Management entries and House Management as detail; inside this
                        // block the local Login hides the Login property.
                        var Login = new MainPage();
                        ((Login.Flyout as MasterPage).ListView.ItemsSource as List<MasterPageItem>).RemoveAll((item) =>
                            !(item.TargetType == typeof(LoginScreen) || item.TargetType == typeof(HouseManagement)));
                        Login.Detail = new NavigationPage(new HouseManagement());
                        Application.Current.MainPage = Login;
                    }
                }
                else
                {
                    // When the server login fails, every input is restored so the user can correct
                    // the credentials and retry.
                    PINCodeEntry.IsEnabled = true;
                    App.LoginManager.StatusText = "Error: Unable to connect to Authentication Server";
                    Login.IsEnabled = true;
                    IPAddress1.IsEnabled = true;
                    AuthServerPassword.IsEnabled = true;
                    AuthServerUsername.IsEnabled = true;
                    DirectConnection.IsEnabled = true;
                }
            }
        }

        private void Entry_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Each failed attempt recovers here: the relay connection is dropped, all inputs are
        /// re-enabled, the gateway list is emptied and the Forgot PIN caption is restored.
        /// LoginManager_LoginStatusChanged does not use the false return.
        /// </summary>
        private bool LoginFailed()
        {
            App.LoginManager.StatusText = "Unable to connect";
            App.ConnectionManager.DisconnectFromRelayServer();
            Login.IsEnabled = true;
            IPAddress1.IsEnabled = true;
            AuthServerPassword.IsEnabled = true;
            AuthServerUsername.IsEnabled = true;
            DirectConnection.IsEnabled = true;
            PINCodeEntry.IsEnabled = true;

            App.GatewayModel.GatewayList.Clear();

            ForgotPin.Text = "Forgot PIN";
            return false;
        }

        /// <summary>
        /// Pressing Completed on the IP, PIN or password entry acts as a Login tap, whatever the
        /// button's enabled state.
        /// </summary>
        private void EnterIPCompleted(object sender, EventArgs e)
        {
            Login_Clicked(null, null);
        }

        private void EnterPINCompleted(object sender, EventArgs e)
        {
            Login_Clicked(null, null);
        }

        private void EnterPasswordCompleted(object sender, EventArgs e)
        {
            Login_Clicked(null, null);
        }

        private void Switch_Changed(object sender, ToggledEventArgs e)
        {
            if (!DirectConnection.IsToggled)
            {
                IPAddress1.IsVisible = false;
                AuthServerUsername.IsVisible = true;
                AuthServerPassword.IsVisible = true;
                AuthServerLabel.IsVisible = true;
                PINNumberSwitch.IsVisible = true;
                if (PINNumberSwitch.IsToggled)
                    PINCodeEntry.IsVisible = true;
            }
            else
            {
                IPAddress1.IsVisible = true;
                AuthServerUsername.IsVisible = false;
                AuthServerPassword.IsVisible = false;
                AuthServerLabel.IsVisible = false;
                PINCodeEntry.IsVisible = false;
                PINNumberSwitch.IsVisible = false;
            }

            Login.IsEnabled = (DirectConnection.IsToggled && !string.IsNullOrEmpty(IPAddress1.Text)) ||
                              (!DirectConnection.IsToggled && !string.IsNullOrEmpty(AuthServerUsername.Text) &&
                               !string.IsNullOrEmpty(AuthServerPassword.Text));
        }

        private void PINSwitch_Changed(object sender, ToggledEventArgs e)
        {
            // Turning the switch off also clears the PIN, so SetupPinNumber's blank check stops
            // any save.
            if (!PINNumberSwitch.IsToggled)
            {
                PINCodeEntry.IsVisible = false;
                PINCodeEntry.Text = "";
            }
            else
                PINCodeEntry.IsVisible = true;
        }

        private void IPAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            Login.IsEnabled = DirectConnection.IsToggled &&
                              Regex.Match(IPAddress1.Text, @"^([0-9]{1,3})\.([0-9]{1,3})\.([0-9]{1,3})\.([0-9]{1,3})$")
                                  .Captures.Count > 0;
        }

        /// <summary>
        /// Login is enabled only in authentication-server mode with both fields non-empty.
        /// </summary>
        private void AuthServerCredentials_TextChanged(object sender, TextChangedEventArgs e)
        {
            Login.IsEnabled = !DirectConnection.IsToggled && !string.IsNullOrEmpty(AuthServerUsername.Text) &&
                              !string.IsNullOrEmpty(AuthServerPassword.Text);
        }

        private async void Register_OnClicked(object sender, EventArgs e)
        {
            var registerPage = new Register();
            await Navigation.PushAsync(registerPage);
        }

        private void PINCodeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Lengths 4 through 10 are accepted, e.g. "1234" enables Login, while an 11-character
            // entry disables it.
            Login.IsEnabled = PINCodeEntry.Text.Length >= 4 && !(PINCodeEntry.Text.Length > 10);
        }

        /// <summary>
        /// The typed username, password and PIN are saved as an account under the service name that
        /// OnAppearing and Login_Clicked search, which brings up the PIN layout next time; any
        /// blank field skips the save.
        /// </summary>
        private async void SetupPinNumber()
        {
            if (string.IsNullOrWhiteSpace(AuthServerUsername.Text) ||
                string.IsNullOrWhiteSpace(AuthServerPassword.Text) ||
                string.IsNullOrWhiteSpace(PINCodeEntry.Text))
                return;
            var account = new Account
            {
                Username = AuthServerUsername.Text,
                Properties = { { "Password", AuthServerPassword.Text }, { "PINNumber", PINCodeEntry.Text } }
            };
            await SecureStorageAccountStore.SaveAsync(account, "LanriLin Mobile");
        }

        private void PINCodeEntry_OnFocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// The PIN layout switches back to credentials: _forgotPIN makes the next login ignore
        /// saved accounts, the credential and PIN-switch controls reappear, and the PIN entry is
        /// relabelled for a new PIN and stays hidden until the switch is on.
        /// </summary>
        private void ForgotPin_OnClicked(object sender, EventArgs e)
        {
            _forgotPIN = true;
            AuthServerPassword.IsVisible = true;
            AuthServerUsername.IsVisible = true;
            PINNumberSwitch.IsVisible = true;
            PINNumberLabel.IsVisible = true;
            Register.IsVisible = true;
            AuthServerLabel.IsVisible = true;
            ConnectDirectlyLabel.IsVisible = false;
            PINCodeEntry.Placeholder = "Save a PIN Number";
            ForgotPin.IsVisible = false;
            PINCodeEntry.IsVisible = false;
        }
    }
}
