/*
 * Holds the state of one carousel item: an id, an arbitrary binding context, a tab title resource
 * text, three tab image strings and visibility flags for the second and third images. The image
 * and visibility setters raise PropertyChanged so a bound view refreshes, while Id, BindingContext
 * and TabTitleResourceText are plain auto-properties that notify nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public class OutputsAndTemperaturesCarouselViewItem : INotifyPropertyChanged
    {
        public uint Id { get; set; }

        /// <summary>
        /// Typed as object, so any model can be attached, and replacing it raises no change event.
        /// </summary>
        public object BindingContext { get; set; }

        public string TabTitleResourceText { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so a binding reads a string before the first
        /// set.
        /// </summary>
        private string _tabImage1 = "";
        public string TabImage1
        {
            get => _tabImage1;
            set
            {
                // No equality check is made, so assigning the same value still raises the event.
                _tabImage1 = value;
                OnPropertyChanged(nameof(TabImage1));
            }
        }

        private string _tabImage2 = "";
        public string TabImage2
        {
            get => _tabImage2;
            set
            {
                _tabImage2 = value;
                OnPropertyChanged(nameof(TabImage2));
            }
        }

        private string _tabImage3 = "";
        public string TabImage3
        {
            get => _tabImage3;
            set
            {
                _tabImage3 = value;
                OnPropertyChanged(nameof(TabImage3));
            }
        }

        /// <summary>
        /// Defaults to false, so the second and third images stay hidden until set true.
        /// </summary>
        private bool _tabImage2IsVisible;
        public bool TabImage2IsVisible
        {
            get => _tabImage2IsVisible;
            set
            {
                _tabImage2IsVisible = value;
                OnPropertyChanged(nameof(TabImage2IsVisible));
            }
        }

        private bool _tabImage3IsVisible;
        public bool TabImage3IsVisible
        {
            get => _tabImage3IsVisible;
            set
            {
                _tabImage3IsVisible = value;
                OnPropertyChanged(nameof(TabImage3IsVisible));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // This method is called by the Set accessor of each property.
        // The CallerMemberName attribute that is applied to the optional propertyName
        // parameter causes the property name of the caller to be substituted as an argument.
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no handler attached the null-conditional call does nothing, and because the
            // setters pass nameof explicitly the caller-name default is never used.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
