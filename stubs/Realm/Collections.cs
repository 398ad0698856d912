// Stands in for Realm's live query results (IRealmCollection, ChangeSet, SubscribeForNotifications).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace Realms
{
    public delegate void NotificationCallbackDelegate<in T>(IRealmCollection<T> sender, ChangeSet changes, Exception error);

    /// <summary>Live results: every read sees the store as it is now.</summary>
    public interface IRealmCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        bool IsValid { get; }
        Realm Realm { get; }
        IDisposable SubscribeForNotifications(NotificationCallbackDelegate<T> callback);
    }

    /// <summary>What changed in results since they were last reported: old indices for deletions and modifications, new ones for insertions and NewModifiedIndices.</summary>
    public class ChangeSet
    {
        internal ChangeSet(int[] inserted, int[] deleted, int[] modified, int[] newModified)
        {
            InsertedIndices = inserted;
            DeletedIndices = deleted;
            ModifiedIndices = modified;
            NewModifiedIndices = newModified;
        }

        public int[] InsertedIndices { get; }
        public int[] DeletedIndices { get; }
        public int[] ModifiedIndices { get; }
        public int[] NewModifiedIndices { get; }
    }

    public static class CollectionExtensions
    {
        public static IRealmCollection<T> AsRealmCollection<T>(this IQueryable<T> query) => RealmResults<T>.Of(query);

        public static IDisposable SubscribeForNotifications<T>(this IQueryable<T> query, NotificationCallbackDelegate<T> callback)
            => RealmResults<T>.Of(query).SubscribeForNotifications(callback);
    }

    /// <summary>Enumerates whatever the given snapshot function returns at the moment of enumeration.</summary>
    internal sealed class LiveSource<T> : IEnumerable<T>
    {
        private readonly Func<IEnumerable> _snapshot;
        public LiveSource(Func<IEnumerable> snapshot) { _snapshot = snapshot; }
        public IEnumerator<T> GetEnumerator() => _snapshot().Cast<T>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal sealed class RealmQueryProvider : IQueryProvider
    {
        public readonly Realm Realm;
        private readonly IQueryProvider _inner;

        public RealmQueryProvider(Realm realm, IQueryProvider inner) { Realm = realm; _inner = inner; }

        public IQueryable CreateQuery(Expression expression)
        {
            var element = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)).GetGenericArguments()[0];
            return (IQueryable)typeof(RealmQueryProvider).GetMethod(nameof(CreateTyped), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .MakeGenericMethod(element).Invoke(this, new object[] { expression });
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => CreateTyped<TElement>(expression);

        private RealmResults<TElement> CreateTyped<TElement>(Expression expression) => new RealmResults<TElement>(Realm, _inner.CreateQuery<TElement>(ParameterRebinder.Rebind(expression)));

        public object Execute(Expression expression) => _inner.Execute(ParameterRebinder.Rebind(expression));

        public TResult Execute<TResult>(Expression expression) => _inner.Execute<TResult>(ParameterRebinder.Rebind(expression));
    }

    /// <summary>
    /// Predicates joined from two lambdas can keep the second lambda's parameter in a body that
    /// now belongs to the first. The database matched such a parameter to the lambda's own by its
    /// type; this does the same, so the predicate can be compiled.
    /// </summary>
    internal sealed class ParameterRebinder : ExpressionVisitor
    {
        private readonly Stack<IReadOnlyCollection<ParameterExpression>> _scopes = new Stack<IReadOnlyCollection<ParameterExpression>>();

        public static Expression Rebind(Expression expression) => new ParameterRebinder().Visit(expression);

        protected override Expression VisitLambda<T>(Expression<T> node)
        {
            _scopes.Push(node.Parameters);
            var body = Visit(node.Body);
            _scopes.Pop();
            return body == node.Body ? node : Expression.Lambda<T>(body, node.Name, node.TailCall, node.Parameters);
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            if (_scopes.Any(scope => scope.Contains(node)))
                return node;
            foreach (var scope in _scopes)
            {
                var match = scope.FirstOrDefault(p => p.Type == node.Type);
                if (match != null)
                    return match;
            }
            return node;
        }
    }

    /// <summary>A query over a realm; it is re-run on each read.</summary>
    internal sealed class RealmResults<T> : IOrderedQueryable<T>, IRealmCollection<T>
    {
        private readonly IQueryable<T> _inner;
        private readonly RealmQueryProvider _provider;
        private IDisposable _collectionSubscription;
        private NotifyCollectionChangedEventHandler _collectionChanged;

        public RealmResults(Realm realm, IQueryable<T> inner)
        {
            _inner = inner;
            _provider = new RealmQueryProvider(realm, inner.Provider);
        }

        /// <summary>The results behind a query made from a realm, also when it is seen as a query of a base class.</summary>
        public static RealmResults<T> Of(IQueryable<T> query)
        {
            if (query is RealmResults<T> results)
                return results;
            if (query.Provider is RealmQueryProvider provider)
                return new RealmResults<T>(provider.Realm, query);
            throw new NotSupportedException("Only queries made from a realm can be observed.");
        }

        public Realm Realm => _provider.Realm;
        public bool IsValid => !Realm.IsClosed;
        public Type ElementType => typeof(T);
        public Expression Expression => _inner.Expression;
        public IQueryProvider Provider => _provider;
        public IEnumerator<T> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public int Count => _inner.Count();
        public T this[int index] => _inner.ElementAt(index);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Handlers hear a Reset whenever the results change.</summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                _collectionChanged += value;
                _collectionSubscription ??= SubscribeForNotifications((s, changes, e) =>
                {
                    if (changes == null)
                        return;
                    _collectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
                });
            }
            remove
            {
                _collectionChanged -= value;
                if (_collectionChanged == null)
                {
                    _collectionSubscription?.Dispose();
                    _collectionSubscription = null;
                }
            }
        }

        /// <summary>
        /// The callback first hears the results with no changes, then after each commit that
        /// changes them, what was deleted, inserted and modified. It runs on the subscriber's
        /// synchronization context when there is one.
        /// </summary>
        public IDisposable SubscribeForNotifications(NotificationCallbackDelegate<T> callback)
        {
            var subscription = new Subscription<T>(this, callback, SynchronizationContext.Current);
            subscription.Start();
            return subscription;
        }
    }

    internal interface ISubscription
    {
        Realm Realm { get; }
        void Check();
    }

    internal sealed class Subscription<T> : ISubscription, IDisposable
    {
        private readonly RealmResults<T> _results;
        private readonly NotificationCallbackDelegate<T> _callback;
        private readonly SynchronizationContext _context;
        private List<T> _items;
        private List<object[]> _values;
        private bool _disposed;

        public Subscription(RealmResults<T> results, NotificationCallbackDelegate<T> callback, SynchronizationContext context)
        {
            _results = results;
            _callback = callback;
            _context = context;
        }

        /// <summary>The first delivery (no change set) shows the results as they are when it runs: its snapshot is
        /// taken, and the subscription added, under the store's write lock, so no write falls between what it shows and
        /// what the next change set is counted from.</summary>
        public void Start()
        {
            void First()
            {
                lock (Realm.Store.WriteLock)
                {
                    if (_disposed)
                        return;
                    lock (this)
                        Take(out _items, out _values);
                    Realm.Store.Subscribe(this);
                    _callback(_results, null, null);
                }
            }
            if (_context != null)
                _context.Post(_ => First(), null);
            else
                First();
        }

        public Realm Realm => _results.Realm;

        private void Take(out List<T> items, out List<object[]> values)
        {
            items = _results.ToList();
            values = items.Select(i => i is RealmObjectBase o ? ClassInfo.Get(o.GetType()).Values(o) : Array.Empty<object>()).ToList();
        }

        public void Check()
        {
            List<T> items;
            List<object[]> values;
            lock (this)
            {
                if (_disposed)
                    return;
                try
                {
                    Take(out items, out values);
                }
                catch (Exception ex)
                {
                    Deliver(null, ex);
                    return;
                }
                var deleted = new List<int>();
                var modified = new List<int>();
                var newModified = new List<int>();
                for (var i = 0; i < _items.Count; i++)
                {
                    var j = IndexOf(items, _items[i]);
                    if (j < 0)
                        deleted.Add(i);
                    else if (!ClassInfo.SameValues(_values[i], values[j]))
                    {
                        modified.Add(i);
                        newModified.Add(j);
                    }
                }
                var inserted = Enumerable.Range(0, items.Count).Where(j => IndexOf(_items, items[j]) < 0).ToList();
                _items = items;
                _values = values;
                if (deleted.Count + inserted.Count + modified.Count == 0)
                    return;
                Deliver(new ChangeSet(inserted.ToArray(), deleted.ToArray(), modified.ToArray(), newModified.ToArray()));
            }
        }

        private static int IndexOf(List<T> list, T item)
        {
            for (var i = 0; i < list.Count; i++)
                if (ReferenceEquals(list[i], item) || list[i] is RealmObjectBase a && item is RealmObjectBase b && a._row != null && a._row == b._row)
                    return i;
            return -1;
        }

        public void Deliver(ChangeSet changes, Exception error = null)
        {
            if (_context != null)
                _context.Post(_ => { if (!_disposed) _callback(_results, changes, error); }, null);
            else
                _callback(_results, changes, error);
        }

        public void Dispose()
        {
            _disposed = true;
            _results.Realm.Store.Unsubscribe(s => s == this);
        }
    }
}
