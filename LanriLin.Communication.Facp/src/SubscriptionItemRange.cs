namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Subscription item
	/// </summary>
	internal class SubscriptionItemRange
	{
		IDataElementAddress _startAddress = null;
		IDataElementAddress _endAddress = null;
		bool _recursive = false;
		DataElementChangeCallback _callback = null;

		public SubscriptionItemRange(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive, DataElementChangeCallback callback)
		{
			// Stored in OrderRange order, so a range given end-first matches the same range given
			// start-first.
			DataElementRange.OrderRange(startAddress, endAddress, out _startAddress, out _endAddress);
			_recursive = recursive;
			_callback = callback;
		}

		public bool AreEqual(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive, DataElementChangeCallback callback)
		{
			// The cheap checks run first, so ordering and address comparison only happen when
			// callback and flag already match.
			bool areEqual = _callback == callback && _recursive == recursive;

			if (areEqual)
			{
				// The candidate is ordered the same way as the stored ends before the two are
				// compared.
				DataElementRange.OrderRange(startAddress, endAddress, out var filterStartAddress, out var filterEndAddress);
				areEqual = DataElementAddress.AreEqual(filterStartAddress, _startAddress, true) && DataElementAddress.AreEqual(filterEndAddress, _endAddress, true);
			}

			return areEqual;
		}

		/// <summary>
		/// Start address of monitored range
		/// </summary>
		public IDataElementAddress StartAddress { get { return _startAddress; } }

		/// <summary>
		/// End address of monitored range
		/// </summary>
		public IDataElementAddress EndAddress { get { return _endAddress; } }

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
