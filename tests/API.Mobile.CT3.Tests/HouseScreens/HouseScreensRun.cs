extern alias gateway;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Tests.Host;
using LanriLin.Communication.Facp;
using GatewayStandIn = gateway::Gateway;

namespace API.Mobile.CT3.Tests.HouseScreens
{
    /// <summary>
    /// The gateway stand-in with screens.json (house 1's current conditions, outputs, alarms and programs) on a free
    /// loopback port, and the app under the phone host signed in to it by the direct path; Value reads what the
    /// stand-in holds through a client of its own, the way a second phone would.
    /// </summary>
    public sealed class HouseScreensRun : IDisposable
    {
        public readonly GatewayStandIn.GatewayServer Gateway;
        public readonly PhoneRun Phone;
        readonly IFacpClient reader;

        public HouseScreensRun()
        {
            Gateway = new GatewayStandIn.GatewayServer(GatewayStandIn.GatewayFile.Load(Path.Combine(AppContext.BaseDirectory, "HouseScreens", "screens.json")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Gateway.Start(port);

            Phone = new PhoneRun(new Dictionary<string, string>
            {
                ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1",
                ["CT3_GATEWAY_PORT"] = port.ToString(),
                ["CT3_AUTH_SERVER_URL"] = "http://127.0.0.1:9",
            });
            for (var tap = 0; tap < 5; tap++)
                Phone.Do("tap AuthServerLabel");
            Phone.Do("toggle DirectConnection");
            Phone.Do("tap login");
            Phone.WaitFor("== Broiler 1 ==");

            reader = FacpClient.Create();
            reader.Client = new FacpSocket { UseSSL = true };
            reader.AlgorithmProvider = new AlgorithmProvider_Android();
            reader.WaitForResponse = true;
            reader.ResponseTimeout = 2000;
            reader.Connect("127.0.0.1", port).Wait();
        }

        /// <summary>Waits until the stand-in holds the expected value at address ("id.index/..."), returns what it holds.</summary>
        public byte[] Value(string address, byte[] expected)
        {
            byte[] value = null;
            for (var tries = 0; tries < 50; tries++)
            {
                try
                {
                    value = reader.GetDataElements(new[] { GatewayStandIn.GatewayFile.ParseAddress(address) }).Result.Single().Value;
                    if (value != null && value.SequenceEqual(expected))
                        break;
                }
                catch (AggregateException e) when (e.InnerException is InvalidMessageException)
                {
                    // not written yet: the stand-in has no data there
                }
                Thread.Sleep(100);
            }
            return value;
        }

        public void Dispose()
        {
            reader.Disconnect().Wait();
            Phone.Dispose();
            Gateway.Dispose();
        }
    }
}
