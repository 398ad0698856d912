using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using Android.Content;
using Android.Content.PM;
using ByMeLib.ApplicationManagement;
using SkiaSharp;
using Xamarin.Forms;

[assembly: Dependency(typeof(AndroidLibrary.DependencyServices.ApplicationManagement.ApplicationManager))]
namespace AndroidLibrary.DependencyServices.ApplicationManagement
{
    /// <summary>
    /// The device's installed packages from the package manager; installing and uninstalling are
    /// handed to Android's package installer, whose package added/removed broadcasts come out as
    /// InstallationEventStream.
    /// </summary>
    public class ApplicationManager : IApplicationManager
    {
        private const string ApkMimeType = "application/vnd.android.package-archive";
        private const string FileProviderAuthority = "com.melveto.view.fileprovider";

        private readonly Subject<InstallationEvent> _installationEvents = new Subject<InstallationEvent>();
        private readonly Context _context = Android.App.Application.Context;

        public ApplicationManager()
        {
            var filter = new IntentFilter(Intent.ActionPackageAdded);
            filter.AddAction(Intent.ActionPackageRemoved);
            filter.AddDataScheme("package");
            _context.RegisterReceiver(new PackageReceiver(_installationEvents), filter);
        }

        public IObservable<InstallationEvent> InstallationEventStream => _installationEvents;

        public IEnumerable<InstalledAppInfo> GetInstalledApplications(bool launchableOnly = false)
        {
            var pm = _context.PackageManager;
            return pm.GetInstalledPackages(0)
                .Where(p => !launchableOnly || pm.GetLaunchIntentForPackage(p.PackageName) != null)
                .Select(p => new InstalledAppInfo
                {
                    PackageName = p.PackageName,
                    AppName = p.ApplicationInfo?.LoadLabel(pm),
                    VersionName = p.VersionName,
                    VersionCode = p.VersionCode,
                    IsSystemApp = p.ApplicationInfo != null && (p.ApplicationInfo.Flags & ApplicationInfoFlags.System) != 0,
                })
                .ToList();
        }

        /// <summary>
        /// The APK is the one downloaded into the Downloads folder (FDroidInstaller); Android's
        /// package installer is given it through the app's file provider.
        /// </summary>
        public void InstallAppFromApk(string packageName, string apkName)
        {
            var downloads = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads);
            var apk = new Java.IO.File(System.IO.Path.Combine(downloads.AbsolutePath, apkName));
            var intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(AndroidX.Core.Content.FileProvider.GetUriForFile(_context, FileProviderAuthority, apk), ApkMimeType);
            intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.GrantReadUriPermission);
            _context.StartActivity(intent);
        }

        public void UninstallApplication(string packageName)
        {
            var intent = new Intent(Intent.ActionDelete, Android.Net.Uri.Parse("package:" + packageName));
            intent.AddFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }

        /// <summary>Nothing calls it.</summary>
        public SKImage GetPackageImage(string packageName) => throw new NotImplementedException();

        private class PackageReceiver : BroadcastReceiver
        {
            private readonly IObserver<InstallationEvent> _events;

            public PackageReceiver(IObserver<InstallationEvent> events)
            {
                _events = events;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                var state = intent.Action == Intent.ActionPackageAdded ? InstallationEventState.Installed : InstallationEventState.Removed;
                _events.OnNext(new InstallationEvent(intent.Data?.SchemeSpecificPart, state));
            }
        }
    }
}
