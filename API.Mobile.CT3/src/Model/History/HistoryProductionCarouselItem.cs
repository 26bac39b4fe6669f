/*
 * Holds display state for one indexed item, including tab image strings, a title resource text and
 * icon visibility flags, and raises PropertyChanged so that bound views can refresh.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryProductionCarouselItem : INotifyPropertyChanged
    {
        private bool _icon1Visible;
        private bool _icon2Visible;
        private bool _icon3Visible;
        /// <summary>
        /// The index is set only here, and Index has no setter, so it never changes after
        /// construction.
        /// </summary>
        public HistoryProductionCarouselItem(uint index) { Index = index; }    
        public string TabImage1 { get; set; }
        public string TabImage2 { get; set; }
        public string TabImage3 { get; set; }
        public bool Icon1Visible { get; set; }
        public bool Icon2Visible {
            get => _icon2Visible;
            set {
                // This notifies on every assignment, even when the new value equals the old one.
                _icon2Visible = value;    
                OnPropertyChanged();
            }
        }
        public bool Icon3Visible {
            get => _icon3Visible;
            set {
                _icon3Visible = value;    
                OnPropertyChanged();
            }
        }

        public uint Index { get; }
        public string TitleResourceText { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
        
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling property's name, so the Icon2Visible setter
            // reports "Icon2Visible". The null-conditional call skips raising the event when there
            // are no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }        
    }
}
