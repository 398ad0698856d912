// Stand-in for the Android host (Mono.Android): Android.Content Context, ContextWrapper and Intent,
// Android.OS Bundle. No Java VM runs here: a context is the object the host created.
using System;

namespace Android.Content {
    public abstract partial class Context : Java.Lang.Object {
        protected Context () { }
        protected Context (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }

    public partial class ContextWrapper : Context {
        public ContextWrapper (Context context) { BaseContext = context; }
        public ContextWrapper (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }
        public Context BaseContext { get; private set; }
        protected virtual void AttachBaseContext (Context @base) { BaseContext = @base; }
        internal void Attach (Context @base) { AttachBaseContext (@base); }
    }

    public partial class Intent : Java.Lang.Object {
    }

    // The content resolver reads what a content Uri names; on this host a Uri names a file.
    public partial class ContentResolver : Java.Lang.Object {
        public System.IO.Stream OpenInputStream (Android.Net.Uri uri) => System.IO.File.OpenRead (uri.Path);
    }
}

namespace Android.Net {
    public partial class Uri : Java.Lang.Object {
        public string Path => System.Uri.TryCreate (_text, UriKind.Absolute, out var u) ? u.LocalPath : _text;
    }
}

namespace Android.OS {
    public partial class Bundle : Java.Lang.Object {
    }
}
