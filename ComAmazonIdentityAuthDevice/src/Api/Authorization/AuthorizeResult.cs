using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeResult']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/AuthorizeResult", DoNotGenerateAcw=true)]
	public sealed partial class AuthorizeResult : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/AuthorizeResult", typeof (AuthorizeResult));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal AuthorizeResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public unsafe string AuthorizationCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeResult']/method[@name='getAuthorizationCode' and count(parameter)=0]"
			[Register ("getAuthorizationCode", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAuthorizationCode.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe string ClientId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeResult']/method[@name='getClientId' and count(parameter)=0]"
			[Register ("getClientId", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getClientId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe string RedirectURI {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizeResult']/method[@name='getRedirectURI' and count(parameter)=0]"
			[Register ("getRedirectURI", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getRedirectURI.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
