/*
 * Platform store for user defaults: a custom ringtone, and per-SIP-id VG IP flags and names. It
 * can also delete the app group defaults.
 */
namespace ByMeLib.DataModel
{
    public interface IUserDefaultsDependencyService
    {
        void SetCustomRingtone(RingtonesSettings ringTone);

        void SetIsVgIp(string sipId, bool isVgIp);

        void DeleteAppGroupUserDefaults();

        void SetSipName(string sipId, string sipName);
    }
}
