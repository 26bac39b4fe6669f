/*
 * Collects the details for a new account and validates each field as it is edited. It then
 * registers and logs the user in with the authentication server, and waits for gateway connections
 * before choosing the app's next main page. The text-changed handlers set private validity flags.
 * The unfocus handler adds server checks for the GUID and the username, and it recomputes whether
 * the register button is enabled from all six flags. After registration and login succeed, the
 * page either starts connecting to the user's mobile servers and polls ConnectionCallback once a
 * second, or, with no servers, goes straight to a main page that only offers house management.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
    public partial class Register : ContentPage
    {
        /// <summary>
        /// These validity flags are read together when the register button is re-evaluated. All of
        /// them start false except _nameValid, which no handler here ever clears, so the name field
        /// never blocks registration.
        /// </summary>
        private bool _emailValid = false, _usernameValid = false, _passwordValid = false, 
            _passwordVerified = false, _guidValid = false, _nameValid = true;

        /// <summary>
        /// This is the format for the connecting status: {0} is the connected gateway count and {1}
        /// is the total. ConnectionCallback compares all but the last six characters of the
        /// formatted text. For single-digit counts such as "(1 / 3)", that leaves the fixed prefix
        /// up to and including the opening parenthesis.
        /// </summary>
        public static string ConnectingText = "Gateways Are Connecting ({0} / {1})";
        public static string Loading1Text = ".";
        public static string Loading2Text = "..";
        public static string Loading3Text = "...";
        public static string Loading4Text = "....";
        public static string AcquiringServersText = "Acquiring Mobile Servers...";
        public static string DirectConnectionText = "Making direct connection to gateway...";
        public Register()
        {
            InitializeComponent();
        }

        private void Entry_OnFocused(object sender, FocusEventArgs e)
        {
        }

        private void AuthServerUsername_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // A username must be 6 to 32 characters long. It must start with letters, followed
                // by groups of one optional dot, underscore, hyphen, letter or digit, each
                // followed by letters or digits. So separators never sit side by side or at the
                // end: "mark.smith1" passes and "mark..smith" fails. A null Text or a regex
                // timeout lands in the catch and marks the name invalid.
                if (AuthServerUsername.Text.Length >= 6 && AuthServerUsername.Text.Length <= 32)
                {
                    _usernameValid = Regex.IsMatch(AuthServerUsername.Text, "^([A-Za-z]+([a-z._0-9-]?[A-Za-z0-9]+)*)$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
                }
                else
                {
                    _usernameValid = false;
                }
            }
            catch(Exception)
            {
                _usernameValid = false;
            }

        }

        private async void Entry_OnUnfocused(object sender, FocusEventArgs e)
        {
            var entry = (Entry)sender;
            // Leaving the GUID field asks the server to verify it each time. Leaving the username
            // field checks availability only if the format check passed, and that result replaces
            // the format flag until the next text change recomputes it.
            if (entry.Equals(GuidEntry))
            {
                _guidValid = await App.AuthServerData.VerifyGuid(GuidEntry.Text);
            }
            else if (entry.Equals(AuthServerUsername))
            {
                if (_usernameValid)
                {
                    _usernameValid = await App.AuthServerData.UsernameAvailable(entry.Text);
                }
            }
            // This is the only place the button is turned back on, so changes to validity made
            // while typing reach the button only after some entry loses focus.
            RegisterBtn.IsEnabled = _emailValid && _nameValid &&  _usernameValid && _passwordValid && _passwordVerified && _guidValid;
        }

        private void EnterPasswordCompleted(object sender, EventArgs e)
        {
            AuthServerPassword.Unfocus();
        }

        private void AuthServerCredentials_TextChanged(object sender, TextChangedEventArgs args)
        {
            _passwordVerified = (AuthServerPassword.Text == VerifyPasswordEntry.Text) ? true : false;
            try
            {
                // A password must be 6 to 128 characters long and contain at least one digit, one
                // lowercase letter and one uppercase letter. For example, "Abc123" passes and
                // "abc123" fails. Only a regex timeout is caught here.
                if (AuthServerPassword.Text.Length >= 6 && AuthServerPassword.Text.Length <= 128)
                {
                    _passwordValid = Regex.IsMatch(AuthServerPassword.Text, @"^(?=.*\d)(?=.*[a-z])(?=.*[A-Z])(?=.*[a-zA-Z]).{6,}$", RegexOptions.None, TimeSpan.FromMilliseconds(250));
                }
                else
                {
                    _passwordValid = false;
                }
            }
            catch (RegexMatchTimeoutException)
            {
                _passwordValid = false;
            }
        }

        private void VerifyPasswordEntry_Completed(object sender, EventArgs e)
        {
            VerifyPasswordEntry.Unfocus();
        }

        private void VerifyPasswordEntry_TextChanged(object sender, TextChangedEventArgs args)
        {
            // Checked when the confirm field changes; AuthServerCredentials_TextChanged rechecks
            // it when the first password changes.
            _passwordVerified = (AuthServerPassword.Text == VerifyPasswordEntry.Text) ? true : false;
        }

        private void AuthServerEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            string userInput = AuthServerEmail.Text;
            _emailValid = IsValidEmail(userInput);
        }

        private void AuthServerName_TextChanged(object sender, TextChangedEventArgs e)
        {
            _nameValid = true;
        }
        private void GuidEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        private void GuidEntry_Completed(object sender, EventArgs e)
        {
            GuidEntry.Unfocus();
        }
        private void AuthServerUsername_Completed(object sender, EventArgs e)
        {
            AuthServerUsername.Unfocus();
        }

        private async void Register_Clicked(object sender, EventArgs e)
        {
            // Every input is disabled while registration and login run, so the submitted values
            // cannot change mid-request. The failure branches below turn the fields back on but
            // leave the button off until an entry's unfocus recomputes it.
            RegisterBtn.IsEnabled = false;
            VerifyPasswordEntry.IsEnabled = false;
            AuthServerPassword.IsEnabled = false;
            AuthServerEmail.IsEnabled = false;
            GuidEntry.IsEnabled = false;
            AuthServerName.IsEnabled = false;
            AuthServerUsername.IsEnabled = false; 
            LoginStatus.Text = String.Format("Registering New User: {0}...", AuthServerUsername.Text);

            // The role is the same fixed value for every account registered here, and the
            // confirmation password is sent along with the password.
            Model.RegisterViewModel registerData = new Model.RegisterViewModel()
            {
                ConfirmPassword = VerifyPasswordEntry.Text,
                Password = AuthServerPassword.Text,
                Email = AuthServerEmail.Text,
                MobileServerGuid = GuidEntry.Text,
                Name = AuthServerName.Text,
                Role = "Farm Manager",
                Username = AuthServerUsername.Text
            };
            if (await App.AuthServerData.RegisterUser(registerData))
            {
                LoginStatus.Text = AuthServerUsername.Text + " Registered Successfully...";

                // The same credentials become the login data, so the new account is logged in
                // straight after registering, with remember-me off.
                App.AuthServerData.LoginData = new Model.ApiLoginModel()
                {
                    Password = registerData.Password,
                    Username = registerData.Username,
                    RememberMe = false
                };
                // This leaves the success message on screen for half a second before the status
                // text is replaced.
                await Task.Delay(500);

                LoginStatus.Text = "Logging into Authentication Server...";
                if (await App.AuthServerData.LoginAsync(App.AuthServerData.LoginData))
                {
                    App.AuthServerData.ClientId = LoginManager.CreateClientId(registerData.Username);
                    LoginStatus.Text = "Acquiring Mobile Servers...";
                    App.AuthServerData.MobileServers = await App.AuthServerData.GetMyMobileServers("api/MobileServers");
                    // A null server list makes the comparison false, so it is handled the same way
                    // as an empty list.
                    if (App.AuthServerData.MobileServers?.Count > 0)
                    {

                        App.LoginManager.StartConnecting(false);

                        Logging.LogMsg("Start Register.ConnectionCallback: {0}", DateTime.Now);
                        // Connecting runs in the background. ConnectionCallback then fires every
                        // second and keeps firing for as long as it returns true.
                        Device.StartTimer(TimeSpan.FromSeconds(1), this.ConnectionCallback);
                    }
                    else
                    {
                        LoginStatus.Text = "No Mobile Servers Added! Navigating to House Management...";

                        await Task.Delay(3000);

                        // With no mobile servers, the new main page's flyout is cut down to the
                        // login and house-management entries, and house management becomes the
                        // detail page.
                        var masterPage = new MainPage();

                        ((masterPage.Flyout as MasterPage).ListView.ItemsSource as System.Collections.Generic.List<MasterPageItem>).RemoveAll(
                          (MasterPageItem item) =>
                          {
                              return item.TargetType != typeof(App_Screens.LoginScreen) && item.TargetType != typeof(HouseManagement);
                          });

                        masterPage.Detail = new NavigationPage(new HouseManagement());

                        Application.Current.MainPage = masterPage;
                    }
                }
                else
                {
                    LoginStatus.Text = "Error: Unable to connect to Authentication Server";
                    VerifyPasswordEntry.IsEnabled = true;
                    AuthServerPassword.IsEnabled = true;
                    AuthServerEmail.IsEnabled = true;
                    GuidEntry.IsEnabled = true;
                    AuthServerName.IsEnabled = true;
                    AuthServerUsername.IsEnabled = true;
                }
            }
            else
            {
                LoginStatus.Text = "Error: Registration Failed Unexpectedly";
                VerifyPasswordEntry.IsEnabled = true;
                AuthServerPassword.IsEnabled = true;
                AuthServerEmail.IsEnabled = true;
                GuidEntry.IsEnabled = true;
                AuthServerName.IsEnabled = true;
                AuthServerUsername.IsEnabled = true;
            }
        }

        public bool IsValidEmail(string strIn)
        {
            if (String.IsNullOrEmpty(strIn))
                return false;

            // Return true if strIn is in valid e-mail format.
            try
            {
                // The local part is either a quoted string that ends in an unescaped quote before
                // the @, or it starts and ends with a letter or digit and has no two dots in a
                // row. The domain is either a bracketed literal of four dot-separated numbers, or
                // dotted labels ending in a label of 2 to 24 characters.
                return Regex.IsMatch(strIn,
                      @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                      @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                      RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));

            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// This is the timer callback: returning true keeps the one-second timer running and
        /// returning false stops it. Each tick does one of four things: animates the connecting
        /// status, picks a house and switches to the main page, falls back to house management, or
        /// gives up when no gateway is connected.
        /// </summary>
        private bool ConnectionCallback()
        {
           
            Logging.LogMsg("Connecting: {0}, Connected: {1}, Authenticated: {2}", 
                     App.GatewayModel.CountGatewaysConnecting,
                         App.GatewayModel.CountGatewaysConnected,
                         App.GatewayModel.CountGatewaysAuthenticated);
           if (App.GatewayModel.GatewaysAreConnecting)
            {
                Logging.LogMsg("Gateways Are Connecting");
                string loadingString = String.Format(Register.ConnectingText, App.GatewayModel.CountGatewaysConnected, App.GatewayModel.GatewayList.Count);

                string tempLoadingString = LoginStatus.Text;

                // When the status already shows the connecting prefix, the trailing dots grow by
                // one per tick and wrap from ten back to one. For example, three dots become four,
                // and ten dots become one. Any other status text starts at one dot. The length
                // check keeps both Substring calls in range.
                if (tempLoadingString.Length >= loadingString.Length && tempLoadingString.Substring(0, loadingString.Length - 6).Equals(loadingString.Substring(0, loadingString.Length - 6)))
                {
                    string dots = LoginStatus.Text.Substring(loadingString.Length);

                    if(dots.Length == 10)
                    {
                        loadingString += ".";
                    }
                    else
                        loadingString += new string('.', tempLoadingString.Substring(loadingString.Length).Length + 1);
                }
                else
                {
                    loadingString += ".";
                }


                Logging.LogMsg("{0}:{1}", DateTime.Now, loadingString);

                LoginStatus.Text = String.Format(loadingString, App.GatewayModel.CountGatewaysConnected, App.GatewayModel.GatewayList.Count);

                return true;
            }
            else if (App.GatewayModel.GatewaysAreAuthenticated)
            {
                Logging.LogMsg("Gateways aren't connecting and are connected");
                bool houseFound = false;

                // Takes the first connected house of the first authenticated gateway, in list
                // order, and leaves it as CurrentHouse. Setting houseFound and breaking the inner
                // loop stops the outer loop as well.
                foreach (Model.Gateway gateway in App.GatewayModel.GatewayList)
                {
                    Logging.LogMsg("Iterating to gateway {0}", gateway.Address);
                    if (gateway.IsAuthenticated)
                    {
                        Logging.LogMsg("Gateway {0} is authenticated", gateway.Address);

                        foreach (Model.House house in gateway.Houses.Values)
                        {
                            Logging.LogMsg("Is House {0} Connected?", house.IP);
                            if (house.IsConnected)
                            {
                                Logging.LogMsg(" House {0} is connected", house.IP);
                                App.GatewayModel.CurrentHouse = house;
                                houseFound = true;
                                break;
                            }
                        }
                        if (houseFound)
                            break;
                    }
                }
                if(houseFound)
                {
                    Logging.LogMsg("House found!");
                    // The house is made current with an empty model list, and its gateway client's
                    // popup event is routed to the app's handler. The full main page then replaces
                    // this one, and the reconnect flag is set before the timer stops.
                    App.GatewayModel.ChangeCurrentHouse(App.GatewayModel.CurrentHouse, new System.Collections.Generic.List<Model.BaseModel>());
                    App.GatewayModel.CurrentHouse.Gateway.Client.ShowPopupMessage += ((App)Application.Current)._client_ShowPopupMessage;
                    Application.Current.MainPage = new MainPage();
                    App.GatewayModel.ReconnectTimerRunning = true;
                    return false;
                }
                else if(App.GatewayModel.GatewaysAreConnected)
                {
                    Logging.LogMsg("Gateways Are Connecting");
                    LoginStatus.Text = String.Format("Gateways Are Connecting ({0} / {1})",
                    App.GatewayModel.CountGatewaysConnected, App.GatewayModel.GatewayList.Count);
                    return true;
                }
                else
                {
                    Logging.LogMsg("No house found...");
                    // No connected house was found, so this builds the same house-management-only
                    // main page used when the user has no mobile servers.
                    var masterPage = new MainPage();

                    ((masterPage.Flyout as MasterPage).ListView.ItemsSource as System.Collections.Generic.List<MasterPageItem>).RemoveAll(
                      (MasterPageItem item) =>
                      {
                          return item.TargetType != typeof(App_Screens.LoginScreen) && item.TargetType != typeof(HouseManagement);
                      });

                    masterPage.Detail = new NavigationPage(new HouseManagement());

                    Application.Current.MainPage = masterPage;
                    Logging.LogMsg("Created screens, return false");
                    App.GatewayModel.ReconnectTimerRunning = true;
                    return false;
                }
            }
            else if(!App.GatewayModel.GatewaysAreConnected)
            {
                // Nothing is connecting or connected. Registration has already succeeded, but the
                // page reports the failure, re-enables the fields and stops polling.
                LoginStatus.Text = "Unable to connect";
                PopupMessage("Registration was successful, but was unable to connect to Mobile Server.");
                VerifyPasswordEntry.IsEnabled = true;
                AuthServerPassword.IsEnabled = true;
                AuthServerEmail.IsEnabled = true;
                GuidEntry.IsEnabled = true;
                AuthServerName.IsEnabled = true;
                AuthServerUsername.IsEnabled = true;
                return false;
            }

            // This is reached when gateways are connected but neither connecting nor
            // authenticated, and the timer keeps polling.
            return true;
        }

        private async Task PopupMessage(string message)
        {
            // The work runs on the main thread. Only after the alert is dismissed is the page
            // popped off navigation and the user logged out.
            await Device.InvokeOnMainThreadAsync(async () =>
            {
                await DisplayAlert("Something went wrong...",
                              message, Resx.AppResources.GenericPopup_OkButtonText);
                await Navigation.PopAsync();
                await App.AuthServerData.LogoutAsync().ConfigureAwait(false);
            });
        }
        private void ScanBtn_Clicked(object sender, EventArgs e)
        {

        }
    }
}
