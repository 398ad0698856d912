/*
 * Supplies platform details for audio recording: a preferred sample rate and file paths in a
 * voicemail directory. The constructor picks that directory by device type: a fixed sdcard folder
 * on the two MTS device types and a folder in the app's private files directory on all others.
 * Path requests create the directory if needed.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using static ByMeLib.Constants;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Plugin.AudioRecorder;
using Comm.Common;
using Comm.Log;
using Java.IO;
using Object = Java.Lang.Object;
using Path = System.IO.Path;
using Thread = Java.Lang.Thread;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.AudioRecord.AudioRecordService_Android))]
namespace AndroidLibrary.AudioRecord
{
    public class AudioRecordService_Android : IPlatformAudioRecordService
    {
        private readonly string _voicemailDirPath;

        public AudioRecordService_Android()
        {
            if (UIMeasure.DeviceType == ByMeLib.DeviceType.MtsMonitor || UIMeasure.DeviceType == ByMeLib.DeviceType.MtsPostaFuori )
            {
                _voicemailDirPath = "/sdcard/Voicemail";
            }
            else
            {
                _voicemailDirPath = System.IO.Path.Combine(Application.Context.FilesDir.Path, "Voicemail");
            }
        }

        /// <summary>
        /// Starts at 44100. Above SDK level 16 it asks AudioManager for the device's output sample
        /// rate and uses it if the rate parses as an integer. An empty or non-numeric value, or any
        /// exception, leaves 44100.
        /// </summary>
        public int GetPrefferedSambleRate()
        {
            var maxSampleRate = 44100;

            if ((int) Build.VERSION.SdkInt > 16)
            {

                try
                {
                    var audioManager = (AudioManager) Application.Context.GetSystemService(Context.AudioService);

                    var androidSuppliedSampleRateStr = audioManager.GetProperty("android.media.property.OUTPUT_SAMPLE_RATE");
                    var androidSuppliedSampleRate = 0;

                    if (!string.IsNullOrEmpty(androidSuppliedSampleRateStr) && int.TryParse(androidSuppliedSampleRateStr, out androidSuppliedSampleRate))
                    {
                        LogBroker.Instance.TraceDebug($"Setting PreferredSampleRate to {androidSuppliedSampleRate} as reported by AudioManager.PropertyOutputSampleRate", false);
                        maxSampleRate = androidSuppliedSampleRate;
                    }

                }
                catch (System.Exception ex)
                {
                    ex.TraceException(false);
                    LogBroker.Instance.TraceDebug("PreferredSampleRate will remain at the default", false);
                }
            }

            return maxSampleRate;
        }

        public string GetDefaultFilePath()
        {
            return GetDefaultFilePath("voice_mail_recording.wav");
        }


        /// <summary>
        /// Each call makes sure the directory exists; Mkdir creates only the last folder, so it
        /// needs an existing parent. A null name yields the directory path itself.
        /// </summary>
        public string GetDefaultFilePath(string fileName)
        {
            using (var dirExists = new File(_voicemailDirPath))
            {

                if (!dirExists.Exists())
                {
                    dirExists.Mkdir();
                }
            }

            return Path.Combine(_voicemailDirPath, fileName ?? "");
        }
    }
}
