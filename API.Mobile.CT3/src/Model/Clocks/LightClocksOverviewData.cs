/*
 * Sets up the light-clock overview by giving the base class the start and end addresses of the
 * description, status and relay ranges, a counter address and a title. This class keeps the end
 * addresses of the CurrentPrecentage and AnOut ranges itself. SubscribeRanges and
 * UnsubscribeRanges run the base work first and then handle those two extra ranges with the same
 * Callback. Callback forwards an element to the base only when it has a non-empty value and passes
 * CheckHouseAddressing.
 */
using System;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

using Valroza.CT3.UI.Application.Model;

namespace API.Mobile.CT3.Model.Clocks
{
	/// <summary>
	/// Light clock overview data
	/// </summary>
	public class LightClocksOverviewData : ClocksOverviewDataBase
	{
		private IDataElementAddress _anOutAssignedEndAddress;
		/// <summary>
		/// End addresses for the two ranges that only this class subscribes to; they are set once
		/// in the constructor.
		/// </summary>
		private IDataElementAddress _currentPercentageEndAddress;

		/// <summary>
		/// Constructor
		/// </summary>
		public LightClocksOverviewData() :
			base(new DataElementAddress(Addresses.House.LightClock.Root))
		{
			this.DescriptionStartAddress = Addresses.House.LightClock.Description;
			this.StatusStartAddress = Addresses.House.LightClock.Status;
			this.RelayAssignedStartAddress = Addresses.House.LightClock.Relay;

			this.DescriptionEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.LightClock.Description, new ushort[]
			{
				(ushort)1
			});
			this.StatusEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.LightClock.Status, new ushort[]
			{
				(ushort)1
			});
			// Relay's end address takes two index values, while the other ranges take one.
			this.RelayAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.LightClock.Relay, new ushort[]
			{
				(ushort)1,
				(ushort)2
			});

			this._currentPercentageEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.LightClock.CurrentPrecentage, new ushort[]
			{
				(ushort)1
			});
			this._anOutAssignedEndAddress = DataElementAddress.CreateRangeEndAddress(Addresses.House.LightClock.AnOut, new ushort[]
			{
				(ushort)1
			});

			// The counter is read from FactoryLightClock.NumberOf, not from the LightClock root.
			this.CounterAddress = new DataElementAddress(Addresses.House.FactoryLightClock.NumberOf);
			
			this.Title = "Light Clocks";
		}

		/// <summary>
		/// Entry method to subscribe for changes.
		/// </summary>
		public async override Task SubscribeRanges()
		{
			await base.SubscribeRanges();

			await App.CommunicationManager.Subscribe(new DataElementRange(Addresses.House.LightClock.CurrentPrecentage, this._currentPercentageEndAddress), this.Callback);
			await App.CommunicationManager.Subscribe(new DataElementRange(Addresses.House.LightClock.AnOut, this._anOutAssignedEndAddress), this.Callback);
		}

		/// <summary>
		/// Entry method to unsubscribe from changes.
		/// </summary>
		public async override Task UnsubscribeRanges()
		{
			await base.UnsubscribeRanges();

			// Uses the same start address, end address and callback as the matching Subscribe call
			// in SubscribeRanges.
			await App.CommunicationManager.Unsubscribe(new DataElementRange(Addresses.House.LightClock.CurrentPrecentage, this._currentPercentageEndAddress), this.Callback);
			await App.CommunicationManager.Unsubscribe(new DataElementRange(Addresses.House.LightClock.AnOut, this._anOutAssignedEndAddress), this.Callback);
		}

		protected override ClockOverviewDataItemBase CreateDataItem(IDataElementAddress dataItemBaseAddress, bool isCT2)
		{
			return new LightClockOverviewDataItem(dataItemBaseAddress, isCT2);
		}

		protected override void Callback(IDataElement dataElement, bool first, bool last)
		{
			// The null test runs before Length, so a null value never reaches Length or
			// CheckHouseAddressing. Elements that fail any test are dropped without notice.
			if (dataElement.Value != null && dataElement.Value.Length > 0 && this.CheckHouseAddressing(dataElement))
				base.Callback(dataElement, first, last);
		}
	}
}
