/*
 * Drives a water-meter production history view. Switching between day and week history tears down
 * the current subscription, rebuilds the counter, entry, today's-value and total address sets for
 * the meter chosen by HistoryIndex, and subscribes again. Two mode flags record which set is
 * built, and a third keeps Subscribe and Unsubscribe from running twice in a row, so callers
 * change modes through the two SubscribeTo methods and leave through UnsubscribeAndLeave. Incoming
 * values go through Callback, which updates the counter, the meter count or the history item
 * picked by an address index, then hands every element to the base class. Day, week and graph
 * carousel tabs are built once, then shown or hidden by device type.
 */
using static Valroza.CT3.UI.Application.Model.Addresses;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	public class HistoryProductionWaterData : HistoryProductionDataBase
	{
		public HistoryProductionWaterData() : base(House.WaterMeter.History.NextEntry)
        {
			InitCarouselItems();
			// Address part 1 is the slot into which both SubscribeTo methods write the meter
			// index.
			HistoryAdressPartNumber = 1;

			// All flags start false, so the first SubscribeTo call of either kind goes ahead
			// without unsubscribing anything.
			dayDataIsSubscribed = false;
			weekDataIsSubscribed = false;
			actuallySubscribed = false;
		}

		public string TotalResourceText
        {
			get
            {
				return Resx.AppResources.History_Production_Water_TotalText;
            }
        }

		public HistoryProductionListViewItem SelectedHistoryProductionItem { get; set; }

		public int NumberOfWaterMeters { get; private set; }

		private IDataElementAddress _totalTodayDataElement;
		private IDataElementAddress _totalTodayEndAddress;
		/// <summary>
		/// Holds the counter and meter-count addresses; Unsubscribe passes this same list and the
		/// same callback that Subscribe registered.
		/// </summary>
		private List<IDataElementAddress> _subscriptionAddresses;
		private bool weekDataIsSubscribed;
		private bool dayDataIsSubscribed;
		/// <summary>
		/// Unlike the two mode flags, this records whether Subscribe has run with no Unsubscribe
		/// since, so repeated calls do nothing.
		/// </summary>
		private bool actuallySubscribed;

		/// <summary>
		/// Returns at once if day mode is already built; coming from week mode, it unsubscribes
		/// before any address is overwritten.
		/// </summary>
		public async Task SubscribeToDayDataElements()
        {
			if (dayDataIsSubscribed)
            {
				return;
            }
			else if (weekDataIsSubscribed)
            {
				// Unsubscribe must run here, while the fields still hold the week addresses and
				// ranges it has to release.
				await Unsubscribe();
				weekDataIsSubscribed = false;
            }

			ResourceText = Resx.AppResources.History_Production_DayText;

			foreach (var item in HistoryDataItems)
			{
				// Old items are disposed before the list is replaced, so none of them outlives its
				// list.
				item.Dispose();
			}
			HistoryDataItems = new List<HistoryProductionDataItemBase>();

			HistoryCounterAddress = new DataElementAddress(House.WaterMeter.History.NumberOf);

			HistoryEntryBaseAddress = new DataElementAddress(House.WaterMeter.History.HistoryEntry.Root);

			TodaysValueAddress = new DataElementAddress(House.WaterMeter.History.TodaysValues.Root);

			// The same meter index goes into part 1 of all three addresses, e.g. HistoryIndex 2
			// sets part 1's index to 2 in the counter, entry and today's-value addresses.
			HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

			HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

			TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

			TodaysValuesDataItem = new HistoryProductionWaterDataItem(TodaysValueAddress, 4, true);

			DayNumberDataElement = new DataElementAddress(House.WaterMeter.History.HistoryEntry.Age);

			// Each start address is paired with an end address from CreateRangeEndAddress; the
			// per-meter ranges pass 3 and the totals range passes 5.
			DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, new ushort[] { 3 });

			TodayDataElement = new DataElementAddress(House.WaterMeter.History.HistoryEntry.Today);
			TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, new ushort[] { 3 });

			//The daytotals are in this root1 address
			_totalTodayDataElement = new DataElementAddress(House.WaterManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
			_totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, new ushort[] { 5 });

			_subscriptionAddresses = new List<IDataElementAddress>() { CounterAddress, House.FactoryWaterMeter.NumberOf };

			// Set before Subscribe, whose CT2 trimming checks which mode is active.
			dayDataIsSubscribed = true;

			if (IsCT2)
            {
				// On CT2 the entry count is fixed here at 14 instead of coming from the counter.
				OnCounterChanged(14);
			}

			await Subscribe();
        }

		/// <summary>
		/// Mirrors SubscribeToDayDataElements, but uses the HistoryWeek addresses and fixes the CT2
		/// entry count at 60.
		/// </summary>
		public async Task SubscribeToWeekDataElements()
		{
			if (weekDataIsSubscribed)
			{
				return;
			}
			else if (dayDataIsSubscribed)
			{
				await Unsubscribe();
				dayDataIsSubscribed = false;
			}

			ResourceText = Resx.AppResources.History_Production_WeekText;

			foreach (var item in HistoryDataItems)
			{
				item.Dispose();
			}
			HistoryDataItems = new List<HistoryProductionDataItemBase>();

			HistoryCounterAddress = new DataElementAddress(House.WaterMeter.HistoryWeek.NumberOf);

			HistoryEntryBaseAddress = new DataElementAddress(House.WaterMeter.HistoryWeek.HistoryEntry.Root);

			TodaysValueAddress = new DataElementAddress(House.WaterMeter.HistoryWeek.TodaysValues.Root);

			HistoryCounterAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

			HistoryEntryBaseAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

			TodaysValueAddress[(int)HistoryAdressPartNumber].Index = (ushort)HistoryIndex;

			TodaysValuesDataItem = new HistoryProductionWaterDataItem(TodaysValueAddress, 4, true);

			DayNumberDataElement = new DataElementAddress(House.WaterMeter.HistoryWeek.HistoryEntry.Age);

			DayNumberEndAddress = DataElementAddress.CreateRangeEndAddress(DayNumberDataElement, new ushort[] { 3 });

			TodayDataElement = new DataElementAddress(House.WaterMeter.HistoryWeek.HistoryEntry.Today);
			TodayEndAddress = DataElementAddress.CreateRangeEndAddress(TodayDataElement, new ushort[] { 3 });

			//The daytotals are in this root1 address
			_totalTodayDataElement = new DataElementAddress(House.WaterManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
			_totalTodayEndAddress = DataElementAddress.CreateRangeEndAddress(_totalTodayDataElement, new ushort[] {5});

			_subscriptionAddresses = new List<IDataElementAddress>() { CounterAddress, House.FactoryWaterMeter.NumberOf };

			weekDataIsSubscribed = true;

			if (IsCT2)
			{
				OnCounterChanged(60);
			}

			await Subscribe();
		}

		/// <summary>
		/// Every history entry becomes a water item with a base address length of 4.
		/// </summary>
		protected override HistoryProductionDataItemBase CreateDataItem(IDataElementAddress baseAddress)
        {
			return new HistoryProductionWaterDataItem(baseAddress, 4);
        }

		/// <summary>
		/// Subscribes to the counter, the number of water meters and all history data.
		/// </summary>
		public async override Task Subscribe()
        {
			if (!actuallySubscribed)
			{
				// Set before the first await, so a call made while this one is still pending
				// returns at once.
				actuallySubscribed = true;
				try
				{ 
					await App.CommunicationManager.Subscribe(_subscriptionAddresses, Callback);

					if (IsCT2)
					{
						// On CT2 a list longer than the cap is rebuilt: with 20 items in day mode,
						// all 20 are disposed, the list is cleared and OnCounterChanged(14)
						// recreates it at 14.
						if (dayDataIsSubscribed && HistoryDataItems.Count > 14)
						{
							foreach (var item in HistoryDataItems)
                            {
								item.Dispose();
                            }
							HistoryDataItems.Clear();
							OnCounterChanged(14);
						}
						else if (weekDataIsSubscribed && HistoryDataItems.Count > 60)
						{
							foreach (var item in HistoryDataItems)
                            {
								item.Dispose();
                            }
							HistoryDataItems.Clear();
							OnCounterChanged(60);
						}

						// On CT2 the today's-values item is taken out of the sorted list.
						if(SortedDataItems.Contains(TodaysValuesDataItem))
                        {
							SortedDataItems.Remove(TodaysValuesDataItem);
                        }
					}

					// Ranges are subscribed only after the plain addresses.
					await SubscribeRanges();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Subscribes the ranges of the local variables.
		/// </summary>
		public async override Task SubscribeRanges()
		{
			// ReInitRanges runs before the totals range is added; the base call then subscribes
			// the ranges collected so far.
			ReInitRanges();
			AddRange(new DataElementRange(_totalTodayDataElement, _totalTodayEndAddress));
			await base.SubscribeRanges();
		}


		public async override Task UnsubscribeRanges()
        {
			await base.UnsubscribeRanges();
        }

		/// <summary>
		/// Unsubscribes all.
		/// </summary>
		public async override Task Unsubscribe()
		{
			// Releases the ranges first, then the plain addresses with the same callback.
			if (actuallySubscribed)
			{
				actuallySubscribed = false;
				try
				{
					await UnsubscribeRanges();

					await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, Callback);
				}
				catch (Exception)
				{
				}
			}
		}

		public async Task UnsubscribeAndLeave()
        {
			await Unsubscribe();
			// Clearing both mode flags means the next SubscribeTo call of either kind rebuilds
			// everything instead of returning early.
			dayDataIsSubscribed = false;
			weekDataIsSubscribed = false;
		}

		/// <summary>
		/// Callback which is triggered when new data are received.
		/// </summary>
		/// <param name="dataElement">The data element.</param>
		/// <param name="first">If set to <c>true</c> it means that the data is the first result of the ReadMultiple command.</param>
		/// <param name="last">If set to <c>true</c> it means that the data is the last result of the ReadMultiple command.</param>
		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			// Null or empty values skip all handling here but still reach base.Callback.
			if (dataElement.Value != null && dataElement.Value.Length > 0)
			{
				if (CheckHouseAddressing(dataElement))
                {
					if (DataElementAddress.AreEqual(dataElement.Address, CounterAddress))
					{
						OnCounterChanged(BitConverter.ToInt32(dataElement.Value, 0));
					}
					else if (DataElementAddress.AreEqual(dataElement.Address, House.FactoryWaterMeter.NumberOf))
					{
						NumberOfWaterMeters = BitConverter.ToInt32(dataElement.Value, 0);
						// A count of 0 marks the view invalid; an index beyond the count falls
						// back to 0, e.g. 2 meters with HistoryIndex 2 gives 3 > 2, so the index
						// resets.
						if (NumberOfWaterMeters == 0)
						{
							CurrentHistoryProductionIsInvalid();
						}
						else if (HistoryIndex + 1 > NumberOfWaterMeters)
						{
							HistoryIndex = 0;
						}

					}
					else if (dataElement.Address.Count >= 7 && HistoryDataItems.Count > 0)
					{
						// The unit type is set on the item before TryUpdate, so breeders show
						// volume and other devices show pulse factor.
						if (IsBreeder)
						{
							HistoryDataItems[dataElement.Address[5].Index].UnitType = ProductionHistoryUnitType.Volume;
						}
						else
						{
							HistoryDataItems[dataElement.Address[5].Index].UnitType = ProductionHistoryUnitType.PulseFactor;
						}
						HistoryDataItems[dataElement.Address[5].Index].TryUpdate(dataElement, first, last);
					}
					// Check for TotalToday.
					else if (dataElement.Address.Count <= 7 && dataElement.Address.Count > 3 && HistoryDataItems.Count > 0)
					{
						if (IsBreeder)
						{
							HistoryDataItems[dataElement.Address[EntryBaseAddress.Count - 1].Index].UnitType = ProductionHistoryUnitType.Volume;
						}
						else
						{
							HistoryDataItems[dataElement.Address[EntryBaseAddress.Count - 1].Index].UnitType = ProductionHistoryUnitType.PulseFactor;
						}
						HistoryDataItems[dataElement.Address[EntryBaseAddress.Count - 1].Index].TryUpdate(dataElement, first, last);
					}
				}
			}

			// Every element reaches the base class, including those already handled above.
			base.Callback(dataElement, first, last);
			return;
		}

		private void InitCarouselItems()
		{
			// Each tab's three images show which tab is active; the week tab, for instance, lights
			// only its second image.
			DayCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Day)
			{
				TabImage1 = "activeicon.png",
				TabImage2 = "inactiveicon.png",
				TabImage3 = "inactiveicon.png",
				TitleResourceText = Resx.AppResources.History_Production_DayText
			};
			WeekCarouselItem = new HistoryProductionCarouselItem((uint)HistoryCarouselTabType.Week)
			{
				TabImage1 = "inactiveicon.png",
				TabImage2 = "activeicon.png",
				TabImage3 = "inactiveicon.png",
				TitleResourceText = Resx.AppResources.History_Production_WeekText
			};
			GraphCarouselItem = new HistoryProductionCarouselItem(2)
			{
				TabImage1 = "inactiveicon.png",
				TabImage2 = "inactiveicon.png",
				TabImage3 = "activeicon.png",
				TitleResourceText = Resx.AppResources.Graph
			};

			CarouselItems.Clear();
			CarouselItems.Add(DayCarouselItem);
			CarouselItems.Add(WeekCarouselItem);
			CarouselItems.Add(GraphCarouselItem);

			// All three tabs are added first, then UpdateCarouselItems removes the ones this
			// device does not use.
			UpdateCarouselItems();
		}

		/// <summary>
		/// Edits the collection in place: week appears only for breeders and is inserted at
		/// position 1 so it follows day, graph appears only on CT3 and is appended, and every
		/// remaining tab gets the same icon flags.
		/// </summary>
		public void UpdateCarouselItems()
		{
			bool icon2Visible;
			bool icon3Visible;

			if (IsBreeder)
			{
				icon2Visible = true;
				if (!CarouselItems.Contains(WeekCarouselItem))
				{
					CarouselItems.Insert(1, WeekCarouselItem);
				}
			}
			else
			{
				icon2Visible = false;
				if (CarouselItems.Contains(WeekCarouselItem))
				{
					CarouselItems.Remove(WeekCarouselItem);
				}
			}

			if (IsCT3)
			{
				icon3Visible = true;
				if (!CarouselItems.Contains(GraphCarouselItem))
				{
					CarouselItems.Add(GraphCarouselItem);
				}
			}
			else
			{
				icon3Visible = false;
				if (CarouselItems.Contains(GraphCarouselItem))
				{
					CarouselItems.Remove(GraphCarouselItem);
				}
			}

			foreach (var item in CarouselItems)
			{
				item.Icon2Visible = icon2Visible;
				item.Icon3Visible = icon3Visible;
			}
		}

		/// <summary>
		/// Applies the same rules as UpdateCarouselItems, but builds a new collection and assigns
		/// it rather than editing the current one.
		/// </summary>
		public void ReplaceCarouselItems()
		{
			bool icon2Visible;
			bool icon3Visible;

			var temp = new System.Collections.ObjectModel.ObservableCollection<HistoryProductionCarouselItem>() { DayCarouselItem };

			if (IsBreeder)
			{
				icon2Visible = true;
				temp.Add(WeekCarouselItem);
			}
			else
			{
				icon2Visible = false;
			}

			if (IsCT3)
			{
				icon3Visible = true;
				temp.Add(GraphCarouselItem);
			}
			else
			{
				icon3Visible = false;
			}

			foreach (var item in temp)
			{
				item.Icon2Visible = icon2Visible;
				item.Icon3Visible = icon3Visible;
			}

			CarouselItems = temp;
		}
	}
}
