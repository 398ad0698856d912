// Stand-in for the Android host (Mono.Android): Android.App's activities, services, notifications,
// alarms and memory info as the project calls them. Nothing is shown; state is kept for inspection.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public partial class Application : ContextWrapper
    {
        private static Context _context;
        /// <summary>The application context: the running Application once the host has created one.</summary>
        public static Context Context
        {
            get => _context ??= new Application();
            set => _context = value;
        }
    }

    public partial class Activity : ContextWrapper
    {
        private readonly Dictionary<int, View> _views = new Dictionary<int, View>();
        private Window _window;

        public virtual Window Window => _window ??= new Window();
        public virtual Intent Intent { get; set; }
        public virtual Context BaseContext => this;
        public bool IsFinishing { get; private set; }
        public bool IsTaskInBack { get; private set; }
        public int ContentViewId { get; private set; }
        public bool ShowWhenLocked { get; private set; }
        public bool TurnScreenOn { get; private set; }

        public virtual void OnBackPressed() => Finish();
        public void RunOnUiThread(Action action)
        {
            if (Android.OS.Looper.MainLooper.IsCurrentThread) action(); else Android.OS.Looper.MainLooper.Post(action, 0);
        }
        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Finished?.Invoke(this);
        }
        public virtual void FinishAffinity() => Finish();
        public virtual bool MoveTaskToBack(bool nonRoot) { IsTaskInBack = true; MovedToBack?.Invoke(this); return true; }
        public virtual void SetShowWhenLocked(bool showWhenLocked) => ShowWhenLocked = showWhenLocked;
        public virtual void SetTurnScreenOn(bool turnScreenOn) => TurnScreenOn = turnScreenOn;
        public virtual void SetContentView(int layoutResID) => ContentViewId = layoutResID;

        public virtual bool StartActivityIfNeeded(Intent intent, int requestCode)
        {
            if (!IsFinishing && intent?.ComponentType != null && intent.ComponentType.IsInstanceOfType(this))
            {
                IsTaskInBack = false;
                return true;
            }
            StartActivity(intent);
            return true;
        }

        /// <summary>The views the activity's layout gave it, in the order it looked them up.</summary>
        internal IEnumerable<View> Views => _views.Values;

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable(id);

        /// <summary>Views are made on first lookup, one per id, as inflating the layout would.</summary>
        public T FindViewById<T>(int id) where T : View
        {
            if (!_views.TryGetValue(id, out var view))
            {
                view = (View)Activator.CreateInstance(typeof(T), (Context)this);
                view.Id = id;
                view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                _views[id] = view;
            }
            return view as T;
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
    }

    public abstract partial class Service : ContextWrapper
    {
        /// <summary>As on Android, a service runs on the application's context.</summary>
        protected Service() { Attach(Application.Context); }

        public bool IsForeground { get; private set; }
        public Notification ForegroundNotification { get; private set; }

        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Intent intent);
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public void StartForeground(int id, Notification notification) { IsForeground = true; ForegroundNotification = notification; }
        public void StopForeground(bool removeNotification) { IsForeground = false; if (removeNotification) ForegroundNotification = null; }
        public void StopSelf() => ServiceStopped(this);
    }

    /// <summary>Hands each started intent to OnHandleIntent, one at a time, in the order started.</summary>
    public abstract partial class IntentService : Service
    {
        private readonly object _gate = new object();
        protected IntentService(string name) { Name = name; }
        public string Name { get; }
        protected abstract void OnHandleIntent(Intent intent);

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            lock (_gate) OnHandleIntent(intent);
            return StartCommandResult.NotSticky;
        }
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }
    [Flags] public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }
    public enum NotificationPriority { Min = -2, Low = -1, Default = 0, High = 1, Max = 2 }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, NoCreate = 0x20000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000, Immutable = 0x04000000 }

    public partial class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        { Context = context; RequestCode = requestCode; Intent = intent; Flags = flags; }
        public Context Context { get; }
        public int RequestCode { get; }
        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, requestCode, intent, flags);

        /// <summary>What firing the intent does: starts the activity it names.</summary>
        public void Send() => Context?.StartActivity(Intent);
    }

    public partial class Notification : Java.Lang.Object
    {
        public const string CategoryCall = "call";
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string BigText { get; internal set; }
        public string Category { get; internal set; }
        public string ChannelId { get; internal set; }
        public int SmallIcon { get; internal set; }
        public int Priority { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public bool Ongoing { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public PendingIntent FullScreenIntent { get; internal set; }
        public Android.Net.Uri Sound { get; internal set; }

        public partial class Builder : Java.Lang.Object
        {
            private readonly Notification _n = new Notification();
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { _n.Title = title; return this; }
            public Builder SetContentText(string text) { _n.Text = text; return this; }
            public Builder SetAutoCancel(bool autoCancel) { _n.AutoCancel = autoCancel; return this; }
            public Builder SetOngoing(bool ongoing) { _n.Ongoing = ongoing; return this; }
            public Builder SetContentIntent(PendingIntent intent) { _n.ContentIntent = intent; return this; }
            public Builder SetFullScreenIntent(PendingIntent intent, bool highPriority) { _n.FullScreenIntent = intent; return this; }
            public Builder SetSmallIcon(int icon) { _n.SmallIcon = icon; return this; }
            public Builder SetSound(Android.Net.Uri sound) { _n.Sound = sound; return this; }
            public Builder SetStyle(Style style) { _n.BigText = (style as BigTextStyle)?.Text; return this; }
            public Builder SetChannelId(string channelId) { _n.ChannelId = channelId; return this; }
            public Builder SetPriority(int priority) { _n.Priority = priority; return this; }
            public Builder SetCategory(string category) { _n.Category = category; return this; }
            public Notification Build() => (Notification)_n.MemberwiseClone();
        }

        public abstract partial class Style : Java.Lang.Object { }

        public partial class BigTextStyle : Style
        {
            public string Text { get; private set; }
            public BigTextStyle BigText(string text) { Text = text; return this; }
        }
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    /// <summary>Keeps the posted notifications by id, and the channels by id.</summary>
    public partial class NotificationManager : Java.Lang.Object
    {
        public Dictionary<string, NotificationChannel> Channels { get; } = new Dictionary<string, NotificationChannel>();
        public Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Channels) if (!Channels.ContainsKey(channel.Id)) Channels[channel.Id] = channel;
        }

        /// <summary>Raised when a notification is posted or cancelled (the host shows the status bar).</summary>
        internal static event Action Changed;

        public void Notify(int id, Notification notification) { lock (Posted) Posted[id] = notification; Changed?.Invoke(); }
        public void Cancel(int id) { lock (Posted) Posted.Remove(id); Changed?.Invoke(); }
    }

    public partial class ActivityManager : Java.Lang.Object
    {
        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            var info = GC.GetGCMemoryInfo();
            outInfo.TotalMem = info.TotalAvailableMemoryBytes;
            outInfo.AvailMem = Math.Max(0, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes);
            outInfo.Threshold = info.HighMemoryLoadThresholdBytes;
            outInfo.LowMemory = info.MemoryLoadBytes >= info.HighMemoryLoadThresholdBytes;
        }

        public partial class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; set; }
            public long TotalMem { get; set; }
            public long Threshold { get; set; }
            public bool LowMemory { get; set; }
        }
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    /// <summary>Fires a set alarm's intent when its time (Unix ms) comes.</summary>
    public partial class AlarmManager : Java.Lang.Object
    {
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            var due = TimeSpan.FromMilliseconds(Math.Max(0, triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
            System.Threading.Tasks.Task.Delay(due).ContinueWith(_ => operation?.Send());
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string TaskAffinity { get; set; }
        public bool ExcludeFromRecents { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }
}
