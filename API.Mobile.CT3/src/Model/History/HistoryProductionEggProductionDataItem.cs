/*
 * Keeps one egg production history row in step with a device. The constructor builds three data
 * elements under the row's base address, and Subscribe registers their addresses with the shared
 * communication manager. Each incoming element is then routed by TryUpdate to DayNumber, DayValue
 * or Total. Subscribe and Unsubscribe pass the same list and callback, so they act as a matching
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionEggProductionDataItem : HistoryProductionDataItemBase
    {
        /// <summary>
        /// Built once in the constructor and handed to both Subscribe and Unsubscribe; it holds
        /// exactly the three addresses TryUpdate recognises.
        /// </summary>
        private List<IDataElementAddress> _subscriptionAddresses;

        IDataElement _totalAddress { get; set; }

        private int _dayValue;

        public int DayValue
        {
            get { return _dayValue; }
            set
            {
                // Equal values return early, so a repeated reading of, say, 42 raises no second
                // change notification.
                if (value == _dayValue) { return; }
                _dayValue = value;
                OnPropertyChanged(nameof(DayValue));
            }
        }

        private string _dayValueText;
        

        private int _total;

        /// <summary>
        /// Raises a property change, so a bound view is told when the total changes.
        /// </summary>
        public int Total
        {
            get { return _total; }
            set
            {
                if (value == _total) { return; }
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }

        private string _totalText;
        

        // ReSharper disable once MemberCanBeProtected.Global
        // ReSharper disable once UnusedMember.Global
        public HistoryProductionEggProductionDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false) : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.Weight)
        {
            var listIndex = baseAddress[baseAddress.Count - 3].Identifier;
            
            // Each address is the inherited BaseAddress extended by one fixed identifier and a
            // zero; the elements start with a null value, and only their addresses are used
            // afterwards.
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 0x01CA, 0), null);
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 0x02C0, 0), null);
            _totalAddress = new DataElement(new DataElementAddress(BaseAddress, 0x0169, 0), null);
            _subscriptionAddresses = new List<IDataElementAddress>
            {
                AgeDataElement.Address,
                TodayDataElement.Address,
                _totalAddress.Address,
            };
        }

        [CanBeNull]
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
            // Addresses are compared by value through AreEqual; an element matching none of the
            // three branches is ignored.
            if (DataElementAddress.AreEqual(dataElement.Address, AgeDataElement.Address))
            {
                // Only the first four bytes are read as an Int32, so a value shorter than four
                // bytes makes BitConverter throw.
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDataElement.Address))
            {
                DayValue = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, _totalAddress.Address))
            {
                Total= BitConverter.ToInt32(dataElement.Value, 0);
            }
        }
    }
}
