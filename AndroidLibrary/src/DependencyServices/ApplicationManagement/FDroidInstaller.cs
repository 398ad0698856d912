using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using ByMeLib.ApplicationManagement;
using ByMeLib.ApplicationManagement.Fdroid;
using Comm.Log;
using Xamarin.Forms;

[assembly: Dependency(typeof(AndroidLibrary.DependencyServices.ApplicationManagement.FDroidInstaller))]
namespace AndroidLibrary.DependencyServices.ApplicationManagement
{
    /// <summary>
    /// Downloads an application's suggested package from the F-Droid repository (its APK name
    /// taken relative to the repository address given to Init) into the Downloads folder, then hands
    /// it to IApplicationManager to install.
    /// </summary>
    public class FDroidInstaller : IFDroidInstaller
    {
#pragma warning disable SYSLIB0014 // the callbacks are WebClient's
        private readonly WebClient _client = new WebClient();
#pragma warning restore SYSLIB0014
        private string _url;
        private RemoteAppInfo _remoteApp;

        public EventHandler<DownloadProgressChangedEventArgs> OnDownloadProgress { get; set; }
        public EventHandler<AsyncCompletedEventArgs> OnDownloadComplete { get; set; }
        public EventHandler<AsyncCompletedEventArgs> OnDownloadError { get; set; }

        public FDroidInstaller()
        {
            _client.DownloadProgressChanged += (s, e) => OnDownloadProgress?.Invoke(s, e);
            _client.DownloadFileCompleted += Client_DownloadFileCompleted;
        }

        public void Init(string url, RemoteAppInfo remoteApp)
        {
            _url = url;
            _remoteApp = remoteApp;
        }

        /// <summary>A download already running for this installer is left to finish.</summary>
        public void InstallLastUpdate()
        {
            var apkName = _remoteApp?.GetSuggestedVersion()?.ApkName;
            if (apkName == null || _client.IsBusy)
            {
                return;
            }

            var downloads = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
            LogBroker.Instance.TraceDebug($"downloading {apkName} for {_remoteApp.AppPackageName}");
            _client.DownloadFileAsync(new Uri(new Uri(_url), apkName), Path.Combine(downloads, apkName), apkName);
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                LogBroker.Instance.TraceError($"download of {e.UserState} failed: {e.Error?.Message ?? "canceled"}");
                OnDownloadError?.Invoke(this, e);
                return;
            }

            OnDownloadComplete?.Invoke(this, e);
            DependencyService.Get<IApplicationManager>().InstallAppFromApk(_remoteApp.AppPackageName, (string)e.UserState);
        }

        public void StopDownload() => _client.CancelAsync();

        public void Dispose() => _client.Dispose();
    }
}
