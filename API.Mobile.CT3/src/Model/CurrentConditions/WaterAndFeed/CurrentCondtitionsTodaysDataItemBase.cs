/*
 * Base for the today summaries. It holds the sensor, name and unit captions, a caption for the
 * total, and the total amount with its formatted text, and raises PropertyChanged for each caption
 * or text change. The water summary writes its scaled raw value to AmountTotal and passes it on to
 * TotalAmount, which formats it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LanriLin.Communication.Facp;
using Xamarin.Essentials;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed
{
    public class CurrentCondtitionsTodaysDataItemBase : BaseModel
    {
        
        private string _sensorResourceText;
        
        private string _nameResourceText;
        
        private string _unitResourceText;
        private double _totalAmount;
        private string _totalAmountText;
        private string _totalAmountResourceText;

        public CurrentCondtitionsTodaysDataItemBase()
        {
        }

        public string SensorResourceText
        {
            get => _sensorResourceText;
            set
            {
                _sensorResourceText = value;
                OnPropertyChanged(nameof(SensorResourceText));
            }
        }

        public string NameResourceText
        {
            get => _nameResourceText;
            set
            {
                _nameResourceText = value;
                OnPropertyChanged(nameof(NameResourceText));
            }
        }

        public string UnitResourceText
        {
            get => _unitResourceText;
            set
            {
                _unitResourceText = value;
                OnPropertyChanged(nameof(UnitResourceText));
            }
        }

        /// <summary>
        /// Working value written by derived callbacks. It raises no notification until it is copied
        /// into TotalAmount.
        /// </summary>
        protected double AmountTotal { get; set; }

        /// <summary>
        /// A total within double.Epsilon of zero reads as "0" even if no text was set. Otherwise,
        /// null or empty text reads as "-".
        /// </summary>
        public string TotalAmountText
        {
            get
            {
                if (Math.Abs(_totalAmount) <= double.Epsilon)
                {
                    return "0";
                }

                if (string.IsNullOrEmpty(_totalAmountText))
                    return "-";

                return _totalAmountText;
            }

            set
            {
                if (value == _totalAmountText) return;
                _totalAmountText = value;
                OnPropertyChanged(nameof(TotalAmountText));
            }
        }

        /// <summary>
        /// Setting an unchanged value does nothing. A new value is formatted with N0, so 1234.6
        /// becomes "1,235" under a culture that groups with commas. The change notification comes
        /// from TotalAmountText, not from this property.
        /// </summary>
        public double TotalAmount
        {
            get => _totalAmount;
            set
            {
                if (value == _totalAmount) return;
                _totalAmount = value;
                TotalAmountText = value.ToString("N0");
            }
        }

        public string TotalAmountResourceText
        {
            get => _totalAmountResourceText;
            set
            {
                if (value == _totalAmountResourceText) return;
                _totalAmountResourceText = value;
                OnPropertyChanged(nameof(TotalAmountResourceText));
            }
        }

        public override event PropertyChangedEventHandler PropertyChanged;

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
