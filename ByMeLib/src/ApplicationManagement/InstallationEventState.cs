/*
 * Outcome carried by an installation event: installed, error or removed.
 */
namespace ByMeLib.ApplicationManagement
{
    public enum InstallationEventState
    {
        Installed,
        Error,
        Removed
    }
}
