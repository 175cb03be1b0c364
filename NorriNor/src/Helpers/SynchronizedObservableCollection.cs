using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace NorriNor.Helpers
{
    /// <summary>
    /// An observable collection that the meeting callbacks change from their own threads: changes
    /// take one lock, which WPF bindings take too. ItemRemoved is raised for every item that leaves,
    /// by Remove as well as by Clear.
    /// </summary>
    public class SynchronizedObservableCollection<T> : ObservableCollection<T>
    {
        private readonly object _sync = new object();

        public event Action<T> ItemRemoved;

        public SynchronizedObservableCollection()
        {
            BindingOperations.EnableCollectionSynchronization(this, _sync);
        }

        public SynchronizedObservableCollection(IEnumerable<T> collection) : base(collection)
        {
            BindingOperations.EnableCollectionSynchronization(this, _sync);
        }

        protected override void InsertItem(int index, T item)
        {
            lock (_sync)
            {
                base.InsertItem(index, item);
            }
        }

        protected override void SetItem(int index, T item)
        {
            lock (_sync)
            {
                base.SetItem(index, item);
            }
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (_sync)
            {
                base.MoveItem(oldIndex, newIndex);
            }
        }

        protected override void RemoveItem(int index)
        {
            T item;
            lock (_sync)
            {
                item = this[index];
                base.RemoveItem(index);
            }
            ItemRemoved?.Invoke(item);
        }

        protected override void ClearItems()
        {
            List<T> items;
            lock (_sync)
            {
                items = new List<T>(this);
                base.ClearItems();
            }
            foreach (var item in items)
            {
                ItemRemoved?.Invoke(item);
            }
        }
    }
}
