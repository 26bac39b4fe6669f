/*
 * Contract for linking to a peer through a relay server: connecting and disconnecting, requesting
 * a relay, permitting a peer, and awaiting that peer's socket or the relay result.
 */
using LanriLin.Communication.RelayClient;
using System.Threading.Tasks;

namespace PortableLibraries
{
    public interface IConnectionManager
    {
        Task<bool> ConnectToRelayServer();
        void DisconnectFromTurnServer();
        Task<bool> RelayTurnClientAsync(string address, int port, int serverId);
        Task<bool> CreatePeerPermission(string Peer);
        Task<ISocket> WaitForPeerConnection();
        string RelayAddress { get; }
        int RelayPort { get; }
        Task<TurnServerRelayResult> WaitForRelayServer();
    }
}
