/*
 * Holds one dump-scale production history entry, or the todays-values entry, and fills in its
 * total from the feed consumption total data. The constructor derives the age and today addresses
 * from the base address and picks either day or week total addresses. Only a todays-values item
 * builds its own subscription list. TryUpdate passes each element to the base and then sets
 * TotalValue when the element is the matching total.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using API.Mobile.CT3.Resx;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionDumpScalesDataItem : HistoryProductionDataItemBase
    {
        private DataElementAddress _totalTodayAddress;
        private List<IDataElementAddress> _subscriptionAddresses;

        public HistoryProductionDumpScalesDataItem(IDataElementAddress baseAddress,
            int baseAddressLength, bool todaysValues = false)
            : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.Weight)
        {
            TodaysValues = todaysValues;

            // The age and today elements extend the item's base address with fixed parts.
            AgeDataElement = new DataElement(
                new DataElementAddress(BaseAddress, 458, 0));

            TodayDataElement = new DataElement(
                new DataElementAddress(BaseAddress, 347, 0));

            
            // The identifier of the second-to-last base address part decides the mode: 689 selects
            // the HistoryWeek total addresses, and any other value selects the History ones.
            ushort addressTotal = baseAddress[baseAddress.Count - 2].Identifier;
            if (689 == addressTotal)
            {
                TotalDataElementAddress =
                    new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.HistoryWeek.HistoryEntry.Today);
                _totalTodayAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.HistoryWeek.TodaysValue.Today);
            }
            else
            {
                TotalDataElementAddress = 
                    new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.History.HistoryEntry.Today);
                _totalTodayAddress = new DataElementAddress(Valroza.CT3.UI.Application.Model.Addresses.House.FeedManagement.Consumption.TotalManagement.History.TodaysValue.Today);
            }

            // Ordinary history entries stop here and leave _subscriptionAddresses unset; only the
            // todays-values item lists its age, today and total addresses for Subscribe and
            // Unsubscribe.
            if (!todaysValues)
            {
                return;
            }

            _subscriptionAddresses = new List<IDataElementAddress>
            {
                AgeDataElement.Address,
                TodayDataElement.Address,
                _totalTodayAddress
            };
        }

        public IDataElementAddress TotalDataElementAddress { get; set; }

        public override async Task Subscribe()
        {
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // The unit type is reset on every update from the device type; when the device is
            // neither standard nor breeder, the current unit type is kept.
            if (IsStandard) UnitType = ProductionHistoryUnitType.PulseFactor;
            else if (IsBreeder) UnitType = ProductionHistoryUnitType.Weight;

            base.TryUpdate(dataElement, first, last);

            // The todays-values total is converted with CalculateUnitTypeValue on every device
            // type.
            if (TodaysValues && CheckHouseAddressing(dataElement) &&
                DataElementAddress.AreEqual(dataElement.Address, _totalTodayAddress))
            {
                TotalValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TotalDataElementAddress, 0, 4) &&
                     dataElement.Address[5].Index == BaseAddress[3].Index)
            {
                if (IsCT2)
                    TotalValue = BitConverter.ToUInt32(dataElement.Value, 0);
                else
                    TotalValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
            }
        }
    }
}
