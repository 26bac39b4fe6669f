/*
 * Keeps a list of clock entries in step with a panel counter that says how many clocks are
 * configured, and subscribes those entries' address ranges for updates. Subscribe listens only to
 * CounterAddress. Each counter value resizes ClocksDataItems through UpdateDataItems, which then
 * resubscribes the description, relay-assigned and (on CT3) status ranges. One Callback serves the
 * counter and every range. Range updates go to each item's TryUpdate, and the list is re-sorted
 * once the last element of a batch arrives. Subclasses supply the concrete items through
 * CreateDataItem and set the range addresses.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.Clocks {

	public abstract class ClocksOverviewDataBase : BaseModel, INotifyCollectionChanged {

		#region - Variables - 

		private ObservableCollection<ClockOverviewDataItemBase> _clocksEntries;
        private int _numberOfClocks;
		/// <summary>
		/// Set before the range subscriptions are attempted, so UnsubscribeRanges still tears down
		/// a partly completed subscription; UnsubscribeRanges does nothing while this is false.
		/// </summary>
		private bool _rangesSubscribed;

		#endregion

		#region - Events - 

		public delegate void ClockDataChangedEvent(object sender, EventArgs e);
		public event ClockDataChangedEvent ClockDataChanged;

		#endregion

		#region - Properties - 

		// CT2 addresses.
		protected DataElementAddress NbrOfThisClockAddress { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataItemBaseAddress"></param>
		public ClocksOverviewDataBase(DataElementAddress dataItemBaseAddress) {
			DataItemBaseAddress = dataItemBaseAddress;
			ClocksDataItems = new ObservableCollection<ClockOverviewDataItemBase>();
		}

		protected IDataElementAddress DescriptionStartAddress { get; set; }
		protected IDataElementAddress StatusStartAddress { get; set; }
		protected IDataElementAddress RelayAssignedStartAddress { get; set; }
		protected IDataElementAddress DescriptionEndAddress { get; set; }
		protected IDataElementAddress StatusEndAddress { get; set; }
		protected IDataElementAddress RelayAssignedEndAddress { get; set; }

		public string Title { get; protected set; }
		/// <summary>
		/// Template address for a clock item: UpdateDataItems copies it and overwrites the index of
		/// its last segment with the clock's position.
		/// </summary>
		public DataElementAddress DataItemBaseAddress { get; }
		// CT3 addresses.
		public DataElementAddress CounterAddress { get; set; } // The address to read the number of configured clocks from.

		/// <summary>
		/// The number of configured clocks.
		/// </summary>
		public int NumberOfClocks {
			get {
				return _numberOfClocks;
			}
			private set {
				if (value != _numberOfClocks) {
					_numberOfClocks = value;
					OnPropertyChanged(nameof(NumberOfClocks));
				}
			}
		}
		/// <summary>
		/// The clock data items.
		/// </summary>
		public ObservableCollection<ClockOverviewDataItemBase> ClocksDataItems {
			get {
				return _clocksEntries;
			}
			private set {
				if (!Equals(value, _clocksEntries)) {
					_clocksEntries = value;
					OnPropertyChanged(nameof(ClocksDataItems));
				}
			}
		}

		#endregion

		#region - Methods - 

		/// <summary>
		/// Creates one clocks data item.
		/// </summary>
		protected abstract ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2);

		protected virtual void OnClockDataChanged(EventArgs e) {
			ClockDataChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Subscribes to the number of clocks counter address.
		/// </summary>
		public override async Task Subscribe() {
			try {
				await App.CommunicationManager.Subscribe(CounterAddress, Callback);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Unsubscribes from the number of clocks counter address.
		/// </summary>
		public override async Task Unsubscribe() {
			try {
				await App.CommunicationManager.Unsubscribe(CounterAddress, Callback);
				await UnsubscribeRanges();
			} catch (Exception) {
			} finally {
				// Runs in the finally block, so item status and colours are reset even when an
				// unsubscribe call throws.
				foreach (ClockOverviewDataItemBase item in ClocksDataItems) {
					item.Status = false;
					item.ActiveColor = Color.Transparent;
					item.ActiveColor = Color.Default;
					item.ActiveTextColor = Color.Default;
				}
			}
		}

		/// <summary>
		/// Subscribes to any address ranges.
		/// </summary>
		public virtual async Task SubscribeRanges() {
			try {
                _rangesSubscribed = true;
                // The status range is only subscribed on CT3, but UnsubscribeRanges unsubscribes
                // it unconditionally.
                if(IsCT3) await App.CommunicationManager.Subscribe(new DataElementRange(StatusStartAddress, StatusEndAddress), Callback);
				await App.CommunicationManager.Subscribe(new DataElementRange(RelayAssignedStartAddress, RelayAssignedEndAddress), Callback);
                await App.CommunicationManager.Subscribe(new DataElementRange(DescriptionStartAddress, DescriptionEndAddress), Callback);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Unsubscribes from any address ranges.
		/// </summary>
		public virtual async Task UnsubscribeRanges() {
			if (_rangesSubscribed) {
				try {
					// Cleared before the calls, so a failed unsubscribe is not retried on the next
					// call.
					_rangesSubscribed = false;
					await App.CommunicationManager.Unsubscribe(new DataElementRange(DescriptionStartAddress, DescriptionEndAddress), Callback);
					await App.CommunicationManager.Unsubscribe(new DataElementRange(StatusStartAddress, StatusEndAddress), Callback);
					await App.CommunicationManager.Unsubscribe(new DataElementRange(RelayAssignedStartAddress, RelayAssignedEndAddress), Callback);
				} catch (Exception) {
				}
			}
		}

		/// <summary>
		/// Resubscribes to any address ranges.
		/// </summary>
		public async Task ResubscribeRanges() {
			// Unsubscribing first keeps the same Callback from being registered twice for a range
			// when the item count changes.
			await UnsubscribeRanges();
			await SubscribeRanges();
		}

		/// <summary>
		/// Single handler for the counter address and all subscribed ranges; the element's address
		/// decides which path runs. Being async void, any exception escaping here is caught below
		/// and turned into a ClockDataChanged notification.
		/// </summary>
		protected override async void Callback(IDataElement dataElement, bool first, bool last) {
			try {
				if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress, false)) {
					// Counter update. 
                    NumberOfClocks = (int)BitConverter.ToUInt32(dataElement.Value, 0);
					// A counter of 0 skips UpdateDataItems, so existing items and range
					// subscriptions stay as they were. The same happens for a raw value above
					// int.MaxValue, which the cast turns negative.
					if (NumberOfClocks > 0) {
						// This calls resubscribe ranges.
						await UpdateDataItems(NumberOfClocks);
					} else {
						ClockDataHasChanged();
					}
				} else {
					// Data item update.
					foreach (ClockOverviewDataItemBase item in ClocksDataItems) {
						// Every item sees every element; TryUpdate is expected to ignore addresses
						// that are not its own.
						item.TryUpdate(dataElement, first, last);
					}

                    // wait until the last one to sort, else causes problems with thread calls
                    if (last) {
                        // Sort swaps in a new collection instance, so bindings must follow the
                        // ClocksDataItems property change rather than hold the old collection.
                        Sort();
                    }
				}
			} catch {
				ClockDataHasChanged();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public void ClockDataHasChanged() {
			OnClockDataChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Issue why when subscribing or re-subscribing to clocks
		/// Cause by dataitem being added and removed in mass, now does it slower but with less collisions
		/// </summary>
		/// <param name="numberOfClocks"></param>
		public async Task UpdateDataItems(int numberOfClocks) {
			int currentNumber = ClocksDataItems.Count;
			// Example: with 5 items and a counter of 3, indexes 4 and 3 are removed from the end,
			// leaving items 0 to 2.
			if (currentNumber > numberOfClocks) {
				// Delete surplus data items.
				for (int i = currentNumber - 1; i >= numberOfClocks; --i) {
					ClockOverviewDataItemBase dataItem = ClocksDataItems[i];
					ClocksDataItems.Remove(dataItem);
				}
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            } else if (currentNumber < numberOfClocks) {
				// Create additional data items.
				for (int i = currentNumber; i < numberOfClocks; ++i) {
					// Example: with 3 items and a counter of 5, this loop creates two copies of
					// the base address whose last segment index is 3 and 4.
					IDataElementAddress address = new DataElementAddress(DataItemBaseAddress);
					address[address.Count - 1].Index = (ushort)i;
					ClockOverviewDataItemBase dataItem = CreateDataItem(address, IsCT2);
					ClocksDataItems.Add(dataItem);
				}
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }

            foreach (ClockOverviewDataItemBase item in ClocksDataItems) {
				// Reapplied to existing items as well as new ones, so all items follow the current
				// panel type.
				item.IsCT2 = IsCT2;
			}

			// Runs even when the count did not change, so every counter update re-registers the
			// ranges.
			await ResubscribeRanges();
		}

        private void Sort() {
            // Orders by each item's Index; OrderBy is stable, so items with equal Index keep their
            // current relative order.
            List<ClockOverviewDataItemBase> sortedList = ClocksDataItems.OrderBy(dataItem => dataItem.Index).ToList();
            ClocksDataItems = new ObservableCollection<ClockOverviewDataItemBase>(sortedList);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Raised here only as Reset after a resize or sort, never with per-item add or remove
        /// details.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            CollectionChanged?.Invoke(this, e);
        }


        #endregion
    }

}
