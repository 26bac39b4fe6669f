/*
 * Records a subscription to a range of addresses, together with its recursive flag and change
 * callback. The two ends are stored in a normalized order, so a later request matches no matter
 * which end the caller passes first.
 */
namespace LanriLin.Communication.Facp
{
    internal class ClientSubscriptionItemRange
    {
        // Privates
        private IDataElementAddress _startAddress;
        private IDataElementAddress _endAddress;
        private bool _recursive;
        private DataElementChangeCallback _callback;

        // Constructor
        public ClientSubscriptionItemRange(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive, DataElementChangeCallback callback)
        {
            // OrderRange puts into _startAddress the end whose index is lower at the first part
            // where the indexes differ; for example, (A<5>, A<2>) is stored as (A<2>, A<5>).
            DataElementRange.OrderRange(startAddress, endAddress, out _startAddress, out _endAddress);
            _recursive = recursive;
            _callback = callback;
        }

        // Public Methods
        public bool AreEqual(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive, DataElementChangeCallback callback)
        {
            bool areEqual = _callback == callback && _recursive == recursive;
            if(areEqual)
            {
                IDataElementAddress ordered_startAddress;
                IDataElementAddress ordered_endAddress;
                // The incoming ends are put in order the same way, then compared with the first
                // part's index included.
                DataElementRange.OrderRange(startAddress, endAddress, out ordered_startAddress, out ordered_endAddress);
                areEqual = DataElementAddress.AreEqual(ordered_startAddress, _startAddress, true) && DataElementAddress.AreEqual(ordered_endAddress, _endAddress, true);
            }
            return areEqual;
        }

        // Properties
        public IDataElementAddress StartAddress { get { return _startAddress; } }
        public IDataElementAddress EndAddress { get { return _endAddress; } }
        public bool Recursive { get { return _recursive; } }
        public DataElementChangeCallback Callback { get { return _callback; } }
    }
}
