/*
 * Transport contract for the socket types: listening with an accept event, connecting with an
 * optional timeout or cancellation, raw reads and writes over Memory<byte>, and whole-message JSON
 * reads and writes of IMessage.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PortableLibraries
{
    public interface ISocket
    {
        #region Members Interface - Global Properties

        event ClientConnectedEventHandler NewTCPClientConnected;

        #endregion

        #region Members Interface - Properties

        bool Disposed { get; }
        string LocalAddress { get; }
        /// <summary>
        /// Ports are nullable here, unlike the int redeclarations in IJsonSocket, so a socket can
        /// report no port.
        /// </summary>
        int? LocalPort { get; }
        string RemoteAddress { get; }
        int? RemotePort { get; }

        bool UseAsync { get; set; }
        bool UseSSL { get; set; }
        bool UseCustomCrypto { get; set; }
        void Start(int port);
        void Stop();
        string Role { get; set; }
        bool IsConnected { get; }

        #endregion
        Task Connect(string ipAddress, int port);

        Task Connect(string ipAddress, int port, int timeout);

        Task ConnectAsync(string ipAddress, int port, CancellationToken token);
        Task Disconnect();

        Task<int> Read(Memory<byte> buffer);

        Task Write(Memory<byte> buffer);

        Task JsonWriteAsync(IMessage message);

        Task<IMessage> JsonReadAsync();
    }
}
