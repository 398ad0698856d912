/*
 * Plays sounds through one MediaPlayer kept for the life of the object. A sound can come from a
 * file path, from the app's assets, or be a looping ringtone with an optional timed stop. The
 * class also finds mp3 files under an external SD card path, copies a chosen one into a local
 * ringtone directory, deletes files and reads a file's length. On MTS devices the constructor gets
 * the SD card manager, keeps its path up to date from its media event and re-raises that event.
 * Every play method goes through InitMediaPlayer, which bumps a counter that the delayed ringtone
 * stop checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content.Res;
using Android.Media;
using ByMeLib;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.Common;
using Comm.Log;
using Java.IO;
using Path = System.IO.Path;
using Widgets;
using Widgets.CommonLandscapeView.VideoentryphoneOptions.Utils;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.AudioRecord.AudioPlayerAndroid))]
namespace AndroidLibrary.AudioRecord
{
    /// <summary>
    /// Holds one MediaPlayer that is reused across all plays (a file's length is read with a player
    /// of its own). Each play method first stops any sound that is playing.
    /// </summary>
    public class AudioPlayerAndroid : IAudioPlayer
    {
        private MediaPlayer _mediaPlayer;
        private int _playCount;
        private string _externalSdPath;
        private readonly string _localRingtonesDir = "/sdcard/RingtoneFromSD";
        public event EventHandler<MediaArgs> MediaEvent;

        /// <summary>
        /// Only MTS devices with an SD card manager get an external path; elsewhere it stays null
        /// and GetPathOfExternalRingtones returns an empty list.
        /// </summary>
        public AudioPlayerAndroid()
        {
            if (UIMeasure.DeviceType.IsMts())
            {
                var sdCardManager = DependencyService.Get<ISdCardManager>(DependencyFetchTarget.GlobalInstance).GetInstance();

                if (sdCardManager != null)
                {
                    sdCardManager.MediaEvent += OnMediaEvent;
                    _externalSdPath = sdCardManager.Path;
                }
            }
        }

        /// <summary>
        /// The path is stored before the event is re-raised, so handlers that list ringtones see
        /// the new card.
        /// </summary>
        private void OnMediaEvent(object sender, MediaArgs e)
        {
            _externalSdPath = e.Path;
            MediaEvent?.Invoke(this, e);
        }

        /// <summary>
        /// The player is created on first use, with a Prepared handler that starts playback; Play
        /// relies on that handler after PrepareAsync. Only Ringtone and Music are mapped to a
        /// stream; any other value throws, and the calling play method catches and logs it.
        /// </summary>
        private void InitMediaPlayer(OutputType outputType)
        {
            // A new sound: the timed stop of an earlier ringtone no longer applies.
            _playCount++;
            if (_mediaPlayer != null && _mediaPlayer.IsPlaying)
            {
                _mediaPlayer.Stop();
            }
                       
            if (_mediaPlayer == null)
            {
                _mediaPlayer = new MediaPlayer();
                _mediaPlayer.Prepared += (sender, args) => _mediaPlayer.Start();
            }

            Stream iOutputType;
            switch (outputType)
            {
                case OutputType.Ringtone:
                    iOutputType = Stream.Ring;
                    break;
                case OutputType.Music:
                    iOutputType = Stream.Music;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(outputType), outputType, "OutputType not expected");
            }
                       
            _mediaPlayer.SetAudioStreamType(iOutputType);
            
        }

        /// <summary>
        /// Returns before the sound starts; playback begins when the asynchronous prepare
        /// completes. Failures are logged, not thrown.
        /// </summary>
        public void Play(string pathToAudioFile,OutputType outputType)
        {
            try
            {
                InitMediaPlayer(outputType);

                if (pathToAudioFile != null)
                {
                    _mediaPlayer.Reset();
                }

                _mediaPlayer.SetDataSource(pathToAudioFile);
                _mediaPlayer.PrepareAsync();

            }
            catch (System.Exception e)
            {
                LogBroker.Instance.TraceError($" Play() - {e}");
            }
        }

        public void Pause()
        {
            _mediaPlayer?.Pause();
        }

        /// <summary>
        /// Resumes the current source, for example after Pause; nothing happens before the first
        /// play creates the player.
        /// </summary>
        public void Play()
        {
            _mediaPlayer?.Start();
        }

        /// <summary>
        /// The url is relative to the app's assets. The sound is prepared synchronously, so it
        /// plays by the time the method returns.
        /// </summary>
        public void PlayFromAssets(string url)
        {
            try
            {
                AssetFileDescriptor afd = Android.App.Application.Context.Assets.OpenFd(url);

                InitMediaPlayer(OutputType.Music);

                _mediaPlayer.Reset();

                _mediaPlayer.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);

                // The player has its data source by this point, so the asset descriptor is closed
                // here.
                afd.Close();

                _mediaPlayer.Prepare();
                _mediaPlayer.Start();
            }
            catch (System.Exception e)
            {
                LogBroker.Instance.TraceError(e.ToString());
            }
        }
        
        /// <summary>
        /// The sound loops until it is stopped. The ringtone flag picks the ring stream over the
        /// music stream. A url whose first segment is "Ringtones", such as "Ringtones/a.mp3", is
        /// read from the assets. An absolute path such as "/sdcard/RingtoneFromSD/a.mp3" splits to
        /// an empty first segment, so it is opened as a file.
        /// </summary>
        public void PlayRingtones(string  url, int timeout, bool ringtone = false)
        {
            try
            {
                InitMediaPlayer(ringtone? OutputType.Ringtone : OutputType.Music);

                _mediaPlayer.Reset();

                if (url.Split('/').FirstOrDefault() == "Ringtones")
                {
                    AssetFileDescriptor afd = Android.App.Application.Context.Assets.OpenFd(url);
                    _mediaPlayer.SetDataSource(afd.FileDescriptor, afd.StartOffset, afd.Length);
                    afd.Close();
                }
                else
                {
                    _mediaPlayer.SetDataSource(url);
                }

                
                _mediaPlayer.Prepare();
                _mediaPlayer.Looping = true;
                _mediaPlayer.Start();
                
                // A timeout of 0 means the ringtone loops until StopRingtones or another play.
                if (timeout != 0)
                {
                    // The timeout is in seconds. The delayed stop ends this ringtone only, not a sound
                    // started later.
                    var playCount = _playCount;
                    Task.Run(() => StopAfterTimeOutAsync(timeout, playCount));
                }
            }
            catch (System.Exception e)
            {
                LogBroker.Instance.TraceError($" PlayRingtones() - {e}");
            }
        }

        private async Task StopAfterTimeOutAsync(int timeout, int playCount)
        {
            await Task.Delay(TimeSpan.FromSeconds(timeout));

            // On the main thread, where the player is used.
            Device.BeginInvokeOnMainThread(() =>
            {
                // For example, a ringtone started with a count of 5 and a 30 s timeout is stopped
                // only if no play has raised the count to 6 in those 30 seconds.
                if (playCount == _playCount)
                {
                    StopRingtones();
                }
            });
        }

        /// <summary>
        /// Stops whatever the player is playing, not only ringtones, and keeps the player for
        /// reuse.
        /// </summary>
        public void StopRingtones()
        {
            if (_mediaPlayer != null && _mediaPlayer.IsPlaying)
            {
                _mediaPlayer.Stop();
            }
        }

        /// <summary>
        /// Gives an empty list when there is no path or the path is not a directory. It is also
        /// empty on any error while walking, because the result is assigned only after the whole
        /// walk completes.
        /// </summary>
        public List<string> GetPathOfExternalRingtones()
        {
            var result = new List<string>();
            
            if (!string.IsNullOrEmpty(_externalSdPath))
            {
                var rootDir = new File(_externalSdPath);
                try
                {
                    if (rootDir.IsDirectory)
                    {
                        result = result.Concat(GetMp3Files(rootDir.ListFiles())).ToList();
                    }
                }
                catch (System.Exception e)
                {
                    e.TraceException(true);
                }
                finally
                {
                    rootDir.TryDispose();
                }
                
            }

            return result;
        }

        /// <summary>
        /// Recurses into subdirectories. A file matches if ".mp3" appears anywhere in its name, so
        /// "a.mp3.bak" is included.
        /// </summary>
        private static IEnumerable<string> GetMp3Files(IEnumerable<File> files)
        {
            var result = new List<string>();

            foreach (var file in files)
            {
                if (file.Name.Contains(".mp3"))
                {
                    result.Add(file.Path);
                }
                else if (file.IsDirectory)
                {
                    result = result.Concat(GetMp3Files(file.ListFiles())).ToList();
                }
            }

            return result;
        }
        
        /// <summary>
        /// Copies the file into the local ringtone directory under the same name, overwriting any
        /// earlier copy. For example, "/mnt/sd/music/a.mp3" becomes "/sdcard/RingtoneFromSD/a.mp3".
        /// If the directory cannot be created, that is only logged and the copy is still tried. The
        /// returned path is filled in before the copy, so it is returned even when the copy fails.
        /// </summary>
        public string SaveRingtonesFromSdCard(string path)
        {
            var localRingtonesPath = _localRingtonesDir;
            var localRingtone = "";
            var ringtoneDir = new Java.IO.File(localRingtonesPath);
            try
            {
                if (!ringtoneDir.Exists() && !ringtoneDir.Mkdir())
                {
                    new Exception("Unable to create sdcard directory").TraceException(true);
                }

                localRingtone = $"{localRingtonesPath}/" + path.Split('/').LastOrDefault();
                System.IO.File.Copy(path, localRingtone, true);
            }
            catch (Exception e)
            {
                e.TraceException(true);
            }
            finally
            {
                ringtoneDir.TryDispose();
            }

            return localRingtone;
        }

        /// <summary>
        /// Returns true whenever no file is left at the path, including when none existed.
        /// </summary>
        public bool DeleteFile(string path)
        {
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }
            
            return !System.IO.File.Exists(path);
        }

        /// <summary>
        /// A ringtone counts as external when its path lies in the local copy directory, which is
        /// where SaveRingtonesFromSdCard puts it.
        /// </summary>
        public bool HasExternalSource(RingtonesSettings settings)
        {
            return settings.CallRingtonesPath.Contains(_localRingtonesDir);
        }

        public int GetLenghtInSeconds(string pathToAudioFile)
        {
            // A player of its own, so the sound playing goes on; its duration is known once it is
            // prepared.
            using (var mediaPlayer = new MediaPlayer())
            {
                mediaPlayer.SetDataSource(pathToAudioFile);
                mediaPlayer.Prepare();

                // Duration is in milliseconds and integer division truncates, so 2999 ms gives 2.
                return mediaPlayer.Duration / 1000;
            }
        }
    }
}
