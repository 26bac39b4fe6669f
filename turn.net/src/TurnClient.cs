/*
 * Drives a TURN client over a TCP control connection: it allocates a relay, refreshes it, grants
 * peer permissions and accepts incoming peer connections. StartClient has to run first, because
 * its two-step Allocate exchange stores the Realm and Nonce that every later request sends again
 * with Username and Password. Each request goes through DoTransaction, which writes one encoded
 * message, reads one reply of up to 512 bytes and keeps it only when the transaction IDs match.
 * WaitForConnection listens on the control connection for a ConnectionAttempt, dials the server on
 * a new TCP connection, binds it with ConnectionBind, and polls each second until that connection
 * appears or time runs out.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace turn.net
{
    public class TurnClient
    {
        public class StateObject
        {
            public Socket workSocket;
            public const int BUFFER_SIZE = 1024;
            public byte[] buffer = new byte[BUFFER_SIZE];
            public StringBuilder sb = new StringBuilder();
        }
        /// <summary>
        /// StartClient sets this to true as soon as it starts, so it stays true even if the
        /// allocation then fails.
        /// </summary>
        public bool Started { get; set; } = false;
        public IPAddress ServerIPAddress { get; set; }
        public IPAddress PeerIPAddress { get; set; }
        public int ServerPort { get; set; }
        public IPEndPoint RelayedAddress { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Holds 600 until a successful allocation replaces it with the server's Lifetime
        /// attribute.
        /// </summary>
        public uint Lifetime { get; set; } = 600;
        /// <summary>
        /// Picks the RequestedTransport value sent in both Allocate requests.
        /// </summary>
        public bool UseTCP { get; set; } = true;
        public bool UseIpv6 { get; set; }
        public string Realm { get; private set; }
        public string Nonce { get; private set; }
        public TcpClient ControlConnection { get; set; }
        public List<TcpClient> DataConnections { get; set; }

        public Random r = new Random();
        SemaphoreSlim Semaphore = new SemaphoreSlim(1, 1);

        public const string Version = "csharp client 1.0.0";

        public TurnClient(TcpClient client)
        {
            // The connection must already be connected, because DoTransaction calls GetStream on
            // it.
            ControlConnection = client;
        }

        public TurnClient(TcpClient client, bool useIpv6)
        {
            ControlConnection = client;
            UseIpv6 = useIpv6;
        }

        public async Task<bool> StartClient()
        {
            // The default token below can never be cancelled, so neither Allocate transaction can
            // be aborted by a caller.
            Started = true;
            TurnMessage request = new TurnMessage();
            CancellationToken token = default;
            request.Type = MessageType.Allocate;
            request.Attributes.Add(AttributeType.Software, Version);
            request.Attributes.Add(AttributeType.RequestedTransport, UseTCP ? (uint)Transport.Tcp : (uint)Transport.Udp);

            TurnMessage response = await DoTransaction(request, token).ConfigureAwait(false);
            if (response == null)
            {
                return false;
            }
            // The reply is rejected here only when its type is not Allocate and its class is not
            // Error at the same time.
            if (response.Type != MessageType.Allocate && response.Class != MessageClass.Error)
            {
                return false;
            }
            // Only an Unauthorized challenge lets the start continue, because that challenge
            // carries the Realm and Nonce the second request needs.
            if (response.ErrorCode != ErrorCode.Unauthorized)
            {
                return false;
            }
            if (!response.Attributes.ContainsKey(AttributeType.Realm))
            {
                return false;
            }
            Realm = response.Attributes[AttributeType.Realm] as string;
            if (!response.Attributes.ContainsKey(AttributeType.Nonce))
            {
                return false;
            }
            Nonce = response.Attributes[AttributeType.Nonce] as string;

            // The second Allocate repeats the first one and adds the credentials taken from the
            // challenge.
            TurnMessage request2 = new TurnMessage();
            request2.Type = MessageType.Allocate;
            request2.Attributes.Add(AttributeType.Software, Version);
            request2.Attributes.Add(AttributeType.RequestedTransport, UseTCP ? (uint)Transport.Tcp : (uint)Transport.Udp);
            request2.Attributes.Add(AttributeType.Realm, Realm);
            request2.Attributes.Add(AttributeType.Nonce, Nonce);
            request2.Attributes.Add(AttributeType.Username, Username);
            // The password travels on the message object, not as an attribute.
            request2.Password = Password;

            TurnMessage response2 = await DoTransaction(request2, token).ConfigureAwait(false);
            if (response2 == null || response2.Class != MessageClass.Success)
            {
                return false;
            }

            if (!response2.Attributes.ContainsKey(AttributeType.Lifetime))
            {
                return false;
            }
            RelayedAddress = response2.Attributes[AttributeType.XorRelayedAddress] as IPEndPoint;
            // This is an unboxing cast, so the stored Lifetime value must be a boxed uint.
            Lifetime = (uint)response2.Attributes[AttributeType.Lifetime];

            return true;
        }

        /// <summary>
        /// Reuses the Realm and Nonce saved by StartClient and does not retry; any null or
        /// non-success reply gives false.
        /// </summary>
        public async Task<Boolean> RefreshAllocation(CancellationToken token)
        {
            TurnMessage request = new TurnMessage();
            request.Type = MessageType.Refresh;
            request.Attributes.Add(AttributeType.Software, Version);
            request.Attributes.Add(AttributeType.Realm, Realm);
            request.Attributes.Add(AttributeType.Nonce, Nonce);
            request.Attributes.Add(AttributeType.Username, Username);
            request.Password = Password;

            TurnMessage response = await DoTransaction(request, token).ConfigureAwait(false);
            if (response == null || !response.IsSuccess)
            {
                return false;
            }
            return true;
        }

        public async Task<bool> CreatePermission(IPAddress Peer, CancellationToken token)
        {
            TurnMessage request = new TurnMessage();
            request.Type = MessageType.CreatePermission;
            request.Attributes.Add(AttributeType.Software, Version);
            // Port 0 is used because TURN permissions are granted per peer IP address, and the
            // port is ignored.
            request.Attributes.Add(AttributeType.XorPeerAddress, new IPEndPoint(Peer, 0));
            request.Attributes.Add(AttributeType.Realm, Realm);
            request.Attributes.Add(AttributeType.Nonce, Nonce);
            request.Attributes.Add(AttributeType.Username, Username);
            request.Password = Password;

            TurnMessage response = await DoTransaction(request, token).ConfigureAwait(false);
            if (response == null || !response.IsSuccess)
            {
                return false;
            }
            return true;
        }

        public Task<TurnMessage> DoTransaction(TurnMessage request, CancellationToken token)
        {
            // Sends the request on the control connection.
            return DoTransaction(request, ControlConnection, token);
        }

        /// <summary>
        /// Makes one ReadAsync call into a 512-byte buffer, so a longer reply is cut short. Bytes
        /// that were not received stay zero before parsing. Cancellation, I/O errors, parse errors
        /// and a mismatched transaction ID all return null.
        /// </summary>
        public async Task<TurnMessage> DoTransaction(TurnMessage request, TcpClient Client, CancellationToken token)
        {
            try
            {
                var requestBuffer = request.ToByteData();
                byte[] receiveBuffer = new byte[512];
                await Client.GetStream().WriteAsync(requestBuffer, 0, requestBuffer.Length, token).ConfigureAwait(false);
                await Client.GetStream().ReadAsync(receiveBuffer, 0, receiveBuffer.Length, token).ConfigureAwait(false);
                TurnMessage response = TurnMessage.Parse(receiveBuffer);
                if (request.TransactionID.Equals(response.TransactionID))
                {
                    return response;
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Timeout in seconds
        /// </summary>
        public async Task<TcpClient> WaitForConnection(int timeoutInSeconds, CancellationToken token)
        {
            try
            {
                byte[] buffer = new byte[512];
                // Converts seconds to milliseconds; for example, 10 becomes 10000.
                ControlConnection.ReceiveTimeout = timeoutInSeconds * 1000;
                TcpClient newClient = null;
                // The callback runs when data arrives on the control socket. It gets this instance
                // through the state argument and reports success only through the captured
                // newClient.
                ControlConnection.Client.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, async (result) =>
                {
                    try
                    {
                        // A socket error or a disposed socket ends the callback quietly, which
                        // leaves newClient null so the poll loop runs out.
                        ControlConnection.Client.EndReceive(result);
                    }
                    catch (SocketException)
                    {
                        return;
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }

                    TurnClient client = result.AsyncState as TurnClient;
                    // Parses the whole buffer no matter how many bytes were received.
                    TurnMessage message = TurnMessage.Parse(buffer);
                    if (message.Type == MessageType.ConnectionAttempt)
                    {

                        // The data connection goes to the same server address and port as the
                        // control connection.
                        var endpoint = (ControlConnection.Client.RemoteEndPoint as IPEndPoint);
                        TcpClient connection;
                        if (UseIpv6)
                        {
                            connection = new TcpClient(AddressFamily.InterNetworkV6);
                            await connection.ConnectAsync(endpoint.Address.MapToIPv6(), endpoint.Port);
                        }
                        else
                        {
                            connection = new TcpClient();
                            await connection.ConnectAsync(endpoint.Address, endpoint.Port);
                        }

                        if (connection.Connected)
                        {
                            TurnMessage request = new TurnMessage();
                            request.Type = MessageType.ConnectionBind;
                            request.Attributes.Add(AttributeType.Software, Version);
                            request.Attributes.Add(AttributeType.Realm, client.Realm);
                            request.Attributes.Add(AttributeType.Nonce, client.Nonce);
                            // Copies the ConnectionId from the attempt, which ties the new
                            // connection to that peer.
                            request.Attributes.Add(AttributeType.ConnectionId, message.Attributes[AttributeType.ConnectionId]);
                            request.Attributes.Add(AttributeType.Username, client.Username);
                            request.Password = client.Password;
                            // This transaction runs on the new connection, not on the control
                            // connection.
                            var response = await client.DoTransaction(request, connection, token).ConfigureAwait(false);
                            if (response != null && response.IsSuccess)
                            {
                                // Publishes the bound connection to the poll loop below.
                                newClient = connection;
                                return;
                            }
                        }
                    }
                }, this);

                // Checks newClient once a second. With a timeout of 3, it checks at about 0, 1 and
                // 2 seconds, then once more at the return after the third delay. A binding that
                // finishes later is never returned.
                for (int i = 0; i < timeoutInSeconds; i++)
                {
                    if (newClient != null)
                    {
                        return newClient;
                    }
                    await Task.Delay(TimeSpan.FromSeconds(1));
                    // Cancellation throws here and the catch below turns it into null.
                    token.ThrowIfCancellationRequested();
                }
                return newClient;
            }
            catch
            {
                // Any failure while setting up or polling gives null instead of an exception.
                return null;
            }
        }
    }
}
