/*
 * Base for one per-sensor row of today's data. It holds the sensor's own address, a one-based
 * display index, a name, and an amount with its formatted text. The constructor builds the address
 * from a shared base address and sets the second level's index to the sensor's position. The
 * protected address properties can be set only by this type and types derived from it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses.House;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed
{
    public abstract class TodaysSensorDataItemBase : BaseModel
    {
        private double _amount;

        private string _amountText;

        protected const int BaseAddressLength = 2;

        private string _name;

        /// <summary>
        /// Index 0 keeps the second level's index from the given base address; any other index
        /// replaces it. Index 2 gives BaseAddress[1].Index of 2 and Index of 3. Convert.ToUInt16
        /// throws OverflowException above 65535.
        /// </summary>
        public TodaysSensorDataItemBase(IDataElementAddress baseAddress, uint index)
        {
            BaseAddress = new DataElementAddress(baseAddress);
            if (index != 0)
            {
                BaseAddress[1].Index = Convert.ToUInt16(index);
            }

            Index = index + 1;
        }

        protected IDataElementAddress WaterMeterAmountDataElementAddress { get; set; }

        protected IDataElementAddress DumpScaleAmountDataElementAddress { get; set; }

        protected IDataElementAddress MechScaleAmountDataElementAddress { get; set; }

        protected IDataElementAddress LoadCellAmountDataElementAddress { get; set; }

        protected IDataElementAddress LoadCellAmountReadoutsDataElementAddress { get; set; }

        protected IDataElementAddress DescriptionDataElementAddress { get; set; }

        public uint Index { get; }

        public IDataElementAddress BaseAddress { get; set; }

        /// <summary>
        /// As with the totals, an amount within double.Epsilon of zero reads as "0", and null or
        /// empty text reads as "-".
        /// </summary>
        public string AmountText
        {
            get
            {
                if (Math.Abs(_amount) <= double.Epsilon)
                {
                    return "0";
                }

                if (string.IsNullOrEmpty(_amountText))
                    return "-";

                return _amountText;
            }

            protected set
            {
                if (_amountText != value)
                {
                    _amountText = value;
                    OnPropertyChanged(nameof(AmountText));
                }
            }
        }

        /// <summary>
        /// Only a changed value is stored. It is formatted with N0, which updates AmountText and
        /// raises its notification.
        /// </summary>
        public double Amount
        {
            get => _amount;
            protected set
            {
                if (_amount != value)
                {
                    _amount = value;
                    AmountText = value.ToString("N0");
                }
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public override event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
}
