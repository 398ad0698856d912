// Stands in for Lottie.Forms' AnimationView: a plain Forms view with the animation's name and its play state.
// No animation engine runs here, so a non-looping animation ends as soon as it is played.
using System;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(string), typeof(AnimationView));

        public static readonly BindableProperty LoopProperty =
            BindableProperty.Create(nameof(Loop), typeof(bool), typeof(AnimationView), false);

        public static readonly BindableProperty AutoPlayProperty =
            BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), false);

        public static readonly BindableProperty IsPlayingProperty =
            BindableProperty.Create(nameof(IsPlaying), typeof(bool), typeof(AnimationView), false);

        public event EventHandler OnFinish;

        public string Animation
        {
            get => (string)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        public bool Loop
        {
            get => (bool)GetValue(LoopProperty);
            set => SetValue(LoopProperty, value);
        }

        public bool AutoPlay
        {
            get => (bool)GetValue(AutoPlayProperty);
            set => SetValue(AutoPlayProperty, value);
        }

        public bool IsPlaying
        {
            get => (bool)GetValue(IsPlayingProperty);
            private set => SetValue(IsPlayingProperty, value);
        }

        public void Play()
        {
            IsPlaying = true;
            if (!Loop)
                PlaybackFinished();
        }

        public void Pause() => IsPlaying = false;

        public void PlaybackFinished()
        {
            IsPlaying = false;
            OnFinish?.Invoke(this, EventArgs.Empty);
        }

        // An auto-played animation starts when it is first laid out on the page shown, as it does when drawn.
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (AutoPlay && !_autoPlayed)
            {
                _autoPlayed = true;
                Device.BeginInvokeOnMainThread(Play);
            }
        }

        private bool _autoPlayed;
    }
}
