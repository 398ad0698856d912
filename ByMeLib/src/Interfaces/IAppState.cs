/*
 * Queries the app's lifecycle state: background, active or inactive, or as a string. It also
 * switches on silence.
 */
namespace ByMeLib.Interfaces
{
    public interface IAppState
    {
        bool AppIsInBackground();
        bool AppIsActive();
        bool AppIsInactive();
        string GetAppState();
        void ActivateSilence();
    }
}
