/*
 * Represents one feeder fill history entry under a base address, built with the Weight unit type.
 * It subscribes to its age, amount and preset elements and turns incoming raw values into
 * DayNumber, Amount and Preset. Amount and Preset raise a property change only when the value
 * differs.
 */
using System;
using LanriLin.Communication.Facp;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionFeederFillDataItem : HistoryProductionDataItemBase
    {
        private List<IDataElementAddress> _subscriptionAddresses;
        private double _amount;
        private double _preset;
        private IDataElement PresetDataElement { get; set; }

        #region Public

        public HistoryProductionFeederFillDataItem(IDataElementAddress baseAddress, int baseAddressLength, bool todaysValues = false)
            : base(baseAddress, baseAddressLength, ProductionHistoryUnitType.Weight)
        {
            TodaysValues = todaysValues;
            // Each child address extends BaseAddress with its own part and index 0; UpdateIndex
            // later changes part 1.
            AgeDataElement = new DataElement(new DataElementAddress(BaseAddress, 458, 0));
            TodayDataElement = new DataElement(new DataElementAddress(BaseAddress, 126, 0));
            PresetDataElement = new DataElement(new DataElementAddress(BaseAddress, 729, 0));
            _subscriptionAddresses = new List<IDataElementAddress>(3)
            {
                AgeDataElement.Address,
                TodayDataElement.Address,
                PresetDataElement.Address
            };
        }

        #region Properties

        public double Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Returning early avoids a property change event when the value is unchanged.
                if (value == _amount)
                {
                    return;
                }

                _amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        public double Preset
        {
            get
            {
                return _preset;
            }
            set
            {
                if (value == _preset)
                {
                    return;
                }

                _preset = value;
                OnPropertyChanged(nameof(Preset));
            }
        }
        #endregion

        public async override Task Subscribe()
        {
            bool result = await App.CommunicationManager.Subscribe(_subscriptionAddresses, TryUpdate);
        }

        public async override Task Unsubscribe()
        {
            bool result = await App.CommunicationManager.Unsubscribe(_subscriptionAddresses, TryUpdate);
        }

        public override void UpdateIndex(ushort index)
        {
            // The preset element is private to this class, so its part 1 index is set here before
            // base.UpdateIndex runs.
            PresetDataElement.Address[1].Index = index;
            base.UpdateIndex(index);
        }

        /// <summary>
        /// Matches the element against the three addresses; others are ignored. Age is read as
        /// Int32, while amount and preset are read as UInt32 and converted by
        /// CalculateUnitTypeValue. There is no length check here, unlike the parent Callback.
        /// </summary>
        public override void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            if (DataElementAddress.AreEqual(dataElement.Address, AgeDataElement.Address, false))
            {
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDataElement.Address, false))
            {
                Amount = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, PresetDataElement.Address, false))
            {
                Preset = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
            }
        }
        #endregion
    }
}
