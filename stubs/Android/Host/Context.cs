// Stand-in for the Android host (Mono.Android): Android.Content Context, ContextWrapper and Intent,
// Android.OS Bundle. No Java VM runs here: a context is the object the host created.
using System;
using System.Collections.Generic;

namespace Android.Content {
    public abstract partial class Context : Java.Lang.Object {
        protected Context () { }
        protected Context (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }
        public virtual ContentResolver ContentResolver => new ContentResolver ();
    }

    public partial class ContextWrapper : Context {
        public ContextWrapper () { }
        public ContextWrapper (Context context) { BaseContext = context; }
        public ContextWrapper (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) { }
        public Context BaseContext { get; private set; }
        protected virtual void AttachBaseContext (Context @base) { BaseContext = @base; }
        internal void Attach (Context @base) { AttachBaseContext (@base); }
    }

    public partial class Intent : Java.Lang.Object {
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public Intent () { }
        public Intent (string action) { Action = action; }
        public Intent (Context packageContext, Type type) { Component = type; }
        public string Action { get; set; }
        public Type Component { get; private set; }
        public Android.Net.Uri Data { get; set; }
    }

    // The content resolver reads what a content Uri names; on this host a Uri names a file.
    public partial class ContentResolver : Java.Lang.Object {
        public System.IO.Stream OpenInputStream (Android.Net.Uri uri) => System.IO.File.OpenRead (uri.Path);
    }
}

namespace Android.Net {
    public partial class Uri : Java.Lang.Object {
        string uriString;
        public static Uri Parse (string uriString) => new Uri { uriString = uriString };
        public string Path => System.Uri.TryCreate (uriString, UriKind.Absolute, out var u) ? u.LocalPath : uriString;
        public override string ToString () => uriString;
    }
}

namespace Android.OS {
    public sealed partial class Bundle : Java.Lang.Object {
    }
}
