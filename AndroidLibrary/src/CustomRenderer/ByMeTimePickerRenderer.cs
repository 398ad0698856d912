/*
 * Centers the time picker's native control on a transparent background and toggles the activity
 * window's ForceNotFullscreen flag as the picker gains and loses focus. OnFocus records that a
 * focus happened and schedules adding the flag after a delay; UnFucosed then clears the flag if a
 * focus was recorded, and otherwise schedules adding it. The context given to the constructor must
 * be an Activity, because both window helpers cast it.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Views;
using static ByMeLib.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;

namespace AndroidLibrary.CustomRenderer
{
    public class ByMeTimePickerRenderer : TimePickerRenderer
    {
        /// <summary>
        /// Static, so it is shared by every time picker renderer: only the very first
        /// ShowNavigationBar call in the process gets the longer delay.
        /// </summary>
        static bool _isFirstTap = true;
        /// <summary>
        /// Set by OnFocus; UnFucosed reads it to choose between clearing the flag and scheduling it
        /// again.
        /// </summary>
        bool _previousState;

        private const bool IsImmersiveMode = true;

        private readonly Context _context;
        public ByMeTimePickerRenderer(Context context) : base(context)
        {
            _context = context;
        }

        public ByMeTimePickerRenderer(IntPtr handle, JniHandleOwnership transfer)
        {
            
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TimePicker> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);
                Control.TextAlignment = Android.Views.TextAlignment.Center;
                Control.Gravity = GravityFlags.Center;
            }

            // Subscribes to the Forms element's focus events, which drive the window flag changes
            // below.
            if (e.NewElement != null)
            {
                Element.Focused += OnFocus;
                Element.Unfocused += UnFucosed;
            }
        }

        private void OnFocus(object sender, FocusEventArgs e)
        {
            _previousState = true;
            ShowNavigationBar();
        }

        private void UnFucosed(object sender, FocusEventArgs e)
        {
            if (_previousState)
                HideNavigationBar();
            else
                ShowNavigationBar();
        }
        
        void ShowNavigationBar()
        {
            // The cast throws InvalidCastException if the renderer was built with a context that
            // is not an Activity.
            var currentActivity = (Android.App.Activity)_context;
            try
            {
                // Example: the first call across all time pickers waits 1500 ms and flips the
                // static field; every later call waits 1000 ms.
                var delay = 1000;
                if (_isFirstTap)
                {
                    delay = 1500;
                    _isFirstTap = false;
                }

                var tcs = new System.Threading.CancellationTokenSource();
                // The continuation runs on the captured synchronization context, so the window
                // flag is changed on the thread that called ShowNavigationBar rather than on a
                // pool thread.
                Task.Delay(delay, tcs.Token)
                    .ContinueWith(t => { currentActivity.Window.AddFlags(WindowManagerFlags.ForceNotFullscreen); }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (TaskCanceledException)
            {
                currentActivity.Window.AddFlags(WindowManagerFlags.ForceNotFullscreen);
            }
        }
        
        void HideNavigationBar()
        {
            var currentActivity = (Android.App.Activity)_context;
            // Clearing the flag undoes the AddFlags call that ShowNavigationBar schedules.
            currentActivity.Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);
        }
    }
}
