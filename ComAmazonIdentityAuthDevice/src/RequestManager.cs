/*
 * Wraps the Java RequestManager class so .NET code can call it through JNI. Every member follows
 * one path. Managed arguments become JNI handles in a stack-allocated JniArgumentValue array. The
 * Java method is then looked up by name and signature in the static _members cache and invoked.
 * Any returned local reference becomes a managed value that takes ownership of it. The Instance
 * property reads and replaces an object held on the Java side, while the other instance methods
 * act on the Java object this wrapper holds.
 */
using Android.Runtime;
using Com.Amazon.Identity.Auth.Device.Api.Workflow;
using Java.Interop;
using Java.Lang;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Amazon.Identity.Auth.Device
{
    [Register("com/amazon/identity/auth/device/RequestManager", DoNotGenerateAcw = true)]
    public sealed class RequestManager : Java.Lang.Object
    {
        /// <summary>
        /// Mirrors a Java constant. As a C# const, its value is copied into calling assemblies at
        /// build time, so changing it here needs those callers rebuilt.
        /// </summary>
        [Register("REQUEST_ID_FIELD")]
        public const string RequestIdField = "clientRequestId";
        /// <summary>
        /// Mirrors a second Java constant, and is copied into callers at build time in the same way
        /// as RequestIdField.
        /// </summary>
        [Android.Runtime.Register("STATE_PARAMETER_NAME")]
        public const string StateParameterName = "state";

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the shared _members cache.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Lets the Java.Lang.Object base class route its own JNI calls through this type's member
        /// cache.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Java.Interop.JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
        /// corresponds to, both read from _members.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        public static unsafe RequestManager Instance
        {
            [Register("getInstance", "()Lcom/amazon/identity/auth/device/RequestManager;", "")]
            get
            {
                // Calls the static getInstance with no arguments, so the argument pointer is null.
                // TransferLocalRef hands the returned local reference to the new wrapper, which
                // takes ownership of it.
                return GetObject<RequestManager>(_members.StaticMethods.InvokeObjectMethod("getInstance.()Lcom/amazon/identity/auth/device/RequestManager;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            [Register("setInstance", "(Lcom/amazon/identity/auth/device/RequestManager;)V", "")]
            set
            {
                try
                {
                    JniArgumentValue* arg0_ = stackalloc JniArgumentValue[1];
                    // A null value is sent as a zero handle, which Java receives as null.
                    arg0_[0] = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle);
                    _members.StaticMethods.InvokeVoidMethod("setInstance.(Lcom/amazon/identity/auth/device/RequestManager;)V", arg0_);
                }
                finally
                {
                    // Keeps the managed wrapper reachable until the Java call returns, so its
                    // handle cannot be released by a finalizer mid-call.
                    GC.KeepAlive(value);
                }
            }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; transfer says whether
        /// this wrapper takes over the given reference.
        /// </summary>
        internal RequestManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lcom/amazon/identity/auth/device/ExternalBrowserManager;)V", "")]
        public unsafe RequestManager(ExternalBrowserManager externalBrowserManager) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the object was already bound while being constructed, for
            // example from the Java side. Creating another Java instance here would leave two Java
            // objects for one wrapper.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(externalBrowserManager == null ? IntPtr.Zero : ((Java.Lang.Object)externalBrowserManager).Handle);
                // Construction runs in three steps: StartCreateInstance allocates the Java object,
                // SetHandle binds it to this wrapper, and only then does FinishCreateInstance run
                // the Java constructor. That order means calls made back into managed code during
                // the Java constructor already find this wrapper.
                var __r = _members.InstanceMethods.StartCreateInstance("(Lcom/amazon/identity/auth/device/ExternalBrowserManager;)V", GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Lcom/amazon/identity/auth/device/ExternalBrowserManager;)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(externalBrowserManager);
            }
        }

        [Register("executeRequest", "(Lcom/amazon/identity/auth/device/AbstractRequest;Landroid/content/Context;)V", "")]
        public unsafe void ExecuteRequest(AbstractRequest request, global::Android.Content.Context context)
        {
            try
            {
                // Arguments are laid out in the parameter order of the signature below: request
                // first, then context.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(request == null ? IntPtr.Zero : ((Java.Lang.Object)request).Handle);
                __args[1] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // The string key is the Java method name, a dot, and its JNI signature; this one
                // takes an AbstractRequest and a Context and returns void.
                _members.InstanceMethods.InvokeAbstractVoidMethod("executeRequest.(Lcom/amazon/identity/auth/device/AbstractRequest;Landroid/content/Context;)V", this, __args);
            }
            finally
            {
                GC.KeepAlive(request);
                GC.KeepAlive(context);
            }
        }

        [global::Android.Runtime.Register("getRequestContextForRequest", "(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;", "")]
        public unsafe RequestContext GetRequestContextForRequest(string requestId)
        {
            // The request id is copied into a new Java string local reference. The finally block
            // deletes it whether or not the call throws.
            IntPtr native_requestId = global::Android.Runtime.JNIEnv.NewString(requestId);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_requestId);
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod("getRequestContextForRequest.(Ljava/lang/String;)Lcom/amazon/identity/auth/device/api/workflow/RequestContext;", this, __args);
                // The returned RequestContext wrapper takes ownership of the local reference.
                return GetObject<RequestContext>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_requestId);
            }
        }

        /// <summary>
        /// Static helper that needs no RequestManager instance; the Uri handle is its only
        /// argument.
        /// </summary>
        [Register("getRequestIdFromResponseUri", "(Landroid/net/Uri;)Ljava/lang/String;", "")]
        public static unsafe string GetRequestIdFromResponseUri(global::Android.Net.Uri uri)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(uri == null ? IntPtr.Zero : ((Java.Lang.Object)uri).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("getRequestIdFromResponseUri.(Landroid/net/Uri;)Ljava/lang/String;", __args);
                // Converts the returned Java string into a managed string and frees its local
                // reference.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(uri);
            }
        }

        [Register("handleResponse", "(Landroid/net/Uri;Landroid/content/Context;)Z", "")]
        public unsafe bool HandleResponse(global::Android.Net.Uri uri, global::Android.Content.Context context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(uri == null ? IntPtr.Zero : ((Java.Lang.Object)uri).Handle);
                __args[1] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // Returns the Java boolean result unchanged; the trailing "Z" in the signature
                // marks that return type.
                return _members.InstanceMethods.InvokeAbstractBooleanMethod("handleResponse.(Landroid/net/Uri;Landroid/content/Context;)Z", this, __args);
            }
            finally
            {
                GC.KeepAlive(uri);
                GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// Makes the same call as the two-argument overload, plus an explicit RequestContext passed
        /// as a third handle, which may be null like the others.
        /// </summary>
        [Register("handleResponse", "(Landroid/net/Uri;Landroid/content/Context;Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)Z", "")]
        public unsafe bool HandleResponse(global::Android.Net.Uri uri, global::Android.Content.Context context, RequestContext requestContext)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(uri == null ? IntPtr.Zero : ((Java.Lang.Object)uri).Handle);
                __args[1] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                __args[2] = new JniArgumentValue(requestContext == null ? IntPtr.Zero : requestContext.Handle);
                return _members.InstanceMethods.InvokeAbstractBooleanMethod("handleResponse.(Landroid/net/Uri;Landroid/content/Context;Lcom/amazon/identity/auth/device/api/workflow/RequestContext;)Z", this, __args);
            }
            finally
            {
                GC.KeepAlive(uri);
                GC.KeepAlive(context);
                GC.KeepAlive(requestContext);
            }
        }

        [global::Android.Runtime.Register("isInteractiveRequest", "(Landroid/net/Uri;)Z", "")]
        public unsafe static bool IsInteractiveRequest(global::Android.Net.Uri uri)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(uri == null ? IntPtr.Zero : ((Java.Lang.Object)uri).Handle);
                // Static call that returns the Java boolean for the given Uri.
                return _members.StaticMethods.InvokeBooleanMethod("isInteractiveRequest.(Landroid/net/Uri;)Z", __args);
            }
            finally
            {
                GC.KeepAlive(uri);
            }
        }

        /// <summary>
        /// Caches the Java class and method IDs for this type. As a static field initializer, it is
        /// set before its first use by any member above.
        /// </summary>
        static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/amazon/identity/auth/device/RequestManager", typeof(RequestManager));
    }
}
