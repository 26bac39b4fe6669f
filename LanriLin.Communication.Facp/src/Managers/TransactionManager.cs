/*
 * Keeps server-side transactions open between begin and commit or rollback, buffering the data
 * elements written under each transaction id and handing them to PerformTransaction at commit. The
 * constructor hooks four server events. Begin registers an id for a supported type,
 * SetDataElements appends to that id, Commit runs the handlers, reports Committed to the server
 * and drops the id, and Rollback drops the id without running them. Both dictionaries are keyed by
 * the same ids and are changed together under a lock on _transactions.
 */
using LanriLin.Communication.Facp.Events;
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
namespace LanriLin.Communication.Facp.Managers {
    public class TransactionManager : ITransactionManager, IDisposable {
        /// <summary>
        /// Starts with a no-op handler, so the Invoke in ServerCommitTransaction needs no null
        /// check even when nobody subscribes.
        /// </summary>
        public event EventHandler<TransactionInfoEventArgs> PerformTransaction = new EventHandler<TransactionInfoEventArgs>((e,l)=>{return ;});
        private readonly ICollection<uint> _supportedTransactions;
        private readonly IFacpServer _facpServer;
        /// <summary>
        /// Maps each open transaction id to its type; _transactionInfo holds the buffered elements
        /// for the same ids.
        /// </summary>
        private Dictionary<uint, uint> _transactions = new Dictionary<uint, uint>();
        private Dictionary<uint, TransactionInfoEventArgs> _transactionInfo = new Dictionary<uint, TransactionInfoEventArgs>();
        internal TransactionManager(IFacpServer facpServer, ICollection<uint> supportedTransactions) {
            _supportedTransactions = supportedTransactions;
            _facpServer = facpServer;
            _facpServer.BeginTransaction += ServerBeginTransaction;
            _facpServer.CommitTransaction += ServerCommitTransaction;
            _facpServer.RollbackTransaction += ServerRollbackTransaction;
            _facpServer.SetDataElements += ServerSetDataElements;
        }

        public static TransactionManager Create(IFacpServer facpServer, ICollection<uint> supportedTransactions) {
            return new TransactionManager(facpServer, supportedTransactions);
        }
        ~TransactionManager() {
            this.Dispose(false);
        }
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing) {
            if (disposing) {
                _facpServer.BeginTransaction -= ServerBeginTransaction;
                _facpServer.CommitTransaction -= ServerCommitTransaction;
                _facpServer.RollbackTransaction -= ServerRollbackTransaction;
                _facpServer.SetDataElements -= ServerSetDataElements;
            }
        }
        /// <summary>
        /// With supported types {1, 2}, beginning id 5 with type 2 gives Success and opens it; a
        /// second begin for id 5 gives DuplicateId, and type 3 gives UnknownType whatever the id.
        /// </summary>
        private void ServerBeginTransaction(object sender, BeginTransactionEventArgs e) {
            lock (_transactions) {
                TransactionResult result = TransactionResult.Success;
                if (_supportedTransactions.Contains(e.Type)) {
                    if (_transactions.ContainsKey(e.Id)) {
                        result = TransactionResult.DuplicateId;
                    }
                    else {
                        _transactions.Add(e.Id, e.Type);
                        _transactionInfo.Add(e.Id, new TransactionInfoEventArgs(e.Id, e.Type));
                    }
                }
                else {
                    result = TransactionResult.UnknownType;
                }
                e.Response.Result = result;
            }
        }
        /// <summary>
        /// The PerformTransaction handlers run inside the lock and may set Result on the
        /// transaction info, which becomes the commit response; the id is dropped only after the
        /// server has been told the transaction is Committed.
        /// </summary>
        private void ServerCommitTransaction(object sender, CommitTransactionEventArgs e) {
            lock (_transactions) {
                if (_transactions.ContainsKey(e.Id)) {
                    PerformTransaction.Invoke(sender,_transactionInfo[e.Id]);
                    _facpServer.TransactionChanged(_transactionInfo[e.Id].Type, e.Id, TransactionState.Committed);
                    e.Response.Result = _transactionInfo[e.Id].Result;
                    _transactions.Remove(e.Id);
                    _transactionInfo.Remove(e.Id);
                }
                else {
                    e.Response.Result = TransactionResult.UnknownTransaction;
                }
            }
        }
        /// <summary>
        /// The buffered data elements are discarded without ever reaching PerformTransaction.
        /// </summary>
        private void ServerRollbackTransaction(object sender, RollbackTransactionEventArgs e) {
            lock (_transactions) {
                if (_transactions.ContainsKey(e.Id)) {
                    _transactions.Remove(e.Id);
                    _transactionInfo.Remove(e.Id);
                }
                else {
                    e.Response.Result = TransactionResult.UnknownTransaction;
                }
            }
        }
        /// <summary>
        /// A TransactionId of 0 is not handled here, so the response is left untouched for those
        /// writes.
        /// </summary>
        private void ServerSetDataElements(object sender, SetDataElementsEventArgs e) {
            lock (_transactions) {
                if (e.TransactionId != 0) {
                    DataStorageResult result;
                    if (_transactions.ContainsKey(e.TransactionId)) {
                        result = DataStorageResult.Success;
                        _transactionInfo[e.TransactionId].AddDataElements(e.Values);
                    }
                    else {
                        result = DataStorageResult.UnknownTransaction;
                    }
                    // Every value gets the same result: for a known id with three values, three
                    // Success entries each carrying its own address; for an unknown id, three
                    // UnknownTransaction entries.
                    e.Response.Values = new List<DataStorageResponse>(e.Values.Count);
                    foreach (var value in e.Values) {
                        e.Response.Values.Add(new DataStorageResponse(result, value.Address));
                    }
                }
            }
        }
    }
}
