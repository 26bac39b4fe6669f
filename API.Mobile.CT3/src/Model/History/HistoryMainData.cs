/*
 * Builds the history main-menu list from controller data. It subscribes to a fixed set of
 * addresses and turns each callback value into an installed or enabled flag, then adds or removes
 * menu cells to match. Cell changes are posted to the UI thread and kept ordered by node index.
 * When a callback batch ends, the production cell is re-evaluated, the environment and reset cells
 * are added once per subscription, and a Reset collection event is raised. Reset writes true to
 * the history-reset address.
 */
using API.Mobile.CT3.Resx;

using LanriLin.Communication.Facp;

using Valroza.CT3.UI.Application.Model;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
	public class HistoryMainData : BaseModel
	{
		/// <summary>
		/// The same list is passed to both Subscribe and Unsubscribe, so both calls always cover
		/// the same addresses.
		/// </summary>
		private readonly List<IDataElementAddress> _subscriptionAddresses;

		/// <summary>
		/// The nodeIndex decides where a cell sits in MenuItems: environment 0, production 1, birds
		/// 2, reset 3.
		/// </summary>
		private readonly HistoryCellItem _environment = new HistoryCellItem(nodeIndex: 0, name: AppResources.History_MainScreenEnvironmentButtonText, icon: "historyenvironment.png", typeof(HistoryEnvironmentMain));
		private readonly HistoryCellItem _production = new HistoryCellItem(nodeIndex: 1, name: AppResources.History_MainScreenProductionButtonText, icon: "historyproduction.png", typeof(HistoryProductionMain));
		/// <summary>
		/// This cell is shown only while the bird scale count is nonzero, and it is updated as soon
		/// as that value arrives.
		/// </summary>
		private readonly HistoryCellItem _birds = new HistoryCellItem(nodeIndex: 2, name: AppResources.History_MainScreenBirdsButtonText, icon: "historyproduction.png", typeof(HistoryBirds));
		private readonly HistoryCellItem _reset = new HistoryCellItem(nodeIndex: 3, name: AppResources.History_MainScreenResetButtonText, icon: "reset.png", null);

		/// <summary>
		/// Set after the first completed batch has added the environment and reset cells;
		/// Unsubscribe clears it so a later subscription adds them again.
		/// </summary>
		private bool _initialSubscribe;
		private DataElement _historyResetDataElement;
		private DataBool _historyResetData;

		public ObservableCollection<HistoryCellItem> MenuItems { get; } = new ObservableCollection<HistoryCellItem>();

		public HistoryMainData()
		{
			// The payload is BitConverter.GetBytes(true), so every Reset call sends the same true
			// value to this address.
			_historyResetDataElement = new DataElement(new DataElementAddress(Addresses.House.HistoryReset), BitConverter.GetBytes(true));
			_historyResetData = new DataBool(true, _historyResetDataElement);

			// The capacity of 12 matches the twelve addresses listed. HistoryReset has no branch
			// in Callback, so its updates only run the end-of-batch step.
			_subscriptionAddresses = new List<IDataElementAddress>(12)
			{
				Addresses.House.FactoryWaterMeter.NumberOf,
				Addresses.House.FactoryDumpscale.NumberOf,
				Addresses.House.FactoryAuxiliaryInput.NumberOf,
				Addresses.House.FactoryFeedLine.NumberOf,
				Addresses.House.MortalityManagement.Enabled,
				Addresses.House.FactoryLoadCell.NumberOf,
				Addresses.House.FactoryFeederFillClock.NumberOf,
				Addresses.House.FactoryMechanicalScale.NumberOf,
				Addresses.House.FactoryEggCounter.NumberOf,
				Addresses.House.FactoryGenerator.NumberOf,
				Addresses.House.FactoryScale.NumberOf,
				Addresses.House.HistoryReset
			};
		}

		public bool WaterMetersInstalled { get; private set; }
		public bool DumpScalesInstalled { get; private set; }
		public bool AuxiliaryInputsInstalled { get; private set; }
		public bool FeedLinesInstalled { get; private set; }
		public bool MortalityEnabled { get; private set; }
		public bool LoadCellsInstalled { get; private set; }
		public bool FeederFillClocksInstalled { get; private set; }
		public bool MechanicalScalesInstalled { get; private set; }
		public bool EggProductionInstalled { get; private set; }
		public bool GeneratorsInstalled { get; private set; }
		public bool BirdScaleInstalled { get; private set; }

		public override async Task Subscribe()
		{
			try
			{
				// Nothing is subscribed while the client is absent or disconnected, and any
				// exception is swallowed.
				if ((App.FACPClient?.IsConnected ?? false))
					await App.CommunicationManager.Subscribe(addresses: _subscriptionAddresses, callback: Callback);
			}
			catch (Exception) { }
		}

		public override async Task Unsubscribe()
		{
			try
			{
				if ((App.FACPClient?.IsConnected ?? false))
					await App.CommunicationManager.Unsubscribe(addresses: _subscriptionAddresses, callback: Callback);
			}
			catch (Exception) { }

			// Cleared even when no unsubscribe was sent, for example while disconnected.
			_initialSubscribe = false;
		}

		/// <summary>
		/// Every flag is cleared whatever houseTypeChanged is. The menu cells stay as they are
		/// until the next callback batch re-evaluates them.
		/// </summary>
		protected override void OnHouseTypeUpdated(bool houseTypeChanged)
		{
			WaterMetersInstalled = false;
			DumpScalesInstalled = false;
			AuxiliaryInputsInstalled = false;
			FeedLinesInstalled = false;
			MortalityEnabled = false;
			LoadCellsInstalled = false;
			FeederFillClocksInstalled = false;
			MechanicalScalesInstalled = false;
			EggProductionInstalled = false;
			GeneratorsInstalled = false;
			BirdScaleInstalled = false;
		}

		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			try
			{
				// Counts are read as a 4-byte UInt32 from offset 0, and any nonzero count means
				// installed; for example, a count of 2 water meters gives true.
				if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryWaterMeter.NumberOf))
					WaterMetersInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryDumpscale.NumberOf))
					DumpScalesInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryAuxiliaryInput.NumberOf))
					AuxiliaryInputsInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryFeedLine.NumberOf))
					FeedLinesInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.MortalityManagement.Enabled))
					MortalityEnabled = BitConverter.ToBoolean(dataElement.Value, 0);
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryLoadCell.NumberOf))
					LoadCellsInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryFeederFillClock.NumberOf))
					FeederFillClocksInstalled = BitConverter.ToUInt32(dataElement.Value, 0) > 0 && IsCT3;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryMechanicalScale.NumberOf))
					MechanicalScalesInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryEggCounter.NumberOf))
					EggProductionInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryGenerator.NumberOf))
					GeneratorsInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
				else if (DataElementAddress.AreEqual(dataElement.Address, Addresses.House.FactoryScale.NumberOf))
				{
					// This is the only branch that changes a cell right away; the other flags take
					// effect when the last element of the batch arrives.
					BirdScaleInstalled = BitConverter.ToUInt32(dataElement.Value, 0) != 0;
					UpdateItem(enable: BirdScaleInstalled, item: _birds);
				}
			}
			catch (Exception) { }
			finally
			{
				// Because this is in finally, it runs even when decoding threw, for example on a
				// value shorter than 4 bytes.
				if (last)
				{
					// The bird scale is left out here, so the production cell depends only on the
					// other ten flags.
					UpdateItem(enable: AuxiliaryInputsInstalled || DumpScalesInstalled || FeedLinesInstalled || WaterMetersInstalled ||
						MortalityEnabled || LoadCellsInstalled || FeederFillClocksInstalled ||
						MechanicalScalesInstalled || EggProductionInstalled || GeneratorsInstalled, item: _production);

					if (!_initialSubscribe)
					{
						UpdateItem(enable: true, item: _environment);
						UpdateItem(enable: true, item: _reset);
						_initialSubscribe = true;
					}

					// The event is raised at once, while the UpdateItem changes are queued on the
					// main thread, so they may not be applied yet when listeners run.
					OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
				}
			}
        }
		
		/// <summary>
		/// Adds only when absent and removes only when present, so repeated calls with the same
		/// arguments change nothing.
		/// </summary>
		private void UpdateItem(bool enable, HistoryCellItem item)
		{
			Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
			{
				if (enable && !MenuItems.Contains(item))
				{
					MenuItems.Add(item);
					// Sorting starts with the third item; with one or two items, the list keeps
					// the order they were added in.
					if (MenuItems.Count > 2)
						Sort();
				}
				else if (!enable && MenuItems.Contains(item))
					MenuItems.Remove(item);
			});
		}

		private void Sort()
		{
			try
			{
				// Insertion sort by Index: each item is swapped left until the item before it has
				// a lower or equal Index. With indices [0,3,1], at i=1 the 3 and 1 are swapped to
				// give [0,1,3], then 0<=1 ends the pass.
				for (int i = 0; i < MenuItems.Count - 1; i++)
				{
					for (int j = i + 1; j > 0; j--)
					{
						if (MenuItems[j - 1].Index <= MenuItems[j].Index)
							break;
						var temp = MenuItems[j - 1];
						MenuItems[j - 1] = MenuItems[j];
						MenuItems[j] = temp;
					}
				}
			}
			catch(Exception)
			{ }
		}
		
		/// <summary>
		/// sendToAll is passed straight to SendData together with the fixed true value built in the
		/// constructor.
		/// </summary>
		public async Task Reset(bool sendToAll)
		{
			await _historyResetData.SendData(sendToAll);
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;
		/// <summary>
		/// Raised with this object as the sender; it is called only at the end of a callback batch.
		/// </summary>
		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(sender: this, e);
		}
	}
}
