/*
 * Bindable state for one carousel page of today's water and feed view: a title, a page Index, four
 * tab image names and four icon visibility flags. Every setter except Index skips unchanged values
 * and raises PropertyChanged under its own name, supplied by CallerMemberName.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.CurrentConditions.WaterAndFeed
{
    public class TodaysWaterAndFeedCarouselItem : INotifyPropertyChanged
    {
        private string _tabImage1;
        private string _tabImage2;
        private string _tabImage3;
        private string _tabImage4;
        private bool _icons1Visible;
        private bool _icons2Visible;
        private bool _icons3Visible;
        private bool _icons4Visible;
        private string _titleResourceText;

        /// <summary>
        /// Matches the four TabImage and IconVisible pairs. Adding a slot means adding both
        /// properties.
        /// </summary>
        public const uint NumberOfImages = 4;
        
        public string TitleResourceText
        {
            get => _titleResourceText;
            set
            {
                if (value == _titleResourceText) return;
                _titleResourceText = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property, so changing it raises no PropertyChanged and a bound view does not
        /// see the change.
        /// </summary>
        public uint Index { get; set; }

        /// <summary>
        /// Each IconVisibleN reads and writes its own field, so slot 1 maps to _icons1Visible and
        /// so on. Setting true twice raises only one event.
        /// </summary>
        public bool IconVisible1
        {
            get => _icons1Visible;
            set
            {
                if (value == _icons1Visible) return;
                _icons1Visible = value;
                OnPropertyChanged();
            }
        }

        public bool IconVisible2
        {
            get => _icons2Visible;
            set
            {
                if (value == _icons2Visible) return;
                _icons2Visible = value;
                OnPropertyChanged();
            }
        }

        public bool IconVisible3
        {
            get => _icons3Visible;
            set
            {
                if (value == _icons3Visible) return;
                _icons3Visible = value;
                OnPropertyChanged();
            }
        }

        public bool IconVisible4
        {
            get => _icons4Visible;
            set
            {
                if (value == _icons4Visible) return;
                _icons4Visible = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Image names are compared by string value, so assigning an equal string raises no event.
        /// Null and empty count as different values here.
        /// </summary>
        public string TabImage1
        {
            get => _tabImage1;
            set
            {
                if (value == _tabImage1) return;
                _tabImage1 = value;
                OnPropertyChanged();
            }
        }

        public string TabImage2
        {
            get => _tabImage2;
            set
            {
                if (value == _tabImage2) return;
                _tabImage2 = value;
                OnPropertyChanged();
            }
        }

        public string TabImage3
        {
            get => _tabImage3;
            set
            {
                if (value == _tabImage3) return;
                _tabImage3 = value;
                OnPropertyChanged();
            }
        }

        public string TabImage4
        {
            get => _tabImage4;
            set
            {
                if (value == _tabImage4) return;
                _tabImage4 = value;
                OnPropertyChanged();
            }
        }

        public TodaysWaterAndFeedCarouselItem()
        {

        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills propertyName from the calling setter, so a change to TabImage2 is
        /// reported as "TabImage2". Passing null explicitly follows the INotifyPropertyChanged
        /// convention that all properties changed.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
