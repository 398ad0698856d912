/*
 * Wraps the Java CodePairResult class, which pairs a user code with a verification URI. The
 * constructor copies both managed strings into Java and builds the Java object. The two properties
 * read the values back by calling the Java getters. Each getter also has an n_ entry point and a
 * cached delegate, so Java calls to getUserCode or getVerificationUri on a managed subclass reach
 * its overriding property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/CodePairResult", DoNotGenerateAcw=true)]
	public class CodePairResult : global::Java.Lang.Object {

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected CodePairResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe CodePairResult (string? userCode, string? verificationUri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set means a Java object is attached, so the strings are not
			// marshalled and no instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// Each string becomes a new Java string local reference, and a null string gives a
			// zero reference. Both are freed in the finally block whether or not creation
			// succeeds.
			IntPtr native_userCode = JNIEnv.NewString (userCode);
			IntPtr native_verificationUri = JNIEnv.NewString (verificationUri);

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_userCode);
				__args [1] = new JniArgumentValue (native_verificationUri);
				const string __id = "(Ljava/lang/String;Ljava/lang/String;)V";
				// The JNI signature selects the two-string constructor, and the same argument
				// slots go to both creation steps.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Deleting these local references only releases this method's handles; it does not
				// free strings the Java object may still use.
				JNIEnv.DeleteLocalRef (native_userCode);
				JNIEnv.DeleteLocalRef (native_verificationUri);
			}
		}

		/// <summary>
		/// Delegate for the getUserCode native callback, created on first request and reused after
		/// that.
		/// </summary>
		static Delegate? cb_getUserCode;
		static Delegate GetGetUserCodeHandler ()
		{
			if (cb_getUserCode == null)
				cb_getUserCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUserCode);
			return cb_getUserCode;
		}

		/// <summary>
		/// Called when Java invokes getUserCode on a managed instance. It reads the managed
		/// UserCode, which a subclass may override, and returns it as a new Java string.
		/// </summary>
		static IntPtr n_GetUserCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.UserCode);
		}

		/// <summary>
		/// Calls Java's getUserCode. GetString with TransferLocalRef converts the returned
		/// reference to a managed string and releases it, and a null Java string becomes null.
		/// </summary>
		public virtual unsafe string? UserCode {
			[Register ("getUserCode", "()Ljava/lang/String;", "GetGetUserCodeHandler")]
			get {
				const string __id = "getUserCode.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same caching as cb_getUserCode, for the getVerificationUri callback.
		/// </summary>
		static Delegate? cb_getVerificationUri;
		static Delegate GetGetVerificationUriHandler ()
		{
			if (cb_getVerificationUri == null)
				cb_getVerificationUri = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVerificationUri);
			return cb_getVerificationUri;
		}

		/// <summary>
		/// Java-side entry for getVerificationUri, returning the managed VerificationUri as a new
		/// Java string.
		/// </summary>
		static IntPtr n_GetVerificationUri (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Api.Authorization.CodePairResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.VerificationUri);
		}

		/// <summary>
		/// Same as UserCode, through Java's getVerificationUri.
		/// </summary>
		public virtual unsafe string? VerificationUri {
			[Register ("getVerificationUri", "()Ljava/lang/String;", "GetGetVerificationUriHandler")]
			get {
				const string __id = "getVerificationUri.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Member lookup for the Java CodePairResult class, used by the constructor and both
		/// getters.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/CodePairResult", typeof (CodePairResult));
	}
}
