using Android.Content;
using Android.Media;
using ByMeLib.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(AndroidLibrary.DependencyServices.SoundAndroid))]
namespace AndroidLibrary.DependencyServices
{
    /// <summary>
    /// The system's key-click sound effect, at the volume the user set for it.
    /// </summary>
    public class SoundAndroid : ISound
    {
        public void KeyboardClick()
        {
            var audioManager = (AudioManager)Android.App.Application.Context.GetSystemService(Context.AudioService);
            audioManager?.PlaySoundEffect(SoundEffect.KeyClick);
        }
    }
}
