/*
 * Wraps the Java AESEncryptor class for C#. Instances come from the four-argument constructor,
 * which creates a new Java object, or from the static GetInstance, which wraps whatever object the
 * Java getInstance returns. Instance members forward their arguments to the Java methods of that
 * peer. Strings cross as Java strings; byte arrays are copied to Java arrays before the call and
 * copied back after it. The class is sealed and registers no Java-to-C# hooks, so none of its
 * members can be overridden in C#. PerformAESCipherOperation and PerformRSACipherOperation are
 * static and take a Cipher supplied by the caller.
 */
using System;
using System.Text;

using Android.Runtime;

namespace Com.Amazon.Identity.Auth.Device.Datastore
{
	[Register ("com/amazon/identity/auth/device/datastore/AESEncryptor", DoNotGenerateAcw = true)]
	public sealed partial class AESEncryptor : global::Java.Lang.Object
	{
		/// <summary>
		/// Mirrors the Java INIT_VECTOR_LENGTH constant as a compile-time value of 16; the Java
		/// side keeps its own copy.
		/// </summary>
		[Register ("INIT_VECTOR_LENGTH")]
		public const int InitVectorLength = 16;

		/// <summary>
		/// JNI class handle of the Java type, taken from the peer members table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class the shared members table through which every call below is
		/// resolved.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Reports this binding's Java class handle to the Java.Lang.Object base; ThresholdType
		/// gives the matching managed type.
		/// </summary>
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

		/// <summary>
		/// Used by the runtime to wrap an existing Java object, such as the one GetInstance
		/// returns. Because it is internal, callers outside this assembly get instances only
		/// through GetInstance or the public constructor.
		/// </summary>
		internal AESEncryptor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;[BLjavax/crypto/spec/SecretKeySpec;Ljava/security/KeyStore;)V", "")]
		public unsafe AESEncryptor (global::Android.Content.Context context, byte[] encryptionKey, global::Javax.Crypto.Spec.SecretKeySpec keySpec, global::Java.Security.KeyStore keyStore) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;[BLjavax/crypto/spec/SecretKeySpec;Ljava/security/KeyStore;)V";

			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_encryptionKey = JNIEnv.NewArray (encryptionKey);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_encryptionKey);
				__args [2] = new global::Java.Interop.JniArgumentValue (keySpec == null ? IntPtr.Zero : keySpec.Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue (keyStore == null ? IntPtr.Zero : keyStore.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Copies the Java array back into encryptionKey, so any change the Java
				// constructor made to the key bytes appears in the caller's array, then frees the
				// local reference. This is skipped when encryptionKey is null, since there is
				// nothing to copy or free.
				if (encryptionKey != null) {
					JNIEnv.CopyArray (native_encryptionKey, encryptionKey);
					JNIEnv.DeleteLocalRef (native_encryptionKey);
				}
				// Each managed argument stays reachable until this point, after the Java call has
				// finished using its handle.
				GC.KeepAlive (context);
				GC.KeepAlive (encryptionKey);
				GC.KeepAlive (keySpec);
				GC.KeepAlive (keyStore);
			}
		}

		/// <summary>
		/// Each read calls the Java getKeySpec again and wraps the result. GetObject may return an
		/// existing peer for the same Java object, and a null Java result gives null.
		/// </summary>
		public unsafe global::Javax.Crypto.Spec.SecretKeySpec KeySpec {
			[Register ("getKeySpec", "()Ljavax/crypto/spec/SecretKeySpec;", "")]
			get {
				const string __id = "getKeySpec.()Ljavax/crypto/spec/SecretKeySpec;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Javax.Crypto.Spec.SecretKeySpec> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("concat", "([B[B)Ljava/lang/String;", "")]
		public unsafe string Concat (byte[] iv, byte[] cipherText)
		{
			const string __id = "concat.([B[B)Ljava/lang/String;";
			IntPtr native_iv = JNIEnv.NewArray (iv);
			IntPtr native_cipherText = JNIEnv.NewArray (cipherText);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_iv);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_cipherText);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (iv != null) {
					JNIEnv.CopyArray (native_iv, iv);
					JNIEnv.DeleteLocalRef (native_iv);
				}
				if (cipherText != null) {
					JNIEnv.CopyArray (native_cipherText, cipherText);
					JNIEnv.DeleteLocalRef (native_cipherText);
				}
				GC.KeepAlive (iv);
				GC.KeepAlive (cipherText);
			}
		}

		[Register ("decryptData", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string DecryptData (string cipherText)
		{
			const string __id = "decryptData.(Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_cipherText = JNIEnv.NewString (cipherText);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_cipherText);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_cipherText);
			}
		}

		[Register ("encryptAESKey", "([B)Ljava/lang/String;", "")]
		public unsafe string EncryptAESKey (byte[] plainAESKey)
		{
			const string __id = "encryptAESKey.([B)Ljava/lang/String;";
			IntPtr native_plainAESKey = JNIEnv.NewArray (plainAESKey);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_plainAESKey);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (plainAESKey != null) {
					JNIEnv.CopyArray (native_plainAESKey, plainAESKey);
					JNIEnv.DeleteLocalRef (native_plainAESKey);
				}
				GC.KeepAlive (plainAESKey);
			}
		}

		[Register ("encryptData", "(Ljava/lang/String;)Ljava/lang/String;", "")]
		public unsafe string EncryptData (string dataToEncrypt)
		{
			const string __id = "encryptData.(Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_dataToEncrypt = JNIEnv.NewString (dataToEncrypt);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_dataToEncrypt);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_dataToEncrypt);
			}
		}

		[Register ("generateRSAKeysIfNeeded", "(Landroid/content/Context;)V", "")]
		public unsafe void GenerateRSAKeysIfNeeded (global::Android.Content.Context context)
		{
			const string __id = "generateRSAKeysIfNeeded.(Landroid/content/Context;)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("getDecryptedAESKey", "(Ljava/lang/String;)[B", "")]
		public unsafe byte[] GetDecryptedAESKey (string encryptedAESKey)
		{
			const string __id = "getDecryptedAESKey.(Ljava/lang/String;)[B";
			IntPtr native_encryptedAESKey = JNIEnv.NewString (encryptedAESKey);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_encryptedAESKey);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_encryptedAESKey);
			}
		}

		[Register ("getEncryptionKey", "()[B", "")]
		public unsafe byte[] GetEncryptionKey ()
		{
			const string __id = "getEncryptionKey.()[B";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		[Register ("getInstance", "(Landroid/content/Context;)Lcom/amazon/identity/auth/device/datastore/AESEncryptor;", "")]
		public static unsafe AESEncryptor GetInstance (global::Android.Content.Context context)
		{
			const string __id = "getInstance.(Landroid/content/Context;)Lcom/amazon/identity/auth/device/datastore/AESEncryptor;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<AESEncryptor> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (context);
			}
		}

		[Register ("performAESCipherOperation", "(Ljavax/crypto/Cipher;[BII)[B", "")]
		public static unsafe byte[] PerformAESCipherOperation (global::Javax.Crypto.Cipher cipher, byte[] input, int offset, int inputLen)
		{
			const string __id = "performAESCipherOperation.(Ljavax/crypto/Cipher;[BII)[B";
			IntPtr native_input = JNIEnv.NewArray (input);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (cipher == null ? IntPtr.Zero : cipher.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_input);
				__args [2] = new global::Java.Interop.JniArgumentValue (offset);
				__args [3] = new global::Java.Interop.JniArgumentValue (inputLen);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (input != null) {
					JNIEnv.CopyArray (native_input, input);
					JNIEnv.DeleteLocalRef (native_input);
				}
				GC.KeepAlive (cipher);
				GC.KeepAlive (input);
			}
		}

		[Register ("performRSACipherOperation", "(Ljavax/crypto/Cipher;[B)[B", "")]
		public static unsafe byte[] PerformRSACipherOperation (global::Javax.Crypto.Cipher cipher, byte[] plainText)
		{
			const string __id = "performRSACipherOperation.(Ljavax/crypto/Cipher;[B)[B";
			IntPtr native_plainText = JNIEnv.NewArray (plainText);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (cipher == null ? IntPtr.Zero : cipher.Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_plainText);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (plainText != null) {
					JNIEnv.CopyArray (native_plainText, plainText);
					JNIEnv.DeleteLocalRef (native_plainText);
				}
				GC.KeepAlive (cipher);
				GC.KeepAlive (plainText);
			}
		}

		/// <summary>
		/// Binds every member in this file to the Java class named here, so the name must match
		/// that Java class exactly for the member lookups to resolve.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/datastore/AESEncryptor", typeof (AESEncryptor));
	}
}
