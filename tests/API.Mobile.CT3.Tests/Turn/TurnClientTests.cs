/*
 * Runs TurnClient against a TURN server reached over TCP, with host, port and credentials read
 * from environment variables and falling back to loopback defaults. Each test opens its own
 * control connection through Connect and allocates with StartClient. It then checks a refused
 * allocation, a refresh, a permission, or a full exchange with a Peer through the relayed address.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using turn.net;
using Xunit;

namespace API.Mobile.CT3.Tests.Turn
{
    // Needs coturn on loopback, as .ci/run and the README start it; TURN_HOST/PORT/USER/PASSWORD override the defaults.
    public class TurnClientTests
    {
        /// <summary>
        /// Returns the fallback only when the variable is not set at all.
        /// </summary>
        static string Setting(string name, string fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;

        static async Task<TurnClient> Connect(string password = null)
        {
            var control = new TcpClient();
            // int.Parse throws if TURN_PORT is set to something that is not a number.
            await control.ConnectAsync(Setting("TURN_HOST", "127.0.0.1"), int.Parse(Setting("TURN_PORT", "3478")));
            // A null password selects the configured one; the refusal test passes "wrong".
            return new TurnClient(control) { Username = Setting("TURN_USER", "ct3"), Password = password ?? Setting("TURN_PASSWORD", "ct3pass") };
        }

        [Fact]
        public async Task AllocatesARelayedAddressWithTheConfiguredCredentials()
        {
            var client = await Connect();
            // A successful allocation yields a loopback relayed address with a nonzero port and a
            // positive lifetime.
            Assert.True(await client.StartClient());
            Assert.Equal(IPAddress.Loopback, client.RelayedAddress.Address);
            Assert.NotEqual(0, client.RelayedAddress.Port);
            Assert.True(client.Lifetime > 0);
        }

        [Fact]
        public async Task AllocateIsRefusedWithAWrongPassword()
        {
            var client = await Connect("wrong");
            // A refused allocation returns false and leaves RelayedAddress null.
            Assert.False(await client.StartClient());
            Assert.Null(client.RelayedAddress);
        }

        [Fact]
        public async Task RefreshesTheAllocation()
        {
            var client = await Connect();
            Assert.True(await client.StartClient());
            Assert.True(await client.RefreshAllocation(CancellationToken.None));
        }

        [Fact]
        public async Task CreatesAPermissionForAPeer()
        {
            var client = await Connect();
            Assert.True(await client.StartClient());
            Assert.True(await client.CreatePermission(IPAddress.Loopback, CancellationToken.None));
        }

        [Fact]
        public async Task PeerReachesTheClientThroughTheRelayAndDataPassesBothWays()
        {
            var client = await Connect();
            Assert.True(await client.StartClient());
            // TURN relays only from peers holding a permission, and the peer here connects from
            // loopback.
            Assert.True(await client.CreatePermission(IPAddress.Loopback, CancellationToken.None));

            // The wait is started before the peer connects and awaited only afterwards.
            var waiting = client.WaitForConnection(10, CancellationToken.None);
            var peer = new Peer { RelayIPEndPoint = client.RelayedAddress };
            Assert.True(await peer.StartPeer(10));
            using var data = await waiting;
            Assert.NotNull(data);

            var buffer = new byte[16];
            peer.Socket.Send(Encoding.ASCII.GetBytes("ping"));
            // ReadAsync returns the byte count, so only the four bytes received are decoded from
            // the 16-byte buffer; the next two lines check the opposite direction.
            Assert.Equal("ping", Encoding.ASCII.GetString(buffer, 0, await data.GetStream().ReadAsync(buffer, 0, buffer.Length)));
            await data.GetStream().WriteAsync(Encoding.ASCII.GetBytes("pong"));
            Assert.Equal("pong", Encoding.ASCII.GetString(buffer, 0, peer.Socket.Receive(buffer)));
            peer.StopPeer();
        }
    }
}
