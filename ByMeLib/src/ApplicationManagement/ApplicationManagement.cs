namespace ByMeLib.ApplicationManagement
{
    /// <summary>
    /// Event thrown when the installed apps change.
    /// </summary>
    public class InstallationEvent
    {
        public string PackageName { get; }
        public InstallationEventState State { get; }

        /// <summary>
        /// Immutable pairing of a package with its change state.
        /// </summary>
        public InstallationEvent(string packageName, InstallationEventState state)
        {
            State = state;
            PackageName = packageName;
        }
    }

    /// <summary>
    /// Represents an installed app.
    /// </summary>
    public class InstalledAppInfo
    {
        /// <summary>
        /// Does the app have the system flag? True when the app is built into the system.
        /// </summary>
        public bool IsSystemApp { get; set; }

        /// <summary>
        /// The package name of the app eg de.blokada
        /// </summary>
        public string PackageName { get; set; }
 
        /// <summary>
        /// The user visible label eg Blokada, may contain spaces
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// The version number string eg 3.3.1
        /// </summary>
        public string VersionName { get; set; }

        /// <summary>
        /// The version code eg 33150111
        /// </summary>
        public int VersionCode { get; set; }
    }
}
