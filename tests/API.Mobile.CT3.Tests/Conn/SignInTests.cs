using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using API.Mobile.CT3.Tests.Host;
using Xunit;

namespace API.Mobile.CT3.Tests.Conn
{
    /// <summary>
    /// The gateway, authentication server and relay stand-ins, each started as its program on free loopback ports, and
    /// the phone host settings that point the app at them.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        /// <summary>
        /// Every process started, so that Dispose can stop them all.
        /// </summary>
        readonly List<Process> processes = new List<Process>();
        /// <summary>
        /// Kept apart because Popup writes commands to this one's standard input.
        /// </summary>
        readonly Process gateway;

        public Dictionary<string, string> Settings { get; }

        public StandIns()
        {
            // The relay is also given the gateway port so that it can reach the gateway. The
            // locate port goes only to the gateway and is not among the listeners waited on below.
            int gatewayPort = GatewayRun.FreePort(), authPort = GatewayRun.FreePort(), relayPort = GatewayRun.FreePort(), locatePort = GatewayRun.FreePort();
            gateway = Start("Gateway", "--port", gatewayPort.ToString(), "--locate-port", locatePort.ToString());
            Start("AuthServer", "--urls", "http://127.0.0.1:" + authPort);
            Start("RelayServer", "--port", relayPort.ToString(), "--gateway-port", gatewayPort.ToString());
            foreach (var port in new[] { gatewayPort, authPort, relayPort })
                WaitForListener(port);
            Settings = new Dictionary<string, string>
            {
                ["CT3_AUTH_SERVER_URL"] = "http://127.0.0.1:" + authPort,
                ["CT3_RELAY_HOST"] = "127.0.0.1",
                ["CT3_RELAY_PORT"] = relayPort.ToString(),
                ["CT3_LOCATE_ADDRESS"] = "127.0.0.1",
                ["CT3_LOCATE_PORT"] = locatePort.ToString(),
                ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1",
                ["CT3_GATEWAY_PORT"] = gatewayPort.ToString(),
            };
        }

        /// <summary>The gateway stand-in's own command: pushes a popup message to its clients.</summary>
        public void Popup(uint type)
        {
            gateway.StandardInput.WriteLine("popup " + type);
            gateway.StandardInput.Flush();
        }

        Process Start(string project, params string[] arguments)
        {
            // Five levels up from the test output folder is taken as the folder that holds stubs.
            var root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            foreach (var argument in new[] { "run", "--no-build", "--project", Path.Combine(root, "stubs", project), "--" })
                start.ArgumentList.Add(argument);
            foreach (var argument in arguments)
                start.ArgumentList.Add(argument);
            var process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            processes.Add(process);
            return process;
        }

        /// <summary>
        /// Polls with a TCP connect every 200 ms. After 60 s the exception filter stops matching,
        /// the SocketException escapes, and the fixture fails.
        /// </summary>
        static void WaitForListener(int port)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    using (var client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, port);
                        return;
                    }
                }
                catch (SocketException) when (watch.Elapsed < TimeSpan.FromSeconds(60))
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void Dispose()
        {
            foreach (var process in processes)
            {
                if (!process.HasExited)
                    process.Kill(true);
                process.Dispose();
            }
        }
    }

    /// <summary>
    /// Each way the app is signed in and connected, from its start by the phone host, against the stand-ins. The gateway
    /// stand-in's first house is "Broiler 1", so its page title shows once MainPage is open on it.
    /// </summary>
    public class SignInTests : IClassFixture<StandIns>
    {
        /// <summary>
        /// The page title the host prints for the gateway's first house; seeing it tells the tests
        /// that MainPage is open.
        /// </summary>
        const string House = "== Broiler 1 ==";
        readonly StandIns standIns;

        public SignInTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        /// <summary>
        /// With savePin the PIN switch is turned on and 4321 is entered, which the logout test
        /// later signs in with.
        /// </summary>
        static void SignIn(PhoneRun phone, string password, bool savePin = false)
        {
            phone.Do("type AuthServerUsername farmer1");
            phone.Do("type AuthServerPassword " + password);
            if (savePin)
            {
                phone.Do("toggle PINNumberSwitch");
                phone.Do("type PINCodeEntry 4321");
            }
            phone.Do("tap login");
        }

        static void ConnectDirectly(PhoneRun phone)
        {
            // Five taps on AuthServerLabel followed by the DirectConnection toggle make up the
            // direct sign-in path, which skips the authentication server.
            for (var tap = 0; tap < 5; tap++)
                phone.Do("tap AuthServerLabel");
            phone.Do("toggle DirectConnection");
            phone.Do("tap login");
            phone.WaitFor(House);
        }

        [Fact]
        public void SigningInThroughTheAuthServerOpensTheFirstConnectedHouseThroughTheRelay()
        {
            using (var phone = new PhoneRun(standIns.Settings))
            {
                SignIn(phone, "Farmer123");
                // The screen that shows the house title must also show the menu line.
                Assert.Contains("Menu: ", phone.WaitFor(House));
            }
        }

        [Fact]
        public void AWrongPasswordShowsTheErrorAndStaysOnTheSignInScreen()
        {
            using (var phone = new PhoneRun(standIns.Settings))
            {
                SignIn(phone, "Wrong123");
                // A refused password is reported with the same text as an unreachable server.
                var screen = phone.WaitFor("Label LoginStatus: \"Error: Unable to connect to Authentication Server\"");
                Assert.StartsWith("== Login ==", screen);
                // Carriage returns are removed so that either line ending matches. The newline
                // after [Login] rules out a "(disabled)" suffix.
                Assert.Contains("Button login: [Login]\n", screen.Replace("\r", ""));
            }
        }

        [Fact]
        public void ConnectingDirectlyOpensTheHouseWithoutTheAuthServer()
        {
            // Loopback port 9 leaves the authentication server unreachable, yet the direct path
            // must still open the house.
            var settings = new Dictionary<string, string>(standIns.Settings) { ["CT3_AUTH_SERVER_URL"] = "http://127.0.0.1:9" };
            using (var phone = new PhoneRun(settings))
                ConnectDirectly(phone);
        }

        [Fact]
        public void AfterLogoutAWrongPinIsRefusedAndTheSavedPinSignsInAgain()
        {
            using (var phone = new PhoneRun(standIns.Settings))
            {
                SignIn(phone, "Farmer123", savePin: true);
                phone.WaitFor(House);

                // After logout the login screen offers the PIN entry, because a PIN was saved at
                // sign-in.
                phone.Do("menu Logout");
                var screen = phone.WaitFor("Entry PINCodeEntry");
                Assert.StartsWith("== Login ==", screen);

                phone.Do("type PINCodeEntry 9999");
                phone.Do("tap login");
                // A wrong PIN leaves the app on the login screen with Login still enabled, so the
                // right PIN can be tried next.
                screen = phone.WaitFor("Label LoginStatus: \"The PIN is incorrect.\"");
                Assert.StartsWith("== Login ==", screen);
                Assert.Contains("Button login: [Login]\n", screen.Replace("\r", ""));

                phone.Do("type PINCodeEntry 4321");
                phone.Do("tap login");
                phone.WaitFor(House);
            }
        }

        [Fact]
        public void RegisteringValidatesTheFieldsThenCreatesTheUserSignsInAndConnects()
        {
            using (var phone = new PhoneRun(standIns.Settings))
            {
                // Enabled ends with a newline so that it matches only a Register line without the
                // "(disabled)" suffix.
                const string Disabled = "Button RegisterBtn: [Register] (disabled)", Enabled = "Button RegisterBtn: [Register]\n";
                phone.Do("tap Register");
                phone.Do("type AuthServerName \"New Farmer\"");
                phone.Do("type AuthServerUsername newfarmer");
                phone.Do("type AuthServerPassword Passw0rdX");
                phone.Do("type VerifyPasswordEntry Passw0rdX");
                phone.Do("type GuidEntry 6f1c2a4e-0b7d-4c39-9a52-3d8e1f0a7b21");
                // Each rule alone keeps Register disabled: a bad e-mail, a short password, an unknown GUID.
                Assert.Contains(Disabled, phone.Do("type AuthServerEmail new.farmer@"));
                phone.Do("type AuthServerEmail new.farmer@example.com");
                phone.WaitFor(Enabled);
                phone.Do("type AuthServerPassword Pw0x");
                Assert.Contains(Disabled, phone.Do("type VerifyPasswordEntry Pw0x"));
                phone.Do("type AuthServerPassword Passw0rdX");
                phone.Do("type VerifyPasswordEntry Passw0rdX");
                phone.WaitFor(Enabled);
                phone.Do("type GuidEntry 00000000-0000-0000-0000-000000000001");
                phone.WaitFor(Disabled);
                phone.Do("type GuidEntry 6f1c2a4e-0b7d-4c39-9a52-3d8e1f0a7b21");
                phone.WaitFor(Enabled);
                phone.Do("tap RegisterBtn");
                phone.WaitFor(House);
            }
        }

        [Fact]
        public void ThreeTapsOnTheVersionShowTheLocateResponder()
        {
            using (var phone = new PhoneRun(standIns.Settings))
            {
                for (var tap = 0; tap < 3; tap++)
                    phone.Do("tap VersionNumber");
                // The version label is replaced by the locate responder's address, which is
                // loopback here.
                Assert.Contains("Label VersionNumber: \"127.0.0.1\"", phone.Screen);
            }
        }

        [Fact]
        public void APopupFromTheGatewayShowsAsAnAlertNamingTheHouse()
        {
            using (var phone = new PhoneRun(standIns.Settings))
            {
                ConnectDirectly(phone);
                // The popup type is sent unchanged, and the alert title must carry the connected
                // house's name.
                standIns.Popup(0x0001000C);
                phone.WaitFor("Alert: Controller Message - Broiler 1");
            }
        }
    }
}
