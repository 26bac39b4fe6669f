/*
 * Holds one carousel entry's fixed label, its position, three tab image paths and two icon
 * visibility flags, and notifies bound views only when an icon flag is assigned.
 */
using API.Mobile.CT3.Annotations;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3.Model.Management.ManagementEgg
{
    internal class EggCarousellItem : INotifyPropertyChanged
	{
        /// <summary>
        /// Only the label is stored, and this is the only place that sets it, so it stays fixed for
        /// the item's lifetime.
        /// </summary>
        public EggCarousellItem(string labelText, bool leftEnabled = false, bool rightEnabled = false)
        {
            LabelText = labelText;
        }

        public string LabelText { get; private set; }

        public int CarouselPosition { get; set; }

		public string TabImage1 { get; set; }
		public string TabImage2 { get; set; }
		public string TabImage3 { get; set; }

		private bool _icon2Visible;
		public bool Icon2Visible
		{
			get => _icon2Visible;
			// Raises PropertyChanged on every assignment, even when the value is unchanged;
			// CallerMemberName supplies Icon2Visible as the name.
			set
			{
				_icon2Visible = value;
				OnPropertyChanged();
			}
		}

		private bool _icon3Visible;
		public bool Icon3Visible
		{
			get => _icon3Visible;
			set
			{
				_icon3Visible = value;
				OnPropertyChanged();
			}
		}

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
	}
}
