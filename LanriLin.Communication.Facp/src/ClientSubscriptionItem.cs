/*
 * Records one client subscription: an address, a recursive flag and a change callback, all kept as
 * given. It also tests whether a new request matches that subscription.
 */
namespace LanriLin.Communication.Facp
{
    internal class ClientSubscriptionItem
    {
        // Privates
        private IDataElementAddress _address;
        private bool _recursive;
        private DataElementChangeCallback _callback;

        // Constructor
        public ClientSubscriptionItem(IDataElementAddress address, bool recursive, DataElementChangeCallback callback)
        {
            _address = address;
            _recursive = recursive;
            _callback = callback;
        }

        // Public Methods
        public bool AreEqual(IDataElementAddress address, bool recursive, DataElementChangeCallback callback)
        {
            // Callbacks are compared by delegate equality. The address check needs equal part
            // counts and ignores the index of the first part, so two addresses that differ only
            // there still match.
            return _callback == callback && _recursive == recursive && DataElementAddress.AreEqual(address, _address);
        }

        // Properties
        public IDataElementAddress Address { get { return _address; } }
        public bool Recursive { get { return _recursive; } }
        public DataElementChangeCallback Callback { get { return _callback; } }
    }
}
