// Stands in for Realm's Realm, RealmConfiguration, Migration and Transaction: opening, querying and
// writing the store (kept in its configuration's file, see Store).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Realms.Exceptions;

namespace Realms
{
    public class RealmConfiguration
    {
        public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);
        public delegate bool ShouldCompactDelegate(ulong totalBytes, ulong usedBytes);

        public RealmConfiguration(string optionalPath = null)
        {
            var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            DatabasePath = Path.Combine(folder, string.IsNullOrEmpty(optionalPath) ? "default.realm" : optionalPath);
        }

        public string DatabasePath { get; }
        public ulong SchemaVersion { get; set; }
        public bool ShouldDeleteIfMigrationNeeded { get; set; }
        public ShouldCompactDelegate ShouldCompactOnLaunch { get; set; }
        public MigrationCallbackDelegate MigrationCallback { get; set; }
    }

    /// <summary>Handed to the migration callback: the store as it was and as it is now opened.</summary>
    public class Migration
    {
        internal Migration(Realm oldRealm, Realm newRealm) { OldRealm = oldRealm; NewRealm = newRealm; }
        public Realm OldRealm { get; }
        public Realm NewRealm { get; }
    }

    /// <summary>An open write transaction; disposing it without Commit undoes its adds, removes and woven writes.</summary>
    public class Transaction : IDisposable
    {
        private Store _store;

        internal Transaction(Store store) { _store = store; store.BeginTransaction(); }

        public void Commit() => End(true);

        public void Rollback() => End(false);

        public void Dispose()
        {
            if (_store != null)
                End(false);
        }

        private void End(bool commit)
        {
            var store = _store ?? throw new RealmException("The transaction has already ended.");
            _store = null;
            store.EndTransaction(commit);
        }
    }

    /// <summary>Reads objects by class name, as a migration does with classes that have changed.</summary>
    public class DynamicApi
    {
        private readonly Realm _realm;
        internal DynamicApi(Realm realm) { _realm = realm; }

        public IQueryable<dynamic> All(string className) => new LiveSource<object>(() => _realm.Store.SnapshotByName(className)).AsQueryable();
    }

    public class Realm : IDisposable
    {
        internal readonly Store Store;

        internal Realm(RealmConfiguration config, Store store)
        {
            Config = config;
            Store = store;
        }

        public RealmConfiguration Config { get; }

        public bool IsClosed { get; private set; }

        public bool IsInTransaction => Store.InTransaction;

        /// <summary>Whether the other realm is this very instance, closed with it.</summary>
        public bool IsSameInstance(Realm other) => ReferenceEquals(this, other);

        public DynamicApi DynamicApi => new DynamicApi(this);

        /// <summary>
        /// Opens the store of the configuration's path, shared by every realm opened on it. A
        /// version below the stored one is refused; a higher one runs the migration callback.
        /// </summary>
        public static Realm GetInstance(RealmConfiguration config)
        {
            var store = Store.Open(config, out var created);
            var realm = new Realm(config, store);
            if (!created && config.SchemaVersion != store.SchemaVersion)
            {
                if (config.SchemaVersion < store.SchemaVersion)
                    throw new RealmException($"Provided schema version {config.SchemaVersion} is less than last set version {store.SchemaVersion}.");
                var old = store.SchemaVersion;
                store.SchemaVersion = config.SchemaVersion;
                if (config.MigrationCallback != null)
                    realm.Write(() => config.MigrationCallback(new Migration(new Realm(config, store), realm), old));
            }
            return realm;
        }

        public static bool DeleteRealm(RealmConfiguration config) => Store.Delete(config);

        /// <summary>An in-memory store holds no unused space, so there is nothing to give back.</summary>
        public static bool Compact(RealmConfiguration config = null) => true;

        public IQueryable<T> All<T>() where T : RealmObject
        {
            CheckOpen();
            return new RealmResults<T>(this, new LiveSource<T>(() => Store.Snapshot(typeof(T))).AsQueryable());
        }

        public T Find<T>(string primaryKey) where T : RealmObject => (T)Store.FindByKey(typeof(T), primaryKey);

        public T Find<T>(long? primaryKey) where T : RealmObject => (T)Store.FindByKey(typeof(T), primaryKey);

        public void Write(Action action)
        {
            CheckOpen();
            if (Store.InTransaction)
            {
                action();
                return;
            }
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        public T Write<T>(Func<T> function)
        {
            var result = default(T);
            Write(() => { result = function(); });
            return result;
        }

        /// <summary>Runs the action in a transaction on another thread, with a realm of its own.</summary>
        public Task WriteAsync(Action<Realm> action)
        {
            CheckOpen();
            var config = Config;
            return Task.Run(() =>
            {
                using (var realm = GetInstance(config))
                    realm.Write(() => action(realm));
            });
        }

        public Transaction BeginWrite()
        {
            CheckOpen();
            return new Transaction(Store);
        }

        /// <summary>
        /// Stores the object, and the objects it links to. An object with the primary key of one
        /// already stored replaces it when update is set, and is refused otherwise.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            AddObject(obj, update);
            return obj;
        }

        public void Add<T>(IEnumerable<T> objs, bool update = false) where T : RealmObject
        {
            foreach (var obj in objs.ToList())
                AddObject(obj, update);
        }

        private void AddObject(RealmObjectBase obj, bool update)
        {
            CheckOpen();
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));
            if (obj.IsManaged)
                return;
            var info = ClassInfo.Get(obj.GetType());
            RealmObjectBase existing = null;
            object key = null;
            if (info.PrimaryKey != null)
            {
                key = ClassInfo.KeyOf(obj);
                existing = Store.FindByKey(obj.GetType(), key);
                if (existing != null && !update)
                    throw new RealmDuplicatePrimaryKeyValueException($"A {obj.GetType().Name} with primary key '{key}' is already stored.");
            }
            // Read before the object becomes managed: its hand-woven properties still hold their fields.
            var fieldValues = info.Helper == null ? info.FieldBacked.Select(p => (p.Name, Value: p.GetValue(obj))).ToList() : null;
            WithAutoCommit(() =>
            {
                obj._row = existing?._row ?? new Row(Store);
                obj.Realm = this;
                fieldValues?.ForEach(v => obj._row.Values[v.Name] = v.Value);
                if (existing == null && info.PrimaryKey != null && info.Helper != null)
                    obj._row.Values[info.PrimaryKey.Name] = key;
                Store.Insert(obj, existing);
                if (info.Helper != null)
                {
                    // A new row holds defaults already, so default values need not be written.
                    info.Helper.CopyToRealm(obj, update, existing == null);
                    return;
                }
                foreach (var p in info.Stored)
                {
                    var value = p.GetValue(obj);
                    if (value is RealmObject linked)
                        AddObject(linked, update);
                    else if (value is IEnumerable list && !(value is string))
                        foreach (var item in list.OfType<RealmObject>().ToList())
                            AddObject(item, update);
                }
            });
        }

        public void Remove(RealmObjectBase obj)
        {
            CheckOpen();
            if (obj == null || !obj.IsManaged)
                throw new ArgumentException("Only a managed object can be removed.");
            WithAutoCommit(() => Store.Delete(obj));
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            var objs = range.ToList();
            WithAutoCommit(() => objs.ForEach(o => Store.Delete(o)));
        }

        public void RemoveAll<T>() where T : RealmObject => RemoveRange(All<T>());

        public void RemoveAll()
        {
            CheckOpen();
            WithAutoCommit(() =>
            {
                foreach (var type in Store.Types())
                    Store.Snapshot(type).ForEach(o => Store.Delete(o));
            });
        }

        /// <summary>Delivers the changes other realms have made to this realm's subscriptions.</summary>
        public bool Refresh()
        {
            CheckOpen();
            Store.Notify();
            return true;
        }

        public void Dispose()
        {
            if (IsClosed)
                return;
            IsClosed = true;
            Store.Unsubscribe(s => s.Realm == this);
        }

        internal void CheckOpen()
        {
            if (IsClosed)
                throw new RealmClosedException("This realm has been closed.");
        }

        /// <summary>A change made outside a transaction is committed on its own.</summary>
        private void WithAutoCommit(Action change)
        {
            if (Store.InTransaction)
                change();
            else
                Write(change);
        }
    }
}
