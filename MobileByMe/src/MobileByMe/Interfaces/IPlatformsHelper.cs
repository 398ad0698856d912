namespace MobileByMe.Interfaces
{
    /// <summary>
    /// Platform hooks on the app's main activity.
    /// </summary>
    public interface IPlatformsHelper
    {
        void SetMainActivity(object mainActivity);
        void CloseMainActivity();
        void ForceMainActivityToFront();
        void FinishMainActivity();
    }
}
