using System;
using System.Collections.Generic;

namespace Calsaria.Mts.Measurement
{
    public delegate void ListItemAddedEventHandler(object sender, object objItem, Type type);

    /// <summary>
    /// List that tells when an item is added (through Add, AddRange or Insert of this type), so
    /// the owner can hook the new item's events.
    /// </summary>
    public class ListEx<T> : List<T>, IDisposable
    {
        public event ListItemAddedEventHandler ListItemAdded;

        public ListEx() { }

        public ListEx(IEnumerable<T> collection) : base(collection) { }

        /// <summary>
        /// Adds the item and returns its index
        /// </summary>
        public new int Add(T item)
        {
            base.Add(item);
            OnListItemAdded(item);
            return Count - 1;
        }

        public new void AddRange(IEnumerable<T> collection)
        {
            foreach (T item in new List<T>(collection))
                Add(item);
        }

        public new void Insert(int index, T item)
        {
            base.Insert(index, item);
            OnListItemAdded(item);
        }

        protected virtual void OnListItemAdded(T item)
        {
            if (ListItemAdded != null)
                ListItemAdded(this, item, typeof(T));
        }

        /// <summary>
        /// Empties the list and drops the listeners
        /// </summary>
        public void Dispose()
        {
            Clear();
            ListItemAdded = null;
        }
    }
}
