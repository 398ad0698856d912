// Stand-in for the Android host (Mono.Android): package manager, assets, resources and the Android
// resource ids the project calls. The packages are the app itself and the placeholder APKs installed
// under <data>/app; assets are files under the host's assets folder (ANDROID_ASSETS, else <data>/assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public enum PackageInfoFlags { }
    [Flags] public enum ApplicationInfoFlags { System = 1 }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public partial class ApplicationInfo : Java.Lang.Object
    {
        public int LabelRes { get; set; }
        public Java.Lang.ICharSequence NonLocalizedLabel { get; set; }
        public ApplicationInfoFlags Flags { get; set; }
        public string LoadLabel(PackageManager pm) => NonLocalizedLabel?.ToString();
    }

    /// <summary>
    /// The packages installed: the app's own (com.melveto.view, version from ANDROID_VERSION_NAME/CODE)
    /// and those in the app folder under ANDROID_DATA, as Android keeps them in /data/app: each a
    /// placeholder APK, a text file of manifest lines (package=, versioncode=, version=, name=).
    /// </summary>
    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();
        private const string OwnPackage = "com.melveto.view";

        internal ApplicationInfo AppInfo { get; } = new ApplicationInfo { NonLocalizedLabel = new Java.Lang.String("MobileByMe") };

        private static string Folder => Path.Combine(HostPaths.Root, "app");

        private PackageInfo Own() => new PackageInfo
        {
            PackageName = OwnPackage,
            VersionName = System.Environment.GetEnvironmentVariable("ANDROID_VERSION_NAME") ?? "1.0",
            VersionCode = int.TryParse(System.Environment.GetEnvironmentVariable("ANDROID_VERSION_CODE"), out var code) ? code : 1,
            ApplicationInfo = AppInfo,
        };

        /// <summary>The package a placeholder APK holds, or null when it names none.</summary>
        private static PackageInfo Read(string apk)
        {
            var manifest = new Dictionary<string, string>();
            foreach (var line in File.Exists(apk) ? File.ReadAllLines(apk) : Array.Empty<string>())
                if (line.IndexOf('=') is var i && i > 0) manifest[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            if (!manifest.TryGetValue("package", out var name) || name.Length == 0) return null;
            return new PackageInfo
            {
                PackageName = name,
                VersionName = manifest.TryGetValue("version", out var version) ? version : null,
                VersionCode = manifest.TryGetValue("versioncode", out var code) && int.TryParse(code, out var c) ? c : 0,
                ApplicationInfo = new ApplicationInfo { NonLocalizedLabel = new Java.Lang.String(manifest.TryGetValue("name", out var label) ? label : name) },
            };
        }

        private static IEnumerable<PackageInfo> Others() => Directory.Exists(Folder)
            ? Directory.GetFiles(Folder, "*.apk").OrderBy(f => f).Select(Read).Where(p => p != null && p.PackageName != OwnPackage)
            : Enumerable.Empty<PackageInfo>();

        public IList<PackageInfo> GetInstalledPackages(PackageInfoFlags flags) => Others().Prepend(Own()).ToList();

        public PackageInfo GetPackageInfo(string packageName, int flags)
            => packageName == OwnPackage ? Own() : Others().FirstOrDefault(p => p.PackageName == packageName) ?? throw new NameNotFoundException(packageName);

        /// <summary>The app's own launcher activity, or another installed app's (which the host starts).</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != OwnPackage)
                return Others().Any(p => p.PackageName == packageName) ? new Intent(Intent.ActionMain) { Package = packageName }.AddCategory(Intent.CategoryLauncher) : null;
            if (Android.App.Activity.MainLauncherType == null) return null;
            return new Intent(Android.App.Application.Context, Android.App.Activity.MainLauncherType).AddCategory(Intent.CategoryLauncher);
        }

        /// <summary>The package installer's work: the APK's package is installed (over an older or equal version), or why not.</summary>
        internal (PackageInfo Installed, string Error) Install(string apk)
        {
            var package = Read(apk);
            if (package == null) return (null, File.Exists(apk) ? "no package in it" : "no such file");
            if (package.PackageName == OwnPackage) return (null, "the app itself is not replaced here");
            var installed = Others().FirstOrDefault(p => p.PackageName == package.PackageName);
            if (installed != null && installed.VersionCode > package.VersionCode) return (null, $"version {installed.VersionCode} is installed, newer than {package.VersionCode}");
            Uninstall(package.PackageName);
            Directory.CreateDirectory(Folder);
            File.Copy(apk, Path.Combine(Folder, package.PackageName + ".apk"));
            return (package, null);
        }

        /// <summary>Removes the package's APK; false when it is not installed.</summary>
        internal bool Uninstall(string packageName)
        {
            var files = Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.apk").Where(f => Read(f)?.PackageName == packageName).ToList() : new List<string>();
            files.ForEach(File.Delete);
            return files.Count > 0 && packageName != OwnPackage;
        }

        public partial class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        /// <summary>The activity the host starts the app with; the host sets it.</summary>
        public static Type MainLauncherType { get; set; }
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public partial class Configuration : Java.Lang.Object
    {
        public Orientation Orientation
        {
            get { var s = Android.Views.Display.Screen; return s.Width >= s.Height ? Orientation.Landscape : Orientation.Portrait; }
        }
    }

    public partial class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();
        private static readonly Dictionary<int, List<(int MinWidthDp, object Value)>> Values = new Dictionary<int, List<(int, object)>>();
        private static readonly Dictionary<string, int> Identifiers = new Dictionary<string, int>
        {
            ["android:dimen/navigation_bar_height"] = 0x01050001,
            ["android:dimen/navigation_bar_height_landscape"] = 0x01050002,
            ["android:dimen/navigation_bar_width"] = 0x01050003,
        };

        public Configuration Configuration { get; } = new Configuration();

        public Android.Util.DisplayMetrics DisplayMetrics
        {
            get { var m = new Android.Util.DisplayMetrics(); new Android.Views.Display().GetMetrics(m); return m; }
        }

        /// <summary>
        /// Values an app's resources put in (bools, strings) by id; one given for a smallest width
        /// (values-swNNNdp) wins on screens at least that wide.
        /// </summary>
        public static void Define(int id, object value, int smallestWidthDp = 0)
        {
            lock (Values)
            {
                if (!Values.TryGetValue(id, out var list)) Values[id] = list = new List<(int, object)>();
                list.RemoveAll(v => v.MinWidthDp == smallestWidthDp);
                list.Add((smallestWidthDp, value));
            }
        }

        private static object Lookup(int id)
        {
            var s = Android.Views.Display.Screen;
            var smallest = System.Math.Min(s.Width, s.Height) * 160 / s.Dpi;
            lock (Values)
            {
                if (!Values.TryGetValue(id, out var list)) throw new NotFoundException(id);
                var best = list.FindAll(v => v.MinWidthDp <= smallest);
                if (best.Count == 0) throw new NotFoundException(id);
                best.Sort((a, b) => b.MinWidthDp.CompareTo(a.MinWidthDp));
                return best[0].Value;
            }
        }

        public int GetIdentifier(string name, string defType, string defPackage)
            => Identifiers.TryGetValue($"{defPackage}:{defType}/{name}", out var id) ? id : 0;

        public int GetDimensionPixelSize(int id)
        {
            if (id <= 0) throw new NotFoundException(id);
            var s = Android.Views.Display.Screen;
            return Android.Views.Display.NavigationBarHeight(s.Dpi);
        }

        public bool GetBoolean(int id) => (bool)Lookup(id);
        public string GetString(int id) => (string)Lookup(id);

        public partial class NotFoundException : Android.Util.AndroidException
        {
            public NotFoundException(int id) : base($"Resource ID #0x{id:x}") { }
        }
    }

    public partial class TypedArray : Java.Lang.Object
    {
        internal TypedArray(Android.Util.IAttributeSet set, int[] attrs) { }
        public int GetInt(int index, int defValue) => defValue;
        public void Recycle() { }
    }

    public partial class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); Length = new FileInfo(path).Length; }
        public Java.IO.FileDescriptor FileDescriptor { get; }
        public long StartOffset => 0;
        public long Length { get; }
        public void Close() { }
    }

    public partial class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        /// <summary>Assets come packaged with the app, as in its APK: the Assets folder beside its assemblies (or ANDROID_ASSETS).</summary>
        public static string Root
            => System.Environment.GetEnvironmentVariable("ANDROID_ASSETS") ?? Path.Combine(System.AppContext.BaseDirectory, "Assets");

        private static string Find(string fileName)
        {
            var path = Path.Combine(Root, fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return path;
        }

        public Stream Open(string fileName) => File.OpenRead(Find(fileName));
        public AssetFileDescriptor OpenFd(string fileName) => new AssetFileDescriptor(Find(fileName));
    }
}

namespace Android
{
    /// <summary>The framework's own resource ids the project names.</summary>
    public static partial class Resource
    {
        public static partial class Color { public const int Transparent = 0x0106000d; }
        public static partial class Attribute { public const int TextViewStyle = 0x01010084; public const int MaxLines = 0x01010153; }
        public static partial class Id { public const int Content = 0x01020002; }
    }
}

namespace Android.Runtime
{
    public static partial class Extensions
    {
        /// <summary>No Java VM: a peer already of the asked type is returned as it is.</summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject
            => instance as TResult ?? (instance == null ? null : throw new InvalidCastException($"{instance.GetType()} is not {typeof(TResult)}"));
    }
}
