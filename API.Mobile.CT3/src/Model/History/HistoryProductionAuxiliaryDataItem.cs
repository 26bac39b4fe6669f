/*
 * Represents one auxiliary-input history entry. It derives an age address and a today address from
 * its base address and decodes incoming values into DayNumber and ItemNumericValue. Only the
 * today's-values item builds its own subscription list, which Subscribe and Unsubscribe register
 * with TryUpdate as the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionAuxiliaryDataItem : HistoryProductionDataItemBase
    {
        private List<IDataElementAddress> _subscriptionAddresses;

        public HistoryProductionAuxiliaryDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false)
            : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.PulseFactor)
        {
            // Both element addresses are built from BaseAddress, so each item watches its own
            // entry.
            TodaysValues = todaysValues;

            // Prepare datetime data elements
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 458, 0));
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 347, 0));

            // Special case
            if (todaysValues)
            {
                // Only the today's-values item gets a list of its own; other items leave it unset.
                _subscriptionAddresses = new List<IDataElementAddress>(2);
                _subscriptionAddresses.Add(AgeDataElement.Address);
                _subscriptionAddresses.Add(TodayDataElement.Address);
            }
        }

        public override async Task Subscribe()
        {
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate, false);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate, false);
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            if (DataElementAddress.AreEqual(dataElement.Address, AgeDataElement.Address, false))
            {
                // Element values are read as their first four bytes, decoded in the platform's
                // byte order.
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDataElement.Address, false))
            {
                // Special cases
                if (IsCT2)
                {
                    // CT2 and breeder devices store the raw unsigned value unchanged. If no device
                    // flag matches, ItemNumericValue is left as it was.
                    ItemNumericValue = System.BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (IsBreeder)
                {
                    ItemNumericValue = System.BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else if (IsStandard)
                {
                    // The unit type is set before the conversion, so CalculateUnitTypeValue
                    // applies the pulse factor.
                    UnitType = ProductionHistoryUnitType.PulseFactor;
                    ItemNumericValue = CalculateUnitTypeValue(System.BitConverter.ToUInt32(dataElement.Value, 0));
                }
            }
        }
    }
}
