using System.IO;
using System.Reflection;
using MediaPlayer = global::Android.Media.MediaPlayer;
using AndroidLibrary;
using AndroidLibrary.AudioRecord;
using ByMeLib.Database;
using ByMeLib.DataModel;
using Xunit;

namespace MobileByMe.Tests.Android
{
    public class AudioTests
    {
        /// <summary>
        /// A caller that is no numbered station rings with the outdoor ringtone the user chose,
        /// until the ringing is stopped.
        /// </summary>
        [Fact]
        public void RingtonePlayerRingsWithTheCallersRingtoneUntilStopped()
        {
            var ringtone = Path.GetTempFileName();
            using (var realm = ByMeRealmProvider.GetRealm())
                realm.Write(() => realm.Add(new RingtonesSettings
                {
                    SettingKey = (int)RingtonesSettings.RingtoneAssociation.Fuoriporta,
                    CallRingtonesPath = ringtone,
                    TimeoutSec = 30
                }, update: true));

            RingtonePlayer.Instance.TryRing("door");
            var player = MediaPlayerOf(RingtonePlayer.Instance);
            Assert.True(player.IsPlaying);
            Assert.Equal(ringtone, player.DataSource);
            Assert.Equal(global::Android.Media.Stream.Ring, player.AudioStreamType);
            Assert.True(player.Looping);

            RingtonePlayer.Instance.TryStop();
            Assert.False(player.IsPlaying);
        }

        /// <summary>The ringtone player's own media player, the one the ringing goes to.</summary>
        private static MediaPlayer MediaPlayerOf(RingtonePlayer ringtonePlayer)
        {
            var audioPlayer = typeof(RingtonePlayer).GetField("_player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ringtonePlayer);
            return (MediaPlayer)typeof(AudioPlayerAndroid).GetField("_mediaPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audioPlayer);
        }
    }
}
