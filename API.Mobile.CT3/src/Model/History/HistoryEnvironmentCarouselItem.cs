/*
 * Bindable carousel tab item holding a fixed index, a title and five tab image paths. Icons 1 and
 * 2 are always visible, while icons 3 to 5 can be toggled. Only those three setters raise
 * PropertyChanged; changes to the title and image paths after binding are not announced.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.History
{
    public class HistoryEnvironmentCarouselItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The backing fields start false, so icons 3 to 5 stay hidden until set.
        /// </summary>
        private bool _icon3Visible;

        private bool _icon4Visible;

        private bool _icon5Visible;

        public HistoryEnvironmentCarouselItem(int index)
        {
            Index = index;
        }

        public int Index { get; }
        public string TitleResourceText { get; set; }
        public bool Icon1Visible { get; } = true;
        public bool Icon2Visible { get; } = true;
        public string TabImage1 { get; set; }
        public string TabImage2 { get; set; }
        public string TabImage3 { get; set; }
        public string TabImage4 { get; set; }
        public string TabImage5 { get; set; }

        public bool Icon3Visible
        {
            get => _icon3Visible;
            set
            {
                // Returns early on an unchanged value, so no redundant notification is sent; the
                // same pattern is used in the other two setters.
                if (value == _icon3Visible)
                {
                    return;
                }

                _icon3Visible = value;
                OnPropertyChanged(nameof(Icon3Visible));
            }
        }

        public bool Icon4Visible
        {
            get => _icon4Visible;
            set
            {
                if (value == _icon4Visible)
                {
                    return;
                }

                _icon4Visible = value;
                OnPropertyChanged(nameof(Icon4Visible));
            }
        }

        public bool Icon5Visible
        {
            get => _icon5Visible;
            set
            {
                if (value == _icon5Visible)
                {
                    return;
                }

                _icon5Visible = value;
                OnPropertyChanged(nameof(Icon5Visible));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name when it is omitted, though the setters here pass
        /// nameof explicitly.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
