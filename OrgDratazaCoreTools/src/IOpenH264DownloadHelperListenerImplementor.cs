/*
 * Forwards calls from a Java listener object to two managed event handlers. The constructor
 * creates and binds a Java instance of the registered class. Each incoming OnError or OnProgress
 * call then raises the matching handler, passing the stored sender and freshly built event
 * arguments.
 */
using System;
using Android.Runtime;

namespace Org.Drataza.Core.Tools {
    [global::Android.Runtime.Register ("mono/org/drataza/core/tools/OpenH264DownloadHelperListenerImplementor")]
    internal sealed class IOpenH264DownloadHelperListenerImplementor : global::Java.Lang.Object, global::Org.Drataza.Core.Tools.IOpenH264DownloadHelperListener {
        object sender;

        public IOpenH264DownloadHelperListenerImplementor (object sender)
            : base (
                global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/org/drataza/core/tools/OpenH264DownloadHelperListenerImplementor", "()V"),
                JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
            this.sender = sender;
        }

        public EventHandler<ErrorEventArgs> OnErrorHandler;
        public EventHandler<ProgressEventArgs> OnProgressHandler;

        public void OnError (string p0)
        {
            // Reads the handler once into a local, so an unsubscribe between the null check and
            // the call cannot lead to invoking null.
            var __h = OnErrorHandler;
            if (__h != null)
                __h (sender, new ErrorEventArgs (p0));
        }

        public void OnProgress (int p0, int p1)
        {
            var __h = OnProgressHandler;
            if (__h != null)
                __h (sender, new ProgressEventArgs (p0, p1));
        }

        internal static bool __IsEmpty (IOpenH264DownloadHelperListenerImplementor value)
        {
            return value.OnErrorHandler == null && value.OnProgressHandler == null;
        }
    }
}
