// Stand-in for AndroidX, Firebase messaging, Lottie and Xamarin.Essentials' Android platform hooks
// as the Android side calls them: plain objects that keep what they are given.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        private readonly NotificationManager _manager;
        private NotificationManagerCompat(Context context) { _manager = (NotificationManager)context.GetSystemService(Context.NotificationService); }
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(context);
        public void Notify(int id, Notification notification) => _manager.Notify(id, notification);
        public void Cancel(int id) => _manager.Cancel(id);
    }

    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Notification.Builder
        {
            public Builder(Context context, string channelId) : base(context) { SetChannelId(channelId); }
            public new Builder SetContentTitle(string title) { base.SetContentTitle(title); return this; }
            public new Builder SetSmallIcon(int icon) { base.SetSmallIcon(icon); return this; }
            public new Builder SetContentText(string text) { base.SetContentText(text); return this; }
            public new Builder SetAutoCancel(bool autoCancel) { base.SetAutoCancel(autoCancel); return this; }
            public new Builder SetPriority(int priority) { base.SetPriority(priority); return this; }
            public new Builder SetCategory(string category) { base.SetCategory(category); return this; }
            public new Builder SetFullScreenIntent(PendingIntent intent, bool highPriority) { base.SetFullScreenIntent(intent, highPriority); return this; }
        }
    }
}

namespace AndroidX.Core.Text
{
    public static partial class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0;
        public static Android.Text.ISpanned FromHtml(string source, int flags) => Android.Text.Html.FromHtml(source, (Android.Text.FromHtmlOptions)flags);
    }
}

namespace AndroidX.Core.Content
{
    public partial class FileProvider : Java.Lang.Object
    {
        private static readonly Dictionary<string, string> Files = new Dictionary<string, string>();

        /// <summary>A content Uri for the file, which the provider maps back to it for whoever is handed the Uri.</summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var uri = $"content://{authority}/{Uri.EscapeDataString(file.Name)}";
            lock (Files) Files[uri] = file.AbsolutePath;
            return Android.Net.Uri.Parse(uri);
        }

        internal static string FileOf(Android.Net.Uri uri) { lock (Files) return Files.TryGetValue(uri.ToString(), out var path) ? path : null; }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;
        public void Hide() => IsShowing = false;
    }

    public partial class AppCompatActivity : Activity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();
        private AndroidX.Fragment.App.FragmentManager _fragments;
        public AndroidX.Fragment.App.FragmentManager SupportFragmentManager => _fragments ??= new AndroidX.Fragment.App.FragmentManager(this);
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>A fragment shows the view it creates in its activity's container while it is added.</summary>
    public partial class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        internal Android.Views.View View { get; set; }
        public virtual Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState) => null;
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly Activity _activity;
        internal FragmentManager(Activity activity) { _activity = activity; }
        public List<(int ContainerId, Fragment Fragment)> Added { get; } = new List<(int, Fragment)>();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerId, Fragment fragment)
        {
            var container = _activity.FindViewById<Android.Views.ViewGroup>(containerId);
            fragment.Activity = _activity;
            fragment.View = fragment.OnCreateView(new Android.Views.LayoutInflater(), container, null);
            if (fragment.View != null) container.AddView(fragment.View);
            Added.Add((containerId, fragment));
        }

        internal void Remove(Fragment fragment)
        {
            (fragment.View?.Parent)?.RemoveView(fragment.View);
            Added.RemoveAll(a => a.Fragment == fragment);
        }
    }

    /// <summary>Adds and removes the fragments when committed, in the order asked.</summary>
    public partial class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _pending = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) { _pending.Add(() => _manager.Add(containerViewId, fragment)); return this; }
        public FragmentTransaction Remove(Fragment fragment) { _pending.Add(() => _manager.Remove(fragment)); return this; }
        public int Commit() { _pending.ForEach(a => a()); return _manager.Added.Count; }
    }
}

namespace AndroidX.GridLayout.Widget
{
    public partial class GridLayout : Android.Views.ViewGroup
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;
        public const int Undefined = int.MinValue;

        public GridLayout(Context context) : base(context) { }
        public int Orientation { get; set; }
        public int RowCount { get; set; } = Undefined;
        public int ColumnCount { get; set; } = Undefined;

        public static Spec InvokeSpec(int start, float weight) => new Spec(start, weight);

        public partial class Spec : Java.Lang.Object
        {
            internal Spec(int start, float weight) { Start = start; Weight = weight; }
            public int Start { get; }
            public float Weight { get; }
        }

        public new partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams
        {
            public LayoutParams(Android.Views.ViewGroup.MarginLayoutParams source) : base(source.Width, source.Height) { }
            public Spec RowSpec { get; set; }
            public Spec ColumnSpec { get; set; }
        }
    }
}

namespace Com.Airbnb.Lottie
{
    public partial class LottieAnimationView : Android.Widget.ImageView
    {
        public LottieAnimationView(Context context) : base(context) { }
        public bool IsAnimating { get; private set; }
        public int RepeatCount { get; set; }
        public void PlayAnimation() => IsAnimating = true;
        public void CancelAnimation() => IsAnimating = false;
    }
}

namespace Firebase.Iid
{
    /// <summary>No Google services here: the token is the one the host made up (none without a host).</summary>
    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        public const string TokenRefreshAction = "com.google.firebase.INSTANCE_ID_EVENT";
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        public string Token { get; set; }
    }

    /// <summary>Started with the token-refresh action, it hands the refresh to OnTokenRefresh.</summary>
    public abstract partial class FirebaseInstanceIdService : Service
    {
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action == FirebaseInstanceId.TokenRefreshAction) OnTokenRefresh();
            return StartCommandResult.NotSticky;
        }

        public virtual void OnTokenRefresh() { }
        public override Android.OS.IBinder OnBind(Intent intent) => null;
    }
}

namespace Firebase.Messaging
{
    public partial class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = data ?? new Dictionary<string, string>(); }
        public IDictionary<string, string> Data { get; }
        public override string ToString() => string.Join(", ", Data);
    }

    /// <summary>Started with the messaging action, it hands the message (the intent's extras) to OnMessageReceived.</summary>
    public abstract partial class FirebaseMessagingService : Service
    {
        public const string MessagingAction = "com.google.firebase.MESSAGING_EVENT";

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            if (intent?.Action != MessagingAction) return StartCommandResult.NotSticky;
            var data = new Dictionary<string, string>();
            foreach (var key in intent.Extras?.Keys ?? (ICollection<string>)Array.Empty<string>())
                data[key] = intent.GetStringExtra(key);
            OnMessageReceived(new RemoteMessage(data));
            return StartCommandResult.NotSticky;
        }

        public virtual void OnMessageReceived(RemoteMessage message) { }
        public override Android.OS.IBinder OnBind(Intent intent) => null;
    }
}

namespace Xamarin.Essentials
{
    /// <summary>Xamarin.Essentials' Android hooks: the activity in front and the application context.</summary>
    public static partial class Platform
    {
        private static Activity _currentActivity;
        public static Activity CurrentActivity { get => _currentActivity; set => _currentActivity = value; }
        public static Context AppContext => Android.App.Application.Context;

        public static void Init(Activity activity, Android.OS.Bundle bundle) => CurrentActivity = activity;
        public static void Init(Android.App.Application application) { }
    }
}
