/*
 * Turns each connection accepted by the host's listening socket into a FacpServerClient with a
 * rising id, and relays that client's request events through the server's events with the client
 * as sender. A client enters _clients only through AddClient and leaves through RemoveClient, both
 * under a lock on the list. Pushes (values, transactions, popups) go to a snapshot of that list.
 * Start hooks the listener and starts it; Stop unhooks, stops it and disconnects every listed
 * client.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LanriLin.Communication.Facp.Events;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// FACP server: accepts clients through the listening socket the host supplies, raises every
    /// request of every client on its own events with that client as sender, and forwards its
    /// pushes to the connected clients
    /// </summary>
    public class FacpServer : IFacpServer
    {
        #region PrivateData

        /// <summary>
        /// Hooked in Start and unhooked in Stop; the server never creates it.
        /// </summary>
        private readonly PortableLibraries.ISocket _listener;
        private readonly API.Mobile.CT3.IAlgorithmProvider _algorithmProvider;
        /// <summary>
        /// Every access locks on this list; only clients passed to AddClient appear here.
        /// </summary>
        private readonly List<FacpServerClient> _clients = new List<FacpServerClient>();
        /// <summary>
        /// Starts at 0 and is raised atomically, so the first client gets id 1 and concurrent
        /// connections never share an id.
        /// </summary>
        private int _lastClientId;
        /// <summary>
        /// Lets Stop act only after a Start; a second Stop returns at once.
        /// </summary>
        private bool _started;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a server listening through the given socket (Start, NewTCPClientConnected), hashing
        /// the login challenge with the given provider
        /// </summary>
        public static IFacpServer Create(PortableLibraries.ISocket listener, API.Mobile.CT3.IAlgorithmProvider algorithmProvider)
        {
            // The constructor is private, so instances come only through here, typed as the
            // interface.
            return new FacpServer(listener, algorithmProvider);
        }

        private FacpServer(PortableLibraries.ISocket listener, API.Mobile.CT3.IAlgorithmProvider algorithmProvider)
        {
            _listener = listener;
            _algorithmProvider = algorithmProvider;
        }

        #endregion

        /// <summary>
        /// Milliseconds of send silence after which a client is sent a heartbeat
        /// </summary>
        internal int HeartbeatInterval { get; set; } = Constants.HeartbeatIntervalSend;

        #region Clients

        private void ListenerNewTCPClientConnected(object sender, PortableLibraries.SocketConnectedEventArgs e)
        {
            // The client gets the server itself to call AddClient and RemoveClient later;
            // HeartbeatInterval is read now, so a later change affects only later connections.
            FacpServerClient client = new FacpServerClient((uint)Interlocked.Increment(ref _lastClientId), this, e.Client, _algorithmProvider, HeartbeatInterval);

            // Each lambda reads the server's event when the client raises it, so handlers attached
            // to the server after this connection still get its requests; s is the client.
            client.Subscribe += (s, args) => Subscribe?.Invoke(s, args);
            client.Unsubscribe += (s, args) => Unsubscribe?.Invoke(s, args);
            client.SubscribeRange += (s, args) => SubscribeRange?.Invoke(s, args);
            client.UnsubscribeRange += (s, args) => UnsubscribeRange?.Invoke(s, args);
            client.SubscribeChildren += (s, args) => SubscribeChildren?.Invoke(s, args);
            client.UnsubscribeChildren += (s, args) => UnsubscribeChildren?.Invoke(s, args);
            client.SubscribeChildrenRange += (s, args) => SubscribeChildrenRange?.Invoke(s, args);
            client.UnsubscribeChildrenRange += (s, args) => UnsubscribeChildrenRange?.Invoke(s, args);
            client.SubscribeTransaction += (s, args) => SubscribeTransaction?.Invoke(s, args);
            client.UnsubscribeTransaction += (s, args) => UnsubscribeTransaction?.Invoke(s, args);
            client.GetDataElements += (s, args) => GetDataElements?.Invoke(s, args);
            client.GetDataElementRange += (s, args) => GetDataElementRange?.Invoke(s, args);
            client.GetChildDataElements += (s, args) => GetChildDataElements?.Invoke(s, args);
            client.GetChildDataElementsRange += (s, args) => GetChildDataElementsRange?.Invoke(s, args);
            client.SetDataElements += (s, args) => SetDataElements?.Invoke(s, args);
            client.ListChildren += (s, args) => ListChildren?.Invoke(s, args);
            client.GetDataElementsMetaData += (s, args) => GetDataElementsMetaData?.Invoke(s, args);
            client.BeginTransaction += (s, args) => BeginTransaction?.Invoke(s, args);
            client.CommitTransaction += (s, args) => CommitTransaction?.Invoke(s, args);
            client.RollbackTransaction += (s, args) => RollbackTransaction?.Invoke(s, args);
            client.Backup += (s, args) => Backup?.Invoke(s, args);
            client.Restore += (s, args) => Restore?.Invoke(s, args);

            // Run's task is discarded, so this handler returns at once while the client runs its
            // session.
            _ = client.Run();
        }

        /// <summary>
        /// Called by a client whose handshake succeeded
        /// </summary>
        internal void AddClient(FacpServerClient client)
        {
            // Holds the lock only for the add; no handler runs inside it.
            lock(_clients)
                _clients.Add(client);

            // Raised after the lock is released, so slow handlers do not hold up other threads
            // that add, remove or snapshot clients.
            ClientConnected?.Invoke(this, new ClientConnectedEventArgs(client));
        }

        /// <summary>
        /// Called once by a logged-in client whose connection ended
        /// </summary>
        internal void RemoveClient(FacpServerClient client)
        {
            // Remove on a client not in the list does nothing, yet ClientDisconnected below is
            // still raised.
            lock(_clients)
                _clients.Remove(client);

            // The server is the sender here, unlike the request events, which carry the client.
            ClientDisconnected?.Invoke(this, new ClientDisconnectedEventArgs(client));
        }

        private List<FacpServerClient> Clients
        {
            get
            {
                // Copies under the lock so callers loop without it; a client added after the copy
                // misses that push.
                lock(_clients)
                    return new List<FacpServerClient>(_clients);
            }
        }

        #endregion

        #region IFacpServer Implementation

        /// <summary>
        /// Raised from AddClient and RemoveClient with the server as sender and the client in the
        /// event args.
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> ClientConnected;
        public event EventHandler<ClientDisconnectedEventArgs> ClientDisconnected;

        public void Start(int port)
        {
            // Subscribed before the listener starts so a connection arriving immediately is not
            // missed.
            _listener.NewTCPClientConnected += ListenerNewTCPClientConnected;
            _listener.Start(port);
            _started = true;
        }

        /// <summary>
        /// Stops listening and tells every client the server is going away
        /// </summary>
        public void Stop()
        {
            if(!_started)
                return;

            _started = false;
            // Unhooked first, so no new client is built while the listener shuts down.
            _listener.NewTCPClientConnected -= ListenerNewTCPClientConnected;
            _listener.Stop();

            // Loops over a copy, so changes to _clients during the disconnects do not disturb the
            // loop.
            foreach(FacpServerClient client in Clients)
                client.Disconnect(true);
        }

        public void Dispose()
        {
            // Same as Stop; after the first call it returns at once.
            Stop();
        }

        #endregion

        #region IFacpServerClient Implementation

        /// <summary>
        /// The server itself is not one of its clients, whose ids start at 1
        /// </summary>
        public uint Id => 0;

        /// <summary>
        /// These are raised through the relays set up on connection, with the requesting
        /// FacpServerClient as sender.
        /// </summary>
        public event EventHandler<SubscribeEventArgs> Subscribe;
        public event EventHandler<UnsubscribeEventArgs> Unsubscribe;
        public event EventHandler<SubscribeRangeEventArgs> SubscribeRange;
        public event EventHandler<UnsubscribeRangeEventArgs> UnsubscribeRange;
        public event EventHandler<SubscribeChildrenEventArgs> SubscribeChildren;
        public event EventHandler<UnsubscribeChildrenEventArgs> UnsubscribeChildren;
        public event EventHandler<SubscribeChildrenRangeEventArgs> SubscribeChildrenRange;
        public event EventHandler<UnsubscribeChildrenRangeEventArgs> UnsubscribeChildrenRange;
        public event EventHandler<SubscribeTransactionEventArgs> SubscribeTransaction;
        public event EventHandler<UnsubscribeTransactionEventArgs> UnsubscribeTransaction;
        public event EventHandler<GetDataElementsEventArgs> GetDataElements;
        public event EventHandler<GetDataElementRangeEventArgs> GetDataElementRange;
        public event EventHandler<GetChildDataElementsEventArgs> GetChildDataElements;
        public event EventHandler<GetChildDataElementsRangeEventArgs> GetChildDataElementsRange;
        public event EventHandler<SetDataElementsEventArgs> SetDataElements;
        public event EventHandler<ListChildrenEventArgs> ListChildren;
        public event EventHandler<GetDataElementsMetaDataEventArgs> GetDataElementsMetaData;
        public event EventHandler<BeginTransactionEventArgs> BeginTransaction;
        public event EventHandler<CommitTransactionEventArgs> CommitTransaction;
        public event EventHandler<RollbackTransactionEventArgs> RollbackTransaction;
        public event EventHandler<BackupEventArgs> Backup;
        public event EventHandler<RestoreEventArgs> Restore;

        /// <summary>
        /// Sends the values to every connected client
        /// </summary>
        public void ValuesChanged(IEnumerable<IDataElement> values)
        {
            // Materialises the sequence once, so a lazy source is enumerated a single time and
            // every client gets the same elements.
            List<IDataElement> list = new List<IDataElement>(values);
            foreach(FacpServerClient client in Clients)
                client.ValuesChanged(list);
        }

        /// <summary>
        /// Each client sends it on if it subscribed to the transaction type
        /// </summary>
        public void TransactionChanged(uint type, uint id, TransactionState state)
        {
            // Goes to every client in the snapshot; no filtering happens at this level.
            foreach(FacpServerClient client in Clients)
                client.TransactionChanged(type, id, state);
        }

        public void PopupMessage(uint type, byte[] data)
        {
            // The same data array reference is handed to every client; nothing here copies it.
            foreach(FacpServerClient client in Clients)
                client.PopupMessage(type, data);
        }

        #endregion
    }
}
