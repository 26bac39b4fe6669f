/*
 * Represents one water-meter history entry, or with todaysValues set, today's values, and keeps
 * its total up to date. The constructor derives the age and today child addresses from the base
 * address. It picks the week or day totals address by the identifier in the second-to-last part of
 * the base address. It subscribes these three addresses with TryUpdate as the callback. TryUpdate
 * sets the unit type and fills TotalValue only when a total's part-5 index matches part 3 of this
 * entry's base address.
 */
using static Valroza.CT3.UI.Application.Model.Addresses;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model.History
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    public class HistoryProductionWaterDataItem : HistoryProductionDataItemBase
    {
        public HistoryProductionWaterDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false) 
            : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.PulseFactor)
        {
            TodaysValues = todaysValues;

            // Both child elements sit under BaseAddress with index 0 and start with no value.
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 458, 0), null);
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 347, 0), null);

            var totalStringRef = baseAddress[baseAddress.Count - 2].Identifier;
            ushort weekTotalIdentifier = 689;
            // A second-to-last identifier of 689 selects the week totals address; any other
            // identifier selects the day one.
            if (weekTotalIdentifier.Equals(totalStringRef))
            {
                _totalTodayAddress = new DataElementAddress(House.WaterManagement.Consumption.TotalManagement.HistoryWeek.TodaysValue.Today);
            }
            else
            {
                _totalTodayAddress = new DataElementAddress(House.WaterManagement.Consumption.TotalManagement.History.TodaysValue.Today);
            }

            // Unsubscribe releases this same list with the same callback.
            _subscriptionAddresses = new List<IDataElementAddress>(3) { AgeDataElement.Address, TodayDataElement.Address, _totalTodayAddress };
        }

        DataElementAddress _totalTodayAddress;

        List<IDataElementAddress> _subscriptionAddresses;

        /// <summary>
        /// Subscribes the local variables.
        /// </summary>
        public async override System.Threading.Tasks.Task Subscribe()
        {
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        /// <summary>
        /// Unsubscribes the local variables.
        /// </summary>
        public async override System.Threading.Tasks.Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // Runs on every update before the base logic, so the unit type always matches the
            // current device.
            if (IsBreeder)
            {
                UnitType = ProductionHistoryUnitType.Volume;
            }
            else
            {
                UnitType = ProductionHistoryUnitType.PulseFactor;
            }
            base.TryUpdate(dataElement, first, last);

            //Today total of the Productionday.
            if (TodaysValues && CheckHouseAddressing(dataElement) && DataElementAddress.AreEqual(dataElement.Address, _totalTodayAddress, 0, 4, false))
            {
                // Only the matching entry takes the total: a total whose part 5 has index 2
                // updates only the item whose BaseAddress part 3 also has index 2.
                if (dataElement.Address[5].Index == BaseAddress[3].Index)
                {
                    TotalValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, House.WaterManagement.Consumption.TotalManagement.History.HistoryEntry.Today, 0, 4, false))
            {
                if (dataElement.Address[5].Index == BaseAddress[3].Index)
                {
                    // On CT2 the raw value is stored unchanged; other devices convert it through
                    // CalculateUnitTypeValue.
                    if (IsCT2)
                    {
                        TotalValue = BitConverter.ToUInt32(dataElement.Value, 0);
                    }
                    else
                    {
                        TotalValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
                    }
                }
            }
        }
    }
}
