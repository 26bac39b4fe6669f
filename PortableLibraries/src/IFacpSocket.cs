/*
 * Extends ISocket and declares its two-argument Connect again, adding no new members.
 */
using System.Threading.Tasks;

namespace PortableLibraries
{
    public interface IFacpSocket : ISocket
    {
        Task Connect(string ipAddress, int port);
    }
}
