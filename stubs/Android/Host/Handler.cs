// Stand-in for the Android host (Mono.Android): Android.OS.Handler, which posts work to a Looper.
using System;

namespace Android.OS {
    public partial class Handler : Java.Lang.Object {
        public bool Post (Action action) { Looper.Post (action, 0); return true; }
    }
}
