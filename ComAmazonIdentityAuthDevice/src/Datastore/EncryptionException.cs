/*
 * Binds a Java exception type for encryption failures, so managed code can create and throw it or
 * wrap an existing Java exception. Both public constructors create the Java object through the
 * shared _members lookup. One takes a message and the other takes an underlying Throwable as the
 * cause. Each is skipped when the instance is already bound to a Java object.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Amazon.Identity.Auth.Device.Datastore
{
    /// <summary>
    /// <para>Any exception involving encryption will throw this exception.</para>
    /// </summary>
    [global::Android.Runtime.Register("com/amazon/identity/auth/device/datastore/EncryptionException", DoNotGenerateAcw = true)]
    public class EncryptionException : global::Java.Lang.Exception
    {
        /// <summary>
        /// JNI class handle of the bound Java exception class, taken from the shared _members
        /// lookup.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java exception; transfer says whether this wrapper takes over the
        /// reference.
        /// </summary>
        protected EncryptionException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Lookup cache through which both constructors find the Java constructors by their
        /// signatures.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/amazon/identity/auth/device/datastore/EncryptionException", typeof(EncryptionException));

        [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe EncryptionException(string msg) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already attached, so that no second one is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // The message is copied into a new Java string, which is deleted in the finally block
            // once the constructor has run.
            IntPtr native_msg = JNIEnv.NewString(msg);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_msg);
                var __id = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/String;)V", ((object)this).GetType(), __args);
                // The handle is attached before the Java constructor finishes, so that the managed
                // instance can be found during construction.
                SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/String;)V", this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_msg);
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Ljava/lang/Throwable;)V", "")]
        public unsafe EncryptionException(global::Java.Lang.Throwable t) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null cause is passed to Java as a null reference; otherwise the existing
                // Throwable handle is used directly, with no new local reference.
                __args[0] = new JniArgumentValue(t == null ? IntPtr.Zero : ((global::Java.Lang.Throwable)t).Handle);
                var __id = _members.InstanceMethods.StartCreateInstance("(Ljava/lang/Throwable;)V", ((object)this).GetType(), __args);
                SetHandle(__id.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(Ljava/lang/Throwable;)V", this, __args);
            }
            finally
            {
                // Keeps t alive until the Java constructor has used its handle.
                GC.KeepAlive(t);
            }
        }
    }
}
