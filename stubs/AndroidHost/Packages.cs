// Stand-in for the system apps Android hands the app's intents to: the package installer (an APK
// given to view), the uninstaller (delete package:<name>) and the other installed apps (their launch
// intent). Each prints what it did; installing and removing broadcast PACKAGE_ADDED / PACKAGE_REMOVED
// with the package as data, as Android does. The installed packages are PackageManager's.
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace AndroidHost {
    public sealed partial class Host {
        const string ApkType = "application/vnd.android.package-archive";

        // Whether one of the system's activities takes the intent.
        bool SystemActivity (Intent intent)
        {
            if (intent.Action == Intent.ActionView && intent.Type == ApkType) {
                var file = AndroidX.Core.Content.FileProvider.FileOf (intent.Data) ?? intent.Data?.Path;
                var (installed, error) = PackageManager.Instance.Install (file);
                if (installed == null) {
                    print ($"[android] package installer: {System.IO.Path.GetFileName (file)} not installed: {error}");
                    return true;
                }
                print ($"[android] package installer: {installed.PackageName} {installed.VersionName} ({installed.VersionCode}) installed");
                Broadcast (Intent.ActionPackageAdded, installed.PackageName);
                return true;
            }
            if (intent.Action == Intent.ActionDelete && intent.Data?.Scheme == "package") {
                var name = intent.Data.SchemeSpecificPart;
                if (!PackageManager.Instance.Uninstall (name)) {
                    print ($"[android] package uninstaller: {name} is not installed");
                    return true;
                }
                print ($"[android] package uninstaller: {name} uninstalled");
                Broadcast (Intent.ActionPackageRemoved, name);
                return true;
            }
            if (intent.Package != null && intent.Package != app.PackageName) {
                print ($"[android] launched {intent.Package}");
                return true;
            }
            return false;
        }

        void Broadcast (string action, string package)
            => Looper.MainLooper.Post (() => app.SendBroadcast (new Intent (action, Android.Net.Uri.Parse ("package:" + package))), 0);
    }
}
