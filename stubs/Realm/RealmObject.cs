// Stands in for Realm's RealmObjectBase/RealmObject: the base of every stored class.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Realms.Exceptions;

namespace Realms
{
    /// <summary>
    /// A stored object. Classes with plain properties keep their values themselves; woven classes
    /// (WovenProperty) keep them, once managed, in a row shared by every instance of the same
    /// stored object, through GetValue and SetValue.
    /// </summary>
    public abstract class RealmObjectBase : INotifyPropertyChanged
    {
        internal Row _row;

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Type, System.Reflection.FieldInfo[]> ListFields =
            new System.Collections.Concurrent.ConcurrentDictionary<Type, System.Reflection.FieldInfo[]>();

        /// <summary>
        /// As Realm's weaver does, a get-only list property (IList&lt;T&gt; X { get; }) starts as
        /// an empty list.
        /// </summary>
        protected RealmObjectBase()
        {
            foreach (var field in ListFields.GetOrAdd(GetType(), FindListFields))
                field.SetValue(this, Activator.CreateInstance(typeof(List<>).MakeGenericType(field.FieldType.GetGenericArguments())));
        }

        private static System.Reflection.FieldInfo[] FindListFields(Type type)
        {
            var fields = new List<System.Reflection.FieldInfo>();
            for (var t = type; t != null && t != typeof(RealmObjectBase); t = t.BaseType)
                foreach (var p in t.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    var field = t.GetField($"<{p.Name}>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    if (!p.CanWrite && field != null && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(IList<>))
                        fields.Add(field);
                }
            return fields.ToArray();
        }

        public bool IsManaged => _row != null;

        public bool IsValid => _row == null || _row.Valid;

        public Realm Realm { get; internal set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(string propertyName) { }

        protected object GetValue(string propertyName)
        {
            var row = LiveRow();
            lock (row)
            {
                if (row.Values.TryGetValue(propertyName, out var value))
                    return value;
            }
            var type = GetType().GetProperty(propertyName)?.PropertyType;
            return type != null && type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        protected T GetValue<T>(string propertyName) => (T)GetValue(propertyName);

        protected void SetValue(string propertyName, object value)
        {
            var row = LiveRow();
            object old;
            lock (row)
            {
                row.Values.TryGetValue(propertyName, out old);
                row.Values[propertyName] = value;
            }
            row.Store.Journal(() => { lock (row) row.Values[propertyName] = old; });
            RaisePropertyChanged(propertyName);
        }

        protected void SetValueUnique(string propertyName, object value)
        {
            var row = LiveRow();
            lock (row)
            {
                if (row.Values.TryGetValue(propertyName, out var current) && current != null && !Equals(current, value))
                    throw new RealmException($"Once set, the primary key {propertyName} cannot be changed.");
            }
            SetValue(propertyName, value);
        }

        protected IList<T> GetListValue<T>(string propertyName)
        {
            var row = LiveRow();
            lock (row)
            {
                if (!row.Values.TryGetValue(propertyName, out var list) || list == null)
                    row.Values[propertyName] = list = new List<T>();
                return (IList<T>)list;
            }
        }

        /// <summary>
        /// A copy of the object as it is now: its values, and lists of its own, in a row of its
        /// own; none of the object's subscribers.
        /// </summary>
        internal RealmObjectBase FrozenCopy()
        {
            var frozen = (RealmObjectBase)MemberwiseClone();
            frozen.PropertyChanged = null;
            foreach (var field in ListFields.GetOrAdd(GetType(), FindListFields))
                field.SetValue(frozen, CopyOfList(field.GetValue(this)));
            if (_row != null)
            {
                frozen._row = new Row(_row.Store) { Valid = _row.Valid };
                lock (_row)
                    foreach (var value in _row.Values)
                        frozen._row.Values[value.Key] = CopyOfList(value.Value);
            }
            return frozen;
        }

        private static object CopyOfList(object value) =>
            value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
                ? Activator.CreateInstance(value.GetType(), value)
                : value;

        private Row LiveRow()
        {
            if (_row == null)
                throw new InvalidOperationException("Stored values can only be read from a managed object.");
            if (!_row.Valid)
                throw new RealmInvalidObjectException("This object has been removed from the realm.");
            return _row;
        }
    }

    public abstract class RealmObject : RealmObjectBase
    {
    }

    public static class FrozenObjectsExtensions
    {
        /// <summary>
        /// Realm's Freeze: a copy of the object as it is now, which its realm's later writes do not
        /// change and which can still be read once that realm is closed.
        /// </summary>
        public static T Freeze<T>(this T realmObj) where T : RealmObjectBase => (T)realmObj.FrozenCopy();
    }

    /// <summary>The stored state of one object: its validity and, for woven classes, its values.</summary>
    internal sealed class Row
    {
        public Row(Store store) { Store = store; }
        public readonly Store Store;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public bool Valid = true;
    }
}
