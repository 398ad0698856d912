// Stands in for Realm's attributes (Realms.PrimaryKey, Ignored, Preserve, Woven, WovenProperty).
using System;

namespace Realms
{
    /// <summary>Marks the property whose value identifies an object; Find and Add(update) look objects up by it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute { }

    /// <summary>Marks a property that is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoredAttribute : Attribute { }

    /// <summary>Linker hint; has no effect here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
        public PreserveAttribute() { }
        public PreserveAttribute(bool allMembers, bool conditional) { AllMembers = allMembers; Conditional = conditional; }
    }

    /// <summary>Names the helper that copies an object's values into the store when it is added.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class WovenAttribute : Attribute
    {
        public WovenAttribute(Type helperType) { HelperType = helperType; }
        public Type HelperType { get; }
    }

    /// <summary>Marks a property whose managed value is kept by GetValue/SetValue.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class WovenPropertyAttribute : Attribute { }
}

namespace Realms.Weaving
{
    /// <summary>Per-class helper named by WovenAttribute.</summary>
    public interface IRealmObjectHelper
    {
        void CopyToRealm(RealmObjectBase instance, bool update, bool skipDefaults);
        bool TryGetPrimaryKeyValue(RealmObject instance, out object value);
        RealmObjectBase CreateInstance();
    }
}

namespace Realms.Schema
{
    /// <summary>Types the app declares as its stored classes.</summary>
    public static class RealmSchema
    {
        internal static readonly System.Collections.Generic.List<Type> DefaultTypes = new System.Collections.Generic.List<Type>();

        public static void AddDefaultTypes(Type[] types)
        {
            lock (DefaultTypes)
                DefaultTypes.AddRange(types);
        }
    }
}

namespace Realms.Exceptions
{
    /// <summary>Base of the store's errors.</summary>
    public class RealmException : Exception
    {
        public RealmException(string message) : base(message) { }
    }

    /// <summary>Thrown when a removed object's stored value is read or written.</summary>
    public class RealmInvalidObjectException : RealmException
    {
        public RealmInvalidObjectException(string message) : base(message) { }
    }

    /// <summary>Thrown when an object is added without update while one with the same primary key is stored.</summary>
    public class RealmDuplicatePrimaryKeyValueException : RealmException
    {
        public RealmDuplicatePrimaryKeyValueException(string message) : base(message) { }
    }

    /// <summary>Thrown when a closed realm is used.</summary>
    public class RealmClosedException : RealmException
    {
        public RealmClosedException(string message) : base(message) { }
    }
}
