// Part of the stand-in for the Realm database: the in-memory store behind one database path.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Realms
{
    /// <summary>
    /// The objects stored under one configuration path, one list per class in insertion order,
    /// with the write lock, the undo journal of the open transaction and the notification
    /// subscriptions of every realm opened on it.
    /// </summary>
    internal sealed class Store
    {
        private static readonly Dictionary<string, Store> Stores = new Dictionary<string, Store>();

        public static Store Open(RealmConfiguration config, out bool created)
        {
            lock (Stores)
            {
                created = !Stores.TryGetValue(config.DatabasePath, out var store);
                if (created)
                    Stores[config.DatabasePath] = store = new Store { SchemaVersion = config.SchemaVersion };
                return store;
            }
        }

        public static bool Delete(RealmConfiguration config)
        {
            lock (Stores)
                return Stores.Remove(config.DatabasePath);
        }

        public ulong SchemaVersion;
        public readonly object WriteLock = new object();
        private readonly Dictionary<Type, List<RealmObjectBase>> _tables = new Dictionary<Type, List<RealmObjectBase>>();
        private List<Action> _journal;
        private readonly List<ISubscription> _subscriptions = new List<ISubscription>();

        public List<RealmObjectBase> Snapshot(Type type)
        {
            lock (_tables)
                return _tables.TryGetValue(type, out var t) ? new List<RealmObjectBase>(t) : new List<RealmObjectBase>();
        }

        public List<RealmObjectBase> SnapshotByName(string className)
        {
            lock (_tables)
                return _tables.Where(t => t.Key.Name == className).SelectMany(t => t.Value).ToList();
        }

        public IEnumerable<Type> Types()
        {
            lock (_tables)
                return _tables.Keys.ToList();
        }

        public RealmObjectBase FindByKey(Type type, object key)
        {
            var pk = ClassInfo.Get(type).PrimaryKey;
            if (pk == null)
                throw new Exceptions.RealmException($"{type.Name} has no primary key.");
            foreach (var obj in Snapshot(type))
                if (ClassInfo.KeyEquals(ClassInfo.KeyOf(obj), key))
                    return obj;
            return null;
        }

        public void Insert(RealmObjectBase obj, RealmObjectBase replacing)
        {
            var type = obj.GetType();
            lock (_tables)
            {
                if (!_tables.TryGetValue(type, out var table))
                    _tables[type] = table = new List<RealmObjectBase>();
                var index = replacing == null ? -1 : table.IndexOf(replacing);
                if (index >= 0)
                    table[index] = obj;
                else
                    table.Add(obj);
            }
            Journal(() => { lock (_tables) { var t = _tables[type]; var i = t.IndexOf(obj); if (replacing != null && i >= 0) t[i] = replacing; else t.Remove(obj); } });
        }

        public void Delete(RealmObjectBase obj)
        {
            var type = obj.GetType();
            int index;
            lock (_tables)
            {
                index = _tables.TryGetValue(type, out var table) ? table.IndexOf(obj) : -1;
                if (index < 0)
                    return;
                table.RemoveAt(index);
                obj._row.Valid = false;
            }
            Journal(() => { lock (_tables) { _tables[type].Insert(Math.Min(index, _tables[type].Count), obj); obj._row.Valid = true; } });
        }

        /// <summary>Records how to undo a change made inside the open transaction.</summary>
        public void Journal(Action undo)
        {
            // Only the thread holding the open transaction journals; its changes are the ones a
            // rollback undoes.
            if (_journal != null && Monitor.IsEntered(WriteLock))
                _journal.Add(undo);
        }

        public void BeginTransaction()
        {
            Monitor.Enter(WriteLock);
            _journal = new List<Action>();
        }

        public void EndTransaction(bool commit)
        {
            var journal = _journal;
            _journal = null;
            if (!commit)
                for (var i = journal.Count - 1; i >= 0; i--)
                    journal[i]();
            Monitor.Exit(WriteLock);
            if (commit)
                Notify();
        }

        public bool InTransaction => _journal != null && Monitor.IsEntered(WriteLock);

        public void Subscribe(ISubscription s)
        {
            lock (_subscriptions)
                _subscriptions.Add(s);
        }

        public void Unsubscribe(Predicate<ISubscription> match)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(match);
        }

        /// <summary>Has every subscription compare its results with what it last reported.</summary>
        public void Notify()
        {
            List<ISubscription> subs;
            lock (_subscriptions)
                subs = _subscriptions.ToList();
            foreach (var s in subs)
                s.Check();
        }
    }

    /// <summary>What the store knows of a stored class: its primary key, its stored properties and its helper.</summary>
    internal sealed class ClassInfo
    {
        private static readonly ConcurrentDictionary<Type, ClassInfo> Infos = new ConcurrentDictionary<Type, ClassInfo>();

        public static ClassInfo Get(Type type) => Infos.GetOrAdd(type, t => new ClassInfo(t));

        public readonly PropertyInfo PrimaryKey;
        public readonly PropertyInfo[] Stored;
        public readonly PropertyInfo[] FieldBacked;
        public readonly Weaving.IRealmObjectHelper Helper;

        private ClassInfo(Type type)
        {
            var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType.Namespace != typeof(RealmObjectBase).Namespace && p.GetIndexParameters().Length == 0).ToArray();
            PrimaryKey = props.FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute), true));
            // Stored: woven properties, and plain auto-properties that are not [Ignored].
            Stored = props.Where(p => p.CanRead && !p.IsDefined(typeof(IgnoredAttribute), true) &&
                    (p.IsDefined(typeof(WovenPropertyAttribute), true) ||
                     p.DeclaringType.GetField($"<{p.Name}>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance) != null))
                .ToArray();
            // Hand-woven properties: read their own field while unmanaged and the row once managed.
            FieldBacked = props.Where(p => p.CanRead && p.CanWrite && !p.IsDefined(typeof(IgnoredAttribute), true) &&
                    p.DeclaringType.GetField(char.ToLowerInvariant(p.Name[0]) + p.Name.Substring(1), BindingFlags.NonPublic | BindingFlags.Instance) != null)
                .ToArray();
            Stored = Stored.Union(FieldBacked).ToArray();
            var woven = type.GetCustomAttribute<WovenAttribute>();
            if (woven != null)
                Helper = (Weaving.IRealmObjectHelper)Activator.CreateInstance(woven.HelperType, true);
        }

        public static object KeyOf(RealmObjectBase obj)
        {
            var info = Get(obj.GetType());
            if (info.Helper != null && obj is RealmObject ro && info.Helper.TryGetPrimaryKeyValue(ro, out var value))
                return value;
            return info.PrimaryKey?.GetValue(obj);
        }

        public static bool KeyEquals(object a, object b)
        {
            if (a == null || b == null)
                return a == null && b == null;
            if (a is string || b is string)
                return Equals(a, b);
            return Convert.ToInt64(a) == Convert.ToInt64(b);
        }

        /// <summary>The stored values of an object, lists copied and linked objects taken by their own values (as Realm
        /// reports a change of a linked object, up to four levels, as a change of the object linking it), so a later read
        /// can tell what changed.</summary>
        public object[] Values(RealmObjectBase obj, int depth = 0)
        {
            if (!obj.IsValid)
                return Array.Empty<object>();
            var values = new object[Stored.Length];
            for (var i = 0; i < Stored.Length; i++)
            {
                try
                {
                    var v = Stored[i].GetValue(obj);
                    values[i] = v is IEnumerable e && !(v is string) ? e.Cast<object>().Select(x => Linked(x, depth)).ToArray() : Linked(v, depth);
                }
                catch (TargetInvocationException)
                {
                    values[i] = null;
                }
            }
            return values;
        }

        private static object Linked(object v, int depth) => v is RealmObjectBase o && depth < 4 ? Get(o.GetType()).Values(o, depth + 1) : v;

        public static bool SameValues(object[] a, object[] b) => a.Length == b.Length && a.Zip(b, Same).All(same => same);

        private static bool Same(object a, object b) => a is object[] la && b is object[] lb ? SameValues(la, lb) : Equals(a, b);
    }
}
