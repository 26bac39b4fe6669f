/*
 * Connects to a relay server over a ClientSocket, authenticates with a mutual SHA-1
 * challenge-response, reserves a slot as either a server or an app client, and then exchanges
 * encrypted binary messages. Connect runs the handshake in strict order and then starts the
 * heartbeat tasks and the read task. Each read pulls one message and hands it to
 * HandleReceivedMessage, which raises the matching event. Failures on send, receive, heartbeat
 * timeout or a received DisconnectEvent all go through Stop, which runs Disconnect once per
 * connection. Disconnect tears down the tasks and socket and nulls them, so Connect rebuilds
 * whatever is missing.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace LanriLin.Communication.RelayClient
{
    /// <summary>
    /// Keeps shared state between the read task, the two heartbeat tasks and callers; _stopLock and
    /// _heartbeatLock guard only their own flags, and the other fields are read and written without
    /// locking.
    /// </summary>
    public class RelayClient : IClient
    {
        #region Private data
        private bool _disposed;
        private ClientSocket _socket;
        private bool _isConnected;
        private uint _maximumMessageSize;
        private NetworkTask _readTask = null;
        private object _writeLock = new object();
        private bool _readThreadExit = false;
        private object _heartbeatLock = new object();
        private bool _heartbeatActive = false;
        /// <summary>
        /// Set when a non-heartbeat message is sent; the next heartbeat send tick clears it instead
        /// of sending, because the recent message already showed the link was alive.
        /// </summary>
        private bool _skipHeartbeat = false;
        private NetworkTask _heartbeatSendTask;
        private NetworkTask _heartbeatReceiveTask;
        /// <summary>
        /// Random nonces from each side of the handshake; both challenge-response hashes combine
        /// them, in opposite orders.
        /// </summary>
        private uint _serverChallengeValue = 0;
        private uint _clientChallengeValue = 0;
        private ConnectRequest _connectRequest = new ConnectRequest();
        private DisconnectEvent _disconnectEvent = new DisconnectEvent();
        private HeartbeatEvent _heartbeatEvent = new HeartbeatEvent();
        private SHA1 _SHA1;
        /// <summary>
        /// Makes Stop run its teardown once per connection; Connect clears it only after the whole
        /// handshake succeeds.
        /// </summary>
        private bool _stopSignalled = false;
        private object _stopLock = new object();
        private object _JsonServerClientLock = new object();

        private int _id;
        #endregion
        #region ~Constructors
        /// <summary>
        /// Generates a fresh ClientId and leaves ClientType at its default, so Connect sends no
        /// reservation unless ClientType is set to Server or App first.
        /// </summary>
        public RelayClient()
        {
            _SHA1 = System.Security.Cryptography.SHA1.Create();
            ClientId = Guid.NewGuid();
            _heartbeatSendTask = new NetworkTask(HeartbeatSendTimerCallback)
            {
                Name = string.Format(CultureInfo.InvariantCulture, "RelayClient_SendTimer"),
                TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 10, milliseconds: 0),
            };
            _heartbeatReceiveTask = new NetworkTask(HeartbeatReceivedTimerCallback)
            {
                Name = string.Format(CultureInfo.InvariantCulture, "RelayClient_ReceiveTimer"),
                TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 10, milliseconds: 0),
            };
            _socket = new ClientSocket();
        }
        /// <summary>
        /// Uses the supplied id as ClientId and marks the client as an App, so Connect will reserve
        /// with this id.
        /// </summary>
        public RelayClient(Guid clientId)
        {
            _SHA1 = System.Security.Cryptography.SHA1.Create();
            ClientId = clientId;
            ClientType = ClientType.App
            ;
            _heartbeatSendTask = new NetworkTask(HeartbeatSendTimerCallback)
            {
                Name = string.Format(CultureInfo.InvariantCulture, "RelayClient_SendTimer"),
                TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 10, milliseconds: 0),
            };
            _heartbeatReceiveTask = new NetworkTask(HeartbeatReceivedTimerCallback)
            {
                Name = string.Format(CultureInfo.InvariantCulture, "RelayClient_ReceiveTimer"),
                TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 10, milliseconds: 0),
            };
            _socket = new ClientSocket();
        }
        /// <summary>
        /// Wraps an existing socket; only App clients get a generated ClientId, so for other types
        /// ClientId stays Guid.Empty.
        /// </summary>
        internal RelayClient(ClientSocket socket, ClientType type)
        {
            _socket = socket;
            ClientType = type;
            if (type == ClientType.App)
            {
                ClientId = Guid.NewGuid();
            }
            _SHA1 = System.Security.Cryptography.SHA1.Create();
            _heartbeatSendTask = new NetworkTask(HeartbeatSendTimerCallback)
            {
                Name = string.Format(CultureInfo.InvariantCulture, "RelayClient_SendTimer"),
                TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 10, milliseconds: 0),
            };
            _heartbeatReceiveTask = new NetworkTask(HeartbeatReceivedTimerCallback)
            {
                Name = string.Format(CultureInfo.InvariantCulture, "RelayClient_ReceiveTimer"),
                TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 10, milliseconds: 0),
            };
        }
        /// <summary>
        /// The finalizer path only sets the disposed flag and leaves the managed tasks alone.
        /// </summary>
        ~RelayClient()
        {
            Dispose(false);
        }
        #endregion
        #region Dispose methods
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the heartbeat and read tasks but does not close the socket; callers that want
        /// the connection closed must go through Disconnect or Stop.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _heartbeatSendTask?.Dispose();
                    _heartbeatReceiveTask?.Dispose();
                    if (_readTask != null)
                    {
                        _readTask.Dispose();
                    }
                }
                _disposed = true;
            }
        }
        #endregion
        #region Lifecycle
        /// <summary>
        /// The flag is swapped under the lock, so when read, heartbeat and send failures call Stop
        /// at the same moment, only the first caller reaches Disconnect.
        /// </summary>
        internal void Stop()
        {
            try
            {
                var wasAlreadyStopped = false;
                lock (_stopLock)
                {
                    wasAlreadyStopped = _stopSignalled;
                    _stopSignalled = true;
                }
                if (!wasAlreadyStopped)
                {
                    StopHeartbeat();
                    if (_readTask != null)
                    {
                        _readTask.Stop();
                    }
                    _readThreadExit = true;
                    Disconnect();
                    _readTask = null;
                }
            }
            catch (Exception)
            {
                // If teardown throws, the client is still left unusable: heartbeats are halted,
                // the read loop is told to exit and the socket reference is dropped without a
                // disconnect message.
                StopHeartbeat();
                _readThreadExit = true;
                _readTask = null;
                _socket = null;
            }
        }
        #endregion
        #region Public Properties
        public int Id { get => _id; set => _id = value; }

        public Guid ClientId { get; }
        /// <summary>
        /// Returns an empty string when there is no socket or reading it throws; if the local
        /// address does not parse, ip is null and the result is just a colon followed by the port.
        /// </summary>
        public string ClientIPPort
        {
            get
            {
                string clientIPPort = string.Empty;
                var port = 0;
                if (_socket != null)
                {
                    try
                    {
                        IPAddress.TryParse(_socket?.LocalAddress, out IPAddress ip);
                        port = _socket?.LocalPort ?? 0;
                        clientIPPort = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", ip, port);
                    }
                    catch { }
                }
                return clientIPPort;
            }
        }
        /// <summary>
        /// Same formatting rules as ClientIPPort, applied to the remote end of the socket.
        /// </summary>
        internal string RemoteIPPort
        {
            get
            {
                string ClientIPPort = string.Empty;
                var port = 0;
                if (_socket != null)
                {
                    try
                    {
                        IPAddress.TryParse(_socket?.RemoteAddress, out IPAddress ip);
                        port = _socket?.RemotePort ?? 0;
                        ClientIPPort = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", ip, port);
                    }
                    catch { }
                }
                return ClientIPPort;
            }
        }
        public bool IsConnected => _isConnected;
        public ClientType ClientType { get; set; }

        public bool IsConnecting { get; private set; }
        internal ClientSocket Socket { get => _socket; set => _socket = value; }
        #endregion

        #region Receiving Messages
        public event IClient.DisconnectedEventHandler Disconnected = delegate { };
        public event IClient.TurnAddressRelayEventHandler TurnAddressRelayRequested = delegate { };
        public event IClient.TurnAddressRelayEventHandler TurnAddressRelayResponded = delegate { };
        public event IClient.TurnCoupleEventHandler CreateTurnCoupleResponded = delegate { };
        #endregion

        #region Lifecycle
        /// <summary>
        /// Serializes into a 250-byte buffer, encrypts and writes it; any exception is swallowed
        /// and turns into Stop, so callers such as Connect see no error from a failed send.
        /// </summary>
        public async Task SendMessage(Message message)
        {
            var buf = new byte[250];
            var memory = buf.AsMemory();
            memory = message.ToBinary(memory);
            try
            {
                memory = (await Encrypt.EncryptAsync(memory));
                await _socket.WriteAsync(memory);
                // Runs only after a successful write, so a failed send never suppresses the next
                // heartbeat.
                ResetHeartbeatTimerSend(message);
            }
            catch (Exception)
            {
                Stop();
            }
        }
        /// <summary>
        /// Returns null without raising if the socket disconnects, or if five reads in a row yield
        /// nothing parseable; the fifth failure also calls Stop.
        /// </summary>
        async Task<Message> ReceiveMessage()
        {
            var buf = new byte[250];
            var memory = buf.AsMemory();
            var tryCount = 5;
            Message message = null;
            // Each pass makes one read of up to 250 bytes and decrypts exactly the bytes read, so
            // a message must arrive whole in a single read.
            while (message == null && _socket?.IsConnected == true)
            {
                var n = await _socket.ReadAsync(buf.AsMemory());
                memory = (await Encrypt.DecryptAsync(buf.AsMemory(0, n)));
                if (memory.Length >= 8)
                {
                    // The four bytes at offset 4 hold the total message length. For example, 40
                    // decrypted bytes with a length field of 32 parse the first 32 bytes, while a
                    // length field of 50 is rejected.
                    var messageSize = ByteHelpers.ReadBytesInt32(memory.Span, 4);
                    if (messageSize >= 0 && messageSize <= memory.Length)
                    {
                        message = Message.Parse(memory.Span.Slice(0, messageSize));
                    }
                }
                // Each rejected read costs a one-second delay, so at most about five seconds pass
                // before giving up.
                if (message == null)
                {
                    tryCount--;
                    await Task.Delay(1000);
                    if (tryCount <= 0)
                    {
                        Stop();
                        break;
                    }
                }
            }
            return message;
        }
        #endregion

        #region Heartbeat
        /// <summary>
        /// Resets the receive timestamp first, so the 40-second timeout counts from now rather than
        /// from construction or a previous connection.
        /// </summary>
        private void StartHeartbeat()
        {
            _lastHeartBeatTime = DateTime.UtcNow;
            _heartbeatActive = true;
            _heartbeatSendTask.Start();
            _heartbeatReceiveTask.Start();
        }
        private void StopHeartbeat()
        {
            lock (_heartbeatLock)
            {
                if (_heartbeatActive)
                {
                    _heartbeatSendTask.Stop();
                    _heartbeatReceiveTask.Stop();
                    _heartbeatActive = false;
                }
            }
        }
        /// <summary>
        /// Only messages other than heartbeats set the skip flag, so normal traffic replaces the
        /// next heartbeat while a heartbeat itself never suppresses the following one.
        /// </summary>
        private void ResetHeartbeatTimerSend(Message message)
        {
            lock (_heartbeatLock)
            {
                if (_heartbeatActive)
                {
                    if (message.MessageType != MessageType.HeartBeatEvent)
                    {
                        _skipHeartbeat = true;
                    }
                }
            }
        }
        /// <summary>
        /// Called for every parsed incoming message, so any traffic, not only heartbeats, keeps the
        /// receive timeout from firing.
        /// </summary>
        private void ResetHeartbeatTimerReceive()
        {
            lock (_heartbeatLock)
            {
                if (_heartbeatActive)
                {
                    _lastHeartBeatTime = DateTime.UtcNow;
                }
            }
        }
        /// <summary>
        /// Runs on each send-task tick (10 seconds as constructed, 5 if Connect recreated the
        /// task). Send failures are already caught inside SendMessage, which calls Stop.
        /// </summary>
        private async Task HeartbeatSendTimerCallback(CancellationToken token)
        {
            if (_heartbeatActive)
            {
                try
                {
                    if (!_skipHeartbeat)
                    {
                        await SendMessage(_heartbeatEvent);
                    }
                    else
                    {
                        _skipHeartbeat = false;
                    }
                }
                catch (SocketException)
                {
                    _heartbeatSendTask.Stop();
                    _skipHeartbeat = false;
                }
            }
        }
        DateTime _lastHeartBeatTime = DateTime.UtcNow;
        /// <summary>
        /// Runs on each receive-task tick. With 10-second ticks, a silence of 40 seconds or more is
        /// noticed within at most about 50 seconds, and Stop tears the connection down.
        /// </summary>
        private async Task HeartbeatReceivedTimerCallback(CancellationToken token)
        {
            var timeout = false;
            if ((DateTime.UtcNow - _lastHeartBeatTime).TotalMilliseconds >= 40000 && _heartbeatActive)
            {
                timeout = true;
            }
            if (timeout)
            {
                try
                {
                    Stop();
                }
                catch (TimeoutException)
                {
                }
            }
        }
        #endregion
        #region Authentication
        /// <summary>
        /// Hashes the client challenge, then the server challenge, then the shared secret; the
        /// buffer size of 8 plus the secret length fits the two 4-byte values and the secret.
        /// </summary>
        private byte[] CalculateClientChallengeResponse()
        {
            var challengeResponseTextBytes = new byte[8 + Constants.Secret.Length];
            var offset = 0;
            ByteHelpers.WriteBytes(_clientChallengeValue, challengeResponseTextBytes, ref offset);
            ByteHelpers.WriteBytes(_serverChallengeValue, challengeResponseTextBytes, ref offset);
            ByteHelpers.WriteBytes(Constants.Secret, 0, Constants.Secret.Length, challengeResponseTextBytes, ref offset);

            return _SHA1.ComputeHash(challengeResponseTextBytes);
        }
        /// <summary>
        /// Swaps the two challenge values relative to the client hash, so the server's proof
        /// differs from the client's even though both use the same inputs.
        /// </summary>
        private byte[] CalculateServerChallengeResponse()
        {
            var challengeResponseTextBytes = new byte[8 + Constants.Secret.Length];
            var offset = 0;
            ByteHelpers.WriteBytes(_serverChallengeValue, challengeResponseTextBytes, ref offset);
            ByteHelpers.WriteBytes(_clientChallengeValue, challengeResponseTextBytes, ref offset);
            ByteHelpers.WriteBytes(Constants.Secret, 0, Constants.Secret.Length, challengeResponseTextBytes, ref offset);

            return _SHA1.ComputeHash(challengeResponseTextBytes);
        }
        #endregion
        #region Private functions
        /// <summary>
        /// Each call reads at most one message; a null result is turned into an exception so that
        /// both a dead socket and unreadable data end in Stop.
        /// </summary>
        private async Task ReadThread(CancellationToken cancellationToken)
        {
            try
            {
                if (!_readThreadExit && _isConnected && !_disposed)
                {
                    try
                    {
                        var message = await ReceiveMessage();
                        if (message != null)
                        {
                            ResetHeartbeatTimerReceive();
                            if (!_readThreadExit && _isConnected)
                            {
                                // The handler is not awaited, so a slow event subscriber does not
                                // block the next read.
                                _ = HandleReceivedMessage(message);
                            }
                        }
                        else
                        {
                            throw new SocketException();
                        }
                    }
                    catch (Exception)
                    {
                        Stop();
                    }
                }
            }
            catch (Exception)
            {
                Stop();
            }
        }
        /// <summary>
        /// Runs on the thread pool. Events receive the message as sender and args that point back
        /// to this client; for an unknown type, the exception lands in the returned task, which
        /// ReadThread does not observe.
        /// </summary>
        private Task HandleReceivedMessage(Message message)
        {
            return Task.Run(() =>
            {
                switch (message.MessageType)
                {
                    case MessageType.TurnAddressRelayRequest:
                        {
                            var args = new TurnServerRelayEventArgs(this, (TurnServerRelayRequest)message);
                            TurnAddressRelayRequested?.Invoke(message, args);
                            break;
                        }
                    case MessageType.TurnAddressRelayResponse:
                        {
                            var args = new TurnServerRelayEventArgs(this, (TurnServerRelayResponse)message);
                            TurnAddressRelayResponded?.Invoke(message, args);
                            break;
                        }
                    case MessageType.CreateTurnCoupleResponse:
                        {
                            var args = new TurnCoupleEventArgs(this, (CreateTurnCoupleResponse)message);
                            CreateTurnCoupleResponded?.Invoke(message, args);
                            break;
                        }
                    // A server-initiated disconnect goes through the same one-time Stop path as
                    // local failures.
                    case MessageType.DisconnectEvent:
                        Stop();
                        break;
                    case MessageType.HeartBeatEvent:
                        break;
                    default:
                        throw new UnexpectedMessageException(message.MessageType);
                }
            });
        }
        #endregion

        #region Connect
        /// <summary>
        /// The handshake runs in a fixed order: TCP connect, ConnectRequest, ChallengeRequest,
        /// ChallengeResponse, ConnectResponse, then an optional reservation. Only after that do
        /// heartbeats and the read task start.
        /// </summary>
        public async Task Connect(string address, int port)
        {
            if (IsConnected)
            {
                throw new AlreadyConnectedException();
            }
            // A previous Disconnect nulls both heartbeat tasks, so reconnecting recreates them
            // here with a 5-second interval instead of the constructors' 10 seconds.
            if (_heartbeatSendTask == null)
            {
                _heartbeatSendTask = new NetworkTask(HeartbeatSendTimerCallback)
                {
                    Name = string.Format(CultureInfo.InvariantCulture, "JsonServerClient_SendTimer"),
                    TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 5, milliseconds: 0),
                };
            }
            if (_heartbeatReceiveTask == null)
            {
                _heartbeatReceiveTask = new NetworkTask(HeartbeatReceivedTimerCallback)
                {
                    Name = string.Format(CultureInfo.InvariantCulture, "JsonServerClient_ReceiveTimer"),
                    TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 5, milliseconds: 0),
                };
            }
            IsConnecting = true;
            if (_socket == null)
            {
                _socket = new ClientSocket();
            }
            try
            {
                await _socket.ConnectAsync(address, port, CancellationToken.None);
            }
            catch (Exception e)
            {
                IsConnecting = false;
                throw new ConnectionSetupFailedException(e);
            }
            try
            {
                await SendMessage(_connectRequest);
                var message = await ReceiveMessage();
                // A ConnectResponse at this point means the server refused before any challenge;
                // CheckErrors may throw a specific error, and otherwise the message is still
                // treated as unexpected.
                if (message is ConnectResponse connectResponseError)
                {
                    connectResponseError.CheckErrors();
                    throw new UnexpectedMessageException((uint)connectResponseError.MessageType);
                }
                if (!(message is ChallengeRequest challengeRequest))
                {
                    throw new UnexpectedMessageException(message.MessageType);
                }
                _serverChallengeValue = challengeRequest.ServerChallengeValue;
                // The client nonce comes from a cryptographic generator, so each handshake hashes
                // a fresh value.
                var challengeBytes = new byte[4];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(challengeBytes);
                }
                _clientChallengeValue = BitConverter.ToUInt32(challengeBytes, 0);
                var challengeResponse = new ChallengeResponse(_clientChallengeValue, CalculateClientChallengeResponse());
                await SendMessage(challengeResponse);
                message = await ReceiveMessage();
                if (!(message is ConnectResponse connectResponse))
                {
                    throw new UnexpectedMessageException((uint)message.MessageType);
                }
                connectResponse.CheckErrors();
                // Verifies that the server also knows the secret, using the reversed challenge
                // order.
                connectResponse.ValidateServerChallengeResponse(CalculateServerChallengeResponse());
                // Server clients reserve by their numeric Id with an empty Guid, App clients by
                // ClientId with Id 0, and any other ClientType skips reservation.
                if (ClientType == ClientType.Server)
                {
                    var reservation = new ReservationRequest(_id, Guid.Empty);
                    await SendMessage(reservation);
                    message = await ReceiveMessage();
                    if (!(message is ReservationResponse))
                    {
                        throw new UnexpectedMessageException(message.MessageType);
                    }
                    if ((message as ReservationResponse).Result == ReservationResult.Failed)
                    {
                        throw new Exception("Reservation failed.");
                    }
                }
                else if (ClientType == ClientType.App)
                {
                    var reservation = new ReservationRequest(0, ClientId);
                    await SendMessage(reservation);
                    message = await ReceiveMessage();
                    if (!(message is ReservationResponse))
                    {
                        throw new UnexpectedMessageException(message.MessageType);
                    }
                    if ((message as ReservationResponse).Result == ReservationResult.Failed)
                    {
                        throw new Exception("Reservation failed.");
                    }
                }
                // Clearing the stop flag only now means a Stop triggered during the handshake,
                // such as a failed send, cannot be undone by a later step.
                lock (_stopLock)
                {
                    _stopSignalled = false;
                }
                _isConnected = true;
                StartHeartbeat();
                _readThreadExit = false;
                // A zero sleep time lets the read task call ReadThread again as soon as the
                // previous read finishes.
                _readTask = new NetworkTask(ReadThread)
                {
                    Name = string.Format(CultureInfo.InvariantCulture, "ReadThread {0}", _id),
                    IsBackground = true,
                    TaskSleepTime = new TimeSpan(days: 0, hours: 0, minutes: 0, seconds: 0, milliseconds: 0),
                };
                _readTask.Start();
            }
            catch (Exception e)
            {
                // Any handshake failure closes the socket. ConnectionSetupException types pass
                // through unchanged and everything else is wrapped.
                await _socket.Disconnect();
                if (e is ConnectionSetupException)
                {
                    throw;
                }
                throw new ConnectionSetupFailedException(e);
            }
            finally
            {
                IsConnecting = false;
            }
        }
        #endregion
        #region Disconnect
        /// <summary>
        /// The method is async void, so callers, including IClient.Disconnect and Stop, return
        /// before the disconnect message is sent or the socket is closed.
        /// </summary>
        public async void Disconnect()
        {
            StopHeartbeat();
            // Setting this before the send stops the read task from dispatching further messages
            // while teardown runs.
            _readThreadExit = true;
            if (_socket != null && _isConnected)
            {
                try
                {
                    try
                    {
                        // The disconnect notice is best effort; a failure inside SendMessage calls
                        // Stop, which does nothing further once stop is already signalled.
                        await SendMessage(_disconnectEvent);
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    // Cleared before teardown so IsConnected is false while the socket is still
                    // being closed and the Disconnected event is raised.
                    _isConnected = false;
                    try
                    {
                        StopHeartbeat();
                        if (_readTask != null)
                        {
                            _readTask.Stop();
                        }
                        _readTask?.Dispose();
                        _heartbeatSendTask.Dispose();
                        _heartbeatReceiveTask.Dispose();
                        await _socket.Disconnect();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // Raised even if disposing the tasks or closing the socket threw, and
                        // before the fields are nulled, so handlers can still read the socket
                        // addresses.
                        if (Disconnected != null)
                        {
                            Disconnected(this, new ClientDisconnectedEventArgs(this));
                        }
                        // Nulling the tasks and socket is what makes the next Connect build new
                        // ones.
                        _readTask = null;
                        _heartbeatSendTask = null;
                        _heartbeatReceiveTask = null;
                        _socket = null;
                    }
                }
            }
        }
        /// <summary>
        /// Starts the fire-and-forget Disconnect and returns a completed task straight away, so
        /// awaiting this gives no guarantee that teardown has finished.
        /// </summary>
        Task IClient.Disconnect()
        {
            Disconnect();
            return Task.CompletedTask;
        }
        #endregion
    }
}
