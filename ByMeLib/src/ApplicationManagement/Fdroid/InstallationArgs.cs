/*
 * Event arguments pairing a package name with an installation state value.
 */
using System;

namespace ByMeLib.ApplicationManagement.Fdroid
{
    public class InstallationArgs : EventArgs
    {
        public string PackageName { get; set; }
        public InstallationStateEnum EventState { get; set; }
    }
}
