using Android.Media;
using Android.Views;
using Widgets.Common;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.DisplayAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// The rest of the display service: whether the screen is kept on, the alarm buzzer (the
    /// device's alarm sound, looping on the alarm stream until stopped) and a snapshot of the
    /// window in front.
    /// </summary>
    public partial class DisplayAndroid : IDisplay
    {
        private static Ringtone _alarm;

        public bool IsDisplayOn() => Platform.CurrentActivity?.Window?.Flags.HasFlag(WindowManagerFlags.KeepScreenOn) == true;

        public void PlayAlarmSound()
        {
            if (_alarm?.IsPlaying == true)
            {
                return;
            }

            _alarm = RingtoneManager.GetRingtone(Android.App.Application.Context, RingtoneManager.GetDefaultUri(RingtoneType.Alarm));
            if (_alarm == null)
            {
                return;
            }

            _alarm.StreamType = Stream.Alarm;
            _alarm.Looping = true;
            _alarm.Play();
        }

        public void StopAlarmSound()
        {
            _alarm?.Stop();
            _alarm = null;
        }

        public byte[] TakeSnapShotView() => ScreenshotManager.Capture();
    }
}
