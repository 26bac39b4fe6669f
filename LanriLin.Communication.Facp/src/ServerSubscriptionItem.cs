using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using LanriLin.Communication.Facp.Events;

namespace LanriLin.Communication.Facp
{
	/// <summary>
	/// Subscription item
	/// </summary>
	internal class ServerSubscriptionItem : IDisposable
	{
		private readonly IDataElementAddress _address = null;
		private readonly bool _recursive = false;
		private System.Threading.Timer _subscriptionTimer = null;
		private uint _interval = 0;
		private List<IFacpServerClient> _clients = new List<IFacpServerClient>();

		public ServerSubscriptionItem(IDataElementAddress address, bool recursive, uint interval)
		{
			_address = address;
			_recursive = recursive;
			_interval = interval;
			// The timer is created stopped (due time Infinite) and only fires once Start is
			// called. The address travels as timer state, and the period is in milliseconds.
			_subscriptionTimer = new System.Threading.Timer(new TimerCallback(SubscriptionTimerCallback), address, Timeout.Infinite, (int)interval);
		}

		public bool AreEqual(IDataElementAddress address, bool recursive)
		{
			// Clients are not part of the match. The same address with a different recursion flag
			// is a separate item.
			return _recursive == recursive && DataElementAddress.AreEqual(address, _address, false);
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
		/// Client subscribed to this address
		/// </summary>
		public ICollection<IFacpServerClient> Clients { get { return _clients; } }

		/// <summary>
		/// Returns whether this subscription item has any clients
		/// </summary>
		public bool HasClients { get { return _clients.Count > 0; } }

		/// <summary>
		/// Event sent when checking subscription items for data update
		/// </summary>
		public event EventHandler<SubscribeEventArgs> GetSubscriptionItemData;

		/// <summary>
		/// Starts the timer
		/// </summary>
		public void Start()
		{
			// A due time of 0 runs the first poll at once, then repeats every _interval ms.
			// Calling Start again restarts that schedule.
			_subscriptionTimer.Change(0, (int)_interval);
		}

		private void SubscriptionTimerCallback(object state)
		{
			// Runs on a thread pool thread, and ticks can overlap if a handler takes longer than
			// the interval.
			var addr = state as IDataElementAddress;
			var addrs = new List<IDataElementAddress>();
			addrs.Add(addr);
			// Each tick builds a new one-address args object, so handlers may keep it.
			var e = new SubscribeEventArgs(_interval, addrs);
			if (GetSubscriptionItemData != null)
			{
				GetSubscriptionItemData(this, e);
			}
		}

		/// <summary>
		/// Disposes this subscription item
		/// </summary>
		public void Dispose()
		{
			// Stops the timer only. The client list and event handlers stay as they are.
			if (_subscriptionTimer != null)
			{
				_subscriptionTimer.Dispose();
			}
		}
	}
}
