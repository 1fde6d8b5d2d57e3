using System.Collections;
using System.Collections.Generic;

namespace DorraTecDLL.Business.Lists
{
    /// <summary>
    /// The common part of the library's lists: a count, a lookup by position and foreach.
    /// </summary>
    public abstract class BusinessList<T> : IEnumerable<T>
    {
        protected List<T> _items = new List<T>();

        public int Length()
        {
            return _items.Count;
        }

        public void add(T item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Null for a position outside the list.
        /// </summary>
        protected T getByIndex(int index)
        {
            return index >= 0 && index < _items.Count ? _items[index] : default(T);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
