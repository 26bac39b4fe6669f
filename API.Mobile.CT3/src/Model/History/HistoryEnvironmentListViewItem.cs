/*
 * Holds one entry of the environment history list: an Index fixed at construction and used for
 * ordering, and a title text. PropertyChanged is raised only when OnPropertyChanged is called.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using API.Mobile.CT3.Annotations;

namespace API.Mobile.CT3.Model.History
{
	public class HistoryEnvironmentListViewItem : INotifyPropertyChanged
	{
		public HistoryEnvironmentListViewItem(uint index)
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
