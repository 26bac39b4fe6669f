namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// Manages the information for a subscription for transaction events.
    /// </summary>
    internal class TransactionSubscriptionItem
    {
        private uint _type;
        private TransactionCallback _callback;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">The transaction type, or zero to subscribe to all events.</param>
        /// <param name="callback">The callback to be invoked.</param>
        public TransactionSubscriptionItem(
            uint type,
            TransactionCallback callback)
        {
            // Neither value is checked, so a null callback is stored as is.
            _type = type;
            _callback = callback;
        }

        /// <summary>
        /// Checks if the two Subscription items are equal.
        /// </summary>
        /// <param name="type">The type to be compared with the internal type.</param>
        /// <param name="callback">The callback to be compared with the internal callback.</param>
        /// <returns>true if the items are equal.</returns>
        public bool AreEqual(
            uint type,
            TransactionCallback callback)
        {
            // Both type and callback must match. A zero type is matched only by another zero, not
            // by every type, so a lookup for a catch-all subscription must pass zero.
            return _callback == callback && _type == type;
        }

        /// <summary>
        /// The transaction type, or zero to subscribe to all events.
        /// </summary>
        public uint Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// The callback to be invoked.
        /// </summary>
        public TransactionCallback Callback
        {
            get
            {
                return _callback;
            }
        }
    }
}
