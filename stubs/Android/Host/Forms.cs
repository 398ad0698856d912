// Stand-in for the Android host's Xamarin.Forms.Platform.Android: Forms.Init and the platform
// services it installs, so that Xamarin.Forms' pages, XAML and bindings run for real here.
// Nothing is drawn: the main thread is the host's main Looper and the screen has a fixed size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms {
    public static partial class Forms {
        public static bool IsInitialized { get; private set; }

        [Obsolete ("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static void Init (Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            Device.PlatformServices = new AndroidPlatformServices (LoadAppAssemblies ());
            Device.Info = new AndroidDeviceInfo ();
            var screen = Device.Info.ScaledScreenSize;
            Device.SetIdiom (Math.Min (screen.Width, screen.Height) >= 600 ? TargetIdiom.Tablet : TargetIdiom.Phone);
            Device.SetFlowDirection (FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, ResourcesProvider> ();
            Registrar.RegisterAll (new [] { typeof (ExportRendererAttribute) });
            IsInitialized = true;
        }

        // The app's package holds every assembly beside the app head; Android loads them all.
        static Assembly[] LoadAppAssemblies ()
        {
            foreach (var file in Directory.GetFiles (AppContext.BaseDirectory, "*.dll")) {
                try {
                    Assembly.Load (AssemblyName.GetAssemblyName (file));
                } catch (BadImageFormatException) {
                } catch (FileNotFoundException) {
                } catch (FileLoadException) {
                }
            }
            return AppDomain.CurrentDomain.GetAssemblies ();
        }
    }

    // The host's screen (Android.Views.Display): its pixels, and its size in dp at its density.
    sealed class AndroidDeviceInfo : DeviceInfo {
        static (int Width, int Height, int Dpi) Screen => global::Android.Views.Display.Screen;
        public AndroidDeviceInfo () { CurrentOrientation = Screen.Width > Screen.Height ? DeviceOrientation.Landscape : DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size (Screen.Width, Screen.Height);
        public override Size ScaledScreenSize => new Size (Screen.Width / ScalingFactor, Screen.Height / ScalingFactor);
        public override double ScalingFactor => Screen.Dpi / 160.0;
    }

    sealed class ResourcesProvider : ISystemResourcesProvider {
        public IResourceDictionary GetSystemResources () => new ResourceDictionary ();
    }

    sealed class AndroidPlatformServices : IPlatformServices {
        readonly Assembly[] assemblies;
        public AndroidPlatformServices (Assembly[] assemblies) { this.assemblies = assemblies; }

        static Looper Main => Looper.MainLooper;
        public bool IsInvokeRequired => !Main.IsCurrentThread;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void BeginInvokeOnMainThread (Action action) => Main.Post (action, 0);
        public Ticker CreateTicker () => new AndroidTicker ();
        public Assembly[] GetAssemblies () => assemblies;

        public string GetHash (string input) => GetMD5Hash (input);
        public string GetMD5Hash (string input) => Convert.ToHexString (MD5.HashData (Encoding.UTF8.GetBytes (input))).ToLowerInvariant ();

        public double GetNamedSize (NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size) {
            case NamedSize.Micro: return 10;
            case NamedSize.Small: return 14;
            case NamedSize.Medium: return 17;
            case NamedSize.Large: return 22;
            case NamedSize.Body: return 16;
            case NamedSize.Caption: return 12;
            case NamedSize.Header: return 96;
            case NamedSize.Title: return 24;
            case NamedSize.Subtitle: return 16;
            default: return 14;
            }
        }

        public Color GetNamedColor (string name) => Color.Default;

        public async Task<Stream> GetStreamAsync (Uri uri, CancellationToken cancellationToken)
        {
            using var client = new HttpClient ();
            var response = await client.GetAsync (uri, cancellationToken).ConfigureAwait (false);
            if (!response.IsSuccessStatusCode)
                return null;
            return new MemoryStream (await response.Content.ReadAsByteArrayAsync (cancellationToken).ConfigureAwait (false));
        }

        public IIsolatedStorageFile GetUserStoreForApplication () => new IsolatedStore (IsolatedStorageFile.GetUserStoreForApplication ());

        // No browser is installed on this host: the request is shown where the host prints.
        public void OpenUriAction (Uri uri) => Console.WriteLine ($"[android] ACTION_VIEW {uri}");

        public void StartTimer (TimeSpan interval, Func<bool> callback)
        {
            void Tick () { if (callback ()) Main.Post (Tick, (long) interval.TotalMilliseconds); }
            Main.Post (Tick, (long) interval.TotalMilliseconds);
        }

        public void QuitApplication () => (Forms.Context as global::Android.App.Activity)?.Finish ();

        // No native view measures here: text is taken as 0.55 em wide a character and 1.3 em a line.
        public SizeRequest GetNativeSize (VisualElement view, double widthConstraint, double heightConstraint)
        {
            var type = view.GetType ();
            var text = type.GetProperty ("Text")?.GetValue (view)?.ToString ()
                ?? type.GetProperty ("Placeholder")?.GetValue (view) as string ?? "";
            var fontSize = type.GetProperty ("FontSize")?.GetValue (view) is double f && f > 0 ? f : 14;
            double width = text.Length * fontSize * 0.55, height = text.Length > 0 || view is InputView ? fontSize * 1.3 : 0;
            if (width > widthConstraint && widthConstraint > 0) {
                height *= Math.Ceiling (width / widthConstraint);
                width = widthConstraint;
            }
            return new SizeRequest (new Size (width, height));
        }

        sealed class AndroidTicker : Ticker {
            Timer timer;
            protected override void EnableTimer () { timer = new Timer (_ => Main.Post (() => SendSignals (), 0), null, 16, 16); }
            protected override void DisableTimer () { timer?.Dispose (); timer = null; }
        }

        sealed class IsolatedStore : IIsolatedStorageFile {
            readonly IsolatedStorageFile store;
            public IsolatedStore (IsolatedStorageFile store) { this.store = store; }
            public Task CreateDirectoryAsync (string path) { store.CreateDirectory (path); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync (string path) => Task.FromResult (store.DirectoryExists (path));
            public Task<bool> GetFileExistsAsync (string path) => Task.FromResult (store.FileExists (path));
            public Task<DateTimeOffset> GetLastWriteTimeAsync (string path) => Task.FromResult (store.GetLastWriteTime (path));
            public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access) => Task.FromResult<Stream> (store.OpenFile (path, mode, access));
            public Task<Stream> OpenFileAsync (string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream> (store.OpenFile (path, mode, access, share));
        }
    }
}
