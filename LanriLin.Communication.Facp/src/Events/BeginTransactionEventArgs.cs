/*
 * Carries a begin-transaction request's type and id, both fixed at construction, to the event
 * handlers. Handlers report their outcome by setting Result on the single Response object these
 * args create.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class BeginTransactionEventArgs : EventArgs
    {
        private readonly UInt32 _type;
        private readonly UInt32 _id;
        private readonly BeginTransactionResponse _response = new BeginTransactionResponse();

        internal BeginTransactionEventArgs(UInt32 type, UInt32 id)
        {
            _type = type;
            _id = id;
        }

        public uint Type => _type;
        public uint Id => _id;

        /// <summary>
        /// The same instance is returned on every read, so writes made by one handler stay visible
        /// to the code that raised the event.
        /// </summary>
        public BeginTransactionResponse Response => _response;
    }
}
