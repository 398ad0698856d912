/*
 * Contract for a component that downloads and installs app updates and reports progress,
 * completion and errors through settable handlers. Also defines the states an installation can be
 * in.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace ByMeLib.ApplicationManagement.Fdroid
{
    public interface IFDroidInstaller: IDisposable
    {
        EventHandler<DownloadProgressChangedEventArgs> OnDownloadProgress { get; set; }
        EventHandler<AsyncCompletedEventArgs> OnDownloadComplete { get; set; }
        EventHandler<AsyncCompletedEventArgs> OnDownloadError { get; set; }
        void Init(string url, RemoteAppInfo remoteApp);
        void InstallLastUpdate();
        void StopDownload();
    }

    public enum InstallationStateEnum
    {
        Downloading, Installing, Installed, Downloaded, AlreadyUpdated, Error, Removed, Canceled
    }
}
