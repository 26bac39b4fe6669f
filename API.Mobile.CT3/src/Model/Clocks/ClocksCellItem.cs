/*
 * Holds the index, title, icon source and target type for one clock cell, set through the
 * constructor or the property setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3.Model.Clocks
{
    public class ClocksCellItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int Index { get; set; }

        /// <summary>
        /// Defaults to an empty string, so a cell built with the parameterless constructor has an
        /// empty title rather than null.
        /// </summary>
        public string Title { get; set; } = "";

        public string IconSource { get; set; }

        public Type TargetType { get; set; }

        public ClocksCellItem()
        {
        }

        public ClocksCellItem(int nodeIndex, string name, string icon, Type target)
        {
            Index = nodeIndex;
            Title = name;
            IconSource = icon;
            TargetType = target;
        }

        /// <summary>
        /// None of the auto properties call this, so assigning them raises no PropertyChanged; only
        /// subclasses can raise it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
