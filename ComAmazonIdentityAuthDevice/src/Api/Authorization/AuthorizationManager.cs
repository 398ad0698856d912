using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Api.Authorization {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizationManager']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/api/authorization/AuthorizationManager", DoNotGenerateAcw=true)]
	public sealed partial class AuthorizationManager : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/api/authorization/AuthorizationManager", typeof (AuthorizationManager));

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

		internal AuthorizationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.api.authorization']/class[@name='AuthorizationManager']/method[@name='authorize' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.api.authorization.AuthorizeRequest']]"
		[Register ("authorize", "(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;)V", "")]
		public static unsafe void Authorize (global::Com.Amazon.Identity.Auth.Device.Api.Authorization.AuthorizeRequest request)
		{
			const string __id = "authorize.(Lcom/amazon/identity/auth/device/api/authorization/AuthorizeRequest;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((request == null) ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (request);
			}
		}
	}
}
