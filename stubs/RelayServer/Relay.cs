// Stand-in for the relay server (messaging hub): accepts RelayClients on 127.0.0.1, runs their
// handshake and reservation, exchanges heartbeats, routes TurnServerRelayRequest/Response between an
// app and the server of the requested id, and answers CreateTurnCoupleRequest with the gateway
// endpoint of its settings. Built on 003's own message, encryption and socket classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using LanriLin.Communication.RelayClient;

namespace Stubs.RelayServer
{
    public class Relay : IDisposable
    {
        private static readonly TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(10);

        private readonly RelaySettings _settings;
        private readonly List<Connection> _clients = new List<Connection>();
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();
        private TcpListener _listener;

        public Relay(RelaySettings settings)
        {
            _settings = settings;
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, _settings.Port);
            _listener.Start();
            _ = AcceptLoop();
            _ = HeartbeatLoop();
        }

        public void Dispose()
        {
            _stop.Cancel();
            _listener?.Stop();
            lock (_clients)
            {
                foreach (var client in _clients)
                {
                    client.Socket.Disconnect();
                }
                _clients.Clear();
            }
        }

        private async Task AcceptLoop()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient tcpClient;
                try
                {
                    tcpClient = await _listener.AcceptTcpClientAsync(_stop.Token);
                }
                catch (Exception)
                {
                    return;
                }
                _ = Serve(new Connection(new ClientSocket(tcpClient)));
            }
        }

        /// <summary>
        /// Drops every reserved client that has been silent for longer than the heartbeat timeout,
        /// and sends a heartbeat to the others when nothing was sent to them for a while.
        /// </summary>
        private async Task HeartbeatLoop()
        {
            var period = TimeSpan.FromTicks(Math.Min(TimeSpan.FromSeconds(1).Ticks, _settings.HeartbeatTimeout.Ticks / 4));
            while (!_stop.IsCancellationRequested)
            {
                try
                {
                    await Task.Delay(period, _stop.Token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                Connection[] clients;
                lock (_clients)
                {
                    clients = _clients.ToArray();
                }
                foreach (var client in clients)
                {
                    if (DateTime.UtcNow - client.LastReceived > _settings.HeartbeatTimeout)
                    {
                        Console.WriteLine($"Dropped {client}: no heartbeat for {_settings.HeartbeatTimeout.TotalSeconds} s");
                        Remove(client);
                        await client.TrySend(new DisconnectEvent());
                        await client.Socket.Disconnect();
                    }
                    else if (DateTime.UtcNow - client.LastSent >= HeartbeatInterval)
                    {
                        await client.TrySend(new HeartbeatEvent());
                    }
                }
            }
        }

        private async Task Serve(Connection client)
        {
            try
            {
                if (!(await client.Receive() is ConnectRequest connectRequest))
                {
                    return;
                }
                if (connectRequest.ProtocolVersion != ConnectRequest.CurrentProtocolVersion)
                {
                    await client.Send(new ConnectResponse(ConnectResult.InvalidProtocolVersion));
                    return;
                }
                uint serverChallengeValue = BitConverter.ToUInt32(RandomNumberGenerator.GetBytes(4));
                await client.Send(new ChallengeRequest(serverChallengeValue));
                if (!(await client.Receive() is ChallengeResponse challengeResponse))
                {
                    return;
                }
                uint clientChallengeValue = challengeResponse.ClientChallengeValue;
                if (!challengeResponse.ClientChallengeResponse.SequenceEqual(Hash(clientChallengeValue, serverChallengeValue)))
                {
                    await client.Send(new ConnectResponse(ConnectResult.ChallengeFailed));
                    return;
                }
                await client.Send(new ConnectResponse(ConnectResult.Success, Hash(serverChallengeValue, clientChallengeValue)));
                if (!(await client.Receive() is ReservationRequest reservation) || !Reserve(client, reservation))
                {
                    await client.TrySend(new ReservationResponse(ReservationResult.Failed));
                    return;
                }
                await client.Send(new ReservationResponse(ReservationResult.Success));
                Console.WriteLine($"Reserved {client}");

                Message message;
                while ((message = await client.Receive()) != null)
                {
                    client.LastReceived = DateTime.UtcNow;
                    switch (message)
                    {
                        case CreateTurnCoupleRequest coupleRequest:
                            Console.WriteLine($"{client} couples with server {coupleRequest.ServerId} at {_settings.GatewayAddress}:{_settings.GatewayPort}");
                            await client.Send(new CreateTurnCoupleResponse(CreateTurnCoupleResult.Success, coupleRequest.ServerId,
                                _settings.GatewayAddress, _settings.GatewayPort));
                            break;
                        case TurnServerRelayRequest relayRequest:
                            var server = Find(c => c.Type == ClientType.Server && c.Id == relayRequest.ServerId);
                            if (server == null || !await server.TrySend(relayRequest))
                            {
                                await client.Send(new TurnServerRelayResponse(TurnServerRelayResult.ServerNotConnected,
                                    relayRequest.ServerId, relayRequest.ClientId));
                            }
                            break;
                        case TurnServerRelayResponse relayResponse:
                            var app = Find(c => c.Type == ClientType.App && c.ClientId == relayResponse.ClientId);
                            if (app != null)
                            {
                                await app.TrySend(relayResponse);
                            }
                            break;
                        case DisconnectEvent _:
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"{client}: {e.Message}");
            }
            finally
            {
                if (Remove(client))
                {
                    Console.WriteLine($"Disconnected {client}");
                }
                await client.Socket.Disconnect();
            }
        }

        /// <summary>
        /// A server reserves its id, an app its client GUID; each may be held by one link at a time.
        /// </summary>
        private bool Reserve(Connection client, ReservationRequest reservation)
        {
            lock (_clients)
            {
                if (reservation.Id != 0)
                {
                    client.Type = ClientType.Server;
                    client.Id = reservation.Id;
                    if (_clients.Any(c => c.Type == ClientType.Server && c.Id == reservation.Id))
                    {
                        return false;
                    }
                }
                else
                {
                    client.Type = ClientType.App;
                    client.ClientId = reservation.ClientId;
                    if (reservation.ClientId == Guid.Empty || _clients.Any(c => c.Type == ClientType.App && c.ClientId == reservation.ClientId))
                    {
                        return false;
                    }
                }
                client.LastReceived = DateTime.UtcNow;
                _clients.Add(client);
                return true;
            }
        }

        private Connection Find(Func<Connection, bool> match)
        {
            lock (_clients)
            {
                return _clients.FirstOrDefault(match);
            }
        }

        private bool Remove(Connection client)
        {
            lock (_clients)
            {
                return _clients.Remove(client);
            }
        }

        /// <summary>
        /// SHA1(first || second || secret): the client's answer has the client value first, the
        /// server's the server value first.
        /// </summary>
        private static byte[] Hash(uint first, uint second)
        {
            var text = new byte[8 + Constants.Secret.Length];
            var offset = 0;
            ByteHelpers.WriteBytes(first, text, ref offset);
            ByteHelpers.WriteBytes(second, text, ref offset);
            ByteHelpers.WriteBytes(Constants.Secret, 0, Constants.Secret.Length, text, ref offset);
            return SHA1.HashData(text);
        }

        /// <summary>
        /// One client link. Reads split the byte stream into whole messages (each is a 16-byte
        /// counter block and the encrypted message, whose size sits at offset 4), so messages that
        /// arrive together are all kept.
        /// </summary>
        private class Connection
        {
            private const int CounterBlockLength = 16;
            private readonly byte[] _buffer = new byte[4096];
            private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);
            private int _count;

            internal Connection(ClientSocket socket)
            {
                Socket = socket;
            }

            internal ClientSocket Socket { get; }
            internal ClientType Type { get; set; }
            internal int Id { get; set; }
            internal Guid ClientId { get; set; }
            internal DateTime LastReceived { get; set; }
            internal DateTime LastSent { get; private set; }

            /// <summary>
            /// Null once the link closed or carried something that is not a relay message.
            /// </summary>
            internal async Task<Message> Receive()
            {
                while (true)
                {
                    if (_count >= CounterBlockLength + 8)
                    {
                        var header = await Encrypt.DecryptAsync(_buffer.AsMemory(0, CounterBlockLength + 8));
                        int length = CounterBlockLength + ByteHelpers.ReadBytesInt32(header.Span, 4);
                        if (length < CounterBlockLength + 12 || length > _buffer.Length)
                        {
                            return null;
                        }
                        if (_count >= length)
                        {
                            var message = await Encrypt.DecryptAsync(_buffer.AsMemory(0, length));
                            Array.Copy(_buffer, length, _buffer, 0, _count - length);
                            _count -= length;
                            return Message.Parse(message.Span);
                        }
                    }
                    int read = await Socket.ReadAsync(_buffer.AsMemory(_count));
                    if (read == 0)
                    {
                        return null;
                    }
                    _count += read;
                }
            }

            internal async Task Send(Message message)
            {
                var memory = message.ToBinary(new byte[256]);
                memory = await Encrypt.EncryptAsync(memory);
                await _writeLock.WaitAsync();
                try
                {
                    await Socket.WriteAsync(memory);
                    LastSent = DateTime.UtcNow;
                }
                finally
                {
                    _writeLock.Release();
                }
            }

            internal async Task<bool> TrySend(Message message)
            {
                try
                {
                    await Send(message);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public override string ToString()
            {
                return Type == ClientType.Server ? $"server {Id}" : Type == ClientType.App ? $"app {ClientId}" : "client";
            }
        }
    }
}
