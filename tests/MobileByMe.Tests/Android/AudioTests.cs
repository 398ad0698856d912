using System;
using System.IO;
using System.Reflection;
using System.Threading;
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

        /// <summary>
        /// Reading the length of an audio file leaves the ringtone that is playing ringing.
        /// </summary>
        [Fact]
        public void ReadingAFilesLengthKeepsTheRingtonePlaying()
        {
            var ringtone = Path.GetTempFileName();
            var message = Path.GetTempFileName();
            File.WriteAllBytes(message, new byte[16000]);
            var audioPlayer = new AudioPlayerAndroid();
            audioPlayer.PlayRingtones(ringtone, 0, true);

            audioPlayer.GetLenghtInSeconds(message);

            var player = MediaPlayerOf(audioPlayer);
            Assert.True(player.IsPlaying);
            Assert.Equal(ringtone, player.DataSource);
        }

        /// <summary>
        /// A timed ringtone started while an earlier timed one still rings rings for its own time:
        /// the earlier one's timeout does not end it.
        /// </summary>
        [Fact]
        public void ASecondTimedRingtoneOutlastsTheFirstOnesTimeout()
        {
            global::Xamarin.Forms.Forms.Init(new global::Android.App.Activity(), null);
            var first = Path.GetTempFileName();
            var second = Path.GetTempFileName();
            var audioPlayer = new AudioPlayerAndroid();
            audioPlayer.PlayRingtones(first, 1, true);
            audioPlayer.PlayRingtones(second, 30, true);

            Thread.Sleep(TimeSpan.FromSeconds(2));

            var player = MediaPlayerOf(audioPlayer);
            Assert.True(player.IsPlaying);
            Assert.Equal(second, player.DataSource);
        }

        /// <summary>The ringtone player's own media player, the one the ringing goes to.</summary>
        private static MediaPlayer MediaPlayerOf(RingtonePlayer ringtonePlayer)
        {
            var audioPlayer = typeof(RingtonePlayer).GetField("_player", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ringtonePlayer);
            return MediaPlayerOf((AudioPlayerAndroid)audioPlayer);
        }

        /// <summary>The audio player's media player, the one its sounds go to.</summary>
        private static MediaPlayer MediaPlayerOf(AudioPlayerAndroid audioPlayer)
        {
            return (MediaPlayer)typeof(AudioPlayerAndroid).GetField("_mediaPlayer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(audioPlayer);
        }
    }
}
