/*
 * Passes the disconnecting client to event handlers; the reference is fixed at construction and
 * never replaced.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class ClientDisconnectedEventArgs : EventArgs
    {
        private readonly IFacpServerClient _client;

        internal ClientDisconnectedEventArgs(IFacpServerClient client)
        {
            _client = client;
        }

        public IFacpServerClient Client => _client;
    }
}
