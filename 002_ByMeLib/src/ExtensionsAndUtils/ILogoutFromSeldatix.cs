namespace ByMeLib.ExtensionsAndUtils
{
    /// <summary>
    /// Marks the pages of the alarm-central flows (zones, camera association, export, confirmation
    /// pop-ups) that take part in the logout from the alarm central; it has no members.
    /// </summary>
    public interface ILogoutFromSeldatix
    {
    }
}
