extern alias gateway;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Tests.Host;
using LanriLin.Communication.Facp;
using GatewayStandIn = gateway::Gateway;

namespace API.Mobile.CT3.Tests.Management
{
    /// <summary>
    /// The app signed in by the direct path to the gateway stand-in holding management.json (a breeder house with
    /// management equipment and history), on a free loopback port; Held reads what the stand-in holds now.
    /// </summary>
    public sealed class ManagementRun : IDisposable
    {
        readonly GatewayStandIn.GatewayServer gateway;
        readonly IFacpClient reader = FacpClient.Create();

        public PhoneRun Phone { get; }

        public ManagementRun()
        {
            gateway = new GatewayStandIn.GatewayServer(GatewayStandIn.GatewayFile.Load(Path.Combine(AppContext.BaseDirectory, "management.json")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            gateway.Start(port);
            reader.Client = new FacpSocket { UseSSL = true };
            reader.AlgorithmProvider = new AlgorithmProvider_Android();
            reader.WaitForResponse = true;
            reader.ResponseTimeout = 2000;
            reader.Connect("127.0.0.1", port).Wait();

            Phone = new PhoneRun(new Dictionary<string, string> { ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1", ["CT3_GATEWAY_PORT"] = port.ToString() });
            // The direct path: five taps on the server label show the Connect Directly switch.
            for (var i = 0; i < 5; i++)
                Phone.Do("tap AuthServerLabel");
            Phone.Do("toggle DirectConnection");
            Phone.Do("tap login");
            Phone.WaitFor("Bird Scale Readout");
        }

        /// <summary>The value the stand-in holds at an address written "id.index/..." (as in the data file).</summary>
        public byte[] Held(string address) =>
            reader.GetDataElements(new[] { GatewayStandIn.GatewayFile.ParseAddress(address) }).Result.First().Value;

        /// <summary>Waits until the stand-in holds what accept wants at the address (writes reach it by themselves).</summary>
        public byte[] HeldOnceWritten(string address, Func<byte[], bool> accept)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            byte[] value;
            while (!accept(value = Held(address)) && DateTime.UtcNow < end)
                System.Threading.Thread.Sleep(100);
            return value;
        }

        public void Dispose()
        {
            Phone.Dispose();
            reader.Disconnect().Wait();
            gateway.Dispose();
        }
    }
}
