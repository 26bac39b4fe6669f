/*
 * Tracks live bird-scale readings for a carousel that holds one or two scale items. Subscribe
 * registers one Callback for the scale-count address and for two address ranges, one starting at
 * the weight address and one at the status address. Callback either resizes the carousel from the
 * count or passes a reading to the item selected by the address's third segment. Items are created
 * on the first nonzero count, then grown or shrunk, and each change raises CollectionChanged. A
 * zero count, or the CT2 case, raises BirdScalesNotInstalled instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher;

namespace API.Mobile.CT3.Model.CurrentConditions
{
	public class CurrentConditionsScaleReadOutData : BaseModel
	{
		private List<IDataElementAddress>? _subscriptionAddresses;
		private readonly IDataElementAddress _startAddressBirdWeight;
		private readonly IDataElementAddress _endAddressBirdWeight;
		private readonly IDataElementAddress _startAddressBirdState;
		private readonly IDataElementAddress _endAddressBirdState;
		private readonly List<IDataElementRange> _ranges;

		public CurrentConditionsScaleReadOutData()
		{
			CarouselDataItems = new Collection<ScaleReadOutCarouselItem>();

			_startAddressBirdWeight =
				Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.BirdScale.ScaleAlgorithm.BirdWeight;
			_endAddressBirdWeight = DataElementAddress.CreateRangeEndAddress(_startAddressBirdWeight, 2);
			_startAddressBirdState =
				Valroza.CT3.UI.Application.Model.Addresses.House.BirdWeigher.BirdScale.Status;
			_endAddressBirdState = DataElementAddress.CreateRangeEndAddress(_startAddressBirdState, 2);

			_subscriptionAddresses = new List<IDataElementAddress>(1)
			{
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryScale.NumberOf
			};

			// These two ranges carry the per-scale weight and status readings that Callback routes
			// to carousel items.
			_ranges = new List<IDataElementRange>()
			{
				new DataElementRange(_startAddressBirdWeight, _endAddressBirdWeight),
				new DataElementRange(_startAddressBirdState, _endAddressBirdState)
			};
		}

		public event NotifyCollectionChangedEventHandler? CollectionChanged;

		protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(this, e);
		}

		public uint NumberOfScales { get; private set; }
		public Collection<ScaleReadOutCarouselItem> CarouselDataItems { get; }

		public event EventHandler BirdScalesNotInstalled;

		protected virtual void OnBirdScalesNotInstalled(EventArgs e)
		{
			BirdScalesNotInstalled?.Invoke(this, e);
		}

		public override async Task Subscribe()
		{
			// Exceptions are swallowed, so if the first subscription throws, the second is
			// silently skipped.
			try
			{
				// The CT2 path reports that no scales are installed and never subscribes.
				if (IsCT2)
				{
					OnBirdScalesNotInstalled(EventArgs.Empty);
				}
				else
				{
					// When disconnected nothing is subscribed and no event is raised; the count
					// address is subscribed before the reading ranges.
					if (App.FACPClient is {IsConnected: true})
					{
						await App.CommunicationManager.Subscribe(_subscriptionAddresses!, Callback, false)
							.ConfigureAwait(false);
						await App.CommunicationManager.Subscribe(_ranges, Callback).ConfigureAwait(false);
					}
				}
			}
			catch (Exception)
			{
				// ignored
			}
		}

		public override async Task Unsubscribe()
		{
			try
			{
				if (App.FACPClient is {IsConnected: true})
				{
					await App.CommunicationManager.Unsubscribe(_subscriptionAddresses!, Callback, false)
						.ConfigureAwait(false);
					await App.CommunicationManager.Unsubscribe(_ranges, Callback).ConfigureAwait(false);
				}
			}
			catch (Exception)
			{
				// ignored
			}
		}

		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			// Null or zero-length values are dropped before any parsing.
			if (dataElement.Value == null || dataElement.Value.Length == 0)
				return;
			if (!CheckHouseAddressing(dataElement))
				return;

			if (DataElementAddress.AreEqual(dataElement.Address,
				Valroza.CT3.UI.Application.Model.Addresses.House.FactoryScale.NumberOf))
			{
				// The count is read from the first four bytes in machine byte order.
				NumberOfScales = BitConverter.ToUInt32(dataElement.Value);

				// A zero count raises the event but leaves any existing carousel items in place.
				if (NumberOfScales == 0)
				{
					OnBirdScalesNotInstalled(EventArgs.Empty);
				}
				else
				{
					UpdateCarouselItems();
				}
			}
			else
			{
				// Address segment 2 holds the scale index; readings with no matching item are
				// dropped, which includes every reading that arrives before the first nonzero
				// count.
				if (dataElement.Address[2].Index < CarouselDataItems.Count)
				{
					CarouselDataItems[(int) dataElement.Address[2].Index].TryUpdate(dataElement, first, last);
				}
			}
		}

		private void UpdateCarouselItems()
		{
			// Items are set up only when the item count changed, so a change from 2 to 3 scales
			// leaves the items untouched.
			if (UpdateCarouselItemCount() == false)
				return;

			foreach (var dataItem in CarouselDataItems)
				dataItem.SetupDataItem(NumberOfScales);
		}

		private bool UpdateCarouselItemCount()
		{
			// On the first build, a count of 3 still yields only items 0 and 1, because the
			// carousel never holds more than two.
			if (CarouselDataItems.Count == 0) // first time: add the carousel items
			{
				CarouselDataItems.Add(new ScaleReadOutCarouselItem(0));
				if (NumberOfScales >= 2)
				{
					CarouselDataItems.Add(new ScaleReadOutCarouselItem(1));
				}

				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

				return true;
			}

			// Dropping below two scales removes the second item and reports its removal at
			// position 1.
			if ((NumberOfScales < 2) && (CarouselDataItems.Count >= 2))
			{
				var removedItem = CarouselDataItems[1];
				CarouselDataItems.RemoveAt(1);

				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, 1));

				return true;
			}

			// Rising to two or more scales adds the second item at position 1.
			if ((NumberOfScales >= 2) && (CarouselDataItems.Count < 2))
			{
				var addedItem = new ScaleReadOutCarouselItem(1);
				CarouselDataItems.Add(addedItem);

				OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedItem, 1));

				return true;
			}

			// Returning false means the item count already matches the scale count, so no setup is
			// needed.
			return false;
		}
	}
}
