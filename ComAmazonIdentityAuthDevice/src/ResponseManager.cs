/*
 * Wraps the Java ResponseManager class through JNI so .NET code can call its methods that take a
 * request id string. Each method turns its arguments into JNI values, calls the Java method by
 * name and signature through the shared _members cache, and converts the result back. String ids
 * become temporary Java strings that are deleted after each call. Instance returns an object held
 * on the Java side and, unlike RequestManager, has no setter.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Amazon.Identity.Auth.Device
{
    [Register("com/amazon/identity/auth/device/ResponseManager", DoNotGenerateAcw = true)]
    public sealed class ResponseManager : Java.Lang.Object
    {
        /// <summary>
        /// Raw JNI class handle, read from _members.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Routes the base class's JNI calls through this type's member cache.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Java.Interop.JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// ThresholdClass and ThresholdType give the base class the Java class and managed type
        /// this wrapper stands for.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        public static unsafe ResponseManager Instance
        {
            [Register("getInstance", "()Lcom/amazon/identity/auth/device/ResponseManager;", "")]
            get
            {
                // The wrapper takes ownership of the returned local reference.
                return GetObject<ResponseManager>(_members.StaticMethods.InvokeObjectMethod("getInstance.()Lcom/amazon/identity/auth/device/ResponseManager;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Wraps an existing Java object; the caller chooses the ownership mode.
        /// </summary>
        internal ResponseManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe ResponseManager() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips Java construction when a handle is already bound, so one wrapper never gets a
            // second Java object.
            if (Handle != IntPtr.Zero)
                return;

            // The "()V" constructor takes no JNI arguments, hence null. The handle is bound before
            // FinishCreateInstance runs the Java constructor.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        [Register("hasPendingResponseForRequest", "(Ljava/lang/String;)Z", "")]
        public unsafe bool HasPendingResponseForRequest(string requestId)
        {
            // Temporary Java string for the id, deleted in finally even if the call throws.
            IntPtr native_requestId = global::Android.Runtime.JNIEnv.NewString(requestId);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_requestId);
                // Returns the Java boolean result as is.
                return _members.InstanceMethods.InvokeAbstractBooleanMethod("hasPendingResponseForRequest.(Ljava/lang/String;)Z", this, __args);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_requestId);
            }
        }

        [Register("putPendingResponse", "(Ljava/lang/String;Landroid/net/Uri;)V", "")]
        public unsafe void PutPendingResponse(string requestId, global::Android.Net.Uri responseUri)
        {
            IntPtr native_requestId = global::Android.Runtime.JNIEnv.NewString(requestId);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_requestId);
                // A null Uri is sent as a Java null.
                __args[1] = new JniArgumentValue(responseUri == null ? IntPtr.Zero : ((Java.Lang.Object)responseUri).Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod("putPendingResponse.(Ljava/lang/String;Landroid/net/Uri;)V", this, __args);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_requestId);
                // The id string is deleted first. The Uri wrapper is kept alive until after the
                // call, so its handle stays valid throughout.
                GC.KeepAlive(responseUri);
            }
        }

        [Register("removePendingResponse", "(Ljava/lang/String;)Landroid/net/Uri;", "")]
        public unsafe global::Android.Net.Uri RemovePendingResponse(string requestId)
        {
            IntPtr native_requestId = global::Android.Runtime.JNIEnv.NewString(requestId);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_requestId);
                // The result is a Java Uri; the wrapper built from it takes ownership of the local
                // reference.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("removePendingResponse.(Ljava/lang/String;)Landroid/net/Uri;", this, __args);
                return GetObject<global::Android.Net.Uri>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_requestId);
            }
        }

        [Register("size", "()I", "")]
        public unsafe int Size()
        {
            // Instance call with no arguments that returns the Java int as a C# int.
            return _members.InstanceMethods.InvokeAbstractInt32Method("size.()I", this, null);
        }

        /// <summary>
        /// Java class name and managed type used to look up and cache this class's method IDs.
        /// </summary>
        static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/amazon/identity/auth/device/ResponseManager", typeof(ResponseManager));
    }
}
