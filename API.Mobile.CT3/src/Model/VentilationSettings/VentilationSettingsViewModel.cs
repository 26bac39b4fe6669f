/*
 * Describes one entry of a ventilation settings menu: its position, its title, its icon and the
 * page type it leads to. All four properties are plain auto-properties, so setting them raises no
 * PropertyChanged event.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace API.Mobile.CT3.Model.VentilationSettings
{
    public class VentilationSettingsViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public int Index { get; set; }
        /// <summary>
        /// Starts as an empty string, so the parameterless constructor never leaves Title null.
        /// </summary>
        public string Title { get; set; } = "";
        public string IconSource { get; set; }
        public Type TargetType { get; set; }

        public VentilationSettingsViewModel()
        {
        }

        public VentilationSettingsViewModel(int nodeIndex, string _name, string _icon, Type _target)
        {
            Index = nodeIndex;
            Title = _name;
            IconSource = _icon;
            TargetType = _target;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
