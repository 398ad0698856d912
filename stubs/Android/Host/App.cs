// Stand-in for the Android host (Mono.Android): Android.App Application and Activity with the
// lifecycle the host (stubs/AndroidHost) drives, and the manifest attributes it reads.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App {
    [AttributeUsage (AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute {
        public string Label { get; set; }
    }

    public sealed partial class ActivityAttribute : Attribute {
        public bool MainLauncher { get; set; }
    }

    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    public partial class Application : ContextWrapper {
        public Application () { }
        public Application (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        public virtual void OnCreate () { }
    }

    public partial class Activity : ContextWrapper {
        public Activity () { }
        public Activity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
        protected virtual void OnActivityResult (int requestCode, Result resultCode, Intent data) { }

        // No other activity is installed on this host: the host stands for the one the user is
        // offered (a picker, the camera) and gives back what the user picks; without a host, Canceled.
        public virtual void StartActivityForResult (Intent intent, int requestCode)
        {
            if (ResultRequested != null)
                ResultRequested (this, intent, requestCode);
            else
                Looper.MainLooper.Post (() => OnActivityResult (requestCode, Result.Canceled, null), 0);
        }
    }
}
