/*
 * A ContentView whose touch handler is a bindable property, so it can be supplied through XAML or
 * a binding. Tapped forwards the touch data to that handler with this view as sender, and does
 * nothing when no handler is set. OnTouchEventArgs carries the touch position and a size.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Widgets
{
    public class OnTapContentView : ByMeContentView
    {
        public static readonly BindableProperty OnTouchProperty =
            BindableProperty.Create("OnTouch", typeof(EventHandler<OnTouchEventArgs>),
                typeof(OnTapContentView), null);

        public EventHandler<OnTouchEventArgs> OnTouch
        {
            get { return (EventHandler<OnTouchEventArgs>)GetValue(OnTouchProperty); }
            set { SetValue(OnTouchProperty, value); }
        }

        /// <summary>
        /// The view attaches no gesture of its own, so the caller must invoke Tapped with the touch
        /// data.
        /// </summary>
        public void Tapped(OnTouchEventArgs args)
        {
            OnTouch?.Invoke(this, args);
        }
    }

    public class OnTouchEventArgs : EventArgs
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
    }
}
