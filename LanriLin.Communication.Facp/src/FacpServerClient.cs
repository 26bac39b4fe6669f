/*
 * Serves one accepted socket connection on behalf of the server. Run first performs the handshake:
 * a protocol version check, a message size check, then a two-way SHA-1 challenge. It then
 * registers the client with the server and reads messages until the peer closes, sends a
 * DisconnectEvent or sends an unexpected type. Each request becomes event args; the matching event
 * lets a handler fill in Response, and the reply is built from it, with defaults where the handler
 * left values out and split to fit the client's maximum message size. Sends come from the read
 * loop, the heartbeat timers and the server's pushes, so they are serialised. Disconnect runs
 * once, whichever path triggers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using LanriLin.Communication.Facp.Events;
using LanriLin.Communication.Facp.Messages;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// One connection of a FacpServer: the server side of the handshake, the read loop that turns
    /// each request into an event and the handler-filled Response into the reply, heartbeats, and
    /// the pushes the server sends to this client
    /// </summary>
    internal class FacpServerClient : IFacpServerClient
    {
        #region PrivateData

        /// <summary>
        /// Identifier handed out by the server; exposed unchanged through Id.
        /// </summary>
        private readonly uint _id;
        private readonly FacpServer _server;
        private readonly PortableLibraries.ISocket _socket;
        private readonly API.Mobile.CT3.IAlgorithmProvider _algorithmProvider;
        private readonly int _heartbeatInterval;

        /// <summary>
        /// Set only after a successful handshake; gates heartbeats, pushes and whether the server
        /// is told of removal.
        /// </summary>
        private bool _isConnected;
        /// <summary>
        /// 0 while open, 1 once Disconnect has started; swapped atomically so concurrent closers
        /// run the teardown once.
        /// </summary>
        private int _closed;
        /// <summary>
        /// Taken from the client's ConnectRequest during the handshake; SendFragments and the
        /// backup reply use it to size their messages.
        /// </summary>
        private int _maximumMessageSize;

        /// <summary>
        /// Cleared under _heartbeatLock before the timers are disposed, so a later reset cannot
        /// call Change on a disposed timer.
        /// </summary>
        private bool _heartbeatActive;
        private readonly System.Threading.Timer _heartbeatTimerSend;
        private readonly System.Threading.Timer _heartbeatTimerReceive;
        private readonly object _heartbeatLock = new object();

        /// <summary>
        /// Holds bytes read from the socket that do not yet form a whole message; parsing consumes
        /// from it, reads append to it.
        /// </summary>
        private readonly RingBuffer _readBuffer = new RingBuffer(128 * 1024);
        /// <summary>
        /// One slot, so only one message is written at a time even when the read loop, a timer
        /// callback and a server push send at once.
        /// </summary>
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Transaction types this client subscribed to successfully; read by TransactionChanged on
        /// other threads, hence the locking around it.
        /// </summary>
        private readonly List<uint> _transactionTypes = new List<uint>();
        /// <summary>
        /// Restore being assembled from fragments; null when none is pending.
        /// </summary>
        private RestoreEventArgs _restore;

        #endregion

        #region Constructor

        internal FacpServerClient(uint id, FacpServer server, PortableLibraries.ISocket socket, API.Mobile.CT3.IAlgorithmProvider algorithmProvider, int heartbeatInterval)
        {
            _id = id;
            _server = server;
            _socket = socket;
            _algorithmProvider = algorithmProvider;
            _heartbeatInterval = heartbeatInterval;

            // Both timers are created stopped and are only armed through the Reset methods, which
            // respect _heartbeatActive.
            _heartbeatTimerSend = new System.Threading.Timer(HeartbeatSendTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
            _heartbeatTimerReceive = new System.Threading.Timer(HeartbeatReceivedTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
        }

        #endregion

        #region Connection

        /// <summary>
        /// Runs the handshake and then the read loop until the connection ends; the server hears of
        /// the client once the handshake succeeded and again when it is gone
        /// </summary>
        internal async Task Run()
        {
            try
            {
                // The receive timer runs from the start, so a peer that never logs in is dropped too
                _heartbeatActive = true;
                // The send timer stays off here because ResetHeartbeatTimerSend also requires
                // _isConnected, which the handshake has not set yet.
                ResetHeartbeatTimerReceive();

                if(await Handshake())
                {
                    // _isConnected is set before the send timer is armed, because
                    // ResetHeartbeatTimerSend does nothing while it is false.
                    _isConnected = true;
                    ResetHeartbeatTimerSend();
                    _server.AddClient(this);

                    BaseMessage message;
                    // Ends on a null message (peer closed) or when HandleReceivedMessage returns
                    // false; any exception leaves through the catch below.
                    while((message = await ReceiveMessage()) != null && HandleReceivedMessage(message))
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
            finally
            {
                // After a failed handshake _isConnected is still false, so Disconnect neither
                // sends a DisconnectEvent nor calls RemoveClient.
                Disconnect(false);
            }
        }

        /// <summary>
        /// Closes the connection once; a logged-in client may first be told with a DisconnectEvent
        /// </summary>
        internal void Disconnect(bool sendDisconnectEvent)
        {
            // The first caller among the read loop, the receive timer and Dispose proceeds; every
            // later call returns here.
            if(Interlocked.Exchange(ref _closed, 1) == 1)
                return;

            lock(_heartbeatLock)
            {
                // Ordered before disposal under the same lock the Reset methods take, so no reset
                // can slip in between.
                _heartbeatActive = false;
                _heartbeatTimerSend.Dispose();
                _heartbeatTimerReceive.Dispose();
            }

            // Captured before _isConnected is cleared, because the DisconnectEvent and
            // RemoveClient both depend on the earlier state.
            bool wasConnected = _isConnected;
            if(sendDisconnectEvent && wasConnected)
                Send(new DisconnectEvent());
            _isConnected = false;

            try
            {
                // Blocks until the socket has closed; failures are ignored because the connection
                // is being dropped anyway.
                _socket.Disconnect().GetAwaiter().GetResult();
            }
            catch(Exception)
            {
            }

            if(wasConnected)
                _server.RemoveClient(this);
        }

        private async Task<bool> Handshake()
        {
            // Anything other than a ConnectRequest first, or a closed connection, ends the
            // handshake without a reply.
            if(!(await ReceiveMessage() is ConnectRequest connectRequest))
                return false;

            if(connectRequest.ProtocolVersion != Constants.ProtocolVersion)
            {
                Send(new ConnectResponse(ConnectResult.InvalidProtocolVersion));
                return false;
            }

            // Both bounds are inclusive; a size outside them is refused before any challenge is
            // sent.
            if(connectRequest.MaximumMessageSize < Constants.MinimumMessageSize || connectRequest.MaximumMessageSize > Constants.MaximumMessageSize)
            {
                Send(new ConnectResponse(ConnectResult.UnsupportedMessageSize));
                return false;
            }
            // The cast follows the range check above, so the stored size lies within the accepted
            // bounds.
            _maximumMessageSize = (int)connectRequest.MaximumMessageSize;

            // Four random bytes become the server's challenge value for this connection.
            byte[] challenge = new byte[4];
            using(RandomNumberGenerator random = RandomNumberGenerator.Create())
                random.GetBytes(challenge);
            uint serverChallengeValue = BitConverter.ToUInt32(challenge, 0);
            Send(new ChallengeRequest(serverChallengeValue));

            // The client must answer with a ChallengeResponse next; any other message ends the
            // handshake without a reply.
            if(!(await ReceiveMessage() is ChallengeResponse challengeResponse))
                return false;

            uint clientChallengeValue = challengeResponse.ClientChallengeValue;
            try
            {
                // The client's proof is the hash with its own value first and the server's second;
                // a mismatch surfaces as ChallengeFailedException and is answered with
                // ChallengeFailed.
                challengeResponse.ValidateClientChallengeResponse(CalculateChallengeResponse(clientChallengeValue, serverChallengeValue));
            }
            catch(ChallengeFailedException)
            {
                Send(new ConnectResponse(ConnectResult.ChallengeFailed));
                return false;
            }

            // The server proves itself with the same hash in reverse order (server value first),
            // so the two proofs differ even though the secret is shared.
            Send(new ConnectResponse(ConnectResult.Success, CalculateChallengeResponse(serverChallengeValue, clientChallengeValue)));
            return true;
        }

        /// <summary>
        /// SHA-1 of the two challenge values (little endian, in the given order) and the shared secret
        /// </summary>
        private byte[] CalculateChallengeResponse(uint first, uint second)
        {
            // Eight bytes hold the two 32-bit challenge values, followed by the secret.
            byte[] data = new byte[8 + Constants.Secret.Length];
            int offset = 0;

            Helpers.WriteBytes(first, data, ref offset);
            Helpers.WriteBytes(second, data, ref offset);
            Helpers.WriteBytes(Constants.Secret, 0, Constants.Secret.Length, data, ref offset);

            // One provider serves every connection of the server
            lock(_algorithmProvider)
                return _algorithmProvider.CalculateSHA1Hash(data);
        }

        /// <summary>
        /// Returns the next whole message, or null once the peer has closed the connection
        /// </summary>
        private async Task<BaseMessage> ReceiveMessage()
        {
            // Parses first because a previous read may have brought in more than one message, and
            // the rest is still waiting in the buffer.
            BaseMessage message = BaseMessage.Parse(_readBuffer);
            while(message == null)
            {
                // The socket reads straight into free space of the ring buffer.
                Memory<byte> readMessageBuffer = _readBuffer.GetWriteBuffer();
                int bytesRead = 0;
                try
                {
                    bytesRead = await _socket.Read(readMessageBuffer);
                }
                finally
                {
                    // Runs even when the read throws; bytesRead is then 0, so no bytes are
                    // committed and the write buffer is handed back.
                    _readBuffer.ReleaseWriteBuffer(bytesRead);
                }

                // A read of zero bytes means the peer closed the connection.
                if(bytesRead == 0)
                    return null;

                message = BaseMessage.Parse(_readBuffer);
            }

            // Only a whole message counts as life; partial data does not postpone the receive
            // timeout.
            ResetHeartbeatTimerReceive();
            return message;
        }

        private void Send(BaseMessage message)
        {
            // Synchronous wait, so callers block until earlier writes finish, and messages go out
            // in the order the lock is acquired.
            _writeLock.Wait();
            try
            {
                // Any outgoing message postpones the next heartbeat, so heartbeats are sent only
                // after an idle interval.
                ResetHeartbeatTimerSend();
                _socket.Write(message.ToMemory()).GetAwaiter().GetResult();
            }
            catch(Exception)
            {
                // A broken connection ends the read loop
            }
            finally
            {
                _writeLock.Release();
            }
        }

        /// <summary>
        /// Sends the items in as many messages as the client's maximum message size needs; fragment
        /// messages are numbered and the last one is flagged
        /// </summary>
        private void SendFragments<T>(IEnumerable<T> items, Func<List<T>, BaseMessage> createMessage)
        {
            // The per-item size is the difference from an empty message. Example: empty size 20,
            // items of 30, maximum 100: the first two fill 80, and the third would make 110, so it
            // starts a second message.
            int emptySize = createMessage(new List<T>()).MessageSize;
            // Starts with one empty part, so a reply with no items still goes out as a single
            // empty message.
            List<List<T>> parts = new List<List<T>> { new List<T>() };
            int size = emptySize;
            foreach(T item in items)
            {
                int itemSize = createMessage(new List<T> { item }).MessageSize - emptySize;
                // The check needs a non-empty current part, so an item larger than the limit on
                // its own still gets a message of its own.
                if(parts[parts.Count - 1].Count > 0 && size + itemSize > _maximumMessageSize)
                {
                    parts.Add(new List<T>());
                    size = emptySize;
                }
                parts[parts.Count - 1].Add(item);
                size += itemSize;
            }

            for(int i = 0; i < parts.Count; i++)
            {
                BaseMessage message = createMessage(parts[i]);
                // Only fragment messages are numbered; other types, such as ValuesChangedEvent,
                // are simply sent as separate messages.
                if(message is BaseFragmentMessage fragment)
                {
                    fragment.FragmentIndex = (uint)i;
                    fragment.IsLastFragment = i == parts.Count - 1;
                }
                Send(message);
            }
        }

        /// <summary>
        /// The message writers take concrete DataElements only
        /// </summary>
        private static List<IDataElement> ToDataElements(IEnumerable<IDataElement> values)
        {
            // DataElement instances pass through unchanged; any other IDataElement is copied into
            // a DataElement with the same address and value.
            return values.Select(value => value as DataElement ?? new DataElement(value.Address, value.Value)).Cast<IDataElement>().ToList();
        }

        #endregion

        #region Heartbeat

        /// <summary>
        /// One-shot timer: each reset restarts the countdown, and the callback's own Send re-arms
        /// it, so an idle connection gets a heartbeat every interval.
        /// </summary>
        private void ResetHeartbeatTimerSend()
        {
            lock(_heartbeatLock)
                if(_heartbeatActive && _isConnected)
                    _heartbeatTimerSend.Change(_heartbeatInterval, Timeout.Infinite);
        }

        /// <summary>
        /// Runs during the handshake too, because it only requires _heartbeatActive.
        /// </summary>
        private void ResetHeartbeatTimerReceive()
        {
            lock(_heartbeatLock)
                if(_heartbeatActive)
                    _heartbeatTimerReceive.Change(Constants.HeartbeatIntervalReceive, Timeout.Infinite);
        }

        /// <summary>
        /// Send resets this timer before writing, so the heartbeat is repeated while the connection
        /// stays idle.
        /// </summary>
        private void HeartbeatSendTimerCallback(object state)
        {
            if(_isConnected)
                Send(new HeartbeatEvent());
        }

        private void HeartbeatReceivedTimerCallback(object state)
        {
            // No whole message arrived within Constants.HeartbeatIntervalReceive; the connection
            // is dropped without a DisconnectEvent.
            Disconnect(false);
        }

        #endregion

        #region Requests

        /// <summary>
        /// Raises the event of one request and sends its reply; returns false when the connection
        /// is to end
        /// </summary>
        private bool HandleReceivedMessage(BaseMessage message)
        {
            switch(message.MessageType)
            {
                case MessageType.HeartBeatEvent:
                    // Only resets the receive timer
                    break;
                // Ending the loop leads to Disconnect(false) in Run, so the peer's DisconnectEvent
                // is not echoed back.
                case MessageType.DisconnectEvent:
                    return false;
                case MessageType.ListChildrenRequest:
                    HandleListChildrenRequest((ListChildrenRequest)message);
                    break;
                case MessageType.GetDataElementsRequest:
                    HandleGetDataElementsRequest((GetDataElementsRequest)message);
                    break;
                case MessageType.GetDataElementRangeRequest:
                    HandleGetDataElementRangeRequest((GetDataElementRangeRequest)message);
                    break;
                case MessageType.SetDataElementsRequest:
                    HandleSetDataElementsRequest((SetDataElementsRequest)message);
                    break;
                case MessageType.GetDataElementsMetaDataRequest:
                    HandleGetDataElementsMetaDataRequest((GetDataElementsMetaDataRequest)message);
                    break;
                case MessageType.SubscribeRequest:
                    HandleSubscribeRequest((SubscribeRequest)message);
                    break;
                case MessageType.SubscribeRangeRequest:
                    HandleSubscribeRangeRequest((SubscribeRangeRequest)message);
                    break;
                case MessageType.UnsubscribeRequest:
                    HandleUnsubscribeRequest((UnsubscribeRequest)message);
                    break;
                case MessageType.UnsubscribeRangeRequest:
                    HandleUnsubscribeRangeRequest((UnsubscribeRangeRequest)message);
                    break;
                case MessageType.SubscribeTransactionRequest:
                    HandleSubscribeTransactionRequest((SubscribeTransactionRequest)message);
                    break;
                case MessageType.UnsubscribeTransactionRequest:
                    HandleUnsubscribeTransactionRequest((UnsubscribeTransactionRequest)message);
                    break;
                case MessageType.BeginTransactionRequest:
                    HandleBeginTransactionRequest((BeginTransactionRequest)message);
                    break;
                case MessageType.CommitTransactionRequest:
                    HandleCommitTransactionRequest((CommitTransactionRequest)message);
                    break;
                case MessageType.RollbackTransactionRequest:
                    HandleRollbackTransactionRequest((RollbackTransactionRequest)message);
                    break;
                case MessageType.BackupRequest:
                    HandleBackupRequest();
                    break;
                case MessageType.RestoreRequest:
                    HandleRestoreRequest((RestoreRequest)message);
                    break;
                case MessageType.GetChildDataElementsRequest:
                    HandleGetChildDataElementsRequest((GetChildDataElementsRequest)message);
                    break;
                case MessageType.GetChildDataElementsRangeRequest:
                    HandleGetChildDataElementsRangeRequest((GetChildDataElementsRangeRequest)message);
                    break;
                case MessageType.SubscribeChildrenRequest:
                    HandleSubscribeChildrenRequest((SubscribeChildrenRequest)message);
                    break;
                case MessageType.SubscribeChildrenRangeRequest:
                    HandleSubscribeChildrenRangeRequest((SubscribeChildrenRangeRequest)message);
                    break;
                case MessageType.UnsubscribeChildrenRequest:
                    HandleUnsubscribeChildrenRequest((UnsubscribeChildrenRequest)message);
                    break;
                case MessageType.UnsubscribeChildrenRangeRequest:
                    HandleUnsubscribeChildrenRangeRequest((UnsubscribeChildrenRangeRequest)message);
                    break;
                case MessageType.EnableLoggingRequest:
                    // The server keeps no log of its own, so there is nothing to configure
                    Send(new EnableLoggingResponse(EnableLoggingResult.Success));
                    break;
                default:
                    // A handshake message after login or a message only a server sends
                    return false;
            }
            return true;
        }

        private void HandleListChildrenRequest(ListChildrenRequest request)
        {
            ListChildrenEventArgs e = new ListChildrenEventArgs(request.ContainerAddress, request.Recursive);
            ListChildren?.Invoke(this, e);
            // A handler that leaves Children null yields one empty reply carrying its Result; the
            // container address is echoed in every fragment.
            SendFragments(e.Response.Children ?? new List<IDataElementAddress>(), part => new Messages.ListChildrenResponse(e.Response.Result, request.ContainerAddress, part));
        }

        private void HandleGetDataElementsRequest(GetDataElementsRequest request)
        {
            GetDataElementsEventArgs e = new GetDataElementsEventArgs(request.Addresses);
            GetDataElements?.Invoke(this, e);
            // If the handler sets no Values, every requested address is answered NotSupported with
            // an empty element.
            ICollection<DataElementResponse> values = e.Response.Values ?? request.Addresses.Select(address => new DataElementResponse(DataRetrievalResult.NotSupported, new DataElement(address))).ToList();
            SendFragments(values, part => new Messages.GetDataElementsResponse(part));
        }

        private void HandleGetDataElementRangeRequest(GetDataElementRangeRequest request)
        {
            GetDataElementRangeEventArgs e = new GetDataElementRangeEventArgs(request.StartAddress, request.EndAddress);
            // An invalid range skips the handler entirely and is answered with InvalidRange.
            DataRetrievalResult result = DataRetrievalResult.InvalidRange;
            if(DataElementRange.IsValidRange(request.StartAddress, request.EndAddress))
            {
                GetDataElementRange?.Invoke(this, e);
                // After the handler runs, null Values means NotSupported, whatever Result the
                // handler set; otherwise the range reply reports Success.
                result = e.Response.Values == null ? DataRetrievalResult.NotSupported : DataRetrievalResult.Success;
            }
            SendFragments(ToDataElements(e.Response.Values ?? new List<IDataElement>()), part => new Messages.GetDataElementRangeResponse(result, request.StartAddress, request.EndAddress, part));
        }

        private void HandleSetDataElementsRequest(SetDataElementsRequest request)
        {
            SetDataElementsEventArgs e = new SetDataElementsEventArgs(request.TransactionId, request.Values);
            SetDataElements?.Invoke(this, e);
            // Without handler values, every written address is reported NotProcessed.
            ICollection<DataStorageResponse> values = e.Response.Values ?? request.Values.Select(value => new DataStorageResponse(DataStorageResult.NotProcessed, value.Address)).ToList();
            SendFragments(values, part => new Messages.SetDataElementsResponse(part));
        }

        private void HandleGetDataElementsMetaDataRequest(GetDataElementsMetaDataRequest request)
        {
            GetDataElementsMetaDataEventArgs e = new GetDataElementsMetaDataEventArgs(request.Addresses);
            GetDataElementsMetaData?.Invoke(this, e);
            // Fallback replies carry an empty metadata list per address, answered NotSupported.
            ICollection<MetaDataResponse> values = e.Response.Values ?? request.Addresses.Select(address => new MetaDataResponse(MetaDataResult.NotSupported, address, new List<IMetaDataElement>())).ToList();
            SendFragments(values, part => new Messages.GetDataElementsMetaDataResponse(part));
        }

        private void HandleSubscribeRequest(SubscribeRequest request)
        {
            SubscribeEventArgs e = new SubscribeEventArgs(request.Interval, request.Addresses);
            Subscribe?.Invoke(this, e);
            ICollection<SubscriptionResponse> values = e.Response.Values ?? request.Addresses.Select(address => new SubscriptionResponse(SubscriptionResult.NotSupported, new DataElement(address))).ToList();
            SendFragments(values, part => new Messages.SubscribeResponse(part));
        }

        private void HandleSubscribeRangeRequest(SubscribeRangeRequest request)
        {
            SubscribeRangeEventArgs e = new SubscribeRangeEventArgs(request.Interval, request.Ranges);
            SubscribeRange?.Invoke(this, e);
            // Handler responses cover e.Ranges; without them each of those ranges is answered
            // NotSupported.
            List<RangeSubscriptionResponse> values = e.Response.Responses?.ToList() ?? e.Ranges.Select(range => new RangeSubscriptionResponse(SubscriptionResult.NotSupported, range, null)).ToList();
            // Ranges the event args hold as invalid are answered InvalidRange regardless of the
            // handler, after the other responses.
            values.AddRange(e.InvalidRanges.Select(range => new RangeSubscriptionResponse(SubscriptionResult.InvalidRange, range, null)));
            SendFragments(values, part => new Messages.SubscribeRangeResponse(part));
        }

        private void HandleUnsubscribeRequest(UnsubscribeRequest request)
        {
            UnsubscribeEventArgs e = new UnsubscribeEventArgs(request.Addresses);
            Unsubscribe?.Invoke(this, e);
            ICollection<UnsubscriptionResponse> values = e.Response.Values ?? request.Addresses.Select(address => new UnsubscriptionResponse(UnsubscriptionResult.NotSupported, address)).ToList();
            SendFragments(values, part => new Messages.UnsubscribeResponse(part));
        }

        private void HandleUnsubscribeRangeRequest(UnsubscribeRangeRequest request)
        {
            UnsubscribeRangeEventArgs e = new UnsubscribeRangeEventArgs(request.Ranges);
            UnsubscribeRange?.Invoke(this, e);
            // Sent as one message, without splitting by the client's maximum size.
            Send(new Messages.UnsubscribeRangeResponse(e.Response.Responses ?? request.Ranges.Select(range => new RangeUnsubscriptionResponse(UnsubscriptionResult.NotSupported, range)).ToList()));
        }

        private void HandleSubscribeTransactionRequest(SubscribeTransactionRequest request)
        {
            SubscribeTransactionEventArgs e = new SubscribeTransactionEventArgs(request.Type);
            SubscribeTransaction?.Invoke(this, e);
            // A type is recorded once, however many times it is subscribed, and only when the
            // handler reports success.
            if(e.Response.Result == SubscriptionResult.Success)
            {
                lock(_transactionTypes)
                    if(!_transactionTypes.Contains(request.Type))
                        _transactionTypes.Add(request.Type);
            }
            Send(new Messages.SubscribeTransactionResponse(request.Type, e.Response.Result));
        }

        private void HandleUnsubscribeTransactionRequest(UnsubscribeTransactionRequest request)
        {
            UnsubscribeTransactionEventArgs e = new UnsubscribeTransactionEventArgs(request.Type);
            UnsubscribeTransaction?.Invoke(this, e);
            // Removal also needs a successful result; a refused unsubscribe keeps the type
            // recorded for TransactionChanged.
            if(e.Response.Result == SubscriptionResult.Success)
            {
                lock(_transactionTypes)
                    _transactionTypes.Remove(request.Type);
            }
            Send(new Messages.UnsubscribeTransactionResponse(request.Type, e.Response.Result));
        }

        private void HandleBeginTransactionRequest(BeginTransactionRequest request)
        {
            BeginTransactionEventArgs e = new BeginTransactionEventArgs(request.Type, request.Id);
            BeginTransaction?.Invoke(this, e);
            Send(new Messages.BeginTransactionResponse(request.Id, e.Response.Result));
        }

        private void HandleCommitTransactionRequest(CommitTransactionRequest request)
        {
            CommitTransactionEventArgs e = new CommitTransactionEventArgs(request.Id);
            CommitTransaction?.Invoke(this, e);
            Send(new Messages.CommitTransactionResponse(request.Id, e.Response.Result));
        }

        private void HandleRollbackTransactionRequest(RollbackTransactionRequest request)
        {
            RollbackTransactionEventArgs e = new RollbackTransactionEventArgs(request.Id);
            RollbackTransaction?.Invoke(this, e);
            Send(new Messages.RollbackTransactionResponse(request.Id, e.Response.Result));
        }

        private void HandleBackupRequest()
        {
            BackupEventArgs e = new BackupEventArgs();
            Backup?.Invoke(this, e);

            // A backup without data still produces one reply, carrying the handler's result.
            byte[] data = e.Response.Data ?? new byte[0];
            int fragmentSize = Messages.BackupResponse.CalculateMaximumDataSize((uint)_maximumMessageSize);
            int offset = 0;
            uint fragmentIndex = 0;
            do
            {
                // The constructor advances offset by the bytes it takes. Example: fragment size
                // 1000 and 2500 bytes give fragments 0, 1 and 2 of 1000, 1000 and 500 bytes, with
                // the last flag on the third.
                Messages.BackupResponse response = new Messages.BackupResponse(e.Response.Result, Math.Min(fragmentSize, data.Length - offset), data, ref offset);
                response.FragmentIndex = fragmentIndex++;
                response.IsLastFragment = offset == data.Length;
                Send(response);
            } while(offset < data.Length);
        }

        /// <summary>
        /// Gathers the fragments of a restore and raises Restore with the whole data at the last one
        /// </summary>
        private void HandleRestoreRequest(RestoreRequest request)
        {
            // Fragment 0 starts a new restore and drops any unfinished one; a later fragment with
            // nothing pending also starts afresh.
            if(request.FragmentIndex == 0 || _restore == null)
                _restore = new RestoreEventArgs(request.Filter, request.GetData());
            else
                _restore.AddData(request.GetData());

            if(request.IsLastFragment)
            {
                RestoreEventArgs e = _restore;
                // Cleared before the handler runs, so the next fragment 0 or stray fragment starts
                // a new restore.
                _restore = null;
                Restore?.Invoke(this, e);
                Send(new Messages.RestoreResponse(e.Response.Result));
            }
        }

        private void HandleGetChildDataElementsRequest(GetChildDataElementsRequest request)
        {
            GetChildDataElementsEventArgs e = new GetChildDataElementsEventArgs(request.Address, request.Recursive);
            GetChildDataElements?.Invoke(this, e);
            // A handler that reports Success but supplies no Values is answered NotSupported; any
            // other result is passed through with whatever values exist.
            DataRetrievalResult result = e.Response.Values == null && e.Response.Result == DataRetrievalResult.Success ? DataRetrievalResult.NotSupported : e.Response.Result;
            SendFragments(ToDataElements(e.Response.Values ?? new List<IDataElement>()), part => new Messages.GetChildDataElementsResponse(result, request.Address, part));
        }

        private void HandleGetChildDataElementsRangeRequest(GetChildDataElementsRangeRequest request)
        {
            GetChildDataElementsRangeEventArgs e = new GetChildDataElementsRangeEventArgs(request.StartAddress, request.EndAddress, request.Recursive);
            GetChildDataElementsRange?.Invoke(this, e);
            // Same rule as for a single address: Success without Values becomes NotSupported.
            DataRetrievalResult result = e.Response.Values == null && e.Response.Result == DataRetrievalResult.Success ? DataRetrievalResult.NotSupported : e.Response.Result;
            SendFragments(ToDataElements(e.Response.Values ?? new List<IDataElement>()), part => new Messages.GetChildDataElementsRangeResponse(result, request.StartAddress, request.EndAddress, part));
        }

        private void HandleSubscribeChildrenRequest(SubscribeChildrenRequest request)
        {
            SubscribeChildrenEventArgs e = new SubscribeChildrenEventArgs(request.Interval, request.Address);
            SubscribeChildren?.Invoke(this, e);
            // Same rule for subscriptions: Success without Values is reported as NotSupported.
            SubscriptionResult result = e.Response.Values == null && e.Response.Result == SubscriptionResult.Success ? SubscriptionResult.NotSupported : e.Response.Result;
            SendFragments(ToDataElements(e.Response.Values ?? new List<IDataElement>()), part => new Messages.SubscribeChildrenResponse(result, request.Address, part));
        }

        private void HandleSubscribeChildrenRangeRequest(SubscribeChildrenRangeRequest request)
        {
            SubscribeChildrenRangeEventArgs e = new SubscribeChildrenRangeEventArgs(request.Interval, request.StartAddress, request.EndAddress);
            SubscribeChildrenRange?.Invoke(this, e);
            SubscriptionResult result = e.Response.Values == null && e.Response.Result == SubscriptionResult.Success ? SubscriptionResult.NotSupported : e.Response.Result;
            SendFragments(ToDataElements(e.Response.Values ?? new List<IDataElement>()), part => new Messages.SubscribeChildrenRangeResponse(result, request.StartAddress, request.EndAddress, part));
        }

        private void HandleUnsubscribeChildrenRequest(UnsubscribeChildrenRequest request)
        {
            UnsubscribeChildrenEventArgs e = new UnsubscribeChildrenEventArgs(request.Address);
            UnsubscribeChildren?.Invoke(this, e);
            // Carries only the handler's result and echoes the address; no values are returned.
            Send(new Messages.UnsubscribeChildrenResponse(e.Response.Result, request.Address));
        }

        private void HandleUnsubscribeChildrenRangeRequest(UnsubscribeChildrenRangeRequest request)
        {
            UnsubscribeChildrenRangeEventArgs e = new UnsubscribeChildrenRangeEventArgs(request.StartAddress, request.EndAddress);
            UnsubscribeChildrenRange?.Invoke(this, e);
            // Echoes both range ends with the handler's result, in a single message.
            Send(new Messages.UnsubscribeChildrenRangeResponse(e.Response.Result, request.StartAddress, request.EndAddress));
        }

        #endregion

        #region IFacpServerClient Implementation

        public uint Id => _id;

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
        /// Called by the server for pushes; does nothing before login or after Disconnect.
        /// </summary>
        public void ValuesChanged(IEnumerable<IDataElement> values)
        {
            if(_isConnected)
            {
                // Not a fragment message: a long list goes out as several events
                SendFragments(values, part => new ValuesChangedEvent(part));
            }
        }

        public void TransactionChanged(uint type, uint id, TransactionState state)
        {
            // Membership is read under the lock, but Send runs outside it, so the socket write
            // does not hold the transaction list.
            bool subscribed;
            lock(_transactionTypes)
                subscribed = _transactionTypes.Contains(type);

            if(_isConnected && subscribed)
                Send(new TransactionChangedEvent(type, id, state));
        }

        /// <summary>
        /// Sent as one message; the payload is passed on without splitting.
        /// </summary>
        public void PopupMessage(uint type, byte[] data)
        {
            if(_isConnected)
                Send(new PopupMessageEvent(type, data));
        }

        /// <summary>
        /// Unlike the read loop's exit, this tells a logged-in client with a DisconnectEvent before
        /// closing.
        /// </summary>
        public void Dispose()
        {
            Disconnect(true);
        }

        #endregion
    }
}
