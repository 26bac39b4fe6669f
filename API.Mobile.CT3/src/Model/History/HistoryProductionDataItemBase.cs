/*
 * Models one row of production history, with a day number, a today value and a total, and calls
 * OnPropertyChanged when most of its values change. Derived types assign AgeDataElement and
 * TodayDataElement. After that, TryUpdate matches incoming data elements by address and decodes
 * their bytes into DayNumber or ItemNumericValue. Those setters then produce the display strings
 * DayNumberText and ItemValueText. UpdateIndex points both elements at another history slot, and
 * SortKey drives CompareTo ordering and the SortChange event.
 */
using System;
using LanriLin.Communication.Facp;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.History
{
    public abstract class HistoryProductionDataItemBase : BaseModel, IComparable, IHistoryItem
    {
        private uint _sortKey;
        private int _dayNumber;
        private string _dayNumberText;
        /// <summary>
        /// Starts empty so ItemValueText reads "0" before any value arrives.
        /// </summary>
        private string _itemValueText = string.Empty;
        private uint _itemNumericValue;
        private uint _totalValue;
        private string _itemTimeValue;
        private bool _totalIsVisible;
        private ProductionHistoryUnitType _unitType;

        public HistoryProductionDataItemBase(IDataElementAddress baseAddress, int baseAddressLength, ProductionHistoryUnitType unitType)
        {
            BaseAddress = baseAddress;
            BaseAddressLength = baseAddressLength;
            _unitType = unitType;
        }

        public uint SortKey
        {
            get => _sortKey;
            // Raises SortChange rather than a property notification, and only when the key
            // actually changes.
            set
            {
                if (value != _sortKey)
                {
                    _sortKey = value;
                    OnSortChange(null);
                }
            }
        }

        public event EventHandler SortChange;

        public ProductionHistoryUnitType UnitType
        {
            get => _unitType;
            // Changing the unit does not recompute an ItemNumericValue that is already stored; it
            // only affects later calls to CalculateUnitTypeValue.
            set
            {
                if (_unitType != value)
                {
                    _unitType = value;
                }
            }
        }

        public IDataElementAddress BaseAddress { get; }

        public int BaseAddressLength { get; }

        public bool TotalIsVisible
        {
            get => _totalIsVisible;

            set
            {
                if (value == _totalIsVisible) return;
                _totalIsVisible = value;
                OnPropertyChanged(nameof(TotalIsVisible));
            }
        }

        public int DayNumber
        {
            get => _dayNumber;
            set
            {
                // Because _dayNumber starts at 0, assigning 0 first returns here and DayNumberText
                // stays null.
                if (value == _dayNumber) return;
                _dayNumber = value;
                // The "no day" value depends on IsCT2. For example, 65535 shows as "--" when IsCT2
                // is true but as "65535" otherwise, where only int.MinValue counts as missing.
                var invalidVal = IsCT2 ? 65535 : int.MinValue;
                DayNumberText = _dayNumber != invalidVal ? DayNumber.ToString() : "--";
            }
        }

        
        [CanBeNull]
        public string DayNumberText
        {
            get => _dayNumberText;
            set
            {
                if (value == _dayNumberText) return;
                _dayNumberText = value;
                OnPropertyChanged(nameof(DayNumberText));
            }
        }

        protected uint ItemNumericValue
        {
            get => _itemNumericValue;
            set
            {
                if (value == _itemNumericValue) return;
                _itemNumericValue = value;
                // ItemTimeValue also writes ItemValueText, so whichever setter ran last decides
                // the shown text.
                ItemValueText = _itemNumericValue.ToString();
                OnPropertyChanged(nameof(ItemNumericValue));
            }
        }

        public string ItemValueText
        {
            // Only an empty string is replaced by "0"; a null value passes through unchanged.
            get => _itemValueText == string.Empty ? "0" : _itemValueText;
            set
            {
                // There is no equality check, so every assignment raises a notification.
                _itemValueText = value; 
                OnPropertyChanged(nameof(ItemValueText));
            }
        }

        public string ItemTimeValue
        {
            get => _itemTimeValue;
            set
            {
                if (value == _itemTimeValue) return;
                _itemTimeValue = value;
                ItemValueText = _itemTimeValue;
                OnPropertyChanged(nameof(ItemTimeValue));
            }
        }

        public uint TotalValue
        {
            get => _totalValue;

            set
            {
                if (value == _totalValue) return;
                _totalValue = value;
                OnPropertyChanged(nameof(TotalValue));
            }
        }

        public bool TodaysValues { get; protected set; }

        protected IDataElement AgeDataElement { get; set; }

        protected IDataElement TodayDataElement { get; set; }
        
        protected IDataElement TodayTimeDataElement { get; set; }

        public int CompareTo(object obj)
        {
            // A null or non-history argument leaves result at 0 and compares as equal. Otherwise
            // items sort in ascending SortKey order.
            var objItem = obj as HistoryProductionDataItemBase;
            var result = 0;

            if (objItem != null)
            {
                if (objItem.SortKey > SortKey)
                {
                    result = -1;
                }
                else if (objItem.SortKey < SortKey)
                {
                    result = 1;
                }
            }

            return result;
        }

        public virtual void TryUpdate(IDataElement dataElement, bool first, bool last)
        {
            // Addresses with more than seven parts are ignored.
            if (dataElement.Address.Count > 7)
            {
                return;
            }

            // AgeDataElement and TodayDataElement must be assigned before this runs, because their
            // addresses are read unconditionally.
            if (DataElementAddress.AreEqual(dataElement.Address, AgeDataElement.Address, false))
            {
                // Only the first four bytes of Value are decoded.
                DayNumber = BitConverter.ToInt32(dataElement.Value, 0);
            }
            else if (DataElementAddress.AreEqual(dataElement.Address, TodayDataElement.Address, false))
            {
                if (IsCT2)
                {
                    ItemNumericValue = BitConverter.ToUInt32(dataElement.Value, 0);
                }
                else
                {
                    // Outside IsCT2, the raw value is scaled by the current unit type before it is
                    // stored.
                    ItemNumericValue = CalculateUnitTypeValue(BitConverter.ToUInt32(dataElement.Value, 0));
                }
            }
        }
        
        public virtual void UpdateIndex(ushort index)
        {
            // The index goes into the second address part of both elements. TodayTimeDataElement
            // is not changed here.
            AgeDataElement.Address[1].Index = index;
            TodayDataElement.Address[1].Index = index;
        }

        public uint CalculateUnitTypeValue(uint value)
        {
            uint calculatedValue = 0;

            // Unit types without a case return 0.
            switch (_unitType)
            {
                case ProductionHistoryUnitType.PulseFactor:
                    // Integer division drops the remainder, so 12345 becomes 123.
                    calculatedValue = value / 100u;
                    break;

                case ProductionHistoryUnitType.Weight:
                    calculatedValue = Convert.ToUInt32(UnitConverter.ConvertWeightToUI(value));
                    break;

                case ProductionHistoryUnitType.Volume:
                    calculatedValue = Convert.ToUInt32(UnitConverter.ConvertVolumeToUI(value));
                    break;
            }

            return calculatedValue;
        }

        protected virtual void OnSortChange(EventArgs e)
        {
            // The null-conditional call skips raising when nothing is subscribed.
            SortChange?.Invoke(this, e);
        }
    }
}
