/*
 * Models the detailed event schedule of one female water clock. The constructor fixes the
 * housekeeping addresses and three event ranges: time on, time off and run time. SetAddresses
 * builds the list of single-value subscriptions. SubscribeRanges writes the clock and feed-day
 * indices into the ranges before subscribing them. Callback filters what arrives, and
 * CreateDataItem builds one FemaleWaterClockDetailsDataItem per event row. On a CT2 controller,
 * Subscribe only raises the change event.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp;
using BitConverter = System.BitConverter;

namespace API.Mobile.CT3.Model.Clocks
{
	public class FemaleWaterClockDetailsData : ClockDetailsDataBase
	{
		private readonly IDataElementAddress _baseAddressEntry;

		private DataElementAddress _timeOnAtDataElement;
		private IDataElementAddress _timeOnAtEndAddress;

		private DataElementAddress _timeOffAtDataElement;
		private IDataElementAddress _timeOffAtEndAddress;

		private DataElementAddress _timeRunForDataElement;
		private IDataElementAddress _timeRunForEndAddress;


		public FemaleWaterClockDetailsData()
			: base(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Root, Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.Root)
		{
			#region Housekeeping
			// Callback watches this factory count address so that it can react when the count for
			// this clock type reaches zero.
			NbrOfThisClockAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FactoryFemaleWaterClock.NumberOf);
			MaxNbrOfEventsAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.MaxNumberOfEvents);

			#endregion

			_baseAddressEntry = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.Root);
			_timeOnAtDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.TimeOnAt);
			// Each start address is paired with an end address from CreateRangeEndAddress, and
			// each pair becomes one entry in the range list below.
			_timeOnAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOnAtDataElement, 3);

			_timeOffAtDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.TimeOffAt);
			_timeOffAtEndAddress = DataElementAddress.CreateRangeEndAddress(_timeOffAtDataElement, 3);

			_timeRunForDataElement = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FemaleWaterClock.Bendpoint.Event.TimeRunFor);
			_timeRunForEndAddress = DataElementAddress.CreateRangeEndAddress(_timeRunForDataElement, 3);

			// The event ranges SubscribeRanges uses.
			_ranges = new List<IDataElementRange>
			{
				new DataElementRange(_timeOnAtDataElement, _timeOnAtEndAddress),
				new DataElementRange(_timeOffAtDataElement, _timeOffAtEndAddress),
				new DataElementRange(_timeRunForDataElement, _timeRunForEndAddress)
			};
		}

		protected override ClockDetailsDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress)
		{
			// Each event row gets its own item rooted at the given address, and the item copies
			// that address's indices into its elements.
			return new FemaleWaterClockDetailsDataItem(dataItemBaseAddress);
		}

		/// <summary>
		/// Both week setters are left empty, so calls to switch weeks change nothing for this
		/// clock.
		/// </summary>
		public override void SetWeek1()
		{
		}

		public override void SetWeek2()
		{
		}

		public override void SetAddresses()
		{
			// The base setup runs first, because the list below reads the addresses of
			// NbrOfEventsDataElement, CurveActiveDataElement and CurveNumberDataElement as they
			// stand afterwards, and then replaces _subscriptionAddresses.
			base.SetAddresses();
			
			_subscriptionAddresses = new List<IDataElementAddress>
			{
				MaxNbrOfEventsAddress,
				NbrOfEventsDataElement.Address,
				ClockNameDataElementAddress,				
				CurveActiveDataElement.Address,
				CurveNumberDataElement.Address,		
				NbrOfThisClockAddress
			};
		}
		
		public override async System.Threading.Tasks.Task Subscribe()
		{
			// The empty catch swallows any failure from the base subscription, so callers of
			// Subscribe never see an exception.
			try
			{
				// On CT2 nothing is subscribed, and OnClockDataChanged with empty arguments lets
				// listeners react at once.
				if (IsCT2)
				{
					OnClockDataChanged(EventArgs.Empty);
					return;
				}

				await base.Subscribe().ConfigureAwait(false);
			}
			catch { }
		}
		
		public override async System.Threading.Tasks.Task SubscribeRanges()
		{
			// The ranges are only subscribed while _rangesSubscribed is false.
			if (!_rangesSubscribed)
			{
				foreach (var range in _ranges)
				{
					// Position 1 takes ClockIndex and position 2 takes FeedDayIndex on both ends
					// of every range, so each range covers one clock and one feed day. This has to
					// happen before the Subscribe call, which receives the same range objects.
					range.StartAddress[1].Index = ClockIndex;
					range.EndAddress[1].Index = ClockIndex;
					range.StartAddress[2].Index = FeedDayIndex;
					range.EndAddress[2].Index = FeedDayIndex;
				}
				await App.CommunicationManager.Subscribe(_ranges, Callback).ConfigureAwait(false);
			}
		}
		
		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			// Null or empty values, and elements that fail CheckHouseAddressing, are dropped
			// before any handling.
			if (dataElement.Value != null && dataElement.Value.Length > 0 && CheckHouseAddressing(dataElement))
			{
				if (dataElement.Address.AreEqual(NbrOfThisClockAddress, false))
				{
					// The first four bytes are read as a UInt32. A zero count calls
					// ClockDataHasChanged, while a count such as 3 is ignored and is not passed to
					// the base either.
					var val = BitConverter.ToUInt32(dataElement.Value, 0);
					if (val == 0)
					{
						ClockDataHasChanged();
					}
				}
				else
				{
					// Every other address is left to the base handler.
					base.Callback(dataElement, first, last);
				}
			}
		}
	}
}
