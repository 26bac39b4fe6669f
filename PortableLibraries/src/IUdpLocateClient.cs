namespace PortableLibraries
{
    public interface IUdpLocateClient
    {
        /// <summary>
        /// Searches the network over UDP on the given port and returns the server address as a
        /// string.
        /// </summary>
        string FindMobileServer(int port);
    }
}
