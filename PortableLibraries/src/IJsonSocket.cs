/*
 * Extends ISocket and redeclares most of its members, making addresses and ports settable and
 * ports non-nullable, and adds ServerHostName.
 */
using System.Threading.Tasks;

namespace PortableLibraries
{
    public interface IJsonSocket : ISocket
    {
        event ClientConnectedEventHandler NewTCPClientConnected;
        string LocalAddress { get; set; }
        /// <summary>
        /// Clashes with ISocket's int? LocalPort, so an implementer must implement one of them
        /// explicitly.
        /// </summary>
        int LocalPort { get; set; }
        string RemoteAddress { get; set; }
        int RemotePort { get; set; }
        bool UseAsync { get; set; }
        bool UseSSL { get; set; }
        string Role { get; set; }
        string ServerHostName { get; set; }
        void Start(int port);
        void Stop();
        new Task Connect(string ipAddress, int port);
        Task Disconnect();
    }
}
