using System;
using AndroidLibrary.AudioRecord;
using ByMeLib;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using Comm.Common;
using Comm.Log;

namespace AndroidLibrary
{
    /// <summary>
    /// Rings for an incoming intercom call with the ringtone the user chose for the caller's kind
    /// (plate, switchboard, intercom, outdoor), until TryStop or the setting's timeout.
    /// </summary>
    public class RingtonePlayer : IRingtonePlayer
    {
        private static readonly Lazy<RingtonePlayer> LazyInstance = new Lazy<RingtonePlayer>(() => new RingtonePlayer());
        public static RingtonePlayer Instance => LazyInstance.Value;

        private readonly AudioPlayerAndroid _player = new AudioPlayerAndroid();

        /// <summary>
        /// A caller with no ringtone setting does not ring. ignoreTimeout rings until TryStop; a
        /// push notification's ring stops after the push's own timeout, else the setting's applies.
        /// </summary>
        public void TryRing(string sipId = "", bool ignoreTimeout = false, bool isPushNotification = false)
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                var settings = SipUtils.GetRingtoneBySipId(realm, sipId);
                if (settings == null || string.IsNullOrEmpty(settings.CallRingtonesPath))
                {
                    LogBroker.Instance.TraceDebug($"RINGTONE: no ringtone for {sipId}");
                    return;
                }

                LogBroker.Instance.TraceDebug($"RINGTONE: ring {settings.CallRingtonesPath} for {sipId}, push = {isPushNotification}");
                var timeout = ignoreTimeout ? Constants.NoTimeout
                    : isPushNotification ? Constants.DefaultRingTimeoutFromPushNotification
                    : settings.TimeoutSec;
                _player.PlayRingtones(settings.CallRingtonesPath, timeout, true);
            }
            catch (Exception ex)
            {
                ex.TraceException(true);
            }
            finally
            {
                realm.TryDispose();
            }
        }

        public void TryStop()
        {
            _player.StopRingtones();
        }
    }
}
