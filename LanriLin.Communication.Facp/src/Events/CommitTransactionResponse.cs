/*
 * Holds the outcome a commit handler sets; Result keeps its enum default until a handler assigns
 * it.
 */
using LanriLin.Communication.Facp.Messages;

namespace LanriLin.Communication.Facp.Events
{
    public class CommitTransactionResponse
    {
        private TransactionResult _result;

        internal CommitTransactionResponse()
        {
        }

        public TransactionResult Result { get => _result; set => _result = value; }
    }
}
