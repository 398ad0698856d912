using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Endpoint {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/endpoint/AbstractPandaRequest", DoNotGenerateAcw=true)]
	public abstract partial class AbstractPandaRequest : global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/AbstractPandaRequest", typeof (AbstractPandaRequest));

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

		protected AbstractPandaRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		protected abstract string EndPoint {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']/method[@name='getEndPoint' and count(parameter)=0]"
			[Register ("getEndPoint", "()Ljava/lang/String;", "GetGetEndPointHandler")]
			get;
		}

		protected abstract global::System.Collections.Generic.IList<global::Android.Util.Pair> ExtraParameters {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']/method[@name='getExtraParameters' and count(parameter)=0]"
			[Register ("getExtraParameters", "()Ljava/util/List;", "GetGetExtraParametersHandler")]
			get;
		}

		protected virtual unsafe global::System.Collections.Generic.IList<global::Android.Util.Pair> ExtraHeaders {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']/method[@name='getExtraHeaders' and count(parameter)=0]"
			[Register ("getExtraHeaders", "()Ljava/util/List;", "GetGetExtraHeadersHandler")]
			get {
				const string __id = "getExtraHeaders.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		protected override unsafe string RequestUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']/method[@name='getRequestUrl' and count(parameter)=0]"
			[Register ("getRequestUrl", "()Ljava/lang/String;", "GetGetRequestUrlHandler")]
			get {
				const string __id = "getRequestUrl.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']/method[@name='initializeHeaders' and count(parameter)=0]"
		[Register ("initializeHeaders", "()V", "GetInitializeHeadersHandler")]
		protected override unsafe void InitializeHeaders ()
		{
			const string __id = "initializeHeaders.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractPandaRequest']/method[@name='setHttpMethod' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.HttpsURLConnection']]"
		[Register ("setHttpMethod", "(Ljavax/net/ssl/HttpsURLConnection;)V", "GetSetHttpMethod_Ljavax_net_ssl_HttpsURLConnection_Handler")]
		protected override unsafe void SetHttpMethod (global::Javax.Net.Ssl.HttpsURLConnection p0)
		{
			const string __id = "setHttpMethod.(Ljavax/net/ssl/HttpsURLConnection;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
