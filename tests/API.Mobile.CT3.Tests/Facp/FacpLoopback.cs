/*
 * Sets up a FACP server and TLS clients over loopback for tests. The server's handlers answer from
 * Values; a plain write replaces entries in place and then reports them to the subscription
 * manager, so subscribers receive pushes. Values is locked wherever the handlers read or change
 * it, since they run off the test thread. Connect waits on a semaphore that the server releases at
 * each ClientConnected, so every client it returns is already known to the server. Dispose stops
 * the server and its managers, then disconnects the clients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Tests.Host;
using LanriLin.Communication.Facp;
using LanriLin.Communication.Facp.Managers;
using LanriLin.Communication.Facp.Messages;

namespace API.Mobile.CT3.Tests.Facp
{
    /// <summary>
    /// A FacpServer on 127.0.0.1 over API.Mobile.CT3's FacpSocket with SubscriptionManager and TransactionManager
    /// joined, answering from a small store of values (house 1: temperatures 10&lt;1..3&gt;, fan 11&lt;0&gt;),
    /// and FacpClients connected the way Gateway connects them (FacpSocket with UseSSL).
    /// </summary>
    internal sealed class FacpLoopback : IDisposable
    {
        /// <summary>
        /// The only transaction type given to the TransactionManager.
        /// </summary>
        internal const uint TransactionType = 7;
        /// <summary>
        /// The root address that Address builds every value under.
        /// </summary>
        internal static readonly DataElementAddress House = new DataElementAddress(1, 1);
        internal static readonly DataElementAddress Fan = Address(11, 0);

        /// <summary>
        /// One byte each: 21, 22 and 23 at temperatures 1 to 3, and 0 at the fan.
        /// </summary>
        internal readonly List<IDataElement> Values = new List<IDataElement>
        {
            new DataElement(Address(10, 1), new byte[] { 21 }),
            new DataElement(Address(10, 2), new byte[] { 22 }),
            new DataElement(Address(10, 3), new byte[] { 23 }),
            new DataElement(Fan, new byte[] { 0 }),
        };
        internal readonly FacpServer Server;
        internal readonly ISubscriptionManager Subscriptions;
        internal readonly ITransactionManager Transactions;
        /// <summary>
        /// BackupData is what a Backup request returns and must be set by a test first;
        /// RestoredData keeps the data of the last Restore.
        /// </summary>
        internal byte[] BackupData, RestoredData;
        private readonly List<IFacpClient> _clients = new List<IFacpClient>();
        /// <summary>
        /// Starts at zero and gains one release per accepted client.
        /// </summary>
        private readonly SemaphoreSlim _connected = new SemaphoreSlim(0);
        private readonly int _port;

        internal static DataElementAddress Address(ushort identifier, ushort index) => new DataElementAddress(House, identifier, index);

        internal FacpLoopback()
        {
            Server = (FacpServer)FacpServer.Create(new FacpSocket(), new AlgorithmProvider_Android());
            // Subscriptions cover each stored address plus House itself.
            Subscriptions = SubscriptionManager.Create(Server, Values.Select(v => v.Address).Append(House).ToList());
            Subscriptions.GetDataElements += (s, e) => e.Response.Values = Get(e.Addresses);
            Transactions = TransactionManager.Create(Server, new List<uint> { TransactionType });
            Server.ClientConnected += (s, e) => _connected.Release();

            Server.GetDataElements += (s, e) => e.Response.Values = Get(e.Addresses);
            Server.GetDataElementRange += (s, e) => e.Response.Values = Values.Where(v => DataElementRange.Contains(e.StartAddress, e.EndAddress, v.Address)).ToList();
            Server.GetChildDataElements += (s, e) => e.Response.Values = Children(e.Address);
            Server.ListChildren += (s, e) => e.Response.Children = Children(e.Address).Select(v => v.Address).ToList();
            Server.SetDataElements += (s, e) =>
            {
                // Writes with a nonzero transaction id return here without a response; only id 0
                // changes Values.
                if (e.TransactionId != 0)
                    return;
                lock (Values)
                    foreach (var value in e.Values)
                        Values[Values.FindIndex(v => DataElementAddress.AreEqual(v.Address, value.Address, true))] = value;
                e.Response.Values = e.Values.Select(v => new DataStorageResponse(DataStorageResult.Success, v.Address)).ToList();
                // Called after the lock is released and the new values are stored, so subscribers
                // are told of values that are already in place.
                Subscriptions.ValuesChanged(e.Values);
            };
            // Every address gets the same metadata, one element whose single entry is the bytes 0
            // and 100; nothing is looked up in Values.
            Server.GetDataElementsMetaData += (s, e) => e.Response.Values = e.Addresses
                .Select(a => new MetaDataResponse(MetaDataResult.Success, a, new List<IMetaDataElement> { new MetaDataElement(1, new List<byte[]> { new byte[] { 0, 100 } }, a) })).ToList();
            // Each range is answered with the values it covers, so a new subscriber starts from
            // the current values.
            Server.SubscribeRange += (s, e) => e.Response.Responses = e.Ranges
                .Select(r => new RangeSubscriptionResponse(SubscriptionResult.Success, r, Values.Where(v => DataElementRange.Contains(r.StartAddress, r.EndAddress, v.Address)).ToList())).ToList();
            Server.UnsubscribeRange += (s, e) => e.Response.Responses = e.Ranges.Select(r => new RangeUnsubscriptionResponse(UnsubscriptionResult.Success, r)).ToList();
            Server.Backup += (s, e) => e.Response.Data = BackupData;
            Server.Restore += (s, e) => RestoredData = e.Data;

            // FreePort only finds a port that is free at this moment; Start then binds it.
            _port = GatewayRun.FreePort();
            Server.Start(_port);
        }

        /// <summary>
        /// Answers in request order. First throws when an address has no stored value.
        /// </summary>
        internal List<DataElementResponse> Get(IEnumerable<IDataElementAddress> addresses)
        {
            lock (Values)
                return addresses.Select(a => new DataElementResponse(DataRetrievalResult.Success, Values.First(v => DataElementAddress.AreEqual(v.Address, a, true)))).ToList();
        }

        /// <summary>
        /// The values below the address, relative to it as the wire carries them
        /// </summary>
        internal List<IDataElement> Children(IDataElementAddress address)
        {
            var children = new List<IDataElement>();
            // Takes every address longer than the parent that begins with the parent's parts, so
            // deeper descendants are included along with direct children.
            lock (Values)
                foreach (var value in Values.Where(v => v.Address.Count > address.Count && DataElementAddress.AreEqual(v.Address, address, 0, address.Count, true)))
                {
                    var relative = new DataElementAddress();
                    // Copies only the parts past the parent; under House, the value Address(10, 2)
                    // becomes the one-part address 10<2>.
                    for (int i = address.Count; i < value.Address.Count; i++)
                        relative.AddPart(value.Address[i].Identifier, value.Address[i].Index);
                    children.Add(new DataElement(relative, value.Value));
                }
            return children;
        }

        internal async Task<IFacpClient> Connect(IAlgorithmProvider algorithmProvider = null)
        {
            // Built exactly as GatewayRun builds clients, with TLS on.
            var client = GatewayRun.TlsClient(algorithmProvider);
            await client.Connect("127.0.0.1", _port);
            // Added before the wait, so Dispose still disconnects it if the wait times out and
            // throws.
            _clients.Add(client);
            // The server adds the client just after its last handshake reply
            if (!await _connected.WaitAsync(2000))
                throw new TimeoutException("the server did not take the client");
            return client;
        }

        public void Dispose()
        {
            Server.Dispose();
            Subscriptions.Dispose();
            Transactions.Dispose();
            // Each Disconnect is waited on, so Dispose returns only after every client has
            // finished.
            foreach (var client in _clients)
                client.Disconnect().Wait();
        }
    }
}
