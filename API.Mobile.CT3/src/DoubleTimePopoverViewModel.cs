using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3
{
    /// <summary>
    /// View model of ClocksDoubleTimeEditorView: two time editors under one heading, e.g. a
    /// "from" and a "to" time. Each half is an ordinary ClocksPopoverViewModel with its own value.
    /// </summary>
    public class DoubleTimePopoverViewModel : INotifyPropertyChanged
    {
        public DoubleTimePopoverViewModel(string headerText, ClocksPopoverViewModel viewModel1, ClocksPopoverViewModel viewModel2)
        {
            HeaderText = headerText;
            ViewModel1 = viewModel1;
            ViewModel2 = viewModel2;
        }

        public string HeaderText { get; }

        public ClocksPopoverViewModel ViewModel1 { get; }

        public ClocksPopoverViewModel ViewModel2 { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
