/*
 * Keeps one generator entry of production history up to date. The constructor derives two element
 * addresses from the base address, and TryUpdate decodes incoming values for them into a day
 * number and an hours-and-minutes time string. Subscribe and Unsubscribe register TryUpdate with
 * the app's communication manager as the callback for those addresses.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionGeneratorDataItem : HistoryProductionDataItemBase
    {
        private List<IDataElementAddress> _subscriptionAddresses;

        private IDataElement _todayTimeDataElement;

        public HistoryProductionGeneratorDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false) 
            : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.PulseFactor)
        {
            TodaysValues = todaysValues;

            // Both elements are built from BaseAddress with index 0, so they follow whichever
            // entry the base address points at.
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 458, 0), null);
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 243, 0), null);

            // Only an item created with todaysValues set builds its own subscription list;
            // otherwise _subscriptionAddresses is left unset.
            if (!todaysValues)
                return;

            _subscriptionAddresses = new List<IDataElementAddress>(2) { AgeDataElement.Address, TodayDataElement.Address };
        }

        /// <summary>
        /// Elements matching neither address are ignored. A matching value needs at least four
        /// bytes, because BitConverter reads a 32-bit number from offset 0.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            if (DataElementAddress.AreEqual(dataElement.Address, AgeDataElement.Address))
            {
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDataElement.Address))
            {
                // The raw value is read as unsigned 32-bit and rendered in hours-and-minutes form
                // for display.
                var time = BitConverter.ToUInt32(dataElement.Value, 0);
                ItemTimeValue = UnitConverter.ConvertTimeToUIString(time, UnitConverter.TimeFormat.HoursMinutes);
            }
        }

        public override async Task Subscribe()
        {
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }
    }
}
