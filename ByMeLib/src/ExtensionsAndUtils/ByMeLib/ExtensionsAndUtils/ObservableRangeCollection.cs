/*
 * ObservableCollection that adds, inserts, removes or replaces many items at once. Each batch
 * raises one set of notifications: Count and Item[] property changes plus one CollectionChanged,
 * instead of one per item. Each bulk method edits the protected Items list directly under a
 * private lock and raises its events while still holding it. ReplaceRange and Replace clear the
 * list and then reuse AddRange in Reset mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

using Comm.Log;

namespace ByMeLib.ExtensionsAndUtils.ByMeLib.ExtensionsAndUtils
{
    //https://stackoverflow.com/a/407979
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Serialises these bulk methods against each other. The base single-item Add and Remove do
        /// not take this lock.
        /// </summary>
        private readonly object _lock = new object();

        public ObservableRangeCollection()
            : base()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Add)
        {
            // Only Add and Reset are accepted. Any other mode reaches default and throws
            // ArgumentException before the null check runs.
            switch (notificationMode) {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Reset:
                    if (collection == null)
                    {
                        throw new ArgumentNullException("collection");
                    }
                    
                    // The base check throws InvalidOperationException when called from inside a
                    // CollectionChanged handler while more than one handler is attached.
                    CheckReentrancy();

                    if (notificationMode == NotifyCollectionChangedAction.Reset)
                    {
                        // Reset mode appends the items and then announces a Reset, so listeners
                        // reread the whole list instead of being told what was added.
                        lock (_lock) {
                            foreach (var i in collection) {
                                Items.Add(i);
                            }

                            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        }

                        return;
                    }

                    {
                        int startIndex;
                        {
                            // Index of the first new item, taken before appending. With 3 existing
                            // items and 2 added, the event reports start index 3.
                            startIndex = this.Count;
                        }

                        List<T> changedItems;
                        {
                            // A List<T> argument is used as is. Any other sequence is enumerated
                            // once into a new list, so the loop and the event see the same items.
                            changedItems = (collection as List<T>) ?? new List<T>(collection);
                        }

                        lock (_lock) {

                            foreach (var i in changedItems) {
                                Items.Add(i);
                            }

                            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, changedItems, startIndex));
                        }

                        return;
                    }

                default:
                    throw new ArgumentException("Mode must be either Add or Reset for AddRange.", "notificationMode");
            }
        }

        public void InsertRange(IEnumerable<int> ids, IEnumerable<T> collection)
        {
            List<int> idx;
            {
                idx = (ids as List<int>) ?? new List<int>(ids);
            }

            List<T> items;
            {
                items = (collection as List<T>) ?? new List<T>(collection);
            }

            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Each position in ids pairs with the item at the same place in collection.
            if (idx.Count != items.Count)
            {
                throw new ArgumentException("The 2 lists are not of same length");
            }

            CheckReentrancy();

            lock (_lock) {
                // Inserts run in order, so each index refers to the list as already changed by
                // earlier inserts. For example, inserting A at 0 and then B at 0 into [X] gives
                // [B, A, X].
                for (int x = 0; x < idx.Count; x++)
                {
                    var i = idx[x];
                    var item = items[x];

                    LogBroker.Instance.TraceDebug($"Items.Insert i={i}, x={x}, count={idx.Count}");
                    Items.Insert(i, item);
                }

                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                // The Add event carries the inserted items but no index.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items));
            }
        }

        public void RemoveRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            CheckReentrancy();

            // Copied so the loop can drop entries that were not found, leaving only removed items
            // in the event.
            var items = new List<T>(collection);

            lock (_lock) {
                for (int i=0; i<items.Count; i++)
                {
                    LogBroker.Instance.TraceDebug($"Items.Remove i={i}, count={items.Count}");
                    // Remove takes the first equal element. When none matches, the entry is
                    // dropped from items and i is stepped back so the next entry is not skipped.
                    // For example, removing [A, Z] from [A, B] removes A, drops Z and reports only
                    // [A].
                    if (!Items.Remove(items[i]))
                    {
                        items.RemoveAt(i);
                        i--;
                    }
                }

                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                // Index -1 reports the removed items without a position.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, items, -1));
            }
        }

        public void Replace(T item)
        {
            // This clears the whole collection and leaves it holding only item, reported as a
            // Reset.
            ReplaceRange(new T[] { item });
        }

        public void ReplaceRange(IEnumerable<T> collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            lock (_lock) {
                // The clear raises no event of its own; the Reset raised later by AddRange covers
                // both the clear and the new items.
                Items.Clear();
            }

            AddRange(collection, NotifyCollectionChangedAction.Reset);
        }

        public void Reset()
        {
            lock (_lock) {
                // Clears the list and reports Count, Item[] and a Reset while holding the lock.
                Items.Clear();
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }
}
