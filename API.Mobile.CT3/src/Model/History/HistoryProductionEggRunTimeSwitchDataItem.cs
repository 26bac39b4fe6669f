/*
 * Keeps one run-time switch history row in step with a device. The constructor builds two data
 * elements under the row's base address, and Subscribe registers them with the shared
 * communication manager. TryUpdate then turns each incoming value into DayNumber or a formatted
 * time text.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionEggRunTimeSwitchDataItem : HistoryProductionDataItemBase
    {
        private List<IDataElementAddress> _subscriptionAddresses;

        IDataElement _totalAddress { get; set; }

        private string _dayValue;

        public string DayValue
        {
            get { return _dayValue; }
            set
            {
                if (value == _dayValue) { return; }
                _dayValue = value;
            }
        }

        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once UnusedMember.Global
        public HistoryProductionEggRunTimeSwitchDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false) : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.Weight)
        {
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 0x01CA, 0), null);
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 0x00F3, 0), null);
            // The capacity of 2 matches the two addresses; Unsubscribe must receive this same list
            // and callback to undo Subscribe.
            _subscriptionAddresses = new List<IDataElementAddress>(2)
            {
                AgeDataElement.Address,
                TodayDataElement.Address,
            };
        }

        public override async Task Subscribe()
        {
            await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        public override async Task Unsubscribe()
        {
            await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }

        public override void UpdateIndex(ushort index)
        {
            base.UpdateIndex(index);
        }

        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // Elements whose address matches neither branch are left untouched.
            if (DataElementAddress.AreEqual(dataElement.Address, AgeDataElement.Address))
            {
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDataElement.Address))
            {
                // The running time is read as an unsigned 32-bit number from the first four bytes
                // and stored as hours-and-minutes text, so the row shows a string rather than the
                // raw count.
                ItemTimeValue = UnitConverter.ConvertTimeToUIString(BitConverter.ToUInt32(dataElement.Value, 0), UnitConverter.TimeFormat.HoursMinutes);
            }
        }
    }
}
