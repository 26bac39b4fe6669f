/*
 * Holds the six weighing values of one bird weigher entry as raw numbers and turns them, with
 * their labels, into the display strings of one carousel page. TryUpdate is the only way values
 * come in: it checks the entry index in the address, stores the matching field and raises
 * PropertyChanged for that field's text property, so a bound page refreshes only that line.
 * Weights show "--" until their first value arrives.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using LanriLin.Communication.Facp;

using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.CurrentConditions.BirdWeight
{
    /// <summary>
    /// One page of the bird weight carousel: today's weighing result of one bird weigher entry,
    /// index 0 for the house and 1, 2 for the scales.
    /// </summary>
    public class BirdWeightCarouselItem : INotifyPropertyChanged
    {
        /// <summary>
        /// int.MinValue marks a weight not yet received, and WeightText shows that value as "--".
        /// </summary>
        private int _weight = int.MinValue;
        private int _growth = int.MinValue;
        private int _standard = int.MinValue;
        /// <summary>
        /// The unsigned fields have no such marker, so before their first value they show "0" and
        /// "0%".
        /// </summary>
        private uint _number;
        private uint _uniformity;
        private uint _covariance;

        public BirdWeightCarouselItem(ushort index)
        {
            Index = index;
            // Any index other than 0 and 1 takes the second scale title, whether it is 2 or
            // larger.
            switch (index)
            {
                case 0:
                    TitleText = Resx.AppResources.CurrentConditions_BirdData_Weight_House;
                    break;
                case 1:
                    TitleText = Resx.AppResources.CurrentConditions_BirdData_Weight_Scale1;
                    break;
                default:
                    TitleText = Resx.AppResources.CurrentConditions_BirdData_Weight_Scale2;
                    break;
            }
        }

        public ushort Index { get; }

        public string TitleText { get; }

        public string BirdWeightLabelText => Resx.AppResources.CurrentConditions_BirdData_Weight_BirdWeight;
        public string GrowthLabelText => Resx.AppResources.CurrentConditions_BirdData_Weight_Growth;
        public string StandardLabelText => Resx.AppResources.CurrentConditions_BirdData_Weight_Standard;
        public string NumberLabelText => Resx.AppResources.CurrentConditions_BirdData_Weight_Number;
        public string UniformityLabelText => Resx.AppResources.CurrentConditions_BirdData_Weight_Uniformity;
        public string CovarianceLabelText => Resx.AppResources.CurrentConditions_BirdData_Weight_Covariance;

        public string BirdWeightText => WeightText(_weight);
        public string GrowthText => WeightText(_growth);
        public string StandardText => WeightText(_standard);
        public string NumberText => _number.ToString();
        public string UniformityText => _uniformity + "%";
        public string CovarianceText => _covariance + "%";

        private static string WeightText(int value)
        {
            // The unit text is read each time the property is read, so after a unit change the
            // next read shows the new unit.
            return value == int.MinValue ? "--" : UnitConverter.ConvertBirdWeightToUI(value) + " " + UnitConverter.CurrentBirdWeightUnitText;
        }

        /// <summary>
        /// Takes the value when its address is one of this entry's fields; the entry index is
        /// address part 1.
        /// </summary>
        public bool TryUpdate(IDataElement dataElement)
        {
            IDataElementAddress address = dataElement.Address;
            // Part 1 of the address is the entry. A value for entry 2 is refused here by items 0
            // and 1 and taken only by item 2. Addresses with fewer than three parts are refused
            // before part 1 is read.
            if (address.Count < 3 || address[1].Index != Index)
            {
                return false;
            }

            if (DataElementAddress.IsBaseEqual(address, Addr.House.BirdWeigher.BirdWeight))
            {
                // BitConverter reads the first four bytes, and a shorter value throws. The
                // Callback of CurrentConditionsBirdWeightData catches that exception.
                _weight = BitConverter.ToInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(BirdWeightText));
            }
            else if (DataElementAddress.IsBaseEqual(address, Addr.House.BirdWeigher.BirdGrowth))
            {
                _growth = BitConverter.ToInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(GrowthText));
            }
            else if (DataElementAddress.IsBaseEqual(address, Addr.House.BirdWeigher.BirdStandard))
            {
                _standard = BitConverter.ToInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(StandardText));
            }
            else if (DataElementAddress.IsBaseEqual(address, Addr.House.BirdWeigher.BirdNumber))
            {
                _number = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(NumberText));
            }
            else if (DataElementAddress.IsBaseEqual(address, Addr.House.BirdWeigher.BirdUniformity))
            {
                _uniformity = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(UniformityText));
            }
            else if (DataElementAddress.IsBaseEqual(address, Addr.House.BirdWeigher.BirdCovariance))
            {
                _covariance = BitConverter.ToUInt32(dataElement.Value, 0);
                OnPropertyChanged(nameof(CovarianceText));
            }
            else
            {
                // False lets the caller offer the value to the next item.
                return false;
            }
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name only when none is passed. TryUpdate always passes the
        /// text property's name explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
