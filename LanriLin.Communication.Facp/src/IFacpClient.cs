using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using PortableLibraries;
using API.Mobile.CT3;

namespace LanriLin.Communication.Facp
{
    public interface IFacpClient : IDisposable
    {
        /// <summary>
        /// Time allowed for a server reply to a request; the unit is set by the implementation.
        /// </summary>
        int ResponseTimeout { set; get; }
        ISocket Client { get; set; }
        IAlgorithmProvider AlgorithmProvider { get; set; }
        bool UseThreadPool { get; set; }
        bool WaitForResponse { get; set; }

        event EventHandler Disconnected;
        event EventHandler<PopupMessageEventArgs> ShowPopupMessage;
        event EventHandler<UnrecoverableFailureEventArgs> UnrecoverableFailure;

        ///<summary>Indicates the client is connected to a server</summary>
        /// <returns>True if connected, false if not</returns>
        bool IsConnected { get; }
        ///<summary>Indicates the client is currently trying to connect to a
        ///server</summary>
        /// <returns>True if connecting, false if not</returns>
        bool IsConnecting { get; }
        
        /// <summary>
        /// Initiates a connection to a server.
        /// </summary>
        /// <param name="address">The ip address or name of the server to connect to
        /// </param>
        /// <param name="port">The number of the port to connect on</param>
        /// <returns>A task that can be awaited on to complete the connect operation
        /// </returns>
        Task Connect(string address, int port);

        /// <summary>
        /// Pairs of address and callback currently held by this client, so one address may appear
        /// once per callback.
        /// </summary>
        List<Tuple<IDataElementAddress, DataElementChangeCallback>> GetSubscribedAddresses { get; }
        /// <summary>
        /// Pairs of range and callback currently held, matching how SubscribeRange registers a
        /// callback per range.
        /// </summary>
        List<Tuple<IDataElementRange, DataElementChangeCallback>> GetSubscribedRanges { get; }

        /// <summary>
        /// Unsubscribes from all subscriptions ignoring any non unsubscribable items registered with AddNonUnsubscribableItem
        /// </summary>
        void UnsubscribeAll();

        /// <summary>
        /// Ends the session; the Disconnected event reports loss of the connection.
        /// </summary>
        Task Disconnect();
        Task<ReadOnlyCollection<IDataElementAddress>> ListChildren(IDataElementAddress containerAddress, bool recursive);
        /// <summary>
        /// Overload adding relativeData, which changes the form of the returned child addresses.
        /// </summary>
        Task<ReadOnlyCollection<IDataElementAddress>> ListChildren(IDataElementAddress containerAddress, bool recursive, bool relativeData);
        Task<ReadOnlyCollection<IDataElement>> GetDataElements(IEnumerable<IDataElementAddress> addresses);
        /// <summary>
        /// Start and end addresses bound the range; an invalid pair is reported as InvalidRange.
        /// </summary>
        Task<ReadOnlyCollection<IDataElement>> GetDataElementRange(IDataElementAddress startAddress, IDataElementAddress endAddress);
        Task SetDataElements(IEnumerable<IDataElement> dataElements);
        /// <summary>
        /// Writes inside the transaction opened by BeginTransaction with the same id, so commit or
        /// rollback decides whether they take effect.
        /// </summary>
        Task SetDataElements(uint transactionId, IEnumerable<IDataElement> dataElements);
        Task<ReadOnlyCollection<IMetaDataElement>> GetDataElementsMetaData(IEnumerable<IDataElementAddress> addresses);
        /// <summary>
        /// Interval is the update period requested for change notifications; the callback also
        /// identifies the subscription for Unsubscribe.
        /// </summary>
        Task Subscribe(IEnumerable<IDataElementAddress> addresses, uint interval, DataElementChangeCallback callback);
        Task SubscribeRange(IDataElementAddress startAddress, IDataElementAddress endAddress, uint interval, DataElementChangeCallback callback);
        Task SubscribeRange(IEnumerable<IDataElementRange> ranges, uint interval, DataElementChangeCallback callback);
        /// <summary>
        /// The callback must be the one passed to Subscribe, since subscriptions are held per
        /// address and callback.
        /// </summary>
        Task Unsubscribe(IEnumerable<IDataElementAddress> addresses, DataElementChangeCallback callback);
        Task UnsubscribeRange(IDataElementAddress startAddress, IDataElementAddress endAddress, DataElementChangeCallback callback);
        Task UnsubscribeRange(IEnumerable<IDataElementRange> ranges, DataElementChangeCallback callback);
        /// <summary>
        /// Id must not clash with an open transaction, which yields DuplicateId; type must be one
        /// the server knows.
        /// </summary>
        Task BeginTransaction(uint id, uint type);
        Task CommitTransaction(uint id);
        Task RollbackTransaction(uint id);
        /// <summary>
        /// Watches every transaction of this type through Opened, Committed and RolledBack changes.
        /// </summary>
        Task SubscribeTransaction(uint type, TransactionCallback callback);
        Task UnsubscribeTransaction(uint type, TransactionCallback callback);
        Task<Byte[]> Backup();
        /// <summary>
        /// Filter selects what part of the backup is restored; restore can be refused while
        /// transactions are in progress.
        /// </summary>
        Task Restore(Byte[] data, uint filter);

        Task<ReadOnlyCollection<IDataElement>> GetChildDataElements(IDataElementAddress address, bool recursive);
        Task<ReadOnlyCollection<IDataElement>> GetChildDataElementsRange(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive);
        Task SubscribeChildren(IDataElementAddress address, uint interval, DataElementChangeCallback callback);
        Task SubscribeChildrenRange(IDataElementAddress startAddress, IDataElementAddress endAddress, uint interval, DataElementChangeCallback callback);
        Task UnsubscribeChildren(IDataElementAddress address, DataElementChangeCallback callback);
        Task UnsubscribeChildrenRange(IDataElementAddress startAddress, IDataElementAddress endAddress, DataElementChangeCallback callback);

        /// <summary>
        /// This function registers addresses that cannot be unsubscribed from.
        /// This is used primarily by The FACP server to prevent unsubscription from
        /// items that it is subscribed to internally.  All children of the registered
        /// address will also be non unsubscribable.
        /// </summary>
        /// <param name="address">The address that is to be protected from Unsubscription</param>
        void AddNonUnsubscribableItems(IDataElementAddress address);
        /// <summary>
        /// This function removes an address from the list of items that are non unsubscribable.
        /// </summary>
        /// <param name="address">The address to be removed from the list of
        /// non unsubscribable items.</param>
        void RemoveNonUnsubscribableItems(IDataElementAddress address);

        /// <summary>
        /// The argument is log4net configuration text; EnableLoggingResult reports bad
        /// configuration or log directory.
        /// </summary>
        void EnableLogging(String log4netConfiguration);
        void EnableClientLogging(String log4netConfiguration);
        void EnableServerLogging(String log4netConfiguration);
    }
}
