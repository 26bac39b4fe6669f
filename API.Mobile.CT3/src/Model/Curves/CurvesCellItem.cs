using Xamarin.Forms;
using System.ComponentModel;

namespace API.Mobile.CT3.Model.Curves
{
    /// <summary>
    /// Model for curve cells.
    /// </summary>
    public class CurvesCellItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Property changed event handler.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The index assigned to the item.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The title text of the cell.
        /// </summary>
        public string Title { get; set; } = "";

        /// <summary>
        /// The icon source for the cell.
        /// </summary>
        public string IconSource { get; set; }

        /// <summary>
        /// The page type that this cell leads to. These auto-properties do not raise
        /// PropertyChanged when set.
        /// </summary>
        public System.Type TargetType { get; set; }

        /// <summary>
        /// Empty constructor.
        /// </summary>
        public CurvesCellItem()
        {
        }

        /// <summary>
        /// Convenience constructor.
        /// </summary>
        public CurvesCellItem(int nodeIndex, string name, string icon, System.Type target)
        {
            // Index takes the node index passed by the caller. Nothing here checks it against a
            // range.
            Index = nodeIndex;
            Title = name;
            IconSource = icon;
            TargetType = target;
        }

        /// <summary>
        /// Required method for general INotifyPropertyChanged.
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Any subclass that raises change notifications must do so through this method.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
