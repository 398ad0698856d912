/*
 * Holds the display state for one app row that can combine an installed app with a remote catalog
 * entry. Each public constructor fills one side. The setters rebuild the white-name,
 * yellow-version HTML and work out whether an uninstall or update action applies. SetRemoteAppInfo
 * compares against InstalledAppInfo, so the installed side should be set first for the update flag
 * and description to reflect it.
 */
using Widgets.CustomButton;
using static ByMeLib.Constants;
using ByMeLib.ApplicationManagement.Fdroid;
using ByMeLib.ApplicationManagement;
using ByMeLib.Resx;

namespace Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow
{
    public class AppRowModel : RowModel
    {
        private bool _isToUpdate;
        private bool _isToUninstall;

        public RemoteAppInfo RemoteAppInfo { get; set; }
        public InstalledAppInfo InstalledAppInfo { get; private set; }

        public bool IsToUpdate
        {
            get => _isToUpdate;
            set => SetProperty(ref _isToUpdate, value);
        }

        public bool IsToUninstall
        {
            get => _isToUninstall;
            set => SetProperty(ref _isToUninstall, value);
        }

        /// <summary>
        /// Both public constructors chain here, so each row starts with both flags off and empty
        /// HTML before one side of the info is applied.
        /// </summary>
        private AppRowModel() : base(RowCategory.APP_ROW)
        {
            IsToUninstall = false;
            IsToUpdate = false;
            MainTextHtml = "";
            DescriptionHtml = "";
        }

        public AppRowModel(InstalledAppInfo installedAppInfo) : this()
        {
            SetInstalledAppInfo(installedAppInfo);
        }

        public AppRowModel(RemoteAppInfo remoteAppInfo) : this()
        {
            SetRemoteAppInfo(remoteAppInfo);
        }

        public void SetInstalledAppInfo(InstalledAppInfo installedAppInfo)
        {
            this.InstalledAppInfo = installedAppInfo;
            // The text is rebuilt only when installed info is given; null just clears the installed state.
            if (InstalledAppInfo != null)
                MainTextHtml = Colors.HtmlWhiteFont(InstalledAppInfo.AppName + ":") + " " + Colors.HtmlYellowFont(InstalledAppInfo.VersionName);
            // System apps and rows with no installed app never offer uninstall. IsToUpdate and
            // DescriptionHtml are not touched here, so calling SetRemoteAppInfo afterwards
            // refreshes them against the new installed version.
            IsToUninstall = installedAppInfo != null && !installedAppInfo.IsSystemApp;
        }

        public void SetRemoteAppInfo(RemoteAppInfo remoteAppInfo)
        {
            this.RemoteAppInfo = remoteAppInfo;
        
            if (remoteAppInfo != null)
            {
                this.MainTextHtml = Colors.HtmlWhiteFont(this.RemoteAppInfo.AppName + ":") + " " 
                    + Colors.HtmlYellowFont(this.InstalledAppInfo == null ? AppResources.ManageAppsNotInstalled : this.InstalledAppInfo.VersionName) ;
                // A missing suggested version or missing installed app counts as version code 0.
                // Suggested 42 against installed 40 gives true, suggested 42 with nothing
                // installed gives true, and no suggested version gives false.
                this.IsToUpdate = (remoteAppInfo.GetSuggestedVersion()?.VersionCode ?? 0) > (this.InstalledAppInfo?.VersionCode ?? 0);

            } else
            {
                if (this.InstalledAppInfo != null)
                {
                    this.MainTextHtml = Colors.HtmlWhiteFont(this.InstalledAppInfo.AppName + ":") + " "
                    + Colors.HtmlYellowFont(this.InstalledAppInfo.VersionName);
                }
                this.IsToUpdate = false;
            }

            if (remoteAppInfo != null)
            {
                // The version name sits between Unicode left-to-right embedding and pop marks so
                // its characters keep their order inside right-to-left text. With no remote info,
                // the description keeps its previous value.
                this.DescriptionHtml = IsToUpdate ? string.Format(AppResources.ManageAppsUpdateAvailable, "\u202A" + this.RemoteAppInfo.GetSuggestedVersion()?.VersionName + "\u202C") : "";
            } 
        }
    }
}
