/*
 * Describes one entry in a management list: an index, a title, an icon source and a target Type,
 * set through the four-argument constructor or one property at a time.
 */
using System;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Management
{
    public class ManagementCellItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int Index { get; set; }
        public string IconSource { get; set; }
        /// <summary>
        /// Defaults to an empty string, so an item built with the parameterless constructor still
        /// has a non-null Title.
        /// </summary>
        public string Title { get; set; } = "";

        public Type TargetType { get; set; }

        public ManagementCellItem() { }

        public ManagementCellItem(int nodeIndex, string name, string icon, Type target)
        {
             Index = nodeIndex;
             Title = name; 
             IconSource = icon;
             TargetType = target;
        }
        
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
