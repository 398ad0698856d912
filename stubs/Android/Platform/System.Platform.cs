// Stand-in for the Android host (Mono.Android): OS, audio, telephony, settings, package and resource
// services as the project calls them. Values are kept in memory; the media player reads real files
// for their length but plays nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.OS
{
    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Pie = 28, Q = 29, R = 30 }

    public static partial class Build
    {
        public static string Serial => "unknown";
        public static string Device => System.Environment.MachineName;
        public static string GetSerial() => "unknown";

        public static partial class VERSION
        {
            /// <summary>The API level the host stands for: ANDROID_API_LEVEL, else 30.</summary>
            public static BuildVersionCodes SdkInt
                => int.TryParse(System.Environment.GetEnvironmentVariable("ANDROID_API_LEVEL"), out var level) ? (BuildVersionCodes)level : BuildVersionCodes.R;
        }
    }

    public partial interface IBinder : Android.Runtime.IJavaObject { }

    public partial class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Runs posted actions on its looper's thread after their delay.</summary>
    public partial class Handler : Java.Lang.Object
    {
        public Handler(Looper looper) { Looper = looper; }
        public Looper Looper { get; }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Looper.Post(action, delayMillis);
            return true;
        }
    }

    public partial class PowerManager : Java.Lang.Object
    {
        public bool IsInteractive { get; set; } = true;
        public string RebootRequested { get; private set; }
        /// <summary>No device to restart: the request is refused as it is for an app without the permission.</summary>
        public void Reboot(string reason) => throw new Java.Lang.SecurityException("Reboot not allowed");
    }

    public static partial class Environment
    {
        public static string DirectoryDownloads => "Download";

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
            => Java.IO.File.Ensure(System.IO.Path.Combine(HostPaths.Root, "sdcard", type));
    }
}

namespace Android.Util
{
    public partial interface IAttributeSet : Android.Runtime.IJavaObject { }

    public static partial class Log
    {
        public static int Debug(string tag, string msg) { System.Diagnostics.Debug.WriteLine($"D/{tag}: {msg}"); return 0; }
    }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; } = 1f;
        public float Xdpi { get; set; } = 160f;
        public float Ydpi { get; set; } = 160f;
        internal void Set(int width, int height, int dpi) { WidthPixels = width; HeightPixels = height; Density = dpi / 160f; Xdpi = Ydpi = dpi; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public static partial class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit switch
        {
            ComplexUnitType.Px => value,
            ComplexUnitType.Dip => value * metrics.Density,
            ComplexUnitType.Sp => value * metrics.Density,
            ComplexUnitType.Pt => value * metrics.Xdpi / 72f,
            ComplexUnitType.In => value * metrics.Xdpi,
            ComplexUnitType.Mm => value * metrics.Xdpi / 25.4f,
            _ => 0f
        };
    }
}

namespace Android.Media
{
    public enum Mode { Current = -1, Normal = 0, Ringtone = 1, InCall = 2, InCommunication = 3 }
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }
    public enum AudioFocus { Gain = 1, GainTransient = 2, GainTransientMayDuck = 3, GainTransientExclusive = 4 }
    public enum AudioFocusRequest { Failed = 0, Granted = 1 }
    [Flags] public enum VolumeNotificationFlags { ShowUi = 1, PlaySound = 4 }
    public enum RingerMode { Silent = 0, Vibrate = 1, Normal = 2 }
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4 }

    public partial interface IOnAudioFocusChangeListener : Android.Runtime.IJavaObject { }

    public partial class AudioManager : Java.Lang.Object
    {
        private readonly Dictionary<Stream, int> _volumes = new Dictionary<Stream, int>();
        private static readonly Dictionary<Stream, int> MaxVolumes = new Dictionary<Stream, int>
        { [Stream.VoiceCall] = 5, [Stream.System] = 7, [Stream.Ring] = 7, [Stream.Music] = 15, [Stream.Alarm] = 7, [Stream.Notification] = 7 };

        public Mode Mode { get; set; } = Mode.Normal;
        public bool SpeakerphoneOn { get; set; }
        public RingerMode RingerMode { get; set; } = RingerMode.Normal;
        public bool HasAudioFocus { get; private set; }

        public AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener l, Stream streamType, AudioFocus durationHint) { HasAudioFocus = true; return AudioFocusRequest.Granted; }
        public AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener l) { HasAudioFocus = false; return AudioFocusRequest.Granted; }
        public string GetProperty(string key) => key == "android.media.property.OUTPUT_SAMPLE_RATE" ? "48000" : null;
        public int GetStreamMaxVolume(Stream streamType) => MaxVolumes[streamType];
        public int GetStreamVolume(Stream streamType) => _volumes.TryGetValue(streamType, out var v) ? v : MaxVolumes[streamType] / 2;
        public void SetStreamVolume(Stream streamType, int index, VolumeNotificationFlags flags) => _volumes[streamType] = Math.Max(0, Math.Min(index, MaxVolumes[streamType]));
    }

    public static partial class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse($"content://settings/system/{type.ToString().ToLowerInvariant()}");
    }

    /// <summary>
    /// Follows Android's player states (idle, initialized, prepared, started, paused, stopped). Data
    /// sources are real files whose length is read; no sound comes out.
    /// </summary>
    public partial class MediaPlayer : Java.Lang.Object
    {
        private enum State { Idle, Initialized, Prepared, Started, Paused, Stopped }
        private State _state = State.Idle;

        public event EventHandler Prepared;
        public bool Looping { get; set; }
        public Stream AudioStreamType { get; private set; } = Stream.Music;
        public string DataSource { get; private set; }
        public bool IsPlaying => _state == State.Started;

        /// <summary>Length in ms, estimated from the file size at 128 kbit/s; -1 before a source is set.</summary>
        public int Duration => DataSourceLength < 0 ? -1 : (int)(DataSourceLength * 8 / 128);
        private long DataSourceLength { get; set; } = -1;

        public void SetAudioStreamType(Stream streamtype) => AudioStreamType = streamtype;
        public void Reset() { _state = State.Idle; DataSource = null; DataSourceLength = -1; }

        public void SetDataSource(string path)
        {
            if (_state != State.Idle) throw new Java.Lang.IllegalStateException("setDataSource in state " + _state);
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) throw new Java.IO.IOException("setDataSource failed: " + path);
            DataSource = path;
            DataSourceLength = new FileInfo(path).Length;
            _state = State.Initialized;
        }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length)
        {
            if (_state != State.Idle) throw new Java.Lang.IllegalStateException("setDataSource in state " + _state);
            DataSource = fd?.Path;
            DataSourceLength = length;
            _state = State.Initialized;
        }

        public void Prepare()
        {
            if (_state != State.Initialized && _state != State.Stopped) throw new Java.Lang.IllegalStateException("prepare in state " + _state);
            _state = State.Prepared;
        }

        public void PrepareAsync()
        {
            Prepare();
            Prepared?.Invoke(this, EventArgs.Empty);
        }

        public void Start()
        {
            if (_state != State.Prepared && _state != State.Paused && _state != State.Started) throw new Java.Lang.IllegalStateException("start in state " + _state);
            _state = State.Started;
        }

        public void Pause() { if (_state == State.Started) _state = State.Paused; }
        public void Stop() { if (_state != State.Idle) _state = State.Stopped; }
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _text;
        private Uri(string text) { _text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public string Scheme => _text.Contains(":") ? _text.Substring(0, _text.IndexOf(':')) : null;
        public string SchemeSpecificPart => _text.Substring(_text.IndexOf(':') + 1);
        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    public static partial class Settings
    {
        /// <summary>Settings.Global: one store for the host, kept in memory.</summary>
        public static partial class Global
        {
            private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            public static string GetString(ContentResolver resolver, string name) { lock (Values) return Values.TryGetValue(name, out var v) ? v : null; }
            public static bool PutString(ContentResolver resolver, string name, string value) { lock (Values) Values[name] = value; return true; }
            public static bool PutInt(ContentResolver resolver, string name, int value) => PutString(resolver, name, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

            public static int GetInt(ContentResolver resolver, string name)
            {
                var v = GetString(resolver, name);
                if (v == null || !int.TryParse(v, out var i)) throw new SettingNotFoundException(name);
                return i;
            }
        }

        public partial class SettingNotFoundException : Android.Util.AndroidException
        {
            public SettingNotFoundException(string msg) : base(msg) { }
        }
    }

    public static partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Util
{
    public partial class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message) : base(message) { }
    }
}

namespace Android.Telephony
{
    public enum CallState { Idle = 0, Ringing = 1, Offhook = 2 }

    public partial class TelephonyManager : Java.Lang.Object
    {
        public const string ExtraState = "state";
        public static readonly string ExtraStateIdle = "IDLE";
        public static readonly string ExtraStateRinging = "RINGING";
        public static readonly string ExtraStateOffhook = "OFFHOOK";
        public CallState CallState { get; set; } = CallState.Idle;
    }
}
