extern alias gateway;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using API.Mobile.CT3.Droid;
using LanriLin.Communication.Facp;
using GatewayStandIn = gateway::Gateway;

namespace API.Mobile.CT3.Tests.Host
{
    /// <summary>
    /// The gateway stand-in on a data file, in-process on a free loopback port, and the app started by the phone host
    /// and signed in to it by the direct path (5 taps on the server label, Connect Directly) until its first screen
    /// shows; Held reads what the stand-in holds through a client of its own, the way a second phone would.
    /// </summary>
    public class GatewayRun : IDisposable
    {
        public readonly GatewayStandIn.GatewayServer Gateway;
        readonly IFacpClient reader = TlsClient();

        public PhoneRun Phone { get; }

        public GatewayRun(string data, string firstScreen)
        {
            Gateway = new GatewayStandIn.GatewayServer(GatewayStandIn.GatewayFile.Load(Path.Combine(AppContext.BaseDirectory, data)));
            var port = FreePort();
            Gateway.Start(port);
            reader.Connect("127.0.0.1", port).Wait();

            Phone = new PhoneRun(new Dictionary<string, string> { ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1", ["CT3_GATEWAY_PORT"] = port.ToString() });
            for (var tap = 0; tap < 5; tap++)
                Phone.Do("tap AuthServerLabel");
            Phone.Do("toggle DirectConnection");
            Phone.Do("tap login");
            Phone.WaitFor(firstScreen);
        }

        /// <summary>A free port on loopback.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>A FacpClient over FacpSocket with TLS, the way Gateway connects them (not yet connected).</summary>
        public static IFacpClient TlsClient(IAlgorithmProvider algorithmProvider = null)
        {
            var client = FacpClient.Create();
            client.Client = new FacpSocket { UseSSL = true };
            client.AlgorithmProvider = algorithmProvider ?? new AlgorithmProvider_Android();
            client.WaitForResponse = true;
            client.ResponseTimeout = 2000;
            return client;
        }

        /// <summary>What the stand-in holds at an address ("700.0/10.3", as in the data file); null if it holds nothing.</summary>
        public byte[] Held(string address)
        {
            try
            {
                return reader.GetDataElements(new[] { GatewayStandIn.GatewayFile.ParseAddress(address) }).Result[0].Value;
            }
            // The stand-in answers HasNoData, which GetDataElements reports as an invalid message.
            catch (AggregateException e) when (e.InnerException is InvalidMessageException)
            {
                return null;
            }
        }

        /// <summary>Waits until the stand-in holds what accept wants at the address (writes reach it by themselves).</summary>
        public byte[] HeldOnceWritten(string address, Func<byte[], bool> accept)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            byte[] value;
            while (!accept(value = Held(address)) && DateTime.UtcNow < end)
                System.Threading.Thread.Sleep(100);
            return value;
        }

        /// <summary>Writes a value to the stand-in as a second client (or the controller) would; the stand-in pushes it to the app.</summary>
        public void Write(string address, byte[] value) =>
            reader.SetDataElements(new[] { new DataElement(GatewayStandIn.GatewayFile.ParseAddress(address), value) }).Wait();

        /// <summary>Writes values in one message, as the controller changes them together; the stand-in pushes them in one.</summary>
        public void Write(params (string Address, byte[] Value)[] values) =>
            reader.SetDataElements(values.Select(v => (IDataElement)new DataElement(GatewayStandIn.GatewayFile.ParseAddress(v.Address), v.Value)).ToList()).Wait();

        public string HeldText(string address)
        {
            var value = Held(address);
            return value == null ? null : Encoding.UTF8.GetString(value);
        }

        public void Dispose()
        {
            Phone.Dispose();
            reader.Disconnect().Wait();
            Gateway.Dispose();
        }
    }
}
