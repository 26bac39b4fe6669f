/*
 * Tracks which server clients are subscribed to which data element addresses and pushes changed
 * values to them. The constructor hooks the server's subscribe, unsubscribe, child-subscribe and
 * disconnect events, and those handlers add or remove clients on ServerSubscriptionItem entries:
 * an entry is created for its first client and disposed once it has none. Current values come from
 * the GetDataElements and GetChildDataElements events, which the owner of the manager handles.
 * Values reach clients through ValuesChanged, called either by the owner or, for subscriptions
 * with a non-zero interval, from each item's GetSubscriptionItemData callback once the item is
 * started. Every change to the item list runs under _subscibtionLock.
 */
using LanriLin.Communication.Facp.Events;
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
namespace LanriLin.Communication.Facp.Managers {
    public class SubscriptionManager : ISubscriptionManager, IDisposable {
        public event EventHandler<GetChildDataElementsEventArgs> GetChildDataElements;
        public event EventHandler<GetDataElementsEventArgs> GetDataElements;
        /// <summary>
        /// Addresses that IsSupported checks incoming requests against, held as passed to Create.
        /// </summary>
        private readonly IList<IDataElementAddress> _dataElementTree;
        private readonly IFacpServer _facpServer;
        /// <summary>
        /// One entry per distinct address and recursive flag, each holding its set of clients; an
        /// entry is removed and disposed as soon as its last client leaves.
        /// </summary>
        private List<ServerSubscriptionItem> _subscriptionItems = new List<ServerSubscriptionItem>();
        /// <summary>
        /// Guards the subscription items: the subscribe and unsubscribe handlers, ValuesChanged and
        /// client disconnect lock on this object. IsSupported locks on the instance itself.
        /// </summary>
        private Object _subscibtionLock = new object();
        /// <summary>
        /// Handlers are attached here, so the instance receives server events as soon as Create
        /// returns; Dispose detaches the same five handlers.
        /// </summary>
        private SubscriptionManager(IFacpServer facpServer, IList<IDataElementAddress> dataElementTree) {
            _dataElementTree = dataElementTree;
            _facpServer = facpServer;
            _facpServer.SubscribeChildren += ServerSubscribeChildren;
            _facpServer.UnsubscribeChildren += ServerUnsubscribeChildren;
            _facpServer.Subscribe += ServerSubscribe;
            _facpServer.Unsubscribe += ServerUnsubscribe;
            _facpServer.ClientDisconnected += ServerClientDisconnected;
        }
        public static ISubscriptionManager Create(IFacpServer facpServer, IList<IDataElementAddress> dataElementTree) {
            return new SubscriptionManager(facpServer, dataElementTree);
        }
        /// <summary>
        /// While the server's events hold delegates to this instance, it stays reachable, so this
        /// finalizer only runs once the server is unreachable too and there is nothing left to
        /// detach.
        /// </summary>
        ~SubscriptionManager() {
            this.Dispose(false);
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing) {
            if (disposing) {
                _facpServer.SubscribeChildren -= ServerSubscribeChildren;
                _facpServer.UnsubscribeChildren -= ServerUnsubscribeChildren;
                _facpServer.Subscribe -= ServerSubscribe;
                _facpServer.Unsubscribe -= ServerUnsubscribe;
                _facpServer.ClientDisconnected -= ServerClientDisconnected;
            }
        }
        /// <summary>
        /// Collects, for each client, every value that matches any of its subscription items, then
        /// makes one ValuesChanged call per client that matched at least one value; clients with no
        /// match get no call. For example, with values A and B where client C matches both through
        /// different items, C receives a single call carrying A and B.
        /// </summary>
        public void ValuesChanged(IEnumerable<IDataElement> values) {
            Dictionary<IFacpServerClient, List<IDataElement>> dictionary = new Dictionary<IFacpServerClient, List<IDataElement>>();
            lock (this._subscibtionLock) {
                foreach (var value in values) {
                    foreach (var subscriptionItem in _subscriptionItems) {
                        if (subscriptionItem.Recursive) {
                            // The comparison runs over the subscription address's own Count
                            // positions starting at 0, so the length of the subscribed address
                            // decides how much of the value's address has to match.
                            if (DataElementAddress.AreEqual(subscriptionItem.Address, value.Address, 0, subscriptionItem.Address.Count, false)) {
                                foreach (var client in subscriptionItem.Clients) {
                                    if (!dictionary.ContainsKey(client)) {
                                        dictionary.Add(client, new List<IDataElement>());
                                    }
                                    // A value is added only if the client's list has no entry
                                    // with the value's address, so a client whose subscriptions
                                    // overlap gets each value once.
                                    if (dictionary[client].Find((searchItem) => {
                                        return DataElementAddress.AreEqual(searchItem.Address, value.Address, true);
                                    }) == null) {
                                        dictionary[client].Add(value);
                                    }
                                }
                            }
                        }
                        else if (DataElementAddress.AreEqual(subscriptionItem.Address, value.Address, 0, subscriptionItem.Address.Count, false)) {
                            foreach (var client in subscriptionItem.Clients) {
                                if (!dictionary.ContainsKey(client)) {
                                    dictionary.Add(client, new List<IDataElement>());
                                }
                                if (dictionary[client].Find((searchItem) => {
                                    return DataElementAddress.AreEqual(searchItem.Address, value.Address, true);
                                }) == null) {
                                    dictionary[client].Add(value);
                                }
                            }
                        }
                    }
                }
                // Delivery happens while the lock is still held, so subscription changes from
                // other threads wait until every client call has returned.
                foreach (KeyValuePair<IFacpServerClient, List<IDataElement>> item in dictionary) {
                    item.Key.ValuesChanged(item.Value);
                }
            }
        }
        /// <summary>
        /// The sender is the client that sent the request, and it is the one added to each matching
        /// item.
        /// </summary>
        private void ServerSubscribe(object sender, SubscribeEventArgs e) {
            lock (this._subscibtionLock) {
                IFacpServerClient client = ((IFacpServerClient)sender);
                // With interval 0 the items are registered without a polling callback and are not
                // started, so these clients only receive values when the owner calls
                // ValuesChanged. If GetDataElements has no handler, neither branch runs and the
                // response values stay as they came in.
                if (this.GetDataElements != null && e.Interval == 0) {
                    GetDataElementsEventArgs args = new GetDataElementsEventArgs(new List<IDataElementAddress>(e.Addresses));
                    GetDataElements.Invoke(this, args);
                    e.Response.Values = new List<SubscriptionResponse>();
                    foreach (var entry in args.Response.Values) {
                        // Only addresses the data element tree supports are registered; the
                        // handler's result for them is passed back even when it is not Success,
                        // while unsupported addresses are answered with InvalidDataElement and
                        // never stored.
                        if (IsSupported(entry.DataElement.Address, false)) {
                            ServerSubscriptionItem subscriptionItem = FindSubscription(entry.DataElement.Address, false);
                            if (subscriptionItem == null) {
                                subscriptionItem = new ServerSubscriptionItem(entry.DataElement.Address, false, e.Interval);
                                _subscriptionItems.Add(subscriptionItem);
                            }
                            if (!subscriptionItem.Clients.Contains(client)) {
                                subscriptionItem.Clients.Add(client);
                            }
                            e.Response.Values.Add(new SubscriptionResponse(entry.Result, entry.DataElement));
                        }
                        else {
                            e.Response.Values.Add(new SubscriptionResponse(DataRetrievalResult.InvalidDataElement, entry.DataElement));
                        }
                    }
                    return;
                }

                if (GetDataElements != null) {
                    GetDataElementsEventArgs args = new GetDataElementsEventArgs(new List<IDataElementAddress>(e.Addresses));
                    GetDataElements.Invoke(this, args);
                    e.Response.Values = new List<SubscriptionResponse>();
                    foreach (var entry in args.Response.Values) {
                        if (IsSupported(entry.DataElement.Address, false)) {
                            ServerSubscriptionItem subscriptionItem = FindSubscription(entry.DataElement.Address, false);
                            if (subscriptionItem == null) {
                                subscriptionItem = new ServerSubscriptionItem(entry.DataElement.Address, false, e.Interval);
                                _subscriptionItems.Add(subscriptionItem);
                                // The polling callback is attached only when the item is created,
                                // so a later client joining an existing item does not hook it a
                                // second time.
                                subscriptionItem.GetSubscriptionItemData += ServerGetSubscriptionItemData;
                            }
                            if (!subscriptionItem.Clients.Contains(client)) {
                                subscriptionItem.Clients.Add(client);
                            }
                            e.Response.Values.Add(new SubscriptionResponse(entry.Result, entry.DataElement));
                        }
                        else {
                            e.Response.Values.Add(new SubscriptionResponse(DataRetrievalResult.InvalidDataElement, entry.DataElement));
                        }
                    }
                    // Start is called on every item in the list, not only on the items this
                    // request created.
                    foreach (var item in _subscriptionItems) {
                        item.Start();
                    }
                }
            }
        }
        /// <summary>
        /// Raised by a started item with its addresses; the values are read outside the lock, and
        /// only entries whose result is Success go on to ValuesChanged, which takes the lock for
        /// the fan-out.
        /// </summary>
        private void ServerGetSubscriptionItemData(object sender, SubscribeEventArgs e) {
            List<IDataElement> changedValues = new List<IDataElement>();
            GetDataElementsEventArgs args = new GetDataElementsEventArgs(new List<IDataElementAddress>(e.Addresses));
            GetDataElements.Invoke(this, args);
            foreach (var entry in args.Response.Values) {
                if (entry.Result == DataRetrievalResult.Success) {
                    changedValues.Add(entry.DataElement);
                }
            }
            this.ValuesChanged(changedValues);
        }
        /// <summary>
        /// Each address is looked up as a non-recursive item, so an address subscribed through
        /// SubscribeChildren is not affected here, and addresses with no item are skipped.
        /// </summary>
        private void ServerUnsubscribe(object sender, UnsubscribeEventArgs e) {
            lock (this._subscibtionLock) {
                IFacpServerClient client = ((IFacpServerClient)sender);
                e.Response.Values = new List<UnsubscriptionResponse>();
                foreach (var value in e.Addresses) {
                    ServerSubscriptionItem subscriptionItem = FindSubscription(value, false);
                    if (subscriptionItem != null) {
                        subscriptionItem.Clients.Remove(client);
                        if (!subscriptionItem.HasClients) {
                            _subscriptionItems.Remove(subscriptionItem);
                            e.Response.Values.Add(new UnsubscriptionResponse(UnsubscriptionResult.Success, value));
                            subscriptionItem.Dispose();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Checks run in order: an address the tree doesn't support gives InvalidDataElement; then
        /// only interval 0 with a GetChildDataElements handler is served, and anything else gives
        /// NotSupported. The child values returned become the response, and the client is recorded
        /// on a recursive item.
        /// </summary>
        private void ServerSubscribeChildren(object sender, SubscribeChildrenEventArgs e) {
            lock (this._subscibtionLock) {
                IFacpServerClient client = ((IFacpServerClient)sender);
                if (IsSupported(e.Address, true)) {
                    if (this.GetChildDataElements != null && e.Interval == 0) {
                        GetChildDataElementsEventArgs args = new GetChildDataElementsEventArgs(e.Address, true);
                        GetChildDataElements.Invoke(this, args);
                        e.Response.Values = args.Response.Values;
                        e.Response.Result = SubscriptionResult.Success;
                        // The recursive flag is part of the lookup, so a recursive item and a
                        // non-recursive item for the same address are kept as separate entries.
                        ServerSubscriptionItem subscriptionItem = FindSubscription(e.Address, true);
                        if (subscriptionItem == null) {
                            subscriptionItem = new ServerSubscriptionItem(e.Address, true, e.Interval);
                            _subscriptionItems.Add(subscriptionItem);
                        }
                        if (!subscriptionItem.Clients.Contains(client)) {
                            subscriptionItem.Clients.Add(client);
                        }
                    }
                    else {
                        e.Response.Result = SubscriptionResult.NotSupported;
                    }
                }
                else {
                    e.Response.Result = SubscriptionResult.InvalidDataElement;
                }
            }
        }
        /// <summary>
        /// Mirrors ServerUnsubscribe for the single recursive item at the address; nothing happens
        /// if there is no such item.
        /// </summary>
        private void ServerUnsubscribeChildren(object sender, UnsubscribeChildrenEventArgs e) {
            lock (this._subscibtionLock) {
                IFacpServerClient client = ((IFacpServerClient)sender);
                ServerSubscriptionItem subscriptionItem = FindSubscription(e.Address, true);
                if (subscriptionItem != null) {
                    subscriptionItem.Clients.Remove(client);
                    if (!subscriptionItem.HasClients) {
                        _subscriptionItems.Remove(subscriptionItem);
                        subscriptionItem.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Items left without clients are collected first and removed afterwards, because removing
        /// from _subscriptionItems inside the foreach would make the enumerator throw.
        /// </summary>
        private void ServerClientDisconnected(object sender, ClientDisconnectedEventArgs e) {
            lock (this._subscibtionLock) {
                List<ServerSubscriptionItem> removeList = new List<ServerSubscriptionItem>();
                foreach (var subscriptionItem in _subscriptionItems) {
                    subscriptionItem.Clients.Remove(e.Client);
                    if (!subscriptionItem.HasClients) {
                        removeList.Add(subscriptionItem);
                    }
                }
                foreach (var item in removeList) {
                    _subscriptionItems.Remove(item);
                    item.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns the first item that matches the address and flag, or null; every caller already
        /// holds _subscibtionLock.
        /// </summary>
        private ServerSubscriptionItem FindSubscription(IDataElementAddress address, bool recursive) {
            return _subscriptionItems.Find((searchItem) => {
                return searchItem.AreEqual(address, recursive);
            });
        }
        /// <summary>
        /// The loop stops at the first tree entry that matches, and an empty tree gives false. A
        /// recursive request has to match a tree entry as a whole, while a non-recursive request
        /// compares the first address.Count positions of each tree entry with the requested
        /// address.
        /// </summary>
        private bool IsSupported(IDataElementAddress address, bool recursive) {
            lock (this) {
                bool supported = false;
                for (int i = 0; !supported && i < _dataElementTree.Count; i++) {
                    if (recursive) {
                        supported = DataElementAddress.AreEqual(_dataElementTree[i], address, true);
                    }
                    else {
                        supported = DataElementAddress.AreEqual(_dataElementTree[i], address, 0, address.Count, true);
                    }
                }
                return supported;
            }
        }
    }
}
