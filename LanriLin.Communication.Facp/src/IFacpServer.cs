using System;
using LanriLin.Communication.Facp.Events;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// simple server that can be stopped and started from the GUI but still allow
    /// GUI access to internal classes
    /// </summary>
    public interface IFacpServer : IFacpServerClient, IDisposable
    {
        /// <summary>
        /// starts the server listening on the given port
        /// </summary>
        void Start(Int32 port);

        /// <summary>
        /// stops the server from listening for clients
        /// </summary>
        void Stop();

        /// <summary>
        /// event indicating a client has connected to the server
        /// </summary>
        event EventHandler<ClientConnectedEventArgs> ClientConnected;

        /// <summary>
        /// event indicating a client has disconnected from the server
        /// </summary>
        event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;
    }
}
