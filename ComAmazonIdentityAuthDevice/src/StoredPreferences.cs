/*
 * Exposes the Java StoredPreferences class to .NET through JNI as a set of static getters and
 * setters keyed by an Android Context. Each method packs the Context handle, plus any string,
 * boolean or Region argument, into a stack-allocated JniArgumentValue array. It then calls the
 * static Java method named by its signature through the _members cache and converts the returned
 * string, boolean or Region back to managed form. Managed strings are copied into Java local
 * references that each method deletes in its finally block. Context and Region wrappers are kept
 * alive until the call returns.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Amazon.Identity.Auth.Device
{
    [Register("com/amazon/identity/auth/device/StoredPreferences", DoNotGenerateAcw = true)]
    public sealed class StoredPreferences : Java.Lang.Object
    {
        /// <summary>
        /// JNI class handle from _members.
        /// </summary>
        internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

        /// <summary>
        /// Base-class JNI calls go through this type's member cache.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Java.Interop.JniPeerMembers JniPeerMembers => _members;

        /// <summary>
        /// ThresholdClass and ThresholdType report the Java class and managed type of this wrapper
        /// to the base class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Wraps an existing Java object under the given ownership mode.
        /// </summary>
        internal StoredPreferences(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "()V", "")]
        public unsafe StoredPreferences() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Avoids creating a second Java object when the handle was already bound during
            // construction.
            if (Handle != IntPtr.Zero)
                return;

            // The Java object is allocated, bound to this wrapper, then constructed, in that
            // order.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        [Register("getEncryptionKey", "(Landroid/content/Context;)Ljava/lang/String;", "")]
        public unsafe static string GetEncryptionKey(global::Android.Content.Context context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null context is passed to Java as null.
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("getEncryptionKey.(Landroid/content/Context;)Ljava/lang/String;", __args);
                // Builds a managed string from the returned Java string and frees its local
                // reference.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the Context wrapper alive until the Java call has returned.
                GC.KeepAlive(context);
            }
        }

        [Register("getRegion", "(Landroid/content/Context;)Lcom/amazon/identity/auth/device/api/authorization/Region;", "")]
        public unsafe static global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Region GetRegion(global::Android.Content.Context context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod("getRegion.(Landroid/content/Context;)Lcom/amazon/identity/auth/device/api/authorization/Region;", __args);
                // The Region wrapper takes over the returned local reference.
                return GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Region>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }

        [Register("getStoredEncryptionVersion", "(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", "")]
        public unsafe static string GetStoredEncryptionVersion(global::Android.Content.Context context, string dbEncryptionVersionNamespace)
        {
            // Created before the try so the finally always has a reference to delete; if NewString
            // itself throws, there is nothing to clean up.
            IntPtr native_dbEncryptionVersionNamespace = global::Android.Runtime.JNIEnv.NewString(dbEncryptionVersionNamespace);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                // Argument order follows the signature: Context first, then the namespace string.
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue(native_dbEncryptionVersionNamespace);
                var __rm = _members.StaticMethods.InvokeObjectMethod("getStoredEncryptionVersion.(Landroid/content/Context;Ljava/lang/String;)Ljava/lang/String;", __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_dbEncryptionVersionNamespace);
                GC.KeepAlive(context);
            }
        }

        [Register("isSandboxMode", "(Landroid/content/Context;)Z", "")]
        public unsafe static bool IsSandboxMode(global::Android.Content.Context context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // Static boolean call; the trailing "Z" in the signature marks the return type.
                return _members.StaticMethods.InvokeBooleanMethod("isSandboxMode.(Landroid/content/Context;)Z", __args);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }

        [Register("isTokenObtainedFromSSO", "(Landroid/content/Context;)Z", "")]
        public unsafe static bool IsTokenObtainedFromSSO(global::Android.Content.Context context)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // Same pattern as IsSandboxMode, calling a different Java method.
                return _members.StaticMethods.InvokeBooleanMethod("isTokenObtainedFromSSO.(Landroid/content/Context;)Z", __args);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }

        [Register("setEncryptionKey", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
        public unsafe static void SetEncryptionKey(global::Android.Content.Context context, string key)
        {
            // Java copy of the key, deleted in finally so no local reference outlives the call.
            IntPtr native_key = global::Android.Runtime.JNIEnv.NewString(key);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue(native_key);
                // Void static call, so there is no result to convert.
                _members.StaticMethods.InvokeVoidMethod("setEncryptionKey.(Landroid/content/Context;Ljava/lang/String;)V", __args);
            }
            finally
            {
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_key);
                GC.KeepAlive(context);
            }
        }

        [Register("setEncryptionVersion", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe static void SetEncryptionVersion(global::Android.Content.Context context, string dbEncryptionVersionNamespace, string version)
        {
            // Both strings are made before the try so the finally can delete each one. The
            // arguments below follow the signature order: Context, namespace, version.
            IntPtr native_dbEncryptionVersionNamespace = global::Android.Runtime.JNIEnv.NewString(dbEncryptionVersionNamespace);
            IntPtr native_version = global::Android.Runtime.JNIEnv.NewString(version);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                __args[1] = new JniArgumentValue(native_dbEncryptionVersionNamespace);
                __args[2] = new JniArgumentValue(native_version);
                _members.StaticMethods.InvokeVoidMethod("setEncryptionVersion.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)V", __args);
            }
            finally
            {
                // Frees both Java strings and keeps the Context wrapper alive until the call has
                // returned.
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_dbEncryptionVersionNamespace);
                global::Android.Runtime.JNIEnv.DeleteLocalRef(native_version);
                GC.KeepAlive(context);
            }
        }

        [Register("setRegion", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/api/authorization/Region;)V", "")]
        public unsafe static void SetRegion(global::Android.Content.Context context, global::Com.Amazon.Identity.Auth.Device.Api.Authorization.Region region)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // A null region is sent as a Java null, like the context.
                __args[1] = new JniArgumentValue(region == null ? IntPtr.Zero : ((Java.Lang.Object)region).Handle);
                _members.StaticMethods.InvokeVoidMethod("setRegion.(Landroid/content/Context;Lcom/amazon/identity/auth/device/api/authorization/Region;)V", __args);
            }
            finally
            {
                GC.KeepAlive(context);
                GC.KeepAlive(region);
            }
        }

        [Register("setSandboxMode", "(Landroid/content/Context;Z)V", "")]
        public unsafe static void SetSandboxMode(global::Android.Content.Context context, bool sandboxMode)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // The bool is passed as a JNI boolean, matching the "Z" in the signature.
                __args[1] = new JniArgumentValue(sandboxMode);
                _members.StaticMethods.InvokeVoidMethod("setSandboxMode.(Landroid/content/Context;Z)V", __args);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }

        [Register("setTokenObtainedFromSSO", "(Landroid/content/Context;Z)V", "")]
        public unsafe static void SetTokenObtainedFromSSO(global::Android.Content.Context context, bool isTokenObtainedFromSSO)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(context == null ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
                // Uses the same boolean marshalling as SetSandboxMode, for the
                // setTokenObtainedFromSSO method.
                __args[1] = new JniArgumentValue(isTokenObtainedFromSSO);
                _members.StaticMethods.InvokeVoidMethod("setTokenObtainedFromSSO.(Landroid/content/Context;Z)V", __args);
            }
            finally
            {
                GC.KeepAlive(context);
            }
        }

        /// <summary>
        /// Cache of the Java class and static method IDs for this type, initialized before its
        /// first use by any member above.
        /// </summary>
        static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/amazon/identity/auth/device/StoredPreferences", typeof(StoredPreferences));
    }
}
