/*
 * Exposes two Java request base classes to C#, AbstractHTTPSRequest and AbstractJsonPandaRequest,
 * as managed peers that each hold a handle to a Java object. Calls go one of two ways. Managed
 * members look up a Java field or method by its "name.signature" key in the class's static
 * _members table and invoke it. The static n_ callbacks carry Java calls into managed overrides.
 * Submit is the public entry into the Java request, and the protected members are hooks a subclass
 * can override. AbstractHTTPSRequestInvoker wraps Java instances that have no managed subclass,
 * forwarding each abstract member back to Java.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using System.Text;
using Android.OS;
using Android.Content;
using Android.App;
using Android.Widget;
using Android.Util;
using Java.Interop;

namespace Com.Amazon.Identity.Auth.Device.Endpoint
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']"
	[Register ("com/amazon/identity/auth/device/endpoint/AbstractHTTPSRequest", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.amazon.identity.auth.device.endpoint.Response"})]
	public abstract class AbstractHTTPSRequest : Java.Lang.Object {


		// Mirrors a Java constant as a C# compile-time value; 30000 milliseconds is 30 seconds.
		// Callers read it directly, without going through JNI.
		[Register ("HTTPS_TIMEOUT_MILLISECONDS")]
		public const int HttpsTimeoutMilliseconds = 30000;

		// Mirrors the Java constant for retry attempts, as a compile-time value equal to 3.
		[Register ("NUM_RETRY_ATTEMPTS")]
		public const int NumRetryAttempts = 3;

		// Reads and writes the Java instance field "headers" directly, with no getter or setter
		// method in between. Each get builds a new wrapper around the current Java list, so two
		// reads return different managed objects over the same Java list.
		[Register ("headers")]
		protected global::System.Collections.IList Headers {
			get {
				const string __id = "headers.Ljava/util/List;";
				var __rm = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef hands the local reference from the field read to the wrapper,
				// which then owns it and releases it.
				return global::Android.Runtime.JavaList.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "headers.Ljava/util/List;";
				// Builds a Java list from the managed value and returns a local reference that
				// this setter owns.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Once stored, the Java field holds its own reference to the list, so the
					// local reference can be freed whether or not the set succeeded.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Mirrors a Java constant naming a character encoding, as a compile-time string.
		[Register ("UTF8")]
		protected const string Utf8 = "UTF-8";

		// Hides the base class_ref so that code in this assembly gets the JNI class handle of this
		// exact Java class rather than of java.lang.Object.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// A managed subclass must supply the URL; Java reaches it through n_GetRequestUrl, which
		// is registered under the connector name in the attribute.
		protected abstract string RequestUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='getRequestUrl' and count(parameter)=0]"
			[Register ("getRequestUrl", "()Ljava/lang/String;", "GetGetRequestUrlHandler")]
			get;
		}

		// Returns this class's own member table, so the base class resolves fields and methods
		// against AbstractHTTPSRequest and not its parent.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// ThresholdType, together with ThresholdClass, is the type the member table compares the
		// runtime type against when it picks virtual or non-virtual dispatch for calls from C#
		// into Java.
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps an existing Java object; the transfer value says whether this peer takes over the
		// given reference or must leave it to the caller.
		protected AbstractHTTPSRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/constructor[@name='AbstractHTTPSRequest' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AbstractHTTPSRequest () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the Java object already exists and this peer is being
			// attached to it, so no second Java instance may be created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, GetType() makes the runtime create an instance of that
			// subclass's Java counterpart instead of the abstract Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is bound to this peer before the Java constructor runs. That way, any
			// overridden method Java calls during construction finds this managed object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the instance that was just allocated and
			// bound.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Caches the delegate that Java calls for getRequestUrl; it is created on first request
		// and then reused.
		static Delegate cb_getRequestUrl;
#pragma warning disable 0169
		// The runtime calls this by the connector name in the Register attribute when it registers
		// native methods for a managed subclass.
		static Delegate GetGetRequestUrlHandler ()
		{
			if (cb_getRequestUrl == null)
				cb_getRequestUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRequestUrl);
			return cb_getRequestUrl;
		}

		// The Java-to-managed entry for getRequestUrl, receiving the JNI environment and the Java
		// "this".
		static IntPtr n_GetRequestUrl (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because JNI owns the incoming reference; the lookup finds the
			// managed peer already bound to that Java object.
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed string into a new Java string whose local reference is returned
			// to the Java caller.
			return JNIEnv.NewString (__this.RequestUrl);
		}
#pragma warning restore 0169

		// Cached callback for generateResponse; the pattern is the same as cb_getRequestUrl.
		static Delegate cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_;
#pragma warning disable 0169
		static Delegate GetGenerateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_Handler ()
		{
			if (cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_ == null)
				cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GenerateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_);
			return cb_generateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_;
		}

		// Turns the Java arguments into managed objects, calls the subclass's GenerateResponse,
		// and returns the result as a local JNI reference.
		static IntPtr n_GenerateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject is given no JNI environment, unlike the lookup of "this"; it still leaves
			// ownership with the caller.
			global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse p0 = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned back into a local reference that the Java caller
			// receives.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GenerateResponse (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='generateResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.endpoint.HttpResponse']]"
		[Register ("generateResponse", "(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/Response;", "GetGenerateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_Handler")]
		protected abstract global::Java.Lang.Object GenerateResponse (global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse p0);

		// Cached callback for initializeHeaders; it carries the Java call into the managed
		// abstract InitializeHeaders.
		static Delegate cb_initializeHeaders;
#pragma warning disable 0169
		static Delegate GetInitializeHeadersHandler ()
		{
			if (cb_initializeHeaders == null)
				cb_initializeHeaders = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InitializeHeaders);
			return cb_initializeHeaders;
		}

		// Takes no arguments and returns nothing, so its only job is to find the peer and call the
		// override.
		static void n_InitializeHeaders (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitializeHeaders ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='initializeHeaders' and count(parameter)=0]"
		[Register ("initializeHeaders", "()V", "GetInitializeHeadersHandler")]
		protected abstract void InitializeHeaders ();

		// Cached callback for initializeHttp, the one hook that receives a URL string from Java.
		static Delegate cb_initializeHttp_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetInitializeHttp_Ljava_lang_String_Handler ()
		{
			if (cb_initializeHttp_Ljava_lang_String_ == null)
				cb_initializeHttp_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_InitializeHttp_Ljava_lang_String_);
			return cb_initializeHttp_Ljava_lang_String_;
		}

		// Carries a Java call to initializeHttp into the managed InitializeHttp, which a subclass
		// may override.
		static IntPtr n_InitializeHttp_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_urlStr)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string and leaves the reference with the
			// caller.
			string urlStr = JNIEnv.GetString (native_urlStr, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.InitializeHttp (urlStr));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='initializeHttp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("initializeHttp", "(Ljava/lang/String;)Ljavax/net/ssl/HttpsURLConnection;", "GetInitializeHttp_Ljava_lang_String_Handler")]
		protected virtual unsafe global::Javax.Net.Ssl.HttpsURLConnection InitializeHttp (string urlStr)
		{
			// Creates a local Java string from the managed argument for the length of the call.
			IntPtr native_urlStr = JNIEnv.NewString (urlStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_urlStr);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("initializeHttp.(Ljava/lang/String;)Ljavax/net/ssl/HttpsURLConnection;", this, __args);
				// The returned connection's local reference passes to the new managed wrapper.
				return global::Java.Lang.Object.GetObject<global::Javax.Net.Ssl.HttpsURLConnection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The finally block frees the local string even when the Java call throws, so
				// repeated calls do not use up local reference slots.
				JNIEnv.DeleteLocalRef (native_urlStr);
			}
		}

		// Cached callback for initializePostParams.
		static Delegate cb_initializePostParams;
#pragma warning disable 0169
		static Delegate GetInitializePostParamsHandler ()
		{
			if (cb_initializePostParams == null)
				cb_initializePostParams = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InitializePostParams);
			return cb_initializePostParams;
		}

		// Carries a Java call to initializePostParams into the managed override.
		static void n_InitializePostParams (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitializePostParams ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='initializePostParams' and count(parameter)=0]"
		[Register ("initializePostParams", "()V", "GetInitializePostParamsHandler")]
		protected virtual unsafe void InitializePostParams ()
		{
			// When no subclass overrides InitializePostParams, this default calls the Java
			// implementation of initializePostParams.
			const string __id = "initializePostParams.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Cached callback for logRequest, which a subclass must implement.
		static Delegate cb_logRequest;
#pragma warning disable 0169
		static Delegate GetLogRequestHandler ()
		{
			if (cb_logRequest == null)
				cb_logRequest = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_LogRequest);
			return cb_logRequest;
		}

		// Carries a Java call to logRequest into the managed LogRequest.
		static void n_LogRequest (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.LogRequest ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='logRequest' and count(parameter)=0]"
		[Register ("logRequest", "()V", "GetLogRequestHandler")]
		protected abstract void LogRequest ();

		// Cached callback for retryAndGetResponse.
		static Delegate cb_retryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_;
#pragma warning disable 0169
		static Delegate GetRetryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_Handler ()
		{
			if (cb_retryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_ == null)
				cb_retryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RetryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_);
			return cb_retryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_;
		}

		// Wraps the Java connection argument, calls the managed RetryAndGetResponse, and hands the
		// result back to Java as a local reference.
		static IntPtr n_RetryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_httpsURLConnection)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Javax.Net.Ssl.HttpsURLConnection httpsURLConnection = global::Java.Lang.Object.GetObject<global::Javax.Net.Ssl.HttpsURLConnection> (native_httpsURLConnection, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RetryAndGetResponse (httpsURLConnection));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='retryAndGetResponse' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.HttpsURLConnection']]"
		[Register ("retryAndGetResponse", "(Ljavax/net/ssl/HttpsURLConnection;)Lcom/amazon/identity/auth/device/endpoint/Response;", "GetRetryAndGetResponse_Ljavax_net_ssl_HttpsURLConnection_Handler")]
		protected virtual unsafe global::Java.Lang.Object RetryAndGetResponse (global::Javax.Net.Ssl.HttpsURLConnection httpsURLConnection)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null connection is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((httpsURLConnection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) httpsURLConnection).Handle);
				// When no subclass overrides RetryAndGetResponse, this default calls the Java
				// implementation of retryAndGetResponse.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("retryAndGetResponse.(Ljavax/net/ssl/HttpsURLConnection;)Lcom/amazon/identity/auth/device/endpoint/Response;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed connection wrapper reachable until the Java call ends, so its
				// handle cannot be released by collection while Java is still using it.
				GC.KeepAlive (httpsURLConnection);
			}
		}

		// Cached callback for setHttpMethod, which a subclass must implement.
		static Delegate cb_setHttpMethod_Ljavax_net_ssl_HttpsURLConnection_;
#pragma warning disable 0169
		static Delegate GetSetHttpMethod_Ljavax_net_ssl_HttpsURLConnection_Handler ()
		{
			if (cb_setHttpMethod_Ljavax_net_ssl_HttpsURLConnection_ == null)
				cb_setHttpMethod_Ljavax_net_ssl_HttpsURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHttpMethod_Ljavax_net_ssl_HttpsURLConnection_);
			return cb_setHttpMethod_Ljavax_net_ssl_HttpsURLConnection_;
		}

		// Carries a Java call to setHttpMethod into the managed override, passing the wrapped
		// connection.
		static void n_SetHttpMethod_Ljavax_net_ssl_HttpsURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Javax.Net.Ssl.HttpsURLConnection p0 = global::Java.Lang.Object.GetObject<global::Javax.Net.Ssl.HttpsURLConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetHttpMethod (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='setHttpMethod' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.HttpsURLConnection']]"
		[Register ("setHttpMethod", "(Ljavax/net/ssl/HttpsURLConnection;)V", "GetSetHttpMethod_Ljavax_net_ssl_HttpsURLConnection_Handler")]
		protected abstract void SetHttpMethod (global::Javax.Net.Ssl.HttpsURLConnection p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='submit' and count(parameter)=0]"
		[Register ("submit", "()Lcom/amazon/identity/auth/device/endpoint/Response;", "")]
		public unsafe global::Java.Lang.Object Submit ()
		{
			// Submit has an empty connector and is not virtual, so a subclass cannot replace it.
			// It is the public entry point.
			const string __id = "submit.()Lcom/amazon/identity/auth/device/endpoint/Response;";
			try {
				// Invokes non-virtually, so the Java submit declared on this class always runs.
				// Its result is returned as Java.Lang.Object because the type parameter T is
				// erased in the signature.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Cached callback for writeBody.
		static Delegate cb_writeBody_Ljavax_net_ssl_HttpsURLConnection_;
#pragma warning disable 0169
		static Delegate GetWriteBody_Ljavax_net_ssl_HttpsURLConnection_Handler ()
		{
			if (cb_writeBody_Ljavax_net_ssl_HttpsURLConnection_ == null)
				cb_writeBody_Ljavax_net_ssl_HttpsURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteBody_Ljavax_net_ssl_HttpsURLConnection_);
			return cb_writeBody_Ljavax_net_ssl_HttpsURLConnection_;
		}

		// Carries a Java call to writeBody into the managed WriteBody, passing the wrapped
		// connection.
		static void n_WriteBody_Ljavax_net_ssl_HttpsURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_httpsURLConnection)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Javax.Net.Ssl.HttpsURLConnection httpsURLConnection = global::Java.Lang.Object.GetObject<global::Javax.Net.Ssl.HttpsURLConnection> (native_httpsURLConnection, JniHandleOwnership.DoNotTransfer);
			__this.WriteBody (httpsURLConnection);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='writeBody' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.HttpsURLConnection']]"
		[Register ("writeBody", "(Ljavax/net/ssl/HttpsURLConnection;)V", "GetWriteBody_Ljavax_net_ssl_HttpsURLConnection_Handler")]
		protected virtual unsafe void WriteBody (global::Javax.Net.Ssl.HttpsURLConnection httpsURLConnection)
		{
			// When no subclass overrides WriteBody, this default calls the Java implementation of
			// writeBody.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((httpsURLConnection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) httpsURLConnection).Handle);
				// Passes the connection's handle, or a null reference, as the single argument.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBody.(Ljavax/net/ssl/HttpsURLConnection;)V", this, __args);
			} finally {
				GC.KeepAlive (httpsURLConnection);
			}
		}

		// Cached callback for writeHeaders.
		static Delegate cb_writeHeaders_Ljavax_net_ssl_HttpsURLConnection_;
#pragma warning disable 0169
		static Delegate GetWriteHeaders_Ljavax_net_ssl_HttpsURLConnection_Handler ()
		{
			if (cb_writeHeaders_Ljavax_net_ssl_HttpsURLConnection_ == null)
				cb_writeHeaders_Ljavax_net_ssl_HttpsURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteHeaders_Ljavax_net_ssl_HttpsURLConnection_);
			return cb_writeHeaders_Ljavax_net_ssl_HttpsURLConnection_;
		}

		// Carries a Java call to writeHeaders into the managed WriteHeaders.
		static void n_WriteHeaders_Ljavax_net_ssl_HttpsURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_httpsURLConnection)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractHTTPSRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Javax.Net.Ssl.HttpsURLConnection httpsURLConnection = global::Java.Lang.Object.GetObject<global::Javax.Net.Ssl.HttpsURLConnection> (native_httpsURLConnection, JniHandleOwnership.DoNotTransfer);
			__this.WriteHeaders (httpsURLConnection);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='writeHeaders' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.HttpsURLConnection']]"
		[Register ("writeHeaders", "(Ljavax/net/ssl/HttpsURLConnection;)V", "GetWriteHeaders_Ljavax_net_ssl_HttpsURLConnection_Handler")]
		protected virtual unsafe void WriteHeaders (global::Javax.Net.Ssl.HttpsURLConnection httpsURLConnection)
		{
			// When no subclass overrides WriteHeaders, this default calls the Java implementation
			// of writeHeaders; the connection is kept alive until the call returns.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((httpsURLConnection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) httpsURLConnection).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeHeaders.(Ljavax/net/ssl/HttpsURLConnection;)V", this, __args);
			} finally {
				GC.KeepAlive (httpsURLConnection);
			}
		}

		// The member table ties the JNI class name to the managed type. Every "name.signature" key
		// in this class is resolved against it.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/AbstractHTTPSRequest", typeof (AbstractHTTPSRequest));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']"
	[global::Android.Runtime.Register ("com/amazon/identity/auth/device/endpoint/AbstractHTTPSRequest", DoNotGenerateAcw=true)]
	internal class AbstractHTTPSRequestInvoker : AbstractHTTPSRequest {

		/// <summary>
		/// Uses the invoker's own member table, whose peer type is the invoker. This changes how
		/// the base class chooses dispatch.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Public so the runtime can wrap a Java object it receives as an AbstractHTTPSRequest when
		/// no more specific managed type matches.
		/// </summary>
		public AbstractHTTPSRequestInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Overrides the abstract getter by calling Java, so an invoker-wrapped object reports the
		/// URL from its concrete Java class.
		/// </summary>
		protected override unsafe string RequestUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='getRequestUrl' and count(parameter)=0]"
			[Register ("getRequestUrl", "()Ljava/lang/String;", "GetGetRequestUrlHandler")]
			get {
				const string __id = "getRequestUrl.()Ljava/lang/String;";
				// InvokeAbstractObjectMethod always dispatches virtually to the Java object's own
				// implementation.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='generateResponse' and count(parameter)=1 and parameter[1][@type='com.amazon.identity.auth.device.endpoint.HttpResponse']]"
		[Register ("generateResponse", "(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/Response;", "GetGenerateResponse_Lcom_amazon_identity_auth_device_endpoint_HttpResponse_Handler")]
		protected override unsafe global::Java.Lang.Object GenerateResponse (global::Com.Amazon.Identity.Auth.Device.Endpoint.HttpResponse p0)
		{
			// Forwards GenerateResponse to the Java object's implementation, passing the
			// HttpResponse handle or a null reference.
			const string __id = "generateResponse.(Lcom/amazon/identity/auth/device/endpoint/HttpResponse;)Lcom/amazon/identity/auth/device/endpoint/Response;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual dispatch reaches the concrete Java class behind the handle.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the argument wrapper alive for the length of the Java call.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='initializeHeaders' and count(parameter)=0]"
		[Register ("initializeHeaders", "()V", "GetInitializeHeadersHandler")]
		protected override unsafe void InitializeHeaders ()
		{
			// Forwards InitializeHeaders to the Java object's implementation.
			const string __id = "initializeHeaders.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='logRequest' and count(parameter)=0]"
		[Register ("logRequest", "()V", "GetLogRequestHandler")]
		protected override unsafe void LogRequest ()
		{
			// Forwards LogRequest to the Java object's implementation.
			const string __id = "logRequest.()V";
			try {
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractHTTPSRequest']/method[@name='setHttpMethod' and count(parameter)=1 and parameter[1][@type='javax.net.ssl.HttpsURLConnection']]"
		[Register ("setHttpMethod", "(Ljavax/net/ssl/HttpsURLConnection;)V", "GetSetHttpMethod_Ljavax_net_ssl_HttpsURLConnection_Handler")]
		protected override unsafe void SetHttpMethod (global::Javax.Net.Ssl.HttpsURLConnection p0)
		{
			// Forwards SetHttpMethod to Java with the connection handle, or a null reference when
			// the connection is null.
			const string __id = "setHttpMethod.(Ljavax/net/ssl/HttpsURLConnection;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Registers the same Java class name as the base, but maps it to the invoker type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/AbstractHTTPSRequest", typeof (AbstractHTTPSRequestInvoker));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']"
	[Register ("com/amazon/identity/auth/device/endpoint/AbstractJsonPandaRequest", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.amazon.identity.auth.device.endpoint.Response"})]
	public abstract class AbstractJsonPandaRequest : AbstractPandaRequest {

		// Hides the inherited class_ref so that it returns the JNI class handle for
		// AbstractJsonPandaRequest.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Overrides the ExtraHeaders declared by AbstractPandaRequest. By default it calls the
		// Java getExtraHeaders and wraps the returned list as a typed list of Pair.
		protected override unsafe global::System.Collections.Generic.IList<global::Android.Util.Pair> ExtraHeaders {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']/method[@name='getExtraHeaders' and count(parameter)=0]"
			[Register ("getExtraHeaders", "()Ljava/util/List;", "GetGetExtraHeadersHandler")]
			get {
				const string __id = "getExtraHeaders.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The wrapper takes ownership of the local list reference; each get produces a new
				// wrapper.
				return global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps an existing Java object without creating a new one.
		protected AbstractJsonPandaRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.amazon.identity.auth.device.endpoint']/class[@name='AbstractJsonPandaRequest']/constructor[@name='AbstractJsonPandaRequest' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.amazon.identity.auth.device.dataobject.AppInfo']]"
		[Register (".ctor", "(Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)V", "")]
		public unsafe AbstractJsonPandaRequest (global::Android.Content.Context context, global::Com.Amazon.Identity.Auth.Device.Dataobject.AppInfo appInfo) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the Java object already exists and this peer is being
			// attached to it, so no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((appInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) appInfo).Handle);
				// Allocates the Java object (of the managed subclass's Java type when there is
				// one) with the Context and AppInfo signature. Null arguments pass as null
				// references.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Lcom/amazon/identity/auth/device/dataobject/AppInfo;)V", this, __args);
			} finally {
				// Both arguments stay reachable until the constructor finishes, so their handles
				// stay valid while Java reads them.
				GC.KeepAlive (context);
				GC.KeepAlive (appInfo);
			}
		}

		// Cached callback that Java uses for getExtraHeaders when a managed subclass overrides
		// ExtraHeaders.
		static Delegate cb_getExtraHeaders;
#pragma warning disable 0169
		static Delegate GetGetExtraHeadersHandler ()
		{
			if (cb_getExtraHeaders == null)
				cb_getExtraHeaders = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetExtraHeaders);
			return cb_getExtraHeaders;
		}

		// Carries a Java call to getExtraHeaders into the managed ExtraHeaders property.
		static IntPtr n_GetExtraHeaders (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractJsonPandaRequest __this = global::Java.Lang.Object.GetObject<global::Com.Amazon.Identity.Auth.Device.Endpoint.AbstractJsonPandaRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list of Pair into a local Java list reference, which is
			// returned to the caller.
			return global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (__this.ExtraHeaders);
		}
#pragma warning restore 0169

		// The member table for AbstractJsonPandaRequest, keyed by its JNI class name; all members
		// of this class resolve against it.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/amazon/identity/auth/device/endpoint/AbstractJsonPandaRequest", typeof (AbstractJsonPandaRequest));
	}
}
