/*
 * Single call for subscribing to push notifications.
 */
namespace ByMeLib.Interfaces
{
    public interface IPushNotification
    {
        void Subscribe();
    }
}
