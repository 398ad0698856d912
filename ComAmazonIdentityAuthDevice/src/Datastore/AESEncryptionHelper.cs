/*
 * Exposes the Java AESEncryptionHelper class to C# through JNI. Each public member converts its
 * arguments to JNI values, invokes the matching Java member through the shared _members table,
 * converts the result back and releases the local references it created. DecryptString,
 * OnDowngrade and OnUpgrade can be overridden in C#. For those, Java reaches the override through
 * a cached delegate built by a Get…Handler method, which wraps an n_ callback that rebuilds
 * managed objects from raw handles and calls the virtual member. EncryptString and
 * IsQualifiedPlatform are static; every other call needs a constructed or wrapped instance with a
 * live handle.
 */
using System;
using System.Text;

using Android.Runtime;

namespace Com.Amazon.Identity.Auth.Device.Datastore
{
	[Register ("com/amazon/identity/auth/device/datastore/AESEncryptionHelper", DoNotGenerateAcw = true)]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T extends com.amazon.identity.auth.device.dataobject.AbstractDataObject" })]
	public partial class AESEncryptionHelper : DataEncryptionUpgradeHelper
	{
		// Mirrors the Java SEPARATOR constant as a compile-time value, so reading it never crosses
		// into Java, and changing it here does not change the value the Java side uses.
		[Register ("SEPARATOR")]
		public const string Separator = "|";

		// Cached delegates for the three overridable members. Each starts null, is filled on first
		// use by its Get…Handler method, and is reused after that.
		static Delegate cb_decryptString_Ljava_lang_String_;
		static Delegate cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;
		static Delegate cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;

		// Not cached: every read fetches the static boolean field IS_QUALIFIED_PLATFORM (JNI type
		// Z) from Java, so it reflects the Java value at the moment of the read.
		[Register ("IS_QUALIFIED_PLATFORM")]
		public static bool IsQualifiedPlatform {
			get {
				return _members.StaticFields.GetBooleanValue ("IS_QUALIFIED_PLATFORM.Z");
			}
		}

		// JNI class handle of the Java type, taken from the peer members table and visible to
		// other code in this assembly.
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		// Reports this binding's Java class handle to the Java.Lang.Object base; ThresholdType
		// below gives the matching managed type.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		// Wraps an existing Java instance, and transfer says whether this peer takes over the
		// given reference. The runtime uses it when a Java object reaches C#, such as through
		// GetObject in the n_ callbacks.
		protected AESEncryptionHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Creates a new Java instance. The early return covers the case where a handle is already
		// set when this body runs, so a second Java object is not created.
		[Register (".ctor", "(Landroid/content/Context;Ljava/lang/String;)V", "")]
		public unsafe AESEncryptionHelper (global::Android.Content.Context context, string table_namespace) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;Ljava/lang/String;)V";

			if (Handle != IntPtr.Zero)
				return;

			// The namespace string becomes a Java local reference, which the finally block deletes
			// whether construction succeeds or throws.
			IntPtr native_table_namespace = JNIEnv.NewString (table_namespace);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_table_namespace);
				// Passing GetType() rather than a fixed type lets a managed subclass get its own
				// Java counterpart. SetHandle must bind the new reference to this peer before
				// FinishCreateInstance completes construction on it.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_table_namespace);
				// Keeps the managed context reachable until Java is done with its handle;
				// otherwise the collector could finalize it while only its raw handle is in use.
				GC.KeepAlive (context);
			}
		}

		// Called by the runtime when hooking up the Java decryptString override named in the
		// Register attribute below. It builds the delegate once and returns the cached one
		// afterwards.
		static Delegate GetDecryptString_Ljava_lang_String_Handler ()
		{
			if (cb_decryptString_Ljava_lang_String_ == null)
				cb_decryptString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_L (n_DecryptString_Ljava_lang_String_));
			return cb_decryptString_Ljava_lang_String_;
		}

		// Runs when Java calls decryptString on an instance whose managed type overrides
		// DecryptString. Both handles are borrowed (DoNotTransfer), so neither is released here,
		// and the returned string is a new local reference handed to Java.
		static IntPtr n_DecryptString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<AESEncryptionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var data = JNIEnv.GetString (native_data, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DecryptString (data));
		}

		[Register ("decryptString", "(Ljava/lang/String;)Ljava/lang/String;", "GetDecryptString_Ljava_lang_String_Handler")]
		public virtual unsafe string DecryptString (string data)
		{
			const string __id = "decryptString.(Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_data);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
			}
		}

		[Register ("encryptString", "(Ljava/lang/String;Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string EncryptString (string data, global::Android.Content.Context context)
		{
			const string __id = "encryptString.(Ljava/lang/String;Landroid/content/Context;)Ljava/lang/String;";
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_data);
				__args [1] = new global::Java.Interop.JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
				GC.KeepAlive (context);
			}
		}

		// Same lazy cache as the decryptString handler, but for the two-argument onDowngrade
		// callback.
		static Delegate GetOnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler ()
		{
			if (cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ == null)
				cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLL_V (n_OnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_));
			return cb_onDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;
		}

		// Rebuilds previousVersion and dataSource from borrowed handles, then dispatches to the
		// possibly overridden OnDowngrade.
		static void n_OnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ (IntPtr jnienv, IntPtr native__this, IntPtr native_previousVersion, IntPtr native_dataSource)
		{
			var __this = global::Java.Lang.Object.GetObject<AESEncryptionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var previousVersion = JNIEnv.GetString (native_previousVersion, JniHandleOwnership.DoNotTransfer);
			var dataSource = global::Java.Lang.Object.GetObject<AbstractDataSource> (native_dataSource, JniHandleOwnership.DoNotTransfer);
			__this.OnDowngrade (previousVersion, dataSource);
		}

		[Register ("onDowngrade", "(Ljava/lang/String;Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", "GetOnDowngrade_Ljava_lang_String_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler")]
		public override unsafe void OnDowngrade (string previousVersion, AbstractDataSource dataSource)
		{
			const string __id = "onDowngrade.(Ljava/lang/String;Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V";
			IntPtr native_previousVersion = JNIEnv.NewString (previousVersion);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_previousVersion);
				__args [1] = new global::Java.Interop.JniArgumentValue (dataSource == null ? IntPtr.Zero : dataSource.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_previousVersion);
				GC.KeepAlive (dataSource);
			}
		}

		// OnUpgrade counterpart of the handler cache above.
		static Delegate GetOnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler ()
		{
			if (cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ == null)
				cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_OnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_));
			return cb_onUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_;
		}

		static void n_OnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dataSource)
		{
			var __this = global::Java.Lang.Object.GetObject<AESEncryptionHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var dataSource = global::Java.Lang.Object.GetObject<AbstractDataSource> (native_dataSource, JniHandleOwnership.DoNotTransfer);
			__this.OnUpgrade (dataSource);
		}

		[Register ("onUpgrade", "(Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V", "GetOnUpgrade_Lcom_amazon_identity_auth_device_datastore_AbstractDataSource_Handler")]
		public override unsafe void OnUpgrade (AbstractDataSource dataSource)
		{
			const string __id = "onUpgrade.(Lcom/amazon/identity/auth/device/datastore/AbstractDataSource;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (dataSource == null ? IntPtr.Zero : dataSource.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (dataSource);
			}
		}

		// Binds every member in this file to the Java class named here, so the name must match
		// that Java class exactly for the member lookups to resolve.
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/datastore/AESEncryptionHelper", typeof (AESEncryptionHelper));
	}
}
