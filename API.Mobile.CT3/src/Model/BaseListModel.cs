/*
 * Publishes a collection to bound views once a batch of data-element callbacks ends. Subclasses
 * fill InternalCollection, and after the last callback Sort copies it into DataCollection, which
 * raises a property change only when the value differs.
 */
using LanriLin.Communication.Facp;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace API.Mobile.CT3.Model
{
    public abstract class BaseListModel<T> : BaseModel
    {
        protected ICollection<T> InternalCollection { get; set; } = new Collection<T>();
        private ICollection<T> _collection = new Collection<T>();
        public ICollection<T> DataCollection
        {
            get => _collection;
            set
            {
                // For the default Collection, Equals is reference equality, so assigning the same
                // InternalCollection instance again raises no change.
                if (Equals(value, _collection)) return;
                _collection = value;
                OnPropertyChanged();
            }
        }

        protected virtual void Sort()
        {
            DataCollection = InternalCollection;
        }

        protected override void Callback(IDataElement value, bool first, bool last)
        {
            base.Callback(value, first, last);
            // The first flag is ignored here; only the end of a batch triggers publishing.
            if (last) Sort();
        }
    }
}
