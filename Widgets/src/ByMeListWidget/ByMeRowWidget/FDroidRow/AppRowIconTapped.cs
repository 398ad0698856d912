/*
 * Event data for an app row tap: the base keeps which button was tapped, and either info object
 * may be null, since both parameters default to null.
 */
using ByMeLib.ApplicationManagement.Fdroid;
using ByMeLib.ApplicationManagement;

namespace Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow
{
    public class AppRowIconTapped : ByMeRowIconTapped
    {
        public RemoteAppInfo RemoteAppInfo { get; }

        public InstalledAppInfo InstalledAppInfo { get; }

        public AppRowIconTapped(RowButton id, RemoteAppInfo remoteAppInfo = null, InstalledAppInfo installedAppInfo = null) : base(id)
        {

            RemoteAppInfo = remoteAppInfo;
            InstalledAppInfo = installedAppInfo;
        }
    }
}
