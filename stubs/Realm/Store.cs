// Part of the stand-in for the Realm database: the store behind one database path, kept in memory and
// written to that path (plain JSON) at each commit.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    /// <summary>
    /// The objects stored under one configuration path, one list per class in insertion order,
    /// with the write lock, the undo journal of the open transaction and the notification
    /// subscriptions of every realm opened on it. Each commit writes them to the path's file,
    /// from which the first open of the path reads them back.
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
                {
                    Stores[config.DatabasePath] = store = new Store { _path = config.DatabasePath, SchemaVersion = config.SchemaVersion };
                    // A file written before holds the objects and the version they were stored with.
                    if (File.Exists(store._path))
                    {
                        store.Load(new Realm(config, store));
                        created = false;
                    }
                }
                return store;
            }
        }

        public static bool Delete(RealmConfiguration config)
        {
            lock (Stores)
            {
                File.Delete(config.DatabasePath);
                return Stores.Remove(config.DatabasePath);
            }
        }

        private string _path;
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
            try
            {
                if (commit)
                    Save();
            }
            finally
            {
                Monitor.Exit(WriteLock);
            }
            if (commit)
                Notify();
        }

        /// <summary>
        /// Writes every object with its stored properties: a linked object as {"$ref": its place among
        /// the file's objects}, a list as an array. An object put into a stored one's list or link
        /// without Add is written too (as Realm stores it), a removed one is a null link.
        /// </summary>
        private void Save()
        {
            List<RealmObjectBase> all;
            lock (_tables)
                all = _tables.Values.SelectMany(t => t).ToList();
            var ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
            for (var i = 0; i < all.Count; i++)
                ids[all[i]._row] = i;
            JToken ToJson(object value)
            {
                if (value is RealmObjectBase o)
                {
                    if (o._row == null && !ids.ContainsKey(o))
                    {
                        ids[o] = all.Count;
                        all.Add(o);
                    }
                    return ids.TryGetValue((object)o._row ?? o, out var id) ? new JObject { ["$ref"] = id } : JValue.CreateNull();
                }
                if (value is IList list && !(value is byte[]))
                    return new JArray(list.Cast<object>().Select(ToJson));
                return value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
            var objects = new JArray();
            for (var i = 0; i < all.Count; i++)
            {
                var json = new JObject { ["$type"] = all[i].GetType().FullName + ", " + all[i].GetType().Assembly.GetName().Name };
                foreach (var p in ClassInfo.Get(all[i].GetType()).Stored)
                    json[p.Name] = ToJson(p.GetValue(all[i]));
                objects.Add(json);
            }
            File.WriteAllText(_path + ".tmp", new JObject { ["SchemaVersion"] = SchemaVersion, ["Objects"] = objects }.ToString(Formatting.None));
            File.Move(_path + ".tmp", _path, true);
        }

        /// <summary>Reads the file's objects back, each managed by the given realm, with their links and lists.</summary>
        private void Load(Realm realm)
        {
            JObject file;
            using (var reader = new JsonTextReader(File.OpenText(_path)) { DateParseHandling = DateParseHandling.None })
                file = JObject.Load(reader);
            SchemaVersion = (ulong)file["SchemaVersion"];
            var saved = file["Objects"].Cast<JObject>().ToList();
            var objects = saved.Select(json =>
            {
                var obj = (RealmObjectBase)Activator.CreateInstance(Type.GetType((string)json["$type"], true), true);
                obj._row = new Row(this);
                obj.Realm = realm;
                if (!_tables.TryGetValue(obj.GetType(), out var table))
                    _tables[obj.GetType()] = table = new List<RealmObjectBase>();
                table.Add(obj);
                return obj;
            }).ToList();
            object Value(JToken token, Type type) => token is JObject link ? objects[(int)link["$ref"]] : token.ToObject(type);
            for (var i = 0; i < objects.Count; i++)
                foreach (var p in ClassInfo.Get(objects[i].GetType()).Stored)
                {
                    var token = saved[i][p.Name];
                    if (token is JArray items && p.PropertyType.IsGenericType)
                    {
                        var element = p.PropertyType.GetGenericArguments()[0];
                        var list = p.CanWrite ? (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element)) : (IList)p.GetValue(objects[i]);
                        foreach (var item in items)
                            list.Add(Value(item, element));
                        if (p.CanWrite)
                            p.SetValue(objects[i], list);
                    }
                    else if (token != null && p.CanWrite)
                        p.SetValue(objects[i], Value(token, p.PropertyType));
                }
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
