using Realms;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// An app installed (or being downloaded) through the app manager.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class InstalledApp : RealmObject
    {
        [PrimaryKey]
        public string PackageName { get; set; }

        public bool IsInDownloadingPhase { get; set; }
    }
}
