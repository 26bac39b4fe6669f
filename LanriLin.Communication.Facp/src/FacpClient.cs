using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanriLin.Communication.Facp.Messages;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// FACP client implementation for .NET environments
    /// </summary>
    public class FacpClient : IFacpClient
    {
        #region PrivateData

        #region PrivateDataMembers

        private bool _disposed;
        private PortableLibraries.ISocket _tcpClient;
        private API.Mobile.CT3.IAlgorithmProvider _algorithmProvider;

        private bool _isConnected;

        private uint _clientChallengeValue;
        private uint _serverChallengeValue;
        private int _maximumMessageSize;

        private Task _readThread;
        private bool _readThreadExit;

        private bool _heartbeatActive;
        private System.Threading.Timer _heartbeatTimerSend;
        private System.Threading.Timer _heartbeatTimerReceive;

        private RingBuffer _readBuffer = new RingBuffer(128 * 1024);
        private readonly byte[] _writeMessageBuffer = new byte[64 * 1024];
        private MessageQueue _messageQueue = new MessageQueue();

        private ConnectRequest _connectRequest = new ConnectRequest();
        private DisconnectEvent _disconnectEvent = new DisconnectEvent();
        private HeartbeatEvent _heartbeatEvent = new HeartbeatEvent();

        private EnableLoggingRequest _enableLoggingCommand = new EnableLoggingRequest();

        private List<ClientSubscriptionItem> _subscriptions = new List<ClientSubscriptionItem>();
        private List<ClientSubscriptionItemRange> _rangeSubscriptions = new List<ClientSubscriptionItemRange>();
        private List<ClientSubscriptionItem> _subscriptionsCopy = new List<ClientSubscriptionItem>();
        private List<ClientSubscriptionItemRange> _rangeSubscriptionsCopy = new List<ClientSubscriptionItemRange>();

        private List<TransactionSubscriptionItem> _transactionSubscriptions = new List<TransactionSubscriptionItem>();
        private List<TransactionCallback> _calledTransactionCallbacks = new List<TransactionCallback>();

        private int _responseTimeout = Constants.ResponseTimeout;

        private bool _useThreadPool;
        private object _callbackLock = new object();

        private List<IDataElementAddress> _nonUnsubscribableItems = new List<IDataElementAddress>();

        private object _facpClientLock = new object();
        private object _heartbeatLock = new object();
        private object _writeLock = new object();

        #endregion

        #region PrivateMethods

        private async void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    //dispose managed state (managed objects).

                    await Disconnect();

                    _messageQueue.Dispose();
                    _heartbeatTimerSend.Dispose();
                    _heartbeatTimerReceive.Dispose();

                    _readBuffer.CleanUp();

                    _heartbeatTimerSend = null;
                    _heartbeatTimerReceive = null;
                    _messageQueue = null;
                }

                _disposed = true;
            }
        }

        private async Task<BaseMessage> ReceiveMessage()
        {
            BaseMessage result = null;

            int retryCount = 5;
            _readBuffer.Clear();
            while(result == null && retryCount-- > 0)
            {
                Memory<byte> readMessageBuffer = _readBuffer.GetWriteBuffer();
                int bytesRead = await _tcpClient.Read(readMessageBuffer);
                _readBuffer.ReleaseWriteBuffer(bytesRead);

                result = BaseMessage.Parse(_readBuffer);
            }

            LogMessage(result, true);
            return result;
        }

        private async Task SendMessage(BaseMessage message)
        {
            if(!(message is HeartbeatEvent))
                _messageQueue?.Clear();

            ResetHeartbeatTimerSend();

            Memory<byte> messageData = message?.ToMemory() ?? Memory<byte>.Empty;
            try
            {
                await (_tcpClient?.Write(messageData) ?? Task.CompletedTask);
            }
            catch(Exception)
            {
            }
        }

        private async void ReadThread()
        {
            int bytesRead = -1;
            try
            {
                while(!_readThreadExit && _isConnected)
                {
                    try
                    {
                        Memory<byte> readMessageBuffer = _readBuffer.GetWriteBuffer();
                        bytesRead = await _tcpClient?.Read(readMessageBuffer);

                        _readBuffer.ReleaseWriteBuffer(bytesRead);

                        if(bytesRead == 0)
                            throw new Exception();

                        if(!_readThreadExit)
                        {
                            BaseMessage message;
                            message = BaseMessage.Parse(_readBuffer);

                            while(_isConnected && message != null)
                            {
                                HandleReceivedMessage(message);
                                message = BaseMessage.Parse(_readBuffer);
                            }
                        }
                    }

                    catch(ObjectDisposedException)
                    {
                        if(_readBuffer.WriteBufferLocked)
                            _readBuffer.ReleaseWriteBuffer(0);
                    }
                    catch(Exception)
                    {
                        if(_readBuffer.WriteBufferLocked)
                            _readBuffer.ReleaseWriteBuffer(0);

                        await Disconnect();
                    }
                }
            }
            catch(Exception ex)
            {
                UnrecoverableFailure?.Invoke(this, new UnrecoverableFailureEventArgs(ex));
            }
        }

        private void HandleReceivedMessage(BaseMessage message)
        {
            ResetHeartbeatTimerReceive();

            LogMessage(message, true);
            switch(message.MessageType)
            {
                case MessageType.SubscribeResponse:
                    HandleSubscribeResponse(message as SubscribeResponse);
                    break;
                case MessageType.SubscribeRangeResponse:
                    HandleSubscribeRangeResponse(message as SubscribeRangeResponse);
                    break;
                case MessageType.ValuesChangedEvent:
                    HandleValuesChangedEvent(message as ValuesChangedEvent);
                    break;
                case MessageType.DisconnectEvent:
                    Disconnect();
                    break;
                case MessageType.TransactionChangedEvent:
                    HandleTransactionChangedEvent(message as TransactionChangedEvent);
                    break;
                case MessageType.PopupMessageEvent:
                    HandlePopupMessageEvent(message as PopupMessageEvent);
                    break;
                case MessageType.SubscribeChildrenResponse:
                    HandleSubscribeChildrenResponse(message as SubscribeChildrenResponse);
                    break;
                case MessageType.SubscribeChildrenRangeResponse:
                    HandleSubscribeChildrenRangeResponse(message as SubscribeChildrenRangeResponse);
                    break;
                case MessageType.HeartBeatEvent:
                    //heartbeats are intentionally received and ignored, they just serve to update the receive timeout callback.
                    break;
                default:
                    _messageQueue.Add(message);
                    break;
            }
        }

        private void ResetHeartbeatTimerSend()
        {
            try
            {
                lock(_heartbeatLock)
                    if(_heartbeatActive)
                        _heartbeatTimerSend.Change(Constants.HeartbeatIntervalSend, Timeout.Infinite);
            }
            catch
            {
            }
        }

        private void ResetHeartbeatTimerReceive()
        {
            lock(_heartbeatLock)
            {
                if(!_heartbeatActive)
                    return;

                _lastHeartBeatTime = DateTime.Now;
                _heartbeatTimerReceive.Change(Constants.HeartbeatIntervalReceive, Timeout.Infinite);
            }
        }

        private async void HeartbeatSendTimerCallback(object state)
        {
            if(!_heartbeatActive)
                return;

            try
            {
                await SendMessage(_heartbeatEvent);
            }
            catch(Exception)
            {
                _heartbeatTimerSend.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        private void HeartbeatReceivedTimerCallback(object state)
        {
            bool heartbeatActive = false;
            lock(_heartbeatLock)
            {
                if(_heartbeatActive)
                    heartbeatActive = true;
            }

            if(!heartbeatActive)
                return;

            try
            {

                Disconnect();
            }
            catch(TimeoutException)
            {
            }
        }

        private byte[] CalculateClientChallengeResponse()
        {
            byte[] data = new byte[8 + Constants.Secret.Length];
            int offset = 0;

            Helpers.WriteBytes(_clientChallengeValue, data, ref offset);
            Helpers.WriteBytes(_serverChallengeValue, data, ref offset);

            Helpers.WriteBytes(Constants.Secret, 0, Constants.Secret.Length, data, ref offset);

            return _algorithmProvider.CalculateSHA1Hash(data);
        }

        private byte[] CalculateServerChallengeResponse()
        {
            byte[] data = new byte[8 + Constants.Secret.Length];
            int offset = 0;

            Helpers.WriteBytes(_serverChallengeValue, data, ref offset);
            Helpers.WriteBytes(_clientChallengeValue, data, ref offset);

            Helpers.WriteBytes(Constants.Secret, 0, Constants.Secret.Length, data, ref offset);

            return _algorithmProvider.CalculateSHA1Hash(data);
        }

        private void RegisterSubscription(IDataElementAddress address, bool recursive, DataElementChangeCallback callback)
        {
            bool found = false;
            lock(_subscriptions)
            {
                for(int i = 0; !found && i < _subscriptions.Count; i++)
                    found = _subscriptions[i].AreEqual(address, recursive, callback);

                if(!found)
                    _subscriptions.Add(new ClientSubscriptionItem(address, recursive, callback));
            }
        }

        private void RegisterSubscription(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive, DataElementChangeCallback callback)
        {
            bool found = false;
            lock(_rangeSubscriptions)
            {
                for(int i = 0; !found && i < _rangeSubscriptions.Count; i++)
                    found = _rangeSubscriptions[i].AreEqual(startAddress, endAddress, recursive, callback);

                if(!found)
                    _rangeSubscriptions.Add(new ClientSubscriptionItemRange(startAddress, endAddress, recursive, callback));
            }
        }

        private void DeregisterSubscription(IDataElementAddress address, bool recursive, DataElementChangeCallback callback)
        {
            lock(_subscriptions)
            {
                for(int i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    if(_subscriptions[i].AreEqual(address, recursive, callback))
                        _subscriptions.RemoveAt(i);
                }
            }
        }

        private void DeregisterSubscription(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive, DataElementChangeCallback callback)
        {
            lock(_rangeSubscriptions)
            {
                for(int i = _rangeSubscriptions.Count - 1; i >= 0; i--)
                {
                    if(_rangeSubscriptions[i].AreEqual(startAddress, endAddress, recursive, callback))
                        _rangeSubscriptions.RemoveAt(i);
                }
            }
        }

        private void HandleSubscribeResponse(SubscribeResponse message)
        {
            try
            {
                message.CheckErrors();

                if(!_useThreadPool)
                {
                    ProcessDataElementUpdates(message.Values);
                }
                else
                    ThreadPool.QueueUserWorkItem(ProcessDataElementUpdates, message.Values);
            }
            catch(FacpBaseException)
            {
            }
        }

        private void HandleSubscribeRangeResponse(SubscribeRangeResponse message)
        {
            try
            {
                message.CheckErrors();

                if(!_useThreadPool)
                {
                    ProcessDataElementUpdates(message.Values);
                }
                else
                    ThreadPool.QueueUserWorkItem(ProcessDataElementUpdates, message.Values);
            }
            catch(FacpBaseException)
            {
            }
        }

        private void HandleSubscribeChildrenResponse(SubscribeChildrenResponse message)
        {
            try
            {
                message.CheckErrors();

                ICollection<IDataElement> values;
                if(message.Address.Count == 0)
                {
                    values = message.Values;
                }
                else
                {
                    values = new List<IDataElement>(message.Values.Count);
                    foreach(IDataElement element in message.Values)
                    {
                        values.Add(new DataElement(message.Address.Add(element.Address), element.Value));
                    }
                }

                if(!_useThreadPool)
                {
                    ProcessDataElementUpdates(values);
                }
                else
                    ThreadPool.QueueUserWorkItem(ProcessDataElementUpdates, values);
            }
            catch(FacpBaseException)
            {
            }
        }

        private void HandleSubscribeChildrenRangeResponse(SubscribeChildrenRangeResponse message)
        {
            try
            {
                message.CheckErrors();

                if(!_useThreadPool)
                {
                    ProcessDataElementUpdates(message.Values);
                }
                else
                    ThreadPool.QueueUserWorkItem(ProcessDataElementUpdates, message.Values);
            }
            catch(FacpBaseException)
            {
            }
        }

        private void HandleValuesChangedEvent(ValuesChangedEvent message)
        {
            if(!_useThreadPool)
            {
                ProcessDataElementUpdates(message.DataElements);
            }
            else
                ThreadPool.QueueUserWorkItem(ProcessDataElementUpdates, message.DataElements);
        }

        private void ProcessDataElementUpdates(object state)
        {
            List<CallbackData> callbackDataElements = new List<CallbackData>();

            foreach(IDataElement element in (IEnumerable<IDataElement>)state)
            {
                lock(_subscriptions)
                {
                    foreach(ClientSubscriptionItem item in _subscriptions)
                    {
                        if(item.Recursive)
                        {
                            if(DataElementAddress.AreEqual(element.Address, item.Address, 0, item.Address.Count, item.Address.Count > 0 && item.Address[0].Index != 0))
                                AddCallback(item.Callback, element, ref callbackDataElements);
                        }
                        else if(DataElementAddress.AreEqual(element.Address, item.Address, item.Address.Count > 0 && item.Address[0].Index != 0))
                            AddCallback(item.Callback, element, ref callbackDataElements);
                    }
                }

                lock(_rangeSubscriptions)
                {
                    foreach(ClientSubscriptionItemRange item in _rangeSubscriptions)
                    {
                        if(item.Recursive)
                        {
                            if(DataElementRange.StartsWith(item.StartAddress, item.EndAddress, element.Address))
                                AddCallback(item.Callback, element, ref callbackDataElements);
                        }
                        else if(DataElementRange.Contains(item.StartAddress, item.EndAddress, element.Address))
                            AddCallback(item.Callback, element, ref callbackDataElements);
                    }
                }
            }

            lock(_callbackLock)
            {
                for(int i = 0; i < callbackDataElements.Count; i++)
                {
                    try
                    {
                        callbackDataElements[i].Callback(callbackDataElements[i].Data, i == 0, i == callbackDataElements.Count - 1);
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        private static void AddCallback(DataElementChangeCallback callback, IDataElement data, ref List<CallbackData> callbacks)
        {
            bool found = false;
            foreach(CallbackData callbackData in callbacks)
            {
                if(callbackData.Callback == callback && callbackData.Data == data)
                {
                    found = true;
                    break;
                }
            }
            if(!found)
                callbacks.Add(new CallbackData(callback, data));
        }

        private void RegisterTransactionSubscription(uint type, TransactionCallback callback)
        {
            bool found = false;
            lock(_transactionSubscriptions)
            {
                for(int i = 0; !found && i < _transactionSubscriptions.Count; i++)
                    found = _transactionSubscriptions[i].AreEqual(type, callback);

                if(!found)
                    _transactionSubscriptions.Add(new TransactionSubscriptionItem(type, callback));
            }
        }

        private void DeregisterTransactionSubscription(uint type, TransactionCallback callback)
        {
            lock(_transactionSubscriptions)
            {
                for(int i = 0; i < _transactionSubscriptions.Count; i++)
                {
                    if(_transactionSubscriptions[i].AreEqual(type, callback))
                        _transactionSubscriptions.RemoveAt(i);
                }
            }
        }

        private void HandleTransactionChangedEvent(TransactionChangedEvent transactionChangedEvent)
        {
            lock(_calledTransactionCallbacks)
            {
                // ensures a callback is only called once if many subscriptions are registered for the same type.
                _calledTransactionCallbacks.Clear();

                lock(_transactionSubscriptions)
                {
                    foreach(TransactionSubscriptionItem item in _transactionSubscriptions)
                    {
                        if(item.Type == transactionChangedEvent.Type)
                        {
                            if(!_calledTransactionCallbacks.Contains(item.Callback))
                            {
                                item.Callback(transactionChangedEvent.Type, transactionChangedEvent.Id, transactionChangedEvent.State);
                                _calledTransactionCallbacks.Add(item.Callback);
                            }
                        }
                    }
                }
            }
        }

        private void HandlePopupMessageEvent(PopupMessageEvent popupMessageEvent)
        {
            if(!_useThreadPool)
            {
                FirePopupMessageEvent(popupMessageEvent);
            }
            else
                ThreadPool.QueueUserWorkItem(FirePopupMessageEvent, popupMessageEvent);
        }

        private void FirePopupMessageEvent(object state)
        {
            PopupMessageEvent popupMessageEvent = (PopupMessageEvent)state;

            ShowPopupMessage?.Invoke(this, new PopupMessageEventArgs(popupMessageEvent.PopupType, popupMessageEvent.PopupData));
        }

        public void EnableLogging(string log4netConfiguration)
        {
            EnableClientLogging(log4netConfiguration);
            EnableServerLogging(log4netConfiguration);
        }

        public void EnableClientLogging(string log4netConfiguration)
        {
        }

        public async void EnableServerLogging(string log4netConfiguration)
        {
            try
            {
                _enableLoggingCommand = new EnableLoggingRequest(log4netConfiguration);
                await SendMessage(_enableLoggingCommand);
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }
                var response = (_messageQueue.GetMessage() as EnableLoggingResponse);
                response.CheckErrors();
            }
            catch(Exception)
            {
            }
        }

        private void LogMessage(LanriLin.Communication.Facp.Messages.BaseMessage message, bool incoming)
        {
        }

        public async void UnsubscribeAll()
        {
            IEnumerable<DataElementChangeCallback> callbacks = _subscriptions.Select(item => item.Callback).Distinct().ToList();
            foreach(var callback in callbacks)
            {
                try
                {
                    await Unsubscribe(_subscriptions.Where(item => item.Callback == callback).Select(item => item.Address), callback);
                }
                catch(Exception)
                {
                }
            }
        }

        #endregion

        #region Constructor

        public static IFacpClient Create()
        {
            return new FacpClient();
        }

        private FacpClient()
        {
            _heartbeatTimerSend = new System.Threading.Timer(HeartbeatSendTimerCallback, "heartbeatTimerSend", Timeout.Infinite, Timeout.Infinite);
            _heartbeatTimerReceive = new System.Threading.Timer(HeartbeatReceivedTimerCallback, "heartbeatTimerReceive", Timeout.Infinite, Timeout.Infinite);
        }


        ~FacpClient()
        {
            Dispose(false);
        }

        #endregion

        #region IDisposable Interface

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion

        #region IFacpClient Implementation

        #region Events

        public event EventHandler<UnrecoverableFailureEventArgs> UnrecoverableFailure;
        public event EventHandler Disconnected = (e, l) => { };
        public event EventHandler<PopupMessageEventArgs> ShowPopupMessage = (e, l) => { };

        #endregion

        #region Connection Management

        #region Connect


        public async Task Connect(string address, int port)
        {
            Random random = new Random();

            if(IsConnected)
            {
                throw new AlreadyConnectedException();
            }

            IsConnecting = true;
            try
            {
                await _tcpClient.Connect(address, port, 10);
            }
            catch(Exception ex)
            {
                IsConnecting = false;
                throw new ConnectionSetupFailedException(ex);
            }

            try
            {
                if(_heartbeatTimerSend == null || _heartbeatTimerReceive == null)
                {
                    _heartbeatTimerSend = new System.Threading.Timer(HeartbeatSendTimerCallback, "heartbeatTimerSend", Timeout.Infinite, Timeout.Infinite);
                    _heartbeatTimerReceive = new System.Threading.Timer(HeartbeatReceivedTimerCallback, "heartbeatTimerReceive", Timeout.Infinite, Timeout.Infinite);
                }

                await SendMessage(_connectRequest);
                var message = await ReceiveMessage();

                if(message is ConnectResponse response1)
                {
                    response1.CheckErrors();
                    throw new UnexpectedMessageException((uint)response1.MessageType);
                }

                if(!(message is ChallengeRequest challengeRequest))
                {
                    throw new UnexpectedMessageException((uint)message.MessageType);
                }

                _serverChallengeValue = challengeRequest.ServerChallengeValue;
                _clientChallengeValue = (uint)random.Next();


                ChallengeResponse clientResponse = new ChallengeResponse(_clientChallengeValue, CalculateClientChallengeResponse());
                await SendMessage(clientResponse);

                MessageHolder = await ReceiveMessage();
                if(!(MessageHolder is ConnectResponse connectResponse))
                {
                    throw new UnexpectedMessageException((uint)MessageHolder.MessageType);
                }

                connectResponse.CheckErrors();

                connectResponse.ValidateServerChallengeResponse(CalculateServerChallengeResponse());
                _maximumMessageSize = (int)connectResponse.MaximumMessageSize;

                _isConnected = true;

                _heartbeatActive = true;
                ResetHeartbeatTimerSend();
                ResetHeartbeatTimerReceive();

                _readThreadExit = false;
                _readThread = new Task(ReadThread);
                _readThread.Start();
            }
            catch(Exception ex2)
            {
                await _tcpClient.Disconnect();
                IsConnecting = false;

                if(ex2 is ConnectionSetupException)
                {
                    throw ex2;
                }
                throw new ConnectionSetupFailedException(ex2);
            }
            finally
            {
                IsConnecting = false;
            }
        }

        #endregion

        #region Disconnect


        public async Task Disconnect()
        {
            if(_heartbeatActive)
            {
                _heartbeatTimerSend?.Dispose();
                _heartbeatTimerReceive?.Dispose();

                _heartbeatActive = false;
            }

            _readThreadExit = true;
            if(_tcpClient != null && _isConnected)
            {
                try
                {
                    try
                    {
                        await SendMessage(_disconnectEvent);
                    }
                    catch(Exception)
                    {
                    }
                }
                finally
                {
                    _isConnected = false;
                    await (_tcpClient?.Disconnect() ?? Task.CompletedTask);

                    Disconnected?.Invoke(this, EventArgs.Empty);
                }
            }
        }


        #endregion

        #endregion

        #region Waitable Item Parameters

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }
        }

        public bool IsConnecting { get; private set; }

        public bool WaitForResponse { get; set; }

        #endregion

        #region Interface

        #region Data Access

        #region List Children

        /// <summary>
        /// Returns a list of all descendant addresses below the given address
        /// </summary>
        /// <param name="containerAddress">The address of the item to list children for</param>
        /// <param name="recursive">If true, recursively list all descendant addresses</param>
        /// <returns>A list of all descendant addresses</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ListOnlyChildrenNotSupportedException">The list only children flag is not currently supported by FACP, use ListAllDescendants</exception>
        /// <exception cref="InvalidListOptionsException">Invalid combination of options sent</exception>
        /// <exception cref="InvalidListRequestException">Invalid list request format</exception>
        /// <exception cref="ContainerAddressDoesNotExistException">The requested container was not found</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task<ReadOnlyCollection<IDataElementAddress>> ListChildren(IDataElementAddress containerAddress, bool recursive)
        {
            return await ListChildren(containerAddress, recursive, false);
        }

        /// <summary>
        /// Returns a list of all descendant addresses below the given address
        /// </summary>
        /// <param name="containerAddress">The address of the item to list children for</param>
        /// <param name="recursive">If true, recursively list all descendant addresses</param>
        /// <param name="relativeData">If true, return relative address names</param>
        /// <returns>A list of all descendant addresses</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ListOnlyChildrenNotSupportedException">The list only children flag is not currently supported by FACP, use ListAllDescendants</exception>
        /// <exception cref="InvalidListOptionsException">Invalid combination of options sent</exception>
        /// <exception cref="InvalidListRequestException">Invalid list request format</exception>
        /// <exception cref="ContainerAddressDoesNotExistException">The requested container was not found</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task<ReadOnlyCollection<IDataElementAddress>> ListChildren(IDataElementAddress containerAddress, bool recursive, bool relativeData)
        {
            List<IDataElementAddress> result = new List<IDataElementAddress>();

            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new ListChildrenRequest(containerAddress, recursive));

            bool finalFragmentReceived;
            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as ListChildrenResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }
                response.CheckErrors();

                if(!DataElementAddress.AreEqual(containerAddress, response.ContainerAddress, true))
                {
                    throw new InvalidMessageException();
                }

                if(relativeData || containerAddress.Count == 0)
                {
                    result.AddRange(response.Children);
                }
                else
                {
                    foreach(var child in response.Children)
                    {
                        result.Add(containerAddress.Add(child));
                    }
                }
                finalFragmentReceived = response.IsLastFragment;
            } while(!finalFragmentReceived);

            return new ReadOnlyCollection<IDataElementAddress>(result);
        }

        #endregion

        #region Get Data Elements

        /// <summary>
        /// Returns the values of one or more data elements
        /// </summary>
        /// <param name="addresses">The array of addresses of the items to return values for</param>
        /// <returns>An array of data elements that contain the requested information</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="AddressDoesNotExistException">The requested address does not exist</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task<ReadOnlyCollection<IDataElement>> GetDataElements(IEnumerable<IDataElementAddress> addresses)
        {
            List<IDataElement> result = new List<IDataElement>();

            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new GetDataElementsRequest(addresses));

            bool finalFragmentReceived;
            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as GetDataElementsResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }
                response.CheckErrors();

                result.AddRange(response.Responses);
                finalFragmentReceived = response.IsLastFragment;
            } while(!finalFragmentReceived);

            return new ReadOnlyCollection<IDataElement>(result);
        }

        #endregion

        #region Get Range

        /// <summary>
        /// Returns a range of Data Values.
        /// </summary>
        /// <param name="startAddress">The address of the start of the range</param>
        /// <param name="endAddress">The address of the end of the range</param>
        /// <returns>An array of data elements that contain the requested information</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="AddressDoesNotExistException">The requested address does not exist</exception>
        /// <exception cref="StartAddressAfterEndAddressException">The start address is after the end address in the tree</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when the addresses are empty or have different depths</exception>
        public async Task<ReadOnlyCollection<IDataElement>> GetDataElementRange(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            List<IDataElement> result = new List<IDataElement>();

            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            if(!DataElementRange.IsValidRange(startAddress, endAddress))
                throw new InvalidDataElementRangeException(startAddress, endAddress);



            await SendMessage(new GetDataElementRangeRequest(startAddress, endAddress));

            bool finalFragmentReceived;
            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as GetDataElementRangeResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }
                response.CheckErrors();
                if(!DataElementAddress.AreEqual(startAddress, response.StartAddress, true))
                {
                    throw new InvalidMessageException();
                }
                if(!DataElementAddress.AreEqual(endAddress, response.EndAddress, true))
                {
                    throw new InvalidMessageException();
                }

                result.AddRange(response.Values);
                finalFragmentReceived = response.IsLastFragment;
            } while(!finalFragmentReceived);

            return new ReadOnlyCollection<IDataElement>(result);
        }

        #endregion

        #region Set Data Elements

        public async Task SetDataElements(IEnumerable<IDataElement> dataElements)
        {
            await SetDataElements(0, dataElements);
        }

        /// <summary>
        /// Sets the value of one or more data elements
        /// </summary>
        /// <param name="dataElements">The array of data elements to set in the server</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ItemNotWritableException">The item is not writable</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        /// <exception cref="ValueOutOfRangeException">Value is out of range as specified by the data element's high and low range</exception>
        /// <exception cref="ReadOnlyException">The item's WriteKey was not set or is incorrect</exception>
        /// <exception cref="ProhibitedByOperationModeException">Prohibited by the unit's operation mode</exception>
        /// <exception cref="NoSetterException">The item has no setter</exception>
        /// <exception cref="FreeSetRateLimitException">Attempting to set the value too fast</exception>
        /// <exception cref="TimeLimitException">Free Set value has expired, can no longer set the item</exception>
        /// <exception cref="AddressDoesNotExistException">Occurs when a data element is requested that doesn't exist</exception>
        /// <exception cref="UnexpectedDataTypeException">The requested data type is not the same as the type set</exception>
        public async Task SetDataElements(uint transactionId, IEnumerable<IDataElement> dataElements)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            List<IDataElement> dataElementsToSend = new List<IDataElement>();

            int dataElementLengths = 0;
            uint fragmentIndex = 0;
            foreach(IDataElement dataElement in dataElements)
            {
                dataElementsToSend.Add(dataElement);

                if(dataElementLengths == 0)
                {
                    dataElementLengths = SetDataElementsRequest.CalculateMessageLength(dataElementsToSend);
                }
                else
                {
                    dataElementLengths += DataElement.GetBinaryLength(dataElement);
                }


                if(dataElementLengths > _maximumMessageSize)
                {
                    dataElementsToSend.Remove(dataElement);

                    SetDataElementsRequest setDataElementsRequest = new SetDataElementsRequest(transactionId, dataElementsToSend);
                    await SendMessage(setDataElementsRequest);

                    if(WaitForResponse)
                    {
                        bool finalFragmentReceived;
                        do
                        {
                            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                            {
                                throw new ResponseTimeoutException();
                            }

                            BaseMessage baseResponse = _messageQueue.GetMessage();
                            var response = baseResponse as SetDataElementsResponse;
                            if(response == null)
                            {
                                throw new UnexpectedMessageException(baseResponse.MessageType);
                            }
                            response.CheckErrors();
                            finalFragmentReceived = response.IsLastFragment;
                        } while(!finalFragmentReceived);
                    }

                    fragmentIndex++;
                    dataElementLengths = 0;
                    dataElementsToSend.Clear();
                    dataElementsToSend.Add(dataElement);
                }
            }

            {
                SetDataElementsRequest setDataElementsRequest = new SetDataElementsRequest(transactionId, dataElementsToSend);
                await SendMessage(setDataElementsRequest);
            }

            if(WaitForResponse)
            {
                bool finalFragmentReceived;
                do
                {
                    if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                    {
                        throw new ResponseTimeoutException();
                    }

                    BaseMessage baseResponse = _messageQueue.GetMessage();
                    var response = baseResponse as SetDataElementsResponse;
                    if(response == null)
                    {
                        throw new UnexpectedMessageException(baseResponse.MessageType);
                    }
                    response.CheckErrors();
                    finalFragmentReceived = response.IsLastFragment;
                } while(!finalFragmentReceived);
            }
        }

        #endregion

        #region Get Meta Data Elements

        /// <summary>
        /// Returns the meta data of one or more data elements
        /// </summary>
        /// <param name="addresses">The list of addresses of the items to return meta data for</param>
        /// <returns>A list of meta data elements that contain the requested information</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="AddressDoesNotExistException">The requested address does not exist</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task<ReadOnlyCollection<IMetaDataElement>> GetDataElementsMetaData(IEnumerable<IDataElementAddress> addresses)
        {
            List<IMetaDataElement> result = new List<IMetaDataElement>();

            if(!IsConnected)
            {
                throw new NotConnectedException();
            }
            await SendMessage(new GetDataElementsMetaDataRequest(addresses));

            bool finalFragmentReceived;
            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as GetDataElementsMetaDataResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }
                response.CheckErrors();

                result.AddRange(response.Elements);
                finalFragmentReceived = response.IsLastFragment;
            } while(!finalFragmentReceived);

            return new ReadOnlyCollection<IMetaDataElement>(result);
        }

        #endregion

        #region Standard Subscriptions

        /// <summary>
        /// Subscribe to data changes for a list of data elements
        /// </summary>
        /// <param name="addresses">The data elements to subscribe to</param>
        /// <param name="interval">The timer interval in milliseconds, 1-60000</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="List of data elements is empty">The addresses list is empty</exception>
        /// <exception cref="TimerIntervalOutOfRangeException">Occurs when the timer interval is out of the accepted range</exception>
        /// <exception cref="AddressDoesNotExistException">The requested address does not exist</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        public async Task Subscribe(IEnumerable<IDataElementAddress> addresses, uint interval, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                return;
            }

            foreach(var address in addresses)
            {
                RegisterSubscription(address, false, callback);
            }

            try
            {
                SubscribeRequest subscribeRequest = new SubscribeRequest(interval, addresses);
                await SendMessage(subscribeRequest);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Subscribe to data changes for a single data element range
        /// </summary>
        /// <param name="startAddress">The address of the start of the range</param>
        /// <param name="endAddress">The address of the end of the range</param>
        /// <param name="interval">The timer interval in milliseconds, 1-60000</param>
        /// <param name="callback"></param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="List of data elements is empty">The addresses list is empty</exception>
        /// <exception cref="TimerIntervalOutOfRangeException">Occurs when the timer interval is out of the accepted range</exception>
        /// <exception cref="AddressDoesNotExistException">The requested address does not exist</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when the start address is after the end address in the provided range</exception>
        public async Task SubscribeRange(IDataElementAddress startAddress, IDataElementAddress endAddress, uint interval, DataElementChangeCallback callback)
        {
            List<IDataElementRange> ranges = new List<IDataElementRange>(1);
            ranges.Add(new DataElementRange(startAddress, endAddress));
            await SubscribeRange(ranges, interval, callback);
        }

        /// <summary>
        /// Subscribe to data changes for a list of data element ranges
        /// </summary>
        /// <param name="ranges">The data element ranges to subscribe to</param>
        /// <param name="interval">The timer interval in milliseconds, 1-60000</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="List of data element ranges is empty">The ranges list is empty</exception>
        /// <exception cref="TimerIntervalOutOfRangeException">Occurs when the timer interval is out of the accepted range</exception>
        /// <exception cref="AddressDoesNotExistException">Occurs when a requested address does not exist</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when any start address is after the respective end address in the provided range</exception>
        public async Task SubscribeRange(IEnumerable<IDataElementRange> ranges, uint interval, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            foreach(var range in ranges)
            {
                if(!DataElementRange.IsValidRange(range))
                    throw new InvalidDataElementRangeException(range);

                RegisterSubscription(range.StartAddress, range.EndAddress, true, callback);
            }

            await SendMessage(new SubscribeRangeRequest(interval, ranges));
        }

        /// <summary>
        /// Unsubscribe from data changes for a list of data elements
        /// </summary>
        /// <param name="addresses">The addresses of the data elements to unsubscribe from</param>
        /// <param name="callback">Callback used to receive subscribe response</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="List of data elements is empty">The addresses list is empty</exception>
        /// <exception cref="TimerIntervalOutOfRangeException">Occurs when the timer interval is out of the accepted range</exception>
        /// <exception cref="AddressDoesNotExistException">Occurs when a requested address does not exist</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task Unsubscribe(IEnumerable<IDataElementAddress> addresses, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                return;
            }

            List<IDataElementAddress> unsubscribeList = new List<IDataElementAddress>();

            foreach(var address in addresses)
            {
                lock(_nonUnsubscribableItems)
                {
                    if(!_nonUnsubscribableItems.Contains(address))
                        unsubscribeList.Add(address);
                }
            }

            //This is needed to protect against a race condition in which a valuesChangedEvent is received betweem the sending of an unsubscribe message and the removal of the subscription.
            foreach(var address in unsubscribeList)
                DeregisterSubscription(address, false, callback);

            if(unsubscribeList.Count > 0)
            {
                UnsubscribeRequest unsubscribeRequest = new UnsubscribeRequest(unsubscribeList);
                await SendMessage(unsubscribeRequest);

                //if we don't want to wait for a response, we can return now
                if(!WaitForResponse)
                    return;

                bool finalFragmentReceived;

                do
                {
                    if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                    {
                        throw new ResponseTimeoutException();
                    }

                    BaseMessage baseResponse = _messageQueue.GetMessage();
                    var response = baseResponse as UnsubscribeResponse;
                    if(response == null)
                    {
                        throw new UnexpectedMessageException(baseResponse.MessageType);
                    }

                    response.CheckErrors();
                    finalFragmentReceived = response.IsLastFragment;
                } while(!finalFragmentReceived);
            }
        }

        /// <summary>
        /// Unsubscribe from data changes for a single data element range
        /// </summary>
        /// <param name="startAddress">The address of the start of the range</param>
        /// <param name="endAddress">The address of the end of the range</param>
        /// <param name="callback">Callback used to receive subscribe response</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when the start address is after the end address in the provided range</exception>
        public async Task UnsubscribeRange(IDataElementAddress startAddress, IDataElementAddress endAddress, DataElementChangeCallback callback)
        {
            List<IDataElementRange> ranges = new List<IDataElementRange>(1);
            ranges.Add(new DataElementRange(startAddress, endAddress));
            await UnsubscribeRange(ranges, callback);
        }

        /// <summary>
        /// Unsubscribe from data changes for a list of data element ranges
        /// </summary>
        /// <param name="ranges">The ranges to unsubscribe from</param>
        /// <param name="callback">Callback used to receive subscribe response</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when any start address is after the respective end address in the provided range</exception>
        public async Task UnsubscribeRange(IEnumerable<IDataElementRange> ranges, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            foreach(var range in ranges)
            {
                if(!DataElementRange.IsValidRange(range))
                    throw new InvalidDataElementRangeException(range);

                DeregisterSubscription(range.StartAddress, range.EndAddress, true, callback);
            }

            await SendMessage(new UnsubscribeRangeRequest(ranges));
            if(WaitForResponse)
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as UnsubscribeRangeResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }
                response.CheckErrors();

                foreach(var range in ranges)
                {
                    if(!response.ContainsRange(range))
                    {
                        throw new InvalidMessageException();
                    }
                }
            }
        }

        #endregion

        #region Transaction Methods

        /// <summary>
        /// Begins the transaction specified by Id
        /// </summary>
        /// <param name="id">The transaction Id</param>
        /// <param name="type">The transaction type</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task BeginTransaction(uint id, uint type)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new BeginTransactionRequest(type, id));

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as BeginTransactionResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();

            if(response.Id != id)
            {
                throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// Commits the transaction specified by Id
        /// </summary>
        /// <param name="id">The transaction Id</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task CommitTransaction(uint id)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new CommitTransactionRequest(id));

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as CommitTransactionResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();

            if(response.Id != id)
            {
                throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// Rolls back the transaction specified by Id
        /// </summary>
        /// <param name="id">The transaction Id</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task RollbackTransaction(uint id)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new RollbackTransactionRequest(id));

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as RollbackTransactionResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();

            if(response.Id != id)
            {
                throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// Subscribes to a type of transaction
        /// </summary>
        /// <param name="type">The transaction Type</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task SubscribeTransaction(uint type, TransactionCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            RegisterTransactionSubscription(type, callback);

            await SendMessage(new SubscribeTransactionRequest(type));

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as SubscribeTransactionResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();

            if(response.Type != type)
            {
                throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// Unsubscribes to Id of transaction
        /// </summary>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <param name="type">The transaction Type</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task UnsubscribeTransaction(uint type, TransactionCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            DeregisterTransactionSubscription(type, callback);

            await SendMessage(new UnsubscribeTransactionRequest(type));

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as UnsubscribeTransactionResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();

            if(response.Type != type)
            {
                throw new InvalidMessageException();
            }
        }

        #endregion

        #region Backup / Restore

        /// <summary>
        /// Backs up the current free set state of the device
        /// </summary>
        /// <returns>Byte array with the contents of the free set state of the device</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task<byte[]> Backup()
        {
            List<BackupResponse> responses = new List<BackupResponse>();
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new BackupRequest());

            bool finalFragmentReceived;
            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as BackupResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }
                response.CheckErrors();

                responses.Add(response);
                finalFragmentReceived = response.IsLastFragment;
            } while(!finalFragmentReceived);

            int length = responses.Sum(response => response.DataSize);
            byte[] result = new byte[length];
            int offset = 0;
            foreach(var response in responses)
            {
                response.GetData(result, ref offset);
            }
            return result;
        }

        /// <summary>
        /// Sets the current device state
        /// </summary>
        /// <param name="data">The data to be used to set the device state</param>
        /// <param name="filter"></param>
        /// <exception cref="ArgumentNullException">Occurs when the data byte array is null</exception>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task Restore(byte[] data, uint filter)
        {
            if(data == null)
            {
                throw new ArgumentNullException("data");
            }
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            int bytesLeft = data.Length;
            int dataOffset = 0;
            uint fragmentIndex = 0;

            while(bytesLeft > 0)
            {
                int size = Math.Min(bytesLeft, _maximumMessageSize - RestoreRequest.HeaderLength);
                RestoreRequest restoreRequest = new RestoreRequest(filter, size, data, dataOffset);
                restoreRequest.FragmentIndex = fragmentIndex;
                restoreRequest.IsLastFragment = bytesLeft == size;
                await SendMessage(restoreRequest);
                fragmentIndex++;
                bytesLeft -= size;
                dataOffset += size;
            }

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();
            var response = baseResponse as RestoreResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();
        }

        #endregion

        #region Child Subscriptions

        /// <summary>
        /// Returns the values of all children below the specified address.
        /// </summary>
        /// <param name="address">The address of the item to list children for</param>
        /// <param name="recursive">If true, recursively retrieve the data for all descendants</param>
        /// <returns>An array of data elements that contain the requested information</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="InvalidListOptionsException">Invalid combination of options sent</exception>
        /// <exception cref="InvalidListRequestException">Invalid list request format</exception>
        /// <exception cref="ContainerAddressDoesNotExistException">The requested container was not found</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task<ReadOnlyCollection<IDataElement>> GetChildDataElements(IDataElementAddress address, bool recursive)
        {
            List<IDataElement> result = new List<IDataElement>();
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            await SendMessage(new GetChildDataElementsRequest(address, recursive));


            bool finalFragmentReceived;

            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as GetChildDataElementsResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }


                response.CheckErrors();


                if(!DataElementAddress.AreEqual(response.Address, address, true))
                {
                    throw new InvalidMessageException();
                }

                if(address.Count == 0)
                {
                    result.AddRange(response.Values);
                }
                else
                {
                    foreach(var element in response.Values)
                    {
                        result.Add(new DataElement(address.Add(element.Address), element.Value));
                    }
                }
                finalFragmentReceived = response.IsLastFragment;

            } while(!finalFragmentReceived);

            return new ReadOnlyCollection<IDataElement>(result);
        }

        /// <summary>
        /// Retrieves the values of all children in the specified range below the indicated address.
        /// </summary>
        /// <param name="startAddress">The start address of the range</param>
        /// <param name="endAddress">The end address of the range</param>
        /// <param name="recursive">If true, recursively retrieve the data for all descendants</param>
        /// <returns>An array of data elements that contain the requested information</returns>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="InvalidListOptionsException">Invalid combination of options sent</exception>
        /// <exception cref="InvalidListRequestException">Invalid list request format</exception>
        /// <exception cref="ContainerAddressDoesNotExistException">The requested container was not found</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="UnexpectedMessageException">The response message was unexpected</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when the addresses are empty or have different depths</exception>
        public async Task<ReadOnlyCollection<IDataElement>> GetChildDataElementsRange(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive)
        {
            List<IDataElement> result = new List<IDataElement>();
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            if(!DataElementRange.IsValidRange(startAddress, endAddress))
                throw new InvalidDataElementRangeException(startAddress, endAddress);

            await SendMessage(new GetChildDataElementsRangeRequest(startAddress, endAddress, recursive));


            bool finalFragmentReceived;

            do
            {
                if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
                {
                    throw new ResponseTimeoutException();
                }

                BaseMessage baseResponse = _messageQueue.GetMessage();
                var response = baseResponse as GetChildDataElementsRangeResponse;
                if(response == null)
                {
                    throw new UnexpectedMessageException(baseResponse.MessageType);
                }


                response.CheckErrors();


                if(!DataElementAddress.AreEqual(response.StartAddress, startAddress, true) ||
                    !DataElementAddress.AreEqual(response.EndAddress, endAddress, true))
                {
                    throw new InvalidMessageException();
                }
                result.AddRange(response.Values);
                finalFragmentReceived = response.IsLastFragment;

            } while(!finalFragmentReceived);

            return new ReadOnlyCollection<IDataElement>(result);
        }

        /// <summary>
        /// Subscribes to data changes for all children of an entity
        /// </summary>
        /// <param name="address">The address of the item to list children for</param>
        /// <param name="interval">The timer interval in milliseconds, 1-60000</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="TimerIntervalOutOfRangeException">Occurs when the timer interval is out of the accepted range</exception>
        /// <exception cref="AddressDoesNotExistException">The requested address does not exist</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        public async Task SubscribeChildren(IDataElementAddress address, uint interval, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            RegisterSubscription(address, true, callback);

            SubscribeChildrenRequest subscribeChildrenRequest = new SubscribeChildrenRequest(interval, address);
            await SendMessage(subscribeChildrenRequest);
        }

        /// <summary>
        /// Subscribes to data changes for all children in a range of entities
        /// </summary>
        /// <param name="startAddress">The address of the start of the range</param>
        /// <param name="endAddress">The address of the end of the range</param>
        /// <param name="interval">The timer interval in milliseconds, 1-60000</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="TimerIntervalOutOfRangeException">Occurs when the timer interval is out of the accepted range</exception>
        /// <exception cref="AddressDoesNotExistException">Occurs when a requested address does not exist</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="InvalidDataElementRangeException">Occurs when the start address is after the end address in the provided range</exception>
        public async Task SubscribeChildrenRange(IDataElementAddress startAddress, IDataElementAddress endAddress, uint interval, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            if(!DataElementRange.IsValidRange(startAddress, endAddress))
                throw new InvalidDataElementRangeException(startAddress, endAddress);

            RegisterSubscription(startAddress, endAddress, true, callback);

            SubscribeChildrenRangeRequest subscribeChildrenRangeRequest = new SubscribeChildrenRangeRequest(interval, startAddress, endAddress);
            await SendMessage(subscribeChildrenRangeRequest);
        }

        /// <summary>
        /// Unsubscribes from data changes for all descendants of an entity
        /// </summary>
        /// <param name="address">The address of the item to list children for</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task UnsubscribeChildren(IDataElementAddress address, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            DeregisterSubscription(address, true, callback);

            UnsubscribeChildrenRequest unsubscribeChildrenRequest = new UnsubscribeChildrenRequest(address);
            await SendMessage(unsubscribeChildrenRequest);

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as UnsubscribeChildrenResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();


            if(!DataElementAddress.AreEqual(response.Address, address, true))
            {
                throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// Unsubscribes from data changes for all children of entities in a range
        /// </summary>
        /// <param name="startAddress">The address of the start of the range</param>
        /// <param name="endAddress">The address of the end of the range</param>
        /// <param name="callback">Callback to receive subscribed data</param>
        /// <exception cref="ConnectionLostException">Occurs when the connection to the server is lost</exception>
        /// <exception cref="NotConnectedException">Occurs when the socket is not connected</exception>
        /// <exception cref="ResponseTimeoutException">Exception occurs when response is invalid</exception>
        /// <exception cref="InvalidMessageException">Outgoing message is invalid</exception>
        /// <exception cref="ErrorResponseException">An error was returned in the response</exception>
        public async Task UnsubscribeChildrenRange(IDataElementAddress startAddress, IDataElementAddress endAddress, DataElementChangeCallback callback)
        {
            if(!IsConnected)
            {
                throw new NotConnectedException();
            }

            DeregisterSubscription(startAddress, endAddress, true, callback);

            UnsubscribeChildrenRangeRequest unsubscribeChildrenRangeRequest = new UnsubscribeChildrenRangeRequest(startAddress, endAddress);
            await SendMessage(unsubscribeChildrenRangeRequest);

            if(!_messageQueue.WaitHandle.WaitOne(_responseTimeout))
            {
                throw new ResponseTimeoutException();
            }

            BaseMessage baseResponse = _messageQueue.GetMessage();

            var response = baseResponse as UnsubscribeChildrenRangeResponse;
            if(response == null)
            {
                throw new UnexpectedMessageException(baseResponse.MessageType);
            }
            response.CheckErrors();


            if(!DataElementAddress.AreEqual(response.StartAddress, startAddress, true) ||
                !DataElementAddress.AreEqual(response.EndAddress, endAddress, true))
            {
                throw new InvalidMessageException();
            }
        }

        /// <summary>
        /// Add an item to the non-unsubscribable item list. These items should never be automatically unsubscribed. This is useful for critical error flags
        /// </summary>
        /// <param name="address"></param>
        public void AddNonUnsubscribableItems(IDataElementAddress address)
        {
            lock(_nonUnsubscribableItems)
            {
                _nonUnsubscribableItems.Add(address);
            }
        }

        /// <summary>
        /// Remove an address from the non-unsubscribable item list.
        /// </summary>
        /// <param name="address"></param>
        public void RemoveNonUnsubscribableItems(IDataElementAddress address)
        {
            lock(_nonUnsubscribableItems)
            {
                _nonUnsubscribableItems.Remove(address);
            }
        }

        #endregion

        #endregion

        #region Properties

        public bool UseThreadPool
        {
            get
            {
                return _useThreadPool;
            }
            set
            {
                _useThreadPool = value;
            }
        }

        #region IP Addresses and Ports

        public PortableLibraries.ISocket Client
        {
            get
            {
                return _tcpClient;
            }
            set
            {
                _tcpClient = value;
            }
        }

        /// <summary>
        /// Current local IP address and port formatted as a string
        /// </summary>
        private string ClientIPPort
        {
            get
            {
                string result = string.Empty;
                int port = 0;

                if(_isConnected && _tcpClient != null)
                {
                    string address = _tcpClient.LocalAddress;
                    port = System.Convert.ToInt32(_tcpClient.LocalPort);

                    result = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", address, port);
                }
                return result;
            }
        }

        /// <summary>
        /// Current remote IP address and port formatted as a string, only valid after connecting
        /// </summary>
        private string RemoteIPPort
        {
            get
            {
                string result = string.Empty;

                if(_isConnected && _tcpClient != null)
                {
                    string address = _tcpClient.RemoteAddress;
                    int port = System.Convert.ToInt32(_tcpClient.RemotePort);

                    result = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", address, port);
                }
                return result;
            }
        }

        #endregion

        #region Response Timeout

        public int ResponseTimeout { get => _responseTimeout; set => _responseTimeout = value; }

        #endregion


        private BaseMessage MessageHolder { get; set; }

        public List<Tuple<IDataElementAddress, DataElementChangeCallback>> GetSubscribedAddresses
        {
            get
            {
                return _subscriptions.Select(item => new Tuple<IDataElementAddress, DataElementChangeCallback>(item.Address, item.Callback)).ToList();
            }
        }

        public List<Tuple<IDataElementRange, DataElementChangeCallback>> GetSubscribedRanges
        {
            get
            {
                return _rangeSubscriptions.Select(item => new Tuple<IDataElementRange, DataElementChangeCallback>(new DataElementRange(item.StartAddress, item.EndAddress), item.Callback)).ToList();
            }
        }

        public API.Mobile.CT3.IAlgorithmProvider AlgorithmProvider
        {
            get
            {
                return _algorithmProvider;
            }
            set
            {
                _algorithmProvider = value;
            }
        }

        /// <summary>
        /// is async
        /// </summary>
        public bool Async { get; set; }

        #endregion

        #endregion

        #endregion

        #region Private Methods
        private DateTime _lastHeartBeatTime = DateTime.Now;

        private const int DEFAULT_TIMEOUT = (5);

        private struct CallbackData
        {
            public DataElementChangeCallback Callback;
            public IDataElement Data;

            public CallbackData(DataElementChangeCallback callback, IDataElement data)
            {
                Callback = callback;
                Data = data;
            }
        }

        #endregion
    }
}
