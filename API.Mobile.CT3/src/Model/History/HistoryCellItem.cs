using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// A history node as shown in a list: title, index, icon and the view to open. Setting a
    /// property raises no PropertyChanged; only subclasses can call OnPropertyChanged.
    /// </summary>
    public class HistoryCellItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public HistoryCellItem() { }
        public HistoryCellItem(int nodeIndex, string name, string icon, Type target)
        {
            Index = nodeIndex;
            Title = name;
            IconSource = icon;
            TargetType = target;
        }

        // The name of the History node
        public string Title { get; set; } = "";

        // The index of the history node.
        public int Index { get; set; }

        // The icon that goes with the node.
        public string IconSource { get; set; }

        // The View type for the history node.
        public Type TargetType { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
