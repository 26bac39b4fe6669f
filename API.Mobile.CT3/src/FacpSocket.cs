/*
 * Carries one TCP connection, optionally wrapped in TLS, or listens for incoming ones. As a
 * client, Connect opens a dual-mode IPv6 TcpClient and sends a one-byte flag saying whether TLS
 * follows. With TLS it then reads a 4-byte length and that many bytes of host name, and
 * authenticates as a TLS 1.2 client. As a server, Start makes a self-signed certificate and
 * listens, and Accept wraps each connection in a new FacpSocket. ReadPreamble reads the same flag
 * on it, answers with the host name and runs the server handshake before raising
 * NewTCPClientConnected. Read and Write pick the async or sync path by UseAsync and the TLS or raw
 * path by UseSSL, with a one-slot semaphore serializing writes and sync-mode disconnects.
 */
using PortableLibraries;
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    /// <summary>
    /// One instance acts either as a listener after Start or as a single connection; Accept creates
    /// a separate instance for every accepted client.
    /// </summary>
    public class FacpSocket : IFacpSocket
    {
        private bool _disposed;
        /// <summary>
        /// One-slot lock: WriteSync always takes it, WriteAsync only on the TLS path, and
        /// Disconnect only when UseAsync is false.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);
        private TcpListener _listener;
        /// <summary>
        /// Guards _listener so Stop and the Accept callback never work on it at the same time.
        /// </summary>
        private readonly object _listenerlock = new object();
        private bool _useSsl;
        /// <summary>
        /// Made by Start and used by ReadPreamble for every accepted TLS client, so Start must have
        /// run before any client asks for TLS.
        /// </summary>
        private X509Certificate2 _certificate;

        /// <summary>
        /// Raised by ReadPreamble once an accepted socket's preamble, and its handshake if any, has
        /// completed; the sender is the listening instance.
        /// </summary>
        public event ClientConnectedEventHandler NewTCPClientConnected;

        public bool UseSSL
        {
            get
            {
                return _useSsl;
            }
            set
            {
                _useSsl = value;
            }
        }

        public bool IsConnected
        {
            get
            {
                if (UseSSL)
                {
                    // With TLS the handshake must have succeeded as well, so the property stays
                    // false until Connect or ReadPreamble has set SecureStream to an authenticated
                    // SslStream.
                    return SecureStream is SslStream sslStream && sslStream.IsAuthenticated && Client?.Client != null && Client.Client.Connected;
                }

                return Client?.Client != null && Client.Client.Connected;
            }
        }

        public bool UseCustomCrypto { get; set; }

        // added to better identify socket endpoints in the event tracking
        public virtual string LocalAddress => (Client?.Client.LocalEndPoint as IPEndPoint).Address.ToString();

        public virtual int? LocalPort => (Client?.Client?.LocalEndPoint as IPEndPoint).Port;

        public virtual string RemoteAddress => (Client?.Client.RemoteEndPoint as IPEndPoint).Address.ToString();

        public virtual int? RemotePort => (Client?.Client.RemoteEndPoint as IPEndPoint).Port;

        public string Role { get; set; } = "Client";

        /// <summary>
        /// Picks the path in Read and Write; when false, Disconnect also takes the semaphore so a
        /// sync write cannot run during teardown.
        /// </summary>
        public bool UseAsync { get; set; } = true;

        public TcpClient Client { get; set; }

        public Stream SecureStream { get; set; }

        public UdpClient UdpClient { get; set; } = new UdpClient();

        // The address Start listens on
        public IPAddress ListenAddress { get; set; } = IPAddress.Loopback;

        public FacpSocket()
        {
        }

        public FacpSocket(Socket socket)
        {
            // Wraps an already connected Socket without sending or reading any preamble.
            Client = new TcpClient { Client = socket };
        }

        public FacpSocket(TcpClient client)
        {
            Client = client;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public bool Disposed => _disposed;

        public void Start(int port)
        {
            // Self-signed certificate for the clients that ask for TLS (see ReadPreamble)
            using (var key = RSA.Create(2048))
            {
                // The CN is the local host name, which ReadPreamble later sends to the client as
                // the TLS target host.
                var request = new CertificateRequest("CN=" + Dns.GetHostName(), key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // Validity starts a day back, so the certificate is already valid on a peer whose
                // clock runs a little behind.
                using (var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                {
                    // Exporting to PFX and importing again gives a certificate that still holds
                    // its private key after the using blocks dispose key and certificate; the
                    // server handshake needs that key.
                    _certificate = new X509Certificate2(certificate.Export(X509ContentType.Pfx));
                }
            }

            _listener = new TcpListener(ListenAddress, port);
            // Up to 10 connections can wait in the backlog before being accepted.
            _listener.Start(10);
            // Starts the accept loop; each Accept call begins the next accept itself.
            _listener.BeginAcceptTcpClient(Accept, null);
        }

        public void Stop()
        {
            lock (_listenerlock)
            {
                // Setting _listener to null under the lock makes an Accept callback that runs
                // afterwards skip EndAcceptTcpClient and not begin another accept.
                if (_listener != null)
                {
                    _listener.Stop();
                    _listener = null;
                }
            }
        }

        public Task Connect(string ipAddress, int port)
        {
            // Uses a 10 second timeout.
            return Connect(ipAddress, port, 10);
        }

        /// <summary>
        /// Does nothing when Client is already connected, so an existing connection and its
        /// SecureStream are kept.
        /// </summary>
        public async Task Connect(string ipAddress, int port, int timeout)
        {
            // Create client if we don't already have one to set up the connection
            if (Client?.Connected != true)
            {
                // The Wait blocks the calling thread for up to timeout seconds; for example,
                // timeout 10 waits at most 10000 ms before a TimeoutException is thrown.
                try
                {
                    // Always create a v6 client
                    Client = new TcpClient(AddressFamily.InterNetworkV6)
                    {
                        Client =
                        {
                            // Allow a dual mode IPv6 connection to serve both v6 and v4 addresses
                            DualMode = true
                        },
                    };

                    // Initialize a socket and connect
                    if (!Client.ConnectAsync(ipAddress, port).Wait(timeout * 1000))
                    {
                        throw new TimeoutException("Connection attempt timed out.");
                    }
                }
                catch (Exception ex)
                {
                    // Closes the client so a failed attempt leaves no open socket behind.
                    Client?.Close();
                    throw ex;
                }

                // If we are using SSL, tell the server to switch to SSL mode and then negotiate the certificate and switch to encryption
                if (UseSSL)
                {
                    try
                    {
                        if (Client?.Client != null)
                        {
                            // BitConverter.GetBytes(true) is one byte, the flag ReadPreamble reads
                            // first, asking the server for TLS.
                            _ = Client.Client.SendAsync(BitConverter.GetBytes(true).AsMemory(), SocketFlags.None);
                        }

                        //Receive server certificate information
                        var tlength = new byte[256];
                        // Reads the 4-byte length that ReadPreamble writes with BitConverter; both
                        // use the machine byte order, so the two ends must agree on it.
                        Client?.Client?.Receive(tlength, 4, SocketFlags.None);
                        var length = BitConverter.ToInt32(tlength, 0);

                        if (Client?.Client != null)
                        {
                            // Reads the host name into the same buffer from offset 0, over the
                            // length bytes, so the length must not exceed the buffer's 256 bytes.
                            Client?.Client.Receive(tlength, 0, length, SocketFlags.None);
                        }

                        // The server's certificate name is used as the target host for the
                        // handshake.
                        var targetHost = Encoding.UTF8.GetString(tlength, 0, length);
                        var certs = new X509Certificate2Collection { };

                        // Create SslStream object using client
                        var sslStream = new SslStream(Client.GetStream(), true, ValidateServerCertificate);

                        // Increase send and receive timeout on secure stream
                        Client.ReceiveTimeout = 20000;
                        // 20 second timeouts apply only while the handshake runs; they are raised
                        // to 60 seconds after it succeeds.
                        Client.SendTimeout = 20000;
                        sslStream.ReadTimeout = 20000;
                        sslStream.WriteTimeout = 20000;

                        try
                        {
                            // Blocks here until handshake is completed
                            await sslStream.AuthenticateAsClientAsync(targetHost, certs, System.Security.Authentication.SslProtocols.Tls12, false);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                        // Reset timeout on secure stream
                        sslStream.ReadTimeout = 60000;
                        sslStream.WriteTimeout = 60000;
                        // Set only after a successful handshake, so ReadAsync and WriteAsync on
                        // the TLS path need Connect to have completed.
                        SecureStream = sslStream;
                    }
                    catch (AuthenticationException)
                    {
                        throw;
                    }
                }
                else // Otherwise, tell the server that we are done initializing the connection
                {
                    if (Client?.Client != null)
                    {
                        // A false byte tells ReadPreamble that plain TCP follows, so the server
                        // raises its event without a handshake.
                        _ = Client.Client.SendAsync(BitConverter.GetBytes(false).AsMemory(), SocketFlags.None);
                    }
                }
            }
        }

        private bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // We don't care about the certificate validity for the time being so this always returns true
            return true;
        }

        /// <summary>
        /// Resolves the first IPv6 address for a host or client specified by an IPv4 address
        /// </summary>
        private async Task<IPAddress> ResolveAddress(IPAddress IPAddress)
        {
            try
            {
                var tHost = await Dns.GetHostEntryAsync(IPAddress);

                foreach (var tAddress in tHost.AddressList)
                {
                    // If an IPv6 address was found, return it right away. We don't care about IPv4 addresses as we are working with a dual mode socket
                    // defaulting to IPv6 addresses.
                    if (tAddress.AddressFamily == AddressFamily.InterNetworkV6 && !tAddress.IsIPv6LinkLocal)
                    {
                        return tAddress;
                    }
                }
                return IPAddress;
            }
            catch
            {
                // If this doesn't work, return the IPAddress that was passed into this method.
                return IPAddress;
            }
        }

        /// <summary>
        /// Unlike Connect, it sends no preamble byte and sets up no TLS, and it reconnects even
        /// when Client is already connected.
        /// </summary>
        public async Task ConnectAsync(string ipAddress, int port, System.Threading.CancellationToken token)
        {
            if (Client == null)
            {
                Client = new TcpClient();
            }

            // A TcpClient whose Socket is null cannot connect again, so it is replaced.
            if (Client.Client == null)
            {
                Client = new TcpClient();
            }

            await Client.ConnectAsync(ipAddress, port).ConfigureAwait(false);
        }

        /// <summary>
        /// Tears down the TLS stream, the socket, the NetworkStream and the client in that order
        /// and drops any exception. The finally block clears SecureStream and Client, so
        /// IsConnected becomes false and a later Connect builds a new client.
        /// </summary>
        public Task Disconnect()
        {
            if (!UseAsync)
            {
                semaphore.Wait();
            }

            try
            {
                if (UseSSL)
                {
                    SecureStream?.Dispose();
                }

                Client?.Client.Shutdown(SocketShutdown.Both);
                Client?.Client?.Close();

                if (Client != null && Client.Connected)
                {
                    Client?.GetStream()?.Close();
                }

                Client?.Close();
            }
            catch (Exception)
            {
                // Do nothing;
            }
            finally
            {
                SecureStream = null;
                Client = null;
                if (!UseAsync)
                {
                    semaphore.Release();
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Callback for BeginAcceptTcpClient: it ends the accept under the lock, configures the
        /// client and starts its preamble. The finally block then begins the next accept unless the
        /// listener was disposed or stopped.
        /// </summary>
        private void Accept(IAsyncResult result)
        {
            var ok = true;
            try
            {
                // Lock so Stop can't kill us mid-flight
                lock (_listenerlock)
                {
                    if (_listener != null)
                    {
                        var client = _listener.EndAcceptTcpClient(result);

                        // The 60 second timeouts govern blocking socket calls, and keep-alive
                        // probes detect dead peers on idle connections.
                        client.ReceiveTimeout = client.SendTimeout = 60000;
                        client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);

                        // The new instance gets only the client; UseSSL and SecureStream are
                        // filled in by ReadPreamble, and it has no listener or certificate of its
                        // own.
                        var socket = new FacpSocket
                        {
                            Client = client
                        };

                        // Not awaited, so a slow client cannot delay the next accept; ReadPreamble
                        // handles its own failures.
                        _ = ReadPreamble(socket);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // Don't start accepting again, socket is closed.
                ok = false;
            }
            finally
            {
                lock (_listenerlock)
                {
                    // ok is false only after ObjectDisposedException, which ends the loop for
                    // good.
                    if (ok && _listener != null)
                    {
                        _listener.BeginAcceptTcpClient(Accept, null);
                    }
                }
            }
        }

        /// <summary>
        /// Reads what Connect sends before any message: one UseSSL byte; with TLS the server answers
        /// with the length-prefixed host name and runs the TLS server handshake. Then the socket is
        /// handed on through NewTCPClientConnected.
        /// </summary>
        private async Task ReadPreamble(FacpSocket socket)
        {
            try
            {
                var stream = socket.Client.GetStream();
                var useSsl = new byte[1];
                // A read of 0 bytes means the peer closed before sending the flag; the IOException
                // leads to the catch, which closes the client.
                if (await stream.ReadAsync(useSsl, 0, 1) != 1)
                {
                    throw new IOException();
                }

                // Any nonzero byte counts as true.
                socket.UseSSL = BitConverter.ToBoolean(useSsl, 0);
                if (socket.UseSSL)
                {
                    // The certificate's simple name, the host name set in Start, goes out as a
                    // 4-byte length followed by its UTF-8 bytes, matching what Connect reads.
                    var host = Encoding.UTF8.GetBytes(_certificate.GetNameInfo(X509NameType.SimpleName, false));
                    await stream.WriteAsync(BitConverter.GetBytes(host.Length), 0, 4);
                    await stream.WriteAsync(host, 0, host.Length);

                    var sslStream = new SslStream(stream, true);
                    // No client certificate is required, only TLS 1.2 is accepted and revocation
                    // is not checked.
                    await sslStream.AuthenticateAsServerAsync(_certificate, false, SslProtocols.Tls12, false);
                    socket.SecureStream = sslStream;
                }

                NewTCPClientConnected?.Invoke(this, new SocketConnectedEventArgs(socket));
            }
            catch (Exception)
            {
                // On any failure the client is closed and NewTCPClientConnected is not raised.
                socket.Client?.Close();
            }
        }

        private async Task<int> ReadAsync(Memory<byte> buffer)
        {
            if (UseSSL)
            {
                // Returns 0 at end of stream; a return of 0 from Read means the peer has closed.
                return await SecureStream.ReadAsync(buffer);
            }
            else
            {
                return await Client.GetStream().ReadAsync(buffer);
            }
        }

        private int ReadSync(Span<byte> buffer)
        {
            if (UseSSL)
            {
                // Also returns 0 when SecureStream or Client is missing, which the caller sees the
                // same way as end of stream.
                return SecureStream?.Read(buffer) ?? 0;
            }
            else
            {
                return Client?.Client?.Receive(buffer, SocketFlags.None) ?? 0;
            }
        }

        public async Task Write(Memory<byte> buffer)
        {
            // Async writes take the semaphore only on the TLS path, while sync writes always take
            // it.
            if (UseAsync)
            {
                await WriteAsync(buffer);
            }
            else
            {
                WriteSync(buffer.Span);
            }
        }

        public async Task<int> Read(Memory<byte> buffer)
        {
            if (UseAsync)
            {
                return await ReadAsync(buffer);
            }
            else
            {
                return ReadSync(buffer.Span);
            }
        }

        private void WriteSync(ReadOnlySpan<byte> buffer)
        {
            // The semaphore is held across the whole write so concurrent writers cannot interleave
            // bytes.
            semaphore.Wait();

            try
            {
                if (UseSSL)
                {
                    SecureStream.Write(buffer);
                }
                else
                {
                    var socket = Client;
                    // With no client or socket the write returns without sending anything or
                    // throwing.
                    if (socket == null) return;
                    var syncSocket = socket.Client;
                    if (syncSocket == null) return;
                    syncSocket.Send(buffer, SocketFlags.None);
                }
            }
            finally
            {
                semaphore.Release();
            }
        }

        private async Task WriteAsync(Memory<byte> buffer)
        {
            if (UseSSL)
            {
                try
                {
                    // Only one TLS write runs at a time; exceptions on this path are caught here
                    // and do not reach the caller.
                    await semaphore.WaitAsync();
                    await SecureStream.WriteAsync(buffer);
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Always release the semaphore when we're done sending.
                    semaphore.Release();
                }
            }
            else
            {
                // Plain writes go to the NetworkStream without taking the semaphore.
                var stream = Client?.GetStream();
                await stream.WriteAsync(buffer);
            }
        }

        public Task JsonWriteAsync(IMessage message)
        {
            // JSON message transfer is not supported on this socket type; both JSON methods throw
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public Task<IMessage> JsonReadAsync()
        {
            throw new NotSupportedException();
        }
    }
}
