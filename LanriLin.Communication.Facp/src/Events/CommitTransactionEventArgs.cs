/*
 * Carries the id of the transaction to commit, plus one Response object created with the args, in
 * which handlers record the commit result.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class CommitTransactionEventArgs : EventArgs
    {
        private readonly UInt32 _id;
        private readonly CommitTransactionResponse _response = new CommitTransactionResponse();

        internal CommitTransactionEventArgs(UInt32 id)
        {
            _id = id;
        }

        public UInt32 Id { get => _id; }
        public CommitTransactionResponse Response { get => _response; }
    }
}
