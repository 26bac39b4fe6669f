/*
 * Keeps the list of environment history entries for a house in step with what the controller
 * reports. Subscribe registers Callback for eight count addresses, and each value that arrives
 * sets a count or a presence flag. When a batch ends (last is true), UpdateListViewItems adds or
 * removes the optional entries according to those flags, the product variant and the application
 * revision. If anything changed, SortListView rebuilds ListViewItems in Index order and raises a
 * Reset CollectionChanged event. The mode-temperature and sensors entries are in the list from
 * construction and are never removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
	public class HistoryEnvironmentMainData : BaseModel, INotifyCollectionChanged
	{
		#region fields

		/// <summary>
		/// Each field holds one item created once in InitListViewItems. UpdateListViewItems adds
		/// and removes these same references, so Contains and Remove match them by reference.
		/// </summary>
		private HistoryEnvironmentListViewItem _modeTempListViewItem;
		private HistoryEnvironmentListViewItem _sensorsListViewItem;
		private HistoryEnvironmentListViewItem _auxSensorsListViewItem;
		private HistoryEnvironmentListViewItem _humidityHouseListViewItem;
		private HistoryEnvironmentListViewItem _runTimesHeatZonesListViewItem;
		private HistoryEnvironmentListViewItem _eggRoomSensorsListViewItem;
		private HistoryEnvironmentListViewItem _eggRoomHumidityListViewItem;
		private HistoryEnvironmentListViewItem _co2SensorListViewItem;
		private HistoryEnvironmentListViewItem _nh3SensorListViewItem;

		private readonly List<HistoryEnvironmentListViewItem> _possibleListViewItems;

		/// <summary>
		/// Presence flags written by Callback and read by UpdateListViewItems. Each starts false,
		/// so its entry stays hidden until a nonzero count arrives.
		/// </summary>
		private bool _auxSensorsListViewItemPresent;
		private bool _humidityHouseListViewItemPresent;
		private bool _eggRoomHumidityListViewItemPresent;
		private bool _runTimesHeatZonesListViewItemPresent;
		private bool _co2SensorListViewItemPresent;
		private bool _nh3SensorListViewItemPresent;

		/// <summary>
		/// The eight addresses passed to both Subscribe and Unsubscribe. Callback compares each
		/// incoming address against these same eight.
		/// </summary>
		private readonly List<IDataElementAddress> _subscriptionAddresses;

		#endregion

		#region EventHandlers

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion

		#region constructors

		public HistoryEnvironmentMainData()
		{
			// Must run before the lists below are built, because they read the item fields it
			// assigns; otherwise the lists would hold nulls.
			InitListViewItems();
			// Starts with only the two entries that need no controller data; UpdateListViewItems
			// adds the optional ones later.
			ListViewItems = new List<HistoryEnvironmentListViewItem>
			{
				_modeTempListViewItem,
				_sensorsListViewItem
			};
			_possibleListViewItems = new List<HistoryEnvironmentListViewItem>
			{
				_modeTempListViewItem,
				_sensorsListViewItem,
				_auxSensorsListViewItem,
				_humidityHouseListViewItem,
				_runTimesHeatZonesListViewItem,
				_eggRoomSensorsListViewItem,
				_eggRoomHumidityListViewItem,
				_co2SensorListViewItem,
				_nh3SensorListViewItem
			};
			_subscriptionAddresses = new List<IDataElementAddress>
			{
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHouseTemp.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAuxTemp.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryRH.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHeater.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggRoomTemp.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggRoomRH.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCO2.NumberOf,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryNH3Sensor.NumberOf
			};
		}

		#endregion

		#region properties

		/// <summary>
		/// Counts decoded in Callback; each stays 0 until its value arrives.
		/// </summary>
		public int NumberOfAuxSensors { get; private set; }
		public int NumberOfHeatZones { get; private set; }
		public int NumberOfTempSensors { get; private set; }
		public int NumberOfEggRoomSensors { get; private set; }

		/// <summary>
		/// SortListView replaces this with a new list, so a caller holding the previous reference
		/// won't see later changes and should reread the property on CollectionChanged.
		/// </summary>
		public List<HistoryEnvironmentListViewItem> ListViewItems { get; set; }

		#endregion

		#region methods

		public override async Task Subscribe()
		{
			try
			{
				// Registers only while the client reports a connection; otherwise nothing is
				// registered and no callbacks arrive.
				if (App.FACPClient?.IsConnected == true)
				{
					await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);
				}
			}
			catch (Exception)
			{
			}
		}

		public override async Task Unsubscribe()
		{
			try
			{
				if (App.FACPClient?.IsConnected == true)
				{
					// Passes the same address list and Callback that Subscribe registered.
					await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Decodes one data element per call, reading the first four bytes of Value as an unsigned
		/// 32-bit count. Elements arrive in batches, and last marks the end of a batch; the list is
		/// recomputed only then, so a batch of eight values causes one update instead of eight.
		/// </summary>
		protected override void Callback(IDataElement dataElement,
			bool first,
			bool last)
		{
			try
			{
				// Null or empty values, and elements for which CheckHouseAddressing returns false,
				// are skipped, but the finally block still runs. A value shorter than four bytes
				// makes BitConverter.ToUInt32 throw, and the catch discards the exception.
				if (dataElement.Value != null &&
				    dataElement.Value.Length != 0 &&
				    CheckHouseAddressing(dataElement))
				{
					var address = dataElement.Address;

					if (DataElementAddress.AreEqual
						(address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHouseTemp.NumberOf))
					{
						// The temperature and egg-room sensor counts are stored without a flag.
						// UpdateListViewItems tests the egg-room count directly, while the
						// temperature count does not affect the list.
						NumberOfTempSensors = (int) BitConverter.ToUInt32(dataElement.Value, 0);
					}
					else if (DataElementAddress.AreEqual
						(dataElement.Address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryAuxTemp.NumberOf))
					{
						NumberOfAuxSensors = (int) BitConverter.ToUInt32(dataElement.Value, 0);
						// For example, a value of 3 sets the count to 3 and the flag to true; a
						// later 0 clears the flag, and the next update removes the entry.
						_auxSensorsListViewItemPresent = NumberOfAuxSensors > 0;
					}
					else if (DataElementAddress.AreEqual
						(dataElement.Address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryRH.NumberOf))
					{
						// Only presence matters for this address and for the egg-room humidity,
						// CO2 and NH3 addresses below, so their counts are not kept.
						_humidityHouseListViewItemPresent = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
					}
					else if (DataElementAddress.AreEqual(dataElement.Address,
						Valroza.CT3.UI.Application.Model.Addresses.House.FactoryHeater.NumberOf))
					{
						NumberOfHeatZones = (int) BitConverter.ToUInt32(dataElement.Value, 0);
						_runTimesHeatZonesListViewItemPresent = NumberOfHeatZones > 0;
					}
					else if (DataElementAddress.AreEqual
						(address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggRoomTemp.NumberOf))
					{
						NumberOfEggRoomSensors = (int) BitConverter.ToUInt32(dataElement.Value, 0);
					}
					else if (DataElementAddress.AreEqual
						(address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryEggRoomRH.NumberOf))
					{
						_eggRoomHumidityListViewItemPresent = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
					}
					else if (DataElementAddress.AreEqual
						(address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryCO2.NumberOf))
					{
						_co2SensorListViewItemPresent = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
					}
					else if (DataElementAddress.AreEqual
						(address,
							Valroza.CT3.UI.Application.Model.Addresses.House.FactoryNH3Sensor.NumberOf))
					{
						_nh3SensorListViewItemPresent = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// This is in finally so the list is still updated when the last element is empty,
				// filtered out or fails to decode.
				if (last)
				{
					UpdateListViewItems();
				}
			}
		}

		/// <summary>
		/// Each Index fixes the entry's position after sorting, 0 through 8 in the order created
		/// here. Changing one reorders the displayed list.
		/// </summary>
		private void InitListViewItems()
		{
			_modeTempListViewItem = new HistoryEnvironmentListViewItem(0)
			{
				TitleResourceText = Resx.AppResources.History_Environment_ModeTemperature_TabName
			};

			_sensorsListViewItem = new HistoryEnvironmentListViewItem(1)
			{
				TitleResourceText = Resx.AppResources.History_Environment_Sensors_TabName
			};

			_auxSensorsListViewItem = new HistoryEnvironmentListViewItem(2)
			{
				TitleResourceText = Resx.AppResources.History_Environment_AuxSensors_TabName
			};

			_humidityHouseListViewItem = new HistoryEnvironmentListViewItem(3)
			{
				TitleResourceText = Resx.AppResources.History_Environment_HumidityHouse_TabName
			};

			_runTimesHeatZonesListViewItem = new HistoryEnvironmentListViewItem(4)
			{
				TitleResourceText = Resx.AppResources.History_Environment_HeatRunTimes_TabName
			};

			_eggRoomSensorsListViewItem = new HistoryEnvironmentListViewItem(5)
			{
				TitleResourceText = Resx.AppResources.History_Environment_EggRoomSensors_MenuName
			};

			_eggRoomHumidityListViewItem = new HistoryEnvironmentListViewItem(6)
			{
				TitleResourceText = Resx.AppResources.History_Environment_EggRoomRH_MenuName
			};

			_co2SensorListViewItem = new HistoryEnvironmentListViewItem(7)
			{
				TitleResourceText = Resx.AppResources.History_Environment_CO2Sensors_TabName
			};

			_nh3SensorListViewItem = new HistoryEnvironmentListViewItem(8)
			{
				TitleResourceText = Resx.AppResources.History_Environment_NH3Sensors_TabName
			};
		}

		/// <summary>
		/// Compares each optional entry's wanted state with its current membership and adds or
		/// removes it only when they differ, so repeated calls with unchanged flags change nothing
		/// and raise no event. New entries are appended at the end, which is why SortListView
		/// follows.
		/// </summary>
		private void UpdateListViewItems()
		{
			var listChanged = false;

			if (_auxSensorsListViewItemPresent && !ListViewItems.Contains(_auxSensorsListViewItem))
			{
				ListViewItems.Add(_auxSensorsListViewItem);
				listChanged = true;
			}
			else if (!_auxSensorsListViewItemPresent && ListViewItems.Contains(_auxSensorsListViewItem))
			{
				ListViewItems.Remove(_auxSensorsListViewItem);
				listChanged = true;
			}

			if (_humidityHouseListViewItemPresent && !ListViewItems.Contains(_humidityHouseListViewItem))
			{
				ListViewItems.Add(_humidityHouseListViewItem);
				listChanged = true;
			}
			else if (!_humidityHouseListViewItemPresent && ListViewItems.Contains(_humidityHouseListViewItem))
			{
				ListViewItems.Remove(_humidityHouseListViewItem);
				listChanged = true;
			}

			// Egg-room entries are removed for the standard variant and for CT3 at application
			// revision 3745 or below, whatever the controller reports. Otherwise the egg-room
			// sensor count decides.
			if (IsStandard || (IsCT3 && App.HouseData.ApplRevisionNr <= 3745))
			{
				if (ListViewItems.Contains(_eggRoomSensorsListViewItem))
				{
					ListViewItems.Remove(_eggRoomSensorsListViewItem);
					listChanged = true;
				}
			}
			else
			{
				if (NumberOfEggRoomSensors > 0 && !ListViewItems.Contains(_eggRoomSensorsListViewItem))
				{
					ListViewItems.Add(_eggRoomSensorsListViewItem);
					listChanged = true;
				}
				else if (NumberOfEggRoomSensors <= 0 && ListViewItems.Contains(_eggRoomSensorsListViewItem))
				{
					ListViewItems.Remove(_eggRoomSensorsListViewItem);
					listChanged = true;
				}
			}

			// Same gate as above; in the other branch the egg-room humidity flag decides.
			if (IsStandard || (IsCT3 && App.HouseData.ApplRevisionNr <= 3745))
			{
				if (ListViewItems.Contains(_eggRoomHumidityListViewItem))
				{
					ListViewItems.Remove(_eggRoomHumidityListViewItem);
					listChanged = true;
				}
			}
			else
			{
				if (_eggRoomHumidityListViewItemPresent && !ListViewItems.Contains(_eggRoomHumidityListViewItem))
				{
					ListViewItems.Add(_eggRoomHumidityListViewItem);
					listChanged = true;
				}
				else if (!_eggRoomHumidityListViewItemPresent && ListViewItems.Contains(_eggRoomHumidityListViewItem))
				{
					ListViewItems.Remove(_eggRoomHumidityListViewItem);
					listChanged = true;
				}
			}

			// Heat zone run times are not gated by variant or revision.
			if (_runTimesHeatZonesListViewItemPresent && !ListViewItems.Contains(_runTimesHeatZonesListViewItem))
			{
				ListViewItems.Add(_runTimesHeatZonesListViewItem);
				listChanged = true;
			}
			else if (!_runTimesHeatZonesListViewItemPresent && ListViewItems.Contains(_runTimesHeatZonesListViewItem))
			{
				ListViewItems.Remove(_runTimesHeatZonesListViewItem);
				listChanged = true;
			}

			// CO2 and NH3 entries are removed for CT2 or for any revision below 3934. The bound
			// here is strict, unlike the 3745 check above: revision 3934 reaches the flag-driven
			// branch, while 3933 removes the entry.
			if (IsCT2 || App.HouseData.ApplRevisionNr < 3934)
			{
				if (ListViewItems.Contains(_co2SensorListViewItem))
				{
					ListViewItems.Remove(_co2SensorListViewItem);
					listChanged = true;
				}
			}
			else
			{
				if (_co2SensorListViewItemPresent && !ListViewItems.Contains(_co2SensorListViewItem))
				{
					ListViewItems.Add(_co2SensorListViewItem);
					listChanged = true;
				}
				else if (!_co2SensorListViewItemPresent && ListViewItems.Contains(_co2SensorListViewItem))
				{
					ListViewItems.Remove(_co2SensorListViewItem);
					listChanged = true;
				}
			}

			if (IsCT2 || App.HouseData.ApplRevisionNr < 3934)
			{
				if (ListViewItems.Contains(_nh3SensorListViewItem))
				{
					ListViewItems.Remove(_nh3SensorListViewItem);
					listChanged = true;
				}
			}
			else
			{
				if (_nh3SensorListViewItemPresent && !ListViewItems.Contains(_nh3SensorListViewItem))
				{
					ListViewItems.Add(_nh3SensorListViewItem);
					listChanged = true;
				}
				else if (!_nh3SensorListViewItemPresent && ListViewItems.Contains(_nh3SensorListViewItem))
				{
					ListViewItems.Remove(_nh3SensorListViewItem);
					listChanged = true;
				}
			}

			// Sorting and the Reset event happen only when at least one entry was added or
			// removed.
			if (listChanged)
			{
				SortListView();
			}
		}

		private void SortListView()
		{
			// Sorting by Index is needed because entries are appended in the order of the checks
			// above, not by Index. For example, with heat zones (4) and egg-room sensors (5) both
			// newly present, the appends give 0,1,5,4, which sorts to 0,1,4,5.
			ListViewItems = new List<HistoryEnvironmentListViewItem>
			(
				ListViewItems
					.OrderBy
					(
						ListViewItem => ListViewItem.Index
					)
					.ToList()
			);
			// Reset tells listeners to reread the whole list, which suits replacing the list
			// rather than inserting or removing one item. It is raised after the new list is
			// assigned.
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// Invokes the handlers synchronously on the calling thread; in this class that is the
		/// thread running Callback.
		/// </summary>
		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(this, e);
		}

		#endregion
	}
}
