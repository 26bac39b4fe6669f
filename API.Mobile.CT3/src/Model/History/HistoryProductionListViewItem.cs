using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.History
{
	public class HistoryProductionListViewItem : INotifyPropertyChanged
	{
		/// <summary>
		/// Index names the production history page the entry opens (HistoryProductionMain picks
		/// the page by it), and fixes the entry's position when the menu is rebuilt.
		/// </summary>
		public HistoryProductionListViewItem(uint index)
		{
			Index = index;
		}

		public uint Index { get; }
		public string TitleResourceText { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
