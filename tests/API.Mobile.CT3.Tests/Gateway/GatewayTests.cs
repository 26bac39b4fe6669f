extern alias gateway;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using API.Mobile.CT3.Droid;
using LanriLin.Communication.Facp;
using Xunit;
using GatewayStandIn = gateway::Gateway;

namespace API.Mobile.CT3.Tests.Gateway
{
    /// <summary>
    /// The gateway stand-in (stubs/Gateway) from its test data file, reached by FacpClients the way
    /// the app's Gateway connects them (FacpSocket with TLS), on 127.0.0.1.
    /// </summary>
    public sealed class GatewayTests : IDisposable
    {
        private static readonly DataElementAddress Setpoint = GatewayStandIn.GatewayFile.ParseAddress("10.1/97.0/181.0");
        private static readonly DataElementAddress LoginRequest = new DataElementAddress(700, 0, 701, 0);
        private static readonly DataElementAddress LoginResult = new DataElementAddress(700, 0, 702, 0);

        private readonly GatewayStandIn.GatewayServer _gateway;
        private readonly List<IFacpClient> _clients = new List<IFacpClient>();
        private readonly int _port;

        public GatewayTests()
        {
            _gateway = new GatewayStandIn.GatewayServer(GatewayStandIn.GatewayFile.Load(Path.Combine(AppContext.BaseDirectory, "gateway-test.json")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _gateway.Start(_port);
        }

        public void Dispose()
        {
            foreach (var client in _clients)
                client.Disconnect().Wait();
            _gateway.Dispose();
        }

        private async Task<IFacpClient> Connect()
        {
            var client = FacpClient.Create();
            client.Client = new FacpSocket { UseSSL = true };
            client.AlgorithmProvider = new AlgorithmProvider_Android();
            client.WaitForResponse = true;
            client.ResponseTimeout = 2000;
            await client.Connect("127.0.0.1", _port);
            _clients.Add(client);
            return client;
        }

        /// <summary>
        /// Values each callback received, by address
        /// </summary>
        private sealed class Seen
        {
            public readonly ConcurrentDictionary<string, byte[]> Values = new ConcurrentDictionary<string, byte[]>();
            public readonly ConcurrentQueue<byte[]> All = new ConcurrentQueue<byte[]>();

            public void Callback(IDataElement element, bool first, bool last)
            {
                Values[GatewayStandIn.GatewayFile.AddressText(element.Address)] = element.Value;
                All.Enqueue(element.Value);
            }

            public async Task<byte[]> Next(IDataElementAddress address, Func<byte[], bool> accept = null)
            {
                string key = GatewayStandIn.GatewayFile.AddressText(address);
                var end = DateTime.UtcNow.AddSeconds(3);
                byte[] value;
                while (!(Values.TryGetValue(key, out value) && (accept == null || accept(value))) && DateTime.UtcNow < end)
                    await Task.Delay(10);
                Assert.True(Values.TryGetValue(key, out value) && (accept == null || accept(value)), "no value for " + key);
                return value;
            }
        }

        private static DataElement Json(IDataElementAddress address, string json) => new DataElement(address, Encoding.UTF8.GetBytes(json));

        private static JsonObject Parse(byte[] value) => JsonNode.Parse(Encoding.UTF8.GetString(value)).AsObject();

        [Fact]
        public async Task SignInIsCheckedAgainstTheFileLogin()
        {
            var client = await Connect();
            var seen = new Seen();
            // Before sign-in the result has no data: no empty value reaches the callback
            await client.Subscribe(new[] { LoginResult }, 0, seen.Callback);

            await client.SetDataElements(new[] { Json(LoginRequest, "{\"Login\":\"admin\",\"Password\":\"wrong\"}") });
            Assert.Equal(2, (int)Parse(await seen.Next(LoginResult))["Result"]);
            await client.SetDataElements(new[] { Json(LoginRequest, "{\"Login\":\"guest\",\"Password\":\"admin\"}") });
            Assert.Equal(1, (int)Parse(await seen.Next(LoginResult, v => (int)Parse(v)["Result"] != 2))["Result"]);
            await client.SetDataElements(new[] { Json(LoginRequest, "{\"Login\":\"admin\",\"Password\":\"admin\"}") });

            var result = Parse(await seen.Next(LoginResult, v => (int)Parse(v)["Result"] == 0));
            Assert.Equal("Test Farm", (string)result["GatewayName"]);
            Assert.All(seen.All, value => Assert.NotEmpty(value));
        }

        [Fact]
        public async Task ValuesComeFromTheFile()
        {
            var client = await Connect();
            var seen = new Seen();

            await client.Subscribe(new[] { Setpoint }, 0, seen.Callback);

            Assert.Equal(2150, BitConverter.ToInt32(await seen.Next(Setpoint), 0));
        }

        [Fact]
        public async Task WriteChangesStateAndReachesOtherClients()
        {
            var watcher = await Connect();
            var writer = await Connect();
            var seen = new Seen();
            await watcher.Subscribe(new[] { Setpoint }, 0, seen.Callback);
            await seen.Next(Setpoint);

            await writer.SetDataElements(new[] { new DataElement(Setpoint, BitConverter.GetBytes(2200)) });

            Assert.Equal(2200, BitConverter.ToInt32(await seen.Next(Setpoint, v => BitConverter.ToInt32(v, 0) != 2150), 0));
            Assert.Equal(2200, BitConverter.ToInt32((await writer.GetDataElements(new[] { Setpoint }))[0].Value, 0));
        }

        [Fact]
        public async Task CommittedTransactionChangesState()
        {
            var client = await Connect();

            await client.BeginTransaction(5, 1);
            await client.SetDataElements(5, new[] { new DataElement(Setpoint, BitConverter.GetBytes(2300)) });
            Assert.Equal(2150, BitConverter.ToInt32((await client.GetDataElements(new[] { Setpoint }))[0].Value, 0));
            await client.CommitTransaction(5);

            Assert.Equal(2300, BitConverter.ToInt32((await client.GetDataElements(new[] { Setpoint }))[0].Value, 0));
        }

        [Fact]
        public async Task HouseListFollowsAddAndRemove()
        {
            var client = await Connect();
            var seen = new Seen();
            var house = new DataElementAddress(700, 0, 10, 0);
            await client.SubscribeRange(house, DataElementAddress.CreateRangeEndAddress(house, 1), 0, seen.Callback);
            Assert.Equal("Old", (string)Parse(await seen.Next(new DataElementAddress(700, 0, 10, 2)))["Name"]);

            await client.SetDataElements(new[] { Json(new DataElementAddress(700, 0, 283, 0), "{\"Type\":1,\"Name\":null,\"Number\":3,\"IP\":\"127.0.0.1\",\"Index\":0}") });
            await client.SetDataElements(new[] { Json(new DataElementAddress(700, 0, 93, 0), "{\"Type\":1,\"Name\":\"Broiler\",\"Number\":1,\"Index\":1}") });

            Assert.Equal(3, (int)Parse(await seen.Next(new DataElementAddress(700, 0, 10, 3)))["Number"]);
            var later = new Seen();
            await (await Connect()).SubscribeRange(house, DataElementAddress.CreateRangeEndAddress(house, 1), 0, later.Callback);
            await later.Next(new DataElementAddress(700, 0, 10, 3));
            Assert.Equal(new[] { "700.0/10.2", "700.0/10.3" }, later.Values.Keys.OrderBy(k => k));
        }

        [Fact]
        public async Task HouseIndexZeroNamesTheCurrentHouse()
        {
            var client = await Connect();
            var anyHouse = GatewayStandIn.GatewayFile.ParseAddress("10.0/97.0/181.0");
            Assert.Equal(2150, BitConverter.ToInt32((await client.GetDataElements(new[] { anyHouse }))[0].Value, 0));

            await client.SetDataElements(new[] { Json(new DataElementAddress(700, 0, 10, 0), "{\"Type\":0,\"Name\":\"Old\",\"Number\":2,\"Index\":2}") });

            Assert.Equal(1900, BitConverter.ToInt32((await client.GetDataElements(new[] { anyHouse }))[0].Value, 0));
        }

        [Fact]
        public async Task PopupReachesTheClient()
        {
            var client = await Connect();
            var popup = new TaskCompletionSource<PopupMessageEventArgs>();
            client.ShowPopupMessage += (s, e) => popup.TrySetResult(e);
            await Task.Delay(100);

            _gateway.Popup(7, new byte[0]);

            Assert.Equal(7u, (await popup.Task.WaitAsync(TimeSpan.FromSeconds(3))).Type);
        }
    }
}
