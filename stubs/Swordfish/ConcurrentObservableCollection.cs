// Stands in for Swordfish.NET.Collections.ConcurrentObservableCollection<T>.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Swordfish.NET.Collections
{
    /// <summary>
    /// A list that many threads may change at once: each change is made under a lock and then
    /// reported through CollectionChanged; enumeration walks a copy taken when it starts.
    /// </summary>
    public class ConcurrentObservableCollection<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        private readonly List<T> _items = new List<T>();
        private readonly object _lock = new object();

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public int Count { get { lock (_lock) return _items.Count; } }

        public bool IsReadOnly => false;

        public T this[int index]
        {
            get { lock (_lock) return _items[index]; }
            set
            {
                T old;
                lock (_lock)
                {
                    old = _items[index];
                    _items[index] = value;
                }
                Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index));
            }
        }

        public void Add(T item)
        {
            int index;
            lock (_lock)
            {
                index = _items.Count;
                _items.Add(item);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public void Insert(int index, T item)
        {
            lock (_lock)
                _items.Insert(index, item);
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public bool Remove(T item)
        {
            int index;
            lock (_lock)
            {
                index = _items.IndexOf(item);
                if (index < 0)
                    return false;
                _items.RemoveAt(index);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
            return true;
        }

        public void RemoveAt(int index)
        {
            T item;
            lock (_lock)
            {
                item = _items[index];
                _items.RemoveAt(index);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public void Clear()
        {
            lock (_lock)
                _items.Clear();
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void AddRange(IEnumerable<T> items)
        {
            int index;
            var list = new List<T>(items);
            lock (_lock)
            {
                index = _items.Count;
                _items.AddRange(list);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, list, index));
        }

        public void InsertRange(int index, IEnumerable<T> items)
        {
            var list = new List<T>(items);
            lock (_lock)
                _items.InsertRange(index, list);
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, list, index));
        }

        /// <summary>
        /// Removes each of the items that is in the list and reports one reset.
        /// </summary>
        public void RemoveRange(IEnumerable<T> items)
        {
            lock (_lock)
            {
                foreach (var item in items)
                    _items.Remove(item);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Replaces the whole content and reports one reset.
        /// </summary>
        public void Reset(IEnumerable<T> items)
        {
            var list = new List<T>(items);
            lock (_lock)
            {
                _items.Clear();
                _items.AddRange(list);
            }
            Raise(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public int IndexOf(T item) { lock (_lock) return _items.IndexOf(item); }

        public bool Contains(T item) { lock (_lock) return _items.Contains(item); }

        public void CopyTo(T[] array, int arrayIndex) { lock (_lock) _items.CopyTo(array, arrayIndex); }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (_lock)
                copy = new List<T>(_items);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private void Raise(NotifyCollectionChangedEventArgs args)
        {
            CollectionChanged?.Invoke(this, args);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
