/*
 * Audio capture source that is initialized with a sample rate and then started and stopped. It
 * raises raw byte buffers, changes to its active state and exceptions as events.
 */
using System;

namespace ByMeLib.Plugin.AudioRecorder
{
    public interface IAudioStream
    {
        event EventHandler<byte[]> OnBroadcast;

        bool IsInit { get; set; }

        void Init(int sampleRate);

        event EventHandler<bool> OnActiveChanged;
        event EventHandler<Exception> OnException;

        int SampleRate { get; }
        int ChannelCount { get; }
        int BitsPerSample { get; }

		bool Active { get; }

        void Start();
        void Stop();
    }
}
