/*
 * Contract for managing installed apps: listing them (optionally only launchable ones), installing
 * from an APK, uninstalling, getting package icons as SkiaSharp images, and publishing
 * installation events as an observable stream.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.PlatformServices;
using System.Reactive.Subjects;
using SkiaSharp;

namespace ByMeLib.ApplicationManagement
{
    public interface IApplicationManager
    {
        IObservable<InstallationEvent> InstallationEventStream { get; }
        IEnumerable<InstalledAppInfo> GetInstalledApplications(bool launchableOnly = false);
        void InstallAppFromApk(string packageName, string apkName);
        void UninstallApplication(string packageName);

        SKImage GetPackageImage(string packageName);
    }

}
