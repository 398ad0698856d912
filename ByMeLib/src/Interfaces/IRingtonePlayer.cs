/*
 * Ringtone playback with an optional SIP id, timeout bypass and push flag, plus a manager that
 * hands out the player.
 */
namespace ByMeLib.Interfaces
{
    public interface IRingtonePlayer
    {
        void TryRing(string sipId = "", bool ignoreTimeout = false, bool isPushNotification = false);
        void TryStop();
    }

    public interface IRingtonePlayerManager
    {
        IRingtonePlayer GetRingtonePlayer();
    }
}
