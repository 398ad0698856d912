/*
 * Clears the web view cache.
 */
namespace ByMeLib.Interfaces
{
    public interface IWebViewManager
    {
        void WipeCache();
    }
}
