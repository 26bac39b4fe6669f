/*
 * Holds one feed-line production history entry, or today's values, as a day number and a runtime
 * formatted as hours and minutes. The constructor derives the age and runtime element addresses
 * from the entry's base address. TryUpdate matches each incoming element against those two
 * addresses to set DayNumber or ItemTimeValue. Only an item built with todaysValues set gets a
 * subscription list for Subscribe and Unsubscribe.
 */
namespace API.Mobile.CT3.Model.History
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using LanriLin.Communication.Facp;

    public class HistoryProductionFeedLineDataItem : HistoryProductionDataItemBase
    {
        #region Private

        #region Attributes

        private List<IDataElementAddress> _subscriptionAddresses;

        private IDataElement _todayTimeDataElement;
        #endregion Attributes

        #endregion Private

        #region Constructor

        public HistoryProductionFeedLineDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false) : 
            base(baseAddress, baseAddressLength, ProductionHistoryUnitType.PulseFactor)
        {
            TodaysValues = todaysValues;
            // Both elements sit at fixed offsets under BaseAddress, so items built from different
            // base addresses each read their own age and runtime.
            AgeDataElement = new DataElement(
                new DataElementAddress(BaseAddress, 0x01CA, 0));
            TodayDataElement = new DataElement(
                new DataElementAddress(BaseAddress, 0x00F3, 0));

            if (todaysValues)
            {
                _subscriptionAddresses = new List<IDataElementAddress>(2)
                {
                    AgeDataElement.Address,                    
                    TodayDataElement.Address,
                };
            }
        }

        #endregion Constructor

        #region public Methods

        public override async Task Subscribe()
        {
            // TryUpdate is the handler, so notifications for either address come back through its
            // address matching.
            await App.CommunicationManager.Subscribe(
                _subscriptionAddresses, 
                TryUpdate);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(
                _subscriptionAddresses,
                TryUpdate);
        }

        public override void TryUpdate(
            IDataElement dataElement,
            bool first,
            bool last)
        {
            if (DataElementAddress.AreEqual(
                dataElement.Address,
                AgeDataElement.Address,
                false))
            {
                DayNumber = (BitConverter.ToInt32(dataElement.Value, 0));
                // Returning here ends handling of an age element before it reaches the runtime
                // check.
                return;
            }
            // check for today's time avg result
            if (DataElementAddress.AreEqual(dataElement.Address, 
                TodayDataElement.Address, false))
            {
                // On CT2 the raw value is multiplied by 60 before formatting, so a raw 90 becomes
                // 5400 seconds, which is one hour thirty minutes. Otherwise the raw value is taken
                // as seconds.
                var seconds = BitConverter.ToUInt32(dataElement.Value, 0);
                if (IsCT2)
                {
                    seconds *= 60;
                }
                ItemTimeValue = UnitConverter.ConvertTimeToUIString(
                    seconds,
                    UnitConverter.TimeFormat.HoursMinutes);
            }
        }

        #endregion public Methods
    }
}
