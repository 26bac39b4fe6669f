namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Subscription item
	/// </summary>
	internal class SubscriptionItem
	{
		IDataElementAddress _address = null;
		bool _recursive = false;
		DataElementChangeCallback _callback = null;

		public SubscriptionItem(IDataElementAddress address, bool recursive, DataElementChangeCallback callback)
		{
			_address = address;
			_recursive = recursive;
			_callback = callback;
		}

		public bool AreEqual(IDataElementAddress address, bool recursive, DataElementChangeCallback callback)
		{
			// Requires the same delegate (same target and method), the same recursion flag and an
			// address match. The same address with another callback is a separate item.
			return _callback == callback && _recursive == recursive && DataElementAddress.AreEqual(address, _address, true);
		}

		/// <summary>
		/// Address associated with subscription
		/// </summary>
		public IDataElementAddress Address { get { return _address; } }

		/// <summary>
		/// Whether subscription is recursive
		/// </summary>
		public bool Recursive { get { return _recursive; } }

		/// <summary>
		/// Callback method for responding to subscription
		/// </summary>
		public DataElementChangeCallback Callback { get { return _callback; } }
	}
}
