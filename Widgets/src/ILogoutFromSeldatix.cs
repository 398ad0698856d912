namespace Widgets
{
    /// <summary>
    /// Marks the pages that show data of the alarm gateway (Seldatix): they are closed when the
    /// app logs out from it.
    /// </summary>
    public interface ILogoutFromSeldatix
    {
    }
}
