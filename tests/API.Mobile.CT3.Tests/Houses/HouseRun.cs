extern alias gateway;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Tests.Host;
using LanriLin.Communication.Facp;
using Xunit;
using GatewayStandIn = gateway::Gateway;

namespace API.Mobile.CT3.Tests.Houses
{
    /// <summary>
    /// The gateway stand-in from houses-test.json on a free loopback port, and the app started by the phone host and
    /// connected to it directly (5 taps on the server label, Connect Directly), open on its first house, Barn.
    /// </summary>
    public sealed class HouseRun : IDisposable
    {
        public const string Barn = "== Barn 1 ==";

        readonly GatewayStandIn.GatewayServer gateway;
        readonly int port;

        public PhoneRun Phone { get; }

        public HouseRun()
        {
            gateway = new GatewayStandIn.GatewayServer(GatewayStandIn.GatewayFile.Load(Path.Combine(AppContext.BaseDirectory, "houses-test.json")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            gateway.Start(port);

            Phone = new PhoneRun(new Dictionary<string, string> { ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1", ["CT3_GATEWAY_PORT"] = port.ToString() });
            for (var tap = 0; tap < 5; tap++)
                Phone.Do("tap AuthServerLabel");
            Phone.Do("toggle DirectConnection");
            Phone.Do("tap login");
            Phone.WaitFor(Barn);
        }

        /// <summary>What a second client reads from the stand-in at an address ("700.0/10.3"); null if it holds nothing.</summary>
        public byte[] Held(string address)
        {
            var client = FacpClient.Create();
            client.Client = new FacpSocket { UseSSL = true };
            client.AlgorithmProvider = new AlgorithmProvider_Android();
            client.WaitForResponse = true;
            client.ResponseTimeout = 2000;
            client.Connect("127.0.0.1", port).Wait();
            try
            {
                return client.GetDataElements(new[] { GatewayStandIn.GatewayFile.ParseAddress(address) }).Result[0].Value;
            }
            // The stand-in answers HasNoData, which GetDataElements reports as an invalid message.
            catch (AggregateException e) when (e.InnerException is InvalidMessageException)
            {
                return null;
            }
            finally
            {
                client.Disconnect().Wait();
            }
        }

        public string HeldText(string address)
        {
            var value = Held(address);
            return value == null ? null : Encoding.UTF8.GetString(value);
        }

        /// <summary>Taps the toolbar's house selector item ("Test Farm - house").</summary>
        public string OpenHouseSelector() =>
            Phone.Do("tap \"" + Regex.Match(Phone.Screen, @"\[(Test Farm - [^\]]*)\]").Groups[1].Value + "\"");

        /// <summary>Opens MainPage on Barn from either shell: the menu's Farm Conditions, then Barn's View House.</summary>
        public string ToBarn()
        {
            Phone.Do("menu \"Farm Conditions\"");
            Phone.WaitFor("[View House]");
            Phone.Do("tap \"View House\"");
            return Phone.WaitFor(Barn);
        }

        /// <summary>Shows the screen until it no longer contains text.</summary>
        public string WaitForNo(string text)
        {
            for (var look = 0; look < 100 && Phone.Do("show").Contains(text); look++)
                System.Threading.Thread.Sleep(200);
            Assert.DoesNotContain(text, Phone.Screen);
            return Phone.Screen;
        }

        public void Dispose()
        {
            Phone.Dispose();
            gateway.Dispose();
        }
    }
}
