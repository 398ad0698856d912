// Stand-in for the Android host (Mono.Android): Intent, Bundle, BroadcastReceiver and IntentFilter as
// the project's receivers and services use them. Extras are kept in a Bundle; nothing is parcelled.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000, ClearTop = 0x04000000, ReorderToFront = 0x00020000,
        NewDocument = 0x00080000, LaunchedFromHistory = 0x00100000, SingleTop = 0x20000000,
        GrantReadUriPermission = 0x1
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionDelete = "android.intent.action.DELETE";
        public const string ActionPackageAdded = "android.intent.action.PACKAGE_ADDED";
        public const string ActionPackageRemoved = "android.intent.action.PACKAGE_REMOVED";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionLocaleChanged = "android.intent.action.LOCALE_CHANGED";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionMyPackageReplaced = "android.intent.action.MY_PACKAGE_REPLACED";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private Android.OS.Bundle _extras;
        private readonly List<string> _categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, System.Type type) { ComponentType = type; }

        /// <summary>The managed class the intent names (its component), when it names one.</summary>
        public System.Type ComponentType { get; set; }
        /// <summary>The other app's package a launch intent names.</summary>
        internal string Package { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; set; }
        public IList<string> Categories => _categories;
        public Android.OS.Bundle Extras => _extras;

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { _categories.Add(category); return this; }

        private Intent Put(string name, object value)
        {
            (_extras ??= new Android.OS.Bundle()).PutValue(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, Android.OS.IParcelable value) => Put(name, value);

        public string GetStringExtra(string name) => _extras?.GetValue(name) as string;
        public int GetIntExtra(string name, int defaultValue) => _extras?.GetValue(name) is int i ? i : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => _extras?.GetValue(name) is bool b ? b : defaultValue;

        public static Intent CreateChooser(Intent target, string title)
            => new Intent(ActionChooser).Put(ExtraIntent, target).Put(ExtraTitle, title);
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public partial class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();
        private readonly List<string> _schemes = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { _actions.Add(action); }
        public void AddAction(string action) => _actions.Add(action);
        public void AddDataScheme(string scheme) => _schemes.Add(scheme);
        public bool HasAction(string action) => _actions.Contains(action);

        /// <summary>As Android matches: the action, and the data's scheme among the filter's (a filter with none takes only intents without data).</summary>
        internal bool Matches(Intent intent) => HasAction(intent.Action) && (_schemes.Count == 0 ? intent.Data == null : _schemes.Contains(intent.Data?.Scheme));
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
    }
}

namespace Android.OS
{
    public partial interface IParcelable { }

    public partial class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public bool ContainsKey(string key) => _values.ContainsKey(key);
        internal ICollection<string> Keys => _values.Keys;
        internal void PutValue(string key, object value) => _values[key] = value;
        internal object GetValue(string key) => _values.TryGetValue(key, out var v) ? v : null;
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string[] DataSchemes { get; set; }
        public string DataPath { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute { }
}
