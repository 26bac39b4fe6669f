/*
 * Tracks load-cell weight production history for one entry. The constructor builds age and today
 * elements off the base address and picks the total addresses from either the week-history or the
 * plain-history tree. Only when todaysValues is set does it fill a three-address list that
 * Subscribe and Unsubscribe pass along with TryUpdate as the callback. TryUpdate runs the base
 * handling first, then sets TotalValue from a matching total element.
 */
namespace API.Mobile.CT3.Model.History
{
	using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
	using System.Threading.Tasks;
	using LanriLin.Communication.Facp;
	using static Valroza.CT3.UI.Application.Model.Addresses.House;

	public class HistoryProductionLoadCellsDataItem : HistoryProductionDataItemBase
	{
		private DataElementAddress _totalTodayAddress;

		private System.Collections.Generic.List<IDataElementAddress> _subscriptionAddresses;

		public HistoryProductionLoadCellsDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false)
			: base(baseAddress, baseAddressLength, ProductionHistoryUnitType.Weight)
		{
			this.TodaysValues = todaysValues;

			this.AgeDataElement = new DataElement(new DataElementAddress(this.BaseAddress, 458, 0), null);
			this.TodayDataElement = new DataElement(new DataElementAddress(this.BaseAddress, 347, 0), null);

			// Requires a base address with at least two segments; the second-to-last segment's
			// identifier decides which history tree is used.
			ushort addressIdentifier = baseAddress[baseAddress.Count - 2].Identifier;
			ushort historyWeekIdentifier = 689;

			// A match selects the week-history total addresses; any other identifier falls back to
			// the plain history addresses.
			if (historyWeekIdentifier.Equals(addressIdentifier))
			{
				this.TotalDataElementAddress = new DataElementAddress(House.LoadCellsFeedManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
				this._totalTodayAddress = new DataElementAddress(House.LoadCellsFeedManagement.Consumption.TotalManagement.HistoryWeek.TodaysValue.Today);
			}
			else
			{
				this.TotalDataElementAddress = new DataElementAddress(House.LoadCellsFeedManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
				this._totalTodayAddress = new DataElementAddress(House.LoadCellsFeedManagement.Consumption.TotalManagement.History.TodaysValue.Today);
			}

			// Without todaysValues, _subscriptionAddresses stays unset.
			if (!todaysValues)
			{
				return;
			}

			// Capacity 3 matches the age, today and today-total addresses added below.
			this._subscriptionAddresses = new System.Collections.Generic.List<IDataElementAddress>(3)
			{
				this.AgeDataElement.Address,
				this.TodayDataElement.Address,
				this._totalTodayAddress
			};
		}

		public IDataElementAddress TotalDataElementAddress { get; set; }

		public override async Task Subscribe()
		{
			await App.CommunicationManager.Subscribe(this._subscriptionAddresses, this.TryUpdate);
		}

		public override async Task Unsubscribe()
		{
			await App.CommunicationManager.Unsubscribe(this._subscriptionAddresses, this.TryUpdate);
		}

		public override void TryUpdate(IDataElement dataElement, bool first, bool last)
		{
			// Base controlled values.
			base.TryUpdate(dataElement, first, last);

			if (this.TodaysValues)
			{
				// In today mode the today-total element is handled here, and the return skips the
				// history-entry comparison below.
				if (this.CheckHouseAddressing(dataElement) &&
					DataElementAddress.AreEqual(dataElement.Address, this._totalTodayAddress, false))
				{
					// Reads four bytes from offset 0 as an unsigned 32-bit count, so Value must
					// hold at least four bytes, then converts it to the weight unit.
					this.TotalValue = this.CalculateUnitTypeValue(System.BitConverter.ToUInt32(dataElement.Value, 0));
					return;
				}
			}

			// A history total only counts when its address matches TotalDataElementAddress over
			// the span given by 0 and 4, and its index at position 5 equals the base address's
			// index at position 3.
			if (DataElementAddress.AreEqual(dataElement.Address, this.TotalDataElementAddress, 0, 4, false)
				&& dataElement.Address[5].Index == this.BaseAddress[3].Index) // Use index here as short is too small to hold the 87000 days.
			{
				this.TotalValue = this.CalculateUnitTypeValue(System.BitConverter.ToUInt32(dataElement.Value, 0));
			}
		}
	}
}
