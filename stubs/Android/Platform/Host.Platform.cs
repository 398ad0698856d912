// Stand-in for the Android host (Mono.Android): the members this project's receivers, services,
// activities and dependency services call on Context, Intent, Activity and Application. The types
// are the start helper's (stubs/Android/Host); these partial parts add what the Android side calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public const string WindowService = "window";
        public const string AudioService = "audio";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string PowerService = "power";
        public const string ActivityService = "activity";
        public const string AlarmService = "alarm";

        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();
        private static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(BroadcastReceiver, IntentFilter)>();
        private static readonly Dictionary<Type, Android.App.Service> RunningServices = new Dictionary<Type, Android.App.Service>();

        public virtual Context ApplicationContext => Android.App.Application.Context ?? this;
        public virtual string PackageName => "com.melveto.view";
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ApplicationInfo ApplicationInfo => PackageManager.Instance.AppInfo;
        public virtual Java.IO.File FilesDir => Java.IO.File.Ensure(System.IO.Path.Combine(HostPaths.Root, "files"));
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual Resources Resources => Resources.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            lock (SystemServices)
            {
                if (!SystemServices.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        WindowService => new WindowManager(),
                        AudioService => new Android.Media.AudioManager(),
                        NotificationService => new Android.App.NotificationManager(),
                        TelephonyService => new Android.Telephony.TelephonyManager(),
                        PowerService => new PowerManager(),
                        ActivityService => new Android.App.ActivityManager(),
                        AlarmService => new Android.App.AlarmManager(),
                        _ => null
                    };
                    if (service != null) SystemServices[name] = service;
                }
                return service;
            }
        }

        /// <summary>Set by the host to start activities; without a host the request is only recorded.</summary>
        public static Action<Context, Intent> ActivityStarter { get; set; }
        public static Intent LastStartedActivity { get; private set; }

        public virtual void StartActivity(Intent intent)
        {
            LastStartedActivity = intent;
            ActivityStarter?.Invoke(this, intent);
        }

        public virtual string GetString(int resId) => Resources.GetString(resId);

        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(set, attrs);

        /// <summary>
        /// Delivers the broadcast to every registered receiver whose filter matches it, and
        /// to a new instance of each receiver the app declares ([BroadcastReceiver] with a matching
        /// [IntentFilter]), as Android makes one for each broadcast.
        /// </summary>
        public virtual void SendBroadcast(Intent intent)
        {
            List<BroadcastReceiver> targets;
            lock (Receivers)
                targets = Receivers.Where(r => r.Filter.Matches(intent)).Select(r => r.Receiver)
                    .Concat(DeclaredReceivers.Where(r => r.Actions.Contains(intent.Action)).Select(r => (BroadcastReceiver)Activator.CreateInstance(r.Type)))
                    .ToList();
            foreach (var receiver in targets) receiver.OnReceive(this, intent);
        }

        private static readonly List<(Type Type, string[] Actions)> DeclaredReceivers = new List<(Type, string[])>();

        /// <summary>What the app's manifest declares: the host registers each receiver class with its actions.</summary>
        internal static void DeclareReceiver(Type type, string[] actions)
        {
            lock (Receivers) DeclaredReceivers.Add((type, actions));
        }

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers) Receivers.Add((receiver, filter));
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers) Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>
        /// As Android does, on the main thread after the caller's turn: creates the service the
        /// intent names on first use (OnCreate), then hands it the intent through OnStartCommand.
        /// </summary>
        public virtual ComponentName StartService(Intent service)
        {
            var type = service?.ComponentType;
            if (type == null || !typeof(Android.App.Service).IsAssignableFrom(type)) return null;
            Looper.MainLooper.Post(() =>
            {
                Android.App.Service instance;
                bool created = false;
                lock (RunningServices)
                {
                    if (!RunningServices.TryGetValue(type, out instance))
                    {
                        instance = (Android.App.Service)Activator.CreateInstance(type);
                        RunningServices[type] = instance;
                        created = true;
                    }
                }
                if (created) instance.OnCreate();
                instance.OnStartCommand(service, 0, 1);
            }, 0);
            return new ComponentName(PackageName, type.FullName);
        }

        public virtual ComponentName StartForegroundService(Intent service) => StartService(service);

        internal static void ServiceStopped(Android.App.Service service)
        {
            lock (RunningServices)
            {
                var key = RunningServices.FirstOrDefault(kv => kv.Value == service).Key;
                if (key == null) return;
                RunningServices.Remove(key);
            }
            service.OnDestroy();
        }
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
    }

    public partial class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();
    }

    public static class HostPaths
    {
        /// <summary>The folder that stands for the app's private storage (ANDROID_DATA, else a temp folder).</summary>
        public static string Root
        {
            get
            {
                var root = System.Environment.GetEnvironmentVariable("ANDROID_DATA");
                if (string.IsNullOrEmpty(root)) root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "android-host");
                System.IO.Directory.CreateDirectory(root);
                return root;
            }
        }
    }
}

namespace Android.Content
{
    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }
    }
}
