using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Model;

namespace API.Mobile.CT3
{
    /// <summary>
    /// View model of OutputSelectionView: one switch per output of the item's OutputsMask. The
    /// switches edit a copy of OutputsEnabled; SetValue writes the copy back to the item, which
    /// sends it.
    /// </summary>
    public class OutputSelectionViewModel : INotifyPropertyChanged
    {
        private readonly IOutputSelectionDataItem _item;
        private ulong _outputsEnabled;

        public OutputSelectionViewModel(string description, IOutputSelectionDataItem item)
        {
            Description = description;
            _item = item;
            _outputsEnabled = item.OutputsEnabled;

            // The outputs shown run from output 1 up to the highest output the mask names.
            ulong mask = item.OutputsMask;
            uint total = 0;
            while (mask != 0)
            {
                total++;
                mask >>= 1;
            }
            TotalOutputs = total;
        }

        public string Description { get; }

        public uint TotalOutputs { get; }

        public bool this[int index]
        {
            get => (_outputsEnabled & (1UL << index)) != 0;
            set
            {
                if (value)
                {
                    _outputsEnabled |= 1UL << index;
                }
                else
                {
                    _outputsEnabled &= ~(1UL << index);
                }
                OnPropertyChanged(nameof(SummaryText));
            }
        }

        /// <summary>
        /// How many outputs are switched on, e.g. "3 / 12".
        /// </summary>
        public string SummaryText
        {
            get
            {
                int count = 0;
                for (int i = 0; i < TotalOutputs; i++)
                {
                    if (this[i]) count++;
                }
                return count + " / " + TotalOutputs;
            }
        }

        /// <summary>
        /// Outputs beyond the mask are never sent as enabled.
        /// </summary>
        public void SetValue()
        {
            _item.OutputsEnabled = _outputsEnabled & _item.OutputsMask;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
