// Stand-in for the Android host (Mono.Android): the members the app's platform dependency services
// call: listing packaged assets, the soft keyboard, the window's decor view and system UI flags,
// sound effects, notification lights and bitmaps a view is drawn into. Partial parts of the host's
// types; nothing is shown or heard, state is kept for inspection.
using System;
using System.IO;
using System.Linq;
using Android.Views.InputMethods;
using SkiaSharp;

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string InputMethodService = "input_method";
        public const string StorageService = "storage";

        static Context()
        {
            SystemServices[InputMethodService] = new InputMethodManager();
            SystemServices[StorageService] = new Android.OS.Storage.StorageManager();
        }
    }

    public partial class Intent
    {
        public const string ActionMediaMounted = "android.intent.action.MEDIA_MOUNTED";
        public const string ActionMediaUnmounted = "android.intent.action.MEDIA_UNMOUNTED";
        public const string ActionMediaRemoved = "android.intent.action.MEDIA_REMOVED";
        public const string ActionMediaBadRemoval = "android.intent.action.MEDIA_BAD_REMOVAL";
    }
}

namespace Android.OS
{
    public static partial class Environment
    {
        public const string MediaMounted = "mounted";
        public const string MediaRemoved = "removed";
    }
}

namespace Android.OS.Storage
{
    /// <summary>
    /// The host's storage volumes: the shared storage (the host's sdcard folder) and one removable
    /// card slot, the host's sdcard1 folder, mounted while that folder exists.
    /// </summary>
    public partial class StorageManager : Java.Lang.Object
    {
        public System.Collections.Generic.IList<StorageVolume> StorageVolumes
        {
            get
            {
                var card = Path.Combine(Android.Content.HostPaths.Root, "sdcard1");
                return new[]
                {
                    new StorageVolume(Java.IO.File.Ensure(Path.Combine(Android.Content.HostPaths.Root, "sdcard")), false, Environment.MediaMounted),
                    Directory.Exists(card) ? new StorageVolume(new Java.IO.File(card), true, Environment.MediaMounted) : new StorageVolume(null, true, Environment.MediaRemoved)
                };
            }
        }
    }

    public partial class StorageVolume : Java.Lang.Object
    {
        internal StorageVolume(Java.IO.File directory, bool isRemovable, string state) { Directory = directory; IsRemovable = isRemovable; State = state; }
        public Java.IO.File Directory { get; }
        public bool IsRemovable { get; }
        public string State { get; }
    }
}

namespace Android.Content.Res
{
    public partial class AssetManager
    {
        /// <summary>Names of the files and folders in an assets folder ("" for the root), as Android lists them.</summary>
        public string[] List(string path)
        {
            var dir = Path.Combine(Root, path ?? string.Empty);
            return Directory.Exists(dir)
                ? Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray()
                : Array.Empty<string>();
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags { Implicit = 1, Forced = 2 }
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>The soft keyboard: shown for a view, hidden for a window; no keys are drawn.</summary>
    public partial class InputMethodManager : Java.Lang.Object
    {
        public bool IsSoftInputShown { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (view == null) return false;
            IsSoftInputShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || !IsSoftInputShown) return false;
            IsSoftInputShown = false;
            return true;
        }
    }
}

namespace Android.Views
{
    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 0x100,
        LayoutHideNavigation = 0x200, LayoutFullscreen = 0x400, Immersive = 0x800, ImmersiveSticky = 0x1000
    }

    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    public partial class Window
    {
        private View _decorView;

        /// <summary>The window's top view, the size of the host's screen, holding the window's token.</summary>
        public View DecorView
        {
            get
            {
                if (_decorView == null)
                {
                    var screen = Display.Screen;
                    _decorView = new View(Android.App.Application.Context) { WindowToken = new WindowTokenBinder() };
                    _decorView.Layout(0, 0, screen.Width, screen.Height);
                }
                return _decorView;
            }
        }

        private sealed class WindowTokenBinder : Java.Lang.Object, Android.OS.IBinder { }
    }

    public partial class View
    {
        public Android.OS.IBinder WindowToken { get; internal set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
    }
}

namespace Android.Media
{
    public enum SoundEffect { KeyClick = 0 }

    public partial class AudioManager
    {
        public SoundEffect? LastSoundEffect { get; private set; }

        public void PlaySoundEffect(SoundEffect effectType) => LastSoundEffect = effectType;
    }

    public static partial class RingtoneManager
    {
        public static Ringtone GetRingtone(Android.Content.Context context, Android.Net.Uri uri) => uri == null ? null : new Ringtone(uri);
    }

    /// <summary>A system sound by its uri: playing or not, no sound comes out.</summary>
    public partial class Ringtone : Java.Lang.Object
    {
        internal Ringtone(Android.Net.Uri uri) { Uri = uri; }
        public Android.Net.Uri Uri { get; }
        public Stream StreamType { get; set; } = Stream.Ring;
        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }
        public void Play() => IsPlaying = true;
        public void Stop() => IsPlaying = false;
    }
}

namespace Android.App
{
    public partial class NotificationChannel
    {
        public bool LightsEnabled { get; private set; }
        public void EnableLights(bool lights) => LightsEnabled = lights;
    }

    public partial class Notification
    {
        public int LedARGB { get; internal set; }
        public int LedOnMS { get; internal set; }
        public int LedOffMS { get; internal set; }

        public partial class Builder
        {
            public Builder SetLights(int argb, int onMs, int offMs) { _n.LedARGB = argb; _n.LedOnMS = onMs; _n.LedOffMS = offMs; return this; }
        }
    }
}

namespace Android.Graphics
{
    public sealed partial class Bitmap
    {
        public sealed partial class Config : Java.Lang.Object
        {
            private Config(SKColorType colorType) { ColorType = colorType; }
            internal SKColorType ColorType { get; }
            public static readonly Config Argb8888 = new Config(SKColorType.Rgba8888);
        }

        /// <summary>A new bitmap of the size, all pixels transparent.</summary>
        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            var bitmap = new SKBitmap(new SKImageInfo(width, height, config.ColorType, SKAlphaType.Premul));
            bitmap.Erase(SKColors.Transparent);
            return new Bitmap(bitmap);
        }
    }

    public partial class Canvas
    {
        public Canvas() { }
        public Canvas(Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
    }
}
