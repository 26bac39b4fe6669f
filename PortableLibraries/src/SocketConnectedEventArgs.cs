/*
 * Carries the socket that a ClientConnectedEventHandler reports; Client stays settable after
 * construction.
 */
namespace PortableLibraries
{
    public class SocketConnectedEventArgs
    {
        public SocketConnectedEventArgs(ISocket Client)
        {
            this.Client = Client;
        }

        public ISocket Client { get; set; }
    }
}
