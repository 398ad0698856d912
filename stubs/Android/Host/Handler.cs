// Stand-in for the Android host (Mono.Android): Android.OS.Handler, which posts work to a Looper.
using System;

namespace Android.OS {
    public partial class Handler : Java.Lang.Object {
        readonly Looper looper;
        public Handler (Looper looper) { this.looper = looper; }
        public bool Post (Action action) { looper.Post (action, 0); return true; }
        public bool PostDelayed (Action action, long delayMillis) { looper.Post (action, delayMillis); return true; }
    }
}
