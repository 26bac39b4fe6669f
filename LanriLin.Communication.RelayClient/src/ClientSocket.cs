/*
 * Wraps one TcpClient and its NetworkStream, either connected here by ConnectAsync or handed in
 * already accepted. ReadAsync and WriteAsync use the stream set by one of those, so one must come
 * first. A connected flag turns false when a read sees the stream end or fail, or when Disconnect
 * disposes the client.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace LanriLin.Communication.RelayClient
{
    /// <summary>
    /// The TCP link to the relay server (or, on the server side, to one client).
    /// </summary>
    internal class ClientSocket
    {
        private TcpClient _client;
        private NetworkStream _stream;
        private bool _isConnected;

        internal ClientSocket()
        {
        }

        /// <summary>
        /// Wraps a connection accepted by a server.
        /// </summary>
        internal ClientSocket(TcpClient client)
        {
            _client = client;
            _stream = client.GetStream();
            _isConnected = true;
        }

        /// <summary>
        /// Turns false once a read finds the link closed or broken, or after Disconnect.
        /// </summary>
        internal bool IsConnected => _isConnected;

        internal string LocalAddress => (_client?.Client?.LocalEndPoint as IPEndPoint)?.Address.ToString();
        internal int? LocalPort => (_client?.Client?.LocalEndPoint as IPEndPoint)?.Port;
        internal string RemoteAddress => (_client?.Client?.RemoteEndPoint as IPEndPoint)?.Address.ToString();
        internal int? RemotePort => (_client?.Client?.RemoteEndPoint as IPEndPoint)?.Port;

        internal async Task ConnectAsync(string address, int port, CancellationToken cancellationToken)
        {
            _client = new TcpClient();
            // Cancelling disposes the TcpClient, which makes the pending connect fail with an
            // exception instead of waiting on; the registration is removed once the connect ends.
            using (cancellationToken.Register(() => _client.Dispose()))
            {
                await _client.ConnectAsync(address, port);
            }
            _stream = _client.GetStream();
            _isConnected = true;
        }

        internal async Task<int> ReadAsync(Memory<byte> buffer)
        {
            try
            {
                int count = await _stream.ReadAsync(buffer);
                // A zero-byte read into a non-empty buffer means the peer closed the stream; a
                // zero-length buffer always returns 0, so it leaves the flag as it is.
                if (count == 0 && buffer.Length > 0)
                {
                    _isConnected = false;
                }
                return count;
            }
            catch (Exception)
            {
                // Any read failure marks the link down before the exception reaches the caller.
                _isConnected = false;
                throw;
            }
        }

        internal async Task WriteAsync(Memory<byte> buffer)
        {
            await _stream.WriteAsync(buffer);
        }

        internal Task Disconnect()
        {
            _isConnected = false;
            _client?.Dispose();
            return Task.CompletedTask;
        }
    }
}
