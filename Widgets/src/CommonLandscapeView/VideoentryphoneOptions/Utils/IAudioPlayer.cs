/*
 * Declares the audio contract used by the videoentryphone options. It covers playing a file on an
 * OutputType channel, pausing and resuming, and playing, timing out and stopping named ringtones.
 * It also manages ringtone files by listing, saving, deleting and measuring them. MediaEvent
 * carries media notifications.
 */
using ByMeLib.DataModel;
using System;
using System.Collections.Generic;

namespace Widgets.CommonLandscapeView.VideoentryphoneOptions.Utils
{
    public interface IAudioPlayer
    {
        event EventHandler<MediaArgs> MediaEvent;
        void Play(string pathToAudioFile, OutputType outputType);

        void Pause();
        void Play();

        /*ringtones*/
        void PlayFromAssets(string name);

        void PlayRingtones(string name, int timeout, bool ringtone = false);

        void StopRingtones();

        List<string> GetPathOfExternalRingtones();

        string SaveRingtonesFromSdCard(string path);

        bool DeleteFile(string path);

        bool HasExternalSource(RingtonesSettings settings);

        int GetLenghtInSeconds(string path);
    }

    /// <summary>
    /// Selects the output channel for Play; Ringtone is 0 and Music is 1.
    /// </summary>
    public enum OutputType
    {
        Ringtone,
        Music
    }
}
