/*
 * Managed wrappers around two Java utility classes: scope conversion helpers and certificate
 * helpers. Each static method follows the same path: it copies its managed arguments into Java
 * local references, calls the Java static method through the class's shared peer-member table by
 * name and JNI signature, converts the returned reference back to a managed value, and releases
 * its argument references in a finally block. The public constructors create a Java instance only
 * when no handle has already been assigned.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;
using Com.Amazon.Identity.Auth.Device.Dataobject;

namespace Com.Amazon.Identity.Auth.Device.Utils
{
	[Register ("com/amazon/identity/auth/device/utils/ScopeUtils", DoNotGenerateAcw=true)]
	public class ScopeUtils : Java.Lang.Object
	{
		/// <summary>
		/// Per-class lookup table keyed by the JNI class name; every member below resolves its Java
		/// method through it, so the name must match the Java class exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/utils/ScopeUtils", typeof (ScopeUtils));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// reference or leaves it to the caller.
		/// </summary>
		protected ScopeUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ScopeUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle may already be set during construction, in which case creating a second
			// Java object is skipped.
			if (Handle != IntPtr.Zero)
				return;
			// Start creates the Java object for the runtime type, SetHandle makes this wrapper own
			// that local reference, and Finish runs the Java constructor; the three calls must
			// stay in this order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[Register ("convertScopeArrayToString", "([Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string ConvertScopeArrayToString (string[] scopes)
		{
			// Copies each managed string into a new Java String array held as a local reference.
			IntPtr native_scopes = JNIEnv.NewArray (scopes);
			try {
				JniArgumentValue *__args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_scopes);
				// The lookup key is the method name joined to its JNI signature with a dot; a
				// mismatch in either part makes the lookup fail.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("convertScopeArrayToString.([Ljava/lang/String;)Ljava/lang/String;", __args);
				// TransferLocalRef lets GetString read the returned Java string and release its
				// local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The copy-back and delete run only for a non-null managed array; the copy-back
				// puts any elements changed on the Java side back into scopes.
				if (scopes != null) {
					JNIEnv.CopyArray (native_scopes, scopes);
					JNIEnv.DeleteLocalRef (native_scopes);
				}
				// Keeps scopes reachable until after the Java call and the copy-back have
				// finished.
				GC.KeepAlive (scopes);
			}
		}
		[Register ("convertScopeStringToArray", "(Ljava/lang/String;)[Ljava/lang/String;", "")]
		public static unsafe string[] ConvertScopeStringToArray (string scopeString)
		{
			// Java strings are immutable, so unlike the array methods there is no copy-back and
			// the reference is always deleted.
			IntPtr native_scopeString = JNIEnv.NewString (scopeString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_scopeString);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("convertScopeStringToArray.(Ljava/lang/String;)[Ljava/lang/String;", __args);
				// GetArray builds a managed string array from the returned Java String array and
				// frees that returned reference.
				return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				JNIEnv.DeleteLocalRef (native_scopeString);
			}
		}
    [Register ("getScopeNamesFromScopeArray", "([Lcom/amazon/identity/auth/device/dataobject/Scope;)[Ljava/lang/String;", "")]
    public static unsafe string[] GetScopeNamesFromScopeArray (Scope[] scopes)
    {
      // The generic overload builds a Java array of Scope objects from the managed Scope wrappers.
      IntPtr native_scopes = JNIEnv.NewArray<Scope> (scopes);
      try {
        JniArgumentValue *__args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (native_scopes);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("getScopeNamesFromScopeArray.([Lcom/amazon/identity/auth/device/dataobject/Scope;)[Ljava/lang/String;", __args);
        return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
      } finally {
        if (scopes != null) {
          // Writes the Java array's element references back into the managed Scope array before
          // the local reference is dropped.
          JNIEnv.CopyArray<Scope> (native_scopes, scopes);
          JNIEnv.DeleteLocalRef (native_scopes);
        }
        GC.KeepAlive (scopes);
      }
    }
	}

	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/utils/SignatureUtil", DoNotGenerateAcw=true)]
	public sealed class SignatureUtil : Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/utils/SignatureUtil", typeof (SignatureUtil));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java SignatureUtil reference.
		/// </summary>
		internal SignatureUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe SignatureUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The getter calls the static Java method with no arguments and wraps the returned
		/// reference as a Certificate, taking ownership of it.
		/// </summary>
		public static unsafe global::Java.Security.Cert.Certificate AmazonPublicCertificate {
			[global::Android.Runtime.Register ("getAmazonPublicCertificate", "()Ljava/security/cert/Certificate;", "")]
			get {
				const string __id = "getAmazonPublicCertificate.()Ljava/security/cert/Certificate;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Java.Security.Cert.Certificate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.Register ("getCertificateFromByteArray", "([B)Ljava/security/cert/Certificate;", "")]
		public static unsafe Java.Security.Cert.Certificate GetCertificateFromByteArray (byte[] certificateBytes)
		{
		  // Copies the managed bytes into a new Java byte array; after the call, the finally block
		  // copies the Java bytes back into certificateBytes and deletes the reference.
		  IntPtr native_certificateBytes = JNIEnv.NewArray(certificateBytes);
		  try {
		    JniArgumentValue *__args = stackalloc JniArgumentValue [1];
		    __args [0] = new JniArgumentValue (native_certificateBytes);
		    var __rm = _members.StaticMethods.InvokeObjectMethod ("getCertificateFromByteArray.([B)Ljava/security/cert/Certificate;", __args);
		    return global::Java.Lang.Object.GetObject<global::Java.Security.Cert.Certificate> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		  } finally {
		    if (certificateBytes != null) {
		      JNIEnv.CopyArray(native_certificateBytes, certificateBytes);
		      JNIEnv.DeleteLocalRef (native_certificateBytes);
		    }
		    GC.KeepAlive (certificateBytes);
		  }
		}
	}
}
