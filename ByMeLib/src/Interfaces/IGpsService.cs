/*
 * Checks whether GPS is enabled and opens the device settings for it.
 */
namespace ByMeLib.Interfaces
{
    public interface IGpsService
    {
        void OpenSettings();
        bool IsGpsEnable();
    }
}
