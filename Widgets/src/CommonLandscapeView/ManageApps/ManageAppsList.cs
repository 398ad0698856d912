using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ByMeLib.ApplicationManagement;
using ByMeLib.ApplicationManagement.Fdroid;
using ByMeLib.DataModel;
using ByMeLib.Interfaces;
using Comm.Backend;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.ManageApps
{
    /// <summary>
    /// The ManageApps setting's list: one AppRow per application of the F-Droid repository, with
    /// the version installed on the device. The update key downloads and installs the suggested
    /// version, the delete key uninstalls, a tap on an installed one launches it. The rows are made
    /// again whenever a package is installed or removed.
    /// </summary>
    public sealed class ManageAppsList : ByMeContentView
    {
        private readonly ObservableCollection<RowModel> _appsListSource = new ObservableCollection<RowModel>();
        private readonly ByMeList _appsList;
        private readonly IApplicationManager _applicationManager = DependencyService.Get<IApplicationManager>();
        private readonly IDisposable _installationSubscription;
        private List<RemoteAppInfo> _remoteApps = new List<RemoteAppInfo>();

        public ManageAppsList()
        {
            _appsList = new ByMeList { ItemsSource = _appsListSource };
            _appsList.IconTapped += AppsList_IconTapped;
            _appsList.ItemTapped += AppsList_ItemTapped;
            Content = _appsList;
            _installationSubscription = _applicationManager.InstallationEventStream
                .Subscribe(e => MainThread.BeginInvokeOnMainThread(CreateRows));
            LoadRemoteApps();
        }

        private async void LoadRemoteApps()
        {
            _remoteApps = await FDroid.GetListFromRemoteRepoAsync();
            MainThread.BeginInvokeOnMainThread(CreateRows);
        }

        private void CreateRows()
        {
            var installedApps = _applicationManager.GetInstalledApplications().ToList();
            _appsListSource.Clear();
            foreach (var remoteApp in _remoteApps)
            {
                var installedApp = installedApps.FirstOrDefault(a => a.PackageName == remoteApp.AppPackageName);
                var row = installedApp == null ? new AppRowModel(remoteApp) : new AppRowModel(installedApp);
                row.SetRemoteAppInfo(remoteApp);
                _appsListSource.Add(row);
            }
        }

        private void AppsList_IconTapped(object sender, ByMeRowIconTapped e)
        {
            if (!(e is AppRowIconTapped appTapped))
            {
                return;
            }

            if (e.Id == RowButton.SecondRightButton && appTapped.RemoteAppInfo != null)
            {
                Install(appTapped.RemoteAppInfo);
            }
            else if (e.Id == RowButton.RightButton && appTapped.InstalledAppInfo != null)
            {
                _applicationManager.UninstallApplication(appTapped.InstalledAppInfo.PackageName);
            }
        }

        /// <summary>
        /// One installer per package, kept by DataManager, so a download goes on when the list is
        /// closed.
        /// </summary>
        private static void Install(RemoteAppInfo remoteApp)
        {
            var installers = DataManager.Instance.FdroidInstallers;
            if (!installers.TryGetValue(remoteApp.AppPackageName, out var installer))
            {
                installer = DependencyService.Get<IFDroidInstaller>(DependencyFetchTarget.NewInstance);
                installers[remoteApp.AppPackageName] = installer;
            }

            installer.Init(Endpoint.FdroidXmlPath, remoteApp);
            installer.InstallLastUpdate();
        }

        private void AppsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is AppRowModel row && row.InstalledAppInfo != null)
            {
                DependencyService.Get<IApplicationLauncher>().LaunchApp(row.InstalledAppInfo.PackageName);
            }
        }

        public override void Dispose()
        {
            _installationSubscription.Dispose();
            _appsList.IconTapped -= AppsList_IconTapped;
            _appsList.ItemTapped -= AppsList_ItemTapped;
        }
    }
}
