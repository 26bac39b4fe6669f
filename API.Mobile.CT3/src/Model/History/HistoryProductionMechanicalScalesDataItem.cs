/*
 * Builds one mechanical-scale history entry, or the live today entry when todaysValues is true. It
 * derives the age and today addresses from the base address and picks either the day or the week
 * totals-management addresses. Each incoming element first goes through the base TryUpdate;
 * TotalValue is then set either from the today-total address (today entry only) or from a history
 * total whose entry index matches this entry's index.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using API.Mobile.CT3.Resx;
using Addresses = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionMechanicalScalesDataItem : HistoryProductionDataItemBase
    {
        public IDataElementAddress TotalDataElementAddress { get; set; }

        /// <summary>
        /// Today-total address, matched only when TodaysValues is set. It points into the week or
        /// the day tree, as chosen in the constructor.
        /// </summary>
        private DataElementAddress _totalTodayAddress;
        private List<IDataElementAddress> _subscriptionAddresses;

        public HistoryProductionMechanicalScalesDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false)
            : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.Weight)
        {
            TodaysValues = todaysValues;

            #region Address's
            // Age and today are children of BaseAddress with identifiers 458 and 347 at index 0,
            // so each entry reads its own values.
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 458, 0));
            // Todays values for day and week
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 347, 0));

            // Week and day are told apart by the second-to-last part of the base address: if its
            // identifier equals 689, the week total addresses are used, otherwise the day ones.
            ushort factoryHasWeekAdressIdentifier = baseAddress[baseAddress.Count - 2].Identifier;
            ushort historyWeekIdentifier = 689;

            if (historyWeekIdentifier.Equals(factoryHasWeekAdressIdentifier))
            {
                TotalDataElementAddress = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
                _totalTodayAddress = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.HistoryWeek.TodaysValue.Today);
            }
            else
            {
                TotalDataElementAddress = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
                _totalTodayAddress = new DataElementAddress(Addresses.House.MechScalesFeedManagement.Consumption.TotalManagement.History.TodaysValue.Today);
            }
            #endregion
            if (todaysValues)
            {
                // Only the today entry builds this list, so only it can subscribe on its own.
                _subscriptionAddresses = new List<IDataElementAddress>(3)
                {
                    AgeDataElement.Address,
                    TodayDataElement.Address,
                    _totalTodayAddress
                };
            }
        }

        /// <summary>
        /// TryUpdate is the callback, so updates for these addresses reach the same handler that
        /// history callbacks use.
        /// </summary>
        public override async Task Subscribe()
        {
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate, false, null);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate, false, null);
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // The base handling runs first; the total checks below only add TotalValue on top of
            // it.
            base.TryUpdate(dataElement, first, last);

            if (TodaysValues && CheckHouseAddressing(dataElement)
                && DataElementAddress.AreEqual(dataElement.Address, _totalTodayAddress))
            {
                if (IsCT2)
                    TotalValue = BitConverter.ToUInt32(dataElement.Value, 0);
                else
                    TotalValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
            }
            // If the total scales didn't send total value due to running a batch.
            else if (DataElementAddress.AreEqual(dataElement.Address, TotalDataElementAddress, 0, 4) && 
                dataElement.Address[5].Index == BaseAddress[3].Index)
            {
                // This branch was reached by a partial match against TotalDataElementAddress, and
                // address part 5 had to equal BaseAddress part 3. For example, the entry at base
                // index 2 accepts only totals whose part 5 has index 2.
                if (IsCT2)
                {
                    // In CT2 there is no unit. The scale value should not get a unit.
                    TotalValue = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else
                {
                    // In CT3, output will be in Kg, g or Lb. Scale value should also get unit.
                    TotalValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
            }
        }
    }
}
