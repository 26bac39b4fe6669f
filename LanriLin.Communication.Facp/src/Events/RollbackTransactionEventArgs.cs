/*
 * Carries the id of the transaction to roll back, plus one Response object, created with the args,
 * in which handlers record the result.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class RollbackTransactionEventArgs : EventArgs
    {
        private readonly UInt32 _id;
        private readonly RollbackTransactionResponse _response = new RollbackTransactionResponse();

        internal RollbackTransactionEventArgs(UInt32 id)
        {
            _id = id;
        }

        public UInt32 Id { get => _id; }
        public RollbackTransactionResponse Response { get => _response; }
    }
}
