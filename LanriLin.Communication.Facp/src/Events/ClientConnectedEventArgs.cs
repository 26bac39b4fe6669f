/*
 * Passes the newly connected client to event handlers; the reference is fixed at construction and
 * never replaced.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class ClientConnectedEventArgs : EventArgs
    {
        private readonly IFacpServerClient _client;

        internal ClientConnectedEventArgs(IFacpServerClient client)
        {
            _client = client;
        }

        public IFacpServerClient Client => _client;
    }
}
