using System.IO;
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
            Assert.True(RingtonePlayer.Instance.IsRinging);

            RingtonePlayer.Instance.TryStop();
            Assert.False(RingtonePlayer.Instance.IsRinging);
        }

        /// <summary>
        /// Voicemails are recorded in a folder of the app's own files, made on first use.
        /// </summary>
        [Fact]
        public void VoicemailIsRecordedInTheAppsVoicemailFolder()
        {
            var path = new AudioRecordService_Android().GetDefaultFilePath();

            Assert.Equal(Path.Combine(global::Android.App.Application.Context.FilesDir.Path, "Voicemail", "voice_mail_recording.wav"), path);
            Assert.True(Directory.Exists(Path.GetDirectoryName(path)));
        }
    }
}
