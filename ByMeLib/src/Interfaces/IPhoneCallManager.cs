/*
 * Reports whether the device is currently in a phone call.
 */
namespace ByMeLib.Interfaces
{
    public interface IPhoneCallManager
    {
        bool IsInCall();
    }
}
