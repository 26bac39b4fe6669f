/*
 * Handler shape for events that report a newly connected socket through SocketConnectedEventArgs.
 */
namespace PortableLibraries
{
    public delegate void ClientConnectedEventHandler(object sender, SocketConnectedEventArgs e);
}
