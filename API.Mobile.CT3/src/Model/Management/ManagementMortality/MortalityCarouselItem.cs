/*
 * Holds one mortality carousel entry's fixed label, its position, three tab image paths and two
 * icon visibility flags; only the icon flags raise PropertyChanged when assigned.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.Management.ManagementMortality
{
    internal class MortalityCarouselItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Only the label is stored, and this is the only place that sets it.
        /// </summary>
        public MortalityCarouselItem(string labelText, bool leftEnabled = false, bool rightEnabled = false)
        {
            LabelText = labelText;
        }

        public string LabelText { get; private set; }

        /// <summary>
        /// This property and the tab image properties raise no PropertyChanged, so a change made
        /// after binding is not announced to the view.
        /// </summary>
        public int CarouselPosition { get; set; }

        public string TabImage1 { get; set; }
        public string TabImage2 { get; set; }
        public string TabImage3 { get; set; }

        private bool _icon2Visible;
        public bool Icon2Visible
        {
            get { return _icon2Visible; }
            // Notifies on every assignment, not only on a change; the name is passed with nameof,
            // so the CallerMemberName default is not relied on here.
            set
            {
                _icon2Visible = value;
                OnPropertyChanged(nameof(Icon2Visible));
            }
        }

        private bool _icon3Visible;
        public bool Icon3Visible
        {
            get { return _icon3Visible; }
            set
            {
                _icon3Visible = value;
                OnPropertyChanged(nameof(Icon3Visible));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName lets a caller inside a property setter omit the name, and the name is
        /// passed on unchanged to subscribers.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
