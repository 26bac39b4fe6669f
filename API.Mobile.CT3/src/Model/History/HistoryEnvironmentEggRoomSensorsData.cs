using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;
using API.Mobile.CT3.Resx;
using System.Collections.Specialized;
using static Valroza.CT3.UI.Application.Model.Addresses.Domain;
using System.Collections.ObjectModel;
using System.Linq;

namespace API.Mobile.CT3.Model.History
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	/// <summary>
	/// History environment data.
	/// </summary>
	public class HistoryEnvironmentEggRoomSensorsData : BaseModel, INotifyCollectionChanged
	{
		/// <summary>
		/// The counter address.
		/// </summary>
		private IDataElementAddress CounterAddress => EggRoomSensor_History.NumberOf;

		/// <summary>
		/// Creates a new instance of the <see cref="HistoryEnvironmentEggRoomSensorsData"/> class.
		/// </summary>
		public HistoryEnvironmentEggRoomSensorsData()
		{
			HistoryDataItems = new List<HistoryEnvironmentTempSensorDataItem>();

			_sorter = new HistorySorter(EggRoomSensor_History.NextEntry);
			SortedDataItems = new List<HistoryEnvironmentTempSensorDataItem>();
			TodaysValues = new HistoryEnvironmentTempSensorDataItem(TodaysDataElementsBaseAddress, true);

			_dayNumberDataElement = new DataElementAddress(EggRoomSensor_History.HistoryEntry.Age);
			_dayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(_dayNumberDataElement, 2);

			_minTempDataElement = new DataElementAddress(EggRoomSensor_History.HistoryEntry.MinTemp);
			_minTempEndAddress = DataElementAddress.CreateRangeEndAddress(_minTempDataElement, 2);

			_minTimeDataElement = new DataElementAddress(EggRoomSensor_History.HistoryEntry.MinTime);
			_minTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_minTimeDataElement, 2);

			_maxTempDataElement = new DataElementAddress(EggRoomSensor_History.HistoryEntry.MaxTemp);
			_maxTempEndAddress = DataElementAddress.CreateRangeEndAddress(_maxTempDataElement, 2);

			_maxTimeDataElement = new DataElementAddress(EggRoomSensor_History.HistoryEntry.MaxTime);
			_maxTimeEndAddress = DataElementAddress.CreateRangeEndAddress(_maxTimeDataElement, 2);

			_todaysValuesAddress = new DataElementAddress(EggRoomSensor_History.TodaysValues.Root);

			// Callback tells these two addresses apart: the sensor count and the history entry
			// counter.
			_subscriptionAddresses = new List<IDataElementAddress>
			{
				House.FactoryEggRoomTemp.NumberOf,
				CounterAddress,
			};

			_ranges = new List<IDataElementRange>
			{
				new DataElementRange(_dayNumberDataElement, _dayNumberEndAddress),
				new DataElementRange(_minTempDataElement, _minTempEndAddress),
				new DataElementRange(_minTimeDataElement, _minTimeEndAddress),
				new DataElementRange(_maxTempDataElement, _maxTempEndAddress),
				new DataElementRange(_maxTimeDataElement, _maxTimeEndAddress),
			};
		}

		public string DayResourceText => AppResources.History_Environment_ModeTemperature_DayText;
		public string TimeResourceText => AppResources.History_Environment_ModeTemperature_TimeText;
		public string TempResourceText => AppResources.History_Environment_ModeTemperature_TempText;

		/// <summary>
		/// The todays data address.
		/// </summary>
		IDataElementAddress TodaysDataElementsBaseAddress => EggRoomSensor_History.TodaysValues.Root;

		/// <summary>
		/// The item base address.
		/// </summary>
		IDataElementAddress ItemBaseAddress => EggRoomSensor_History.HistoryEntry.Root;

		/// <summary>
		/// Gets or sets the selected history environment item.
		/// </summary>
		/// <value>The selected history environment item.</value>
		public HistoryEnvironmentListViewItem SelectedHistoryEnvironmentItem { get; set; }

		/// <summary>
		/// Gets the number of temp sensors in the house.
		/// </summary>
		public int NumberOfTempSensors { get; private set; }

		/// <summary>
		/// Gets the todays values.
		/// </summary>
		private HistoryEnvironmentTempSensorDataItem TodaysValues { get; }

        /// <summary>
        /// _pickerList Is backing field for <see cref="PickerList"/>
        /// </summary>
        public ObservableCollection<string> _pickerList;

        /// <summary>
        /// Gets or sets the sensor list pickerview items.
        /// </summary>
        public ObservableCollection<string> PickerList
        {
            get => _pickerList;

            set
            {
                if (_pickerList != value)
                {
                    _pickerList = value;
                    OnPropertyChanged(nameof(PickerList));
                }
            }
        }

        /// <summary>
        /// Gets the history data items.
        /// </summary>
        private List<HistoryEnvironmentTempSensorDataItem> HistoryDataItems { get; }

        /// <summary>
        /// _sortedDataItems Is backing field for <see cref="SortedDataItems"/>
        /// </summary>
        private List<HistoryEnvironmentTempSensorDataItem> _sortedDataItems;

		/// <summary>
		/// Gets or sets the sorted data items.
		/// </summary>
		public List<HistoryEnvironmentTempSensorDataItem> SortedDataItems
		{
			get => _sortedDataItems;
			set
			{
				if (_sortedDataItems != value)
				{
					_sortedDataItems = value;
					OnPropertyChanged();
				}
			}
		}

        /// <summary>
        /// _sensorIndex Is backing field for <see cref="SensorIndex"/>
        /// </summary>
        private int _sensorIndex;

        /// <summary>
        /// Gets or sets the index of the sensor.
        /// </summary>
        public int SensorIndex
		{
			get => _sensorIndex;

			set
			{
				// This setter only stores the value and does not resubscribe. ChangeSensorIndex is
				// what moves the subscriptions to another sensor.
				if (_sensorIndex == value)
				{
					return;
				}

				_sensorIndex = value;
			}
		}

		/// <summary>
		/// The days address.
		/// </summary>
		private readonly IDataElementAddress _dayNumberDataElement;

		/// <summary>
		/// The days address end.
		/// </summary>
		private readonly IDataElementAddress _dayNumberEndAddress;

		/// <summary>
		/// The min temp address.
		/// </summary>
		private readonly IDataElementAddress _minTempDataElement;

		/// <summary>
		/// The min temp end address.
		/// </summary>
		private readonly IDataElementAddress _minTempEndAddress;

		/// <summary>
		/// The min time address.
		/// </summary>
		private readonly IDataElementAddress _minTimeDataElement;

		/// <summary>
		/// The min time end address.
		/// </summary>
		private readonly IDataElementAddress _minTimeEndAddress;

		/// <summary>
		/// The max temp address.
		/// </summary>
		private readonly IDataElementAddress _maxTempDataElement;

		/// <summary>
		/// The max temp end address.
		/// </summary>
		private readonly IDataElementAddress _maxTempEndAddress;

		/// <summary>
		/// The max time address.
		/// </summary>
		private readonly IDataElementAddress _maxTimeDataElement;

		/// <summary>
		/// The max time address end.
		/// </summary>
		private readonly IDataElementAddress _maxTimeEndAddress;

		/// <summary>
		/// The todays values address.
		/// </summary>
		private readonly IDataElementAddress _todaysValuesAddress;

		/// <summary>
		/// The subscription addresses.
		/// </summary>
		private readonly List<IDataElementAddress> _subscriptionAddresses;

		/// <summary>
		/// The ranges.
		/// </summary>
		private readonly List<IDataElementRange> _ranges;

		/// <summary>
		/// The sorter.
		/// </summary>
		private HistorySorter _sorter;

		/// <summary>
		/// The subscribed flag.
		/// </summary>
		private bool _subscribed;

		/// <summary>
		/// Creates a history data item.
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="baseAddress">Base address.</param>
		private HistoryEnvironmentTempSensorDataItem CreateItem(IDataElementAddress baseAddress)
		{
			return new HistoryEnvironmentTempSensorDataItem(baseAddress, false) { SensorIndex = (ushort)_sensorIndex };
		}

		/// <summary>
		/// Changes the index of the sensor.
		/// </summary>
		/// <returns>The task.</returns>
		/// <param name="newIndex">New index.</param>
		public async Task ChangeSensorIndex(int newIndex)
		{
			// Asking for the sensor already shown skips the unsubscribe and subscribe round trip.
			if (_sensorIndex == newIndex)
			{
				return;
			}

			// The order matters. Unsubscribing first releases the ranges still set to the old
			// sensor. _sensorIndex is then set before Subscribe, because SubscribeRanges reads it
			// to rewrite the addresses.
			await Unsubscribe();

			// The casts to ushort are unchecked, so newIndex must lie in 0 to 65535. For example,
			// -1 would become 65535.
			TodaysValues.SensorIndex = (ushort)newIndex;

			foreach (var item in HistoryDataItems)
			{
				item.SensorIndex = (ushort)newIndex;
			}

			_sensorIndex = newIndex;

			await Subscribe();
		}

		/// <summary>
		/// Subscribe this instance.
		/// </summary>
		public override async Task Subscribe()
		{
			try
			{
				await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

				if (IsCT3)
				{
					// ConfigureAwait(false) lets the rest of this method continue on a thread
					// other than the caller's.
					await TodaysValues.Subscribe().ConfigureAwait(false);
					await _sorter.SubscribeIndex();
				}
				else
				{
					var count = HistoryDataItems.Count;
					// Controllers other than CT3 always get a fixed list of 14 history entries
					// rather than following the history counter.
					var newCount = 14;

					if (count > newCount)
					{
						// Items are removed from the end backwards, so the entry at index i stays
						// the entry built for history index i. Each item is disposed only after it
						// leaves the list.
						for (var i = count - 1; i >= newCount; i--)
						{
							var item = HistoryDataItems[i];

							HistoryDataItems.Remove(item);

							item.Dispose();
						}

						SortItems();
						OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

					}
					else if (count < newCount)
					{
						for (var i = count; i < newCount; i++)
						{
							// This copies the base address and sets its last segment to the entry
							// number. For example, i = 3 addresses history entry 3.
							var counterAddress = new DataElementAddress(ItemBaseAddress);
							counterAddress[counterAddress.Count - 1].Index = (ushort)i;

							var item = CreateItem(counterAddress);

							HistoryDataItems.Add(item);
						}

						SortItems();
					}
				}

				await SubscribeRanges();

				_subscribed = true;
			}
			catch (System.Exception ex)
			{
				System.Diagnostics.Debug.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Subscribes the ranges.
		/// </summary>
		/// <returns>The ranges.</returns>
		public async Task SubscribeRanges()
		{
			foreach (var item in _ranges)
			{
				// Segment 1 of each range address selects the sensor. For example, with sensor 2
				// both the start and end addresses get index 2 there before the ranges are
				// subscribed.
				item.StartAddress[1].Index = (ushort)_sensorIndex;
				item.EndAddress[1].Index = (ushort)_sensorIndex;
			}

			await App.CommunicationManager.Subscribe(_ranges, Callback);
		}

		/// <summary>
		/// Unsubscribe this instance.
		/// </summary>
		public override async Task Unsubscribe()
		{
			try
			{
				// Nothing is released unless Subscribe completed. A Subscribe that throws before
				// its end leaves the flag false.
				if (!_subscribed)
				{
					return;
				}

				await App.CommunicationManager.Unsubscribe(_ranges, Callback);

				await _sorter.UnsubscribeIndex();

				await TodaysValues.Unsubscribe().ConfigureAwait(false);

				await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);

				_subscribed = false;
			}
			catch (System.Exception)
			{
				// The flag is cleared even on failure, so a later call does not try to unsubscribe
				// again.
				_subscribed = false;
			}
		}

		/// <summary>
		/// Raises the counter changed event.
		/// </summary>
		/// <param name="dataElement">Data element.</param>
		internal void OnCounterChanged(IDataElement dataElement)
		{
			var currentCount = HistoryDataItems.Count;
			// The history counter is read from the first four bytes of the value. Items are then
			// added or removed until the count matches.
			var newCount = BitConverter.ToInt32(dataElement.Value, 0);

			if (currentCount > newCount)
			{
				for (var i = currentCount - 1; i >= newCount; i--)
				{
					var item = HistoryDataItems[i];

					HistoryDataItems.Remove(item);

					item.Dispose();
				}

				SortItems();
			}
			else if (currentCount < newCount)
			{
				for (var i = currentCount; i < newCount; i++)
				{
					var counterAddress = new DataElementAddress(ItemBaseAddress);
					counterAddress[counterAddress.Count - 1].Index = (ushort)i;

					var item = CreateItem(counterAddress);

					HistoryDataItems.Add(item);
				}

				SortItems();
			}
			if (IsCT3)
			{
				// The sorter needs a List<IHistoryItem>, so the items are copied into a new list
				// of that type.
				var items = new List<IHistoryItem>(HistoryDataItems.Count);

				foreach (var item in HistoryDataItems)
				{
					items.Add(item);
				}

				_sorter.HistoryList = items;
			}
		}

		/// <summary>
		/// Called when the program type has been updated (received or timed out).
		/// </summary>
		protected override void OnProgramTypeUpdated(bool programTypeChanged)
		{
			if (IsBreeder && IsCT3 && App.HouseData.ApplRevisionNr <= 3745)
			{
				OnHouseDataChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Callback for the specified dataElement.
		/// </summary>
		/// <param name="dataElement">Data element.</param>
		/// <param name="first">If set to <c>true</c> first.</param>
		/// <param name="last">If set to <c>true</c> last.</param>
		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			try
			{
				// Elements with a null or empty value, or that fail the house addressing check,
				// are skipped. Sorting below still runs when such an element is the last of a
				// batch.
				if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
				{
					var address = dataElement.Address;

					if (DataElementAddress.AreEqual(address, House.FactoryEggRoomTemp.NumberOf, false))
					{
						// The sensor count is read as unsigned and cast to int. Values above
						// int.MaxValue become negative.
						NumberOfTempSensors = (int)BitConverter.ToUInt32(dataElement.Value, 0);
					}
					else if (DataElementAddress.AreEqual(address, CounterAddress, false))
					{
						OnCounterChanged(dataElement);
					}

					// Counter handling runs first, so items created for a larger count are offered
					// this same element too.
					foreach (var item in HistoryDataItems)
					{
						item.TryUpdate(dataElement, first, last);
					}
				}

				// The list is re-sorted once per batch, on the last element, rather than after
				// every element.
				if (last)
				{
					SortItems();
				}
			}
			catch (System.Exception)
			{
			}
		}

		/// <summary>
		/// Sorts the items.
		/// </summary>
		public void SortItems()
		{
			try
			{
				List<HistoryEnvironmentTempSensorDataItem> items;

				if (IsCT3)
				{
					// CT3 sorts a copy. HistoryDataItems keeps entry-index order, which the add
					// and remove code relies on. Today's values always go first.
					items = new List<HistoryEnvironmentTempSensorDataItem>(HistoryDataItems);

					items.Sort();

					items.Insert(0, TodaysValues);
				}
				else if (IsCT2)
				{
					// CT2 shows the entries in entry-index order. Any other controller type shows
					// an empty list.
					items = HistoryDataItems;
				}
				else
				{
					items = new List<HistoryEnvironmentTempSensorDataItem>();
				}

				// A new list instance is always assigned, so the reference check in the setter
				// raises PropertyChanged on every sort.
				SortedDataItems = new List<HistoryEnvironmentTempSensorDataItem>(items);

				// Reset is used because the whole list has been replaced, not changed item by
				// item.
				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			}
			catch (System.Exception)
			{
			}
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(this, e);
		}
	}
}
