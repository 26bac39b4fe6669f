/*
 * Holds one carousel item's state for data binding: which of three settings panels are visible and
 * which image each of its three tabs shows. Each notifying setter stores the value and raises
 * PropertyChanged through one shared helper, even when the value is unchanged. Id and
 * TabTitleResourceText are plain properties that raise nothing, so set them before the item is
 * bound.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model
{
    public class SetTempTimerCarouselViewItem: INotifyPropertyChanged
    {
        public uint Id { get; set; }
        /// <summary>
        /// Backing field for TimersVisible, not for a property of its own name.
        /// </summary>
        private bool _timerVisible;

        private bool _minVentVisible;

        public bool MinVentVisible
        {
            get { return _minVentVisible; }
            set
            {
                _minVentVisible = value;
                OnPropertyChanged();
            }
        }
        
        private bool _calcVentilationVisible;
        
        public bool CalcVentilationVisible
        {
            get { return _calcVentilationVisible; }
            set
            {
                _calcVentilationVisible = value;
                OnPropertyChanged();
            }
        }
        

        public bool TimersVisible
        {
            get { return _timerVisible; }
            set
            {
                _timerVisible = value;
                OnPropertyChanged();
            }
        }

        public string TabTitleResourceText { get; set; }
        /// <summary>
        /// Tab image values start as empty strings rather than null, so a binding reads an empty
        /// value until one is assigned.
        /// </summary>
        private string _tabImage1 = "";

        public string TabImage1
        {
            get => _tabImage1;
            set
            {
                _tabImage1 = value;
                OnPropertyChanged();
            }
        }
        
        private string _tabImage2 = "";

        public string TabImage2
        {
            get => _tabImage2;
            set
            {
                _tabImage2 = value;
                OnPropertyChanged();
            }
        }
        
        private string _tabImage3 = "";
        public string TabImage3
        {
            get => _tabImage3;
            set
            {
                _tabImage3 = value; 
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters call this with no
        /// argument; the null-conditional skips raising when nothing has subscribed.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
