/*
 * Concrete wrapper for a Java AbstractRequest object that reaches managed code without a managed
 * subclass. It implements the two abstract members by calling the Java implementations directly.
 * It keeps its own member table, so method lookups are made for the invoker type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device
{
    [global::Android.Runtime.Register ("com/amazon/identity/auth/device/AbstractRequest", DoNotGenerateAcw=true)]
    internal class AbstractRequestInvoker : AbstractRequest
    {
        /// <summary>
        /// Member table tied to AbstractRequestInvoker; JniPeerMembers and ThresholdType below
        /// return it and its managed type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/AbstractRequest", typeof (AbstractRequestInvoker));

        /// <summary>
        /// Only wraps an existing Java handle; no constructor here creates a Java object.
        /// </summary>
        public AbstractRequestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        [global::Android.Runtime.Register ("getUrl", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetUrl_Landroid_content_Context_Handler")]
        public override unsafe string GetUrl (global::Android.Content.Context p0)
        {
            const string __id = "getUrl.(Landroid/content/Context;)Ljava/lang/String;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Dispatches to whichever Java class implements getUrl; the local reference it
                // returns is turned into a managed string and released on the next line.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the Context wrapper alive until Java has finished with its handle.
                GC.KeepAlive (p0);
            }
        }

        [global::Android.Runtime.Register ("handleResponse", "(Landroid/net/Uri;Landroid/content/Context;)Z", "GetHandleResponse_Landroid_net_Uri_Landroid_content_Context_Handler")]
        public override unsafe bool HandleResponse (global::Android.Net.Uri p0, global::Android.Content.Context p1)
        {
            const string __id = "handleResponse.(Landroid/net/Uri;Landroid/content/Context;)Z";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // Argument order must match the Java signature: the Uri goes first and the Context
                // second, each null becoming a null reference.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Both wrappers are kept alive past the Java call so their handles stay valid
                // until it returns.
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
            }
        }

    }
}
