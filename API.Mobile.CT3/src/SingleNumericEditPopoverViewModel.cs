using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    /// <summary>
    /// View model of SingleNumericEditorView for one value of type T (uint or double). The editor
    /// checks the typed number against MinValue and MaxValue; SetValue writes it into Data (in
    /// the units shown) and sends it.
    /// </summary>
    public class SingleNumericEditPopoverViewModel<T> : ISingleNumericEditPopoverViewModel, INotifyPropertyChanged
        where T : IConvertible
    {
        /// <param name="headerText">The editor's heading.</param>
        /// <param name="data">The value that OK writes and sends.</param>
        /// <param name="propertyName">The name of the edited property of the page's model.</param>
        /// <param name="minValue">The smallest value accepted.</param>
        /// <param name="maxValue">The largest value accepted.</param>
        /// <param name="decimals">The decimals shown for the current value.</param>
        /// <param name="fieldIsNeg">Whether the editor offers the +/- key.</param>
        public SingleNumericEditPopoverViewModel(string headerText, DataType<T> data, string propertyName,
            T minValue, T maxValue, uint decimals = 0, bool fieldIsNeg = false)
        {
            HeaderText = headerText;
            Data = data;
            PropertyName = propertyName;
            Min = minValue;
            Max = maxValue;
            Decimals = decimals;
            AllowNegatives = fieldIsNeg;
        }

        public string HeaderText { get; }

        public DataType<T> Data { get; }

        public string PropertyName { get; }

        public T Min { get; }

        public T Max { get; }

        public uint Decimals { get; }

        public bool AllowNegatives { get; }

        public object MinValue => Min;

        public object MaxValue => Max;

        public string CurrentValueText => Data == null
            ? string.Empty
            : Convert.ToDouble(Data.GetValue(), CultureInfo.CurrentCulture).ToString("F" + Decimals, CultureInfo.CurrentCulture);

        public string RangeText => string.Format(CultureInfo.CurrentCulture, "{0} - {1}",
            Convert.ToDouble(Min, CultureInfo.CurrentCulture).ToString("F" + Decimals, CultureInfo.CurrentCulture),
            Convert.ToDouble(Max, CultureInfo.CurrentCulture).ToString("F" + Decimals, CultureInfo.CurrentCulture));

        /// <summary>
        /// Text that is no number, or lies outside the limits, changes and sends nothing.
        /// </summary>
        public async Task SetValue(string value, bool sendToAll)
        {
            if (Data == null || !double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out double number))
            {
                return;
            }
            if (number < Convert.ToDouble(Min, CultureInfo.CurrentCulture) || number > Convert.ToDouble(Max, CultureInfo.CurrentCulture))
            {
                return;
            }

            Data.SetValue(value);
            OnPropertyChanged(nameof(CurrentValueText));
            await Data.SendData(sendToAll);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
