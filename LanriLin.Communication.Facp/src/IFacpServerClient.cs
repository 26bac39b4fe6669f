using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp.Events;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// This interface defines methods used by the IFacpServer to communicate
    /// with the individual clients that are currently connected to the server
    ///
    /// -a value changed event from the server will update the value on the server
    /// for each client and send the updates out if the subscriptions for a client are
    /// active
    ///
    /// -popup message will send the Tuple of type and data to the client
    ///
    /// -transaction changed will send the type, id and status to the client
    ///
    /// -Get data element request will either return the requested data elements or
    /// and appropriate error to be returned to the client
    ///
    /// -all other events will simply provide a result indicating wether or not
    /// processing will take place and if not an appropriate error to be returned
    /// to the client
    /// </summary>
    public interface IFacpServerClient : IDisposable
    {
        /// <summary>
        /// Retrieves a unique id for each client in the server
        /// </summary>
        /// <returns>The unique id of this client</returns>
        UInt32 Id { get; }

        /// <summary>
        /// Indicates a collection of data elements has changed and updated values
        /// are provided.  These values should be sent to their appropriate subscribers
        /// </summary>
        /// <param name="values">A collection containing addresses and corresponding
        /// values that have changed</param>
        void ValuesChanged(IEnumerable<IDataElement> values);

        /// <summary>
        /// Each request event is raised for the server to handle the client's message and supply
        /// the result returned to it.
        /// </summary>
        event EventHandler<SubscribeEventArgs> Subscribe;
        event EventHandler<UnsubscribeEventArgs> Unsubscribe;
        event EventHandler<SubscribeRangeEventArgs> SubscribeRange;
        event EventHandler<UnsubscribeRangeEventArgs> UnsubscribeRange;
        event EventHandler<SubscribeChildrenEventArgs> SubscribeChildren;
        event EventHandler<UnsubscribeChildrenEventArgs> UnsubscribeChildren;
        event EventHandler<SubscribeChildrenRangeEventArgs> SubscribeChildrenRange;
        event EventHandler<UnsubscribeChildrenRangeEventArgs> UnsubscribeChildrenRange;
        event EventHandler<SubscribeTransactionEventArgs> SubscribeTransaction;
        event EventHandler<UnsubscribeTransactionEventArgs> UnsubscribeTransaction;

        /// <summary>
        /// Forwards a transaction state change to this client for its transaction subscriptions of
        /// that type.
        /// </summary>
        void TransactionChanged(UInt32 type, UInt32 id, TransactionState state);

        /// <summary>
        /// The handler fills in either the requested elements or an error result sent back to the
        /// client.
        /// </summary>
        event EventHandler<GetDataElementsEventArgs> GetDataElements;
        event EventHandler<GetDataElementRangeEventArgs> GetDataElementRange;
        event EventHandler<GetChildDataElementsEventArgs> GetChildDataElements;
        event EventHandler<GetChildDataElementsRangeEventArgs> GetChildDataElementsRange;
        event EventHandler<SetDataElementsEventArgs> SetDataElements;
        event EventHandler<ListChildrenEventArgs> ListChildren;
        event EventHandler<GetDataElementsMetaDataEventArgs> GetDataElementsMetaData;
        event EventHandler<BeginTransactionEventArgs> BeginTransaction;
        event EventHandler<CommitTransactionEventArgs> CommitTransaction;
        event EventHandler<RollbackTransactionEventArgs> RollbackTransaction;
        event EventHandler<BackupEventArgs> Backup;
        event EventHandler<RestoreEventArgs> Restore;

        /// <summary>
        /// Type and data are passed through to the client unchanged; their meaning is left to the
        /// receiver.
        /// </summary>
        void PopupMessage(UInt32 type, Byte[] data);
    }
}
