using System;
using System.Net;
using System.Threading.Tasks;
using LanriLin.Communication.RelayClient;
using Stubs.RelayServer;
using Xunit;

namespace API.Mobile.CT3.Tests.Relay
{
    // RelayClient as App and as Server against the relay stand-in, in process on a free loopback port.
    public class RelayClientTests
    {
        /// <summary>
        /// Upper bound on every awaited event in this class.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        private static Stubs.RelayServer.Relay StartRelay(double heartbeatTimeoutSeconds = 40)
        {
            // Port 0 lets the system choose a free port, read back as relay.Port. GatewayPort is
            // the port the couple answer carries (checked as 10134 below). HeartbeatTimeout
            // defaults to 40 s and is shortened only by the heartbeat test.
            var relay = new Stubs.RelayServer.Relay(new RelaySettings
            {
                Port = 0,
                GatewayPort = 10134,
                HeartbeatTimeout = TimeSpan.FromSeconds(heartbeatTimeoutSeconds),
            });
            relay.Start();
            return relay;
        }

        /// <summary>
        /// A server-role client whose Id is claimed on connect; a second client with the same Id is
        /// refused while the first holds it.
        /// </summary>
        private static RelayClient Server(int id) => new RelayClient { ClientType = ClientType.Server, Id = id };

        [Fact]
        public async Task App_CoupleRequest_AnsweredWithConfiguredGatewayEndpoint()
        {
            using var relay = StartRelay();
            var app = new RelayClient(Guid.NewGuid());
            await app.Connect("127.0.0.1", relay.Port);
            Assert.True(app.IsConnected);

            var answered = new TaskCompletionSource<TurnCoupleEventArgs>();
            // TrySetResult rather than SetResult keeps a repeated event from throwing.
            app.CreateTurnCoupleResponded += (sender, args) => answered.TrySetResult(args);
            // Asks for server 12; the answer echoes 12 as ServerId and carries the loopback
            // address and the configured gateway port.
            await app.SendMessage(new CreateTurnCoupleRequest(false, 12, app.ClientId));
            var couple = await answered.Task.WaitAsync(Wait);

            Assert.Equal(12, couple.ServerId);
            Assert.Equal(IPAddress.Loopback, couple.Address);
            Assert.Equal(10134, couple.Port);
            app.Disconnect();
        }

        [Fact]
        public async Task App_ConnectsAgainAfterDisconnect()
        {
            using var relay = StartRelay();
            var app = new RelayClient(Guid.NewGuid());
            await app.Connect("127.0.0.1", relay.Port);
            app.Disconnect();
            // Disconnect runs on by itself and lets go of the socket last.
            while (app.Socket != null)
            {
                await Task.Delay(10);
            }

            // The same instance connects again once its Socket has been released.
            await app.Connect("127.0.0.1", relay.Port);
            var answered = new TaskCompletionSource<TurnCoupleEventArgs>();
            app.CreateTurnCoupleResponded += (sender, args) => answered.TrySetResult(args);
            await app.SendMessage(new CreateTurnCoupleRequest(false, 12, app.ClientId));
            Assert.Equal(12, (await answered.Task.WaitAsync(Wait)).ServerId);
            app.Disconnect();
        }

        [Fact]
        public async Task TurnServerRelayRequest_ReachesServer_AndItsResponseComesBackToApp()
        {
            using var relay = StartRelay();
            var server = Server(7);
            await server.Connect("127.0.0.1", relay.Port);
            var app = new RelayClient(Guid.NewGuid());
            await app.Connect("127.0.0.1", relay.Port);

            TurnServerRelayRequest received = null;
            // The server's handler answers every relay request at once with ServerError, which the
            // relay routes back to the app.
            server.TurnAddressRelayRequested += async (sender, args) =>
            {
                received = args.Request;
                await server.SendMessage(new TurnServerRelayResponse(TurnServerRelayResult.ServerError, received.ServerId, received.ClientId));
            };
            var responded = new TaskCompletionSource<TurnServerRelayResponse>();
            // The response object arrives as the event's sender, not in its args.
            app.TurnAddressRelayResponded += (sender, args) => responded.TrySetResult((TurnServerRelayResponse)sender);
            // Addresses server 7 with the endpoint loopback:50123; the server's handler sees these
            // fields, and the reply keeps 7 and the app's ClientId.
            await app.SendMessage(new TurnServerRelayRequest(IPAddress.Loopback, 50123, 7, app.ClientId));
            var response = await responded.Task.WaitAsync(Wait);

            Assert.Equal(50123, received.Port);
            Assert.Equal(IPAddress.Loopback, received.Address);
            Assert.Equal(TurnServerRelayResult.ServerError, response.Result);
            Assert.Equal(7, response.ServerId);
            Assert.Equal(app.ClientId, response.ClientId);
            app.Disconnect();
            server.Disconnect();
        }

        [Fact]
        public async Task Reservation_OfAnIdInUse_IsRefused()
        {
            using var relay = StartRelay();
            var first = Server(3);
            await first.Connect("127.0.0.1", relay.Port);
            var second = Server(3);

            // Id 3 is already held by the first client, so the second is refused and ends neither
            // connected nor connecting, while the first stays connected.
            await Assert.ThrowsAsync<ConnectionSetupFailedException>(() => second.Connect("127.0.0.1", relay.Port));
            Assert.False(second.IsConnected);
            Assert.False(second.IsConnecting);
            Assert.True(first.IsConnected);
            first.Disconnect();
        }

        [Fact]
        public async Task Client_SilentPastHeartbeatTimeout_IsDroppedAndItsIdFreed()
        {
            // The client heartbeats every 10 s; the relay here waits only 1 s.
            using var relay = StartRelay(heartbeatTimeoutSeconds: 1);
            var server = Server(5);
            var dropped = new TaskCompletionSource<bool>();
            // The Disconnected event is the signal that the relay dropped this client.
            server.Disconnected += (sender, args) => dropped.TrySetResult(true);
            await server.Connect("127.0.0.1", relay.Port);

            await dropped.Task.WaitAsync(Wait);
            Assert.False(server.IsConnected);
            // A new client with the same Id 5 connecting proves the relay freed the Id when it
            // dropped the silent one.
            var again = Server(5);
            await again.Connect("127.0.0.1", relay.Port);
            Assert.True(again.IsConnected);
            again.Disconnect();
        }
    }
}
