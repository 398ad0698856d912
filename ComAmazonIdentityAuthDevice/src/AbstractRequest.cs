/*
 * Exposes a Java abstract request class to managed code and lets managed subclasses override its
 * methods. Each member works in two directions. The managed property or method calls into Java
 * through the shared _members table, using a name-plus-signature key. A static n_ callback,
 * reached through a lazily built delegate named in the Register attribute, turns Java handles into
 * managed objects and forwards the call to the managed override. GetUrl and HandleResponse are
 * abstract here, so a Java object with no managed subclass is served by AbstractRequestInvoker.
 * The public constructor creates the Java object only when no handle is attached yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device
{
    [global::Android.Runtime.Register("com/amazon/identity/auth/device/AbstractRequest", DoNotGenerateAcw=true)]
    public abstract class AbstractRequest : global::Java.Lang.Object
    {
        /// <summary>
        /// Raw JNI class handle taken from the shared member table; it is the same value
        /// ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Single lookup table for Java method IDs of this class, keyed by the Java class name.
        /// Every property and method below calls through it, and JniPeerMembers hands it to the
        /// runtime.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/AbstractRequest", typeof (AbstractRequest));

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // Together with ThresholdType, this tells the runtime which Java class and managed
            // type this binding stands for when it resolves calls on an instance.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object; transfer says whether this wrapper takes over the
        /// reference behind javaReference or leaves it with the caller.
        /// </summary>
        protected AbstractRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Cached callback delegates, one per overridable Java method. Each is built on first
        /// request by its Get...Handler and reused afterwards, so the same delegate stays reachable
        /// for the native side.
        /// </summary>
        static Delegate cb_getInteractiveRequestRecord;
        static Delegate cb_getMaxAttemptCount;
        static Delegate cb_getOriginalRequest;
        static Delegate cb_getRequestId;
        static Delegate cb_canAttempt;
        static Delegate cb_getUrl_Landroid_content_Context_;
        static Delegate cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_;
        static Delegate cb_incrementAttemptCount;
        static Delegate cb_onStart;

        /// <summary>
        /// Named as the connector in the Register attribute on InteractiveRequestRecord; it builds
        /// the JNI-callable wrapper once and returns the cached one on later calls.
        /// </summary>
        static Delegate GetGetInteractiveRequestRecordHandler ()
        {
            if (cb_getInteractiveRequestRecord == null)
                cb_getInteractiveRequestRecord = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInteractiveRequestRecord);
            return cb_getInteractiveRequestRecord;
        }

        static IntPtr n_GetInteractiveRequestRecord (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the Java caller still owns the this-reference, so
            // finding the managed peer must not release it.
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returned as a new local reference, so the Java caller receives a handle it owns
            // after the callback returns.
            return JNIEnv.ToLocalJniHandle (__this.InteractiveRequestRecord);
        }

        public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord InteractiveRequestRecord {
            [global::Android.Runtime.Register ("getInteractiveRequestRecord", "()Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;", "GetGetInteractiveRequestRecordHandler")]
            get {
                const string __id = "getInteractiveRequestRecord.()Lcom/amazon/identity/auth/device/interactive/InteractiveRequestRecord;";
                // The Java call yields a local reference; TransferLocalRef gives it to the
                // resulting wrapper, which becomes responsible for releasing it.
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequestRecord> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetMaxAttemptCountHandler ()
        {
            if (cb_getMaxAttemptCount == null)
                cb_getMaxAttemptCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxAttemptCount);
            return cb_getMaxAttemptCount;
        }

        static int n_GetMaxAttemptCount (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the managed property, so a subclass override runs when Java asks for the
            // count.
            return __this.MaxAttemptCount;
        }

        public virtual unsafe int MaxAttemptCount {
            [global::Android.Runtime.Register ("getMaxAttemptCount", "()I", "GetGetMaxAttemptCountHandler")]
            get {
                const string __id = "getMaxAttemptCount.()I";
                // Calls the Java method with virtual dispatch and no arguments, hence the null
                // argument pointer.
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
        }

        static Delegate GetGetOriginalRequestHandler ()
        {
            if (cb_getOriginalRequest == null)
                cb_getOriginalRequest = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetOriginalRequest);
            return cb_getOriginalRequest;
        }

        static IntPtr n_GetOriginalRequest (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.OriginalRequest);
        }

        public virtual unsafe global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest OriginalRequest {
            [global::Android.Runtime.Register ("getOriginalRequest", "()Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;", "GetGetOriginalRequestHandler")]
            get {
                const string __id = "getOriginalRequest.()Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;";
                return global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetRequestIdHandler ()
        {
            if (cb_getRequestId == null)
                cb_getRequestId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRequestId);
            return cb_getRequestId;
        }

        static IntPtr n_GetRequestId (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Java expects a jstring back, so the managed string is copied into a new Java string
            // handle.
            return JNIEnv.NewString (__this.RequestId);
        }

        public virtual unsafe string RequestId {
            [global::Android.Runtime.Register ("getRequestId", "()Ljava/lang/String;", "GetGetRequestIdHandler")]
            get {
                const string __id = "getRequestId.()Ljava/lang/String;";
                // Copies the returned Java string into a managed string and releases the local
                // reference it came in.
                return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetCanAttemptHandler ()
        {
            if (cb_canAttempt == null)
                cb_canAttempt = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanAttempt);
            return cb_canAttempt;
        }

        static bool n_CanAttempt (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Goes through the managed virtual method, so an override in a managed subclass
            // decides the answer Java sees.
            return __this.CanAttempt ();
        }

        [global::Android.Runtime.Register ("canAttempt", "()Z", "GetCanAttemptHandler")]
        public virtual unsafe bool CanAttempt ()
        {
            const string __id = "canAttempt.()Z";
            return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
        }

        static Delegate GetGetUrl_Landroid_content_Context_Handler ()
        {
            if (cb_getUrl_Landroid_content_Context_ == null)
                cb_getUrl_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetUrl_Landroid_content_Context_);
            return cb_getUrl_Landroid_content_Context_;
        }

        static IntPtr n_GetUrl_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Context argument is borrowed from the Java caller, so its reference is not taken
            // over here.
            global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
            // For example, a subclass returning a URL string has it converted by NewString on the
            // next line before it goes back to Java.
            string __ret = __this.GetUrl (p0);
            return JNIEnv.NewString (__ret);
        }

        /// <summary>
        /// Managed subclasses must implement this; Java calls reach it through
        /// n_GetUrl_Landroid_content_Context_.
        /// </summary>
        [global::Android.Runtime.Register ("getUrl", "(Landroid/content/Context;)Ljava/lang/String;", "GetGetUrl_Landroid_content_Context_Handler")]
        public abstract string GetUrl (global::Android.Content.Context p0);

        static Delegate GetHandleResponse_Landroid_net_Uri_Landroid_content_Context_Handler ()
        {
            if (cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_ == null)
                cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_HandleResponse_Landroid_net_Uri_Landroid_content_Context_);
            return cb_handleResponse_Landroid_net_Uri_Landroid_content_Context_;
        }

        /// <summary>
        /// Both arguments arrive as borrowed handles. Each is wrapped without taking ownership
        /// before HandleResponse runs, and the bool result goes back to Java unchanged.
        /// </summary>
        static bool n_HandleResponse_Landroid_net_Uri_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Context p1 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p1, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.HandleResponse (p0, p1);
            return __ret;
        }

        /// <summary>
        /// Managed subclasses must implement this; Java reaches it through the handler named in the
        /// attribute.
        /// </summary>
        [global::Android.Runtime.Register ("handleResponse", "(Landroid/net/Uri;Landroid/content/Context;)Z", "GetHandleResponse_Landroid_net_Uri_Landroid_content_Context_Handler")]
        public abstract bool HandleResponse (global::Android.Net.Uri p0, global::Android.Content.Context p1);

        static Delegate GetIncrementAttemptCountHandler ()
        {
            if (cb_incrementAttemptCount == null)
                cb_incrementAttemptCount = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_IncrementAttemptCount);
            return cb_incrementAttemptCount;
        }

        static void n_IncrementAttemptCount (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java void method maps to a void managed call; only the side effects of the
            // override matter.
            __this.IncrementAttemptCount ();
        }

        [global::Android.Runtime.Register ("incrementAttemptCount", "()V", "GetIncrementAttemptCountHandler")]
        public virtual unsafe void IncrementAttemptCount ()
        {
            const string __id = "incrementAttemptCount.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        static Delegate GetOnStartHandler ()
        {
            if (cb_onStart == null)
                cb_onStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnStart);
            return cb_onStart;
        }

        static void n_OnStart (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Amazon.Identity.Auth.Device.AbstractRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.AbstractRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards Java's onStart to the managed OnStart, so an override in a managed subclass
            // runs when Java starts the request.
            __this.OnStart ();
        }

        [global::Android.Runtime.Register ("onStart", "()V", "GetOnStartHandler")]
        public virtual unsafe void OnStart ()
        {
            const string __id = "onStart.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
        }

        [global::Android.Runtime.Register (".ctor", "(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;)V", "")]
        public unsafe AbstractRequest (global::Com.Amazon.Identity.Auth.Device.Interactive.InteractiveRequest originalRequest) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle may already be attached when the object is being created for an existing
            // Java instance; in that case no second Java object is built.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null originalRequest is passed to Java as a null reference instead of a
                // handle.
                __args [0] = new JniArgumentValue ((originalRequest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) originalRequest).Handle);
                // GetType() is passed so that, for a managed subclass, the Java object is created
                // for that subclass and not only for the base type.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;)V", GetType (), __args);
                // The handle must be bound to this instance before FinishCreateInstance, which
                // completes Java construction on the same object.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/amazon/identity/auth/device/interactive/InteractiveRequest;)V", this, __args);
            } finally {
                // Keeps originalRequest reachable until the Java call is done, so its handle stays
                // valid while Java uses it.
                GC.KeepAlive (originalRequest);
            }
        }

    }
}
